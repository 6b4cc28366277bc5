/*
 * Wraps one native record that links a Wdn to a Wqueue and carries integer is_logged_in and
 * priority values, with each read and write passing through the tcxpscom_native library. The
 * static constructor plugs this type's native exports into the generic WbaseT slots, so the shared
 * base operations reach the right functions. The two object references go through LazyEx wrappers
 * built in each constructor. Integer fields read and write the native object on every access. save
 * and reset act only on the two lazy references and use the inherited recursion_protect flag to
 * stop re-entry.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    class Wqueue2dn : WbaseT<Wqueue2dn>
    {
        #region DllImports
        /// <summary>
        /// Builds a new native object from a parameter list and returns its handle, which the
        /// ParamListHolder constructor below wraps.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wqueue2dn(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wqueue2dn_by_ID(int ID);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wqueue2dn(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wqueue2dn(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wqueue2dn_ID(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wqueue2dn(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wqueue2dn(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wqueue2dn(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wqueue2dn(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wqueue2dn(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wqueue2dn(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wqueue2dn_from_batch(IntPtr obj, IntPtr updateResult);

        #region Initializable members

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_fkiddn(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wqueue2dn_fkiddn(IntPtr obj, IntPtr data);

        /// <summary>
        /// Finds every record whose fkiddn reference has the given ID. It uses the same
        /// array-plus-count shape as get_Wqueue2dn_all.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_by_fkiddn(Int32 ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_fkidqueue(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wqueue2dn_fkidqueue(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_by_fkidqueue(Int32 ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wqueue2dn_is_logged_in(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wqueue2dn_is_logged_in(IntPtr obj, int data);

        /// <summary>
        /// Returns a single native handle for the is_logged_in value, or IntPtr.Zero, which
        /// create_by_is_logged_in turns into null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wqueue2dn_by_is_logged_in(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_by_is_logged_in(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wqueue2dn_priority(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wqueue2dn_priority(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wqueue2dn_by_priority(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wqueue2dn_by_priority(int search_for, out int sz);
        #endregion
        #endregion

        /// <summary>
        /// Runs once, before the type is first used. It fills the inherited static delegate slots
        /// so base-class code such as construction by ID, array creation and batch save, delete and
        /// reload calls these exports for this type.
        /// </summary>
        static Wqueue2dn()
        {
            _construct = construct_Wqueue2dn;
            _construct_by_ID = construct_Wqueue2dn_by_ID;
            _get_all = get_Wqueue2dn_all;
            _release_ptr_array = ReleaseArray_Wqueue2dn;
            _destruct = destruct_Wqueue2dn;
            _get_ID = get_Wqueue2dn_ID;
            _save_batch = save_batch_Wqueue2dn;
            _delete_batch = delete_batch_Wqueue2dn;
            _refresh = refresh_Wqueue2dn;
            _reload = reload_Wqueue2dn;
            _get_id_from_batch = get_id_from_batch_Wqueue2dn;
            _reload_from_batch = reload_Wqueue2dn_from_batch;
            _reload_batch = reload_batch_Wqueue2dn;
        }

        /// <summary>
        /// Relies on the base constructor for the native handle. The lazy readers only read Ptr
        /// when first used, so they see whatever handle the base set.
        /// </summary>
        public Wqueue2dn()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a handle that already exists, as returned by the native lookups and create_by_*
        /// methods.
        /// </summary>
        internal Wqueue2dn(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native object first, then chains to the pointer constructor, so
        /// InitLazyReaders still runs.
        /// </summary>
        public Wqueue2dn(ParamListHolder original_data) : this(construct_Wqueue2dn(original_data))
        { }

        /// <summary>
        /// Reads and writes go through _fkiddn. The native getter runs on first read, and a set
        /// passes the wrapped handle to native code, or IntPtr.Zero for null.
        /// </summary>
        public Wdn fkiddn
        {
            get { return _fkiddn.Value; }
            set { _fkiddn.Value = value; }
        }

        /// <summary>
        /// data must not be null, because data.ID is read when CreateFromIntPtrArray invokes the
        /// array reader. The lambda adapts the ID lookup to the __get_array delegate shape.
        /// </summary>
        public static Wqueue2dn[] get_by_fkiddn(Wdn data)
        {
            __get_array method = (out int sz) => get_Wqueue2dn_by_fkiddn(data.ID, out sz);
            return CreateFromIntPtrArray(method);
        }

        public Wqueue fkidqueue
        {
            get { return _fkidqueue.Value; }
            set { _fkidqueue.Value = value; }
        }

        public static Wqueue2dn[] get_by_fkidqueue(Wqueue data)
        {
            __get_array method = (out int sz) => get_Wqueue2dn_by_fkidqueue(data.ID, out sz);
            return CreateFromIntPtrArray(method);
        }

        /// <summary>
        /// Not cached: every get and set is a direct native call on Ptr, so the value always
        /// reflects the native object.
        /// </summary>
        public int is_logged_in
        {
            get { return get_Wqueue2dn_is_logged_in(Ptr); }
            set { set_Wqueue2dn_is_logged_in(Ptr, value); }
        }

        /// <summary>
        /// Returns null instead of a wrapper when native code returns IntPtr.Zero. For example, a
        /// value with no matching record yields null rather than an object with a zero handle.
        /// </summary>
        public static Wqueue2dn create_by_is_logged_in(int data)
        {
            IntPtr nativePtr = construct_Wqueue2dn_by_is_logged_in(data);
            if (nativePtr == IntPtr.Zero)
                return null;
            return new Wqueue2dn(nativePtr);
        }

        /// <summary>
        /// Unlike create_by_is_logged_in, which returns one object or null, this returns every
        /// matching record as an array built by CreateFromIntPtrArray.
        /// </summary>
        public static Wqueue2dn[] get_by_is_logged_in(int data)
        {
            __get_array method = (out int sz) => get_Wqueue2dn_by_is_logged_in(data, out sz);
            return CreateFromIntPtrArray(method);
        }

        /// <summary>
        /// Like is_logged_in, this reads and writes the native object directly on each access, with
        /// no lazy wrapper.
        /// </summary>
        public int priority
        {
            get { return get_Wqueue2dn_priority(Ptr); }
            set { set_Wqueue2dn_priority(Ptr, value); }
        }

        public static Wqueue2dn create_by_priority(int data)
        {
            IntPtr nativePtr = construct_Wqueue2dn_by_priority(data);
            if (nativePtr == IntPtr.Zero)
                return null;
            return new Wqueue2dn(nativePtr);
        }

        public static Wqueue2dn[] get_by_priority(int data)
        {
            __get_array method = (out int sz) => get_Wqueue2dn_by_priority(data, out sz);
            return CreateFromIntPtrArray(method);
        }

        /// <summary>
        /// Called by each instance constructor so both references get a reader and a writer. Each
        /// lambda reads Ptr when it runs, not when it is created.
        /// </summary>
        private void InitLazyReaders()
        {
            #region Initialize lazy readers
            _fkiddn = new LazyEx<Wdn>(() =>
            {
                IntPtr p = get_Wqueue2dn_fkiddn(Ptr);
                // A zero handle means no linked Wdn, so the property gives null instead of a
                // wrapper around IntPtr.Zero.
                if (p == IntPtr.Zero) return null;
                return new Wdn(p);
            }, value =>
            {
                // A null assignment clears the native link by passing IntPtr.Zero. Otherwise the
                // linked object's own handle is stored.
                set_Wqueue2dn_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });

            _fkidqueue = new LazyEx<Wqueue>(() =>
            {
                IntPtr p = get_Wqueue2dn_fkidqueue(Ptr);
                if (p == IntPtr.Zero) return null;
                return new Wqueue(p);
            }, value =>
            {
                set_Wqueue2dn_fkidqueue(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });
            #endregion
        }

        /// <summary>
        /// Hold the lazily loaded linked objects. save and reset act on these two fields.
        /// </summary>
        private LazyEx<Wdn> _fkiddn;
        private LazyEx<Wqueue> _fkidqueue;

        /// <summary>
        /// Saves only the two lazy references. The integer properties are already written to the
        /// native object when they are set.
        /// </summary>
        public override void save()
        {
            // If a save is already running on this instance, for example one reached again through
            // a linked object, the call returns at once and leaves the flag set for the outer
            // call.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    #region Save lazy  
                    // SaveNoReset is called on _fkidqueue first, then on _fkiddn.
                    _fkidqueue.SaveNoReset();
                    _fkiddn.SaveNoReset();
                    #endregion

                }
            }
            finally
            {
                // Clears the flag even when a save throws, so later calls are not skipped forever.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Drops the state held by the two lazy wrappers, using the same re-entry guard as save.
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
                    #region Reset lazy  
                    _fkidqueue.Reset();
                    _fkiddn.Reset();
                    #endregion

                }
            }
            finally
            {
                // As in save, clearing the flag in finally keeps one failed reset from blocking
                // later calls.
                recursion_protect = false;
            }
        }

    }
}
