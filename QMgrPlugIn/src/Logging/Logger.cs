/*
 * Fans each log call out to the registered LogQueues. Print looks up the entry, builds the prefix
 * and text once, and hands the same string to every queue whose level filter accepts it. QLog
 * wraps one process-wide Logger so callers need no instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Logging
{
    public class Logger
    {
        List<LogQueue> log_qs = new List<LogQueue>();
	    /// <summary>
	    /// Prefix columns are the local timestamp, the six-digit Id value, the SvrClass name
	    /// right-aligned in four characters, a two-digit level number and a four-digit managed
	    /// thread id. For example, NewQCallIn shows as |100005|.
	    /// </summary>
	    public string format_="{0:yy/MM/dd HH:mm:ss.fff}|{1:000000}|{2,4}|{3:00}|{4:0000}|: ";
  
        ~Logger()
        {
            Stop();
        }
        public void AddChannel( LogQueue lq)
        {
            log_qs.Add(lq);
            lq.start();
        }
        public void Print(LogEntry.Id id, params object[] args)
        {
            // With no queues there is no entry lookup and no formatting.
            if(log_qs.Count == 0)
                return;

            LogEntry logEntry = LogEntry.Entry( id);
            String msg = String.Format(format_, DateTime.Now, (int)id, logEntry.Severity, (int)logEntry.Level, Environment.CurrentManagedThreadId);
            msg += logEntry.Format(args);

            foreach( LogQueue entryConsumer in log_qs) {
                if(entryConsumer.accepts(logEntry)) {
                    entryConsumer.put(msg);
                }
            }
        }
        public void Stop()
        {
            foreach( LogQueue lq in log_qs) {
                lq.stop();
            }
        }
    }


    public static class QLog
    {
        static Logger main_log = new Logger();
        
        public static void AddChannel( LogQueue lq)
        {
            main_log.AddChannel(lq);
        }
        
        public static void Print(LogEntry.Id id, params object[] args)
        {
            main_log.Print(id, args);
        }

        public static void Stop()
        {
            main_log.Stop();
        }
    }
}
