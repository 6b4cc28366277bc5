/*
 * Gives a typed wrapper for device-information records stored by the tcxpscom_native library,
 * calling that library directly through P/Invoke for each field. The static constructor puts
 * thirteen native entry points into the WbaseT<Wdevinfo> delegate slots, and the base class uses
 * these to build, list, destroy, save, delete and reload records. Each of the five string fields
 * (deviceip, devicemac, deviceparameters, deviceuseragent, devinfotimestamp) has a property that
 * reads and writes the native object. Each field also has a lookup that returns the first matching
 * record, or null, and a search that returns every match. All constructors lead to
 * InitLazyReaders.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration.Interop
{
    internal class Wdevinfo : WbaseT<Wdevinfo>
    {
        /// <summary>
        /// All imports use Cdecl; a different convention would break stack cleanup at these calls.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_ID(int ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wdevinfo(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void destruct_Wdevinfo(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern int get_Wdevinfo_ID(IntPtr obj);
        /// <summary>
        /// The bool results use the default P/Invoke marshalling, a 4-byte Win32 BOOL, so the
        /// native functions must return a 32-bit value.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool save_batch_Wdevinfo(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool delete_batch_Wdevinfo(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool refresh_Wdevinfo(IntPtr obj);
        /// <summary>
        /// Reloads the given native object from the stored record with this id.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wdevinfo(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_batch_Wdevinfo(IntPtr updateResult);
        /// <summary>
        /// Gets a record ID from a batch update result, so objects can be matched with their saved
        /// rows.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern int get_id_from_batch_Wdevinfo(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wdevinfo_from_batch(IntPtr obj, IntPtr updateResult);
        #region fields and search methods
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_deviceip(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wdevinfo_deviceip(IntPtr obj, IntPtr data);
        /// <summary>
        /// The search string is encoded by the marshaller's LPStr rules, not by the
        /// NativeUTF8String used in the setter.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_deviceip([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_by_deviceip([MarshalAs(UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// Reads and writes the device IP text through the native accessors, not through a cached
        /// managed copy.
        /// </summary>
        public string deviceip
        {
            get {
                int sz;
                // The byte count from the native getter is passed to fromUTF8, which builds the
                // string from that length.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdevinfo_deviceip(Ptr, out sz), sz);
            }
            set {
                // The UTF-8 buffer lives only inside the using block, so the native setter has to
                // copy it before it returns.
                using (var utf8str = new ParamListHolder.NativeUTF8String(value))
                    set_Wdevinfo_deviceip(Ptr, utf8str.UTF8Value);
            }
        }
        /// <summary>
        /// A zero pointer means no record matched and gives null; any other pointer is wrapped
        /// through the internal pointer constructor.
        /// </summary>
        public static Wdevinfo create_by_deviceip(string data)
        {
            var result = construct_Wdevinfo_by_deviceip(data);
            return result == IntPtr.Zero
                ? null
                : new Wdevinfo(result);
        }
        public static Wdevinfo[] get_by_deviceip(string data)
        {
            // The lambda passes on the element count that the native search fills in;
            // CreateFromIntPtrArray turns the pointer array into Wdevinfo objects.
            return CreateFromIntPtrArray((out int sz) => get_Wdevinfo_by_deviceip(data, out sz));
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_devicemac(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wdevinfo_devicemac(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_devicemac([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_by_devicemac([MarshalAs(UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// The MAC string uses the same length-aware read and scoped UTF-8 write as deviceip.
        /// </summary>
        public string devicemac
        {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdevinfo_devicemac(Ptr, out sz), sz);
            }
            set {
                using (var utf8str = new ParamListHolder.NativeUTF8String(value))
                    set_Wdevinfo_devicemac(Ptr, utf8str.UTF8Value);
            }
        }
        /// <summary>
        /// Returns null on no match, so callers must check before use.
        /// </summary>
        public static Wdevinfo create_by_devicemac(string data)
        {
            var result = construct_Wdevinfo_by_devicemac(data);
            return result == IntPtr.Zero
                ? null
                : new Wdevinfo(result);
        }
        public static Wdevinfo[] get_by_devicemac(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdevinfo_by_devicemac(data, out sz));
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_deviceparameters(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wdevinfo_deviceparameters(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_deviceparameters([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_by_deviceparameters([MarshalAs(UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// deviceparameters is held as one string, and any structure inside it is left to callers.
        /// </summary>
        public string deviceparameters
        {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdevinfo_deviceparameters(Ptr, out sz), sz);
            }
            set {
                using (var utf8str = new ParamListHolder.NativeUTF8String(value))
                    set_Wdevinfo_deviceparameters(Ptr, utf8str.UTF8Value);
            }
        }
        public static Wdevinfo create_by_deviceparameters(string data)
        {
            var result = construct_Wdevinfo_by_deviceparameters(data);
            return result == IntPtr.Zero
                ? null
                : new Wdevinfo(result);
        }
        /// <summary>
        /// Matches records whose deviceparameters value equals data, using the same LPStr-encoded
        /// search string as the other searches.
        /// </summary>
        public static Wdevinfo[] get_by_deviceparameters(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdevinfo_by_deviceparameters(data, out sz));
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_deviceuseragent(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wdevinfo_deviceuseragent(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_deviceuseragent([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_by_deviceuseragent([MarshalAs(UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// Same read and write pattern as the other string fields, for the device's user-agent
        /// text.
        /// </summary>
        public string deviceuseragent
        {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdevinfo_deviceuseragent(Ptr, out sz), sz);
            }
            set {
                using (var utf8str = new ParamListHolder.NativeUTF8String(value))
                    set_Wdevinfo_deviceuseragent(Ptr, utf8str.UTF8Value);
            }
        }
        public static Wdevinfo create_by_deviceuseragent(string data)
        {
            var result = construct_Wdevinfo_by_deviceuseragent(data);
            return result == IntPtr.Zero
                ? null
                : new Wdevinfo(result);
        }
        public static Wdevinfo[] get_by_deviceuseragent(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdevinfo_by_deviceuseragent(data, out sz));
        }
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_devinfotimestamp(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wdevinfo_devinfotimestamp(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wdevinfo_by_devinfotimestamp([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wdevinfo_by_devinfotimestamp([MarshalAs(UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// The timestamp is read and written as text, and no date conversion takes place in this
        /// wrapper.
        /// </summary>
        public string devinfotimestamp
        {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdevinfo_devinfotimestamp(Ptr, out sz), sz);
            }
            set {
                using (var utf8str = new ParamListHolder.NativeUTF8String(value))
                    set_Wdevinfo_devinfotimestamp(Ptr, utf8str.UTF8Value);
            }
        }
        public static Wdevinfo create_by_devinfotimestamp(string data)
        {
            var result = construct_Wdevinfo_by_devinfotimestamp(data);
            return result == IntPtr.Zero
                ? null
                : new Wdevinfo(result);
        }
        /// <summary>
        /// Matching is done natively on the timestamp string as passed, so the caller must use the
        /// stored text format.
        /// </summary>
        public static Wdevinfo[] get_by_devinfotimestamp(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdevinfo_by_devinfotimestamp(data, out sz));
        }
        #endregion

        /// <summary>
        /// Runs once, before first use of Wdevinfo, and fills all thirteen slots, including the
        /// batch save, delete and reload hooks.
        /// </summary>
        static Wdevinfo()
        {
            _construct = construct_Wdevinfo;
            _construct_by_ID = construct_Wdevinfo_by_ID;
            _get_all = get_Wdevinfo_all;
            _release_ptr_array = ReleaseArray_Wdevinfo;
            _destruct = destruct_Wdevinfo;
            _get_ID = get_Wdevinfo_ID;
            // Batch save and delete take an update list pointer whose format belongs to the native
            // library.
            _save_batch = save_batch_Wdevinfo;
            _delete_batch = delete_batch_Wdevinfo;
            _refresh = refresh_Wdevinfo;
            _reload = reload_Wdevinfo;
            _get_id_from_batch = get_id_from_batch_Wdevinfo;
            // Reloads one object from a batch result, after a batch save, using the ID from
            // get_id_from_batch.
            _reload_from_batch = reload_Wdevinfo_from_batch;
            _reload_batch = reload_batch_Wdevinfo;
        }

        /// <summary>
        /// Makes an instance with no native pointer given here, then runs the same setup as the
        /// pointer constructor.
        /// </summary>
        public Wdevinfo()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Takes a pointer returned by a native construct or lookup call and hands it to the base
        /// class.
        /// </summary>
        internal Wdevinfo(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native record from original_data, then chains to the pointer constructor, so
        /// InitLazyReaders runs once.
        /// </summary>
        public Wdevinfo(ParamListHolder original_data)
            : this(construct_Wdevinfo(original_data))
        {}
        
        /// <summary>
        /// Currently empty; every constructor path reaches it, so per-instance setup added here
        /// applies to new and wrapped objects alike.
        /// </summary>
        void InitLazyReaders()
        {
        }
    }
}
