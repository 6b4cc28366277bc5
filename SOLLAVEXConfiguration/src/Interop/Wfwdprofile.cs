/*
 * Wraps one native record per instance behind managed properties, forwarding each int and string
 * field straight to exported native functions through the Ptr handle inherited from the base
 * class. Two related values, the list of Wextensionrule2profile rows and the linked Wextension,
 * are held instead in LazyEx fields whose reader and writer lambdas are the only paths to native
 * code for them; they are written back through save() or after_batch_upsert. The static
 * constructor hands the native construct, fetch, release, save, delete and reload entry points to
 * inherited static slots. Each instance constructor reaches InitLazyReaders, so both lazies exist
 * before any property, save, reset or batch hook uses them. Static create_by_ and get_by_ methods
 * look records up by one field value and return null, one wrapper or an array of wrappers.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;
using JetBrains.Annotations;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Passes its own type to WbaseT, so base helpers reached through this class, such as
    /// CreateFromIntPtrArray in the get_by_ methods, build Wfwdprofile wrappers from native
    /// pointers.
    /// </summary>
    internal class Wfwdprofile : WbaseT<Wfwdprofile>
    {
        /// <summary>
        /// Related list of Wextensionrule2profile rows, read through ss and written by the writer
        /// set up in InitLazyReaders. It is null until InitLazyReaders runs, which every
        /// constructor arranges.
        /// </summary>
        private LazyEx<Wextensionrule2profile[]> _list_extensionrule2profile_fkidfwdprofile;
        /// <summary>
        /// Linked Wextension; the reader maps a zero native pointer to null and the writer maps
        /// null back to a zero pointer.
        /// </summary>
        private LazyEx<Wextension> _fkidextension;

        #region C interface
        /// <summary>
        /// Every import uses the Cdecl convention and passes objects as opaque pointers; functions
        /// with an out sz parameter return a pointer together with a count or length in sz.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_ID(int ID);

        /// <summary>
        /// The matching release function for this block is ReleaseArray_Wfwdprofile, which the
        /// static constructor registers as _release_ptr_array.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wfwdprofile(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wfwdprofile(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_ID(IntPtr obj);

        /// <summary>
        /// bool results use the default P/Invoke marshalling, a 4-byte value where any nonzero
        /// value reads as true.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wfwdprofile(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wfwdprofile(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wfwdprofile(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wfwdprofile(IntPtr obj, int id);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wfwdprofile(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wfwdprofile(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wfwdprofile_from_batch(IntPtr obj, IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_list_extensionrule2profile_fkidfwdprofile(IntPtr obj, out int sz);

        /// <summary>
        /// [In] marks the pointer array as copied to native code only. The lazy writer passes a
        /// null array with sz 0 when the list value is null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_list_extensionrule2profile_fkidfwdprofile(IntPtr obj, [In] IntPtr[] data, int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wextensionrule2profile(IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_fkidextension(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_fkidextension(IntPtr obj, IntPtr data);

        /// <summary>
        /// Searches by the linked extension's integer ID rather than by its pointer;
        /// get_by_fkidextension supplies data.ID.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_fkidextension(int ID, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_block_push_calls(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_block_push_calls(IntPtr obj, int data);

        /// <summary>
        /// Each field has a construct_..._by_ form that yields one native object or a zero pointer,
        /// and a get_..._by_ form that yields a block of matches with its count in sz.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_block_push_calls(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_block_push_calls(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_busydetection(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_busydetection(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_busydetection(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_busydetection(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_customname(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_customname(IntPtr obj, IntPtr data);

        /// <summary>
        /// String search values use the default P/Invoke string marshalling, while the string
        /// setters pass a buffer from NativeUTF8String.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_customname(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_customname(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_disable_ringgroup_calls(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_disable_ringgroup_calls(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_disable_ringgroup_calls(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_disable_ringgroup_calls(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_displayname(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_displayname(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_displayname(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_displayname(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_force_chat_status(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_force_chat_status(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_force_chat_status(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_force_chat_status(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_force_internal(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_force_internal(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_force_internal(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_force_internal(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_force_queue_status(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_force_queue_status(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_force_queue_status(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_force_queue_status(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_noanswtimeout(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_noanswtimeout(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_noanswtimeout(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_noanswtimeout(int search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_profilename(IntPtr obj, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_profilename(IntPtr obj, IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_profilename(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_profilename(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wfwdprofile_ringsim(IntPtr obj);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wfwdprofile_ringsim(IntPtr obj, int data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wfwdprofile_by_ringsim(int search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wfwdprofile_by_ringsim(int search_for, out int sz);

        #endregion
        /// <summary>
        /// Queues the fkidextensionforward of every row in the related list when the list has been
        /// read or changed, since IsValueCreated alone satisfies the test; for a list loaded with 3
        /// rows, Upsert receives a 3-element array. SaveNoReset follows only when IsValueChanged is
        /// true, so a list that was merely read is upserted but not written back here.
        /// </summary>
        internal override void after_batch_upsert(WBatchUpdater wBatchUpdater)
        {
            if (_list_extensionrule2profile_fkidfwdprofile.IsValueCreated || _list_extensionrule2profile_fkidfwdprofile.IsValueChanged)
            {
                // Select projects each row to its fkidextensionforward, so the batch receives
                // those objects, not the rows themselves.
                wBatchUpdater.Upsert(_list_extensionrule2profile_fkidfwdprofile.Value.Select(x => x.fkidextensionforward).ToArray());
                if (_list_extensionrule2profile_fkidfwdprofile.IsValueChanged)
                {
                    _list_extensionrule2profile_fkidfwdprofile.SaveNoReset();
                }
            }
        }

        /// <summary>
        /// Runs without checking IsValueCreated or IsValueChanged, unlike after_batch_upsert, and
        /// passes the lazy's Original rather than its current Value.
        /// </summary>
        internal override void before_batch_delete(WBatchUpdater wBatchUpdater)
        {
            wBatchUpdater.Delete(_list_extensionrule2profile_fkidfwdprofile.Original);
        }

        /// <summary>
        /// C# runs this once, before the first Wfwdprofile is created or any static member declared
        /// in Wfwdprofile is used.
        /// </summary>
        static Wfwdprofile()
        {
            // Each assignment converts an extern method group to the delegate type of the
            // inherited slot, so the native signatures must match those delegate types exactly or
            // compilation fails.
            _construct = construct_Wfwdprofile;
            _construct_by_ID = construct_Wfwdprofile_by_ID;
            _get_all = get_Wfwdprofile_all;
            _release_ptr_array = ReleaseArray_Wfwdprofile;
            _destruct = destruct_Wfwdprofile;
            _get_ID = get_Wfwdprofile_ID;
            _save_batch = save_batch_Wfwdprofile;
            _delete_batch = delete_batch_Wfwdprofile;
            _refresh = refresh_Wfwdprofile;
            _reload = reload_Wfwdprofile;
            _get_id_from_batch = get_id_from_batch_Wfwdprofile;
            _reload_from_batch = reload_Wfwdprofile_from_batch;
            _reload_batch = reload_batch_Wfwdprofile;
        }

        public Wfwdprofile() : base()
        {
            // Every constructor must reach InitLazyReaders; without it the LazyEx fields stay null
            // and the list and fkidextension properties, save(), reset() and both batch hooks
            // throw NullReferenceException.
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native object pointer; the create_by_ methods and the ParamListHolder
        /// constructor use it to turn native results into wrappers.
        /// </summary>
        internal Wfwdprofile(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native object from original_data first, then chains to the pointer
        /// constructor, so InitLazyReaders runs once through that chain.
        /// </summary>
        public Wfwdprofile(ParamListHolder original_data) : this(construct_Wfwdprofile(original_data))
        {
        }

        /// <summary>
        /// Reads and writes go through the LazyEx field rather than straight to a native getter or
        /// setter as the int and string properties do.
        /// </summary>
        public Wextensionrule2profile[] list_extensionrule2profile_fkidfwdprofile { get { return _list_extensionrule2profile_fkidfwdprofile.Value; } set { _list_extensionrule2profile_fkidfwdprofile.Value = value; } }
        public Wextension fkidextension { get { return _fkidextension.Value; } set { _fkidextension.Value = value; } }
        /// <summary>
        /// Returns the records whose linked extension has data's ID. data is annotated NotNull; a
        /// null argument throws NullReferenceException when the lambda reads data.ID.
        /// </summary>
        public static Wfwdprofile[] get_by_fkidextension([NotNull] Wextension data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_fkidextension(data.ID, out size));
        }

        /// <summary>
        /// Int and string properties call the native getter or setter on every access and keep no
        /// managed copy; for example, block_push_calls = 1 calls
        /// set_Wfwdprofile_block_push_calls(Ptr, 1) at once.
        /// </summary>
        public int block_push_calls { get { return get_Wfwdprofile_block_push_calls(Ptr); } set { set_Wfwdprofile_block_push_calls(Ptr, value); } }

        /// <summary>
        /// A zero pointer from the native lookup becomes null, and any other pointer is wrapped;
        /// every create_by_ method below follows this pattern.
        /// </summary>
        public static Wfwdprofile create_by_block_push_calls(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_block_push_calls(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        /// <summary>
        /// CreateFromIntPtrArray receives a delegate that runs the native search and reports the
        /// match count through size; data is captured by the lambda, and every get_by_ method below
        /// has this shape.
        /// </summary>
        public static Wfwdprofile[] get_by_block_push_calls(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_block_push_calls(data, out size));
        }

        public int busydetection { get { return get_Wfwdprofile_busydetection(Ptr); } set { set_Wfwdprofile_busydetection(Ptr, value); } }

        public static Wfwdprofile create_by_busydetection(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_busydetection(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_busydetection(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_busydetection(data, out size));
        }

        public string customname
        {
            get
            {
                int sz;
                // The pointer and sz come from one native call and both go to fromUTF8, which
                // builds the managed string from them.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfwdprofile_customname(Ptr, out sz), sz);
            }
            set
            {
                // The using block disposes nstr right after the native setter returns, even if the
                // setter throws.
                using (ParamListHolder.NativeUTF8String nstr = new ParamListHolder.NativeUTF8String(value))
                    set_Wfwdprofile_customname(Ptr, nstr.UTF8Value);
            }
        }

        public static Wfwdprofile create_by_customname(string data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_customname(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_customname(string data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_customname(data, out size));
        }

        public int disable_ringgroup_calls { get { return get_Wfwdprofile_disable_ringgroup_calls(Ptr); } set { set_Wfwdprofile_disable_ringgroup_calls(Ptr, value); } }

        public static Wfwdprofile create_by_disable_ringgroup_calls(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_disable_ringgroup_calls(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_disable_ringgroup_calls(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_disable_ringgroup_calls(data, out size));
        }

        /// <summary>
        /// Same UTF-8 round trip as customname: pointer plus sz on read, a disposed
        /// NativeUTF8String buffer on write.
        /// </summary>
        public string displayname
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfwdprofile_displayname(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String nstr = new ParamListHolder.NativeUTF8String(value))
                    set_Wfwdprofile_displayname(Ptr, nstr.UTF8Value);
            }
        }

        public static Wfwdprofile create_by_displayname(string data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_displayname(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_displayname(string data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_displayname(data, out size));
        }

        public int force_chat_status { get { return get_Wfwdprofile_force_chat_status(Ptr); } set { set_Wfwdprofile_force_chat_status(Ptr, value); } }

        public static Wfwdprofile create_by_force_chat_status(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_force_chat_status(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_force_chat_status(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_force_chat_status(data, out size));
        }

        public int force_internal { get { return get_Wfwdprofile_force_internal(Ptr); } set { set_Wfwdprofile_force_internal(Ptr, value); } }

        public static Wfwdprofile create_by_force_internal(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_force_internal(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_force_internal(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_force_internal(data, out size));
        }

        public int force_queue_status { get { return get_Wfwdprofile_force_queue_status(Ptr); } set { set_Wfwdprofile_force_queue_status(Ptr, value); } }

        public static Wfwdprofile create_by_force_queue_status(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_force_queue_status(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_force_queue_status(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_force_queue_status(data, out size));
        }

        /// <summary>
        /// noanswtimeout has no range check here; any int, including 0 or a negative value, goes to
        /// the native setter unchanged.
        /// </summary>
        public int noanswtimeout { get { return get_Wfwdprofile_noanswtimeout(Ptr); } set { set_Wfwdprofile_noanswtimeout(Ptr, value); } }

        public static Wfwdprofile create_by_noanswtimeout(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_noanswtimeout(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_noanswtimeout(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_noanswtimeout(data, out size));
        }

        /// <summary>
        /// Same UTF-8 round trip as customname and displayname.
        /// </summary>
        public string profilename
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wfwdprofile_profilename(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String nstr = new ParamListHolder.NativeUTF8String(value))
                    set_Wfwdprofile_profilename(Ptr, nstr.UTF8Value);
            }
        }

        public static Wfwdprofile create_by_profilename(string data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_profilename(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_profilename(string data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_profilename(data, out size));
        }

        /// <summary>
        /// ringsim travels as an int on both get and set, like the other flag-named fields such as
        /// force_internal.
        /// </summary>
        public int ringsim { get { return get_Wfwdprofile_ringsim(Ptr); } set { set_Wfwdprofile_ringsim(Ptr, value); } }

        public static Wfwdprofile create_by_ringsim(int data)
        {
            IntPtr ptr = construct_Wfwdprofile_by_ringsim(data);
            return ptr == IntPtr.Zero ? null : new Wfwdprofile(ptr);
        }

        public static Wfwdprofile[] get_by_ringsim(int data)
        {
            return CreateFromIntPtrArray((out int size) => get_Wfwdprofile_by_ringsim(data, out size));
        }

        #region persistent properties
        /// <summary>
        /// Builds both lazies, each from a reader that pulls its value from native code and a
        /// writer that pushes a value back. The lambdas capture this and read Ptr only when they
        /// run.
        /// </summary>
        private void InitLazyReaders()
        {
            // The reader passes ss to the row type's CreateFromIntPtrArray, so the list is built
            // as Wextensionrule2profile wrappers.
            _list_extensionrule2profile_fkidfwdprofile = new LazyEx<Wextensionrule2profile[]>(() => WbaseT<Wextensionrule2profile>.CreateFromIntPtrArray(ss)
            , value =>
            {
                // Each row is saved before its pointer goes to the native list setter; for 2 rows,
                // both get save() calls and then an IntPtr[2] with sz 2 is sent. A null value
                // skips the saves and sends a null array with sz 0.
                if (value != null)
                    foreach (var x in value)
                        x.save();
                set_Wfwdprofile_list_extensionrule2profile_fkidfwdprofile(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
            });
            _fkidextension = new LazyEx<Wextension>(() =>
            {
                IntPtr ptr = get_Wfwdprofile_fkidextension(Ptr);
                return ptr == IntPtr.Zero ? null : new Wextension(ptr);
            }
            , value =>
            {
                // Mirrors the reader: null becomes IntPtr.Zero, and any other value is sent as its
                // own Ptr.
                set_Wfwdprofile_fkidextension(Ptr, value == null ? IntPtr.Zero : value.Ptr);
            });
        }

        /// <summary>
        /// Writes the two lazies back with SaveNoReset, the linked extension first and then the
        /// related list, whose writer also saves each row. The int and string properties have no
        /// step here because their setters already called native code. If saving a row leads back
        /// to this method while recursion_protect is set, that call returns at once.
        /// </summary>
        public override void save()
        {
            // A nested call returns here without touching the flag, so only the outer call clears
            // it in the finally block.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    _fkidextension.SaveNoReset();
                    _list_extensionrule2profile_fkidfwdprofile.SaveNoReset();
                }
            }
            finally
            {
                // Only the call that set the flag gets here; a nested call returned before the try.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Passes the list lazy to deletelist under the same recursion guard as save(); the linked
        /// extension is not touched here.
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
                    deletelist(_list_extensionrule2profile_fkidfwdprofile);
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Calls Reset on both lazies under the same guard, extension first and then list; the int
        /// and string properties hold no managed copy, so there is nothing of theirs to reset.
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
                    _fkidextension.Reset();
                    _list_extensionrule2profile_fkidfwdprofile.Reset();
                }
            }
            finally
            {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Fits the out-size delegate shape that CreateFromIntPtrArray takes and returns the native
        /// list pointer and its count for the current Ptr; the list reader in InitLazyReaders uses
        /// it.
        /// </summary>
        private IntPtr ss(out int sz)
        {
            return get_Wfwdprofile_list_extensionrule2profile_fkidfwdprofile(Ptr, out sz);
        }
        #endregion
    }
}
