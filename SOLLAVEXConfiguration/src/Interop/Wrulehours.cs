/*
 * Binds a native rule-hours record to managed code, mapping each extern to a Cdecl export of
 * tcxpscom_native. The static constructor gives the WbaseT base delegates for constructing,
 * fetching, saving, deleting, refreshing and reloading, so shared base logic drives this type
 * through them. Description, extensionrules, inboundrules and priority each get a getter and
 * setter on the native object behind Ptr, plus a lookup for one match and one for all matches. No
 * value is cached, so each property access crosses into native code.
 */
using SOLLAVEX.PBXAPI;
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Members repeat one pattern per field: externs first, then a property and two static lookups
    /// that use them.
    /// </summary>
    internal class Wrulehours : WbaseT<Wrulehours>
    {
        #region Interop
        /// <summary>
        /// Constructing exports hand back a raw pointer; the create_by_ helpers read IntPtr.Zero as
        /// no result.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours_by_ID(int ID);
        /// <summary>
        /// Sets sz to the number of entries behind the returned pointer; ReleaseArray_Wrulehours
        /// becomes the base's array-release delegate.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wrulehours(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wrulehours(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulehours_ID(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wrulehours(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wrulehours(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wrulehours(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulehours(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wrulehours(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wrulehours(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulehours_from_batch(IntPtr obj, IntPtr updateResult);
        /// <summary>
        /// Gives back raw UTF-8 bytes and their length, which the description getter turns into a
        /// managed string.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_description(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulehours_description(IntPtr obj, IntPtr data);
        /// <summary>
        /// The search text goes through DllImport's default string marshalling, unlike the setter,
        /// which builds explicit UTF-8.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours_by_description(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_by_description(string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulehours_extensionrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulehours_extensionrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours_by_extensionrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_by_extensionrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulehours_inboundrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulehours_inboundrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours_by_inboundrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_by_inboundrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulehours_priority(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulehours_priority(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulehours_by_priority(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulehours_by_priority(int search_for, out int sz);
        #endregion Interop

        /// <summary>
        /// The runtime runs this once, before the first instance or static member access, so the
        /// base delegates are set before use. A method group that doesn't match its delegate's
        /// signature fails to compile.
        /// </summary>
        static Wrulehours()
        {
            _construct = construct_Wrulehours;
            _construct_by_ID = construct_Wrulehours_by_ID;
            _get_all = get_Wrulehours_all;
            _release_ptr_array = ReleaseArray_Wrulehours;
            _destruct = destruct_Wrulehours;
            _get_ID = get_Wrulehours_ID;
            _save_batch = save_batch_Wrulehours;
            _delete_batch = delete_batch_Wrulehours;
            _refresh = refresh_Wrulehours;
            _reload = reload_Wrulehours;
            _get_id_from_batch = get_id_from_batch_Wrulehours;
            _reload_from_batch = reload_Wrulehours_from_batch;
            _reload_batch = reload_batch_Wrulehours;
        }

        #region Constructors
        public Wrulehours():base()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a native pointer that already exists; the create_by_ helpers reach it only with a
        /// non-zero pointer.
        /// </summary>
        internal Wrulehours(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// The native record is built from the parameter list first, and its pointer is then
        /// wrapped by the pointer constructor.
        /// </summary>
        public Wrulehours(ParamListHolder original_data)
            : this(construct_Wrulehours(original_data))
        { }
        #endregion Constructors

        #region Properties
        public string description
        {
            get
            {
                // Receives the byte length of the UTF-8 data, so fromUTF8 knows how many bytes to
                // read.
                int len;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wrulehours_description(Ptr, out len), len);
            }
            set
            {
                // The native UTF-8 copy lives only inside the using block and is disposed once the
                // setter export returns.
                using (var native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wrulehours_description(Ptr, native_value.UTF8Value);
                }
            }
        }

        public static Wrulehours create_by_description(string data)
        {
            // The native library does the matching; a zero pointer gives null.
            var native_ptr = construct_Wrulehours_by_description(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulehours(native_ptr);
        }

        public static Wrulehours[] get_by_description(string data)
        {
            // Captures data so the delegate matches __get_array, which CreateFromIntPtrArray calls
            // with just an out count.
            __get_array _get = (out int sz) => get_Wrulehours_by_description(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int extensionrules
        {
            get
            {
                // Each read is a fresh native call, so the value tracks the native object's
                // current state.
                return get_Wrulehours_extensionrules(Ptr);
            }
            set
            {
                // The int goes to the native object as is; no range check happens here.
                set_Wrulehours_extensionrules(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when the native search finds no record with this value.
        /// </summary>
        public static Wrulehours create_by_extensionrules(int data)
        {
            var native_ptr = construct_Wrulehours_by_extensionrules(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulehours(native_ptr);
        }

        public static Wrulehours[] get_by_extensionrules(int data)
        {
            // Same capture pattern, with the integer as the search key.
            __get_array _get = (out int sz) => get_Wrulehours_by_extensionrules(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int inboundrules
        {
            get
            {
                // Fetched from the native object on every get.
                return get_Wrulehours_inboundrules(Ptr);
            }
            set
            {
                set_Wrulehours_inboundrules(Ptr, value);
            }
        }

        /// <summary>
        /// A zero pointer means no match, so no wrapper is built.
        /// </summary>
        public static Wrulehours create_by_inboundrules(int data)
        {
            var native_ptr = construct_Wrulehours_by_inboundrules(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulehours(native_ptr);
        }

        public static Wrulehours[] get_by_inboundrules(int data)
        {
            // CreateFromIntPtrArray runs this delegate to get the pointers and their count.
            __get_array _get = (out int sz) => get_Wrulehours_by_inboundrules(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        public int priority
        {
            get
            {
                // Fetched from native code each time, with no managed copy.
                return get_Wrulehours_priority(Ptr);
            }
            set
            {
                set_Wrulehours_priority(Ptr, value);
            }
        }

        /// <summary>
        /// Gives at most one record; get_by_priority gives all records with this value.
        /// </summary>
        public static Wrulehours create_by_priority(int data)
        {
            var native_ptr = construct_Wrulehours_by_priority(data);
            if (native_ptr == IntPtr.Zero) return null;
            return new Wrulehours(native_ptr);
        }

        public static Wrulehours[] get_by_priority(int data)
        {
            // The lambda reduces the export's two parameters to the single out count the delegate
            // expects.
            __get_array _get = (out int sz) => get_Wrulehours_by_priority(data, out sz);
            return CreateFromIntPtrArray(_get);
        }
        #endregion Properties

        /// <summary>
        /// Left empty because no field here uses a LazyEx reader, as each property calls native
        /// code directly.
        /// </summary>
        void InitLazyReaders()
        {
        }
    }
}
