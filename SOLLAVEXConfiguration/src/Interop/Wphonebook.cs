/*
 * Exposes one native record from the tcxpscom_native library as a managed object whose fields are
 * read and written through P/Invoke calls on the inherited Ptr handle. The static constructor
 * hands the native lifecycle, listing and batch functions to WbaseT<Wphonebook> as delegates, so
 * shared base logic can drive these records without knowing their entry points. Five text fields
 * cross the boundary as UTF-8 buffers. The two links to Wdn and Wtenant objects go through LazyEx
 * wrappers that InitLazyReaders builds on every constructor path. Static create_by_* and get_by_*
 * methods look records up by a field value, and save and reset act on the two links under a
 * re-entrancy flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Every instance wraps a native object pointer held by the base class as Ptr, and every
    /// accessor below passes that pointer to the matching native function.
    /// </summary>
    class Wphonebook : WbaseT<Wphonebook>
    {
        #region C++ - C# Interop code

        #region Native library init
        /// <summary>
        /// These entry points are never called directly from this class; the static constructor
        /// binds each one to a base-class delegate.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wphonebook_by_ID(int ID);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wphonebook_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wphonebook(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wphonebook(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wphonebook_ID(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wphonebook(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wphonebook(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wphonebook(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wphonebook(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wphonebook(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wphonebook(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wphonebook_from_batch(IntPtr obj, IntPtr updateResult);

        /// <summary>
        /// Runs once, before the first use of Wphonebook, so the base delegates are bound before
        /// any base method needs them. A delegate left unassigned here would stay unbound for this
        /// record type.
        /// </summary>
        static Wphonebook()
        {
            // construct_Wphonebook is declared further down and takes a ParamListHolder. Method
            // group conversion does not depend on declaration order.
            _construct = construct_Wphonebook;

            _construct_by_ID = construct_Wphonebook_by_ID;

            _get_all = get_Wphonebook_all;

            _release_ptr_array = ReleaseArray_Wphonebook;

            _destruct = destruct_Wphonebook;

            _get_ID = get_Wphonebook_ID;

            _save_batch = save_batch_Wphonebook;

            _delete_batch = delete_batch_Wphonebook;

            _refresh = refresh_Wphonebook;

            _reload = reload_Wphonebook;

            _get_id_from_batch = get_id_from_batch_Wphonebook;

            _reload_from_batch = reload_Wphonebook_from_batch;

            _reload_batch = reload_batch_Wphonebook;
        }
        #endregion

        #region IntPtr constructor

        /// <summary>
        /// Adopts a pointer the native side already returned. The create_by_* methods and the link
        /// getters reach this constructor only with non-zero pointers.
        /// </summary>
        internal Wphonebook(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            // Both link fields must be built here. Otherwise the fkiddn and fkidtenant properties
            // would dereference a null LazyEx and throw.
            InitLazyReaders();
        }

        #endregion

        #region Constructors
        /// <summary>
        /// No native object is created here; the base parameterless constructor runs implicitly
        /// before the link wrappers are built.
        /// </summary>
        public Wphonebook()
        {
            InitLazyReaders();
        }

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wphonebook(ParamListHolder original_data);

        /// <summary>
        /// Builds the native object from a parameter list and then chains to the IntPtr
        /// constructor, which sets up the link wrappers.
        /// </summary>
        public Wphonebook(ParamListHolder original_data)
            : this(construct_Wphonebook(original_data))
        {}
        #endregion

        #region properties
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wphonebook_fkiddn(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wphonebook_fkiddn(IntPtr obj, IntPtr data);

        /// <summary>
        /// Holds the lazy reader and writer for the linked Wdn. The getter and setter below only
        /// forward to it.
        /// </summary>
        private LazyEx<Wdn> _fkiddn;
        public Wdn fkiddn
        {
            get { return _fkiddn.Value; }
            set { _fkiddn.Value = value; }
        }

        #region properties get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_fkiddn(int ID, out int sz);

        /// <summary>
        /// The lambda captures data and reads data.ID only when CreateFromIntPtrArray invokes it,
        /// so a null argument throws at that point. The native lookup reports the element count
        /// through sz, and the base helper builds the array from it.
        /// </summary>
        public static Wphonebook[] get_by_fkiddn(Wdn data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_fkiddn(data.ID, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wphonebook_fkidtenant(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wphonebook_fkidtenant(IntPtr obj, IntPtr data);

        private LazyEx<Wtenant> _fkidtenant;
        public Wtenant fkidtenant
        {
            get { return _fkidtenant.Value; }
            set { _fkidtenant.Value = value; }
        }

        #region properties get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_fkidtenant(int ID, out int sz);

        /// <summary>
        /// Same pattern as get_by_fkiddn, keyed on the tenant's ID.
        /// </summary>
        public static Wphonebook[] get_by_fkidtenant(Wtenant data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_fkidtenant(data.ID, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_company(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void
            set_Wphonebook_company(IntPtr obj, IntPtr data);

        /// <summary>
        /// Read and write go straight to native memory on each access, with no managed copy kept.
        /// </summary>
        public string company
        {
            // The native getter returns a pointer plus a byte length in sz, and fromUTF8 decodes
            // exactly that many bytes.
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonebook_company(Ptr, out sz), sz); }
            // The wrapper encodes the value as UTF-8 for the call, and the using block disposes it
            // as soon as set_Wphonebook_company returns.
            set { using (ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value)) { set_Wphonebook_company(Ptr, str.UTF8Value); } }
        }

        #region create_by
        /// <summary>
        /// Search strings here are marshalled as UTF-16 (LPWStr), unlike the property setters,
        /// which pass UTF-8 buffers.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            construct_Wphonebook_by_company(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for);


        /// <summary>
        /// Returns null when the native lookup yields IntPtr.Zero. Otherwise it wraps the returned
        /// pointer in a new instance.
        /// </summary>
        public static Wphonebook create_by_company(string data)
        {
            IntPtr ptr = construct_Wphonebook_by_company(data);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wphonebook(ptr);
            }
        }
        #endregion

        #region get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_company(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for,
            out int sz);

        /// <summary>
        /// Returns every record whose company matches data, as built by CreateFromIntPtrArray from
        /// the native pointer array and count.
        /// </summary>
        public static Wphonebook[] get_by_company(string data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_company(data, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_firstname(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void
            set_Wphonebook_firstname(IntPtr obj, IntPtr data);

        public string firstname
        {
            // Decoded from the pointer and byte count that the native getter returns.
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonebook_firstname(Ptr, out sz), sz); }
            // The UTF-8 buffer lives only for the duration of the native call.
            set { using (ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value)) { set_Wphonebook_firstname(Ptr, str.UTF8Value); } }
        }

        #region create_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            construct_Wphonebook_by_firstname(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for);


        /// <summary>
        /// A zero pointer from the native search yields null, not an exception.
        /// </summary>
        public static Wphonebook create_by_firstname(string data)
        {
            IntPtr ptr = construct_Wphonebook_by_firstname(data);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wphonebook(ptr);
            }
        }
        #endregion

        #region get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_firstname(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for,
            out int sz);

        /// <summary>
        /// The native lookup receives data as a UTF-16 string and reports the match count through
        /// sz.
        /// </summary>
        public static Wphonebook[] get_by_firstname(string data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_firstname(data, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_lastname(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void
            set_Wphonebook_lastname(IntPtr obj, IntPtr data);

        public string lastname
        {
            // Decoded from the pointer and byte count that the native getter returns.
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonebook_lastname(Ptr, out sz), sz); }
            set { using (ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value)) { set_Wphonebook_lastname(Ptr, str.UTF8Value); } }
        }

        #region create_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            construct_Wphonebook_by_lastname(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for);


        /// <summary>
        /// Null result means the native lookup returned IntPtr.Zero.
        /// </summary>
        public static Wphonebook create_by_lastname(string data)
        {
            IntPtr ptr = construct_Wphonebook_by_lastname(data);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wphonebook(ptr);
            }
        }
        #endregion

        #region get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_lastname(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for,
            out int sz);

        /// <summary>
        /// Array construction is delegated to CreateFromIntPtrArray.
        /// </summary>
        public static Wphonebook[] get_by_lastname(string data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_lastname(data, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_phonenumber(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void
            set_Wphonebook_phonenumber(IntPtr obj, IntPtr data);

        public string phonenumber
        {
            // Read and write follow the same UTF-8 path as company.
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonebook_phonenumber(Ptr, out sz), sz); }
            set { using (ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value)) { set_Wphonebook_phonenumber(Ptr, str.UTF8Value); } }
        }

        #region create_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            construct_Wphonebook_by_phonenumber(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for);


        /// <summary>
        /// Null result means the native lookup returned IntPtr.Zero.
        /// </summary>
        public static Wphonebook create_by_phonenumber(string data)
        {
            IntPtr ptr = construct_Wphonebook_by_phonenumber(data);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wphonebook(ptr);
            }
        }
        #endregion

        #region get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_phonenumber(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for,
            out int sz);

        /// <summary>
        /// Array construction is delegated to CreateFromIntPtrArray.
        /// </summary>
        public static Wphonebook[] get_by_phonenumber(string data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_phonenumber(data, out sz));
        }
        #endregion
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_tag(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void
            set_Wphonebook_tag(IntPtr obj, IntPtr data);

        public string tag
        {
            // Read and write follow the same UTF-8 path as company.
            get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonebook_tag(Ptr, out sz), sz); }
            set { using (ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value)) { set_Wphonebook_tag(Ptr, str.UTF8Value); } }
        }

        #region create_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            construct_Wphonebook_by_tag(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for);


        /// <summary>
        /// Null result means the native lookup returned IntPtr.Zero.
        /// </summary>
        public static Wphonebook create_by_tag(string data)
        {
            IntPtr ptr = construct_Wphonebook_by_tag(data);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wphonebook(ptr);
            }
        }
        #endregion

        #region get_by
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr
            get_Wphonebook_by_tag(
            [MarshalAs(UnmanagedType.LPWStr)] string search_for,
            out int sz);

        /// <summary>
        /// Array construction is delegated to CreateFromIntPtrArray.
        /// </summary>
        public static Wphonebook[] get_by_tag(string data)
        {
            return CreateFromIntPtrArray((out int sz)
                => get_Wphonebook_by_tag(data, out sz));
        }
        #endregion
        #endregion

        #region properties lazy initializer
        /// <summary>
        /// Builds one LazyEx per link, pairing a reader that wraps the native pointer with a writer
        /// that sends a pointer back. Both close over this instance's Ptr.
        /// </summary>
        private void InitLazyReaders()
        {
            _fkiddn = new LazyEx<Wdn>(
                () =>
                {
                    // A zero pointer means no linked Wdn, so the reader yields null. Any other
                    // pointer gets a fresh Wdn wrapper each time this reader runs.
                    IntPtr obj = get_Wphonebook_fkiddn(Ptr);
                    if (obj == IntPtr.Zero)
                        return null;
                    else
                        return new Wdn(obj);
                },
                (value) =>
                {
                    // Assigning null clears the link by passing IntPtr.Zero. Otherwise the linked
                    // object's own native pointer is stored.
                    set_Wphonebook_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr);
                }
            );
            _fkidtenant = new LazyEx<Wtenant>(
                () =>
                {
                    // Same mapping as the Wdn reader: zero gives null, and any other pointer gets
                    // a new Wtenant wrapper.
                    IntPtr obj = get_Wphonebook_fkidtenant(Ptr);
                    if (obj == IntPtr.Zero)
                        return null;
                    else
                        return new Wtenant(obj);
                },
                (value) =>
                {
                    // Null clears the tenant link with IntPtr.Zero.
                    set_Wphonebook_fkidtenant(Ptr, value == null ? IntPtr.Zero : value.Ptr);
                }
            );
        }
        #endregion
        /// <summary>
        /// Pushes the two links through their LazyEx wrappers, tenant first and then Wdn, with
        /// SaveNoReset. The string fields need no step here because their setters already write to
        /// native memory.
        /// </summary>
        public override void save()
        {
            // A call made while this instance is already saving returns at once. This early return
            // sits before the try, so it leaves the flag as set by the outer call.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Tenant is saved before Wdn; changing this order changes which link is
                    // written first.
                    _fkidtenant.SaveNoReset();
                    _fkiddn.SaveNoReset();
                }
            }
            finally
            {
                // Clears the flag even when a save throws, so later calls to save or reset on this
                // instance are not blocked.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Discards both links through LazyEx.Reset, guarded by the same recursion_protect flag as
        /// save, so a reset and a save cannot nest on one instance.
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
                    // Tenant is reset before Wdn, mirroring the order used in save.
                    _fkidtenant.Reset();
                    _fkiddn.Reset();
                }
            }
            finally
            {
                // Runs whether or not a Reset call throws, so the flag never stays set after reset
                // returns.
                recursion_protect = false;
            }
        }
        #endregion
    }}
