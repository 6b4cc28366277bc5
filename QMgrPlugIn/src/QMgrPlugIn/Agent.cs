/*
 * Models one extension shared by the queues it serves, joining the configuration kept by its
 * QACfgMonitor with polling state: the reserving queue, whether it is servicing, and when it may
 * take calls again. A queue checks IsAvailableForPoll, reserves, marks Servicing, and ends with
 * Serviced or Rejected, which set a hold before the next poll can succeed. The monitor writes
 * Dialable, the dial numbers and Number back into this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SOLLAVEX.Configuration;
using Logging;
using System.Text;

namespace QMgrPlugIn
{
    // Used with Visual Studio debug-mode for GUI viewing
    [System.Diagnostics.DebuggerDisplay("{Number}")]
    public class Agent
    {
        internal int UID { get { return GetHashCode(); } } // use OjbectHash as unique ID
        internal string Number { get; private set; }
        internal enum Availability { Avail, Unregistered, NotMember, LoggedOut, OnCall, TempNotAvail, ReservedForPoll, WrapsUp };
        /// <summary>
        /// Holds the id of the reserving queue; 0 means no queue holds the agent.
        /// </summary>
        int _reserved = 0;
        internal bool Reserved { get { lock (this) { return _reserved != 0; } } }
        internal bool IsServicing { get; private set; }
        /// <summary>
        /// UTC ticks before which polling reports WrapsUp; 0 means no hold is pending.
        /// </summary>
        long _avail_at = 0; // tricky sequence to get agents back to wait queue - use avail-at-time

        internal string _phone_num = ""; // dial this on polling if dialable (is registered and not forwarded to ext)
        internal string _fwd_num = ""; // dial this on polling if not IsPhoneRegistered OR forward is active

        private QACfgMonitor _cfg_mon;
        internal bool Dialable { get; set; } // availability for polling
        /// <summary>
        /// Uses the forward number only while the monitor reports forwarding and the
        /// ALLOWFWDTOEXTFROMGRP global parameter is nonzero; otherwise it uses the extension's own
        /// number.
        /// </summary>
        internal string DialNumber { get { return _cfg_mon.IsForwardingOn && QCfgMgr.GetGlobalParamInt("ALLOWFWDTOEXTFROMGRP", 0) != 0 ? _fwd_num : _phone_num; } }

        internal SOLLAVEX.Configuration.DN DNCfg { get { return _cfg_mon.DNCfg; } }

        internal Agent(DN dn)
        {
            _cfg_mon = new QACfgMonitor(UID, dn);
            _phone_num = Number = dn.Number;
        }

        internal void Initialize()
        {
            // Defers the monitor's first configuration read to the scheduler. That read looks this
            // agent up in Globals, so CreateAgent calls this only after adding the agent.
            Scheduler.ScheduleTaskIn(_cfg_mon.Initialize, 10);
        }

        internal void Update()
        {
            _cfg_mon.Update();
        }

        internal Availability IsAvailableForPoll(int qid)
        {
            try
            {
                // The checks run in a fixed order and the first failing one decides the result; an
                // agent on a call and also reserved by another queue reports OnCall.
                if (_avail_at != 0)
                {
                    // Once the hold time has passed it is cleared, so later polls skip this check.
                    if (_avail_at > DateTime.UtcNow.Ticks)
                        return Availability.WrapsUp;
                    else
                        _avail_at = 0;
                }
                if (!Dialable)
                    return Availability.Unregistered;
                if (!_cfg_mon.IsMemberOf(qid))
                    return Availability.NotMember;
                if (!IsLoggedInForQ(qid))
                    return Availability.LoggedOut;
                if (InCallsCount != 0)
                    return Availability.OnCall;
                if (IsServicing) // we handle rejection from service state in the QueueMgr
                    return Availability.TempNotAvail;
                // Example: with the agent reserved by queue 5, a poll from queue 5 gets Avail and
                // one from queue 7 gets ReservedForPoll.
                if (_reserved != 0 && _reserved != qid) // race-prone
                    return Availability.ReservedForPoll;
            }
            catch (Exception e)
            {
                QLog.Print(LogEntry.Id.Exception, "QA.IsAvailForPoll", e);
                // Any failure in the checks makes the agent look like a non-member, so the poll
                // passes it over.
                return Availability.NotMember;
            }
            return Availability.Avail;
        }

        internal bool IsLoggedInForQ(int qid)
        {
            try
            {
                CallsQ cq = Globals.Queue(qid);
                if (cq == null || !_cfg_mon.IsLoggedFor(cq.Number))
                    return false;
                return true;
            }
            catch (Exception e)
            {
                QLog.Print(LogEntry.Id.Exception, "QA.IsAvailForPoll", e);
                return false;
            }
        }

        // this IS an expensive call to run in the avail/poll loop, because some extra
        // interrogation of the API might take place. the cost is unmeasured yet, however.
        internal int InCallsCount
        {
            get 
            {
                // Returns -1 without configuration. IsAvailableForPoll treats any nonzero count as
                // OnCall, while QAgent.IsOnCall counts only values above zero.
                if (_cfg_mon == null || _cfg_mon.DNCfg == null)
                    return -1;
                return _cfg_mon.DNCfg.GetActiveConnections().Length;
            }
        }

        /// <summary>
        /// Succeeds only when no queue holds the agent; a second call from the same queue also
        /// returns false.
        /// </summary>
        internal bool Reserve(int qid)
        {
            lock (this)
            {
                if (_reserved == 0)
                {
                    _reserved = qid;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears only a reservation held by the same queue, so one queue cannot release another's.
        /// </summary>
        internal void Unreserve(int qid)
        {
            lock (this)
            {
                if (_reserved == qid)
                    _reserved = 0;
            }
        }

        internal int ReservedForDbg
        {
            get
            {
                lock (this) { return _reserved; }
            }
        }

        internal void Servicing(string qcall_id)
        {
            IsServicing = true;
        }

        internal void Serviced(string qcid, CallsQ cq)
        {
            // Example: with WrapupTime 20, polls report WrapsUp for the next 20 seconds.
            _avail_at = DateTime.UtcNow.Add(TimeSpan.FromSeconds(cq.WrapupTime)).Ticks;
            IsServicing = false;
        }

        internal void Rejected(string qcid)
        {
            // A rejected offer keeps the agent out of polling for only 0.8 seconds.
            _avail_at = DateTime.UtcNow.Add(TimeSpan.FromSeconds(0.8)).Ticks;
            IsServicing = false;
        }


        internal void OnDNNumberChanged(string num)
        {
            Number = num;
        }

        internal void On_DN_Deleted()
        {

        }


        internal void OnEmptyMembership()
        {
            // This runs later from the scheduler, so the count is checked again here. MemberOf
            // counts only queues still present in Globals.
            if (_cfg_mon.MemberOf.Count == 0)
            {
                Globals.RemoveAgent(UID);
                QLog.Print(LogEntry.Id.CommonDebug, 
                    string.Format("Extension {0} is not an agent of any queue now", Number));
            }
        }

        public override string ToString()
        {
            return "Ag." + Number;
        }

        internal void PrintReport(StringBuilder sb)
        {
            sb.AppendFormat("  - {0} Dial:{1} Logged-{2} Reg: {3}; Qs: {4}\r\n", ToString(), Dialable ? DialNumber : "<N/A>", _cfg_mon.IsLoggedFor(null) ? "IN" : "OUT", _cfg_mon.IsPhoneRegistered ? "Yes" : "No", _cfg_mon.LoggedFor);
        }
    }
}
