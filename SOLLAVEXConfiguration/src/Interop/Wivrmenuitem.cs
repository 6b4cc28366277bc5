/*
 * Binds the Wivrmenuitem class to exported functions of a native library. The static constructor
 * places the generic entry points (construct, load all, save and delete batches, reload, release
 * array) into the delegate slots of WbaseT, so the shared base logic calls these exports for this
 * type. The scalar properties code, destinationout and destinationtype read and write native
 * memory directly on every access, and strings cross as UTF-8 with an explicit length. The two
 * linked-object properties go through LazyEx wrappers that hold a getter and a setter; save()
 * pushes them through SaveNoReset and reset() calls Reset on them. The static create_by_* lookups
 * return one object or null, and get_by_* return arrays built by CreateFromIntPtrArray.
 */
using System;
using System.Runtime.InteropServices;
namespace SOLLAVEX.Configuration.Interop
{
    internal class Wivrmenuitem : WbaseT<Wivrmenuitem>
    {
        /// <summary>
        /// Static fields of a generic base are separate for each closed type, so these assignments
        /// affect only WbaseT&lt;Wivrmenuitem&gt; and no other wrapper type.
        /// </summary>
        static Wivrmenuitem()
        {
            _construct = construct_Wivrmenuitem;
            _construct_by_ID = construct_Wivrmenuitem_by_ID;
            _get_all = get_Wivrmenuitem_all;
            _release_ptr_array = ReleaseArray_Wivrmenuitem;
            _destruct = destruct_Wivrmenuitem;
            _get_ID = get_Wivrmenuitem_ID;
            _save_batch = save_batch_Wivrmenuitem;
            _delete_batch = delete_batch_Wivrmenuitem;
            _refresh = refresh_Wivrmenuitem;
            _reload = reload_Wivrmenuitem;
            _get_id_from_batch = get_id_from_batch_Wivrmenuitem;
            _reload_from_batch = reload_Wivrmenuitem_from_batch;
            _reload_batch = reload_batch_Wivrmenuitem;
        }

        public Wivrmenuitem() 
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// create_by_* call this only after checking that the pointer is not zero.
        /// </summary>
        internal Wivrmenuitem(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// The native constructor builds the object from the parameter list, and its pointer is
        /// then passed on to the pointer constructor, which sets up the lazy readers.
        /// </summary>
        public Wivrmenuitem(ParamListHolder original_data) : this(construct_Wivrmenuitem(original_data))
        {
        
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wivrmenuitem(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wivrmenuitem_by_ID(Int32 ID);

        /// <summary>
        /// Returns an array pointer, with the element count in sz; ReleaseArray_Wivrmenuitem is
        /// handed to the base as the matching release call.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_all(out Int32 sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wivrmenuitem(IntPtr addr);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wivrmenuitem(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Wivrmenuitem_ID(IntPtr obj);
        /// <summary>
        /// The bool returns of these imports use the default P/Invoke marshalling, a 4-byte Win32
        /// BOOL.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wivrmenuitem(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wivrmenuitem(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wivrmenuitem (IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wivrmenuitem(IntPtr obj, Int32 id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wivrmenuitem(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_id_from_batch_Wivrmenuitem(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wivrmenuitem_from_batch(IntPtr obj, IntPtr updateResult);

        
        //--------------
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_fkdestinationdn(IntPtr obj);
        /// <summary>
        /// The setter takes the linked object's native pointer; IntPtr.Zero clears the link.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wivrmenuitem_fkdestinationdn(IntPtr obj, IntPtr data);

        /// <summary>
        /// Both accessors go through _fkdestinationdn. The native write is done by the setter
        /// delegate given in InitLazyReaders, and save() calls SaveNoReset on this wrapper.
        /// </summary>
        public Wdn fkdestinationdn {
            get {
                return _fkdestinationdn.Value;
            }
            set {
                _fkdestinationdn.Value = value;
            }
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_by_fkdestinationdn(Int32 ID, out Int32 sz);

        public static Wivrmenuitem[] get_by_fkdestinationdn(Wdn data)
        {
            // The lookup uses data.ID, so data must not be null.
            return CreateFromIntPtrArray((out Int32 sz) => get_Wivrmenuitem_by_fkdestinationdn(data.ID, out sz));
        }
        //--------------
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_fkidivr(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wivrmenuitem_fkidivr(IntPtr obj, IntPtr data);

        public Wivr fkidivr {
            get {
                return _fkidivr.Value;
            }
            set {
                _fkidivr.Value = value;
            }
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_by_fkidivr(Int32 ID, out Int32 sz);

        public static Wivrmenuitem[] get_by_fkidivr(Wivr data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wivrmenuitem_by_fkidivr(data.ID, out sz));
        }
        //--------------
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_code(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wivrmenuitem_code(IntPtr obj, IntPtr data);

        public string code {
            get {
                Int32 sz;
                // The native getter returns a pointer and the byte length, and both are passed to
                // fromUTF8.
                IntPtr nativeData = get_Wivrmenuitem_code(Ptr, out sz);
                return ParamListHolder.NativeUTF8String.fromUTF8(nativeData, sz);
            }
            set {
                // The UTF-8 buffer is disposed as soon as the setter returns, so the native side
                // must not keep the pointer.
                using (ParamListHolder.NativeUTF8String data = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wivrmenuitem_code(Ptr, data.UTF8Value);
                }
            }
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wivrmenuitem_by_code(string search_for);
        public static Wivrmenuitem create_by_code(string data)
        {
            IntPtr obj = construct_Wivrmenuitem_by_code(data);
            // A zero pointer means no record matched, and it is returned as null instead of
            // wrapping an empty object.
            return (obj == IntPtr.Zero) ? null : new Wivrmenuitem(obj);
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_by_code(string search_for, out Int32 sz);

        public static Wivrmenuitem[] get_by_code(string data)
        {
            // The native call fills sz with the match count, and CreateFromIntPtrArray turns the
            // pointer array into managed wrappers.
            return CreateFromIntPtrArray((out Int32 sz) => get_Wivrmenuitem_by_code(data, out sz));
        }
        //--------------
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_destinationout(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wivrmenuitem_destinationout(IntPtr obj, IntPtr data);

        public string destinationout {
            get {
                Int32 sz;
                IntPtr nativeData = get_Wivrmenuitem_destinationout(Ptr, out sz);
                return ParamListHolder.NativeUTF8String.fromUTF8(nativeData, sz);
            }
            set {
                using (ParamListHolder.NativeUTF8String data = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wivrmenuitem_destinationout(Ptr, data.UTF8Value);
                }
            }
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wivrmenuitem_by_destinationout(string search_for);
        public static Wivrmenuitem create_by_destinationout(string data)
        {
            // Same pattern as create_by_code: a zero pointer gives null.
            IntPtr obj = construct_Wivrmenuitem_by_destinationout(data);
            return (obj == IntPtr.Zero) ? null : new Wivrmenuitem(obj);
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_by_destinationout(string search_for, out Int32 sz);

        public static Wivrmenuitem[] get_by_destinationout(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wivrmenuitem_by_destinationout(data, out sz));
        }
        //--------------
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Wivrmenuitem_destinationtype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wivrmenuitem_destinationtype(IntPtr obj, Int32 data);

        /// <summary>
        /// The int crosses the boundary by value, so no lazy wrapper or buffer handling is needed.
        /// </summary>
        public Int32 destinationtype {
            get {
                return get_Wivrmenuitem_destinationtype(Ptr);
            }
            set {
                set_Wivrmenuitem_destinationtype(Ptr, value);
            }
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wivrmenuitem_by_destinationtype(Int32 search_for);
        public static Wivrmenuitem create_by_destinationtype(Int32 data)
        {
            IntPtr obj = construct_Wivrmenuitem_by_destinationtype(data);
            return (obj == IntPtr.Zero) ? null : new Wivrmenuitem(obj);
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wivrmenuitem_by_destinationtype(Int32 search_for, out Int32 sz);

        public static Wivrmenuitem[] get_by_destinationtype(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wivrmenuitem_by_destinationtype(data, out sz));
        }
        //--------------

        private void InitLazyReaders()
        {
            // Each run of this reader wraps the returned pointer in a new Wdn, and a zero pointer
            // gives null.
            _fkdestinationdn = new LazyEx<Wdn>(() => {
                IntPtr data = get_Wivrmenuitem_fkdestinationdn(Ptr);
                return data == IntPtr.Zero ? null : new Wdn(data);
            }, value => set_Wivrmenuitem_fkdestinationdn(Ptr, value == null ? IntPtr.Zero : value.Ptr));
            _fkidivr = new LazyEx<Wivr>(() => {
                IntPtr data = get_Wivrmenuitem_fkidivr(Ptr);
                return data == IntPtr.Zero ? null : new Wivr(data);
            }, value => set_Wivrmenuitem_fkidivr(Ptr, value == null ? IntPtr.Zero : value.Ptr));
        }

        #region Auto-generated lazy fields
        private LazyEx<Wdn> _fkdestinationdn;
        private LazyEx<Wivr> _fkidivr;
        #endregion

        public override void save()
        {
            // recursion_protect stops re-entry: a nested save() made while linked objects are
            // being saved returns at once.
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    // fkidivr is pushed before fkdestinationdn. SaveNoReset writes through the
                    // setter delegates given in InitLazyReaders.
                    _fkidivr.SaveNoReset();
                    _fkdestinationdn.SaveNoReset();
                }
          } finally {
            // The flag is cleared in finally, so an exception from a nested save does not leave
            // later calls blocked forever.
            recursion_protect = false;
          }
        }

        public override void reset()
        {
            // Uses the same guard as save(), so a reset that comes back round through linked
            // objects ends at once.
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    // Reset is applied to both lazy links, in the same order that save() uses.
                    _fkidivr.Reset();
                    _fkdestinationdn.Reset();
                }
            }
            finally {
                recursion_protect = false;
            }
        }
        
    }
}
