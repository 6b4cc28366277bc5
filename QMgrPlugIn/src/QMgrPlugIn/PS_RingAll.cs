/*
 * Selects agents for a poll by walking the queue's agent list from its head and reserving each
 * available agent until _max_agents are held. The start never moves, so agents near the head of
 * the list are offered first on every call.
 */
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_RingAll : IPollStrategy
    {
        int _max_agents;

        public PS_RingAll(int max_agnts)
        {
            _max_agents = max_agnts;
        }

        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }

        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> result = new List<QAgent>();

            foreach (QAgent agt in agents)
            {
                if (agt.IsAvailableForPoll && agt.ReserveForPoll())
                {
                    result.Add(agt);
                    // Stops at the cap so no more agents are reserved than the poll can use.
                    if (result.Count >= _max_agents)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        int IPollStrategy.GetMaxAgentsInPoll()
        {
            return _max_agents;
        }

        string IPollStrategy.Name()
        {
            return "RingAll (" + _max_agents.ToString() + ")";
        }
    }
}
