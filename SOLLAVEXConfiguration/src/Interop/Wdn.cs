/*
 * Wraps a record held by a native library behind a managed class. The static constructor gives the
 * generic base its construction, lookup, batch save and delete, refresh and reload entry points as
 * delegates, while instance members call exported functions directly with the native pointer Ptr.
 * Fifteen related arrays and one tenant are held in LazyEx fields; InitLazyReaders pairs each with
 * a native getter and setter, and the public properties go through those fields instead of native
 * memory. status and value skip that cache and reach the native object on every access. save,
 * delete and reset walk the cached fields under one shared recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Beyond what the base holds, an instance's state is the sixteen LazyEx fields below. Each
    /// must be assigned by InitLazyReaders before any relation property, save, delete or reset
    /// touches it, which is why both instance constructors call it.
    /// </summary>
    class Wdn : WbaseT<Wdn>
    {
        /// <summary>
        /// The fifteen list fields all follow one shape: a reader built on
        /// get_Wdn_list_&lt;name&gt;_fkiddn and a writer built on set_Wdn_list_&lt;name&gt;_fkiddn,
        /// both set up in InitLazyReaders. They stay null until that method runs.
        /// </summary>
        private LazyEx<Wconferenceplaceextension[]> _list_conferenceplaceextension_fkiddn;
        private LazyEx<Wdngrp[]> _list_dngrp_fkiddn;
        private LazyEx<Wdnprop[]> _list_dnprop_fkiddn;
        private LazyEx<Wextblf[]> _list_extblf_fkiddn;
        private LazyEx<Wextension[]> _list_extension_fkiddn;
        private LazyEx<Wexternalline[]> _list_externalline_fkiddn;
        private LazyEx<Wfaxextension[]> _list_faxextension_fkiddn;
        private LazyEx<Wivr[]> _list_ivr_fkiddn;
        private LazyEx<Wparkextension[]> _list_parkextension_fkiddn;
        private LazyEx<Wqueue[]> _list_queue_fkiddn;
        private LazyEx<Wqueue2dn[]> _list_queue2dn_fkiddn;
        private LazyEx<Wqueue2managerdn[]> _list_queue2managerdn_fkiddn;
        private LazyEx<Wringgroup[]> _list_ringgroup_fkiddn;
        private LazyEx<Wringgroup2dn[]> _list_ringgroup2dn_fkiddn;
        private LazyEx<Wspecialmenu[]> _list_specialmenu_fkiddn;
        /// <summary>
        /// Unlike the list fields, this holds a single Wtenant or null, and a zero native pointer
        /// is mapped to null in both directions.
        /// </summary>
        private LazyEx<Wtenant> _fkidtenant;

        #region Native_access

        /// <summary>
        /// Every import uses Cdecl, so the caller pops the arguments. The convention must match the
        /// exported functions, or each call leaves the stack unbalanced.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr construct_Wdn(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr construct_Wdn_by_ID(int ID);

        /// <summary>
        /// Returns a native array of object pointers and its element count in sz. The static
        /// constructor registers ReleaseArray_Wdn as the matching release function for such arrays.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wdn(System.IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wdn(System.IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wdn_ID(System.IntPtr obj);

        /// <summary>
        /// bool results use default marshaling: a 4-byte integer where any nonzero value reads as
        /// true.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wdn(System.IntPtr obj, System.IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wdn(System.IntPtr obj, System.IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wdn(System.IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wdn(System.IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wdn(System.IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wdn(System.IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wdn_from_batch(System.IntPtr obj, System.IntPtr updateResult);

        /// <summary>
        /// Each related type has a getter that returns a pointer array with its count in sz, a
        /// setter, and a ReleaseArray_ function. The setter receives the managed IntPtr[] marshaled
        /// as a native pointer array, together with its length.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_conferenceplaceextension_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_conferenceplaceextension_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wconferenceplaceextension(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_dngrp_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_dngrp_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wdngrp(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_dnprop_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_dnprop_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wdnprop(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_extblf_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_extblf_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wextblf(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_extension_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_extension_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wextension(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_externalline_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_externalline_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wexternalline(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_faxextension_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_faxextension_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wfaxextension(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_ivr_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_ivr_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wivr(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_parkextension_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_parkextension_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wparkextension(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_queue_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_queue_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wqueue(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_queue2dn_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_queue2dn_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wqueue2dn(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_queue2managerdn_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_queue2managerdn_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wqueue2managerdn(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_ringgroup_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_ringgroup_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wringgroup(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_ringgroup2dn_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_ringgroup2dn_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wringgroup2dn(System.IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_list_specialmenu_fkiddn(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_list_specialmenu_fkiddn(System.IntPtr obj, System.IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wspecialmenu(System.IntPtr data);

        /// <summary>
        /// Returns one pointer, or IntPtr.Zero when no tenant is linked; the tenant reader below
        /// relies on that zero to return null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_fkidtenant(System.IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_fkidtenant(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// Looks up by the tenant's integer ID and returns a pointer array sized through sz, like
        /// the other get_by functions.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_by_fkidtenant(int ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wdn_status(System.IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_status(System.IntPtr obj, int data);

        /// <summary>
        /// Returns IntPtr.Zero when nothing is constructed; create_by_status checks for that before
        /// wrapping.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr construct_Wdn_by_status(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_by_status(int search_for, out int sz);

        /// <summary>
        /// Gives a pointer to the text and its byte count in sz, which the value getter passes on
        /// to fromUTF8.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_value(System.IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wdn_value(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// search_for is passed as a plain string with default DllImport string marshaling, not
        /// through NativeUTF8String as the value setter does.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr construct_Wdn_by_value(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Wdn_by_value(string search_for, out int sz);

        #endregion

        /// <summary>
        /// Runs before any Wdn instance is created or any Wdn static member is used. Because the
        /// base is generic over Wdn, these static slots belong to WbaseT&lt;Wdn&gt; alone, so other
        /// wrapper types registering their own functions do not overwrite them.
        /// </summary>
        static Wdn()
        {
            // Method-group conversion turns each extern into a delegate of the slot's type, so
            // each signature must match the delegate type the base declares.
            _construct = construct_Wdn;
            _construct_by_ID = construct_Wdn_by_ID;
            _get_all = get_Wdn_all;
            _release_ptr_array = ReleaseArray_Wdn;
            _destruct = destruct_Wdn;
            _get_ID = get_Wdn_ID;
            _save_batch = save_batch_Wdn;
            _delete_batch = delete_batch_Wdn;
            _refresh = refresh_Wdn;
            _reload = reload_Wdn;
            _get_id_from_batch = get_id_from_batch_Wdn;
            _reload_from_batch = reload_Wdn_from_batch;
            // _reload_batch is assigned last; the order of these assignments has no effect, since
            // none is read until the constructor finishes.
            _reload_batch = reload_batch_Wdn;        
        }

        /// <summary>
        /// Leaves native-object setup to the base's parameterless constructor, then builds the lazy
        /// fields so the relation properties can be used at once.
        /// </summary>
        public Wdn ()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a pointer that already exists, for example one returned by a lookup. The LazyEx
        /// fields are then created fresh, so nothing has been read from the native side yet.
        /// </summary>
        internal Wdn(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        #region Properties
        
        /// <summary>
        /// Builds a native object from original_data and chains to the pointer constructor, so
        /// InitLazyReaders runs on this path too. The pointer is passed on without a zero check.
        /// </summary>
        public Wdn(ParamListHolder original_data) : this(construct_Wdn(original_data)) {}
        
        /// <summary>
        /// Reading and writing go through the LazyEx field rather than straight to native memory.
        /// The other fourteen array properties and fkidtenant below work the same way.
        /// </summary>
        public Wconferenceplaceextension[] list_conferenceplaceextension_fkiddn
        {
            get => _list_conferenceplaceextension_fkiddn.Value;
            set => _list_conferenceplaceextension_fkiddn.Value = value;
        }

        public Wdngrp[] list_dngrp_fkiddn
        {
            get => _list_dngrp_fkiddn.Value;
            set => _list_dngrp_fkiddn.Value = value;
        }

        public Wdnprop[] list_dnprop_fkiddn
        {
            get => _list_dnprop_fkiddn.Value;
            set => _list_dnprop_fkiddn.Value = value;
        }

        public Wextblf[] list_extblf_fkiddn
        {
            get => _list_extblf_fkiddn.Value;
            set => _list_extblf_fkiddn.Value = value;
        }

        public Wextension[] list_extension_fkiddn
        {
            get => _list_extension_fkiddn.Value;
            set => _list_extension_fkiddn.Value = value;
        }

        public Wexternalline[] list_externalline_fkiddn
        {
            get => _list_externalline_fkiddn.Value;
            set => _list_externalline_fkiddn.Value = value;
        }

        public Wfaxextension[] list_faxextension_fkiddn
        {
            get => _list_faxextension_fkiddn.Value;
            set => _list_faxextension_fkiddn.Value = value;
        }

        public Wivr[] list_ivr_fkiddn
        {
            get => _list_ivr_fkiddn.Value;
            set => _list_ivr_fkiddn.Value = value;
        }

        public Wparkextension[] list_parkextension_fkiddn
        {
            get => _list_parkextension_fkiddn.Value;
            set => _list_parkextension_fkiddn.Value = value;
        }

        public Wqueue[] list_queue_fkiddn
        {
            get => _list_queue_fkiddn.Value;
            set => _list_queue_fkiddn.Value = value;
        }

        public Wqueue2dn[] list_queue2dn_fkiddn
        {
            get => _list_queue2dn_fkiddn.Value;
            set => _list_queue2dn_fkiddn.Value = value;
        }

        public Wqueue2managerdn[] list_queue2managerdn_fkiddn
        {
            get => _list_queue2managerdn_fkiddn.Value;
            set => _list_queue2managerdn_fkiddn.Value = value;
        }

        public Wringgroup[] list_ringgroup_fkiddn
        {
            get => _list_ringgroup_fkiddn.Value;
            set => _list_ringgroup_fkiddn.Value = value;
        }

        public Wringgroup2dn[] list_ringgroup2dn_fkiddn
        {
            get => _list_ringgroup2dn_fkiddn.Value;
            set => _list_ringgroup2dn_fkiddn.Value = value;
        }

        public Wspecialmenu[] list_specialmenu_fkiddn
        {
            get => _list_specialmenu_fkiddn.Value;
            set => _list_specialmenu_fkiddn.Value = value;
        }

        public Wtenant fkidtenant
        {
            get => _fkidtenant.Value;
            set => _fkidtenant.Value = value;
        }

        /// <summary>
        /// data must not be null, because data.ID is read inside the delegate handed to
        /// CreateFromIntPtrArray. That helper receives the array pointer and count through the
        /// delegate's out parameter.
        /// </summary>
        public static Wdn[] get_by_fkidtenant(Wtenant data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdn_by_fkidtenant(data.ID, out sz));
        }
        
        /// <summary>
        /// Not cached: each get and set calls the native object directly, so a value written here
        /// is seen at once by the next read, and save, delete and reset leave it alone.
        /// </summary>
        public int status
        {
            get => get_Wdn_status(Ptr);
            set => set_Wdn_status(Ptr, value);
        }
        
        /// <summary>
        /// A zero pointer from the native side becomes null, so callers get null rather than a
        /// wrapper around IntPtr.Zero.
        /// </summary>
        public static Wdn create_by_status(int data)
        {
            IntPtr ptr = construct_Wdn_by_status(data);
            return ptr != IntPtr.Zero ? new Wdn(ptr) :  null;
        }
        
        /// <summary>
        /// Same pattern as get_by_fkidtenant, but keyed by the integer status value.
        /// </summary>
        public static Wdn[] get_by_status(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdn_by_status(data, out sz));
        }
        
        /// <summary>
        /// Like status, this text goes to the native object on every access and is never cached.
        /// </summary>
        public string value
        {
            get 
            {
                // sz carries the byte length of the native text, and fromUTF8 decodes exactly that
                // many bytes from str_ptr.
                IntPtr str_ptr = get_Wdn_value(Ptr, out int sz);
                return ParamListHolder.NativeUTF8String.fromUTF8(str_ptr, sz);
            }        
            set
            {
                // The using block disposes the UTF-8 wrapper as soon as set_Wdn_value returns, so
                // ch.UTF8Value is only meant to be used during that call.
                using (ParamListHolder.NativeUTF8String ch = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wdn_value(Ptr, ch.UTF8Value);
                }    
            }            
        }
        
        /// <summary>
        /// Searches by string and returns null when the native side returns IntPtr.Zero, matching
        /// create_by_status.
        /// </summary>
        public static Wdn create_by_value(string data)
        {
            IntPtr ptr = construct_Wdn_by_value(data);
            return ptr != IntPtr.Zero ? new Wdn(ptr) :  null;
        }
        
        /// <summary>
        /// Returns every match for the given string, through the same pointer-array helper as the
        /// other get_by methods.
        /// </summary>
        public static Wdn[] get_by_value(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdn_by_value(data, out sz));
        }
        
        #endregion

        /// <summary>
        /// Each LazyEx receives a reader delegate and a writer delegate. The delegates read Ptr
        /// when they run, not when they are built, so they always use this object's current native
        /// pointer.
        /// </summary>
        private void InitLazyReaders()
        {
            // The reader asks the native getter for the linked objects and wraps them through the
            // element type's CreateFromIntPtrArray, which takes the count from sz.
            _list_conferenceplaceextension_fkiddn = new LazyEx<Wconferenceplaceextension[]>(
                () => Wconferenceplaceextension.CreateFromIntPtrArray((out int sz) => get_Wdn_list_conferenceplaceextension_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    // Each item's own save runs before its pointer is handed to the native setter,
                    // so the items are pushed through their own save path before being linked.
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    // A null array sends a null pointer array with size 0. An empty array sends an
                    // empty array with size 0 and no item saves. With three items, save runs three
                    // times and then three pointers go over with sz 3.
                    set_Wdn_list_conferenceplaceextension_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_dngrp_fkiddn = new LazyEx<Wdngrp[]>(
                () => Wdngrp.CreateFromIntPtrArray((out int sz) => get_Wdn_list_dngrp_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_dngrp_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_dnprop_fkiddn = new LazyEx<Wdnprop[]>(
                () => Wdnprop.CreateFromIntPtrArray((out int sz) => get_Wdn_list_dnprop_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_dnprop_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_extblf_fkiddn = new LazyEx<Wextblf[]>(
                () => Wextblf.CreateFromIntPtrArray((out int sz) => get_Wdn_list_extblf_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_extblf_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_extension_fkiddn = new LazyEx<Wextension[]>(
                () => Wextension.CreateFromIntPtrArray((out int sz) => get_Wdn_list_extension_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_extension_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_externalline_fkiddn = new LazyEx<Wexternalline[]>(
                () => Wexternalline.CreateFromIntPtrArray((out int sz) => get_Wdn_list_externalline_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_externalline_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_faxextension_fkiddn = new LazyEx<Wfaxextension[]>(
                () => Wfaxextension.CreateFromIntPtrArray((out int sz) => get_Wdn_list_faxextension_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_faxextension_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_ivr_fkiddn = new LazyEx<Wivr[]>(
                () => Wivr.CreateFromIntPtrArray((out int sz) => get_Wdn_list_ivr_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_ivr_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_parkextension_fkiddn = new LazyEx<Wparkextension[]>(
                () => Wparkextension.CreateFromIntPtrArray((out int sz) => get_Wdn_list_parkextension_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_parkextension_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_queue_fkiddn = new LazyEx<Wqueue[]>(
                () => Wqueue.CreateFromIntPtrArray((out int sz) => get_Wdn_list_queue_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_queue_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_queue2dn_fkiddn = new LazyEx<Wqueue2dn[]>(
                () => Wqueue2dn.CreateFromIntPtrArray((out int sz) => get_Wdn_list_queue2dn_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_queue2dn_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_queue2managerdn_fkiddn = new LazyEx<Wqueue2managerdn[]>(
                () => Wqueue2managerdn.CreateFromIntPtrArray((out int sz) => get_Wdn_list_queue2managerdn_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_queue2managerdn_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_ringgroup_fkiddn = new LazyEx<Wringgroup[]>(
                () => Wringgroup.CreateFromIntPtrArray((out int sz) => get_Wdn_list_ringgroup_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_ringgroup_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_ringgroup2dn_fkiddn = new LazyEx<Wringgroup2dn[]>(
                () => Wringgroup2dn.CreateFromIntPtrArray((out int sz) => get_Wdn_list_ringgroup2dn_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_ringgroup2dn_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            _list_specialmenu_fkiddn = new LazyEx<Wspecialmenu[]>(
                () => Wspecialmenu.CreateFromIntPtrArray((out int sz) => get_Wdn_list_specialmenu_fkiddn(Ptr, out sz)),
                (value) => 
                { 
                    if (value != null) foreach (var lst_item in value) { lst_item.save(); }
                    set_Wdn_list_specialmenu_fkiddn(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); 
                });

            // The reader maps IntPtr.Zero to null; the writer maps null back to IntPtr.Zero.
            // Unlike the list writers, it does not call save on the tenant before linking it.
            _fkidtenant = new LazyEx<Wtenant>(() =>
                {
                    IntPtr ptr = get_Wdn_fkidtenant(Ptr);
                    return (ptr != IntPtr.Zero) ? new Wtenant(ptr) : null;
                },
                (value) => set_Wdn_fkidtenant(Ptr, value == null ? IntPtr.Zero : value.Ptr));

        }

        /// <summary>
        /// Flushes the cached relations through SaveNoReset on each LazyEx. The tenant comes first
        /// and the fifteen lists follow in field order. status and value are already on the native
        /// object, so nothing is written for them here.
        /// </summary>
        public override void save()
        {
            // The flag is shared by save, delete and reset. A call on this object while any of
            // them is running returns at once, which stops the list writers' item saves from
            // looping back into this object.
            if (recursion_protect)
                return;
            try
            {

                // Set before the first SaveNoReset, so any re-entrant call made during the flush
                // sees the flag.
                recursion_protect = true;
                // The tenant link is flushed before the lists, so it reaches the native object
                // even when a list writer later fails.
                _fkidtenant.SaveNoReset();
                _list_conferenceplaceextension_fkiddn.SaveNoReset();
                _list_dngrp_fkiddn.SaveNoReset();
                _list_dnprop_fkiddn.SaveNoReset();
                _list_extblf_fkiddn.SaveNoReset();
                _list_extension_fkiddn.SaveNoReset();
                _list_externalline_fkiddn.SaveNoReset();
                _list_faxextension_fkiddn.SaveNoReset();
                _list_ivr_fkiddn.SaveNoReset();
                _list_parkextension_fkiddn.SaveNoReset();
                _list_queue_fkiddn.SaveNoReset();
                _list_queue2dn_fkiddn.SaveNoReset();
                _list_queue2managerdn_fkiddn.SaveNoReset();
                _list_ringgroup_fkiddn.SaveNoReset();
                _list_ringgroup2dn_fkiddn.SaveNoReset();
                // The last of the fifteen lists; a list added to the class needs its SaveNoReset
                // line here as well, or its changes will never be flushed.
                _list_specialmenu_fkiddn.SaveNoReset();
            }
            finally
            {
                // Cleared in finally, so an exception during a flush does not leave the object
                // locked against every later save, delete or reset.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Passes each of the fifteen cached lists to deletelist, in the same order as save. The
        /// tenant is not passed, so deleting this object does not touch its tenant.
        /// </summary>
        public override void delete()
        {
            // Returns without doing anything while save, delete or reset is already running on
            // this object, guarded by the same flag as save.
            if (recursion_protect)
                return;
            try
            {

                recursion_protect = true;
                // Each deletelist call receives the LazyEx field itself rather than its Value, so
                // nothing here reads the list before handing it over.
                this.deletelist(_list_conferenceplaceextension_fkiddn);
                this.deletelist(_list_dngrp_fkiddn);
                this.deletelist(_list_dnprop_fkiddn);
                this.deletelist(_list_extblf_fkiddn);
                this.deletelist(_list_extension_fkiddn);
                this.deletelist(_list_externalline_fkiddn);
                this.deletelist(_list_faxextension_fkiddn);
                this.deletelist(_list_ivr_fkiddn);
                this.deletelist(_list_parkextension_fkiddn);
                this.deletelist(_list_queue_fkiddn);
                this.deletelist(_list_queue2dn_fkiddn);
                this.deletelist(_list_queue2managerdn_fkiddn);
                this.deletelist(_list_ringgroup_fkiddn);
                this.deletelist(_list_ringgroup2dn_fkiddn);
                this.deletelist(_list_specialmenu_fkiddn);
            }
            finally
            {
                // Cleared in finally, so one failing deletelist call still leaves the object
                // usable by later calls.
                recursion_protect = false;
            }
        }
    
        /// <summary>
        /// Calls Reset on all sixteen cached fields, the tenant included. The guard and the finally
        /// block work the same way as in save.
        /// </summary>
        public override void reset()
        {
            if (recursion_protect)
                return;
            try
            {
                
                recursion_protect = true;
                // The tenant is reset first and the lists follow in the same field order used by
                // save.
                _fkidtenant.Reset();
                _list_conferenceplaceextension_fkiddn.Reset();
                _list_dngrp_fkiddn.Reset();
                _list_dnprop_fkiddn.Reset();
                _list_extblf_fkiddn.Reset();
                _list_extension_fkiddn.Reset();
                _list_externalline_fkiddn.Reset();
                _list_faxextension_fkiddn.Reset();
                _list_ivr_fkiddn.Reset();
                _list_parkextension_fkiddn.Reset();
                _list_queue_fkiddn.Reset();
                _list_queue2dn_fkiddn.Reset();
                _list_queue2managerdn_fkiddn.Reset();
                _list_ringgroup_fkiddn.Reset();
                _list_ringgroup2dn_fkiddn.Reset();
                _list_specialmenu_fkiddn.Reset();
            }
            finally
            {
                // Cleared in finally, so an exception from one Reset does not lock out later calls
                // on this object.
                recursion_protect = false;
            }
        }

    }
}
