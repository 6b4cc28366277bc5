/*
 * Wraps one native parameter-list object for each .NET instance, with the class name and ID field
 * given at runtime through the static ClassName and IdField. ClassName and IdField must be set
 * before any lookup, save or delete, because every native call that reaches a stored class passes
 * them. The static constructor puts ParamListHolder entry points into the base class's delegate
 * slots, which the base then uses to build, list, release, destroy and identify objects. Typed
 * accessors read and write fields by name, and strings cross as NUL-terminated UTF-8.
 */
using System.Collections.Generic;
using SOLLAVEX.Configuration.Interop;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
    using System;
    using System.Runtime.ConstrainedExecution;

    #region abstract class for paramlist based objects
    internal class WParamListHolder<T> : WbaseT<T> 
        where T : WbaseT<T>, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed type WParamListHolder&lt;T&gt; keeps its own
        /// ClassName; setting it for one T does not affect another.
        /// </summary>
        internal static string ClassName { get; set; }
        internal static string IdField { get; set; }

        #region deletegate for search of array of classes by search data
        /// <summary>
        /// The delegate slot takes only an ID, so this adapter adds the current ClassName before it
        /// calls the native constructor.
        /// </summary>
        static IntPtr construct_WParamListHolder_by_ID(int id)
        {
            return ParamListHolder.construct_WParamListHolder_by_ID(ClassName, id);
        }

        /// <summary>
        /// Reads the field named by IdField through the int32 accessor and casts the result to int.
        /// </summary>
        static int get_WParamListHolder_ID(IntPtr obj)
        {
            return (int)ParamListHolder.get_paramlist_int32(obj, IdField);
        }

        public static T[] SelectBy(string field, string value)
        {
            // The appended '\0' gives the native side a terminator, so "ab" becomes 3 bytes; the
            // buffer is freed in finally even if the search throws.
            byte[] utf8 = Encoding.UTF8.GetBytes(value + '\0');
            var valueptr = Marshal.AllocCoTaskMem(utf8.Length);
            try
            {
                Marshal.Copy(utf8, 0, valueptr, utf8.Length);
                // The lambda uses valueptr, which is freed when this method returns, so it must be
                // called inside CreateFromIntPtrArray.
                return CreateFromIntPtrArray((out int sz) => ParamListHolder.get_WParamListHolder_by_string_value(ClassName, field, valueptr, out sz));
            }
            finally
            {
                Marshal.FreeCoTaskMem(valueptr);
            }
        }

        public static T[] SelectBy(string field, int value)
        {
            return CreateFromIntPtrArray((out int sz) => ParamListHolder.get_WParamListHolder_by_int_value(ClassName, field, value, out sz));
        }
        #endregion

        /// <summary>
        /// The pointer array this returns is released through _release_ptr_array, which the static
        /// constructor sets.
        /// </summary>
        static IntPtr get_WParamListHolder_all(out int sz)
        {
            return ParamListHolder.get_WParamListHolder_all(ClassName, out sz);
        }

        /// <summary>
        /// Fills the six slots needed to build, list, release, destroy and identify objects; save
        /// and delete are overridden below.
        /// </summary>
        static WParamListHolder()
        {
            _construct = ParamListHolder.construct_WParamListHolder;
            _construct_by_ID = construct_WParamListHolder_by_ID;
            _get_all = get_WParamListHolder_all;
            _release_ptr_array = ParamListHolder.ReleaseArray_WParamListHolder_all;
            _destruct = ParamListHolder.destruct_WParamListHolder;
            _get_ID = get_WParamListHolder_ID;
        }

        public WParamListHolder() {}
        internal WParamListHolder(IntPtr nativeObj) : base(nativeObj) {}

        #region property methods
        public string GetString(string name)
        {
            return ParamListHolder.NativeUTF8String.fromUTF8(ParamListHolder.get_paramlist_string(Ptr, name));
        }

        public void SetString(string name, string value)
        {
            // The buffer is freed right after set_paramlist_string returns, so the native side has
            // to copy the bytes.
            var unicodebytes = Encoding.UTF8.GetBytes(value + '\0');
            var valueptr = Marshal.AllocCoTaskMem(unicodebytes.Length);
            Marshal.Copy(unicodebytes, 0, valueptr, unicodebytes.Length);
            ParamListHolder.set_paramlist_string(Ptr, name, valueptr);
            Marshal.FreeCoTaskMem(valueptr);
        }
        
        public int GetInt32(string name)
        {
            return (int)ParamListHolder.get_paramlist_int32(Ptr, name);
        }

        public void SetInt32(string name, int data)
        {
            // The cast keeps the bit pattern, so -1 is passed as 0xFFFFFFFF and GetInt32 turns it
            // back into -1.
            ParamListHolder.set_paramlist_int32(Ptr, name, (uint)data);
        }

        public long GetInt64(string name)
        {
            return ParamListHolder.get_paramlist_int64(Ptr, name);
        }

        public void SetInt64(string name, long data)
        {
            ParamListHolder.set_paramlist_int64(Ptr, name, (ulong)data);
        }

        public string[] GetStringArray(string name)
        {
            int sz;
            var arr = ParamListHolder.get_paramlist_stringarray(Ptr, name, out sz);
            if (arr == IntPtr.Zero)
                return new string[0];
            var ret = new string[sz];
            int offset = 0;
            // Steps through a native array of string pointers, 8 bytes apart in a 64-bit process
            // and 4 in a 32-bit one.
            int offset_size = Marshal.SizeOf<IntPtr>();
            for(int i=0; i<sz; ++i)
            {
                ret[i] = ParamListHolder.NativeUTF8String.fromUTF8(Marshal.ReadIntPtr(arr, offset));
                offset += offset_size;
            }
            // Released only after every element has been turned into a managed string, because the
            // element pointers belong to this array.
            ParamListHolder.Release_paramlist_stringarray(arr);
            return ret;
        }

        public void SetStringArray(string name, string[] data)
        {
            // Makes one UTF-8 buffer for each string; ToArray runs all the allocations before the
            // native call, and each buffer is freed after it.
            var unibytes = data.Select(x => { 
                var unicodebytes = Encoding.UTF8.GetBytes(x + '\0');
                var unicodeptr = Marshal.AllocCoTaskMem(unicodebytes.Length);
                Marshal.Copy(unicodebytes, 0, unicodeptr, unicodebytes.Length);
                return unicodeptr;
            }).ToArray();
            ParamListHolder.set_paramlist_stringarray(Ptr, name, unibytes, unibytes.Length);
            foreach (var item in unibytes)
                Marshal.FreeCoTaskMem(item);
        }

        public byte[] GetBinary(string name)
        {
            int sz;
            var arr = ParamListHolder.get_paramlist_binary(Ptr, name, out sz);
            if (arr == IntPtr.Zero)
                return new byte[0];
            byte[] ret = new byte[sz];
            // Copies sz bytes into managed memory; a null pointer gives an empty array, not null.
            Marshal.Copy(arr, ret, 0, sz);
            return ret;
        }

        public void SetBinary(string name, byte[] data)
        {
            ParamListHolder.set_paramlist_binary(Ptr, name, data, data.Length);
        }

        public override Dictionary<string, string> GetAllStringValues()
        {
            return ParamListHolder.GetAllStringValues(Ptr);
        }
        #endregion

        #region abstract method overrides
        public override void save() {
            // Passes ClassName in lower case, so "Device" is sent as "device", along with IdField
            // to find the row.
            ParamListHolder
                .update_object(Ptr, ClassName.ToLowerInvariant(), IdField);
        }

        public override void delete() {
            ParamListHolder.delete_object(Ptr, ClassName.ToLowerInvariant(), IdField);
        }
        #endregion
    }
    #endregion
}
