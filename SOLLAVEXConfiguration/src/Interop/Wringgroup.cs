/*
 * Binds a managed class to a native record object in the tcxpscom_native library, reached through
 * the inherited Ptr handle. The static constructor plugs the generic lifecycle imports (construct,
 * fetch all, batch save and delete, reload, destruct) into delegates inherited from WbaseT, while
 * each column has its own getter, setter and static lookup imports. String and int columns go
 * straight to native code on every access, whereas the three links to other objects sit in LazyEx
 * wrappers that InitLazyReaders must create in every constructor. save, delete and reset walk
 * those wrappers under a recursion_protect flag, so a nested call on the same object returns at
 * once.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Passes itself as WbaseT's type argument, which is how the inherited CreateFromIntPtrArray
    /// used by every get_by_ method below comes to return Wringgroup[].
    /// </summary>
    class Wringgroup : WbaseT<Wringgroup>
    {
        #region Construction implementation
        /// <summary>
        /// Every import names the same library and uses Cdecl, so the native exports must use the C
        /// calling convention and exactly these unmangled names; a missing export surfaces as
        /// EntryPointNotFoundException only when that method is first called.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_ID(int ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wringgroup(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wringgroup(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wringgroup_ID(IntPtr obj);
        /// <summary>
        /// A bool return is marshaled by default as a four-byte Win32 BOOL, so the native side must
        /// return an int-sized value; the same holds for every other bool import here.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wringgroup(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wringgroup(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wringgroup(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wringgroup(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wringgroup(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wringgroup(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wringgroup_from_batch(IntPtr obj, IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_list_ringgroup2dn_fkidringgroup(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_list_ringgroup2dn_fkidringgroup(IntPtr obj, IntPtr[] data, int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wringgroup2dn(IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_fkiddn(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_fkiddn(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_fkiddn(int ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_fknoanswerdn(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_fknoanswerdn(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_fknoanswerdn(int ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_cidprefix(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_cidprefix(IntPtr obj, IntPtr data);
        /// <summary>
        /// Search strings on the construct_ and get_by_ imports go through default string
        /// marshaling, not the NativeUTF8String wrapper that the property setters use, so the two
        /// paths do not share one encoding step.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_cidprefix(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_cidprefix(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_name(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_name(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_name(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_name(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_noanswertoout(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_noanswertoout(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_noanswertoout(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_noanswertoout(string search_for, out int sz);

        /// <summary>
        /// Int columns need no buffer handling: the value crosses the boundary by value in both
        /// directions.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wringgroup_noanswertype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_noanswertype(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_noanswertype(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_noanswertype(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wringgroup_ringstrategy(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_ringstrategy(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_ringstrategy(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_ringstrategy(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wringgroup_ringtime(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wringgroup_ringtime(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wringgroup_by_ringtime(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wringgroup_by_ringtime(int search_for, out int sz);

        /// <summary>
        /// Runs once before the type is first used and binds each extern to an inherited delegate
        /// field; the extern methods convert to delegates as method groups, so each native
        /// signature has to match the field's delegate type.
        /// </summary>
        static Wringgroup()
        {
            _construct = construct_Wringgroup;
            _construct_by_ID = construct_Wringgroup_by_ID;
            _get_all = get_Wringgroup_all;
            _release_ptr_array = ReleaseArray_Wringgroup;
            _destruct = destruct_Wringgroup;
            _get_ID = get_Wringgroup_ID;
            _save_batch = save_batch_Wringgroup;
            _delete_batch = delete_batch_Wringgroup;
            _refresh = refresh_Wringgroup;
            _reload = reload_Wringgroup;
            _get_id_from_batch = get_id_from_batch_Wringgroup;
            _reload_from_batch = reload_Wringgroup_from_batch;
            _reload_batch = reload_batch_Wringgroup;
        }

        /// <summary>
        /// Every constructor must call InitLazyReaders, because the link properties dereference the
        /// LazyEx fields and would throw NullReferenceException if those were still null.
        /// </summary>
        public Wringgroup()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a pointer the native side already produced; create_by_ methods only reach this
        /// after checking for IntPtr.Zero.
        /// </summary>
        internal Wringgroup(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains to the IntPtr constructor, so the native object is built from original_data first
        /// and InitLazyReaders then runs through that constructor rather than here.
        /// </summary>
        public Wringgroup(ParamListHolder original_data) : this(construct_Wringgroup(original_data))
        {
        }
        #endregion



        /// <summary>
        /// Reading Value goes through the LazyEx reader set up in InitLazyReaders; assigning Value
        /// goes through its writer, which saves each element before handing the pointers to native
        /// code.
        /// </summary>
        public Wringgroup2dn[] list_ringgroup2dn_fkidringgroup
        {
            get { return _list_ringgroup2dn_fkidringgroup.Value; }
            set { _list_ringgroup2dn_fkidringgroup.Value = value; }
        }
        private LazyEx<Wringgroup2dn[]> _list_ringgroup2dn_fkidringgroup;

        public Wdn fkiddn
        {
            get { return _fkiddn.Value; }
            set { _fkiddn.Value = value; }
        }
        private LazyEx<Wdn> _fkiddn;

        /// <summary>
        /// data.ID is read inside the delegate, so data must not be null; the delegate passes the
        /// native count out through sz to CreateFromIntPtrArray.
        /// </summary>
        public static Wringgroup[] get_by_fkiddn(Wdn data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_fkiddn(data.ID, out sz));
        }

        public Wdn fknoanswerdn
        {
            get { return _fknoanswerdn.Value; }
            set { _fknoanswerdn.Value = value; }
        }
        private LazyEx<Wdn> _fknoanswerdn;

        public static Wringgroup[] get_by_fknoanswerdn(Wdn data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_fknoanswerdn(data.ID, out sz));
        }

        /// <summary>
        /// Not cached: every read calls native code and builds a fresh string from the returned
        /// pointer and the byte length written to sz.
        /// </summary>
        public string cidprefix
        {
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wringgroup_cidprefix(Ptr, out sz), sz);}
            // The UTF-8 buffer lives only until the using block ends, that is, until
            // set_Wringgroup_cidprefix has returned.
            set { using (var temp_value = new ParamListHolder.NativeUTF8String(value)) { set_Wringgroup_cidprefix(Ptr, temp_value.UTF8Value); } }
        }

        /// <summary>
        /// Returns null when the native lookup yields IntPtr.Zero; otherwise the new wrapper takes
        /// the returned pointer.
        /// </summary>
        public static Wringgroup create_by_cidprefix(string data)
        {
            var ptr = construct_Wringgroup_by_cidprefix(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        public static Wringgroup[] get_by_cidprefix(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_cidprefix(data, out sz));
        }

        /// <summary>
        /// Same read and write pattern as cidprefix: fresh conversion on each get, temporary UTF-8
        /// buffer on each set.
        /// </summary>
        public string name
        {
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wringgroup_name(Ptr, out sz), sz);}
            set { using (var temp_value = new ParamListHolder.NativeUTF8String(value)) { set_Wringgroup_name(Ptr, temp_value.UTF8Value); } }
        }

        public static Wringgroup create_by_name(string data)
        {
            var ptr = construct_Wringgroup_by_name(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        /// <summary>
        /// data is passed unchanged to the native search, which decides how many matches land in
        /// the array.
        /// </summary>
        public static Wringgroup[] get_by_name(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_name(data, out sz));
        }

        /// <summary>
        /// Same string pattern as cidprefix and name.
        /// </summary>
        public string noanswertoout
        {
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wringgroup_noanswertoout(Ptr, out sz), sz);}
            set { using (var temp_value = new ParamListHolder.NativeUTF8String(value)) { set_Wringgroup_noanswertoout(Ptr, temp_value.UTF8Value); } }
        }

        public static Wringgroup create_by_noanswertoout(string data)
        {
            var ptr = construct_Wringgroup_by_noanswertoout(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        public static Wringgroup[] get_by_noanswertoout(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_noanswertoout(data, out sz));
        }

        /// <summary>
        /// Each set is written to the native object at once; for example noanswertype = 2 calls
        /// set_Wringgroup_noanswertype(Ptr, 2) with no managed copy kept.
        /// </summary>
        public int noanswertype
        {
            get { return get_Wringgroup_noanswertype(Ptr);}
            set { set_Wringgroup_noanswertype(Ptr, value);}
        }

        public static Wringgroup create_by_noanswertype(int data)
        {
            var ptr = construct_Wringgroup_by_noanswertype(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        public static Wringgroup[] get_by_noanswertype(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_noanswertype(data, out sz));
        }

        /// <summary>
        /// Unlike the LazyEx links, this value is never cached, so reset does not touch it and a
        /// read always reflects the native object.
        /// </summary>
        public int ringstrategy
        {
            get { return get_Wringgroup_ringstrategy(Ptr);}
            set { set_Wringgroup_ringstrategy(Ptr, value);}
        }

        public static Wringgroup create_by_ringstrategy(int data)
        {
            var ptr = construct_Wringgroup_by_ringstrategy(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        public static Wringgroup[] get_by_ringstrategy(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_ringstrategy(data, out sz));
        }

        /// <summary>
        /// Same direct pass-through as noanswertype; ringtime = 30 reaches set_Wringgroup_ringtime
        /// as 30 unchanged.
        /// </summary>
        public int ringtime
        {
            get { return get_Wringgroup_ringtime(Ptr);}
            set { set_Wringgroup_ringtime(Ptr, value);}
        }

        /// <summary>
        /// As with the other create_by_ methods, a zero pointer from native code gives null instead
        /// of a wrapper.
        /// </summary>
        public static Wringgroup create_by_ringtime(int data)
        {
            var ptr = construct_Wringgroup_by_ringtime(data);
            return ptr != IntPtr.Zero ? new Wringgroup(ptr) : null;
        }

        public static Wringgroup[] get_by_ringtime(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wringgroup_by_ringtime(data, out sz));
        }

        #region Service routines
        /// <summary>
        /// Builds the three reader and writer pairs that back the link properties; save, delete and
        /// reset all act on these fields, so they must exist before any of those run.
        /// </summary>
        private void InitLazyReaders(){

            // The writer saves every element first, then passes their Ptr values and the array
            // length; a null array is sent as null with a count of 0, and an empty array as an
            // empty array with a count of 0.
            _list_ringgroup2dn_fkidringgroup = new LazyEx<Wringgroup2dn[]>(
              () => WbaseT<Wringgroup2dn>.CreateFromIntPtrArray(__get_array_Wringgroup_list_ringgroup2dn_fkidringgroup),
              (value) => { if (value != null) foreach (var v in value) v.save(); set_Wringgroup_list_ringgroup2dn_fkidringgroup(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0); }
            );

            // The reader maps IntPtr.Zero to null and the writer maps null back to IntPtr.Zero, so
            // clearing the link round-trips as a zero pointer.
            _fkiddn = new LazyEx<Wdn>(
                  () =>  { var ptr = get_Wringgroup_fkiddn(Ptr); return ptr != IntPtr.Zero ? new Wdn(ptr) : null; },
                  (value) => { set_Wringgroup_fkiddn(Ptr, value  == null ? IntPtr.Zero : value.Ptr); }
            );


            // Same null and zero mapping as fkiddn, against the fknoanswerdn imports.
            _fknoanswerdn = new LazyEx<Wdn>(
                  () =>  { var ptr = get_Wringgroup_fknoanswerdn(Ptr); return ptr != IntPtr.Zero ? new Wdn(ptr) : null; },
                  (value) => { set_Wringgroup_fknoanswerdn(Ptr, value  == null ? IntPtr.Zero : value.Ptr); }
            );

        }

        /// <summary>
        /// Writes the linked objects through their LazyEx wrappers; the early return stops a save
        /// that loops back to this object while the flag is set.
        /// </summary>
        public override void save()
        {
            if (recursion_protect)
                return;
            try
            {
                // A nested call made while the flag is set returns before the try, so the flag
                // stays set until the outer call ends.
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // The order is fknoanswerdn, fkiddn, then the list, and SaveNoReset is used on
                    // each, so any values they cache are kept after the save.
                    _fknoanswerdn.SaveNoReset();
                    _fkiddn.SaveNoReset();
                    _list_ringgroup2dn_fkidringgroup.SaveNoReset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Handles only the linked list through the inherited deletelist; the two single links are
        /// not deleted with this object.
        /// </summary>
        public override void delete()
        {
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // The same early return and flag as in save keep a delete that loops back here
                    // during deletelist from running twice.
                    deletelist(_list_ringgroup2dn_fkidringgroup);
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Calls Reset on all three wrappers, so the next read of each link property goes through
        /// its reader again; the int and string columns are unaffected since they are never cached.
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
                    // The finally below clears the flag even when a Reset throws, so a later save,
                    // delete or reset on this object still runs.
                    _fknoanswerdn.Reset();
                    _fkiddn.Reset();
                    _list_ringgroup2dn_fkidringgroup.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Binds the instance Ptr into a method with the (out int sz) shape that
        /// CreateFromIntPtrArray takes, like the lambdas in the static get_by_ methods.
        /// </summary>
        private IntPtr __get_array_Wringgroup_list_ringgroup2dn_fkidringgroup(out int sz) => get_Wringgroup_list_ringgroup2dn_fkidringgroup(Ptr, out sz);
        #endregion
    }
}
