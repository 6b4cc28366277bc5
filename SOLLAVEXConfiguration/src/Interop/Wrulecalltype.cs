/*
 * Binds a native rule-call-type record to managed code, with each extern mapped to an export of
 * tcxpscom_native using the Cdecl convention. The static constructor passes the generic lifecycle
 * exports (construct, by ID, fetch all, save, delete, refresh, reload) to delegate fields of the
 * WbaseT base, so base-class code can run them for this type. Each field has a get/set pair plus a
 * single-match lookup and an array lookup, all built on the per-field externs. Every property read
 * or write goes straight to the native object behind Ptr, and nothing is cached on the managed
 * side.
 */
using SOLLAVEX.PBXAPI;
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Every property and lookup here follows one pattern, so a new field needs its four externs
    /// and the same four members.
    /// </summary>
    internal class Wrulecalltype : WbaseT<Wrulecalltype>
    {
        #region Interop
        /// <summary>
        /// Constructing exports return a raw native pointer; the create_by_ helpers below treat
        /// IntPtr.Zero as no match.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype_by_ID(int ID);
        /// <summary>
        /// Returns a pointer to an array and sets sz to its element count;
        /// ReleaseArray_Wrulecalltype is the export handed to the base as its array-release
        /// delegate.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wrulecalltype(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wrulecalltype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecalltype_ID(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wrulecalltype(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wrulecalltype(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wrulecalltype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulecalltype(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wrulecalltype(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wrulecalltype(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulecalltype_from_batch(IntPtr obj, IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_description(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecalltype_description(IntPtr obj, IntPtr data);
        /// <summary>
        /// The search string uses DllImport's default string marshalling, not the explicit UTF-8
        /// buffer that the description setter builds.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype_by_description(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_by_description(string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecalltype_extensionrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecalltype_extensionrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype_by_extensionrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_by_extensionrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecalltype_inboundrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecalltype_inboundrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype_by_inboundrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_by_inboundrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecalltype_priority(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecalltype_priority(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecalltype_by_priority(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecalltype_by_priority(int search_for, out int sz);
        #endregion Interop

        /// <summary>
        /// Runs once, before the first instance is created or a static member of this class is
        /// used, so the base delegates are set by then. Each line converts a method group to the
        /// base delegate type, so an extern whose signature doesn't match fails to compile.
        /// </summary>
        static Wrulecalltype()
        {
            _construct = construct_Wrulecalltype;
            _construct_by_ID = construct_Wrulecalltype_by_ID;
            _get_all = get_Wrulecalltype_all;
            _release_ptr_array = ReleaseArray_Wrulecalltype;
            _destruct = destruct_Wrulecalltype;
            _get_ID = get_Wrulecalltype_ID;
            _save_batch = save_batch_Wrulecalltype;
            _delete_batch = delete_batch_Wrulecalltype;
            _refresh = refresh_Wrulecalltype;
            _reload = reload_Wrulecalltype;
            _get_id_from_batch = get_id_from_batch_Wrulecalltype;
            _reload_from_batch = reload_Wrulecalltype_from_batch;
            _reload_batch = reload_batch_Wrulecalltype;
        }

        #region Constructors
        public Wrulecalltype():base()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a native pointer that already exists; each create_by_ helper calls this after its
        /// zero check.
        /// </summary>
        internal Wrulecalltype(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Creates the native record from the parameter list, then wraps the returned pointer
        /// through the pointer constructor.
        /// </summary>
        public Wrulecalltype(ParamListHolder original_data)
            : this(construct_Wrulecalltype(original_data))
        { }
        #endregion Constructors

        #region Properties
        public string description
        {
            get
            {
                // Set by the native call to the byte count of the returned UTF-8 data, which
                // fromUTF8 needs to know how much to decode.
                int len;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wrulecalltype_description(Ptr, out len), len);
            }
            set
            {
                // Encodes the value into a native UTF-8 buffer that the using block disposes as
                // soon as the setter export returns.
                using (var native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wrulecalltype_description(Ptr, native_value.UTF8Value);
                }
            }
        }

        public static Wrulecalltype create_by_description(string data)
        {
            // The native side runs the search; a zero pointer means no matching record and yields
            // null.
            var native_ptr = construct_Wrulecalltype_by_description(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulecalltype(native_ptr);
        }

        public static Wrulecalltype[] get_by_description(string data)
        {
            // The lambda captures data so it fits the __get_array shape, letting
            // CreateFromIntPtrArray call it with only an out count.
            __get_array _get = (out int sz) => get_Wrulecalltype_by_description(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int extensionrules
        {
            get
            {
                // Read from the native object each time; two reads can differ if the native record
                // changes between them.
                return get_Wrulecalltype_extensionrules(Ptr);
            }
            set
            {
                // Any int passes through unchecked; the value changes only the native object
                // behind Ptr.
                set_Wrulecalltype_extensionrules(Ptr, value);
            }
        }

        /// <summary>
        /// Same zero-to-null rule as create_by_description, but matching on the integer field.
        /// </summary>
        public static Wrulecalltype create_by_extensionrules(int data)
        {
            var native_ptr = construct_Wrulecalltype_by_extensionrules(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulecalltype(native_ptr);
        }

        public static Wrulecalltype[] get_by_extensionrules(int data)
        {
            // Same lambda pattern as get_by_description, with the integer captured as the search
            // key.
            __get_array _get = (out int sz) => get_Wrulecalltype_by_extensionrules(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int inboundrules
        {
            get
            {
                // Read from the native object on every access, with no managed copy kept.
                return get_Wrulecalltype_inboundrules(Ptr);
            }
            set
            {
                set_Wrulecalltype_inboundrules(Ptr, value);
            }
        }

        /// <summary>
        /// A zero pointer from the native search yields null instead of a wrapper around an empty
        /// object.
        /// </summary>
        public static Wrulecalltype create_by_inboundrules(int data)
        {
            var native_ptr = construct_Wrulecalltype_by_inboundrules(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulecalltype(native_ptr);
        }

        public static Wrulecalltype[] get_by_inboundrules(int data)
        {
            // The captured value becomes the search key when CreateFromIntPtrArray runs the
            // delegate.
            __get_array _get = (out int sz) => get_Wrulecalltype_by_inboundrules(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int priority
        {
            get
            {
                // Read from the native object on every access, like the other integer fields.
                return get_Wrulecalltype_priority(Ptr);
            }
            set
            {
                set_Wrulecalltype_priority(Ptr, value);
            }
        }

        /// <summary>
        /// Returns a single match, while get_by_priority returns every match as an array.
        /// </summary>
        public static Wrulecalltype create_by_priority(int data)
        {
            var native_ptr = construct_Wrulecalltype_by_priority(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulecalltype(native_ptr);
        }

        public static Wrulecalltype[] get_by_priority(int data)
        {
            // The lambda adapts the two-argument export to the one-out-parameter delegate shape.
            __get_array _get = (out int sz) => get_Wrulecalltype_by_priority(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        #endregion Properties

        /// <summary>
        /// Has nothing to set up, since every property here calls the native library directly
        /// instead of through LazyEx readers.
        /// </summary>
        void InitLazyReaders()
        {
        }
    }
}
