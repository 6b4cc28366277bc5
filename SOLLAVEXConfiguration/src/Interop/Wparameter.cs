/*
 * Wraps two kinds of native records behind managed classes that forward reads, writes and lookups
 * to exports of the tcxpscom_native library. Each class registers its lifecycle exports
 * (construct, destruct, ID, save, delete, refresh, reload and the batch variants) in its static
 * constructor. Instances use the inherited Ptr handle for every field call. String fields cross
 * the boundary as UTF-8 buffers with an explicit byte count, and int fields pass as is. The one
 * reference field, from a fax extension to a Wdn, goes through a lazy holder that wraps and
 * unwraps handles. Static create_by_ and get_by_ helpers look records up by a field value and
 * return either null or an array built by the shared CreateFromIntPtrArray helper.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    using Interop;

    /// <summary>
    /// Managed view of one native parameter record with three string fields (description, name,
    /// value) and one int field (parametertype). It has no reference fields, so its lazy-reader
    /// setup is empty, and it does not override save or reset.
    /// </summary>
    internal class Wparameter : WbaseT<Wparameter> {
        /// <summary>
        /// Builds a native record from a ParamListHolder; only the public constructor that takes
        /// one calls it, and that constructor wraps the returned handle.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter(ParamListHolder original_data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter_by_ID", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter_by_ID(int /* int */ ID);

        /// <summary>
        /// Returns a pointer to an array of native handles and writes the element count to sz. The
        /// static constructor registers this export as _get_all and ReleaseArray_Wparameter as
        /// _release_ptr_array.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_all", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_all([Out] out int sz);

        [DllImport("tcxpscom_native", EntryPoint="ReleaseArray_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static void ReleaseArray_Wparameter(System.IntPtr /* IntPtr* */ add);

        [DllImport("tcxpscom_native", EntryPoint="destruct_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static void destruct_Wparameter(System.IntPtr /* void* */ obj);

        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_ID", CallingConvention=CallingConvention.Cdecl)]
        extern private static int /* int */ get_Wparameter_ID(System.IntPtr /* void* */ obj);

        /// <summary>
        /// The batch exports take the record handle plus a second native pointer for an update list
        /// or result, and return a bool status. Like the other lifecycle exports here, they are
        /// referenced only by the static constructor.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="save_batch_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ save_batch_Wparameter(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateList);

        [DllImport("tcxpscom_native", EntryPoint="delete_batch_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ delete_batch_Wparameter(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateList);

        [DllImport("tcxpscom_native", EntryPoint="refresh_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ refresh_Wparameter(System.IntPtr /* void* */ obj);

        [DllImport("tcxpscom_native", EntryPoint="reload_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_Wparameter(System.IntPtr /* void* */ obj, int /* int */ id);

        [DllImport("tcxpscom_native", EntryPoint="reload_batch_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_batch_Wparameter(System.IntPtr /* void* */ updateResult);

        [DllImport("tcxpscom_native", EntryPoint="get_id_from_batch_Wparameter", CallingConvention=CallingConvention.Cdecl)]
        extern private static /* int */ int get_id_from_batch_Wparameter(System.IntPtr /* void* */ updateResult);

        [DllImport("tcxpscom_native", EntryPoint="reload_Wparameter_from_batch", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_Wparameter_from_batch(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateResult);

        // description
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_description", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_description(System.IntPtr obj, [Out] out int sz);
        /// <summary>
        /// Setters take a pointer to a UTF-8 buffer rather than a managed string; the property
        /// setters below build that buffer themselves.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="set_Wparameter_description", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wparameter_description(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// Lookups pass the managed string straight to the default DllImport string marshalling,
        /// unlike the setters, which convert to UTF-8 by hand.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter_by_description", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter_by_description(string search_for);
        /// <summary>
        /// The get_by_ variants return a handle array and its count, while construct_by_ returns a
        /// single handle that callers treat as absent when it is zero.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_by_description", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_by_description(string search_for, [Out] out int sz);

        // name
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_name", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_name(System.IntPtr obj, [Out] out int sz);
        [DllImport("tcxpscom_native", EntryPoint="set_Wparameter_name", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wparameter_name(System.IntPtr obj, System.IntPtr data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter_by_name", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter_by_name(string search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_by_name", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_by_name(string search_for, [Out] out int sz);

        // parametertype
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_parametertype", CallingConvention=CallingConvention.Cdecl)]
        extern private static int get_Wparameter_parametertype(System.IntPtr obj);
        /// <summary>
        /// The int field needs no buffer or length, so the native getter and setter exchange the
        /// value directly.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="set_Wparameter_parametertype", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wparameter_parametertype(System.IntPtr obj, int data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter_by_parametertype", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter_by_parametertype(int search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_by_parametertype", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_by_parametertype(int search_for, [Out] out int sz);

        // value
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_value", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_value(System.IntPtr obj, [Out] out int sz);
        [DllImport("tcxpscom_native", EntryPoint="set_Wparameter_value", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wparameter_value(System.IntPtr obj, System.IntPtr data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wparameter_by_value", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wparameter_by_value(string search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wparameter_by_value", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wparameter_by_value(string search_for, [Out] out int sz);

        /// <summary>
        /// Assigns this type's exports to the inherited static slots, one per role. A static
        /// constructor runs before the first instance is created or any static member is used, so
        /// the slots are filled before any constructor or helper below runs. _save_batch and
        /// _delete_batch have the same signature, so swapping their assignments would still
        /// compile; keep each pairing matched by name.
        /// </summary>
        static Wparameter() {
            _construct = construct_Wparameter;
            _construct_by_ID = construct_Wparameter_by_ID;
            _get_all = get_Wparameter_all;
            _release_ptr_array = ReleaseArray_Wparameter;
            _destruct = destruct_Wparameter;
            _get_ID = get_Wparameter_ID;
            _save_batch = save_batch_Wparameter;
            _delete_batch = delete_batch_Wparameter;
            _refresh = refresh_Wparameter;
            _reload = reload_Wparameter;
            _get_id_from_batch = get_id_from_batch_Wparameter;
            _reload_from_batch = reload_Wparameter_from_batch;
            _reload_batch = reload_batch_Wparameter;
            
        }

        /// <summary>
        /// Leaves handle setup to the base default constructor and only prepares the lazy readers.
        /// </summary>
        public Wparameter() { 
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native handle. The create_by_ helpers and the ParamListHolder
        /// constructor both come through here, so those instances also get InitLazyReaders.
        /// </summary>
        internal Wparameter(System.IntPtr nativeObjPtr) : base(nativeObjPtr) {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains to the handle constructor with the result of construct_Wparameter, so
        /// InitLazyReaders runs exactly once for this path.
        /// </summary>
        public Wparameter(ParamListHolder original_data) : this(construct_Wparameter(original_data)) {}

        /// <summary>
        /// The native getter returns a pointer and writes the byte count to retLen, and fromUTF8
        /// receives both to build the managed string.
        /// </summary>
        public string description {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wparameter_description(Ptr, out retLen), retLen);
            }
            // Converts value into a NativeUTF8String. The using block disposes it as soon as the
            // native setter returns, so the UTF-8 buffer exists only for the duration of that
            // call.
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wparameter_description(Ptr, _value.UTF8Value);
                
            }
        }

        /// <summary>
        /// A zero handle from the lookup becomes null instead of a wrapper. For example,
        /// IntPtr.Zero gives null, and any other pointer p gives new Wparameter(p), so callers must
        /// check the result.
        /// </summary>
        public static Wparameter create_by_description(string data) {
            System.IntPtr ptr = construct_Wparameter_by_description(data);
            return ptr == System.IntPtr.Zero ? null : new Wparameter(ptr);
        }

        /// <summary>
        /// The lambda captures data and matches the (out int) -&gt; IntPtr shape
        /// CreateFromIntPtrArray takes: it returns the handle array pointer and reports the count
        /// through sz.
        /// </summary>
        public static Wparameter[] get_by_description(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wparameter_by_description(data, out sz);
                }
            );
        }

        /// <summary>
        /// name follows the same pointer-plus-length read and disposable UTF-8 write as
        /// description.
        /// </summary>
        public string name {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wparameter_name(Ptr, out retLen), retLen);
            }
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wparameter_name(Ptr, _value.UTF8Value);
                
            }
        }

        /// <summary>
        /// Same zero-handle-to-null rule as create_by_description.
        /// </summary>
        public static Wparameter create_by_name(string data) {
            System.IntPtr ptr = construct_Wparameter_by_name(data);
            return ptr == System.IntPtr.Zero ? null : new Wparameter(ptr);
        }

        public static Wparameter[] get_by_name(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wparameter_by_name(data, out sz);
                }
            );
        }

        /// <summary>
        /// Read from and written to native memory on each access; no managed copy is kept.
        /// </summary>
        public int parametertype {
            get {
                return get_Wparameter_parametertype(Ptr);
            }
            set {

                 set_Wparameter_parametertype(Ptr, value);
                
            }
        }

        /// <summary>
        /// Passes the int straight to the lookup; a zero handle again becomes null.
        /// </summary>
        public static Wparameter create_by_parametertype(int data) {
            System.IntPtr ptr = construct_Wparameter_by_parametertype(data);
            return ptr == System.IntPtr.Zero ? null : new Wparameter(ptr);
        }

        public static Wparameter[] get_by_parametertype(int data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wparameter_by_parametertype(data, out sz);
                }
            );
        }

        /// <summary>
        /// Inside this setter, value means the assigned string, while _value is the UTF-8 buffer
        /// built from it.
        /// </summary>
        public string value {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wparameter_value(Ptr, out retLen), retLen);
            }
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wparameter_value(Ptr, _value.UTF8Value);
                
            }
        }

        public static Wparameter create_by_value(string data) {
            System.IntPtr ptr = construct_Wparameter_by_value(data);
            return ptr == System.IntPtr.Zero ? null : new Wparameter(ptr);
        }

        /// <summary>
        /// Same array-building path as get_by_description, keyed on the value text.
        /// </summary>
        public static Wparameter[] get_by_value(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wparameter_by_value(data, out sz);
                }
            );
        }

        /// <summary>
        /// Empty, because Wparameter has no lazily read reference fields that need a holder.
        /// </summary>
        private void InitLazyReaders() {
        }

    }

    /// <summary>
    /// Managed view of a native fax extension record with three string fields and one reference,
    /// fkiddn, to a Wdn. Unlike Wparameter, it overrides save and reset so that both calls reach
    /// the reference's lazy holder.
    /// </summary>
    internal class Wfaxextension : WbaseT<Wfaxextension> {
        [DllImport("tcxpscom_native", EntryPoint="construct_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wfaxextension(ParamListHolder original_data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wfaxextension_by_ID", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wfaxextension_by_ID(int /* int */ ID);

        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_all", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_all([Out] out int sz);

        [DllImport("tcxpscom_native", EntryPoint="ReleaseArray_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static void ReleaseArray_Wfaxextension(System.IntPtr /* IntPtr* */ add);

        [DllImport("tcxpscom_native", EntryPoint="destruct_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static void destruct_Wfaxextension(System.IntPtr /* void* */ obj);

        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_ID", CallingConvention=CallingConvention.Cdecl)]
        extern private static int /* int */ get_Wfaxextension_ID(System.IntPtr /* void* */ obj);

        [DllImport("tcxpscom_native", EntryPoint="save_batch_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ save_batch_Wfaxextension(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateList);

        [DllImport("tcxpscom_native", EntryPoint="delete_batch_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ delete_batch_Wfaxextension(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateList);

        [DllImport("tcxpscom_native", EntryPoint="refresh_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ refresh_Wfaxextension(System.IntPtr /* void* */ obj);

        [DllImport("tcxpscom_native", EntryPoint="reload_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_Wfaxextension(System.IntPtr /* void* */ obj, int /* int */ id);

        [DllImport("tcxpscom_native", EntryPoint="reload_batch_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_batch_Wfaxextension(System.IntPtr /* void* */ updateResult);

        [DllImport("tcxpscom_native", EntryPoint="get_id_from_batch_Wfaxextension", CallingConvention=CallingConvention.Cdecl)]
        extern private static /* int */ int get_id_from_batch_Wfaxextension(System.IntPtr /* void* */ updateResult);

        [DllImport("tcxpscom_native", EntryPoint="reload_Wfaxextension_from_batch", CallingConvention=CallingConvention.Cdecl)]
        extern private static bool /* bool */ reload_Wfaxextension_from_batch(System.IntPtr /* void* */ obj, System.IntPtr /* void* */ updateResult);

        // fkiddn
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_fkiddn", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_fkiddn(System.IntPtr obj);
        /// <summary>
        /// fkiddn crosses the boundary as a bare handle in both directions, with no length; the
        /// getter returns one and the setter takes one.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="set_Wfaxextension_fkiddn", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wfaxextension_fkiddn(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// The lookup by reference takes the referenced record's integer ID, not its handle.
        /// </summary>
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_by_fkiddn", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_by_fkiddn(int ID, [Out] out int sz);
        
        /// <summary>
        /// Created per instance by InitLazyReaders; its reader and writer call native code through
        /// this instance's Ptr.
        /// </summary>
        LazyEx<Wdn> _fkiddn;

        // authid
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_authid", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_authid(System.IntPtr obj, [Out] out int sz);
        [DllImport("tcxpscom_native", EntryPoint="set_Wfaxextension_authid", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wfaxextension_authid(System.IntPtr obj, System.IntPtr data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wfaxextension_by_authid", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wfaxextension_by_authid(string search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_by_authid", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_by_authid(string search_for, [Out] out int sz);

        // authpswd
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_authpswd", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_authpswd(System.IntPtr obj, [Out] out int sz);
        [DllImport("tcxpscom_native", EntryPoint="set_Wfaxextension_authpswd", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wfaxextension_authpswd(System.IntPtr obj, System.IntPtr data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wfaxextension_by_authpswd", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wfaxextension_by_authpswd(string search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_by_authpswd", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_by_authpswd(string search_for, [Out] out int sz);

        // faxemail
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_faxemail", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_faxemail(System.IntPtr obj, [Out] out int sz);
        [DllImport("tcxpscom_native", EntryPoint="set_Wfaxextension_faxemail", CallingConvention=CallingConvention.Cdecl)]
        extern private static void set_Wfaxextension_faxemail(System.IntPtr obj, System.IntPtr data);

        [DllImport("tcxpscom_native", EntryPoint="construct_Wfaxextension_by_faxemail", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr construct_Wfaxextension_by_faxemail(string search_for);
        [DllImport("tcxpscom_native", EntryPoint="get_Wfaxextension_by_faxemail", CallingConvention=CallingConvention.Cdecl)]
        extern private static System.IntPtr get_Wfaxextension_by_faxemail(string search_for, [Out] out int sz);

        /// <summary>
        /// Fills the same inherited slots as Wparameter's static constructor, here with the fax
        /// extension exports.
        /// </summary>
        static Wfaxextension() {
            _construct = construct_Wfaxextension;
            _construct_by_ID = construct_Wfaxextension_by_ID;
            _get_all = get_Wfaxextension_all;
            _release_ptr_array = ReleaseArray_Wfaxextension;
            _destruct = destruct_Wfaxextension;
            _get_ID = get_Wfaxextension_ID;
            _save_batch = save_batch_Wfaxextension;
            _delete_batch = delete_batch_Wfaxextension;
            _refresh = refresh_Wfaxextension;
            _reload = reload_Wfaxextension;
            _get_id_from_batch = get_id_from_batch_Wfaxextension;
            _reload_from_batch = reload_Wfaxextension_from_batch;
            _reload_batch = reload_batch_Wfaxextension;
            
        }

        public Wfaxextension() { 
            InitLazyReaders();
        }

        /// <summary>
        /// Every constructor path ends here or in the parameterless constructor, so _fkiddn exists
        /// before any property or save call can use it.
        /// </summary>
        internal Wfaxextension(System.IntPtr nativeObjPtr) : base(nativeObjPtr) {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains through the handle constructor, so _fkiddn is created before the new object is
        /// returned.
        /// </summary>
        public Wfaxextension(ParamListHolder original_data) : this(construct_Wfaxextension(original_data)) {}

        /// <summary>
        /// Reads and writes go through the LazyEx holder rather than straight to native code. When
        /// the native call actually happens is up to LazyEx, using the reader and writer supplied
        /// in InitLazyReaders.
        /// </summary>
        public Wdn fkiddn {
            get {
                return _fkiddn.Value;
            }
            set {
                _fkiddn.Value = value;
            }
        }

        /// <summary>
        /// data.ID is read inside the lambda, so a null data throws a NullReferenceException only
        /// when the lambda is invoked, not at this call.
        /// </summary>
        public static Wfaxextension[] get_by_fkiddn(Wdn data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wfaxextension_by_fkiddn(data.ID, out sz);
                }
            );
        }

        /// <summary>
        /// Same UTF-8 read and write path as the Wparameter string fields.
        /// </summary>
        public string authid {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfaxextension_authid(Ptr, out retLen), retLen);
            }
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wfaxextension_authid(Ptr, _value.UTF8Value);
                
            }
        }

        /// <summary>
        /// A zero handle from the lookup maps to null.
        /// </summary>
        public static Wfaxextension create_by_authid(string data) {
            System.IntPtr ptr = construct_Wfaxextension_by_authid(data);
            return ptr == System.IntPtr.Zero ? null : new Wfaxextension(ptr);
        }

        public static Wfaxextension[] get_by_authid(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wfaxextension_by_authid(data, out sz);
                }
            );
        }

        /// <summary>
        /// Stored and read as plain UTF-8 text through the same path as authid.
        /// </summary>
        public string authpswd {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfaxextension_authpswd(Ptr, out retLen), retLen);
            }
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wfaxextension_authpswd(Ptr, _value.UTF8Value);
                
            }
        }

        public static Wfaxextension create_by_authpswd(string data) {
            System.IntPtr ptr = construct_Wfaxextension_by_authpswd(data);
            return ptr == System.IntPtr.Zero ? null : new Wfaxextension(ptr);
        }

        /// <summary>
        /// Matching is done by the native lookup on the text passed in.
        /// </summary>
        public static Wfaxextension[] get_by_authpswd(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wfaxextension_by_authpswd(data, out sz);
                }
            );
        }

        /// <summary>
        /// Same UTF-8 read and write path as authid.
        /// </summary>
        public string faxemail {
            get {
                int retLen;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfaxextension_faxemail(Ptr, out retLen), retLen);
            }
            set {
                using (ParamListHolder.NativeUTF8String _value = new ParamListHolder.NativeUTF8String(value)) 
                    set_Wfaxextension_faxemail(Ptr, _value.UTF8Value);
                
            }
        }

        public static Wfaxextension create_by_faxemail(string data) {
            System.IntPtr ptr = construct_Wfaxextension_by_faxemail(data);
            return ptr == System.IntPtr.Zero ? null : new Wfaxextension(ptr);
        }

        /// <summary>
        /// Returns every record the native lookup reports for this text, wrapped by
        /// CreateFromIntPtrArray.
        /// </summary>
        public static Wfaxextension[] get_by_faxemail(string data) {
            return CreateFromIntPtrArray(
                (out int sz) => {
                    return get_Wfaxextension_by_faxemail(data, out sz);
                }
            );
        }

        /// <summary>
        /// Builds the fkiddn holder from a reader and a writer. Both are closures over this
        /// instance, so they use its Ptr at the time they are called.
        /// </summary>
        private void InitLazyReaders() {
            _fkiddn = new LazyEx<Wdn>(
                () => {
                    // A zero handle means no referenced record and maps to null. Otherwise each
                    // call of the reader makes a new Wdn wrapper around the handle; the writer
                    // does the reverse, sending IntPtr.Zero for null and the Wdn's Ptr for any
                    // other value.
                    System.IntPtr ptr = get_Wfaxextension_fkiddn(Ptr);
                    return ptr == System.IntPtr.Zero ? null : new Wdn(ptr);
                },
                (value) => set_Wfaxextension_fkiddn(Ptr, value == null ? System.IntPtr.Zero : value.Ptr)
            );
        }

        /// <summary>
        /// Saving here only asks the fkiddn holder to save through SaveNoReset. The inherited
        /// recursion_protect flag makes a nested save that arrives while one is in progress return
        /// at once.
        /// </summary>
        public override void save() {
            if (recursion_protect)
                return;
            // The try block makes sure the flag is cleared even when SaveNoReset throws.
            try {
                if (!recursion_protect) { 
                    recursion_protect = true; 
                    // This is the step a nested call would repeat; the flag set on the line above
                    // is what stops it.
                    _fkiddn.SaveNoReset();
                }    
            } finally { 
                // Only the call that set the flag gets here, so a later top-level save proceeds
                // normally.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Mirrors save, clearing the fkiddn holder through Reset under the same flag. Because save
        /// and reset share one flag, a reset reached while a save is running returns without doing
        /// anything.
        /// </summary>
        public override void reset() {
            if (recursion_protect)
                return;
             try {
                if (!recursion_protect) { 
                    recursion_protect = true; 
                    _fkiddn.Reset();
                }
            } finally { 
                // Cleared in finally so that an exception from Reset cannot leave the flag set and
                // silence later save and reset calls.
                recursion_protect = false;
            }
        }
    }
}
