/*
 * Picks up to _max_sel agents at random from those free to be polled. Every available agent is
 * reserved first, the chosen ones are drawn from that pool, and the agents left in the pool are
 * unreserved again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QMgrPlugIn
{
    class PS_HuntRandom : IPollStrategy
    {
        int _max_sel;
        private Random rnd = new Random();

        public PS_HuntRandom(int max)
        {
            _max_sel = max;
        }

        void IPollStrategy.Initialize(LinkedList<QAgent> agents)
        {
        }

        List<QAgent> IPollStrategy.Select(LinkedList<QAgent> agents, ref StrategyQCState index)
        {
            List<QAgent> result = new List<QAgent>();
            List<QAgent> av_agents = new List<QAgent>();
            try
            {
                foreach (QAgent qa in agents)
                    if (qa.IsAvailableForPoll && qa.ReserveForPoll())
                        av_agents.Add(qa);
                // Each pick is removed from the pool, so no agent is chosen twice; the loop ends
                // early when the pool runs dry.
                for (int i = 0; i < _max_sel && av_agents.Count > 0; i++)
                {
                    int ix = rnd.Next(av_agents.Count);
                    result.Add(av_agents[ix]);
                    av_agents.RemoveAt(ix);
                }
                av_agents.All(qa => qa.Unreserve());
            }
            catch (InvalidOperationException)
            {
                // A list that changes while it is enumerated throws InvalidOperationException;
                // agents still in the pool are released, while those already moved into result
                // stay reserved and are returned.
                foreach (QAgent qa in av_agents)
                    qa.Unreserve();
            }
            return result;
        }

        int IPollStrategy.GetMaxAgentsInPoll()
        {
            return _max_sel;
        }

        string IPollStrategy.Name()
        {
            return "Hunt Random (" + _max_sel.ToString() + ")";
        }
    }
}
