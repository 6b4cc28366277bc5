/*
 * Wraps one external-line record held by the native library "tcxpscom_native" in a managed object
 * that talks to it through a native pointer. The static constructor fills the generic base class's
 * function slots, so shared create, load, save, delete and reload work is routed to this type's
 * native entry points. Plain string and integer fields are read and written straight through to
 * native code on each access, with static create_by_ and get_by_ lookups for each field.
 * References to the DN, fax DN, gateway and inbound rule list are loaded lazily, and save, reset
 * and delete walk them under a re-entry guard. Before a batch upsert, the rule list is checked
 * against the rules loaded from native code and renumbered by list order.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;
using System.Collections.Generic;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;
using System.Linq;
using SOLLAVEX.Configuration.Exceptions;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// External line
    /// </summary>
    class Wexternalline : WbaseT<Wexternalline>
    {
        /// <summary>
        /// Runs once before the type is first used, so every instance and static helper of
        /// WbaseT&lt;Wexternalline&gt; finds these slots already set.
        /// </summary>
        static Wexternalline()
        {
            // Lifecycle slots: build from a parameter list or an ID, fetch all records as a
            // pointer array with its count, release that array, and destroy one native object.
            _construct = construct_Wexternalline;
            _construct_by_ID = construct_Wexternalline_by_ID;
            _get_all = get_Wexternalline_all;
            _release_ptr_array = ReleaseArray_Wexternalline;
            _destruct = destruct_Wexternalline;

            // Persistence slots used by the batch machinery: read the ID, queue save or delete
            // into a batch update list, refresh, reload by ID, and read an ID or reload from a
            // batch result.
            _get_ID = get_Wexternalline_ID;
            _save_batch = save_batch_Wexternalline;
            _delete_batch = delete_batch_Wexternalline;
            _refresh = refresh_Wexternalline;
            _reload = reload_Wexternalline;
            _get_id_from_batch = get_id_from_batch_Wexternalline;
            _reload_from_batch = reload_Wexternalline_from_batch;
            _reload_batch = reload_batch_Wexternalline;
        }

        /// <summary>
        /// Sets up the lazy readers; every constructor must do this before any reference property
        /// or save, reset or delete touches the LazyEx fields.
        /// </summary>
        public Wexternalline()
        {
            InitLazyReaders();
        }





















    /// <summary>
    /// Wraps a native object pointer that already exists; used by the create_by_ helpers and the
    /// lazy reference readers once they have a non-zero pointer.
    /// </summary>
    internal Wexternalline(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
    

        /// <summary>
        /// Builds a new native object from the given parameter list, then wraps the returned
        /// pointer through the pointer constructor.
        /// </summary>
        public Wexternalline(ParamListHolder original_data)
            : this(construct_Wexternalline(original_data))
        { }


        /// <summary>
        /// Every native entry point below uses the cdecl calling convention and takes the native
        /// object pointer as its first argument where it has one.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_ID(Int32 ID);
        /// <summary>
        /// Returns a pointer to an array of object pointers and writes the element count to sz; it
        /// is registered above as the fetch-all slot, with ReleaseArray_Wexternalline as its
        /// release slot.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_all(out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wexternalline(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void destruct_Wexternalline(IntPtr obj);

        /// <summary>
        /// Reads the record ID that the generic base uses for lookups and batch work.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wexternalline_ID(IntPtr obj);

        /// <summary>
        /// The batch functions add this object's change or removal to the native update list that
        /// the pointer refers to, and report success as a bool.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool save_batch_Wexternalline(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool delete_batch_Wexternalline(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool refresh_Wexternalline(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wexternalline(IntPtr obj, Int32 id);

        /// <summary>
        /// These three work on a batch result pointer: reload all objects from it, read the ID it
        /// assigned, or reload one object from it.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_batch_Wexternalline(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_id_from_batch_Wexternalline(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wexternalline_from_batch(IntPtr obj, IntPtr updateResult);



        /// <summary>
        /// Lazy holders for the four references; each pairs a native read with a write-back lambda,
        /// set up in InitLazyReaders.
        /// </summary>
        LazyEx<Winboundrule[]> _list_inboundrule_fkidexternalline;
        LazyEx<Wdn> _fkiddn;
        LazyEx<Wdn> _fkidfaxdn;
        LazyEx<Wgateway> _fkidgateway;

        /// <summary>
        /// Incoming Route Rule for this external line
        /// </summary>
        /// <seealso cref="Winboundrule"/>    <seealso cref="Winboundrule.fkidexternalline"/>
        public Winboundrule[] list_inboundrule_fkidexternalline
        {
            // The first read loads the rules from native code through the lazy holder; later reads
            // return the held array until reset() is called.
            get
            {
                return _list_inboundrule_fkidexternalline.Value;
            }
            // Only stores the array in the lazy holder; native code is updated when the holder's
            // write-back lambda runs, for example from save() or before_batch_upsert.
            set
            {
                _list_inboundrule_fkidexternalline.Value = value;
            }
        }

        /// <summary>
        /// Native side of the rule list: the getter returns a pointer array with its count in sz,
        /// and the setter takes an array of rule pointers plus its length.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_list_inboundrule_fkidexternalline(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_list_inboundrule_fkidexternalline(IntPtr obj, IntPtr[] data, Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Winboundrule(IntPtr data);

        public Wdn fkiddn
        {
            get
            {
                return _fkiddn.Value;
            }
            set
            {
                _fkiddn.Value = value;
            }
        }

        /// <summary>
        /// Returns a zero pointer when no DN is linked; the lazy reader turns that into null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_fkiddn(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_fkiddn(IntPtr obj, IntPtr data);
        /// <summary>
        /// Reverse lookup: all external lines whose DN reference has the given ID, returned as a
        /// pointer array with its count.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_fkiddn(Int32 ID, out Int32 sz);
        /// <summary>
        /// Reads data.ID inside the lambda, so data must not be null; CreateFromIntPtrArray turns
        /// the native pointer array into wrapper objects.
        /// </summary>
        public static Wexternalline[] get_by_fkiddn(Wdn data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_fkiddn(data.ID, out sz));
        }
        /// <summary>
        /// Fax Gateway DN
        /// </summary>
        public Wdn fkidfaxdn
        {
            get
            {
                return _fkidfaxdn.Value;
            }
            set
            {
                _fkidfaxdn.Value = value;
            }
        }

        /// <summary>
        /// Same pattern as fkiddn but for the fax DN reference, with zero meaning no link.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_fkidfaxdn(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_fkidfaxdn(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_fkidfaxdn(Int32 ID, out Int32 sz);
        /// <summary>
        /// Lists external lines whose fax DN reference matches the ID of data.
        /// </summary>
        public static Wexternalline[] get_by_fkidfaxdn(Wdn data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_fkidfaxdn(data.ID, out sz));
        }
        public Wgateway fkidgateway
        {
            get
            {
                return _fkidgateway.Value;
            }
            set
            {
                _fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Gateway reference; a zero pointer means no gateway is linked.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_fkidgateway(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_fkidgateway(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_fkidgateway(Int32 ID, out Int32 sz);
        /// <summary>
        /// Lists external lines linked to the given gateway, matched by its ID.
        /// </summary>
        public static Wexternalline[] get_by_fkidgateway(Wgateway data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_fkidgateway(data.ID, out sz));
        }

        /// <summary>
        /// String fields come back as a pointer to UTF-8 bytes, with the byte length in sz.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_authid(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_authid(IntPtr obj, IntPtr data);
        /// <summary>
        /// Authorization ID
        /// </summary>
        public String authid
        {
            // Not cached: each read calls native code again and decodes a new managed string.
            get
            {
                Int32 sz;
                // Decodes exactly sz bytes from the returned pointer, so the text does not rely on
                // a terminator.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wexternalline_authid(Ptr, out sz), sz);
            }
            // Each write goes straight to the native object; it is not stored by save() or the
            // lazy holders.
            set
            {
                // The holder keeps a UTF-8 copy of value alive only for the duration of the native
                // call, and disposing it at the end of the using block frees that copy.
                using (var holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wexternalline_authid(Ptr, holder.UTF8Value);
                }
            }
        }
        /// <summary>
        /// The search text is passed with the platform's default string marshalling, while the
        /// setter above converts it to UTF-8 itself.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_authid(String search_for);

        /// <summary>
        /// Returns null when native code finds no matching record, in which case it returns a zero
        /// pointer; otherwise it wraps the new native object.
        /// </summary>
        public static Wexternalline create_by_authid(String data)
        {
            IntPtr ptr = construct_Wexternalline_by_authid(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_authid(String search_for, out Int32 sz);
        /// <summary>
        /// Returns every record whose authid matches, as wrapper objects built from the native
        /// pointer array.
        /// </summary>
        public static Wexternalline[] get_by_authid(String data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_authid(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_authpswd(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_authpswd(IntPtr obj, IntPtr data);
        /// <summary>
        /// Same read-through UTF-8 getter and setter pattern as authid.
        /// </summary>
        public String authpswd
        {
            get
            {
                Int32 sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wexternalline_authpswd(Ptr, out sz), sz);
            }
            set
            {
                using (var holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wexternalline_authpswd(Ptr, holder.UTF8Value);
                }
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_authpswd(String search_for);

        /// <summary>
        /// Null when no record matches the given authpswd; otherwise a new wrapper around the
        /// native object.
        /// </summary>
        public static Wexternalline create_by_authpswd(String data)
        {
            IntPtr ptr = construct_Wexternalline_by_authpswd(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_authpswd(String search_for, out Int32 sz);
        public static Wexternalline[] get_by_authpswd(String data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_authpswd(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_didnumbers(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_didnumbers(IntPtr obj, IntPtr data);
        /// <summary>
        /// Read-through UTF-8 string, same pattern as authid.
        /// </summary>
        public String didnumbers
        {
            get
            {
                Int32 sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wexternalline_didnumbers(Ptr, out sz), sz);
            }
            set
            {
                using (var holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wexternalline_didnumbers(Ptr, holder.UTF8Value);
                }
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_didnumbers(String search_for);

        public static Wexternalline create_by_didnumbers(String data)
        {
            IntPtr ptr = construct_Wexternalline_by_didnumbers(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_didnumbers(String search_for, out Int32 sz);
        public static Wexternalline[] get_by_didnumbers(String data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_didnumbers(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wexternalline_direction(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_direction(IntPtr obj, Int32 data);
        /// <summary>
        /// Integer fields pass straight through to native code with no conversion or caching.
        /// </summary>
        public Int32 direction
        {
            get
            {
                return get_Wexternalline_direction(Ptr);
            }
            set
            {
                set_Wexternalline_direction(Ptr, value);
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_direction(Int32 search_for);

        /// <summary>
        /// Null when native code finds no record with this direction value.
        /// </summary>
        public static Wexternalline create_by_direction(Int32 data)
        {
            IntPtr ptr = construct_Wexternalline_by_direction(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_direction(Int32 search_for, out Int32 sz);
        public static Wexternalline[] get_by_direction(Int32 data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_direction(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wexternalline_faxbehaviour(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_faxbehaviour(IntPtr obj, Int32 data);
        /// <summary>
        /// Read-through integer, same as direction.
        /// </summary>
        public Int32 faxbehaviour
        {
            get
            {
                return get_Wexternalline_faxbehaviour(Ptr);
            }
            set
            {
                set_Wexternalline_faxbehaviour(Ptr, value);
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_faxbehaviour(Int32 search_for);

        public static Wexternalline create_by_faxbehaviour(Int32 data)
        {
            IntPtr ptr = construct_Wexternalline_by_faxbehaviour(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_faxbehaviour(Int32 search_for, out Int32 sz);
        public static Wexternalline[] get_by_faxbehaviour(Int32 data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_faxbehaviour(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_linenumber(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_linenumber(IntPtr obj, IntPtr data);
        /// <summary>
        /// Read-through UTF-8 string, same as authid.
        /// </summary>
        public String linenumber
        {
            get
            {
                Int32 sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wexternalline_linenumber(Ptr, out sz), sz);
            }
            set
            {
                using (var holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wexternalline_linenumber(Ptr, holder.UTF8Value);
                }
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_linenumber(String search_for);

        public static Wexternalline create_by_linenumber(String data)
        {
            IntPtr ptr = construct_Wexternalline_by_linenumber(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_linenumber(String search_for, out Int32 sz);
        public static Wexternalline[] get_by_linenumber(String data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_linenumber(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wexternalline_maxcalls(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_maxcalls(IntPtr obj, Int32 data);
        /// <summary>
        /// Read-through integer, same as direction.
        /// </summary>
        public Int32 maxcalls
        {
            get
            {
                return get_Wexternalline_maxcalls(Ptr);
            }
            set
            {
                set_Wexternalline_maxcalls(Ptr, value);
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_maxcalls(Int32 search_for);

        public static Wexternalline create_by_maxcalls(Int32 data)
        {
            IntPtr ptr = construct_Wexternalline_by_maxcalls(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_maxcalls(Int32 search_for, out Int32 sz);
        public static Wexternalline[] get_by_maxcalls(Int32 data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_maxcalls(data, out sz));
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_outcid(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wexternalline_outcid(IntPtr obj, IntPtr data);
        /// <summary>
        /// Read-through UTF-8 string, same as authid.
        /// </summary>
        public String outcid
        {
            get
            {
                Int32 sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wexternalline_outcid(Ptr, out sz), sz);
            }
            set
            {
                using (var holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wexternalline_outcid(Ptr, holder.UTF8Value);
                }
            }
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wexternalline_by_outcid(String search_for);

        public static Wexternalline create_by_outcid(String data)
        {
            IntPtr ptr = construct_Wexternalline_by_outcid(data);
            if (ptr == IntPtr.Zero)
                return null;
            return new Wexternalline(ptr);
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wexternalline_by_outcid(String search_for, out Int32 sz);
        public static Wexternalline[] get_by_outcid(String data)
        {
            return WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_by_outcid(data, out sz));
        }



        /// <summary>
        /// Builds the four lazy holders; each one pairs a reader that loads from native code on
        /// first use with a writer that pushes a value back.
        /// </summary>
        private void InitLazyReaders()
        {
            // The reader turns the native pointer array into Winboundrule wrappers against this
            // object's current Ptr.
            _list_inboundrule_fkidexternalline = new LazyEx<Winboundrule[]>(
            () => WbaseT<Winboundrule>.CreateFromIntPtrArray((out Int32 sz) => get_Wexternalline_list_inboundrule_fkidexternalline(Ptr, out sz)),
            (Winboundrule[] value) =>
            {
            // Each rule is saved before its pointer is passed on, so native code receives rules
            // whose own pending changes have already been stored.
            if (value != null)
                foreach(var item in value)
                    item.save();
                // A null array is sent as a null pointer array with size 0; otherwise the rules'
                // native pointers are sent in list order.
                set_Wexternalline_list_inboundrule_fkidexternalline(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
            });

            // A zero pointer from native code means no DN is linked, and the property then reads
            // as null.
            _fkiddn = new LazyEx<Wdn>(
            () =>
            {
            IntPtr ptr = get_Wexternalline_fkiddn(Ptr);
            if (ptr == IntPtr.Zero)
                return null;
                    return new Wdn(ptr);
            },
            (Wdn value) =>
            {
                // Null is written as a zero pointer, which unlinks the DN.
                set_Wexternalline_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });

            // Same read and write pattern as the DN holder, for the fax DN.
            _fkidfaxdn = new LazyEx<Wdn>(
            () =>
            {
            IntPtr ptr = get_Wexternalline_fkidfaxdn(Ptr);
            if (ptr == IntPtr.Zero)
                return null;
                    return new Wdn(ptr);
            },
            (Wdn value) =>
            {
                set_Wexternalline_fkidfaxdn(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });

            // Same read and write pattern, for the gateway.
            _fkidgateway = new LazyEx<Wgateway>(
            () =>
            {
            IntPtr ptr = get_Wexternalline_fkidgateway(Ptr);
            if (ptr == IntPtr.Zero)
                return null;
                    return new Wgateway(ptr);
            },
            (Wgateway value) =>
            {
                set_Wexternalline_fkidgateway(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });
        }

        /// <summary>
        /// Pushes held reference values back to native code: gateway, fax DN and DN first, then the
        /// inbound rule list, whose writer saves each rule.
        /// </summary>
        public override void save()
        {
            // Returns at once when the guard is already set, so a save that re-enters this object
            // during the steps below does not loop.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    // The guard is raised before any related object is touched; the finally block
                    // clears it even if one of these calls throws.
                    recursion_protect = true;
                    _fkidgateway.SaveNoReset();
                    _fkidfaxdn.SaveNoReset();
                    _fkiddn.SaveNoReset();
                    _list_inboundrule_fkidexternalline.SaveNoReset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Applies delete handling only to the inbound rule list, through deletelist; the gateway
        /// and DN references are left alone.
        /// </summary>
        public override void delete()
        {
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    deletelist(_list_inboundrule_fkidexternalline);
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Resets the four lazy holders under the same re-entry guard, so the next read of each
        /// reference loads it again from native code.
        /// </summary>
        public override void reset()
        {
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    _fkidgateway.Reset();
                    _fkidfaxdn.Reset();
                    _fkiddn.Reset();
                    _list_inboundrule_fkidexternalline.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Checks and renumbers the inbound rules before this object joins a batch upsert, then
        /// adds each rule's changes to the same batch.
        /// </summary>
        internal override void before_batch_upsert(WBatchUpdater update)
        {
            // Nothing to do when the rule list was neither changed nor loaded.
            if (!_list_inboundrule_fkidexternalline.IsValueChanged && !_list_inboundrule_fkidexternalline.IsValueCreated)
                return;

            if (_list_inboundrule_fkidexternalline.IsValueChanged)
            {
                // Starts with the IDs of the rules as first loaded; each existing rule in the new
                // list must remove its ID from this set exactly once.
                var orig_ids = new HashSet<int>(_list_inboundrule_fkidexternalline.Original.Select(x => x.ID));
                // cur_priority is the lowest priority the next rule may take; it starts at 1 and
                // only grows, so priorities rise in list order.
                var cur_priority = 1;
                // count is the 1-based position of the current rule; it is used in the error
                // message and as the index of the next rule.
                var count = 0;
                foreach (var rul in _list_inboundrule_fkidexternalline.Value)
                {
                    count++;
                    var id = rul.ID;
                    // ID 0 marks a rule that has not been stored yet; it is handled in the else
                    // branch.
                    if (id != 0)
                    {
                        // Remove fails when the ID appears twice in the list or was not among the
                        // loaded rules; either case stops the save with ObjectSavingException.
                        if (!orig_ids.Remove(id))
                        {
                            var msg = new StringBuilder();
                            // The message reads the DN through the lazy fkiddn property, which may
                            // load it from native code.
                            msg.AppendFormat("Inconsistent rule set: ExternalLineRule ID={0} at position {1} is duplicated or not a rule of ExternalLine {2}", id, count, this.fkiddn.value);
                            throw new ObjectSavingException(msg.ToString());
                        }

                        // For an existing rule, its stored priority decides whether it is
                        // renumbered.
                        var rul_pri = rul.priority;
                        // Example: cur_priority 3 and stored priority 2 give the rule priority 3,
                        // and cur_priority becomes 4.
                        if (cur_priority > rul_pri)
                        {
                            rul.priority = cur_priority;
                            cur_priority++;
                        }
                        else // Try to swap the rules
                        {
                            // Example: cur_priority 3 and stored priority 7 leave the rule at 7
                            // and move cur_priority to 8, so later rules sort after it.
                            cur_priority = rul_pri + 1;
                            // count is already 1-based, so as an index it points at the rule after
                            // the current one.
                            var next_rule_pos = count;
                            if (next_rule_pos < _list_inboundrule_fkidexternalline.Value.Length)
                            {
                                var next_rul = _list_inboundrule_fkidexternalline.Value[next_rule_pos];
                                // A new neighbour has no stored priority to exchange, so no swap
                                // is made. cur_priority then moves past the current rule's
                                // priority, which that rule keeps.
                                if (next_rul.ID != 0)
                                {
                                    var next_rule_pri = next_rul.priority;
                                    if (next_rule_pri < rul_pri && next_rule_pri >= cur_priority)
                                    {
                                        // Swap the priorities
                                        rul.priority = next_rule_pri;
                                        next_rul.priority = rul_pri;
                                        cur_priority = rul_pri;
                                    }
                                    else
                                        cur_priority = rul_pri + 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new rule takes the next free priority. For existing 5, new, existing
                        // 2, the result is 5, then 6, then 7.
                        rul.priority = cur_priority;
                        cur_priority ++;
                    }
                }
                // The renumbered array goes back through the property setter, and SaveNoReset then
                // runs the writer, which saves each rule and sends the list to native code.
                list_inboundrule_fkidexternalline = _list_inboundrule_fkidexternalline.Value;
                _list_inboundrule_fkidexternalline.SaveNoReset();
            }

            // Runs whenever the list was loaded or changed, so every rule in the current list adds
            // its changes to the shared batch update.
            foreach (var rul in _list_inboundrule_fkidexternalline.Value)
                rul.apply_changes(update);
        }

        /// <summary>
        /// After a batch delete, each rule as first loaded gets its own after-delete step.
        /// </summary>
        internal override void after_batch_delete(WBatchUpdater update)
        {
            // Uses Original rather than Value, so rules that were removed from the list before the
            // delete are still included.
            foreach (var rul in _list_inboundrule_fkidexternalline.Original)
                rul.after_batch_delete(update);
        }

    };
}
