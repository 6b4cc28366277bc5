/*
 * Represents one agent's place in one queue. It keeps the pair's statistics snapshot and ids, and
 * reads live state from the shared Agent found through Globals.Agent(AgentId), returning fixed
 * fallbacks once that agent is gone. Queue code reserves, marks servicing and reports serviced or
 * rejected through it, which forwards to the Agent and logs. Login changes pushed by QACfgMonitor
 * stamp login and logout times and add up logged-in time in the snapshot.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using SOLLAVEX.Configuration;
using Logging;

namespace QMgrPlugIn
{
    public class QAgent
    {
        /// <summary>
        /// Every live property resolves the Agent through this id, so after Globals.RemoveAgent
        /// they return their fallback values.
        /// </summary>
        internal int AgentId { get; private set; }  // hashcode of the monitoring Agent
        internal int QueueId { get; private set; }
        internal AgSnapshot Stats { get; private set; }
        internal string Name { get; private set; } // Name@Queue
        internal string QNumber { get; private set; }
        internal string ANumber { get; private set; }

        internal SOLLAVEX.Configuration.DN DNCfg
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                if (ag == null)
                    return null;
                return ag.DNCfg;
            }
        }

        internal string DialingNumber
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                // A removed agent yields the literal "endcall" instead of a number.
                if (ag == null)
                    return "endcall";
                return ag.DialNumber;
            }
        }

        internal Agent.Availability AvailState
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                if (ag != null)
                    return ag.IsAvailableForPoll(QueueId);
                else
                    return Agent.Availability.NotMember;
            }
        }

        internal int ReservedFor_dbg
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                if (ag == null)
                    return 0;
                return ag.ReservedForDbg;
            }
        }

        public bool IsAvailableForPoll
        {
            // True only for Avail; any other state, or a missing agent, means not pollable.
            get { Agent ag = Globals.Agent(AgentId); return ag == null ? false : (ag.IsAvailableForPoll(QueueId) == Agent.Availability.Avail); }
        }

        public bool IsOnCall
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                // InCallsCount returns -1 without configuration, which counts as not on call here.
                return ag == null ? false : (ag.InCallsCount > 0);
            }
        }

        public bool IsRecording
        {
            get
            {
                if (DNCfg == null)
                    return false;
                Extension extn = DNCfg as Extension;
                return (extn != null) ? extn.RecordCalls : false;
            }
        }

        public bool IsLoggedIn()
        {
            Agent ag = Globals.Agent(AgentId);
            return ag == null ? false : ag.IsLoggedInForQ(QueueId);
        }

        public bool IsServicing
        {
            get
            {
                Agent ag = Globals.Agent(AgentId);
                return (ag != null) ? ag.IsServicing : false;
            }
        }


        internal QAgent(Agent agent, CallsQ cq)
        {
            AgentId = agent.UID;
            QueueId = cq.UID;
            QNumber = cq.Number;
            ANumber = agent.Number;
            Name = agent.Number + "@" + cq.Number;
            // The name and snapshot use the numbers held at construction; a later
            // Agent.OnDNNumberChanged does not alter them.
            Stats = new AgSnapshot(cq.Number, agent.Number);
        }

        /// <summary>
        /// Starts a fresh snapshot but carries over last login, last logout and total logged-in
        /// time, then publishes it.
        /// </summary>
        internal void ResetStats()
        {
            AgSnapshot newstat = new AgSnapshot(QNumber, ANumber);
            newstat.SetCounter(QStatMgr.ACounters.LastLogInUtc, Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc));
            newstat.SetCounter(QStatMgr.ACounters.LastLogOutUtc, Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc));
            newstat.SetCounter(QStatMgr.ACounters.TotalLoggedInTime, Stats.GetCounter(QStatMgr.ACounters.TotalLoggedInTime));
            Stats = newstat;
            Stats.Update();
        }

        internal  bool ReserveForPoll()
        {
            Agent ag = Globals.Agent(AgentId);
            if (ag == null)
                return false;
            // The reservation is made under this queue's id, so other queues see ReservedForPoll
            // until it is released.
            return ag.Reserve(QueueId);
        }

        internal bool Unreserve()
        {
            Agent ag = Globals.Agent(AgentId);
            if (ag == null)
                return false;
            // Reports true whenever the agent exists, whether or not this queue held the
            // reservation.
            ag.Unreserve(QueueId);
            return true;
        }

        internal void Servicing(QCall qc)
        {
            Agent ag = Globals.Agent(AgentId);
            if (ag != null)
            {
                ag.Servicing(qc.InCallGUID);
            }
            QLog.Print(LogEntry.Id.AgentIsServicing, ToString(), qc.InCallGUID);
        }

        internal void Serviced(QCall qc)
        {
            Agent ag = Globals.Agent(AgentId);
            if (ag != null)
            {
                // The owner queue supplies the wrap-up time that Agent.Serviced holds the agent
                // for.
                ag.Serviced(qc.InCallGUID, qc.OwnerQueue);
            }
            QLog.Print(LogEntry.Id.AgentDoneServicing, ToString(), qc.InCallGUID);
        }

        internal void Rejected(QCall qc)
        {
            Agent ag = Globals.Agent(AgentId);
            if (ag != null)
            {
                ag.Rejected(qc.InCallGUID);
            }
            QLog.Print(LogEntry.Id.AgentDroppedBeforeService, ToString(), qc.InCallGUID);
        }

        internal long WaitingInQueue
        {
            get
            {
                try
                {
                    // Waiting time is measured in ticks from the later of last login and last
                    // service. For example, login at 1000 and service at 5000 gives now minus
                    // 5000. Any failure reads as 0.
                    long logged_in = Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc);
                    long last_served = Stats.GetCounter(QStatMgr.ACounters.LastServicedUtc);
                    long now = DateTime.UtcNow.Ticks;
                    if (logged_in > last_served)
                        return now - logged_in;
                    else
                        return now - last_served;
                }
                catch (Exception)
                {
                    // ignored
                }
                return 0;
            }
        }

        internal long TotalTalkTime
        {
            get { return Stats.GetCounter(QStatMgr.ACounters.TotalTalkTime); }
        }

        internal long TotalServiced
        {
            get { return Stats.GetCounter(QStatMgr.ACounters.TotalCallsServiced); }
        }

        public override string ToString()
        {
            return "QA:" + Name;
        }

        #region async APIs

        internal void OnQueueMembershipChanged(CallsQ cq, bool is_member)
        {
            if (is_member)
            {
                // Logs the position the queue reports for this agent.
                QLog.Print( LogEntry.Id.AgentPlaced, ToString(), cq.ToString(), cq.GetAgentsPosition(this));
            }
            else
            {
                QLog.Print(LogEntry.Id.AgentRemoved, ToString(), cq.ToString());
            }
            Agent ag = Globals.Agent(AgentId);
            // Reruns the agent's configuration recompute so membership and login state follow the
            // change.
            if (ag != null)
                ag.Update();
        }

        internal void OnLoginStatusChanged(int quid, bool logged_in)
        {
            // A login stamps LastLogInUtc only if the agent was logged out or never logged in, so
            // repeated login events keep the first stamp. A logout stamps only if the agent was
            // logged in, and adds the session length. Example: login at tick 1000 and logout at
            // 6000 adds 5000 to TotalLoggedInTime.
            long lastin = Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc);
            long lastout = Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc);
            if (logged_in)
            {
                if (lastout >= lastin || lastin == 0)
                {
                    Stats.SetCounter(QStatMgr.ACounters.LastLogInUtc, DateTime.UtcNow.Ticks);
                }
                Utilities.AgentLogInfo(QNumber, ANumber, true);
            }
            else
            {
                if (lastin >= lastout)
                {
                    Stats.SetCounter(QStatMgr.ACounters.LastLogOutUtc, DateTime.UtcNow.Ticks);
                    if (lastin > 0)
                    {
                        Stats.AddCounter(QStatMgr.ACounters.TotalLoggedInTime, DateTime.UtcNow.Ticks - lastin);
                    }
                }
                Utilities.AgentLogInfo(QNumber, ANumber, false);
            }
            // Both branches end by publishing the snapshot, because the AgSnapshot set and add
            // wrappers do not call Update themselves.
            Stats.Update();
        }

        #endregion

    }
}
