/*
 * Test helpers that stand in for the PBX's side of the configuration store. Put and Drop write or
 * remove one record: each builds a native parameter list, fills it field by field and hands it to
 * the native update or delete call. Count fetches every record of a class only to free them and
 * return how many there were. Each holder these helpers construct is destroyed right after use.
 * Logged returns only the PBX command-log text that an action appended, and NewExtension creates
 * and saves an extension on the current tenant.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;
using Xunit;

namespace Backend.Tests.Config
{
    /// <summary>
    /// The PBX's side for the tests: records the PBX itself writes (registrations, connections,
    /// detected devices, type tables) go straight into the store through the native generic record
    /// functions; the PBX command log is read back.
    /// </summary>
    internal static class PbxRecords
    {
        const string Lib = "tcxpscom_native";
        [DllImport(Lib)] static extern IntPtr construct_WParamListHolder(IntPtr holder);
        [DllImport(Lib)] internal static extern void destruct_WParamListHolder(IntPtr obj);
        /// <summary>
        /// Returns an unmanaged array of holder pointers and its length in sz; the caller must
        /// destruct each holder and then release the array itself, as Count does.
        /// </summary>
        [DllImport(Lib)] static extern IntPtr get_WParamListHolder_all(string cls, out int sz);
        [DllImport(Lib)] internal static extern void ReleaseArray_WParamListHolder_all(IntPtr arr);
        [DllImport(Lib)] internal static extern IntPtr get_WParamListHolder_by_string_value(string cls, string field, [MarshalAs(UnmanagedType.LPUTF8Str)] string v, out int sz);
        [DllImport(Lib)] internal static extern uint get_paramlist_int32(IntPtr obj, string name);
        [DllImport(Lib)] static extern void set_paramlist_int32(IntPtr obj, string name, uint v);
        [DllImport(Lib)] internal static extern IntPtr get_paramlist_string(IntPtr obj, string name);
        [DllImport(Lib)] static extern void set_paramlist_string(IntPtr obj, string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string v);
        [DllImport(Lib)] static extern void set_paramlist_binary(IntPtr obj, string name, byte[] data, int sz);
        [DllImport(Lib)] internal static extern IntPtr get_paramlist_stringarray(IntPtr obj, string name, out int sz);
        [DllImport(Lib)] internal static extern void Release_paramlist_stringarray(IntPtr arr);
        [DllImport(Lib)] static extern bool update_object(IntPtr obj, string cls, string idField);
        [DllImport(Lib)] static extern bool delete_object(IntPtr obj, string cls, string idField);

        /// <summary>Writes one record of a class as the PBX does (an "id" field given: that record); returns its ID.</summary>
        internal static int Put(string cls, params (string name, object value)[] fields)
        {
            // The holder is destroyed in the finally block, so a failed assertion on the write
            // does not leave it allocated.
            var p = construct_WParamListHolder(IntPtr.Zero);
            try
            {
                // Each value is written according to its runtime type. An int goes in as an
                // unsigned 32-bit value, so -1 is stored as 4294967295. A byte array goes in as
                // binary with its length. Anything else goes in as its ToString text, marshalled
                // as UTF-8. A null value reaches the default case and throws at ToString.
                foreach (var (name, value) in fields)
                    switch (value)
                    {
                        case int i: set_paramlist_int32(p, name, (uint)i); break;
                        case byte[] b: set_paramlist_binary(p, name, b, b.Length); break;
                        default: set_paramlist_string(p, name, value.ToString()); break;
                    }
                // The test fails here if the store refuses the write. The ID is then read from the
                // same holder, so Put returns whatever ID the holder carries after update_object.
                Assert.True(update_object(p, cls, "ID"));
                // The unsigned value is cast back to int, so IDs above int.MaxValue would come
                // back negative.
                return (int)get_paramlist_int32(p, "ID");
            }
            finally
            {
                destruct_WParamListHolder(p);
            }
        }

        /// <summary>
        /// Sets only the ID field and asks the store to delete that record of the class. The
        /// store's result is returned rather than asserted, so callers can check a delete of a
        /// missing record themselves.
        /// </summary>
        internal static bool Drop(string cls, int id)
        {
            var p = construct_WParamListHolder(IntPtr.Zero);
            set_paramlist_int32(p, "ID", (uint)id);
            try { return delete_object(p, cls, "ID"); }
            finally { destruct_WParamListHolder(p); }
        }

        /// <summary>
        /// Counts by fetching all records of the class. Every returned holder is destructed before
        /// the array is released, and n is the count the native call reported.
        /// </summary>
        internal static int Count(string cls)
        {
            var arr = get_WParamListHolder_all(cls, out int n);
            // Entries are pointer-sized slots, so entry k starts k * IntPtr.Size bytes in: byte 16
            // for k = 2 in a 64-bit process.
            for (int k = 0; k < n; k++) destruct_WParamListHolder(Marshal.ReadIntPtr(arr, k * IntPtr.Size));
            ReleaseArray_WParamListHolder_all(arr);
            return n;
        }

        /// <summary>The PBX command log lines that running the action added.</summary>
        internal static string[] Logged(Action run)
        {
            // When the variable is unset, path is null. File.Exists(null) returns false, so the
            // read offset becomes 0 and an absent log after the action yields an empty array.
            var path = Environment.GetEnvironmentVariable("TCXPSCOM_PBX_LOG");
            // The length before the action is where new lines begin. For example, a 1200-byte log
            // is read from byte 1200 after run.
            long start = File.Exists(path) ? new FileInfo(path).Length : 0;
            run();
            if (!File.Exists(path))
                return new string[0];
            // FileShare.ReadWrite lets the log be read while another process still has it open for
            // writing.
            using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            fs.Seek(start, SeekOrigin.Begin);
            // RemoveEmptyEntries drops the empty piece after the final newline. A '\r' before a
            // newline would stay at the end of its line.
            return new StreamReader(fs).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// setup runs before the single Save, so every field it sets is stored with the new
        /// extension. A null setup saves the extension as created.
        /// </summary>
        internal static Extension NewExtension(string number, Action<Extension> setup = null)
        {
            var ext = PhoneSystem.Root.GetTenant().CreateExtension(number);
            setup?.Invoke(ext);
            ext.Save();
            return ext;
        }
    }
}
