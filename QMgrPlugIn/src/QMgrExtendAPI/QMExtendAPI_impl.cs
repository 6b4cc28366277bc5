/*
 * Implements QMExtendAPI by delegating to plugin internals. Queue lookup goes through Globals,
 * file caching through VCEHostPlugIn, and logging through QLog under the PlugIn entry ids.
 */
using QMgrPlugIn;
using System;
using Logging;

namespace QMgrExtendAPI
{
    /// <summary>
    /// Entry point handed to add-on modules; GetQueue returns one wrapper a queue, so asking
    /// again adds no second subscription.
    /// </summary>
    public class QMExtendAPI_impl : QMExtendAPI
    {
        public event System.Action OnQMStopped;
        public void QM_Stopped()
        {
            OnQMStopped?.Invoke();
        }

        CallQueue QMExtendAPI.GetQueue(string dn)
        {
            var q = Globals.FindQueueByDNNumber(dn);
            if (q == null)
                return null;
            // The wrapper is cached on the CallsQ itself, so later calls return the same object;
            // an unknown DN yields null.
            return q.ExtendAPIQueue ?? (q.ExtendAPIQueue = new CallQueue(q));
        }

        public void CacheFiles(String[] file_names)
        {
            VCEHostPlugIn.CacheFiles(file_names);
        }

        public void LogError(String plugin_name, String msg)
        {
            // Appears in the log as "PlugIn[name] ERROR: msg" at the PluginError entry's level.
            QLog.Print(LogEntry.Id.PluginError, plugin_name, msg);
        }

        public void LogInfo(String plugin_name, String msg)
        {
            QLog.Print(LogEntry.Id.PluginInfo, plugin_name, msg);
        }

        public void LogTrace(String plugin_name, String msg)
        {
            QLog.Print(LogEntry.Id.PluginTrace, plugin_name, msg);
        }
    }
}
