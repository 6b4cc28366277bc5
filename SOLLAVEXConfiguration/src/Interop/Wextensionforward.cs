/*
 * Gives managed code read and write access to a record held in the tcxpscom_native library, and
 * every field is reached through a Cdecl P/Invoke call on the instance pointer Ptr. The static
 * constructor hands the native construct, lookup, listing, destruct, batch save/delete and reload
 * entry points to the generic base WbaseT, so base code can run the lifecycle for this type. The
 * two strings and the int go straight to native on every get and set. The six referenced records
 * and the Wextensionrule2profile list sit behind LazyEx wrappers built in InitLazyReaders, which
 * every constructor must call. save, reset and delete walk those wrappers under the
 * recursion_protect flag, and the batch hooks bring the referenced calendar into the same
 * WBatchUpdater when this row is written or deleted.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Managed wrapper around one native row, derived from WbaseT closed over this same type.
    /// Because WbaseT is generic, its static fields exist separately for each closed type, so the
    /// delegate table filled in the static constructor belongs to this type alone.
    /// </summary>
    internal class Wextensionforward : WbaseT<Wextensionforward>, ICalendarRef, IConditionRef
    {
        #region native interface

        #region construct,destruct
        /// <summary>
        /// Builds a new native object from a ParamListHolder and returns its pointer. The public
        /// ParamListHolder constructor passes this result on to the IntPtr constructor.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr construct_Wextensionforward(ParamListHolder original_data);
        /// <summary>
        /// Returns a pointer to the native row with the given ID. The generic base calls it through
        /// _construct_by_ID.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr construct_Wextensionforward_by_ID(int ID);
        /// <summary>
        /// Returns a native array of object pointers and writes its element count to sz. The array
        /// has to be freed with ReleaseArray_Wextensionforward, which is stored as
        /// _release_ptr_array.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_all(out int sz);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void ReleaseArray_Wextensionforward(IntPtr add);

        /// <summary>
        /// Frees the native object behind a pointer. It is reached only through the _destruct
        /// delegate set in the static constructor.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        extern static void destruct_Wextensionforward(IntPtr obj);
        #endregion
        #region common wbase methods
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static int get_Wextensionforward_ID(IntPtr obj);
        /// <summary>
        /// The bool return uses the default P/Invoke marshaling, which is a 4-byte Win32 BOOL. The
        /// native side must return an int-sized value for this reason. The same holds for the other
        /// bool externs.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        extern static bool save_batch_Wextensionforward(IntPtr obj,IntPtr updateList);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static bool delete_batch_Wextensionforward(IntPtr obj,IntPtr updateList);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static bool refresh_Wextensionforward(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static bool reload_Wextensionforward(IntPtr obj,int id);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static bool reload_batch_Wextensionforward(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        extern static int get_id_from_batch_Wextensionforward(IntPtr updateResult);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static bool reload_Wextensionforward_from_batch(IntPtr obj,IntPtr updateResult);
        #endregion

        #region accessors to field list_extensionrule2profile_fkidextensionforward
        /// <summary>
        /// Returns the native array of child pointers for the Wextensionrule2profile list and
        /// writes the count to sz. It is called only through get_list_extensionrule2profile_ptrs,
        /// which supplies this instance's Ptr.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_list_extensionrule2profile_fkidextensionforward(IntPtr obj, out int sz);
        /// <summary>
        /// Replaces the whole child list in one call. data may be null when sz is 0, and that is
        /// how the LazyEx writer clears the list.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_list_extensionrule2profile_fkidextensionforward(IntPtr obj, IntPtr[] data,int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        extern static void ReleaseArray_Wextensionrule2profile(IntPtr data);
        #endregion
        #region accessors to field fkforwardtodn
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkforwardtodn(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkforwardtodn(IntPtr obj, IntPtr data);
        /// <summary>
        /// Finds every row that references the record with the given ID. The pointer array and
        /// count it returns are turned into wrappers by CreateFromIntPtrArray.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkforwardtodn(int ID, out int sz);
        #endregion
        #region accessors to field fkidcalendar
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkidcalendar(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkidcalendar(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkidcalendar(int ID, out int sz);
        #endregion
        #region accessors to field fkidextension
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkidextension(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkidextension(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkidextension(int ID, out int sz);
        #endregion
        #region accessors to field fkidrulecalltype
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkidrulecalltype(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkidrulecalltype(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkidrulecalltype(int ID, out int sz);
        #endregion
        #region accessors to field fkidrulecondition
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkidrulecondition(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkidrulecondition(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkidrulecondition(int ID, out int sz);
        #endregion
        #region accessors to field fkidrulehours
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fkidrulehours(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fkidrulehours(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fkidrulehours(int ID, out int sz);
        #endregion
        #region accessors to field conditiondata
        /// <summary>
        /// Returns a pointer to UTF-8 bytes and their length in sz. The getter decodes exactly sz
        /// bytes, so the text does not have to be null-terminated.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_conditiondata(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_conditiondata(IntPtr obj, IntPtr data);
        /// <summary>
        /// The string parameter has no MarshalAs or CharSet, so it is marshaled with the default
        /// ANSI char set. The property setters instead pass text through NativeUTF8String. The same
        /// applies to every string search extern.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr construct_Wextensionforward_by_conditiondata(string search_for);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_conditiondata(string search_for, out int sz);
        #endregion
        #region accessors to field forwardtypeto
        /// <summary>
        /// forwardtypeto is a plain int with no lazy wrapper. Each get and set reaches native
        /// directly.
        /// </summary>
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static int get_Wextensionforward_forwardtypeto(IntPtr obj);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_forwardtypeto(IntPtr obj, int data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr construct_Wextensionforward_by_forwardtypeto(int search_for);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_forwardtypeto(int search_for, out int sz);
        #endregion
        #region accessors to field fwdtooutsidenumber
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_fwdtooutsidenumber(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static void set_Wextensionforward_fwdtooutsidenumber(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr construct_Wextensionforward_by_fwdtooutsidenumber(string search_for);
        [DllImport("tcxpscom_native",CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr get_Wextensionforward_by_fwdtooutsidenumber(string search_for, out int sz);
        #endregion
        #endregion

        #region lazy fields
        /// <summary>
        /// Lazily loaded child list. Its writer saves each element first and then sends their
        /// pointers to native as one array.
        /// </summary>
        private LazyEx<Wextensionrule2profile[]> _list_extensionrule2profile_fkidextensionforward;
        /// <summary>
        /// Each lazy single reference below maps a native null pointer to a null wrapper on read,
        /// and a null value to IntPtr.Zero on write.
        /// </summary>
        private LazyEx<Wdn> _fkforwardtodn;
        private LazyEx<Wcalendar> _fkidcalendar;
        private LazyEx<Wextension> _fkidextension;
        private LazyEx<Wrulecalltype> _fkidrulecalltype;
        private LazyEx<Wrulecondition> _fkidrulecondition;
        private LazyEx<Wrulehours> _fkidrulehours;
        #endregion
        /// <summary>
        /// Runs before this row is written in a batch. If the calendar reference was assigned or
        /// loaded and is not null, its changes are queued in the same update. The &amp;&amp;
        /// short-circuits, so Value is read only after one of the two flags is set. The calendar is
        /// not fetched from native just for this check.
        /// </summary>
        internal override void before_batch_upsert(PhoneSystem.WBatchUpdater update)
        {
            if ((_fkidcalendar.IsValueChanged || _fkidcalendar.IsValueCreated) && _fkidcalendar.Value != null)
            {
                _fkidcalendar.Value.apply_changes(update);
            }
        }
        /// <summary>
        /// Runs after this row is queued for deletion, and also queues the referenced calendar for
        /// deletion in the same update. Unlike before_batch_upsert, it reads _fkidcalendar.Value
        /// with no flag or null check first.
        /// </summary>
        internal override void after_batch_delete(PhoneSystem.WBatchUpdater update)
        {
            update.Delete(new WbaseT<Wcalendar>[] { _fkidcalendar.Value });
        }
        /// <summary>
        /// Runs once, before first use of the type, and fills the base's static delegate slots with
        /// this type's native entry points. Base lifecycle code that needs one of these slots
        /// depends on it having run.
        /// </summary>
        static Wextensionforward()
        {
            _construct = construct_Wextensionforward;
            _construct_by_ID = construct_Wextensionforward_by_ID;
            _get_all = get_Wextensionforward_all;
            _release_ptr_array = ReleaseArray_Wextensionforward;
            _destruct = destruct_Wextensionforward;
            _get_ID = get_Wextensionforward_ID;
            _save_batch = save_batch_Wextensionforward;
            _delete_batch = delete_batch_Wextensionforward;
            _refresh = refresh_Wextensionforward;
            _reload = reload_Wextensionforward;
            _get_id_from_batch = get_id_from_batch_Wextensionforward;
            _reload_from_batch = reload_Wextensionforward_from_batch;
            _reload_batch = reload_batch_Wextensionforward;
        }
        /// <summary>
        /// Builds the lazy wrappers without making or loading a native object here. Any native
        /// setup comes from the base default constructor.
        /// </summary>
        public Wextensionforward()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native pointer. The create_by_* methods and the lazy readers of other
        /// types use this to hand back wrappers.
        /// </summary>
        internal Wextensionforward(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains to the IntPtr constructor, so InitLazyReaders runs after the native object is
        /// built from original_data.
        /// </summary>
        public Wextensionforward(ParamListHolder original_data)
            : this(construct_Wextensionforward(original_data))
        { }

        #region lazy accessors
        /// <summary>
        /// Reading this the first time fetches the child list from native through the LazyEx
        /// reader. Setting it replaces the whole list through the writer.
        /// </summary>
        public Wextensionrule2profile[] list_extensionrule2profile_fkidextensionforward
        {
            get
            {
                return _list_extensionrule2profile_fkidextensionforward.Value;
            }
            set
            {
                _list_extensionrule2profile_fkidextensionforward.Value = value;
            }
        }
        public Wdn fkforwardtodn
        {
            get
            {
                return _fkforwardtodn.Value;
            }
            set
            {
                _fkforwardtodn.Value = value;
            }
        }

        /// <summary>
        /// data must not be null, since the lambda reads data.ID when CreateFromIntPtrArray calls
        /// it. Each get_by_* method built on a record reference follows this same pattern.
        /// </summary>
        public static Wextensionforward[] get_by_fkforwardtodn(Wdn data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkforwardtodn(data.ID, out sz));
        }
        public Wcalendar fkidcalendar
        {
            get
            {
                return _fkidcalendar.Value;
            }
            set
            {
                _fkidcalendar.Value = value;
            }
        }

        public static Wextensionforward[] get_by_fkidcalendar(Wcalendar data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkidcalendar(data.ID, out sz));
        }
        public Wextension fkidextension
        {
            get
            {
                return _fkidextension.Value;
            }
            set
            {
                _fkidextension.Value = value;
            }
        }

        public static Wextensionforward[] get_by_fkidextension(Wextension data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkidextension(data.ID, out sz));
        }
        public Wrulecalltype fkidrulecalltype
        {
            get
            {
                return _fkidrulecalltype.Value;
            }
            set
            {
                _fkidrulecalltype.Value = value;
            }
        }

        public static Wextensionforward[] get_by_fkidrulecalltype(Wrulecalltype data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkidrulecalltype(data.ID, out sz));
        }
        public Wrulecondition fkidrulecondition
        {
            get
            {
                return _fkidrulecondition.Value;
            }
            set
            {
                _fkidrulecondition.Value = value;
            }
        }

        public static Wextensionforward[] get_by_fkidrulecondition(Wrulecondition data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkidrulecondition(data.ID, out sz));
        }
        public Wrulehours fkidrulehours
        {
            get
            {
                return _fkidrulehours.Value;
            }
            set
            {
                _fkidrulehours.Value = value;
            }
        }

        public static Wextensionforward[] get_by_fkidrulehours(Wrulehours data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fkidrulehours(data.ID, out sz));
        }
        /// <summary>
        /// Each read calls native and decodes a new string, and nothing is cached on the managed
        /// side.
        /// </summary>
        public string conditiondata
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextensionforward_conditiondata(Ptr, out sz), sz);
            }
            set
            {
                // The UTF-8 copy lives only inside this using block and is disposed as soon as the
                // native setter returns, so native code must not keep the pointer.
                using (var _X_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wextensionforward_conditiondata(Ptr, _X_value.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Returns null when native gives back IntPtr.Zero, meaning no matching row was built, and
        /// otherwise wraps the pointer. The other create_by_* methods behave the same way.
        /// </summary>
        public static Wextensionforward create_by_conditiondata(string data)
        {
            var p_Wextensionforward_by_conditiondata = construct_Wextensionforward_by_conditiondata(data);
            if (p_Wextensionforward_by_conditiondata == System.IntPtr.Zero) return null;
            return new Wextensionforward(p_Wextensionforward_by_conditiondata);
        }

        /// <summary>
        /// Returns every row whose conditiondata matches the given text, as one new wrapper per
        /// native pointer.
        /// </summary>
        public static Wextensionforward[] get_by_conditiondata(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_conditiondata(data, out sz));
        }
        public int forwardtypeto
        {
            get
            {
                return get_Wextensionforward_forwardtypeto(Ptr);
            }
            set
            {
                set_Wextensionforward_forwardtypeto(Ptr, value);
            }
        }

        public static Wextensionforward create_by_forwardtypeto(int data)
        {
            var p_Wextensionforward_by_forwardtypeto = construct_Wextensionforward_by_forwardtypeto(data);
            if (p_Wextensionforward_by_forwardtypeto == System.IntPtr.Zero) return null;
            return new Wextensionforward(p_Wextensionforward_by_forwardtypeto);
        }

        public static Wextensionforward[] get_by_forwardtypeto(int data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_forwardtypeto(data, out sz));
        }
        public string fwdtooutsidenumber
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextensionforward_fwdtooutsidenumber(Ptr, out sz), sz);
            }
            set
            {
                using (var _X_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wextensionforward_fwdtooutsidenumber(Ptr, _X_value.UTF8Value);
                }
            }
        }

        public static Wextensionforward create_by_fwdtooutsidenumber(string data)
        {
            var p_Wextensionforward_by_fwdtooutsidenumber = construct_Wextensionforward_by_fwdtooutsidenumber(data);
            if (p_Wextensionforward_by_fwdtooutsidenumber == System.IntPtr.Zero) return null;
            return new Wextensionforward(p_Wextensionforward_by_fwdtooutsidenumber);
        }

        public static Wextensionforward[] get_by_fwdtooutsidenumber(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextensionforward_by_fwdtooutsidenumber(data, out sz));
        }
        #endregion
        #region init lazy statements
        /// <summary>
        /// Must run in every constructor before any lazy property is touched, because the accessors
        /// and save, reset and delete all dereference these fields. The lambdas read Ptr when they
        /// are invoked rather than when they are built, so they always use the instance's current
        /// native pointer.
        /// </summary>
        private void InitLazyReaders()
        {
            // The reader goes through get_list_extensionrule2profile_ptrs because
            // CreateFromIntPtrArray takes a delegate with only an out int parameter, and the
            // instance method supplies Ptr.
            _list_extensionrule2profile_fkidextensionforward = new LazyEx<Wextensionrule2profile[]>(() => { return WbaseT<Wextensionrule2profile>.CreateFromIntPtrArray(get_list_extensionrule2profile_ptrs); },
                value =>
                {
                    // Each element is saved before its Ptr is collected, so its native state is
                    // written before the list is attached. Elements must be non-null, or d.save()
                    // throws.
                    if (value != null) foreach (Wextensionrule2profile d in value) { d.save(); };
                    System.IntPtr[] _list_extensionrule2profile_fkidextensionforward_ptr = value != null ? value.Select(x => x.Ptr).ToArray() : null;
                    // Example: three elements give three saves, a three-pointer array and sz 3. An
                    // empty array gives no saves, an empty array and sz 0. A null value gives a
                    // null array and sz 0.
                    set_Wextensionforward_list_extensionrule2profile_fkidextensionforward(Ptr, _list_extensionrule2profile_fkidextensionforward_ptr, value != null ? value.Length : 0);
                }
                );
            // Each load wraps the returned pointer in a new Wdn, so two instances that reference
            // the same native row do not share one managed wrapper.
            _fkforwardtodn = new LazyEx<Wdn>(() => { var obj = get_Wextensionforward_fkforwardtodn(Ptr); return obj == IntPtr.Zero ? null : new Wdn(obj); },
                value =>
                {
                    set_Wextensionforward_fkforwardtodn(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
            _fkidcalendar = new LazyEx<Wcalendar>(() => { var obj = get_Wextensionforward_fkidcalendar(Ptr); return obj == IntPtr.Zero ? null : new Wcalendar(obj); },
                value =>
                {
                    set_Wextensionforward_fkidcalendar(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
            _fkidextension = new LazyEx<Wextension>(() => { var obj = get_Wextensionforward_fkidextension(Ptr); return obj == IntPtr.Zero ? null : new Wextension(obj); },
                value =>
                {
                    set_Wextensionforward_fkidextension(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
            _fkidrulecalltype = new LazyEx<Wrulecalltype>(() => { var obj = get_Wextensionforward_fkidrulecalltype(Ptr); return obj == IntPtr.Zero ? null : new Wrulecalltype(obj); },
                value =>
                {
                    set_Wextensionforward_fkidrulecalltype(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
            _fkidrulecondition = new LazyEx<Wrulecondition>(() => { var obj = get_Wextensionforward_fkidrulecondition(Ptr); return obj == IntPtr.Zero ? null : new Wrulecondition(obj); },
                value =>
                {
                    set_Wextensionforward_fkidrulecondition(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
            _fkidrulehours = new LazyEx<Wrulehours>(() => { var obj = get_Wextensionforward_fkidrulehours(Ptr); return obj == IntPtr.Zero ? null : new Wrulehours(obj); },
                value =>
                {
                    set_Wextensionforward_fkidrulehours(Ptr, value == null ? System.IntPtr.Zero : value.Ptr);
                }
                );
        }
        #endregion
        #region batch operation
        /// <summary>
        /// Calls SaveNoReset on all seven lazy wrappers, the six single references first and the
        /// child list last. The list writer in turn calls save on every child.
        /// </summary>
        public override void save()
        {
            // If a nested call reaches this same object's save while it is already running, the
            // flag makes that call return at once instead of recursing.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    _fkidrulehours.SaveNoReset();
                    _fkidrulecondition.SaveNoReset();
                    _fkidrulecalltype.SaveNoReset();
                    _fkidextension.SaveNoReset();
                    _fkidcalendar.SaveNoReset();
                    _fkforwardtodn.SaveNoReset();
                    _list_extensionrule2profile_fkidextensionforward.SaveNoReset();
                }
            }
            finally
            {
                // The flag is cleared even if a step throws, so a failed save does not leave the
                // object refusing every later save, delete or reset.
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Deletes only the Wextensionrule2profile child list through the base deletelist. The
        /// referenced calendar is handled in after_batch_delete, and the other references are not
        /// deleted here.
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
                    deletelist(_list_extensionrule2profile_fkidextensionforward);
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Calls Reset on all seven lazy wrappers in the same order that save uses, under the same
        /// re-entry guard.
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
                    _fkidrulehours.Reset();
                    _fkidrulecondition.Reset();
                    _fkidrulecalltype.Reset();
                    _fkidextension.Reset();
                    _fkidcalendar.Reset();
                    _fkforwardtodn.Reset();
                    _list_extensionrule2profile_fkidextensionforward.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }
        #endregion

        #region file specific functions
        /// <summary>
        /// Binds this instance's Ptr into the static extern, so the list reader can pass a delegate
        /// that takes only the out count.
        /// </summary>
        private IntPtr get_list_extensionrule2profile_ptrs(out int sz)
        {
            return get_Wextensionforward_list_extensionrule2profile_fkidextensionforward(Ptr, out sz);
        }
        #endregion
    }
}
