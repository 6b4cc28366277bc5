/*
 * Wraps a native record that ties a Wgateway, a Wgwpar and a Wgwparvalue together and carries a
 * customvalue string and an integer paramtype, sending each access to Cdecl exports of
 * tcxpscom_native through Ptr. The static constructor gives the base class the native operations
 * for building, listing, releasing, saving, deleting and reloading records of this type. The three
 * related records are held in LazyEx wrappers created by InitLazyReaders, while customvalue and
 * paramtype go straight to native code on every access. save and reset walk the three wrappers in
 * the order fkidgwparvalue, fkidgwpar, fkidgateway, guarded by recursion_protect.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    internal class Wgwpar2gateway : WbaseT<Wgwpar2gateway>
    {
        /// <summary>
        /// Three cached related records, each created by InitLazyReaders with closures that read
        /// Ptr at the moment they are invoked.
        /// </summary>
        LazyEx<Wgateway> _fkidgateway;
        LazyEx<Wgwpar> _fkidgwpar;
        LazyEx<Wgwparvalue> _fkidgwparvalue;

        #region native methods
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wgwpar2gateway(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wgwpar2gateway_by_ID(int ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private extern static IntPtr get_Wgwpar2gateway_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void ReleaseArray_Wgwpar2gateway(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void destruct_Wgwpar2gateway(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static int get_Wgwpar2gateway_ID(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool save_batch_Wgwpar2gateway(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool delete_batch_Wgwpar2gateway(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool refresh_Wgwpar2gateway(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_Wgwpar2gateway(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_batch_Wgwpar2gateway(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static int get_id_from_batch_Wgwpar2gateway(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_Wgwpar2gateway_from_batch(IntPtr obj, IntPtr updateResult);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_fkidgateway(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wgwpar2gateway_fkidgateway(IntPtr obj, IntPtr data);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_by_fkidgateway(int ID, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_fkidgwpar(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wgwpar2gateway_fkidgwpar(IntPtr obj, IntPtr data);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_by_fkidgwpar(int ID, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_fkidgwparvalue(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wgwpar2gateway_fkidgwparvalue(IntPtr obj, IntPtr data);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_by_fkidgwparvalue(int ID, out int sz);
        
        /// <summary>
        /// Returns a pointer to the customvalue text and writes its length to sz; the getter passes
        /// both to fromUTF8.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_customvalue(IntPtr obj, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wgwpar2gateway_customvalue(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wgwpar2gateway_by_customvalue(string search_for);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_by_customvalue(string search_for, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static int get_Wgwpar2gateway_paramtype(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wgwpar2gateway_paramtype(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wgwpar2gateway_by_paramtype(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wgwpar2gateway_by_paramtype(int search_for, out int sz);

        #endregion

        /// <summary>
        /// Runs once, before the type is first used, storing this type's native entry points in
        /// static members inherited from the base so the shared base code can call them.
        /// </summary>
        static Wgwpar2gateway()
        {
            _construct = construct_Wgwpar2gateway;
            _construct_by_ID = construct_Wgwpar2gateway_by_ID;
            _get_all = get_Wgwpar2gateway_all;
            _release_ptr_array = ReleaseArray_Wgwpar2gateway;
            _destruct = destruct_Wgwpar2gateway;
            _get_ID = get_Wgwpar2gateway_ID;
            _save_batch = save_batch_Wgwpar2gateway;
            _delete_batch = delete_batch_Wgwpar2gateway;
            _refresh = refresh_Wgwpar2gateway;
            _reload = reload_Wgwpar2gateway;
            _get_id_from_batch = get_id_from_batch_Wgwpar2gateway;
            _reload_from_batch = reload_Wgwpar2gateway_from_batch;
            _reload_batch = reload_batch_Wgwpar2gateway;
        }
        
        /// <summary>
        /// Every constructor must end up calling InitLazyReaders once: this one calls it directly,
        /// and the ParamListHolder form gets it by chaining into the IntPtr constructor; otherwise
        /// the three related properties would dereference null fields.
        /// </summary>
        public Wgwpar2gateway()
        {
            InitLazyReaders();
        }
        
        internal Wgwpar2gateway(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native record from original_data and passes its pointer straight to the
        /// IntPtr constructor, so the managed wrapper and its lazy readers are set up in one step.
        /// </summary>
        public Wgwpar2gateway(ParamListHolder original_data)
            : this(construct_Wgwpar2gateway(original_data))
        { }

        /// <summary>
        /// Reading yields a new Wgateway around the native pointer, or null when
        /// get_Wgwpar2gateway_fkidgateway returns IntPtr.Zero; writing hands value to the LazyEx,
        /// whose writer sends value.Ptr or IntPtr.Zero to set_Wgwpar2gateway_fkidgateway.
        /// </summary>
        public Wgateway fkidgateway
        {
            get { return _fkidgateway.Value; }
            set { _fkidgateway.Value = value; }
        }

        /// <summary>
        /// Returns every Wgwpar2gateway whose fkidgateway has data.ID. The out parameter needs its
        /// explicit type because C# cannot infer parameter types for a lambda with out parameters;
        /// the lambda passes on the element count the native call writes to sz.
        /// </summary>
        public static Wgwpar2gateway[] get_by_fkidgateway(Wgateway data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwpar2gateway_by_fkidgateway(data.ID, out sz));
        }

        public Wgwpar fkidgwpar
        {
            get { return _fkidgwpar.Value; }
            set { _fkidgwpar.Value = value; }
        }

        /// <summary>
        /// Same pattern as get_by_fkidgateway, keyed by the Wgwpar's ID.
        /// </summary>
        public static Wgwpar2gateway[] get_by_fkidgwpar(Wgwpar data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwpar2gateway_by_fkidgwpar(data.ID, out sz));
        }

        public Wgwparvalue fkidgwparvalue
        {
            get { return _fkidgwparvalue.Value; }
            set { _fkidgwparvalue.Value = value; }
        }

        public static Wgwpar2gateway[] get_by_fkidgwparvalue(Wgwparvalue data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwpar2gateway_by_fkidgwparvalue(data.ID, out sz));
        }
        
        /// <summary>
        /// Strings cross as UTF-8 in both directions: the getter decodes sz bytes from the returned
        /// pointer, and the setter builds a NativeUTF8String whose UTF8Value goes to native code
        /// and which is disposed right after set_Wgwpar2gateway_customvalue returns.
        /// </summary>
        public string customvalue
        {
            get 
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(
                        get_Wgwpar2gateway_customvalue(Ptr, out sz),
                        sz
                    );
            }
            set 
            {
                using (ParamListHolder.NativeUTF8String holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wgwpar2gateway_customvalue(Ptr, holder.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Passes data with the default P/Invoke string marshalling, not through NativeUTF8String
        /// as the setter does; a zero pointer back from the native side becomes null.
        /// </summary>
        public static Wgwpar2gateway create_by_customvalue(string data)
        {
            IntPtr ptr = construct_Wgwpar2gateway_by_customvalue(data);
            return ptr == IntPtr.Zero ? null : new Wgwpar2gateway(ptr);
        }
        
        public static Wgwpar2gateway[] get_by_customvalue(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwpar2gateway_by_customvalue(data, out sz));
        }
        
        /// <summary>
        /// paramtype crosses as a plain int with no caching, so every get and every set is a
        /// separate native call.
        /// </summary>
        public int paramtype
        {
            get 
            {
                return get_Wgwpar2gateway_paramtype(Ptr);
            }
            set 
            {
                set_Wgwpar2gateway_paramtype(Ptr, value);
            }
        }

        /// <summary>
        /// Same pattern as create_by_customvalue with an int key: null when
        /// construct_Wgwpar2gateway_by_paramtype returns IntPtr.Zero, otherwise a new wrapper
        /// around the pointer.
        /// </summary>
        public static Wgwpar2gateway create_by_paramtype(int data)
        {
            IntPtr ptr = construct_Wgwpar2gateway_by_paramtype(data);
            return ptr == IntPtr.Zero ? null : new Wgwpar2gateway(ptr);
        }
        
        public static Wgwpar2gateway[] get_by_paramtype(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wgwpar2gateway_by_paramtype(data, out sz));
        }

        /// <summary>
        /// Each reader wraps the pointer from the native getter in a fresh object every time it
        /// runs, returning null for IntPtr.Zero; each writer sends IntPtr.Zero for a null value, so
        /// clearing fkidgwparvalue sends IntPtr.Zero to set_Wgwpar2gateway_fkidgwparvalue.
        /// </summary>
        void InitLazyReaders()
        {
            _fkidgateway = new LazyEx<Wgateway>(
                () => { var ptr = get_Wgwpar2gateway_fkidgateway(Ptr); return ptr == IntPtr.Zero ? null : new Wgateway(ptr); },
                (Wgateway value) => set_Wgwpar2gateway_fkidgateway(Ptr, value == null ? IntPtr.Zero : value.Ptr)
            );
            
            _fkidgwpar = new LazyEx<Wgwpar>(
                () => { var ptr = get_Wgwpar2gateway_fkidgwpar(Ptr); return ptr == IntPtr.Zero ? null : new Wgwpar(ptr); },
                (Wgwpar value) => set_Wgwpar2gateway_fkidgwpar(Ptr, value == null ? IntPtr.Zero : value.Ptr)
            );
            
            _fkidgwparvalue = new LazyEx<Wgwparvalue>(
                () => { var ptr = get_Wgwpar2gateway_fkidgwparvalue(Ptr); return ptr == IntPtr.Zero ? null : new Wgwparvalue(ptr); },
                (Wgwparvalue value) => set_Wgwpar2gateway_fkidgwparvalue(Ptr, value == null ? IntPtr.Zero : value.Ptr)
            );
        }

        /// <summary>
        /// Pushes only the three cached related values through SaveNoReset, fkidgwparvalue first
        /// and fkidgateway last.
        /// </summary>
        public override void save()
        {
            // entered records whether this call set the flag. For example, an outer save sets
            // recursion_protect and entered; if a SaveNoReset leads back into save while the flag
            // is set, the inner call skips the body with entered still false, so its finally
            // leaves the flag set, and only the outer finally clears it.
            bool entered = false;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    entered = true;
                    _fkidgwparvalue.SaveNoReset();
                    _fkidgwpar.SaveNoReset();
                    _fkidgateway.SaveNoReset();
                }
            }
            finally
            {
                // Also runs when a SaveNoReset throws, so the call that set the flag still clears
                // it after a failed save.
                if (entered)
                    recursion_protect = false;
            }
        }

        /// <summary>
        /// Discards the cached values in the same order as save; the early return sits before the
        /// try so a call made while the flag is set never reaches the finally that would clear it.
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
                    _fkidgwparvalue.Reset();
                    _fkidgwpar.Reset();
                    _fkidgateway.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
    }
}
