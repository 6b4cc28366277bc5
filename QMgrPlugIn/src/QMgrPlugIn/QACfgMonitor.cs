/*
 * Tracks one extension's configuration on behalf of its Agent: queue membership as queue hash
 * codes, overall and per-queue login state, phone registration and forwarding. OnDNCfgChanged is
 * the one recompute path, run at Initialize, on QCfgMgr configuration and registration callbacks,
 * on Update and at a scheduled override expiry. Each run reconciles memberships, pushes changed
 * login states into the queue's QAgent, and sets the Agent's Dialable flag and dial numbers. Agent
 * reads the results through IsMemberOf, IsLoggedFor and IsForwardingOn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SOLLAVEX.Configuration;
using Logging;

namespace QMgrPlugIn
{
    class QACfgMonitor
    {
        int _agent_uid;
        string _extn_number;
        /// <summary>
        /// The values match the keys Globals uses for CallsQ, so they can be passed straight to
        /// Globals.Queue.
        /// </summary>
        List<int> _member_of = new List<int>(); // queue hashcodes

        bool _logged_in; // ANY Q
        /// <summary>
        /// A queue number missing here counts as logged out in IsLoggedFor.
        /// </summary>
        Dictionary<string, bool> _log_stats = new Dictionary<string, bool>(); // key = Q number

        bool _forward_is_on;

        SOLLAVEX.Configuration.DN _dn;

        public QACfgMonitor(int UID, SOLLAVEX.Configuration.DN dn)
        {
            _agent_uid = UID;
            _dn = dn;
            _extn_number = dn.Number;
            // This callback can fire before the agent is in Globals; OnDNCfgChanged then returns
            // without doing anything.
            QCfgMgr.MonitorRegistration(dn, OnRegistrationStateChanged);
        }

        public void Initialize()
        {
            _logged_in = (_dn as Extension).QueueStatus == QueueStatusType.LoggedIn;
            Queue[] qs = (_dn as Extension).GetQueues();
            foreach (Queue q in qs)
            {
                // Seeding membership first means the insert pass below finds no queue to drop.
                _member_of.Add(q.GetHashCode());
            }
            OnDNCfgChanged(QMgrPlugIn.Record_Action.Insert, _dn);
            // Change callbacks are attached only after the initial pass has filled the state.
            QCfgMgr.MonitorDNCfg(_dn, OnDNCfgChanged);
        }

        public void Update()
        {
            OnDNCfgChanged(QMgrPlugIn.Record_Action.Update, _dn);
        }

        string GetDnProperty(string prop_name)
        {
            var ss = _dn.GetPropertyValue(prop_name);
            // Maps a missing property to an empty string. The two-argument overload keeps null,
            // and the LOGGED_IN_QUEUES handling relies on that.
            return ss == null ? "" : ss;
        }

        string GetDnProperty(DN dn, string prop_name)
        {
            return dn.GetPropertyValue(prop_name);
        }

        void OnDNCfgChanged(Record_Action act, SOLLAVEX.Configuration.DN dncfg)
        {
            Agent ag = Globals.Agent(_agent_uid); // may already be deleted
            if (ag == null)
                return;

            if (act == Record_Action.Delete)
            {
                // Deletion drops the agent from Globals, so QAgent lookups by its id start
                // returning null.
                Globals.RemoveAgent(_agent_uid);
                ag.On_DN_Deleted();
                return;
            }

            Extension ext = dncfg as Extension;

            // log
            PrintExtnCfg(ext, ag);

            // check available states
            IsPhoneRegistered = ext.IsRegistered;

            bool numbed_changed = (ext.Number != ag.Number);
            if (numbed_changed)
                ag.OnDNNumberChanged(ext.Number);

            // Only the stored flag changes here; the per-queue pass below uses it as the starting
            // state for every queue.
            bool online_status_changed = !(_logged_in == (ext.QueueStatus == QueueStatusType.LoggedIn));
            if (online_status_changed)
            {
                _logged_in = (ext.QueueStatus == QueueStatusType.LoggedIn);
            }

            // do my queues match the memebership hashcodes?
            Queue[] qs = ext.GetQueues();
            Dictionary<int, string> cur_memberships = new Dictionary<int, string>(qs.Length);

            foreach (Queue q in qs)
            {
                cur_memberships.Add(q.GetHashCode(), q.Number);
            }

            // check for deleted Qs and remove stat
            foreach (int mem_q in _member_of)
            {
                // A queue this extension no longer belongs to loses its login entry, and its
                // CallsQ is called with login status false.
                if (!cur_memberships.ContainsKey(mem_q))
                {
                    CallsQ cq = Globals.Queue(mem_q);
                    if (cq != null)
                    {
                        _log_stats.Remove(cq.Number);
                        cq.OnAgentLoginStatusChanged(_agent_uid, false);
                    }
                }
            }

            _member_of = cur_memberships.Keys.ToList();
            // OnEmptyMembership checks the count again when it runs, so membership restored before
            // then keeps the agent.
            if (_member_of.Count == 0)
                Scheduler.ScheduleTaskIn(ag.OnEmptyMembership, 100);

            // get login stats from Ext cfg
            string qss = GetDnProperty(dncfg, "LOGGED_IN_QUEUES");
            QLog.Print(LogEntry.Id.CommonDebug, string.Format("Ext. {0}: LOGGED_IN_QUEUES = {1}, Logged IN? {2}", dncfg.Number, (qss == null) ? "<null>" : qss, _logged_in));

            List<string> inqs = null;
            // Without the property, every current membership counts as listed. With it, only the
            // comma-separated numbers count; for example "800,801" gives ["800", "801"].
            if (qss == null)
            {
                inqs = cur_memberships.Values.ToList();
            }
            else
            {
                inqs = ParseIndividualQueues(qss);
            }
            foreach (SOLLAVEX.Configuration.Queue qcfg in qs)
            {
                // For each queue, start from the overall login flag. A profile's ForceQueueStatus
                // other than -1 then overrides it (1 means in, anything else out), and any queue
                // not listed is forced out. For example, logged out with ForceQueueStatus 1 and
                // the queue listed gives logged in.
                bool newstat = _logged_in;
                bool extn_override = ext.IsOverrideActiveNow;
                // An active override uses its own profile, falling back to the current profile
                // when the override has none.
                FwdProfile prof = extn_override ? ext.CurrentProfileOverride : ext.CurrentProfile;
                if (prof == null)
                    prof = ext.CurrentProfile;

                if (prof != null && prof.ForceQueueStatus != -1)
                {
                    // if prof status enabled it overrides the normal in-out status
                    newstat = (prof.ForceQueueStatus == 1);
                    if (extn_override)
                    {
                        // schedule recheck for termination of override
                        uint millis = (uint)(ext.OverrideExpiresAt - DateTime.Now).TotalMilliseconds;
                        // Update reruns OnDNCfgChanged at that moment, so the forced status is
                        // recomputed once the override has ended.
                        Scheduler.ScheduleTaskIn(Update, millis);
                    }
                }
                if (!inqs.Contains(qcfg.Number))
                    newstat = false;

                // if this situation change, recalc login stat
                if (!_log_stats.ContainsKey(qcfg.Number) || _log_stats[qcfg.Number] != newstat)
                {
                    // Only a first-seen queue or a changed state reaches this point. When the
                    // queue is not yet in Globals the state stays unrecorded, so the next run
                    // tries again.
                    CallsQ q = Globals.Queue(qcfg.GetHashCode());
                    if (q != null)
                    {
                        _log_stats[qcfg.Number] = newstat;
                        QAgent qa = q.FindAgent(DNCfg.Number);
                        if(qa == null) // can happen if Q membership event arrives late
                            Scheduler.ScheduleTaskIn(() => q.OnAgentLoginStatusChanged(_agent_uid, newstat), 200); // retry once
                        else                        
                            qa.OnLoginStatusChanged(q.UID, newstat);
                    }
                }
            }
            // now remove the stale Qs we track
            List<string> stalenum = _log_stats.Keys.ToList();
            foreach (string qnum in stalenum)
            {
                if (!cur_memberships.ContainsValue(qnum))
                    _log_stats.Remove(qnum);
            }

            // Check CallFwd
            bool is_now_dialable = false;
            string fwd_num;
            // A disabled or unregistered extension is dialable only through an external forward.
            // Otherwise it is dialable, and uses the forward number only when the profile is not
            // Available or Custom 1 and a rule matches; else it uses its own number.
            if (!ext.Enabled || !IsPhoneRegistered)
            {
                if (!TryForwardToExternalNumber(ext, out fwd_num))
                {
                    _forward_is_on = false;
                    is_now_dialable = ag.Dialable;
                    ag.Dialable = false;
                }
                else
                {
                    _forward_is_on = true;
                    is_now_dialable = !ag.Dialable;
                    ag.Dialable = true;
                    ag._fwd_num = fwd_num;
                }
            }
            else
            {
                is_now_dialable = !ag.Dialable;
                ag.Dialable = true;
                if (!isExtnAvailable(ext) && TryForwardToExternalNumber(ext, out fwd_num))
                {
                    _forward_is_on = true;
                    ag._fwd_num = fwd_num;
                }
                else
                {
                    _forward_is_on = false;
                    ag._phone_num = ext.Number;
                }
            }
            // Keeping the latest config means DNCfg, Update and the registration callback all work
            // on it from now on.
            _dn = dncfg;

            // state spill
            List<string> qxs = new List<string>();
            // Collects the queues the agent is logged in for, for the debug line below.
            foreach (KeyValuePair<string, bool> kv in _log_stats)
            {
                if (kv.Value)
                    qxs.Add(kv.Key);
            }

            string extra = string.Format("{0}: Dialable? {1}; Dial#: '{2}'; PhoneIsReg? {3}; LogIn? {4}\n  Logged for: {5}; IsServicing? {6}; Reserved for: {7}", ag.ToString(), ag.Dialable, ag.DialNumber,
                IsPhoneRegistered, _logged_in,   Helpers.Print(qxs), ag.IsServicing, ag.ReservedForDbg);

            QLog.Print(LogEntry.Id.CommonDebug, extra);
        }

        void PrintExtnCfg(Extension ext, Agent qa)
        {
            string qss = "";
            Queue[] qs = ext.GetQueues();
            foreach (Queue q in qs)
            {
                char c = '*';
                // '*' marks a queue not yet tracked, '+' logged in and '-' logged out.
                if (_log_stats.ContainsKey(q.Number))
                    c = _log_stats[q.Number]?'+':'-';
                qss += c + q.Number + " ";
            }

            string lns = "";
            if (_forward_is_on) lns += "  Forward is active: dial number " + qa.DialNumber;
            else if (qa.Dialable) lns += "  Dialable: dial number " + qa.DialNumber;
            else lns += "  Is not dialable";

            QLog.Print(LogEntry.Id.AgExtnInfo, ext.Number, ext.Enabled, ext.IsRegistered, ext.QueueStatus == QueueStatusType.LoggedIn, ext.UserStatus, qss, lns, ext.CurrentProfile.Name);
        }

        void OnRegistrationStateChanged(bool is_registered)
        {
            QLog.Print(LogEntry.Id.AgentPhoneStatus, _extn_number, is_registered?"registered":"unregistered");
            // A registration change reruns the full recompute with the stored config, since
            // dialability depends on IsRegistered.
            OnDNCfgChanged(QMgrPlugIn.Record_Action.Update, _dn);
        }

        List<string> ParseIndividualQueues(string sInQs)
        {
            string[] xs = sInQs.Split(new char[] { ',' });
            var rr = new List<string>(xs);
            return rr;
        }


        /// <summary>
        /// Returns true with the external target of the first rule that applies when the phone is
        /// not registered, covers external or all calls, forwards to an external number and is in
        /// hours per QCfgMgr. On false, dial_num stays the extension number.
        /// </summary>
        bool TryForwardToExternalNumber(SOLLAVEX.Configuration.Extension ext, out string dial_num)
        {
            dial_num = ext.Number;

            int allowToExtern = QCfgMgr.GetGlobalParamInt("ALLOWFWDTOEXTFROMGRP", 0);
            // Forwarding to external numbers stays off unless this global parameter is nonzero;
            // Agent.DialNumber checks it too.
            if (allowToExtern == 0)
            {
                Logging.QLog.Print(LogEntry.Id.CommonDebug, "TryFwd: ALLOWFWDTOEXTFROMGRP=0");
                return false;
            }

            // gather user's forward rules
            ExtensionRule[] extn_rules = null;
            // These two profile names count as available, the same test isExtnAvailable uses, so
            // no forward is sought.
            if (ext.CurrentProfile.Name == "Available" || ext.CurrentProfile.Name == "Custom 1")
            {
                Logging.QLog.Print(LogEntry.Id.CommonDebug, "TryFwd: profile name = " + ext.CurrentProfile.Name);
                return false;
            }

            extn_rules = ext.CurrentProfile.ForwardingRules;
            if (extn_rules == null)
            {
                Logging.QLog.Print(LogEntry.Id.CommonDebug, "TryFwd: there's no forwarding rules");
                return false;
            }

            foreach (var fwd_rule in extn_rules)
            {
                if (fwd_rule == null)
                    continue;

                if (fwd_rule.Conditions.Condition.Type == RuleConditionType.PhoneNotRegistered)
                {
                    if (fwd_rule.Conditions.CallType.Type == RuleCallTypeType.ExternalCallsOnly || fwd_rule.Conditions.CallType.Type == RuleCallTypeType.AllCalls)
                    {
                        if (fwd_rule.Forward.To == DestinationType.External && QCfgMgr.IsExtnRuleInHours(ext, fwd_rule))
                        {
                            dial_num = fwd_rule.Forward.External;
                            return true;
                        }
                    }
                }
            }

            Logging.QLog.Print(LogEntry.Id.CommonDebug, "TryFwd: none of forwarding rules matched");
            return false;
        }

        bool isExtnAvailable(SOLLAVEX.Configuration.Extension ext)
        {
            return ext.CurrentProfile.Name == "Available" || ext.CurrentProfile.Name == "Custom 1";
        }

        internal SOLLAVEX.Configuration.DN DNCfg { get { return _dn; } }
        internal bool IsMemberOf(int qid) { return _member_of.Contains(qid); }
        /// <summary>
        /// Example: while the agent is logged in overall, null gives true, and a queue with entry
        /// false or no entry gives false. While it is logged out overall, every queue gives false.
        /// </summary>
        internal bool IsLoggedFor(string qNum) { if (!_logged_in) return false; return qNum == null ? true : (_log_stats.ContainsKey(qNum) ? _log_stats[qNum] : false); }
        /// <summary>
        /// Ids whose queue is no longer in Globals are skipped, so the count can be lower than the
        /// membership list.
        /// </summary>
        internal List<CallsQ> MemberOf { get { List<CallsQ> l = new List<CallsQ>(); foreach (int qid in _member_of) { CallsQ cq = Globals.Queue(qid); if (cq != null) l.Add(cq); } return l; } }

        internal bool IsPhoneRegistered { get; private set; }
        internal bool IsForwardingOn { get { return _forward_is_on; } }
        
        /// <summary>
        /// Example output: [+800 -801].
        /// </summary>
        internal string LoggedFor { get { string xs = ""; foreach (var kv in _log_stats) { if (kv.Value) xs += "+"; else xs += "-"; xs += kv.Key; xs += " "; } return "[" + xs.TrimEnd() + "]"; } }

    }
}
