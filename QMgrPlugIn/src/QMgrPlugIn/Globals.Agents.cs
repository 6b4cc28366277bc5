using System.Collections.Generic;
using System.Linq;

using SOLLAVEX.Configuration;
using Logging;

namespace QMgrPlugIn
{
    public static partial class Globals
    {

        /// <summary>
        /// Registry of agents keyed by Agent.UID, the object's hash code. Every access takes the
        /// dictionary's own lock.
        /// </summary>
        static Dictionary<int, Agent> _agents = new Dictionary<int, Agent>();

        internal static Agent CreateAgent(DN agdn)
        {
            // Agents are matched by extension number, so a second call for the same DN returns the
            // existing agent.
            Agent ag;
            lock (_agents)
            {
                ag = FindAgentByDN(agdn);
                if (ag != null)
                    return ag;

                // DN integrity is guaranteed at Initialize time
                ag = new Agent(agdn);
                // The lookup and the insert share one lock, so concurrent calls for the same
                // DN yield a single agent.
                _agents.Add(ag.UID, ag);
            }
            // Called outside the lock; it only schedules the monitor's first config read.
            ag.Initialize();
            return ag;
        }

        internal static Agent Agent(int uid)
        {
            lock (_agents)
            {
                if (_agents.ContainsKey(uid))
                    return _agents[uid];
            }
            return null;
        }

        internal static Agent FindAgentByDN(DN agdn)
        {
            lock (_agents)
            {
                foreach (Agent agent in _agents.Values)
                {
                    if (agent.Number == agdn.Number) // we may investigate other attributes of the DN
                        return agent;
                }
            }
            return null;
        }

        internal static void RemoveAgent(int ag_uid)
        {
            lock (_agents)
            {
                _agents.Remove(ag_uid);
            }
        }

        internal static List<Agent> GetAllAgents()
        {
            lock (_agents)
            {
                // Returns a copy, so callers can iterate while agents are added or removed.
                return _agents.Values.ToList();
            }
        }
    }
}
