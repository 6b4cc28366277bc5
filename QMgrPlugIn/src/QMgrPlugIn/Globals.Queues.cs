/*
 * Registry of call queues keyed by the hash code of their configuration object, with each access
 * guarded by a lock on the dictionary. The keys are the queue ids that Agent, QAgent and
 * QACfgMonitor pass around.
 */
using System.Collections.Generic;

using Logging;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
    public static partial class Globals
    {

        static Dictionary<int, CallsQ> _queues = new Dictionary<int, CallsQ>();

        internal static CallsQ CreateQueue(Queue qcfg)
        {
            CallsQ cq = new CallsQ(qcfg);
            lock (_queues)
            {
                // A later config with the same key replaces the earlier CallsQ.
                _queues[qcfg.GetHashCode()] = cq; // always overwrite (update)
            }
            return cq;
        }

        internal static CallsQ Queue(int uid)
        {
            lock (_queues)
            {
                if (_queues.ContainsKey(uid))
                    return _queues[uid];
            }
            return null;
        }

        internal static int FindQueueIdByDNNumber(string qnum)
        {
            lock (_queues)
            {
                foreach (int qid in _queues.Keys)
                {
                    if ( _queues[qid].Number == qnum)
                        return qid;
                }
            }
            // 0 means no queue has that number; FindQueueByDNNumber relies on that.
            return 0;
        }

        internal static CallsQ FindQueueByDNNumber(string qnum)
        {
            int id = FindQueueIdByDNNumber(qnum);
            // The second lookup takes the lock again, so a queue removed in between yields null.
            return id == 0 ? null : Queue(id);
        }

        internal static List<CallsQ> GetAllQueues()
        {
            lock (_queues)
            {
                // Returns a copy so callers can iterate without holding the lock.
                return new List<CallsQ>(_queues.Values);
            }
        }

        internal static void RemoveQueue(int q_uid)
        {
            lock (_queues)
            {
                _queues.Remove(q_uid); // no worries if it fails
            }
        }

        internal static int GetQueueCount()
        {
            lock (_queues)
            {
                return _queues.Count;
            }
        }
    }
}
