/*
 * Picks agents for a poll by hunting through the queue's agent list in order, starting where the
 * previous call stopped, so successive polls rotate the first agent offered. The start position
 * lives in the caller-owned StrategyQCState passed by reference, and each agent returned has
 * already been reserved through ReserveForPoll.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_HuntOrdered : IPollStrategy
    {
        int _max_agents;

        public PS_HuntOrdered(int max)
        {
            _max_agents = max;
        }

        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }

        /// <summary>
        /// Scans from index to the end of the list, then wraps from 0 up to index, and stops once
        /// _max_agents agents are reserved. Example: 5 agents, index 3, max 2, agents 3 and 4 free:
        /// both are taken and index becomes (4+1)%5 = 0.
        /// </summary>
        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> result = new List<QAgent>();
            if (agents.Count < 1)
            {
                return result;
            }
            try
            {
                QAgent[] qagents = agents.ToArray();
                for (int i = index.index; i < agents.Count; i++)
                {
                    if (i>=qagents.Length)
                    {    // Agents were removed from the list, so we just stop here, float index of strategy is good enough 
                        index.index = i;
                        break;
                    }
                    QAgent agent = qagents[i];
                    if (agent.IsAvailableForPoll && agent.ReserveForPoll())
                    {
                        result.Add(agent);
                        if (result.Count >= _max_agents)
                        {
                            index.index = (i + 1)%agents.Count;
                            return result;
                        }
                    }
                }
                for (int i = 0; i < index.index; i++)
                {
                    if (i >= qagents.Length)
                        break;
                    QAgent agent = qagents[i];
                    if (agent.IsAvailableForPoll && agent.ReserveForPoll())
                    {
                        result.Add(agent);
                        if (result.Count >= _max_agents)
                        {
                            index.index = (i + 1) % agents.Count;
                            return result;
                        }
                    }
                }
            }
            catch (Exception) { }
            // Reached when fewer than _max_agents were found or the scan threw; the start just
            // moves on by one. Example: 4 agents, index 1 becomes 2.
            index.index = (index.index + 1) % agents.Count;
            return result;
        }

        int IPollStrategy.GetMaxAgentsInPoll()
        {
            return _max_agents;
        }

        string IPollStrategy.Name()
        {
            return "Hunt Ordered (" + _max_agents.ToString() + ")";
        }
    }
}
