/*
 * Picks one agent to poll for a call by lowest TotalTalkTime, skipping agents that are
 * unavailable, already offered this call, or whose ReserveForPoll returns false. Ids of offered
 * agents collect in the caller's state set, and the chosen agent's id is added before returning.
 * When a pass finds nobody, the set is emptied and an empty list returned, so the following call
 * begins again from the least-talking agent.
 */
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_LeastTalk : IPollStrategy
    {
        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }
        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> list = new List<QAgent>();
            if (index.set == null)
                index.set = new HashSet<int>();
            var sorted_list = agents.OrderBy(qa => qa.TotalTalkTime); // Ascending by TotalTalkTime
            foreach (var qa in sorted_list)
            {
                if (qa.IsAvailableForPoll)
                {
                    if (index.set.Contains(qa.AgentId))
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LeastTalk check: agent {0} has been polled for this call already, TT = {1}", qa.ToString(), qa.TotalTalkTime));
                        continue; // skip
                    }
                    else if (!qa.ReserveForPoll())
                    {
                        continue; // skip
                    }
                    else
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LeastTalk check: agent {0} is selected, TT = {1}", qa.ToString(), qa.TotalTalkTime));
                        list.Add(qa);
                        index.set.Add(qa.AgentId);
                        return list; // add the first one from the list
                    }
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("LeastTalk check: agent {0} is not available, TT = {1}", qa.ToString(), qa.TotalTalkTime));
                }
            }
            // set is completelly fetched
            index.set.Clear();
            return list;
        }


        int IPollStrategy.GetMaxAgentsInPoll()
        {
            // Select never returns more than one agent, matching this limit.
            return 1;
        }
        string IPollStrategy.Name()
        {
            return "Least Talk";
        }
    }
}
