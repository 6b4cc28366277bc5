/*
 * Wraps native parameter lists, which hold configuration records as named values. The class itself
 * marshals as one list pointer. The static externs reach the native store to build, query, read,
 * write, save and delete lists, and the helpers turn whole lists or single fields into managed
 * strings. Text crosses the boundary as UTF-8: outgoing values are copied to unmanaged memory by
 * NativeUTF8String and freed after the call, and incoming ones are read from returned pointers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Managed view of a native parameter list (a set of named values). It marshals as a pointer to
    /// its one field, so native code hands it to the update listener and takes it back in the
    /// construct_* calls, where null means "start empty".
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class ParamListHolder
    {
        private IntPtr nativeList;

        /// <summary>
        /// Reads through the held pointer with no null check. The native uint is cast in the
        /// default unchecked context, so 4294967295 comes back as -1.
        /// </summary>
        public int GetInt32(string name)
        {
            return (int)get_paramlist_int32(nativeList, name);
        }

        #region native parameter lists
        /// <summary>
        /// Every import uses the Cdecl convention of the same native library. Where CharSet.Ansi is
        /// set, string parameters such as class and field names are passed as ANSI strings, so
        /// string values travel instead as IntPtr to UTF-8 bytes.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr construct_WParamListHolder(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr construct_WParamListHolder_by_ID(string classname, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void destruct_WParamListHolder(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ReleaseArray_WParamListHolder_all(IntPtr arr);
        /// <summary>
        /// These lookups return a pointer and put a count in sz.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_WParamListHolder_all(string classname, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_WParamListHolder_by_string_value(string classname, string field, IntPtr value, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_WParamListHolder_by_int_value(string classname, string field, int value, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr direct_search_object(string classname, string table, string field, IntPtr value, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint get_paramlist_int32(IntPtr obj, string name);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_paramlist_int32(IntPtr obj, string name, uint data);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long get_paramlist_int64(IntPtr obj, string name);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_paramlist_int64(IntPtr obj, string name, ulong data);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_paramlist_string(IntPtr obj, string name);
        /// <summary>
        /// Takes a pointer to null-terminated UTF-8, as NativeUTF8String builds it, not a managed
        /// string.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_paramlist_string(IntPtr obj, string name, IntPtr utf8);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_paramlist_stringarray(IntPtr obj, string name, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_paramlist_stringarray(IntPtr obj, string name, IntPtr[] data, int sz);
        /// <summary>
        /// Frees the name array that get_paramlist_names returns, which GetAllStringValues does
        /// once it has read every name.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Release_paramlist_stringarray(IntPtr arr);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_paramlist_binary(IntPtr obj, string name, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void set_paramlist_binary(IntPtr obj, string name, byte[] data, int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_paramlist_names(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool update_object(IntPtr obj, string classname, string idfield);
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool delete_object(IntPtr obj, string classname, string idfield);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr discard_all_data(IntPtr obj);
        #endregion

        /// <summary>
        /// Every value of the list as text, keyed by name.
        /// </summary>
        internal static Dictionary<string, string> GetAllStringValues(IntPtr obj)
        {
            var ret = new Dictionary<string, string>();
            // A null name array returns an empty dictionary before sz is used.
            var names = get_paramlist_names(obj, out int sz);
            if (names == IntPtr.Zero)
                return ret;
            for (int i = 0; i < sz; i++)
            {
                // The array holds sz pointers back to back, so name i sits at byte i times the
                // pointer size; the third name is at byte 16 in a 64-bit process.
                var name = NativeUTF8String.fromUTF8(Marshal.ReadIntPtr(names, i * IntPtr.Size));
                // Indexer assignment, not Add, so a repeated name keeps its last value instead of
                // throwing. A value whose pointer is null is stored as null.
                ret[name] = NativeUTF8String.fromUTF8(get_paramlist_string(obj, name));
            }
            // Each name is already copied into a managed string, so the array is released only
            // after the loop.
            Release_paramlist_stringarray(names);
            return ret;
        }

        /// <summary>
        /// The values of a typed record; the record is a parameter list natively, so it reads the same way.
        /// </summary>
        internal static Dictionary<string, string> GetAllStringValuesUpdateWrapper(IntPtr obj)
        {
            return GetAllStringValues(obj);
        }

        internal static string GetFreeString(Wbase obj, string name)
        {
            // Reads one field of the native list behind obj.Ptr; a null pointer from native code
            // gives null.
            return NativeUTF8String.fromUTF8(get_paramlist_string(obj.Ptr, name));
        }

        internal static void SetFreeString(Wbase obj, string name, string value)
        {
            // The UTF-8 copy lives only for this call: using frees it when set_paramlist_string
            // returns. A null value is sent as an empty string.
            using (var utf = new NativeUTF8String(value))
                set_paramlist_string(obj.Ptr, name, utf.UTF8Value);
        }

        /// <summary>
        /// A null-terminated UTF-8 copy of a string in unmanaged memory, freed on Dispose.
        /// </summary>
        internal class NativeUTF8String : IDisposable
        {
            public IntPtr UTF8Value { get; private set; }

            public NativeUTF8String(string value)
            {
                // The terminator is appended before encoding so that it is part of the bytes; "é"
                // becomes C3 A9 00, three bytes.
                var bytes = Encoding.UTF8.GetBytes((value ?? "") + '\0');
                // Allocated with the COM task allocator and matched by FreeCoTaskMem in Dispose.
                UTF8Value = Marshal.AllocCoTaskMem(bytes.Length);
                Marshal.Copy(bytes, 0, UTF8Value, bytes.Length);
            }

            public static string fromUTF8(IntPtr ptr)
            {
                // Reads up to the first zero byte.
                return ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(ptr);
            }

            public static string fromUTF8(IntPtr ptr, int sz)
            {
                // sz is a byte length, not a character count, so the bytes need no terminator.
                return ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(ptr, sz);
            }

            public void Dispose()
            {
                if (UTF8Value != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(UTF8Value);
                // Clearing the pointer makes a second Dispose do nothing.
                UTF8Value = IntPtr.Zero;
            }
        }
    }
}
