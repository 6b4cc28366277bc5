/*
 * Runs one background thread that matches waiting poll requests with free agents. AddRequest
 * appends a PollRequest to the priority or the normal list and signals the event; the thread wakes
 * on that signal or after 500 ms and runs the priority list before the normal one, so priority
 * calls get first pick of agents in each pass. Both lists are shared with other threads and are
 * locked on the list object for every read or change. Start must be called before requests are
 * served, and Stop ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace QMgrPlugIn
{
    static class PollProcessor
    {
        static Thread _thread = new Thread(Thread);
        static EventWaitHandle _wait = new EventWaitHandle(false, EventResetMode.AutoReset);
        static bool _stop = false;
        static LinkedList<PollRequest> _priority_queue = new LinkedList<PollRequest>();
        static LinkedList<PollRequest> _normal_queue = new LinkedList<PollRequest>();

        static DateTime _last_report = DateTime.UtcNow;
        /// <summary>
        /// Seconds between state reports; a report is only written from Idle, which runs only after
        /// a 500 ms wait passes with no signal.
        /// </summary>
        static uint ReportPeriod { get { return 10; } }
        
        
        // -----------
        internal static void Start()
        {
            _thread.Name = "PollProcessor";
            _thread.Start();
        }

        // -----------
        internal static void Stop()
        {
            // Setting the event wakes the thread at once so it sees _stop; Join then waits at most
            // 3 s for the loop to finish.
            _stop = true;
            _wait.Set();
            _thread.Join(3000);
        }
        
        // -----------
        static void Thread()
        {
            Logging.QLog.Print(Logging.LogEntry.Id.ThreadStarts, "PollProcessor's");

            while (!_stop)
            {
                // A timeout means no new request arrived; the lists are still processed
                // afterwards, so requests waiting for agents are retried about every 500 ms.
                if (!_wait.WaitOne(500))
                {   // Timeout
                    Idle();
                }
                else
                    _wait.Reset();
                try
                {
                    ProcessReqQueue(ref _priority_queue);
                    ProcessReqQueue(ref _normal_queue);
                }
                catch (Exception ex)
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.Exception, "PollProc.Thread", ex.ToString());
                }
            }
            Logging.QLog.Print(Logging.LogEntry.Id.ThreadStops, "PollProcessor's");
        }

        // -----------
        private static void ProcessReqQueue(ref LinkedList<PollRequest> RQ)
        {
            // Works on a snapshot so the lock is not held while agents are dialed; requests added
            // meanwhile wait for the next pass.
            PollRequest[] requests;
            lock (RQ)
            {
                requests = RQ.ToArray();
            }
            if(requests == null || requests.Length < 1)
                return;

            // Hash codes of queues that returned no agents in this pass; later requests on the
            // same queue skip selection. The set is rebuilt on each call, so the normal pass
            // queries every queue afresh.
            HashSet<int> saturated = new HashSet<int>();

            foreach (PollRequest pr in requests)
            {
                if (pr.Completed)
                {
                    // Completed requests leave the shared list here.
                    lock (RQ) { RQ.Remove(pr); }
                    continue;
                }
                var queue = pr.GetOwnerQueue();

                if(saturated.Contains(queue.GetHashCode()))
                    continue;
                
                if (pr.WillAcceptAgentsInPoll())
                {
                    List<QAgent> available_agents = queue.SelectAgentsForPoll(pr.QueueCall);
                    bool saturate = false;
                    if (available_agents.Count == 0)
                    {   // no agents, can't poll at all. Let's see if queue is unattended
                        if (queue.IsUnattended)
                        {
                            queue.OnUnattended();
                        }
                    }
                    else
                    {
                        // The request takes the agents it can dial and removes them from the list;
                        // the agents left over are released back to the queue.
                        pr.AddAgentsToPoll(ref available_agents);
                        if (available_agents.Count > 0)
                            queue.ReleaseAgents(available_agents);
                        
                        // A queue that gave agents stays open for the next request in this pass.
                        saturate = true;
                    }
                    if (!saturate)
                        saturated.Add(queue.GetHashCode());
                }
            }
           
        }

        // -----------
        private static void Idle()
        {
            // Example: with ReportPeriod 10, a timeout 10.4 s after the last report prints one and
            // restarts the count.
            if ((DateTime.UtcNow - _last_report).TotalSeconds > ReportPeriod)
            {
                _last_report = DateTime.UtcNow;
                PrintReport();
            }
        }
        // -----------
        private static void PrintReport()
        {
            PollRequest[] requests = null;
            lock (_priority_queue)
            {
                requests = _priority_queue.ToArray();
            }

            int totreq = 0, actreq = 0;
            string report = "Poll processor state:\n";
            // The priority section appears only when it has requests; the normal section is always
            // written.
            if (requests != null && requests.Length != 0)
            {
                report += "=Priority requests:\n";
                for (int i = 0; i < requests.Length; i++)
                {
                    totreq++;
                    report += "  * " + requests[i].ToString() + "\n";
                    if (requests[i].IsActive)
                        actreq++;
                }
                report += string.Format("=Total: {0} requests / {1} active\n", totreq, actreq);
            }

            lock (_normal_queue)
            {
                requests = _normal_queue.ToArray();
            }
            report += "=Normal requests:\n";
            totreq = 0; actreq = 0;
            for (int i = 0; i < requests.Length; i++)
            {
                totreq++;
                report += "  * " + requests[i].ToString() + "\n";
                if (requests[i].IsActive)
                    actreq++;
            }
            report += string.Format("=Total: {0} requests / {1} active\n", totreq, actreq);
            Logging.QLog.Print(Logging.LogEntry.Id.Statistics, report);
        }

        // -----------
        internal static LinkedListNode<PollRequest> AddRequest(QCall qc, bool priority)
        {
            PollRequest pr = new PollRequest(qc);
            LinkedListNode<PollRequest> node = null;
            if (priority)
            {
                lock (_priority_queue)
                {
                    // AddLast keeps arrival order, so within each list older requests are served
                    // first.
                    node = _priority_queue.AddLast(pr);
                }
            }
            else
            {
                lock (_normal_queue)
                {
                    node = _normal_queue.AddLast(pr);
                }
            }
            _wait.Set();
            return node;
        }
    }
}
