/*
 * Picks one agent to poll for a call, favouring the largest WaitingInQueue value, and logs the
 * full ordering first. Available agents not yet listed in the call's state set are tried in that
 * order, and the first one whose ReserveForPoll succeeds is returned and its id stored. A pass
 * that finds nobody clears the set and returns an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_LongestWaiting : IPollStrategy
    {
        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }
        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> list = new List<QAgent>();
            // sorted_list is a deferred query, so the debug loop and the selection loop below each
            // sort the agents afresh.
            var sorted_list = agents.OrderByDescending(qa => qa.WaitingInQueue); // Descending by WaitingInQueue
            if (index.set == null)
                index.set = new HashSet<int>();

            {   // debug
                // Builds one line listing every agent with its waiting time in descending order,
                // regardless of availability.
                string debug = "Waiting times in order: [";
                foreach (var qa in sorted_list)
                {
                    debug += qa.ToString() + "("  + qa.WaitingInQueue.ToString() + ") ";
                }
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, debug);
            }
            
            foreach (var qa in sorted_list)
            {
                if (qa.IsAvailableForPoll)
                {
                    if (index.set.Contains(qa.AgentId))
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LongestWaiting check: agent {0} has been polled for this call already, WT = {1}", qa.ToString(), qa.WaitingInQueue));
                        continue; // skip
                    }
                    else if (!qa.ReserveForPoll())
                    {
                        continue; // skip
                    }
                    else
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LongestWaiting check: agent {0} is selected, WT = {1}", qa.ToString(), qa.WaitingInQueue));
                        list.Add(qa);
                        // Recording the id makes the next Select for this call move on to the
                        // next-longest waiter.
                        index.set.Add(qa.AgentId);
                        return list; // add the first one from the list
                    }
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LongestWaiting check: agent {0} is not available, WT = {1}", qa.ToString(), qa.WaitingInQueue));
                }
            }
            // set is completelly fetched
            index.set.Clear();
            return list;
        }
        int IPollStrategy.GetMaxAgentsInPoll()
        {
            return 1;
        }
        string IPollStrategy.Name()
        {
            return "Longest Waiting";
        }
    }
}
