/*
 * Binds the generic native-object wrapper to calendar entry points and adds one integer field and
 * one child list of calendar-hours objects. The static constructor installs the native functions
 * into the base delegates, so base helpers such as All and create_by_ID work for this type. The
 * child list loads lazily from the native side and is written back by saving each child and
 * passing their pointers. save, delete and reset act on that child list and use the base recursion
 * flag so nested calls do not loop.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;




namespace SOLLAVEX.Configuration.Interop
{
    internal class Wcalendar : WbaseT<Wcalendar>
    { // Internal fields / properties

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcalendar(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcalendar_by_ID(int ID);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcalendar_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wcalendar(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wcalendar(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wcalendar_ID(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wcalendar(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wcalendar(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wcalendar(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wcalendar(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wcalendar(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wcalendar(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wcalendar_from_batch(IntPtr obj, IntPtr updateResult);

        /// <summary>
        /// Returns a native array of child pointers and its length. The array is consumed by
        /// Wcalendarhours.CreateFromIntPtrArray, which frees it with the hours type's release
        /// function.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcalendar_list_calendarhours_fkidcalendar(IntPtr obj, out int sz);

        /// <summary>
        /// Takes a managed array of child pointers plus a count. A null array is always paired with
        /// a count of 0.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wcalendar_list_calendarhours_fkidcalendar(IntPtr obj, IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wcalendarhours(IntPtr data);

        /// <summary>
        /// Created in InitLazyReaders. Every constructor must call that method, or the property,
        /// save, delete and reset would dereference null.
        /// </summary>
        LazyEx<Wcalendarhours[]> _list_calendarhours_fkidcalendar;

        public Wcalendarhours[] list_calendarhours_fkidcalendar
        {
            get { return _list_calendarhours_fkidcalendar.Value; }
            set { _list_calendarhours_fkidcalendar.Value = value; }
        }


        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wcalendar_dummy(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wcalendar_dummy(IntPtr obj, int data);

        public int dummy
        {
            get { return get_Wcalendar_dummy(Ptr); }
            set { set_Wcalendar_dummy(Ptr, value); }
        }


        // Delegate constructors

        static Wcalendar()
        {
            // Runs once per process before the first Wcalendar is created, whether through new,
            // Activator or the base verify. Every base delegate that a Wcalendar call can reach is
            // set here.
            _construct = construct_Wcalendar;
            _construct_by_ID = construct_Wcalendar_by_ID;
            _get_all = get_Wcalendar_all;
            _release_ptr_array = ReleaseArray_Wcalendar;
            _destruct = destruct_Wcalendar;
            _get_ID = get_Wcalendar_ID;
            _save_batch = save_batch_Wcalendar;
            _delete_batch = delete_batch_Wcalendar;
            _refresh = refresh_Wcalendar;
            _reload = reload_Wcalendar;
            _get_id_from_batch = get_id_from_batch_Wcalendar;
            _reload_from_batch = reload_Wcalendar_from_batch;
            _reload_batch = reload_batch_Wcalendar;
        }

        /// <summary>
        /// This constructor is used by the base Activator paths, which assign Ptr right after
        /// construction.
        /// </summary>
        public Wcalendar()
        {
            InitLazyReaders();
        }

        internal Wcalendar(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains through the pointer constructor, so the lazy reader is set up for objects built
        /// from parameter data as well.
        /// </summary>
        public Wcalendar(ParamListHolder original_data)
            : this(construct_Wcalendar(original_data))
        {
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcalendar_by_dummy(int search_for);

        public static Wcalendar create_by_dummy(int data)
        {
            // Unlike create_by_ID, this calls the native lookup directly and wraps the result with
            // the pointer constructor.
            var ptr = construct_Wcalendar_by_dummy(data);
            if (ptr != IntPtr.Zero)
            {

                return new Wcalendar(ptr);
            }
            return null;
        }


        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcalendar_by_dummy(int search_for, out int sz);

        public static Wcalendar[] get_by_dummy(int data)
        {
            // The lambda adapts the one-argument native search to the out-size delegate shape and
            // captures data for the call.
            return CreateFromIntPtrArray((out int sz) => get_Wcalendar_by_dummy(data, out sz));
        }

        void InitLazyReaders()
        {
            // The reader runs only when the list is first accessed and uses this object's current
            // Ptr. Re-reading after reset reflects native changes.
            _list_calendarhours_fkidcalendar = new LazyEx<Wcalendarhours[]>(() => Wcalendarhours.CreateFromIntPtrArray(inner_get_list_calendarhours_fkidcalendar),
                (value) =>
                {
                    if (value != null)
                    {
                        foreach (var wc in value)
                        {
                            // Each child is saved before its pointer is handed over, so the native
                            // list receives children whose own sublists are already written.
                            wc.save();
                        }
                    }
                    // A list of three children passes three pointers and a count of 3. A null list
                    // passes null and 0.
                    set_Wcalendar_list_calendarhours_fkidcalendar(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
                });


        }

        public override void save()
        {
            // Nested calls return at once. The finally block clears the flag even when saving a
            // child throws.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Pushes pending child-list changes through the writer set up in
                    // InitLazyReaders.
                    _list_calendarhours_fkidcalendar.SaveNoReset();
                }
            }
            finally
            {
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
                    // Deletes every loaded child and then writes an empty list to the native
                    // object.
                    deletelist(_list_calendarhours_fkidcalendar);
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
                    // Drops the cached child list, so the next access reloads it from the native
                    // object. The base refresh and reload methods call this path.
                    _list_calendarhours_fkidcalendar.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Passed to the child helper as the array getter and bound to this instance's pointer when
        /// the reader runs.
        /// </summary>
        IntPtr inner_get_list_calendarhours_fkidcalendar(out int sz)
        {
            return get_Wcalendar_list_calendarhours_fkidcalendar(Ptr, out sz);
        }
    }
}
