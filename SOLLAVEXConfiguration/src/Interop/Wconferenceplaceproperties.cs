/*
 * Wraps a native record from the tcxpscom_native library that holds a propname/propvalue text pair
 * linked to a Wconferenceplaceextension. The static constructor stores the native construct,
 * lookup, batch, refresh and reload entry points in static delegate fields of WbaseT, and those
 * fields are set up before any instance or static member of this class is used. Instance
 * constructors wrap a native pointer and build a lazy reader for the linked extension, while the
 * two string properties move UTF-8 text across the boundary on every get and set. save and reset
 * act only on that lazy extension value, with a shared flag that blocks re-entry.
 */
using SOLLAVEX.Configuration;
namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// The base is closed over this class itself, so the static delegate fields assigned below
    /// belong to WbaseT&lt;Wconferenceplaceproperties&gt; alone and never clash with other
    /// WbaseT&lt;T&gt; instantiations.
    /// </summary>
    internal class Wconferenceplaceproperties : WbaseT<Wconferenceplaceproperties>
    {
        /// <summary>
        /// Created by InitLazyReaders in both constructors that run it. Its reader and writer
        /// delegates call the native extension getter and setter on Ptr.
        /// </summary>
        private LazyEx<Wconferenceplaceextension> _fkidconferenceplaceextension;

        // Constructor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr construct_Wconferenceplaceproperties(ParamListHolder original_data);

        // Construct by key
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr construct_Wconferenceplaceproperties_by_ID(int ID);

        // Get all objects
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_all(out int sz);

        // Release array
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static void ReleaseArray_Wconferenceplaceproperties(System.IntPtr add);
        
        // Destructor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static void destruct_Wconferenceplaceproperties(System.IntPtr obj);

        // ID accessor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static int get_Wconferenceplaceproperties_ID(System.IntPtr obj);

        // Batch handling routines
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool save_batch_Wconferenceplaceproperties(System.IntPtr obj, System.IntPtr updateList);
        /// <summary>
        /// Has the same shape as save_batch: the object pointer plus a native update list.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool delete_batch_Wconferenceplaceproperties(System.IntPtr obj, System.IntPtr updateList);

        // Refresh accessor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool refresh_Wconferenceplaceproperties(System.IntPtr obj);

        // Reload record
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool reload_Wconferenceplaceproperties(System.IntPtr obj, int id);
        /// <summary>
        /// These three batch calls take a native update result rather than an object pointer. The
        /// first works on the whole result, the second extracts an ID from it, and the third
        /// reloads one object from it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool reload_batch_Wconferenceplaceproperties(System.IntPtr updateResult);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static int get_id_from_batch_Wconferenceplaceproperties(System.IntPtr updateResult);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static bool reload_Wconferenceplaceproperties_from_batch(System.IntPtr obj, System.IntPtr updateResult);

        // fkidconferenceplaceextension accessor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_fkidconferenceplaceextension(System.IntPtr obj);
        /// <summary>
        /// Receives IntPtr.Zero when the extension is cleared; see the writer delegate in
        /// InitLazyReaders.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static void set_Wconferenceplaceproperties_fkidconferenceplaceextension(System.IntPtr obj, System.IntPtr data);

        // Getting objects related to fkidconferenceplaceextension
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_by_fkidconferenceplaceextension(int ID, out int sz);

        // propname accessor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_propname(System.IntPtr obj, out int sz);
        /// <summary>
        /// Receives the UTF-8 buffer pointer from a NativeUTF8String, which is only alive inside
        /// the property setter's using block.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static void set_Wconferenceplaceproperties_propname(System.IntPtr obj, System.IntPtr data);

        // Construct by search_for
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr construct_Wconferenceplaceproperties_by_propname(string search_for);

        // Get all objects
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_by_propname(string search_for, out int sz);

        // propvalue accessor
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_propvalue(System.IntPtr obj, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static void set_Wconferenceplaceproperties_propvalue(System.IntPtr obj, System.IntPtr data);

        // Construct by search_for
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr construct_Wconferenceplaceproperties_by_propvalue(string search_for);

        // Get all objects
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private extern static System.IntPtr get_Wconferenceplaceproperties_by_propvalue(string search_for, out int sz);

        /// <summary>
        /// The runtime runs this once per process, before the first instance is created or a static
        /// member is accessed. Without it, the base delegate fields for this type would stay
        /// unassigned.
        /// </summary>
        static Wconferenceplaceproperties()
        {
            // Assign function pointers in base class
            _construct = construct_Wconferenceplaceproperties;
            _construct_by_ID = construct_Wconferenceplaceproperties_by_ID;
            _get_all = get_Wconferenceplaceproperties_all;
            // Stored alongside _get_all for releasing native pointer arrays.
            _release_ptr_array = ReleaseArray_Wconferenceplaceproperties;

            _destruct = destruct_Wconferenceplaceproperties;
            _get_ID = get_Wconferenceplaceproperties_ID;
            _save_batch = save_batch_Wconferenceplaceproperties;
            _delete_batch = delete_batch_Wconferenceplaceproperties;
            _refresh = refresh_Wconferenceplaceproperties;
            _reload = reload_Wconferenceplaceproperties;
            _get_id_from_batch = get_id_from_batch_Wconferenceplaceproperties;
            _reload_from_batch = reload_Wconferenceplaceproperties_from_batch;
            _reload_batch = reload_batch_Wconferenceplaceproperties;
        }
        
        /// <summary>
        /// Calls no native constructor here. It only wires the lazy reader, which still reads
        /// through Ptr later.
        /// </summary>
        public Wconferenceplaceproperties()
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Wraps a pointer the native side already produced, for example from a by-propname or
        /// by-propvalue lookup. It is internal so that raw pointers come only from this assembly.
        /// </summary>
        internal Wconferenceplaceproperties(System.IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Builds a native record from the parameter list and then chains to the pointer
        /// constructor. Unlike the create_by_* methods, it passes the pointer on without checking
        /// it for zero.
        /// </summary>
        public Wconferenceplaceproperties(ParamListHolder original_data) 
            : this(construct_Wconferenceplaceproperties(original_data))
        {}

        public Wconferenceplaceextension fkidconferenceplaceextension
        {
            // Reads through the LazyEx instead of calling native code directly, so any pending
            // value set here is handled by that wrapper.
            get { return _fkidconferenceplaceextension.Value; }
            // A value assigned here goes to the LazyEx. save pushes it through SaveNoReset, and
            // reset discards it through Reset.
            set { _fkidconferenceplaceextension.Value = value; }
        }
        public static Wconferenceplaceproperties[] get_by_fkidconferenceplaceextension(Wconferenceplaceextension data)
        {
            // data.ID is read inside the lambda, so a null argument throws NullReferenceException
            // when CreateFromIntPtrArray invokes it. The lambda's out parameter passes the native
            // element count back alongside the array pointer.
            return CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceproperties_by_fkidconferenceplaceextension(data.ID, out sz));
        }

        public string propname
        {
            get
            {
				int sz;
                // The native call returns a pointer to UTF-8 bytes and their length in sz.
                // fromUTF8 needs both values to build the managed string.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wconferenceplaceproperties_propname(Ptr, out sz), sz);
            }
            set
            {
                // The string is encoded into a native UTF-8 buffer that is disposed as soon as the
                // set call returns.
                using (var uu = new ParamListHolder.NativeUTF8String(value))
                    set_Wconferenceplaceproperties_propname(Ptr, uu.UTF8Value);
            }
        }
        
        public static Wconferenceplaceproperties create_by_propname(string data)
        {
            var ptr = construct_Wconferenceplaceproperties_by_propname(data);
            // A zero pointer means the native search found nothing, so the caller gets null
            // instead of a wrapper around an empty pointer.
            return ptr == System.IntPtr.Zero ? null : new Wconferenceplaceproperties(ptr);
        }

        public static Wconferenceplaceproperties[] get_by_propname(string data)
        {
            // Returns every record whose propname matches, built by CreateFromIntPtrArray from the
            // native pointer array and its count.
            return CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceproperties_by_propname(data, out sz));
        }
        public string propvalue
        {
            get
            {
				int sz;
                // Follows the same pointer-and-length decoding as propname.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wconferenceplaceproperties_propvalue(Ptr, out sz), sz);
            }
            set
            {
                using (var uu = new ParamListHolder.NativeUTF8String(value))
                    set_Wconferenceplaceproperties_propvalue(Ptr, uu.UTF8Value);
            }
        }
        
        public static Wconferenceplaceproperties create_by_propvalue(string data)
        {
            var ptr = construct_Wconferenceplaceproperties_by_propvalue(data);
            // Returns null on no match, the same as create_by_propname.
            return ptr == System.IntPtr.Zero ? null : new Wconferenceplaceproperties(ptr);
        }

        public static Wconferenceplaceproperties[] get_by_propvalue(string data)
        {
            // Returns every record whose propvalue matches.
            return CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceproperties_by_propvalue(data, out sz));
        }
        void InitLazyReaders()
        {
            // Reader: a zero native pointer becomes null, and any other pointer gets a new wrapper
            // on each read. Writer: null is sent as IntPtr.Zero, and any other value is sent as
            // value.Ptr.
            _fkidconferenceplaceextension = new LazyEx<Wconferenceplaceextension>(() => { var ptr = get_Wconferenceplaceproperties_fkidconferenceplaceextension(Ptr); return ptr == System.IntPtr.Zero ? null : new Wconferenceplaceextension(ptr); },
                (value) => { set_Wconferenceplaceproperties_fkidconferenceplaceextension(Ptr, (value == null) ? System.IntPtr.Zero : value.Ptr); });
        }

        public override void save()
        {
            // A save or reset already running on this object has the flag set, so a nested call
            // returns at once. Because this return happens before the try, the nested call's
            // finally never runs, and the outer call keeps its flag.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Pushes the extension value held in the LazyEx to native code through
                    // SaveNoReset.
                    _fkidconferenceplaceextension.SaveNoReset();
                }
            }
            finally
            {
                // Cleared in finally so that an exception from SaveNoReset cannot leave later save
                // or reset calls blocked for good.
                recursion_protect = false;
            }
        }

        public override void reset()
        {
            // Shares recursion_protect with save, so a reset nested inside a save also returns at
            // once, and the reverse holds too.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Discards the extension value held in the LazyEx.
                    _fkidconferenceplaceextension.Reset();
                }
            }
            finally
            {
                // Cleared in finally for the same reason as in save.
                recursion_protect = false;
            }
        }
    }
}
