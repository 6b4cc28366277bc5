/*
 * Wraps a native record from the tcxpscom_native library behind an IntPtr and forwards every
 * property read and write to it through P/Invoke. The static constructor hands the generic entry
 * points to WbaseT as delegates, so shared base logic (construction by ID, get-all, save, delete
 * and reload in batches) calls this type's native functions. Instance constructors set up a lazily
 * loaded list of Wgwpar2parvalue children. String properties travel as UTF-8 buffers with an
 * explicit length. save, delete and reset cascade to that child list, guarded by recursion_protect
 * so that a re-entrant call returns at once.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Passing itself as the type argument makes inherited static helpers such as
    /// CreateFromIntPtrArray return Wgwparvalue arrays.
    /// </summary>
    internal class Wgwparvalue : WbaseT<Wgwparvalue>
    {
        /// <summary>
        /// Every import uses Cdecl and CharSet.Ansi, so plain string search arguments are
        /// marshalled as ANSI, while description and value are passed as prebuilt UTF-8 pointers
        /// instead.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue_by_ID(int ID);

        /// <summary>
        /// Returns a native pointer array with its element count in sz; the matching
        /// ReleaseArray_Wgwparvalue is handed to the base as _release_ptr_array to free it.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void ReleaseArray_Wgwparvalue(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void destruct_Wgwparvalue(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int get_Wgwparvalue_ID(IntPtr obj);

        /// <summary>
        /// These bool results carry no MarshalAs, so they use the default four-byte Win32 BOOL
        /// marshalling.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool save_batch_Wgwparvalue(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool delete_batch_Wgwparvalue(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool refresh_Wgwparvalue(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool reload_Wgwparvalue(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool reload_batch_Wgwparvalue(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int get_id_from_batch_Wgwparvalue(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool reload_Wgwparvalue_from_batch(IntPtr obj, IntPtr updateResult);

        /// <summary>
        /// The getter yields a native array of child pointers with its count in sz; the setter
        /// takes a managed pointer array plus an explicit count.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_list_gwpar2parvalue_fkidgwparvalue(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void set_Wgwparvalue_list_gwpar2parvalue_fkidgwparvalue(IntPtr obj, IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void ReleaseArray_Wgwpar2parvalue(IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_description(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void set_Wgwparvalue_description(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue_by_description(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_by_description(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int get_Wgwparvalue_enabled(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void set_Wgwparvalue_enabled(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue_by_enabled(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_by_enabled(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int get_Wgwparvalue_kind(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void set_Wgwparvalue_kind(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue_by_kind(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_by_kind(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_value(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void set_Wgwparvalue_value(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr construct_Wgwparvalue_by_value(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr get_Wgwparvalue_by_value(string search_for, out int sz);

        /// <summary>
        /// Runs once before the type is first used, filling the base class's delegate slots so that
        /// its generic code reaches the Wgwparvalue-specific native functions.
        /// </summary>
        static Wgwparvalue()
        {
            _construct = construct_Wgwparvalue;
            _construct_by_ID = construct_Wgwparvalue_by_ID;
            _get_all = get_Wgwparvalue_all;
            _release_ptr_array = ReleaseArray_Wgwparvalue;
            _destruct = destruct_Wgwparvalue;
            _get_ID = get_Wgwparvalue_ID;
            _save_batch = save_batch_Wgwparvalue;
            _delete_batch = delete_batch_Wgwparvalue;
            _refresh = refresh_Wgwparvalue;
            _reload = reload_Wgwparvalue;
            _get_id_from_batch = get_id_from_batch_Wgwparvalue;
            _reload_from_batch = reload_Wgwparvalue_from_batch;
            _reload_batch = reload_batch_Wgwparvalue;
        }
        /// <summary>
        /// InitLazyReaders must run in every constructor, because the list property and save,
        /// delete and reset all dereference the lazy field it creates.
        /// </summary>
        public Wgwparvalue()
        {
            InitLazyReaders();
        }
        /// <summary>
        /// Wraps a pointer already produced by the native side; the create_by_ factories call this
        /// only after checking the pointer against IntPtr.Zero.
        /// </summary>
        internal Wgwparvalue(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        /// <summary>
        /// Chains through the pointer constructor, so the native object is built first and the lazy
        /// reader is then bound to its Ptr.
        /// </summary>
        public Wgwparvalue(ParamListHolder original_data) : this(construct_Wgwparvalue(original_data))
        {
        }

        /// <summary>
        /// The first get loads the list from native code and caches it; set runs the writer defined
        /// in InitLazyReaders.
        /// </summary>
        public Wgwpar2parvalue[] list_gwpar2parvalue_fkidgwparvalue
        {
            get
            {
                return _list_gwpar2parvalue_fkidgwparvalue.Value;
            }
            set
            {
                _list_gwpar2parvalue_fkidgwparvalue.Value = value;
            }
        }

        public string description
        {
            get
            {
                int sz;
                // sz receives the byte length, and fromUTF8 decodes exactly that many bytes from
                // the returned pointer.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wgwparvalue_description(Ptr, out sz), sz);
            }
            set
            {
                // The using block disposes the UTF-8 buffer as soon as the native setter returns,
                // so the pointer is valid only for the duration of that call.
                using (var to_pass_to_api = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wgwparvalue_description(Ptr, to_pass_to_api.UTF8Value);
                }
            }
        }
        
        /// <summary>
        /// Yields null instead of a wrapper when the native constructor returns a null pointer.
        /// </summary>
        public static Wgwparvalue create_by_description(string data)
        {
            var objptr = construct_Wgwparvalue_by_description(data);
            return objptr == IntPtr.Zero ? null : new Wgwparvalue(objptr);
        }

        /// <summary>
        /// The lambda forwards data and the out count to CreateFromIntPtrArray, which wraps one
        /// object per returned pointer; with sz = 3, three Wgwparvalue instances come back.
        /// </summary>
        public static Wgwparvalue[] get_by_description(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwparvalue_by_description(data, out sz));
        }
        /// <summary>
        /// Exposed as a raw int and passed through without conversion in either direction.
        /// </summary>
        public int enabled
        {
            get
            {
                return get_Wgwparvalue_enabled(Ptr);
            }
            set
            {
                set_Wgwparvalue_enabled(Ptr, value);
            }
        }
        
        public static Wgwparvalue create_by_enabled(int data)
        {
            var objptr = construct_Wgwparvalue_by_enabled(data);
            return objptr == IntPtr.Zero ? null : new Wgwparvalue(objptr);
        }

        public static Wgwparvalue[] get_by_enabled(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwparvalue_by_enabled(data, out sz));
        }
        /// <summary>
        /// Plain int passthrough, with the same create_by_ and get_by_ lookup pattern as enabled.
        /// </summary>
        public int kind
        {
            get
            {
                return get_Wgwparvalue_kind(Ptr);
            }
            set
            {
                set_Wgwparvalue_kind(Ptr, value);
            }
        }
        
        public static Wgwparvalue create_by_kind(int data)
        {
            var objptr = construct_Wgwparvalue_by_kind(data);
            return objptr == IntPtr.Zero ? null : new Wgwparvalue(objptr);
        }

        public static Wgwparvalue[] get_by_kind(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwparvalue_by_kind(data, out sz));
        }
        /// <summary>
        /// Marshalled in the same way as description: a length-delimited UTF-8 read and a temporary
        /// UTF-8 buffer for the write.
        /// </summary>
        public string value
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wgwparvalue_value(Ptr, out sz), sz);
            }
            set
            {
                using (var to_pass_to_api = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wgwparvalue_value(Ptr, to_pass_to_api.UTF8Value);
                }
            }
        }
        
        public static Wgwparvalue create_by_value(string data)
        {
            var objptr = construct_Wgwparvalue_by_value(data);
            return objptr == IntPtr.Zero ? null : new Wgwparvalue(objptr);
        }

        public static Wgwparvalue[] get_by_value(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwparvalue_by_value(data, out sz));
        }
        /// <summary>
        /// Stays null until InitLazyReaders assigns it, which is why every constructor calls that
        /// method.
        /// </summary>
        private LazyEx<Wgwpar2parvalue[]> _list_gwpar2parvalue_fkidgwparvalue;
        private void InitLazyReaders()
        {
            // The reader builds wrappers from the native child pointer array; the writer pushes a
            // replacement list back to native code.
            _list_gwpar2parvalue_fkidgwparvalue = new LazyEx<Wgwpar2parvalue[]>
                ( 
                    ()=>WbaseT<Wgwpar2parvalue>.CreateFromIntPtrArray((out int sz) => get_Wgwparvalue_list_gwpar2parvalue_fkidgwparvalue(Ptr, out sz))
                    , (value) => 
                        {
                            // A null list skips the save loop and reaches the native setter as a
                            // null array with size 0.
                            if(value != null)
                            foreach(var v in value)
                            {
                                // Each child is saved before the parent's list is replaced, so the
                                // native side receives pointers to children whose state is already
                                // written.
                                v.save();
                            }
                            // Pointers keep the managed order; for two children the call passes
                            // [p0, p1] with size 2.
                            set_Wgwparvalue_list_gwpar2parvalue_fkidgwparvalue(Ptr, value?.Select(x=>x.Ptr).ToArray(), value != null ? value.Length : 0);
                        }
                );
        }
        /// <summary>
        /// Saving writes the cached child list through its writer and keeps the cache, so later
        /// reads do not reload from native.
        /// </summary>
        public override void save()
        {
            // A call made while the flag is set, for example from a child cascading back to this
            // parent, returns before the try and so leaves the flag untouched.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    _list_gwpar2parvalue_fkidgwparvalue.SaveNoReset();
                }
            }
            finally
            {
                // Clearing the flag in finally keeps later calls working even when a child save
                // throws.
                recursion_protect = false;
            }
        }
        public override void delete()
        {
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Hands the lazy child list to the base deletelist helper, which cascades the
                    // delete to those children.
                    this.deletelist<Wgwpar2parvalue>(_list_gwpar2parvalue_fkidgwparvalue);
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
        public override void reset()
        {
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Drops the cached child list, so the next read of
                    // list_gwpar2parvalue_fkidgwparvalue fetches it again from native code.
                    _list_gwpar2parvalue_fkidgwparvalue.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
    }
}
