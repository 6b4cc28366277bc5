/*
 * Wraps a native device record owned by the tcxpscom_native library and exposes its string
 * attributes, one linked Wextension and one list of Wextblf children as properties. The static
 * constructor gives the generic base WbaseT<Wextdevice> the native entry points for constructing,
 * listing, batch saving, deleting, refreshing and reloading, so shared base code can run those
 * operations for this type. String properties go straight to native getters and setters,
 * converting to and from UTF-8 on every access. The two links go through LazyEx fields built in
 * InitLazyReaders, which save(), delete() and reset() then use behind a shared recursion_protect
 * flag.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using sz_t = System.Int32;
using uint8_t = System.Byte;
using uint16_t = System.UInt16;
using uint32_t = System.UInt32;
using int64_t = System.Int64;
using size_t = System.Int32;
using ushort_type = System.Int32;
using uint_type = System.Int32;
using ulong_type = System.Int64;
using double_type = System.Double;
using BYTE = System.Byte;
using int32 = System.Int32;
using uint32 = System.UInt32;
using ipaddress = System.UInt32;
using long_type = System.Int64;
using time_type = System.Int64;
using char_type = System.SByte;
using byte_type = System.Byte;
using StatusCode = System.Int32;
using OSErrCode = System.Int32;
using BinaryStorageSize = System.Int32;

namespace SOLLAVEX.Configuration.Interop
{
    internal class Wextdevice : WbaseT<Wextdevice>
    {
        /// <summary>
        /// Runs once, before the type is first used, and stores each native function in the base
        /// class's static hooks; base methods that call through those hooks rely on this having
        /// run.
        /// </summary>
        static Wextdevice()
        {
            _construct = construct_Wextdevice;
            _construct_by_ID = construct_Wextdevice_by_ID;
            _get_all = get_Wextdevice_all;
            _release_ptr_array = ReleaseArray_Wextdevice;
            _destruct = destruct_Wextdevice;
            _get_ID = get_Wextdevice_ID;
            _save_batch = save_batch_Wextdevice;
            _delete_batch = delete_batch_Wextdevice;
            _refresh = refresh_Wextdevice;
            _reload = reload_Wextdevice;
            _get_id_from_batch = get_id_from_batch_Wextdevice;
            _reload_from_batch = reload_Wextdevice_from_batch;
            _reload_batch = reload_batch_Wextdevice;
        }

        /// <summary>
        /// Returns a pointer to a newly built native object, which the ParamListHolder constructor
        /// below wraps through the IntPtr constructor.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice(ParamListHolder original_data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_ID(int ID);

        /// <summary>
        /// Returns a native array of object pointers and writes its element count to sz;
        /// ReleaseArray_Wextdevice is the matching release call handed to the base.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_all(out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wextdevice(IntPtr add);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void destruct_Wextdevice(IntPtr obj); // destructor wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern int get_Wextdevice_ID(IntPtr obj); // object ID getter wrapper

        /// <summary>
        /// Without a MarshalAs attribute, these bool results are marshaled as a 4-byte Win32 BOOL,
        /// the P/Invoke default.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool save_batch_Wextdevice(IntPtr obj, IntPtr updateList);  // update wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool delete_batch_Wextdevice(IntPtr obj, IntPtr updateList);  // delete wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool refresh_Wextdevice(IntPtr obj); // refresh current object from server

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wextdevice(IntPtr obj, int id); // reload object by ID from server

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_batch_Wextdevice(IntPtr updateResult); // reload batch operation result to object list

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern int get_id_from_batch_Wextdevice(IntPtr updateResult); // get id from updataResult Item

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wextdevice_from_batch(IntPtr obj, IntPtr updateResult); // refresh current object using update result

        /// <summary>
        /// Returns the children as a native pointer array and writes its length to sz; the reader
        /// in InitLazyReaders turns it into a Wextblf array.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_list_extblf_fkidextdevice(IntPtr obj, out int sz); // attribute getter wrapper

        /// <summary>
        /// The writer in InitLazyReaders passes a null array with sz 0 when the property is set to
        /// null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_list_extblf_fkidextdevice(IntPtr obj, IntPtr[] data, int sz); // attribute setter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wextblf(IntPtr data);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_fkidextension(IntPtr obj); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_fkidextension(IntPtr obj, IntPtr data); // attribute setter wrapper

        /// <summary>
        /// Looks up devices by the numeric ID of their Wextension and returns a pointer array with
        /// its count in sz.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_fkidextension(Int32 ID, out int sz);

        /// <summary>
        /// The string getters return a pointer to UTF-8 bytes and write the byte count to sz, so
        /// fromUTF8 decodes exactly sz bytes.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_filename1(IntPtr obj, out int sz); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_filename1(IntPtr obj, IntPtr data); // attribute setter wrapper

        /// <summary>
        /// Returns a single object pointer, or IntPtr.Zero when nothing is built; the create_by_
        /// methods turn IntPtr.Zero into null.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_filename1(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_filename1(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_filename2(IntPtr obj, out int sz); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_filename2(IntPtr obj, IntPtr data); // attribute setter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_filename2(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_filename2(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_interface1(IntPtr obj, out int sz); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_interface1(IntPtr obj, IntPtr data); // attribute setter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_interface1(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_interface1(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_macaddress(IntPtr obj, out int sz); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_macaddress(IntPtr obj, IntPtr data); // attribute setter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_macaddress(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_macaddress(string search_for, out int sz);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_templateused(IntPtr obj, out int sz); // attribute getter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wextdevice_templateused(IntPtr obj, IntPtr data); // attribute setter wrapper

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wextdevice_by_templateused(string search_for);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wextdevice_by_templateused(string search_for, out int sz);

        /// <summary>
        /// Each constructor calls InitLazyReaders because save, delete and reset dereference both
        /// LazyEx fields, which stay null until it runs.
        /// </summary>
        public Wextdevice()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native pointer, such as one returned by a create_by_ lookup or by a
        /// linked-object reader.
        /// </summary>
        internal Wextdevice(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains to the IntPtr constructor, so InitLazyReaders runs exactly once for this path as
        /// well.
        /// </summary>
        public Wextdevice(ParamListHolder original_data)
            : this(construct_Wextdevice(original_data))
        {
        }

        /// <summary>
        /// Reads and writes go through the LazyEx field, whose reader and writer lambdas are
        /// defined in InitLazyReaders; save() calls SaveNoReset on it.
        /// </summary>
        public Wextblf[] list_extblf_fkidextdevice
        {
            get { return _list_extblf_fkidextdevice.Value; }
            set { _list_extblf_fkidextdevice.Value = value; }
        }
        LazyEx<Wextblf[]> _list_extblf_fkidextdevice;

        public Wextension fkidextension
        {
            get { return _fkidextension.Value; }
            set { _fkidextension.Value = value; }
        }
        LazyEx<Wextension> _fkidextension;
        /// <summary>
        /// The lambda reads data.ID when CreateFromIntPtrArray runs it, so passing a null
        /// Wextension raises NullReferenceException.
        /// </summary>
        public static Wextdevice[] get_by_fkidextension(Wextension data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_fkidextension(data.ID, out sz));
        }

        /// <summary>
        /// Nothing is cached: every get makes a fresh native call and decodes a new string.
        /// </summary>
        public string filename1
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextdevice_filename1(Ptr, out sz), sz);
            }
            set
            {
                // The UTF-8 buffer is disposed as soon as the setter call returns, so it lives
                // only for the duration of that call.
                using (ParamListHolder.NativeUTF8String value_u8 = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wextdevice_filename1(Ptr, value_u8.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Returns one wrapped object or null; get_by_filename1 returns every match as an array
        /// instead.
        /// </summary>
        public static Wextdevice create_by_filename1(string data)
        {
            IntPtr obj = construct_Wextdevice_by_filename1(data);
            if (obj != IntPtr.Zero)
                return new Wextdevice(obj);
            return null;
        }

        public static Wextdevice[] get_by_filename1(string data)
        {
            // CreateFromIntPtrArray invokes the lambda to get the pointer array and its count sz,
            // then builds the managed array from them.
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_filename1(data, out sz));
        }

        /// <summary>
        /// Uses the same uncached get and disposed-buffer set pattern as filename1.
        /// </summary>
        public string filename2
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextdevice_filename2(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String value_u8 = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wextdevice_filename2(Ptr, value_u8.UTF8Value);
                }
            }
        }

        public static Wextdevice create_by_filename2(string data)
        {
            IntPtr obj = construct_Wextdevice_by_filename2(data);
            if (obj != IntPtr.Zero)
                return new Wextdevice(obj);
            return null;
        }

        public static Wextdevice[] get_by_filename2(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_filename2(data, out sz));
        }

        /// <summary>
        /// Same pattern as filename1, going through the interface1 native calls.
        /// </summary>
        public string interface1
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextdevice_interface1(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String value_u8 = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wextdevice_interface1(Ptr, value_u8.UTF8Value);
                }
            }
        }

        public static Wextdevice create_by_interface1(string data)
        {
            IntPtr obj = construct_Wextdevice_by_interface1(data);
            if (obj != IntPtr.Zero)
                return new Wextdevice(obj);
            return null;
        }

        public static Wextdevice[] get_by_interface1(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_interface1(data, out sz));
        }

        /// <summary>
        /// Same pattern as filename1; the MAC address travels as a UTF-8 string, not as bytes.
        /// </summary>
        public string macaddress
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextdevice_macaddress(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String value_u8 = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wextdevice_macaddress(Ptr, value_u8.UTF8Value);
                }
            }
        }

        public static Wextdevice create_by_macaddress(string data)
        {
            IntPtr obj = construct_Wextdevice_by_macaddress(data);
            if (obj != IntPtr.Zero)
                return new Wextdevice(obj);
            return null;
        }

        public static Wextdevice[] get_by_macaddress(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_macaddress(data, out sz));
        }

        /// <summary>
        /// Same pattern as filename1, going through the templateused native calls.
        /// </summary>
        public string templateused
        {
            get
            {
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wextdevice_templateused(Ptr, out sz), sz);
            }
            set
            {
                using (ParamListHolder.NativeUTF8String value_u8 = new ParamListHolder.NativeUTF8String(value)) {
                    set_Wextdevice_templateused(Ptr, value_u8.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Returns null when the native lookup yields IntPtr.Zero.
        /// </summary>
        public static Wextdevice create_by_templateused(string data)
        {
            IntPtr obj = construct_Wextdevice_by_templateused(data);
            if (obj != IntPtr.Zero)
                return new Wextdevice(obj);
            return null;
        }

        public static Wextdevice[] get_by_templateused(string data)
        {
            return CreateFromIntPtrArray((out int sz) => get_Wextdevice_by_templateused(data, out sz));
        }

        void InitLazyReaders()
        {
            // Builds the managed array by calling the native list getter on this object's Ptr.
            _list_extblf_fkidextdevice = new LazyEx<Wextblf[]>(
                reader: () => WbaseT<Wextblf>.CreateFromIntPtrArray((out int sz) => get_Wextdevice_list_extblf_fkidextdevice(Ptr, out sz)),
                writer: (Wextblf[] value) => {
                    // Each child is saved before the list is attached, so any links the child
                    // holds are written first; for a list of 3, this makes 3 save calls and then
                    // passes an array of 3 pointers with sz 3.
                    if (value != null)
                        foreach (var obj in value) {
                            obj.save();
                        }
                    // A null list skips the loop and passes a null array with count 0 through the
                    // null-conditional operators.
                    set_Wextdevice_list_extblf_fkidextdevice(Ptr, value?.Select(x => x.Ptr).ToArray(), value?.Length ?? 0);
                }
            );

            // Each time the reader runs it wraps the returned pointer in a new Wextension, or
            // returns null for IntPtr.Zero.
            _fkidextension = new LazyEx<Wextension>(
                reader: () => {
                    IntPtr obj = get_Wextdevice_fkidextension(Ptr);
                    if (obj != IntPtr.Zero)
                        return new Wextension(obj);
                    return null;
                },
                writer: (Wextension value) => set_Wextdevice_fkidextension(Ptr, value != null ? value.Ptr : IntPtr.Zero)
            );
        }

        /// <summary>
        /// If a save reached through the links comes back to an object whose flag is still set, it
        /// returns at once instead of recursing.
        /// </summary>
        public override void save()
        {
            if (recursion_protect)
                return;
            try {
                recursion_protect = true;
                // The extension link is written before the child list, and the child writer saves
                // each Wextblf as it goes.
                _fkidextension.SaveNoReset();
                _list_extblf_fkidextdevice.SaveNoReset();
            }
            finally {
                // The flag is cleared in finally, so an exception from a native call or a child
                // save does not leave later calls to save, delete or reset stuck returning early.
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Only the Wextblf children are handed to deletelist here, under the same recursion guard
        /// as save.
        /// </summary>
        public override void delete()
        {
            if (recursion_protect)
                return;
            try {
                recursion_protect = true;
                deletelist<Wextblf>(_list_extblf_fkidextdevice);
            }
            finally {
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Calls Reset on both LazyEx links, under the same guard, so a cycle through linked
        /// objects stops here too.
        /// </summary>
        public override void reset()
        {
            if (recursion_protect)
                return;
            try {
                recursion_protect = true;
                _fkidextension.Reset();
                _list_extblf_fkidextdevice.Reset();
            }
            finally {
                recursion_protect = false;
            }
        }
    }
}
