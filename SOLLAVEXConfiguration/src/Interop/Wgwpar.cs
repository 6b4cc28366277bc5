/*
 * Wraps one record held by the "tcxpscom_native" library behind a native pointer, so that each
 * scalar property reads or writes the native field on every access and nothing is cached on the
 * managed side. The static constructor hands this type's native entry points to the base class's
 * delegate fields, so the base operations (construct, destruct, get-all, batch save and delete,
 * reload) run against the Wgwpar native functions. Static create_by_ and get_by_ methods look
 * records up by a field value and wrap the returned pointers. The child list
 * gwpar2parvalue_fkidgwpar is loaded lazily through a LazyEx holder. save, delete and reset act on
 * that holder under a re-entry guard.
 */
namespace SOLLAVEX.Configuration.Interop
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Type = System.Type;
    
    internal class Wgwpar : WbaseT<Wgwpar>
    {
        #region declarations
        
        /// <summary>
        /// Every import uses the Cdecl convention against the same native library; functions with
        /// an out Int32 return a native pointer and report its element or byte count through that
        /// out parameter.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar(SOLLAVEX.Configuration.Interop.ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_ID(Int32 ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_all(out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void ReleaseArray_Wgwpar(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void destruct_Wgwpar(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_Wgwpar_ID(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool save_batch_Wgwpar(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool delete_batch_Wgwpar(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool refresh_Wgwpar(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool reload_Wgwpar(IntPtr obj, Int32 id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool reload_batch_Wgwpar(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_id_from_batch_Wgwpar(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern bool reload_Wgwpar_from_batch(IntPtr obj, IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_list_gwpar2parvalue_fkidgwpar(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_list_gwpar2parvalue_fkidgwpar(IntPtr obj, IntPtr[] data, int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void ReleaseArray_Wgwpar2parvalue(IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_Wgwpar_canhavedid(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_canhavedid(IntPtr obj, Int32 data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_canhavedid(Int32 search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_canhavedid(Int32 search_for, out Int32 sz);
        /// <summary>
        /// Returns a pointer to the text bytes with the byte length in sz; the setter takes a
        /// pointer to a native UTF-8 buffer rather than a managed string.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_description(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_description(IntPtr obj, IntPtr data);
        /// <summary>
        /// The search string goes through DllImport's default string marshaling, not through the
        /// NativeUTF8String buffer that the description setter builds.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_description(String search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_description(String search_for, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_Wgwpar_enabled(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_enabled(IntPtr obj, Int32 data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_enabled(Int32 search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_enabled(Int32 search_for, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_Wgwpar_param1(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_param1(IntPtr obj, Int32 data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_param1(Int32 search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_param1(Int32 search_for, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern Int32 get_Wgwpar_param2(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_param2(IntPtr obj, Int32 data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_param2(Int32 search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_param2(Int32 search_for, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_value(IntPtr obj, out Int32 sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wgwpar_value(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr construct_Wgwpar_by_value(String search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern IntPtr get_Wgwpar_by_value(String search_for, out Int32 sz);
        #endregion
        /// <summary>
        /// Holds the lazily loaded child list; it is set in InitLazyReaders, which all three
        /// constructors reach (the ParamListHolder one through the pointer constructor), so it is
        /// non-null once construction ends.
        /// </summary>
        private SOLLAVEX.Configuration.LazyEx<Wgwpar2parvalue[]> _list_gwpar2parvalue_fkidgwpar;
        
        /// <summary>
        /// Runs once, before the first instance is made or any static member is used, so the
        /// base-class delegates point at the Wgwpar native functions before any base operation can
        /// call them.
        /// </summary>
        static Wgwpar()
        {
            _construct = construct_Wgwpar;
            _construct_by_ID = construct_Wgwpar_by_ID;
            _get_all = get_Wgwpar_all;
            _release_ptr_array = ReleaseArray_Wgwpar;
            _destruct = destruct_Wgwpar;
            _get_ID = get_Wgwpar_ID;
            _save_batch = save_batch_Wgwpar;
            _delete_batch = delete_batch_Wgwpar;
            _refresh = refresh_Wgwpar;
            _reload = reload_Wgwpar;
            _get_id_from_batch = get_id_from_batch_Wgwpar;
            _reload_from_batch = reload_Wgwpar_from_batch;
            _reload_batch = reload_batch_Wgwpar;
        }
        
        /// <summary>
        /// Passes no native pointer to the base; it only prepares the lazy child-list reader.
        /// </summary>
        public Wgwpar()
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Wraps a pointer the native side has already created; the create_by_ methods call this
        /// only after checking that the pointer is not zero.
        /// </summary>
        internal Wgwpar(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Builds the native record from the parameter list, then chains to the pointer constructor
        /// so the lazy reader is set up as well.
        /// </summary>
        public Wgwpar(SOLLAVEX.Configuration.Interop.ParamListHolder original_data) : this(construct_Wgwpar(original_data))
        {
        }
        
        /// <summary>
        /// Reading returns whatever the holder has loaded, querying native code on first use;
        /// assigning hands the array to the holder's writer in InitLazyReaders, which saves each
        /// element and passes their pointers to native code.
        /// </summary>
        public SOLLAVEX.Configuration.Interop.Wgwpar2parvalue[] list_gwpar2parvalue_fkidgwpar
        {
            get
            {
                return this._list_gwpar2parvalue_fkidgwpar.Value;
            }
            set
            {
                this._list_gwpar2parvalue_fkidgwpar.Value = value;
            }
        }
        
        public int canhavedid
        {
            get
            {
                // Each read crosses into native code, so two reads can differ if native state
                // changed between them.
                return get_Wgwpar_canhavedid(Ptr);
            }
            set
            {
                set_Wgwpar_canhavedid(Ptr, value);
            }
        }
        
        /// <summary>
        /// Asks native code to produce a record for this value; a zero pointer comes back as null,
        /// so callers must check the result before using it.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_canhavedid(int data)
        {
            IntPtr v = construct_Wgwpar_by_canhavedid(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// The lambda captures data and fits the native search into the out-count shape that
        /// CreateFromIntPtrArray takes, leaving the base to build one wrapper per returned pointer.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_canhavedid(int data)
        {
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_canhavedid(data, out s)));
        }
        
        public string description
        {
            get
            {
                int sz;
                // fromUTF8 decodes exactly sz bytes from the returned pointer, so the text does
                // not depend on a terminating zero.
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wgwpar_description(Ptr, out sz), sz);
            }
            set
            {
                // The holder owns the native UTF-8 copy of value, and the using block disposes it
                // as soon as the setter call returns, so the buffer exists only for that one call.
                using (SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String value_utf8_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value))
                {
                    set_Wgwpar_description(Ptr, value_utf8_holder.UTF8Value);
                }
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_description(string data)
        {
            IntPtr v = construct_Wgwpar_by_description(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Same lookup pattern as get_by_canhavedid, with the search string marshaled as in
        /// construct_Wgwpar_by_description.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_description(string data)
        {
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_description(data, out s)));
        }
        
        public int enabled
        {
            get
            {
                // The flag is an Int32 read straight from native code, with no conversion to bool.
                return get_Wgwpar_enabled(Ptr);
            }
            set
            {
                set_Wgwpar_enabled(Ptr, value);
            }
        }
        
        /// <summary>
        /// Like create_by_canhavedid, this returns null when native code gives back a zero pointer.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_enabled(int data)
        {
            IntPtr v = construct_Wgwpar_by_enabled(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_enabled(int data)
        {
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_enabled(data, out s)));
        }
        
        public int param1
        {
            get
            {
                // Read live from native code on each access, like the other integer fields.
                return get_Wgwpar_param1(Ptr);
            }
            set
            {
                set_Wgwpar_param1(Ptr, value);
            }
        }
        
        /// <summary>
        /// Returns null on a zero pointer, as the other create_by_ methods do.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_param1(int data)
        {
            IntPtr v = construct_Wgwpar_by_param1(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_param1(int data)
        {
            // Each call returns a new array of new wrapper objects, even for the same search
            // value.
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_param1(data, out s)));
        }
        
        public int param2
        {
            get
            {
                // Read live from native code on each access.
                return get_Wgwpar_param2(Ptr);
            }
            set
            {
                set_Wgwpar_param2(Ptr, value);
            }
        }
        
        /// <summary>
        /// A zero pointer comes back as null, so the caller can tell a failed lookup from a record.
        /// </summary>
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_param2(int data)
        {
            IntPtr v = construct_Wgwpar_by_param2(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_param2(int data)
        {
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_param2(data, out s)));
        }
        
        public string value
        {
            get
            {
                int sz;
                // Same sized UTF-8 decoding as description: sz gives the byte count returned by
                // native code.
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wgwpar_value(Ptr, out sz), sz);
            }
            set
            {
                // The native copy of the text lives only inside this using block, as in the
                // description setter.
                using (SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String value_utf8_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value))
                {
                    set_Wgwpar_value(Ptr, value_utf8_holder.UTF8Value);
                }
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar create_by_value(string data)
        {
            // Returns null when native code yields a zero pointer.
            IntPtr v = construct_Wgwpar_by_value(data);
            if ((v != System.IntPtr.Zero))
            {
                return new SOLLAVEX.Configuration.Interop.Wgwpar(v);
            }
            else
            {
                return null;
            }
        }
        
        public static SOLLAVEX.Configuration.Interop.Wgwpar[] get_by_value(string data)
        {
            return CreateFromIntPtrArray(((out Int32 s) => get_Wgwpar_by_value(data, out s)));
        }
        #region Lazy properties
        
        /// <summary>
        /// The reader lambda reads Ptr when the list is loaded, not when the holder is built, so
        /// the load uses the current native pointer. The writer stores the list in two steps: first
        /// it saves each child, then it passes their pointers to native code. For example,
        /// assigning three children calls save() three times, then calls the native setter with
        /// three pointers and a count of 3.
        /// </summary>
        private void InitLazyReaders()
        {
            _list_gwpar2parvalue_fkidgwpar = new SOLLAVEX.Configuration.LazyEx<Wgwpar2parvalue[]>(
                () => WbaseT<Wgwpar2parvalue>.CreateFromIntPtrArray(
                    (out Int32 sz) => get_Wgwpar_list_gwpar2parvalue_fkidgwpar(Ptr, out sz)
                ),
                (SOLLAVEX.Configuration.Interop.Wgwpar2parvalue[] value) => 
                    {
                        // A null list skips the child saves and reaches the native setter as a
                        // null array with a count of 0.
                        if (value != null)
                        {
                            // Children are saved before their pointers are passed on, so the
                            // native list refers to objects whose own lists have already been
                            // written.
                            foreach (SOLLAVEX.Configuration.Interop.Wgwpar2parvalue obj in value)
                            {
                                // save all child objects of the parent (if any)
                                obj.save();
                            }
                        }
                        
                        // set the list
                        set_Wgwpar_list_gwpar2parvalue_fkidgwpar(Ptr
                            ,value != null ? value.Select(x => x.Ptr).ToArray() : null/*nullptr*/
                            ,value != null ? value.Length : 0
                        );
                    }
            );
        }
        #endregion
        
        /// <summary>
        /// entered is fixed before the flag is set, so only the outermost call clears
        /// recursion_protect in finally. If a child's save reaches this object again, the inner
        /// call sees the flag set, does nothing and leaves the flag for the outer call. An
        /// exception still clears the flag through finally. The only work here is the child
        /// holder's SaveNoReset.
        /// </summary>
        public override void save()
        {
            bool entered = !this.recursion_protect;
            try
            {
                if (!this.recursion_protect)
                {
                    this.recursion_protect = true;
                    
                    _list_gwpar2parvalue_fkidgwpar.SaveNoReset();
                }
            }
            finally
            {
                if (entered)
                {
                    this.recursion_protect = false;
                }
            }
        }
        
        /// <summary>
        /// Uses the same re-entry guard as save, so a cycle back to this object during child
        /// deletion ends at once; the work is handed to the base helper deletelist for the child
        /// holder.
        /// </summary>
        public override void delete()
        {
            bool entered = !this.recursion_protect;
            try
            {
                if (!this.recursion_protect)
                {
                    this.recursion_protect = true;
                    
                    deletelist<Wgwpar2parvalue>(_list_gwpar2parvalue_fkidgwpar);
                }
            }
            finally
            {
                if (entered)
                {
                    this.recursion_protect = false;
                }
            }
        }
        
        /// <summary>
        /// Uses the same guard as save and delete, and passes only to the child holder's Reset; the
        /// scalar properties have no managed state to reset.
        /// </summary>
        public override void reset()
        {
            bool entered = !this.recursion_protect;
            try
            {
                if (!this.recursion_protect)
                {
                    this.recursion_protect = true;
                    
                    _list_gwpar2parvalue_fkidgwpar.Reset();
                }
            }
            finally
            {
                if (entered)
                {
                    this.recursion_protect = false;
                }
            }
        }
    }
}
