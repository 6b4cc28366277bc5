/*
 * Wraps one outbound-route record held by the tcxpscom_native library, exposing its columns as
 * properties and its lookups as static finders. The static constructor hands the native construct,
 * fetch, save, delete, refresh and reload entry points to the static slots of
 * WbaseT<Woutboundroute>. Instance members call the field accessors directly through this.Ptr. The
 * two foreign-key fields are read and written through LazyEx wrappers built in InitLazyReaders,
 * which every constructor runs, and save and reset forward to those wrappers under a recursion
 * guard. String columns cross the boundary as UTF-8 buffers with explicit byte lengths; integer
 * columns pass through unchanged.
 */
using System;

namespace SOLLAVEX.Configuration.Interop {
    /// <summary>
    /// The generic base is closed over this class, so its static delegate slots belong to
    /// Woutboundroute alone and other record types keep their own sets.
    /// </summary>
    internal class Woutboundroute : WbaseT<Woutboundroute> {
        #region Import

        /// <summary>
        /// Builds a new native record from a parameter list and returns its pointer; the
        /// ParamListHolder constructor below wraps that pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute (ParamListHolder original_data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_ID (int ID);

        /// <summary>
        /// Returns a native array of record pointers and writes its element count to sz;
        /// ReleaseArray_Woutboundroute is the matching release entry point, registered as
        /// _release_ptr_array in the static constructor.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_all(out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Woutboundroute(IntPtr add);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void destruct_Woutboundroute(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int get_Woutboundroute_ID(IntPtr obj);

        /// <summary>
        /// The save and delete batch calls take the record pointer plus a second native list
        /// pointer, while reload_batch and get_id_from_batch take only a native update result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool save_batch_Woutboundroute(IntPtr obj, IntPtr updateList);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool delete_batch_Woutboundroute(IntPtr obj, IntPtr updateList);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool refresh_Woutboundroute(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_Woutboundroute(IntPtr obj, int id);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_batch_Woutboundroute(IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Woutboundroute(IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_Woutboundroute_from_batch(IntPtr obj, IntPtr updateResult);

        #endregion
        #region field_fkidgateway

        /// <summary>
        /// The foreign-key getter and setter exchange pointers to native gateway objects rather
        /// than IDs, whereas the by_fkidgateway lookup takes the gateway's integer ID and reports
        /// the match count in sz.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_fkidgateway (IntPtr obj);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_fkidgateway (IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_fkidgateway (int ID, out int sz);

        #endregion

        #region field_fkidoutboundrule

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_fkidoutboundrule (IntPtr obj);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_fkidoutboundrule (IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_fkidoutboundrule (int ID, out int sz);

        #endregion

        #region field_append

        /// <summary>
        /// String getters return a pointer plus a byte count in sz, and fromUTF8 decodes the text
        /// with that explicit length.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_append (IntPtr obj, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_append (IntPtr obj, IntPtr data);
        /// <summary>
        /// construct_by_* yields a single record pointer or a zero pointer, while get_by_* yields a
        /// pointer array with its count in sz.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_append (string search_for);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_append (string search_for, out int sz);

        #endregion

        #region field_overridecallerid

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_overridecallerid (IntPtr obj, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_overridecallerid (IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_overridecallerid (string search_for);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_overridecallerid (string search_for, out int sz);

        #endregion

        #region field_prepend

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_prepend (IntPtr obj, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_prepend (IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_prepend (string search_for);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_prepend (string search_for, out int sz);

        #endregion

        #region field_priority

        /// <summary>
        /// Integer columns are passed by value, with no buffer or conversion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int get_Woutboundroute_priority (IntPtr obj);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_priority (IntPtr obj, int data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_priority (int search_for);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_priority (int search_for, out int sz);

        #endregion

        #region field_strip

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int get_Woutboundroute_strip (IntPtr obj);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Woutboundroute_strip (IntPtr obj, int data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Woutboundroute_by_strip (int search_for);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Woutboundroute_by_strip (int search_for, out int sz);

        #endregion

        /// <summary>
        /// Runs once, on first use of Woutboundroute, and fills every delegate slot of the generic
        /// base that this file declares an entry point for. A slot read through
        /// WbaseT&lt;Woutboundroute&gt; before Woutboundroute itself is touched would not yet be
        /// filled, because this constructor runs only when Woutboundroute is first used.
        /// </summary>
        static Woutboundroute () {            
            WbaseT<Woutboundroute>._construct = construct_Woutboundroute;
            WbaseT<Woutboundroute>._construct_by_ID = construct_Woutboundroute_by_ID;
            WbaseT<Woutboundroute>._get_all = get_Woutboundroute_all;
            WbaseT<Woutboundroute>._release_ptr_array = ReleaseArray_Woutboundroute;
            WbaseT<Woutboundroute>._destruct = destruct_Woutboundroute;
            WbaseT<Woutboundroute>._get_ID = get_Woutboundroute_ID;
            WbaseT<Woutboundroute>._save_batch = save_batch_Woutboundroute;
            WbaseT<Woutboundroute>._delete_batch = delete_batch_Woutboundroute;
            WbaseT<Woutboundroute>._refresh = refresh_Woutboundroute;
            WbaseT<Woutboundroute>._reload = reload_Woutboundroute;
            WbaseT<Woutboundroute>._get_id_from_batch = get_id_from_batch_Woutboundroute;
            WbaseT<Woutboundroute>._reload_from_batch = reload_Woutboundroute_from_batch;
            WbaseT<Woutboundroute>._reload_batch = reload_batch_Woutboundroute;
        }
        /// <summary>
        /// Pointer setup is left to the base default constructor, but the foreign-key wrappers
        /// still have to be wired here.
        /// </summary>
        public Woutboundroute () {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a native pointer that already exists, such as one returned by the create_by_*
        /// finders below.
        /// </summary>
        internal Woutboundroute (IntPtr nativeObjPtr) : base(nativeObjPtr) {
            InitLazyReaders();
        }
        /// <summary>
        /// Constructs the native record from the parameter list first, then chains to the pointer
        /// constructor, so InitLazyReaders still runs exactly once.
        /// </summary>
        public Woutboundroute(ParamListHolder original_data) : this(construct_Woutboundroute(original_data)) {            
        }

        #region field_fkidgateway
        /// <summary>
        /// Holds the gateway reference; reading or writing Value goes through the reader and writer
        /// lambdas set up in InitLazyReaders.
        /// </summary>
        LazyEx<Wgateway> _fkidgateway;
        public Wgateway fkidgateway {
            get {
                return _fkidgateway.Value;
            }
            set {
                _fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Looks up routes by the gateway's integer ID. data.ID is read inside the callback passed
        /// to CreateFromIntPtrArray, which receives the native pointer array and its count through
        /// sz.
        /// </summary>
        public static Woutboundroute[] get_by_fkidgateway (Wgateway data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_fkidgateway(data.ID, out sz));
        }

        #endregion

        #region field_fkidoutboundrule
        /// <summary>
        /// Holds the outbound-rule reference, following the same reader and writer pattern as the
        /// gateway field.
        /// </summary>
        LazyEx<Woutboundrule> _fkidoutboundrule;
        public Woutboundrule fkidoutboundrule {
            get {
                return _fkidoutboundrule.Value;
            }
            set {
                _fkidoutboundrule.Value = value;
            }
        }

        /// <summary>
        /// Same lookup pattern as get_by_fkidgateway, keyed by the rule's integer ID.
        /// </summary>
        public static Woutboundroute[] get_by_fkidoutboundrule (Woutboundrule data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_fkidoutboundrule(data.ID, out sz));
        }

        #endregion

        #region field_append
        /// <summary>
        /// Each read calls into native code and decodes a fresh string; nothing is cached on the
        /// managed side.
        /// </summary>
        public string append {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Woutboundroute_append(this.Ptr, out sz), sz);
            }
            set {
                // The UTF-8 copy is disposed as soon as the native set call returns, so the
                // pointer in val.UTF8Value is valid only during that call.
                using (var val = new ParamListHolder.NativeUTF8String(value)) {
                    set_Woutboundroute_append(this.Ptr, val.UTF8Value);
                }                
            }
        }

        /// <summary>
        /// Returns null rather than a wrapper when the native lookup yields a zero pointer, for
        /// example when no record has this append value.
        /// </summary>
        public static Woutboundroute create_by_append (string data) {
            IntPtr y = construct_Woutboundroute_by_append(data);
            return y != IntPtr.Zero ? new Woutboundroute(y) : null;
        }
        public static Woutboundroute[] get_by_append (string data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_append(data, out sz));
        }

        #endregion

        #region field_overridecallerid
        public string overridecallerid {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Woutboundroute_overridecallerid(this.Ptr, out sz), sz);
            }
            set {
                using (var val = new ParamListHolder.NativeUTF8String(value)) {
                    set_Woutboundroute_overridecallerid(this.Ptr, val.UTF8Value);
                }                
            }
        }

        public static Woutboundroute create_by_overridecallerid (string data) {
            IntPtr y = construct_Woutboundroute_by_overridecallerid(data);
            return y != IntPtr.Zero ? new Woutboundroute(y) : null;
        }
        public static Woutboundroute[] get_by_overridecallerid (string data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_overridecallerid(data, out sz));
        }

        #endregion

        #region field_prepend
        public string prepend {
            get {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Woutboundroute_prepend(this.Ptr, out sz), sz);
            }
            set {
                using (var val = new ParamListHolder.NativeUTF8String(value)) {
                    set_Woutboundroute_prepend(this.Ptr, val.UTF8Value);
                }                
            }
        }

        public static Woutboundroute create_by_prepend (string data) {
            IntPtr y = construct_Woutboundroute_by_prepend(data);
            return y != IntPtr.Zero ? new Woutboundroute(y) : null;
        }
        public static Woutboundroute[] get_by_prepend (string data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_prepend(data, out sz));
        }

        #endregion

        #region field_priority
        /// <summary>
        /// Unlike the foreign keys, this field has no LazyEx: every get and set is a direct native
        /// call on Ptr.
        /// </summary>
        public int priority {
            get {
                return get_Woutboundroute_priority(this.Ptr);
            }
            set {
                set_Woutboundroute_priority(this.Ptr, value);
            }
        }

        public static Woutboundroute create_by_priority (int data) {
            IntPtr y = construct_Woutboundroute_by_priority(data);
            return y != IntPtr.Zero ? new Woutboundroute(y) : null;
        }
        public static Woutboundroute[] get_by_priority (int data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_priority(data, out sz));
        }

        #endregion

        #region field_strip
        public int strip {
            get {
                return get_Woutboundroute_strip(this.Ptr);
            }
            set {
                set_Woutboundroute_strip(this.Ptr, value);
            }
        }

        public static Woutboundroute create_by_strip (int data) {
            IntPtr y = construct_Woutboundroute_by_strip(data);
            return y != IntPtr.Zero ? new Woutboundroute(y) : null;
        }
        public static Woutboundroute[] get_by_strip (int data) {
            return CreateFromIntPtrArray((out int sz) => get_Woutboundroute_by_strip(data, out sz));
        }

        #endregion

        /// <summary>
        /// Must run in every constructor, because the foreign-key properties dereference these
        /// fields and would throw if they were still null. Each reader turns a zero native pointer
        /// into null and otherwise wraps it in a new Wgateway or Woutboundrule. Each writer sends
        /// IntPtr.Zero for a null value and the object's Ptr otherwise.
        /// </summary>
        void InitLazyReaders() {
            _fkidgateway = new LazyEx<Wgateway>(
                () => {
                    var y = get_Woutboundroute_fkidgateway(this.Ptr);
                    return y != IntPtr.Zero ? new Wgateway(y) : null;
                },
                value => {
                    set_Woutboundroute_fkidgateway(this.Ptr, value != null ? value.Ptr : IntPtr.Zero);
                }
            );
            _fkidoutboundrule = new LazyEx<Woutboundrule>(
                () => {
                    var y = get_Woutboundroute_fkidoutboundrule(this.Ptr);
                    return y != IntPtr.Zero ? new Woutboundrule(y) : null;
                },
                value => {
                    set_Woutboundroute_fkidoutboundrule(this.Ptr, value != null ? value.Ptr : IntPtr.Zero);
                }
            );
        }
        /// <summary>
        /// Flushes both foreign-key wrappers through SaveNoReset, the outbound rule first and then
        /// the gateway. The flag makes a re-entrant call return at once, for example if saving the
        /// referenced rule leads back into this route's save. The finally block clears the flag
        /// even when a SaveNoReset throws, so later saves are not silently skipped.
        /// </summary>
        public override void save () {
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    _fkidoutboundrule.SaveNoReset();
                    _fkidgateway.SaveNoReset();
                }
            }
            finally {
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Resets both foreign-key wrappers in the same order as save, under the same guard and
        /// finally-based clearing of the flag.
        /// </summary>
        public override void reset () {
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    _fkidoutboundrule.Reset();
                    _fkidgateway.Reset();
                }
            }
            finally {
                recursion_protect = false;
            }
        }
        
    }
}
