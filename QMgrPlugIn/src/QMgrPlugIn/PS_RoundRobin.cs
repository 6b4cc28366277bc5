/*
 * Selects up to a configured number of agents per poll, rotating through the agent list so each
 * Select resumes after the last agent it examined.
 */
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_RoundRobin : IPollStrategy
    {
        /// <summary>
        /// Count of agents to skip at the start of the list; every agent examined advances it.
        /// </summary>
        private int _last_pos;
        private int _max_sel;
        public PS_RoundRobin(int max)
        {
            _last_pos = 0;
            _max_sel = max;
        }
        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
            _last_pos = 0;
        }
        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> list = new List<QAgent>();
            List<QAgent> one = agents.Skip(_last_pos).ToList();
            foreach (QAgent qa in one)
            {
                _last_pos++; // catch next later
                if (qa.IsAvailableForPoll && qa.ReserveForPoll())
                {
                    list.Add(qa);
                    if (list.Count >= _max_sel)
                        return list;
                }
            }
            _last_pos = 0;
            // Wraps around to the agents before the start position, counting _last_pos from zero
            // again. Example: five agents, start 3, limit 1, agents 3 and 4 unavailable, agent 0
            // reserved: _last_pos ends at 1, so the next Select starts at agent 1.
            List<QAgent> two = agents.Except(one).ToList();
            foreach (QAgent qa in two)
            {
                _last_pos++;
                if (qa.IsAvailableForPoll && qa.ReserveForPoll())
                {
                    list.Add(qa);
                    if (list.Count >= _max_sel)
                        return list;
                }
            }
            return list;
        }
        int IPollStrategy.GetMaxAgentsInPoll()
        {
            return _max_sel;
        }
        string IPollStrategy.Name()
        {
            return string.Concat("Round Robin (", _max_sel.ToString(), ")");
        }
    }
}
