/*
 * Exposes a native rule object as a managed class, with every property read or write going
 * straight to the native object behind the inherited Ptr through P/Invoke calls. The static
 * constructor fills the inherited lifecycle slots (construct, destruct, get all, save, delete,
 * refresh and reload) with this type's native entry points before any instance or static member is
 * used. Eight linked records sit in LazyEx holders that every constructor builds through
 * InitLazyReaders. save and reset walk those holders under one shared recursion_protect flag, the
 * batch hooks cascade only the calendar link, and static get_by_* and create_by_* methods wrap the
 * pointers returned by native searches.
 */
using System;
using System.Runtime.InteropServices;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Each instance stands for one native object reached through the inherited Ptr, and every
    /// non-static member below passes that pointer to a native function. The class also implements
    /// ICalendarRef and IConditionRef. In the shown code the calendar link lives in _fkidcalendar,
    /// and the condition data lives in _fkidrulecondition and the conditiondata string.
    /// </summary>
    internal class Winboundrule : WbaseT<Winboundrule>, ICalendarRef, IConditionRef
    {
        // foreignkey inserters
        LazyEx<Wdn> _fkforwardtodn;
        /// <summary>
        /// These eight holders stay null until InitLazyReaders assigns them. Every foreign-key
        /// property, save, reset and both batch hooks dereference them, so any new constructor must
        /// call InitLazyReaders or those members throw NullReferenceException.
        /// </summary>
        LazyEx<Wcalendar> _fkidcalendar;
        LazyEx<Wexternalline> _fkidexternalline;
        LazyEx<Wrulecalltype> _fkidrulecalltype;
        LazyEx<Wrulecondition> _fkidrulecondition;
        LazyEx<Wrulehours> _fkidrulehours;
        /// <summary>
        /// _holiday_fkforwardtodn and _outofhours_fkforwardtodn have the same Wdn type as
        /// _fkforwardtodn but use their own native getters and setters. Assigning one of the three
        /// therefore leaves the other two as they were.
        /// </summary>
        LazyEx<Wdn> _holiday_fkforwardtodn;
        LazyEx<Wdn> _outofhours_fkforwardtodn;

        // methods
        // object contructors
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule(ParamListHolder original_data);

        /// <summary>
        /// Like construct_Winboundrule above it, this returns a raw native pointer. The class never
        /// calls it directly; the static constructor only stores it in the inherited
        /// _construct_by_ID slot.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_ID(Int32 ID);

        /// <summary>
        /// Returns a native array of object pointers and writes the element count to sz.
        /// ReleaseArray_Winboundrule is the matching release entry point and is registered next to
        /// it.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_all(out Int32 sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Winboundrule(IntPtr add);

        /// <summary>
        /// This is the counterpart of the construct functions. It is only registered as _destruct
        /// and never called from this class.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Winboundrule(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_ID(IntPtr obj);

        /// <summary>
        /// The save and delete batch calls take the object and an update list pointer. Their
        /// Boolean result uses default P/Invoke bool marshaling, a four-byte Win32 BOOL, so the
        /// native side must return that width.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean save_batch_Winboundrule(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean delete_batch_Winboundrule(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean refresh_Winboundrule(IntPtr obj);

        /// <summary>
        /// reload takes an explicit id next to the object, while refresh above takes only the
        /// object pointer.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_Winboundrule(IntPtr obj, Int32 id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_batch_Winboundrule(IntPtr updateResult);

        /// <summary>
        /// These two read from an update result pointer: one returns an integer id from it, and the
        /// other reloads a given object from it. Both are registered in the static constructor.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_id_from_batch_Winboundrule(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_Winboundrule_from_batch(IntPtr obj, IntPtr updateResult);


        // getters
        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkforwardtodn(IntPtr obj);

        /// <summary>
        /// The setter takes another native object's pointer. The writer lambdas in InitLazyReaders
        /// pass IntPtr.Zero when the managed value is null, which clears the link.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkforwardtodn(IntPtr obj, IntPtr data);

        /// <summary>
        /// This search takes the linked object's integer ID rather than its pointer, and returns a
        /// pointer array with its count in sz. get_by_fkforwardtodn feeds it to
        /// CreateFromIntPtrArray.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkforwardtodn(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkidcalendar(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkidcalendar(IntPtr obj, IntPtr data);

        /// <summary>
        /// Same shape as the other foreign-key searches: the calendar's ID goes in, and an array
        /// pointer and count come out.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkidcalendar(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkidexternalline(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkidexternalline(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkidexternalline(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkidrulecalltype(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkidrulecalltype(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkidrulecalltype(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkidrulecondition(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkidrulecondition(IntPtr obj, IntPtr data);

        /// <summary>
        /// Searching by condition uses the condition record's ID. Text held in conditiondata is
        /// searched separately by get_Winboundrule_by_conditiondata.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkidrulecondition(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fkidrulehours(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fkidrulehours(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fkidrulehours(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_holiday_fkforwardtodn(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_holiday_fkforwardtodn(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_holiday_fkforwardtodn(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_outofhours_fkforwardtodn(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_outofhours_fkforwardtodn(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_outofhours_fkforwardtodn(Int32 ID, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_conditiondata(IntPtr obj, out Int32 sz);

        /// <summary>
        /// String fields use two conventions. The getter returns a native pointer plus a size in
        /// sz. The setter takes a pointer to a buffer that NativeUTF8String has encoded.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_conditiondata(IntPtr obj, IntPtr data);

        /// <summary>
        /// The search and construct-by functions take a managed String parameter. It goes through
        /// default P/Invoke string marshaling, not through NativeUTF8String as the setters do.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_conditiondata(String search_for);

        /// <summary>
        /// The construct_by form yields one object pointer or zero. The get_by form yields a
        /// pointer array and its count.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_conditiondata(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_customdata(IntPtr obj, out Int32 sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_customdata(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_customdata(String search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_customdata(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_forwardtypeto(IntPtr obj);

        /// <summary>
        /// Integer fields such as forwardtypeto pass through as Int32 in both directions, with no
        /// range check or conversion in this class.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_forwardtypeto(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_forwardtypeto(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_forwardtypeto(Int32 search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_fwdtooutsidenumber(IntPtr obj, out Int32 sz);

        /// <summary>
        /// The holiday and out-of-hours variants below repeat this string getter, setter and search
        /// pattern on separate native fields.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_fwdtooutsidenumber(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_fwdtooutsidenumber(String search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_fwdtooutsidenumber(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_holiday_forwardtypeto(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_holiday_forwardtypeto(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_holiday_forwardtypeto(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_holiday_forwardtypeto(Int32 search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_holiday_fwdtooutsidenumber(IntPtr obj, out Int32 sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_holiday_fwdtooutsidenumber(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_holiday_fwdtooutsidenumber(String search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_holiday_fwdtooutsidenumber(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_outofhours_forwardtypeto(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_outofhours_forwardtypeto(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_outofhours_forwardtypeto(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_outofhours_forwardtypeto(Int32 search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_outofhours_fwdtooutsidenumber(IntPtr obj, out Int32 sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_outofhours_fwdtooutsidenumber(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_outofhours_fwdtooutsidenumber(String search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_outofhours_fwdtooutsidenumber(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_priority(IntPtr obj);

        /// <summary>
        /// priority is a plain Int32 on the native side. Nothing here orders or validates it.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_priority(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_priority(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_priority(Int32 search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_rulename(IntPtr obj, out Int32 sz);

        /// <summary>
        /// rulename follows the same string convention: a pointer with a size on read, and an
        /// encoded buffer on write.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_rulename(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_rulename(String search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_rulename(String search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_use_holiday_destination(IntPtr obj);

        /// <summary>
        /// use_holiday_destination and use_outofhours_destination are exchanged as raw Int32
        /// values. This class does not limit them to 0 or 1.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_use_holiday_destination(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_use_holiday_destination(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_use_holiday_destination(Int32 search_for, out Int32 sz);

        // getters & setters & data search

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Winboundrule_use_outofhours_destination(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Winboundrule_use_outofhours_destination(IntPtr obj, Int32 data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Winboundrule_by_use_outofhours_destination(Int32 search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Winboundrule_by_use_outofhours_destination(Int32 search_for, out Int32 sz);

        /// <summary>
        /// Only the calendar link is applied to the batch, and only when its holder reports a
        /// changed or created value. The null-conditional call skips a link that is null. The other
        /// seven foreign keys are not applied by this hook.
        /// </summary>
        internal override void before_batch_upsert(WBatchUpdater update)
        {
            if (_fkidcalendar.IsValueChanged || _fkidcalendar.IsValueCreated) _fkidcalendar.Value?.apply_changes(update);
        }

        /// <summary>
        /// Deleting this object hands its linked calendar to update.Delete in the same batch. This
        /// is the only linked record the delete hook touches.
        /// </summary>
        internal override void after_batch_delete(WBatchUpdater update)
        {
            update.Delete(_fkidcalendar.Value);
        }

        /// <summary>
        /// The runtime runs a static constructor once, before the first instance is created or any
        /// static member is accessed. These slots therefore already hold this type's native
        /// functions when any constructor or static search method below runs.
        /// </summary>
        static Winboundrule()
        {
            // Each assignment converts an extern method group to the slot's delegate type.
            // Changing an extern's signature without changing the slot's type breaks compilation
            // here.
            _construct = construct_Winboundrule;
            _construct_by_ID = construct_Winboundrule_by_ID;
            _get_all = get_Winboundrule_all;
            _release_ptr_array = ReleaseArray_Winboundrule;
            _destruct = destruct_Winboundrule;
            _get_ID = get_Winboundrule_ID;
            _save_batch = save_batch_Winboundrule;
            _delete_batch = delete_batch_Winboundrule;
            _refresh = refresh_Winboundrule;
            _reload = reload_Winboundrule;
            _get_id_from_batch = get_id_from_batch_Winboundrule;
            _reload_from_batch = reload_Winboundrule_from_batch;
            _reload_batch = reload_batch_Winboundrule;
        }

        /// <summary>
        /// Relies on the base default constructor for the native pointer, then builds the lazy
        /// holders so the foreign-key properties and save/reset can run.
        /// </summary>
        public Winboundrule()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an already existing native pointer. The create_by_* methods and the lazy readers
        /// use this path. The pointer reaches the base first, and InitLazyReaders then builds
        /// holders whose lambdas read Ptr on each call.
        /// </summary>
        internal Winboundrule(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chaining to the IntPtr constructor means construct_Winboundrule runs first, its result
        /// goes to the base, and InitLazyReaders runs once through that constructor rather than
        /// twice.
        /// </summary>
        public Winboundrule(ParamListHolder original_data) : this(construct_Winboundrule(original_data))
        {
        }

        // foreign keys

        public Wdn fkforwardtodn
        {
            // Returns whatever the holder yields. The native lookup behind it is the reader lambda
            // set up in InitLazyReaders, which gives null for a zero pointer.
            get
            {
                return _fkforwardtodn.Value;
            }
            // Stores into the holder rather than calling the native setter directly. When the
            // writer lambda runs is up to LazyEx; save() calls SaveNoReset on this holder.
            set
            {
                _fkforwardtodn.Value = value;
            }
        }

        /// <summary>
        /// data must be non-null, because data.ID is read inside the delegate. The out-parameter
        /// lambda lets CreateFromIntPtrArray call the native search and receive the count in the
        /// same call.
        /// </summary>
        public static Winboundrule[] get_by_fkforwardtodn(Wdn data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkforwardtodn(data.ID, out sz));
        }


        /// <summary>
        /// This is the link the batch hooks cascade: before_batch_upsert applies it, and
        /// after_batch_delete passes it to update.Delete.
        /// </summary>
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

        /// <summary>
        /// Keyed by the calendar's ID. A null calendar throws when the delegate reads data.ID.
        /// </summary>
        public static Winboundrule[] get_by_fkidcalendar(Wcalendar data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkidcalendar(data.ID, out sz));
        }


        /// <summary>
        /// Same holder pattern as fkforwardtodn: the read goes through the lazy reader, and the
        /// write is stored in the holder.
        /// </summary>
        public Wexternalline fkidexternalline
        {
            get
            {
                return _fkidexternalline.Value;
            }
            set
            {
                _fkidexternalline.Value = value;
            }
        }

        /// <summary>
        /// Lists the objects linked to the given external line by its ID. data must not be null.
        /// </summary>
        public static Winboundrule[] get_by_fkidexternalline(Wexternalline data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkidexternalline(data.ID, out sz));
        }


        /// <summary>
        /// A read yields a new Wrulecalltype wrapper around the native pointer, or null when the
        /// native link is empty.
        /// </summary>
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

        public static Winboundrule[] get_by_fkidrulecalltype(Wrulecalltype data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkidrulecalltype(data.ID, out sz));
        }


        /// <summary>
        /// The condition link. The separate conditiondata string further down is a different native
        /// field and is not changed by assigning this.
        /// </summary>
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

        public static Winboundrule[] get_by_fkidrulecondition(Wrulecondition data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkidrulecondition(data.ID, out sz));
        }


        /// <summary>
        /// The hours link has the same lazy reader and writer pattern. save() handles it third,
        /// after the two Wdn variants.
        /// </summary>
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

        public static Winboundrule[] get_by_fkidrulehours(Wrulehours data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fkidrulehours(data.ID, out sz));
        }


        /// <summary>
        /// A second Wdn link with its own holder, native getter and native setter, independent of
        /// fkforwardtodn.
        /// </summary>
        public Wdn holiday_fkforwardtodn
        {
            get
            {
                return _holiday_fkforwardtodn.Value;
            }
            set
            {
                _holiday_fkforwardtodn.Value = value;
            }
        }

        /// <summary>
        /// Searches on the holiday forward target's ID. Matches on fkforwardtodn with the same Wdn
        /// do not appear here, because a different native search runs.
        /// </summary>
        public static Winboundrule[] get_by_holiday_fkforwardtodn(Wdn data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_holiday_fkforwardtodn(data.ID, out sz));
        }


        /// <summary>
        /// The third Wdn link. save() and reset() handle it first, before every other holder.
        /// </summary>
        public Wdn outofhours_fkforwardtodn
        {
            get
            {
                return _outofhours_fkforwardtodn.Value;
            }
            set
            {
                _outofhours_fkforwardtodn.Value = value;
            }
        }

        public static Winboundrule[] get_by_outofhours_fkforwardtodn(Wdn data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_outofhours_fkforwardtodn(data.ID, out sz));
        }


        // others

        public String conditiondata
        {
            get
            {
                Int32 sz;
                // The native pointer and its size sz both go to fromUTF8, which builds the managed
                // string from them.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_conditiondata(Ptr, out sz), sz);
            }
            set
            {
                // The encoded buffer exists only for the native set call and is disposed when the
                // using block ends. The native pointer it provides must not be kept past that
                // point.
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Winboundrule_conditiondata(Ptr, native_value.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Returns null when the native constructor yields a zero pointer. Otherwise it wraps the
        /// pointer with the internal constructor, so the returned object's lazy holders are
        /// initialized.
        /// </summary>
        public static Winboundrule create_by_conditiondata(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_conditiondata(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        /// <summary>
        /// Returns every match as an array, through the same CreateFromIntPtrArray path as the
        /// foreign-key searches.
        /// </summary>
        public static Winboundrule[] get_by_conditiondata(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_conditiondata(data, out sz));
        }

        public String customdata
        {
            get
            {
                Int32 sz;
                // Same decode path as conditiondata: the pointer and size from the native getter
                // go to fromUTF8.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_customdata(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Winboundrule_customdata(Ptr, native_value.UTF8Value);
                }
            }
        }

        /// <summary>
        /// One object or null. Traced: construct_Winboundrule_by_customdata returns IntPtr.Zero,
        /// the comparison fails, and the caller gets null instead of a wrapper.
        /// </summary>
        public static Winboundrule create_by_customdata(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_customdata(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_customdata(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_customdata(data, out sz));
        }

        public Int32 forwardtypeto
        {
            get
            {
                // Read straight from native memory on every access; no value is cached in this
                // class.
                return get_Winboundrule_forwardtypeto(Ptr);
            }
            set
            {
                set_Winboundrule_forwardtypeto(Ptr, value);
            }
        }

        /// <summary>
        /// Example: when the native constructor returns IntPtr.Zero the method returns null. Any
        /// non-zero pointer becomes new Winboundrule(ptr).
        /// </summary>
        public static Winboundrule create_by_forwardtypeto(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_forwardtypeto(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_forwardtypeto(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_forwardtypeto(data, out sz));
        }

        public String fwdtooutsidenumber
        {
            get
            {
                Int32 sz;
                // The outside-number string uses the same size-bounded decode as the other string
                // getters.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_fwdtooutsidenumber(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    // Disposal after the call means a repeated set encodes a fresh buffer each
                    // time.
                    set_Winboundrule_fwdtooutsidenumber(Ptr, native_value.UTF8Value);
                }
            }
        }

        /// <summary>
        /// The search string goes through default P/Invoke marshaling, unlike the setter above,
        /// which sends a NativeUTF8String buffer.
        /// </summary>
        public static Winboundrule create_by_fwdtooutsidenumber(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_fwdtooutsidenumber(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_fwdtooutsidenumber(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_fwdtooutsidenumber(data, out sz));
        }

        /// <summary>
        /// The holiday forward type has its own native field, separate from forwardtypeto and
        /// outofhours_forwardtypeto.
        /// </summary>
        public Int32 holiday_forwardtypeto
        {
            get
            {
                return get_Winboundrule_holiday_forwardtypeto(Ptr);
            }
            set
            {
                set_Winboundrule_holiday_forwardtypeto(Ptr, value);
            }
        }

        /// <summary>
        /// Same zero-pointer-to-null rule as the other create_by_* methods.
        /// </summary>
        public static Winboundrule create_by_holiday_forwardtypeto(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_holiday_forwardtypeto(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_holiday_forwardtypeto(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_holiday_forwardtypeto(data, out sz));
        }

        public String holiday_fwdtooutsidenumber
        {
            get
            {
                Int32 sz;
                // The holiday outside number is decoded from its own native getter with the
                // returned size.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_holiday_fwdtooutsidenumber(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Winboundrule_holiday_fwdtooutsidenumber(Ptr, native_value.UTF8Value);
                }
            }
        }

        public static Winboundrule create_by_holiday_fwdtooutsidenumber(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_holiday_fwdtooutsidenumber(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_holiday_fwdtooutsidenumber(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_holiday_fwdtooutsidenumber(data, out sz));
        }

        /// <summary>
        /// The out-of-hours forward type is another raw Int32 passed straight through.
        /// </summary>
        public Int32 outofhours_forwardtypeto
        {
            get
            {
                return get_Winboundrule_outofhours_forwardtypeto(Ptr);
            }
            set
            {
                set_Winboundrule_outofhours_forwardtypeto(Ptr, value);
            }
        }

        public static Winboundrule create_by_outofhours_forwardtypeto(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_outofhours_forwardtypeto(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_outofhours_forwardtypeto(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_outofhours_forwardtypeto(data, out sz));
        }

        public String outofhours_fwdtooutsidenumber
        {
            get
            {
                Int32 sz;
                // Same decode as the other string fields, on the out-of-hours native field.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_outofhours_fwdtooutsidenumber(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Winboundrule_outofhours_fwdtooutsidenumber(Ptr, native_value.UTF8Value);
                }
            }
        }

        public static Winboundrule create_by_outofhours_fwdtooutsidenumber(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_outofhours_fwdtooutsidenumber(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_outofhours_fwdtooutsidenumber(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_outofhours_fwdtooutsidenumber(data, out sz));
        }

        /// <summary>
        /// Each get and set crosses into native code, so reading priority in a loop calls the
        /// native getter every time.
        /// </summary>
        public Int32 priority
        {
            get
            {
                return get_Winboundrule_priority(Ptr);
            }
            set
            {
                set_Winboundrule_priority(Ptr, value);
            }
        }

        /// <summary>
        /// Traced: create_by_priority(5) passes 5 to the native constructor and returns a wrapper
        /// for a non-zero result, or null for zero.
        /// </summary>
        public static Winboundrule create_by_priority(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_priority(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_priority(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_priority(data, out sz));
        }

        public String rulename
        {
            get
            {
                Int32 sz;
                // rulename is decoded from the native pointer and size on each read, with no
                // caching.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Winboundrule_rulename(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String native_value = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Winboundrule_rulename(Ptr, native_value.UTF8Value);
                }
            }
        }

        /// <summary>
        /// One object or null for a name lookup. Use get_by_rulename when several objects can
        /// match.
        /// </summary>
        public static Winboundrule create_by_rulename(String data)
        {
            IntPtr ptr = construct_Winboundrule_by_rulename(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_rulename(String data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_rulename(data, out sz));
        }

        public Int32 use_holiday_destination
        {
            get
            {
                // Returned as the native Int32; callers interpret its value.
                return get_Winboundrule_use_holiday_destination(Ptr);
            }
            set
            {
                set_Winboundrule_use_holiday_destination(Ptr, value);
            }
        }

        public static Winboundrule create_by_use_holiday_destination(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_use_holiday_destination(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_use_holiday_destination(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_use_holiday_destination(data, out sz));
        }

        public Int32 use_outofhours_destination
        {
            get
            {
                return get_Winboundrule_use_outofhours_destination(Ptr);
            }
            set
            {
                set_Winboundrule_use_outofhours_destination(Ptr, value);
            }
        }

        /// <summary>
        /// Same zero-pointer-to-null rule as the other create_by_* methods.
        /// </summary>
        public static Winboundrule create_by_use_outofhours_destination(Int32 data)
        {
            IntPtr ptr = construct_Winboundrule_by_use_outofhours_destination(data);
            return (ptr != IntPtr.Zero) ? new Winboundrule(ptr) : null;
        }

        public static Winboundrule[] get_by_use_outofhours_destination(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Winboundrule_by_use_outofhours_destination(data, out sz));
        }

        /// <summary>
        /// Builds all eight holders. Each reader calls the native getter with Ptr read at call
        /// time, wraps a non-zero pointer in the matching wrapper type and returns null for zero.
        /// Each writer passes value.Ptr, or IntPtr.Zero when the value is null.
        /// </summary>
        private void InitLazyReaders()
        {
            // Example: if get_Winboundrule_fkforwardtodn returns IntPtr.Zero, fkforwardtodn reads
            // as null. Assigning null makes this writer call set_Winboundrule_fkforwardtodn with
            // IntPtr.Zero.
            _fkforwardtodn = new LazyEx<Wdn>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkforwardtodn(Ptr);
                return (ptr != IntPtr.Zero) ? new Wdn(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkforwardtodn(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            // The calendar holder. Its IsValueChanged and IsValueCreated flags drive
            // before_batch_upsert.
            _fkidcalendar = new LazyEx<Wcalendar>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkidcalendar(Ptr);
                return (ptr != IntPtr.Zero) ? new Wcalendar(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkidcalendar(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            _fkidexternalline = new LazyEx<Wexternalline>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkidexternalline(Ptr);
                return (ptr != IntPtr.Zero) ? new Wexternalline(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkidexternalline(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            _fkidrulecalltype = new LazyEx<Wrulecalltype>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkidrulecalltype(Ptr);
                return (ptr != IntPtr.Zero) ? new Wrulecalltype(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkidrulecalltype(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            // The condition reader builds a new Wrulecondition around the returned pointer each
            // time the reader runs.
            _fkidrulecondition = new LazyEx<Wrulecondition>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkidrulecondition(Ptr);
                return (ptr != IntPtr.Zero) ? new Wrulecondition(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkidrulecondition(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            _fkidrulehours = new LazyEx<Wrulehours>(() =>
            {
                IntPtr ptr = get_Winboundrule_fkidrulehours(Ptr);
                return (ptr != IntPtr.Zero) ? new Wrulehours(ptr) : null;
            },
                value =>
                    set_Winboundrule_fkidrulehours(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            // The holiday and out-of-hours holders use their own native functions even though
            // their type is Wdn, like _fkforwardtodn.
            _holiday_fkforwardtodn = new LazyEx<Wdn>(() =>
            {
                IntPtr ptr = get_Winboundrule_holiday_fkforwardtodn(Ptr);
                return (ptr != IntPtr.Zero) ? new Wdn(ptr) : null;
            },
                value =>
                    set_Winboundrule_holiday_fkforwardtodn(Ptr, value == null ? IntPtr.Zero : value.Ptr));

            _outofhours_fkforwardtodn = new LazyEx<Wdn>(() =>
            {
                IntPtr ptr = get_Winboundrule_outofhours_fkforwardtodn(Ptr);
                return (ptr != IntPtr.Zero) ? new Wdn(ptr) : null;
            },
                value =>
                    set_Winboundrule_outofhours_fkforwardtodn(Ptr, value == null ? IntPtr.Zero : value.Ptr));

        }

        /// <summary>
        /// This override only calls SaveNoReset on the eight holders and does not call the base
        /// implementation. It shares recursion_protect with reset(), so a reset reached during a
        /// save, or a save reached during a reset, returns at once.
        /// </summary>
        public override void save()
        {
            // A nested call that finds the flag already set returns here, before the try. It
            // therefore never reaches the finally, and cannot clear the flag the outer call still
            // holds.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    // The flag is set before any holder is touched. If a SaveNoReset call leads
                    // back to save() on this object, the check above stops it.
                    recursion_protect = true;
                    // Holders are handled in reverse order of their field declarations, so the
                    // calendar and fkforwardtodn come last.
                    _outofhours_fkforwardtodn.SaveNoReset();
                    _holiday_fkforwardtodn.SaveNoReset();
                    _fkidrulehours.SaveNoReset();
                    _fkidrulecondition.SaveNoReset();
                    _fkidrulecalltype.SaveNoReset();
                    _fkidexternalline.SaveNoReset();
                    _fkidcalendar.SaveNoReset();
                    _fkforwardtodn.SaveNoReset();
                }
            }
            finally
            {
                // Runs even if a SaveNoReset call throws, so a failed save does not leave later
                // save or reset calls permanently skipped.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Uses the same guard and the same holder order as save(), but calls Reset on each holder
        /// instead of SaveNoReset.
        /// </summary>
        public override void reset()
        {
            // An early return here leaves the flag set, so the outer save or reset that set it
            // finishes undisturbed.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    // Each holder is reset in turn. A change stored through a foreign-key setter
                    // and not yet saved is dealt with according to LazyEx's Reset.
                    _outofhours_fkforwardtodn.Reset();
                    _holiday_fkforwardtodn.Reset();
                    _fkidrulehours.Reset();
                    _fkidrulecondition.Reset();
                    _fkidrulecalltype.Reset();
                    _fkidexternalline.Reset();
                    _fkidcalendar.Reset();
                    _fkforwardtodn.Reset();
                }
            }
            finally
            {
                // Clears the flag on normal completion and on an exception alike, so this object
                // can be saved or reset again afterwards.
                recursion_protect = false;
            }
        }
    }
}
