/*
 * Picks one agent to poll for a call, preferring the lowest TotalServiced count among agents that
 * are available and not yet polled for this call. The per-call state passed in by ref records
 * which agent ids were already offered, so repeated Select calls walk through the agents in
 * ascending order. Once no agent can be picked, that record is cleared so the next round starts
 * over.
 */
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_FewestAnswered : IPollStrategy
    {
        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }
        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> list = new List<QAgent>();
            if (index.set == null)
                index.set = new HashSet<int>();
            // OrderBy is stable, so agents with equal counts keep their list order. Example: A=3,
            // B=1, C=5 gives B, then A, then C on successive calls, then an empty result that
            // resets the round.
            var sorted_list = agents.OrderBy(qa => qa.TotalServiced); // Ascending by TotalServiced
            foreach (var qa in sorted_list)
            {
                if (qa.IsAvailableForPoll)
                {
                    if (index.set.Contains(qa.AgentId))
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("FewestAnsw check: agent {0} has been polled for this call already, CA = {1}", qa.ToString(), qa.TotalServiced));
                        continue; // skip
                    }
                    else if (!qa.ReserveForPoll())
                    {
                        // A failed reservation is not recorded in the set, so the same agent is
                        // tried again on the next Select.
                        continue; // skip
                    }
                    else
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("FewestAnsw check: agent {0} is selected, CA = {1}", qa.ToString(), qa.TotalServiced));
                        list.Add(qa);
                        index.set.Add(qa.AgentId);
                        return list; // add the first one from the list
                    }
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("FewestAnsw check: agent {0} is not available, CA = {1}", qa.ToString(), qa.TotalServiced));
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
            return "Fewest Answered";
        }
    }
}
