using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using SOLLAVEX.Configuration;
using Xunit;

namespace QMgrPlugIn.Tests
{
    /// <summary>
    /// One start of the plug-in for the whole test project, as the host program starts it: the
    /// shipped config file and the host's store data (pbx.data: queue 800 with agents 100 and 101),
    /// on the stand-ins; its stop at the end. The plug-in is process-wide, so every test class
    /// joins the "PlugIn" collection and restores what it changes.
    /// </summary>
    public sealed class PlugInFixture : IDisposable
    {
        public readonly VCEHostPlugIn PlugIn = new VCEHostPlugIn();

        public PlugInFixture()
        {
            VadLoader.LoadAssembly = Assembly.LoadFrom;
            if (!PlugIn.Initialize(Path.Combine(AppContext.BaseDirectory, "QMgrPlugIn.config")))
                throw new InvalidOperationException("the plug-in did not start");
            if (!Until(() => Q("800")?.IsRegistered == true))
                throw new TimeoutException("queue 800 did not register");
        }

        public void Dispose() { PlugIn.Stop(); }

        /// <summary>The SIP engine the plug-in made, as the dialer plug-in is handed it.</summary>
        public static VceNC.AutoPhoneMgr Engine => Dialer.VCEHostPlugin.Engine;

        internal static CallsQ Q(string number) => Globals.FindQueueByDNNumber(number);

        internal static Agent Ag(string number) => Globals.GetAllAgents().SingleOrDefault(a => a.Number == number);

        public static VceNC.AutoPhone Phone(string number) => Engine.Phones.LastOrDefault(p => p.Name == number);

        /// <summary>Polls every 20 ms until done or the time-out; the plug-in's rounds are 50 ms apart.</summary>
        public static bool Until(Func<bool> done, int ms = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public static string LogFile => Path.Combine(QCfgMgr.AppDataPath, "Data", "Logs", "BRIVOLIAQueueManager.log");

        public static string Read(string file)
        {
            if (!File.Exists(file))
                return "";
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        public static bool Logged(string text, int ms = 5000) => Until(() => Read(LogFile).Contains(text), ms);

        public static Queue NewQueue(string number, params string[] agents)
        {
            var q = PhoneSystem.Root.GetTenant().CreateQueue(number);
            q.Members = agents.Select(a => PhoneSystem.Root.GetDNByNumber(a)).ToArray();
            q.Save();
            return q;
        }

        public static void Change<T>(string number, Action<T> change) where T : DN
        {
            var dn = (T)PhoneSystem.Root.GetDNByNumber(number);
            change(dn);
            dn.Save();
        }
    }

    [CollectionDefinition("PlugIn")]
    public class PlugInCollection : ICollectionFixture<PlugInFixture>
    {
    }

    /// <summary>
    /// The PBX's registrar, which writes REGISTRATION records straight into the store stand-in.
    /// </summary>
    static class Registrar
    {
        const string Lib = "tcxpscom_native";
        [DllImport(Lib)] static extern IntPtr construct_WParamListHolder(IntPtr holder);
        [DllImport(Lib)] static extern void destruct_WParamListHolder(IntPtr obj);
        [DllImport(Lib)] static extern IntPtr get_WParamListHolder_by_int_value(string cls, string field, int v, out int sz);
        [DllImport(Lib)] static extern void ReleaseArray_WParamListHolder_all(IntPtr arr);
        [DllImport(Lib)] static extern void set_paramlist_int32(IntPtr obj, string name, uint v);
        [DllImport(Lib)] static extern bool update_object(IntPtr obj, string cls, string idField);
        [DllImport(Lib)] static extern bool delete_object(IntPtr obj, string cls, string idField);

        public static void Register(DN dn)
        {
            var p = construct_WParamListHolder(IntPtr.Zero);
            set_paramlist_int32(p, "dnid", (uint)dn.ID);
            Assert.True(update_object(p, "REGISTRATION", "ID"));
            destruct_WParamListHolder(p);
        }

        public static void Unregister(DN dn)
        {
            var arr = get_WParamListHolder_by_int_value("REGISTRATION", "dnid", dn.ID, out int n);
            var regs = new IntPtr[n];
            if (n > 0)
                Marshal.Copy(arr, regs, 0, n);
            foreach (var p in regs)
            {
                Assert.True(delete_object(p, "REGISTRATION", "ID"));
                destruct_WParamListHolder(p);
            }
            ReleaseArray_WParamListHolder_all(arr);
        }
    }
}
