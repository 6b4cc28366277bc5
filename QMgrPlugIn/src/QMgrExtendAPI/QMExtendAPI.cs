/*
 * Service interface offered to extensions: stop notification, queue lookup by DN, prompt caching,
 * and per-plugin error, info and trace logging.
 */
using System;
using System.Runtime.CompilerServices;

namespace QMgrExtendAPI 
{
    public interface QMExtendAPI
    {
        event Action OnQMStopped;
        CallQueue GetQueue(string dn);
        void CacheFiles(string[] file_names);
        void LogError(string plugin_name, string msg);
        void LogInfo(string plugin_name, string msg);
        void LogTrace(string plugin_name, string msg);
    }
}
