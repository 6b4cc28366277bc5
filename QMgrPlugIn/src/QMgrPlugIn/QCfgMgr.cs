using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
    /// <summary>
    /// The plug-in's configuration: its own settings file (lines of key=value, '#' starts a
    /// comment), the configuration server's connection, and the routing of the server's change
    /// events to the monitors the plug-in registers.
    /// </summary>
    public static class QCfgMgr
    {
        const string AppName = "BRIVOLIAQueueManager";

        static string _config_file;
        static Dictionary<string, string> _settings;

        static readonly List<Tuple<string, OMNotifyDelegate>> _om_monitors = new List<Tuple<string, OMNotifyDelegate>>();
        static readonly List<Tuple<int, DNCfgChangedDelegate>> _dn_monitors = new List<Tuple<int, DNCfgChangedDelegate>>();
        static readonly List<Tuple<int, RegistrationStateChangedDelegate>> _reg_monitors = new List<Tuple<int, RegistrationStateChangedDelegate>>();

        /// <summary>
        /// Set by the host; the file is read again on the next setting asked for.
        /// </summary>
        public static string ConfigFile
        {
            get { return _config_file; }
            set { _config_file = value; _settings = null; }
        }

        static string Setting(string key)
        {
            if (_settings == null)
                _settings = File.ReadAllLines(ConfigFile)
                    .Where(l => l.Contains('=') && !l.TrimStart().StartsWith("#"))
                    .Select(l => l.Split(new[] { '=' }, 2))
                    .ToDictionary(kv => kv[0].Trim(), kv => kv[1].Trim());
            string val;
            return _settings.TryGetValue(key, out val) ? val : null;
        }

        /// <summary>
        /// A relative path is taken from the config file's folder. Its Data/Logs folder is made
        /// here, as an installation lays it out, since the log files are opened in it.
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                string path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ConfigFile)), Setting("AppDataPath"));
                Directory.CreateDirectory(Path.Combine(path, "Data", "Logs"));
                return path;
            }
        }

        public static string SysEvtSource { get { return AppName; } }

        public static string GetDBConnectionString()
        {
            return Setting("DBConnectionString");
        }

        public static bool Initialize()
        {
            try
            {
                PhoneSystem.CfgServerHost = Setting("CfgServerHost");
                PhoneSystem.CfgServerPort = int.Parse(Setting("CfgServerPort"));
                PhoneSystem.CfgServerUser = Setting("CfgServerUser");
                PhoneSystem.CfgServerPassword = Setting("CfgServerPassword");
                PhoneSystem.ApplicationName = AppName;

                PhoneSystem ps = PhoneSystem.Root;
                ps.Inserted += (s, e) => Route(Record_Action.Insert, e);
                ps.Updated += (s, e) => Route(Record_Action.Update, e);
                ps.Deleted += (s, e) => Route(Record_Action.Delete, e);
                return true;
            }
            catch (Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.FailedToConnectOM, ex.Message);
                return false;
            }
        }

        static List<T> Copy<T>(List<T> list)
        {
            lock (list)
                return new List<T>(list);
        }

        static void Safe(Action handler)
        {
            try { handler(); }
            catch (Exception ex) { Logging.QLog.Print(Logging.LogEntry.Id.Exception, "QCfgMgr event", ex); }
        }

        /// <summary>
        /// Call legs go to CallMonitor at once. Configuration changes are handed to the main
        /// processing thread, which owns the queues and agents, so none runs inside a queue's
        /// start (whose first save of the queue's password the store reports straight away).
        /// </summary>
        static void Route(Record_Action act, NotificationEventArgs e)
        {
            if (e.EntityName == "CONNECTION")
            {
                var ac = (ActiveConnection)e.ConfObject;
                if (act == Record_Action.Insert)
                    Safe(() => CallMonitor.OnInsertConnection(ac));
                else if (act == Record_Action.Update)
                    Safe(() => CallMonitor.OnUpdateConnection(ac));
                else
                    Safe(() => CallMonitor.OnDeleteConnection(ac));
            }
            else
                Scheduler.AddImmediateTask(() => RouteCfg(act, e));
        }

        static void RouteCfg(Record_Action act, NotificationEventArgs e)
        {
            foreach (var m in Copy(_om_monitors).Where(m => m.Item1 == e.EntityName))
                Safe(() => m.Item2(act, e.EntityName, e.ConfObject, e.RecID));

            var dn = e.ConfObject as DN;
            switch (e.EntityName)
            {
                case "DN":
                    if (dn == null)
                        return;
                    foreach (var m in Copy(_dn_monitors).Where(m => m.Item1 == dn.ID))
                        Safe(() => m.Item2(act, dn));
                    if (act == Record_Action.Delete)
                    {
                        lock (_dn_monitors)
                            _dn_monitors.RemoveAll(m => m.Item1 == dn.ID);
                        lock (_reg_monitors)
                            _reg_monitors.RemoveAll(m => m.Item1 == dn.ID);
                    }
                    break;
                case "REGISTRATION":
                    if (dn == null)
                        return;
                    foreach (var m in Copy(_reg_monitors).Where(m => m.Item1 == dn.ID))
                        Safe(() => m.Item2(dn.IsRegistered));
                    break;
            }
        }

        public static void MonitorOM(string entity, OMNotifyDelegate handler)
        {
            lock (_om_monitors)
                _om_monitors.Add(Tuple.Create(entity, handler));
        }

        /// <summary>
        /// Matched on the DN's ID, since a delete event carries a plain DN. The same handler for
        /// the same DN is kept once.
        /// </summary>
        public static void MonitorDNCfg(DN dn, DNCfgChangedDelegate handler)
        {
            var m = Tuple.Create(dn.ID, handler);
            lock (_dn_monitors)
                if (!_dn_monitors.Contains(m))
                    _dn_monitors.Add(m);
        }

        public static void MonitorRegistration(DN dn, RegistrationStateChangedDelegate handler)
        {
            lock (_reg_monitors)
                _reg_monitors.Add(Tuple.Create(dn.ID, handler));
        }

        public static Queue[] GetQCfgs()
        {
            return PhoneSystem.Root.GetQueues();
        }

        public static string GetGlobalParam(string name, string def)
        {
            return Helpers.GetGlobalParameter(name, def);
        }

        public static int GetGlobalParamInt(string name, int def)
        {
            return Helpers.GetGlobalParameter(name, def);
        }

        /// <summary>
        /// A queue's own setting, kept as a property of its DN; missing or empty gives def.
        /// </summary>
        public static string GetQCfgParam(Queue q, string name, string def)
        {
            string val = q.GetPropertyValue(name);
            return string.IsNullOrEmpty(val) ? def : val;
        }

        /// <summary>
        /// The call-centre features go with the professional edition and up (the enterprise one
        /// extends it), read from the licence LicenseChecks holds.
        /// </summary>
        public static bool IsCCE()
        {
            return LicenseChecks.IsProf;
        }

        public static void InvokePBXCommand(string command, Dictionary<string, string> args)
        {
            PhoneSystem.Root.InvokeCommand(command, args);
        }

        /// <summary>
        /// Whether the rule's hours cover the present local time; a schedule that cannot tell
        /// (no ranges) counts as out of hours.
        /// </summary>
        public static bool IsExtnRuleInHours(Extension ext, ExtensionRule rule)
        {
            return rule.Hours.IsActiveTime(DateTime.Now) == true;
        }
    }
}
