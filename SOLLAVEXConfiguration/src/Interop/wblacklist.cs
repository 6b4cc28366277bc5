using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary> Represents an item in the blacklist </summary>
    internal class Wblacklist : WbaseT<Wblacklist> 
    {
        /// <summary>
        /// Fills the generic base's delegate slots with this type's native entry points. Because
        /// WbaseT&lt;Wblacklist&gt; is a closed generic type, these slots belong to Wblacklist
        /// alone, so other record types never overwrite them. They are set only when Wblacklist's
        /// own type initializer runs.
        /// </summary>
        static Wblacklist()
        {
            _construct = new __construct(construct_Wblacklist);
                _construct_by_ID = new __construct_by_ID(construct_Wblacklist_by_ID);
                _get_all = new __get_array(get_Wblacklist_all);
                _release_ptr_array = new __release_ptr_array(ReleaseArray_Wblacklist);
                _destruct = new __destruct(destruct_Wblacklist);
                _get_ID = new __get_ID(get_Wblacklist_ID);
                _save_batch = new __save_batch(save_batch_Wblacklist);
                _delete_batch = new __delete_batch(delete_batch_Wblacklist);
                _refresh = new __refresh(refresh_Wblacklist);
                _reload = new __reload(reload_Wblacklist);
                _get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Wblacklist);
                _reload_from_batch = new __reload_from_batch(reload_Wblacklist_from_batch);
                _reload_batch = new __reload_batch(reload_batch_Wblacklist);
            
        }
        #region externs
        /// <summary>
        /// Every import uses Cdecl and the same native library. A new import must match both, or
        /// the stack is cleaned up wrongly on return.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_ID(int ID);
        /// <summary>
        /// sz receives the number of entries in the returned pointer array. The array is released
        /// through ReleaseArray_Wblacklist.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wblacklist(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wblacklist(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wblacklist_ID(IntPtr obj);
        /// <summary>
        /// Save and delete take a second pointer that carries the batch of updates alongside the
        /// object.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wblacklist(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wblacklist(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wblacklist(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wblacklist(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wblacklist(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wblacklist(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wblacklist_from_batch(IntPtr obj, IntPtr updateResult);
        /// <summary>
        /// blocktype is a plain int, so its getter and setter need no string buffer or length.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wblacklist_blocktype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wblacklist_blocktype(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_blocktype(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_by_blocktype(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_description(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wblacklist_description(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_description(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_by_description(string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_expiresat(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wblacklist_expiresat(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_expiresat(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_by_expiresat(string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_ipaddr(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wblacklist_ipaddr(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_ipaddr(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_by_ipaddr(string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_ipmask(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wblacklist_ipmask(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wblacklist_by_ipmask(string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wblacklist_by_ipmask(string search_for, out int sz);
        #endregion
        ///<summary>Default constructor</summary>
        /// <seealso cref="WbaseT"/>
        public Wblacklist() : base() 
        { 
            // Called by every constructor so that each creation path ends in the same initialised
            // state.
            InitLazyReaders(); 
        }
        /// <summary>Constructor with explicit state. Required internally, should not be used by end users.</summary>
        /// <seealso cref="WbaseT"/>
        internal Wblacklist(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        ///<summary>Constructor with named list of initializer values for each property</summary> 
        /// <param name="original_data">Collection of initial values for the properties of the object</param>
        /// <seealso cref="WbaseT"/>
        public Wblacklist(ParamListHolder original_data) : this(construct_Wblacklist(original_data))
        {
        }
        // 
        // blocktype for Wblacklist
        //
        /// <summary> Geting blocktype property for object of class Wblacklist</summary>
        /// <remarks>
        /// <b>Geting blocktype property for object of class Wblacklist</b><br/><br/>
        /// </remarks>
        public int blocktype
        {
            get
            {
                // Reads straight from the native object on every access; nothing is cached on the
                // managed side.
                return get_Wblacklist_blocktype(Ptr);
            }
            set { set_Wblacklist_blocktype(Ptr, value); }
        }
        /// <summary> Create object by blocktype property</summary>
        /// <param name="data"> value for the blocktype to create with</param>
        /// <returns>On success, new Wblacklist object with blocktype value equal to given value, else null</returns>
        public static Wblacklist create_by_blocktype(int data)
        {
            IntPtr p = construct_Wblacklist_by_blocktype((int)data);
            // A zero pointer from the native constructor means no record was produced. In that
            // case the caller gets null instead of a wrapper around a zero pointer.
            return (p != (IntPtr)0) ? new Wblacklist(p) : null;
        }
        /// <summary> Geting records by blocktype property</summary>
        /// <param name="data"> value of blocktype, which the records returned should possess</param>
        public static Wblacklist[] get_by_blocktype(int data) {
            // The lambda forwards the native count through its out parameter, so
            // CreateFromIntPtrArray receives the pointer and the element count from the same call.
            return CreateFromIntPtrArray((out int sz) => get_Wblacklist_by_blocktype(data, out sz));
        }
        // 
        // description for Wblacklist
        //
        /// <summary> Geting description property for object of class Wblacklist</summary>
        /// <remarks>
        /// <b>Geting description property for object of class Wblacklist</b><br/><br/>
        /// </remarks>
        public string description
        {
            // The native getter returns a pointer together with its byte length in sz, and both
            // are passed on for decoding. The same pattern is used by expiresat, ipaddr and
            // ipmask.
            get { return ParamListHolder.NativeUTF8String.fromUTF8(get_Wblacklist_description(Ptr, out int sz), sz); }
            // The UTF-8 buffer is disposed as soon as the native setter returns. The native side
            // must therefore take its own copy of the text during the call and must not keep the
            // pointer.
            set {  using (var utf8_value = new ParamListHolder.NativeUTF8String(value)) 
                       set_Wblacklist_description(Ptr, utf8_value.UTF8Value);
            }
        }
        /// <summary> Create object by description property</summary>
        /// <param name="data"> value for the description to create with</param>
        /// <returns>On success, new Wblacklist object with description value equal to given value, else null</returns>
        public static Wblacklist create_by_description(string data)
        {
            IntPtr p = construct_Wblacklist_by_description((string)data);
            // Same null-on-zero rule as create_by_blocktype.
            return (p != (IntPtr)0) ? new Wblacklist(p) : null;
        }
        /// <summary> Geting records by description property</summary>
        /// <param name="data"> value of description, which the records returned should possess</param>
        public static Wblacklist[] get_by_description(string data) {
            // Same counted-array pattern as get_by_blocktype, with the string passed as the search
            // key.
            return CreateFromIntPtrArray((out int sz) => get_Wblacklist_by_description(data, out sz));
        }
        // 
        // expiresat for Wblacklist
        //
        /// <summary> Geting expiresat property for object of class Wblacklist</summary>
        /// <remarks>
        /// <b>Geting expiresat property for object of class Wblacklist</b><br/><br/>
        /// </remarks>
        public string expiresat
        {
            get { return ParamListHolder.NativeUTF8String.fromUTF8(get_Wblacklist_expiresat(Ptr, out int sz), sz); }
            // Same buffer lifetime rule as the description setter: the native side must copy the
            // text before this block ends.
            set {  using (var utf8_value = new ParamListHolder.NativeUTF8String(value)) 
                       set_Wblacklist_expiresat(Ptr, utf8_value.UTF8Value);
            }
        }
        /// <summary> Create object by expiresat property</summary>
        /// <param name="data"> value for the expiresat to create with</param>
        /// <returns>On success, new Wblacklist object with expiresat value equal to given value, else null</returns>
        public static Wblacklist create_by_expiresat(string data)
        {
            // Same null-on-zero rule as create_by_blocktype.
            IntPtr p = construct_Wblacklist_by_expiresat((string)data);
            return (p != (IntPtr)0) ? new Wblacklist(p) : null;
        }
        /// <summary> Geting records by expiresat property</summary>
        /// <param name="data"> value of expiresat, which the records returned should possess</param>
        public static Wblacklist[] get_by_expiresat(string data) {
            // Same counted-array pattern as get_by_blocktype.
            return CreateFromIntPtrArray((out int sz) => get_Wblacklist_by_expiresat(data, out sz));
        }
        // 
        // ipaddr for Wblacklist
        //
        /// <summary> Geting ipaddr property for object of class Wblacklist</summary>
        /// <remarks>
        /// <b>Geting ipaddr property for object of class Wblacklist</b><br/><br/>
        /// </remarks>
        public string ipaddr
        {
            get { return ParamListHolder.NativeUTF8String.fromUTF8(get_Wblacklist_ipaddr(Ptr, out int sz), sz); }
            // Same buffer lifetime rule as the description setter.
            set {  using (var utf8_value = new ParamListHolder.NativeUTF8String(value)) 
                       set_Wblacklist_ipaddr(Ptr, utf8_value.UTF8Value);
            }
        }
        /// <summary> Create object by ipaddr property</summary>
        /// <param name="data"> value for the ipaddr to create with</param>
        /// <returns>On success, new Wblacklist object with ipaddr value equal to given value, else null</returns>
        public static Wblacklist create_by_ipaddr(string data)
        {
            // Same null-on-zero rule as create_by_blocktype.
            IntPtr p = construct_Wblacklist_by_ipaddr((string)data);
            return (p != (IntPtr)0) ? new Wblacklist(p) : null;
        }
        /// <summary> Geting records by ipaddr property</summary>
        /// <param name="data"> value of ipaddr, which the records returned should possess</param>
        public static Wblacklist[] get_by_ipaddr(string data) {
            // Same counted-array pattern as get_by_blocktype.
            return CreateFromIntPtrArray((out int sz) => get_Wblacklist_by_ipaddr(data, out sz));
        }
        // 
        // ipmask for Wblacklist
        //
        /// <summary> Geting ipmask property for object of class Wblacklist</summary>
        /// <remarks>
        /// <b>Geting ipmask property for object of class Wblacklist</b><br/><br/>
        /// </remarks>
        public string ipmask
        {
            get { return ParamListHolder.NativeUTF8String.fromUTF8(get_Wblacklist_ipmask(Ptr, out int sz), sz); }
            // Same buffer lifetime rule as the description setter.
            set {  using (var utf8_value = new ParamListHolder.NativeUTF8String(value)) 
                       set_Wblacklist_ipmask(Ptr, utf8_value.UTF8Value);
            }
        }
        /// <summary> Create object by ipmask property</summary>
        /// <param name="data"> value for the ipmask to create with</param>
        /// <returns>On success, new Wblacklist object with ipmask value equal to given value, else null</returns>
        public static Wblacklist create_by_ipmask(string data)
        {
            // Same null-on-zero rule as create_by_blocktype.
            IntPtr p = construct_Wblacklist_by_ipmask((string)data);
            return (p != (IntPtr)0) ? new Wblacklist(p) : null;
        }
        /// <summary> Geting records by ipmask property</summary>
        /// <param name="data"> value of ipmask, which the records returned should possess</param>
        public static Wblacklist[] get_by_ipmask(string data) {
            // Same counted-array pattern as get_by_blocktype.
            return CreateFromIntPtrArray((out int sz) => get_Wblacklist_by_ipmask(data, out sz));
        }
        /// <summary>
        /// Shared by all constructors. It has no body here, so construction does no extra work
        /// beyond the base class.
        /// </summary>
        private void InitLazyReaders()
        {
        }
    }
}
