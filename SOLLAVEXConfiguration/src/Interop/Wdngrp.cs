/*
 * Wraps a native record that links a Wdn to a Wgrp and holds a roletag string, sending each read
 * and write to Cdecl exports of tcxpscom_native through Ptr. The static constructor hands the
 * generic native operations to static members of the base, so shared base code can build, list,
 * save, delete and reload these records. The two related records go through LazyEx wrappers that
 * InitLazyReaders sets up in each constructor. save and reset push or drop those cached values in
 * a fixed order under the recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    internal class Wdngrp : WbaseT<Wdngrp>
    {
        /// <summary>
        /// Built by InitLazyReaders; its reader and writer closures read Ptr when they are invoked,
        /// not when the LazyEx is created.
        /// </summary>
        LazyEx<Wdn> _fkiddn;
        LazyEx<Wgrp> _fkidgrp;

        #region native methods
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wdngrp(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wdngrp_by_ID(int ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private extern static IntPtr get_Wdngrp_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void ReleaseArray_Wdngrp(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void destruct_Wdngrp(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static int get_Wdngrp_ID(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool save_batch_Wdngrp(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool delete_batch_Wdngrp(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool refresh_Wdngrp(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_Wdngrp(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_batch_Wdngrp(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static int get_id_from_batch_Wdngrp(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static bool reload_Wdngrp_from_batch(IntPtr obj, IntPtr updateResult);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_fkiddn(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wdngrp_fkiddn(IntPtr obj, IntPtr data);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_by_fkiddn(int ID, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_fkidgrp(IntPtr obj);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wdngrp_fkidgrp(IntPtr obj, IntPtr data);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_by_fkidgrp(int ID, out int sz);
        
        /// <summary>
        /// Returns a pointer to the roletag text and writes its length to sz; the roletag getter
        /// passes both to fromUTF8.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_roletag(IntPtr obj, out int sz);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static void set_Wdngrp_roletag(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr construct_Wdngrp_by_roletag(string search_for);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private extern static IntPtr get_Wdngrp_by_roletag(string search_for, out int sz);

        #endregion

        /// <summary>
        /// Runs once, before the type is first used, and stores the native entry points in static
        /// members inherited from the base, which the shared base logic calls for this type.
        /// </summary>
        static Wdngrp()
        {
            _construct = construct_Wdngrp;
            _construct_by_ID = construct_Wdngrp_by_ID;
            _get_all = get_Wdngrp_all;
            _release_ptr_array = ReleaseArray_Wdngrp;
            _destruct = destruct_Wdngrp;
            _get_ID = get_Wdngrp_ID;
            _save_batch = save_batch_Wdngrp;
            _delete_batch = delete_batch_Wdngrp;
            _refresh = refresh_Wdngrp;
            _reload = reload_Wdngrp;
            _get_id_from_batch = get_id_from_batch_Wdngrp;
            _reload_from_batch = reload_Wdngrp_from_batch;
            _reload_batch = reload_batch_Wdngrp;
        }
        
        public Wdngrp()
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Every constructor calls InitLazyReaders exactly once, either directly or, for the
        /// ParamListHolder form, by chaining into this one; without it the fkiddn and fkidgrp
        /// properties would dereference null fields.
        /// </summary>
        internal Wdngrp(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        public Wdngrp(ParamListHolder original_data)
            : this(construct_Wdngrp(original_data))
        { }

        public Wdn fkiddn
        {
            get { return _fkiddn.Value; }
            set { _fkiddn.Value = value; }
        }

        /// <summary>
        /// Returns every Wdngrp whose fkiddn has data.ID. The out parameter is typed explicitly
        /// because C# cannot infer parameter types for a lambda with out parameters, and the lambda
        /// forwards the count the native call writes to sz.
        /// </summary>
        public static Wdngrp[] get_by_fkiddn(Wdn data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdngrp_by_fkiddn(data.ID, out sz));
        }

        public Wgrp fkidgrp
        {
            get { return _fkidgrp.Value; }
            set { _fkidgrp.Value = value; }
        }

        public static Wdngrp[] get_by_fkidgrp(Wgrp data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdngrp_by_fkidgrp(data.ID, out sz));
        }
        
        /// <summary>
        /// Text crosses as UTF-8: the getter decodes sz bytes at the returned pointer, and the
        /// setter encodes value into a NativeUTF8String that is disposed as soon as
        /// set_Wdngrp_roletag returns.
        /// </summary>
        public string roletag
        {
            get 
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(
                        get_Wdngrp_roletag(Ptr, out sz),
                        sz
                    );
            }
            set 
            {
                using (ParamListHolder.NativeUTF8String holder = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wdngrp_roletag(Ptr, holder.UTF8Value);
                }
            }
        }

        /// <summary>
        /// The search string uses default P/Invoke string marshalling rather than NativeUTF8String,
        /// and a zero pointer from the native side becomes null instead of a wrapper.
        /// </summary>
        public static Wdngrp create_by_roletag(string data)
        {
            IntPtr ptr = construct_Wdngrp_by_roletag(data);
            return ptr == IntPtr.Zero ? null : new Wdngrp(ptr);
        }
        
        public static Wdngrp[] get_by_roletag(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wdngrp_by_roletag(data, out sz));
        }

        /// <summary>
        /// Each reader wraps the returned pointer in a new object, or yields null for IntPtr.Zero;
        /// each writer sends value.Ptr, so setting fkidgrp to null sends IntPtr.Zero to
        /// set_Wdngrp_fkidgrp.
        /// </summary>
        void InitLazyReaders()
        {
            _fkiddn = new LazyEx<Wdn>(
                () => { var ptr = get_Wdngrp_fkiddn(Ptr); return ptr == IntPtr.Zero ? null : new Wdn(ptr); },
                (Wdn value) => set_Wdngrp_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr)
            );
            
            _fkidgrp = new LazyEx<Wgrp>(
                () => { var ptr = get_Wdngrp_fkidgrp(Ptr); return ptr == IntPtr.Zero ? null : new Wgrp(ptr); },
                (Wgrp value) => set_Wdngrp_fkidgrp(Ptr, value == null ? IntPtr.Zero : value.Ptr)
            );
        }

        /// <summary>
        /// Pushes only the two cached related values through SaveNoReset, fkidgrp before fkiddn.
        /// </summary>
        public override void save()
        {
            // The early return sits outside the try, so a call made while the flag is set leaves
            // it alone; running the finally there would clear the flag while the outer call was
            // still working.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    _fkidgrp.SaveNoReset();
                    _fkiddn.SaveNoReset();
                }
            }
            finally
            {
                // Runs even when SaveNoReset throws, so a failed save does not leave later save
                // and reset calls blocked.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Drops the cached related values in the same order and under the same flag as save, so a
        /// reset reached while either is running returns at once.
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
                    _fkidgrp.Reset();
                    _fkiddn.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
    }
}
