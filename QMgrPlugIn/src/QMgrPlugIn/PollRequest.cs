/*
 * Tracks one incoming call's attempt to reach an agent: a PollRequest owns the PollingCall legs
 * dialed for it and turns their events into calls on its QCall. PollProcessor asks
 * WillAcceptAgentsInPoll and then hands agents to AddAgentsToPoll; the first successful add starts
 * the poll and a round timer, and later adds either join the running round or open a new one. Each
 * PollingCall reports back through the OnPCall methods, which drop it from the list; the first
 * answer wins and the other legs are canceled. _pcalls also serves as the lock for the request's
 * state fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VceNC;

namespace QMgrPlugIn
{
    /// <summary>
    /// History record for one polling leg, filled in by PollingCall as the call rings, ends or is
    /// rejected, then passed to Utilities.PollingCallInfo.
    /// </summary>
    class PollCallRecord
    {
        internal string agent_dn;
        internal string dialed_number;
        internal DateTime timeStart;
        internal DateTime timeEnd;
        internal bool rejected;
        internal int reject_code;
        internal string reject_text;

        internal string poll_chid;
        internal string qcall_chid;
    }

    /// <summary> Сlass describes one poll request for single incoming call. 
    /// PollRequest can poll many agents and be in progress until anyone of them answers. </summary>
    class PollRequest
    {
        QCall _qc = null;
        /// <summary>
        /// Legs still alive; they count against the queue's MaxAgentsInPoll and each one is removed
        /// when its leg ends.
        /// </summary>
        List<PollingCall> _pcalls = new List<PollingCall>();
        bool _in_progress = false;
        bool _completed = false;
        DateTime _poll_start;
        DateTime _poll_round_start;
        DateTime _poll_expires_at;
        DateTime _round_expires_at;

        

        /// <summary>
        /// The leg an agent answered; while it is set no more agents are accepted and late answers
        /// are canceled.
        /// </summary>
        PollingCall _connected_pcall;
        /// <summary>
        /// The pending round-expiry task; non-null only from ScheduleExpiration until the task runs
        /// or is replaced.
        /// </summary>
        ScheduledTask _expired_round;

        /// <summary>
        /// Reason kept for Recancel; these defaults apply when Recancel runs before any CancelPoll.
        /// </summary>
        int _cancel_code = 200;
        string _cancel_reason = "Internal";

        internal QCall QueueCall
        {
            get { return _qc; }
        }
        internal bool Completed
        {
            get
            {
                lock (_pcalls) { return _completed; }
            }
        }
        internal bool IsFinished
        {
            get
            {
                // True once the request is completed and every leg has reported its end.
                lock (_pcalls) { return _pcalls.Count == 0 && _completed; }
            }
        }
        internal bool IsActive
        {
           get { return _in_progress; }
        }
        internal bool IsRecordingDisabled
        {
            get; private set;
        }
        internal string From
        {
            get;
            private set;
        }
        internal string QCallHistoryId
        {
            get;
            private set;
        }
        public bool IsReadyForPoll
        {
            get
            {
               return _qc.IsReadyForPolling;
            }
        }

        /// <summary>
        /// Seconds; a running round with less time left than this takes no new agents.
        /// </summary>
        internal static double MinRingingTime = 5;

        //-----------
        public PollRequest(QCall qc)
        {
            _qc = qc;
            QCallHistoryId = _qc.InCallHistoryId;
            // The caller's name and number shown to agents; each PollingCall copies it into its
            // From before dialing.
            From = Helpers.MakeNameAddr(_qc.OwnerQueue.QCfg.Name, _qc.CallerNum, _qc.CallerName);
        }
        //-----------
        public void CancelPoll(int reason_code, string reason)
        {
            Logging.QLog.Print(Logging.LogEntry.Id.PollStopped, "Canceled (" + reason + ")", _qc.InCallGUID);
            // Stored so Recancel can cancel legs added later with the same code and text.
            _cancel_code = reason_code;
            _cancel_reason = reason;
            lock (_pcalls)
            {
                _completed = true;
                foreach (PollingCall pc in _pcalls)
                {
                    pc.Cancel(reason_code, reason);
                }
            }
        }
        //-----------
        public void Recancel()
        {
            CancelPoll(_cancel_code, _cancel_reason);
        }
        //-----------
        internal void ProhibitCallRecording()
        {
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Poll recording is disabled for " + QueueCall.ToString());
            lock (_pcalls)
            {
                // Set under the lock so legs started later see it in StartCall and dial with
                // recording off.
                IsRecordingDisabled = true;
                foreach (PollingCall pc in _pcalls)
                {
                    pc.DisableCallRecording();
                }
            }
        }

        //-----------
        public void ExpirePoll()  
        {
            Logging.QLog.Print(Logging.LogEntry.Id.PollStopped, "Expired", _qc.InCallGUID);
            lock (_pcalls)
            {
                // Unlike a round expiry, this marks the request completed, so
                // WillAcceptAgentsInPoll refuses further agents and PollProcessor drops the
                // request.
                _completed = true;
                foreach (PollingCall pc in _pcalls)
                {
                    if (!pc.IsCanceled)
                    {
                        _qc.OnPCallExpired(pc);
                        pc.Cancel(408, "Poll expired");
                    }
                }
            }
        }
        // ----------
        internal CallsQ GetOwnerQueue()
        {
            return _qc.OwnerQueue;
        }
        //-----------
        internal bool WillAcceptAgentsInPoll()
        {
            lock (_pcalls)
            {
                if (_connected_pcall != null || !this.IsReadyForPoll)
                    return false;
                if (_completed)
                    return false;
                // No round has started yet, so agents are accepted without the timing and cap
                // checks below.
                if (!_in_progress)
                    return true;
                TimeSpan left = _round_expires_at - DateTime.UtcNow;
                // A round that has run out accepts once its expiry has run (it cancels every call
                // in the request), and adding then starts a new round.
                if (_expired_round != null && left.TotalSeconds < MinRingingTime)
                    return false;
                // Example: a cap of 3 with 3 legs alive refuses; once a leg ends and removes
                // itself, there is room again.
                if (_pcalls.Count >= _qc.OwnerQueue.MaxAgentsInPoll)
                    return false; // no room
            }
            return true;
        }
        //-----------
        internal void AddAgentsToPoll(ref List<QAgent> agents)
        {
            // Taken before adding so the branch below can tell whether any leg was alive before
            // this batch.
            int existing_pcalls = 0;
            lock (_pcalls) { existing_pcalls = _pcalls.Count; }

            List<QAgent> _added_agents = new List<QAgent>();
            foreach (QAgent qa in agents)
            {
                lock (_pcalls)
                {
                    // Rechecked for each agent because every added leg fills a place; agents left
                    // in the list are released by PollProcessor.
                    if (_pcalls.Count >= _qc.OwnerQueue.MaxAgentsInPoll)
                        break; // no room
                }

                PollingCall pc = _qc.OwnerQueue.MakePollingCall(_qc, qa); // there is a place for it

                if (pc != null)
                {
                    // Checked after the leg is made: a request completed meanwhile takes no more
                    // legs, and the loop stops.
                    if (this.Completed)
                        break;
                    lock (_pcalls)
                    {
                        _pcalls.Add(pc);
                    }

                    // StartCall gives the leg its back-reference to this request before it dials.
                    pc.StartCall(this);
                    _added_agents.Add(qa);
                }
            }
            // remove agents from input list
            foreach (QAgent ag in _added_agents)
                agents.Remove(ag);

            // Measured against the previous round's deadline, before any new round is set.
            TimeSpan left = _round_expires_at - DateTime.UtcNow;

            if (_added_agents.Count > 0)
            {
                if (!this._in_progress)
                {
                    // The QCall may refuse to start the poll; Recancel then cancels the legs just
                    // dialed with the stored reason and marks the request completed.
                    if (_qc.OnPollStarted(_added_agents.Select(qa => qa.Name).ToList<string>()))
                    {
                        this._in_progress = true;
                        _poll_start = _poll_round_start = DateTime.UtcNow;
                        _poll_expires_at = _qc.ExpiresAt;
                        // Example: a PollRoundDuration of 20 s and a call expiring in 12 s give a
                        // 20 s round deadline here, which ScheduleExpiration clamps to 12 s.
                        _round_expires_at = _poll_round_start.Add(_qc.OwnerQueue.PollRoundDuration);
                        ScheduleExpiration();
                    }
                    else
                        Recancel();   
                }
                else
                {
                    // A new round starts when no leg was alive before this batch or the old
                    // deadline has passed; otherwise the agents join the running round and share
                    // its deadline.
                    if (existing_pcalls == 0 || left.TotalSeconds <= 0)
                    {
                        _poll_round_start = DateTime.UtcNow;
                        _round_expires_at = _poll_round_start.Add(_qc.OwnerQueue.PollRoundDuration);
                        _qc.OnPollRoundStarted(_added_agents.Select(qa => qa.Name).ToList<string>());
                        ScheduleExpiration();
                    }
                    else
                    {
                        // At least 1 agent was alive when we added this agent(s)

                        _qc.OnPollAddedAgents(_added_agents.Select(qa => qa.Name).ToList<string>());
                    }
                }
            }
        }
        //-----------
        private void ScheduleExpiration()
        {
            lock (_pcalls)
            {
                // Only one round timer may be pending, so the previous one is canceled before a
                // new one is set.
                if (_expired_round != null)
                {
                    Scheduler.CancelScheduledTask(_expired_round);
                    _expired_round = null;
                }
                if (_round_expires_at > _poll_expires_at)
                    _round_expires_at = _poll_expires_at;
                // A deadline already past gives a negative span, which is taken as zero so the
                // round expires at once.
                double delay_ms = Math.Max(0, (_round_expires_at - DateTime.UtcNow).TotalMilliseconds);
                _expired_round = Scheduler.ScheduleTaskIn(PollingRoundExpired, (uint)delay_ms);
            }
        }
        //-----------
        private void PollingRoundExpired()
        {
            lock (_pcalls)
            {
                // Cleared first so WillAcceptAgentsInPoll stops holding back agents for this
                // round.
                _expired_round = null;
            }
            // An answered or completed request keeps its legs.
            if (this._completed || _connected_pcall != null)
                return;
            lock (_pcalls)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, 
                    string.Format("Polling round expired for call {0}, pcalls: {1}", this._qc.InCallGUID, Helpers.Print<PollingCall>(_pcalls)));
                foreach (PollingCall pc in _pcalls)
                {
                    if (!pc.IsCanceled)
                    {
                        _qc.OnPCallExpired(pc);
                        pc.Cancel(408, "Poll expired");
                    }
                }
            }
        }
        //-----------
        internal void OnPCallFailed(PollingCall pc, int code, string reason)
        {
            lock (_pcalls)
            {
                // Removing the leg frees its place toward MaxAgentsInPoll.
                _pcalls.Remove(pc);
            }
            _qc.OnPCallFailed(pc, code, reason);
        }
        //-----------
        internal void OnPCallCanceled(PollingCall pc, int code, string reason)
        {
            lock (_pcalls)
            {
                _pcalls.Remove(pc);
            }
            _qc.OnPCallCanceled(pc, code, reason);
        }
        //-----------
        internal void OnPCallTerminated(PollingCall pc)
        {
            lock (_pcalls)
            {
                _pcalls.Remove(pc);
            }
            // If the QCall reports it should poll again, the request is reopened: no answered leg
            // and not completed.
            if (_qc.OnPCallTerminated(pc))
            {
                _connected_pcall = null;
                _completed = false;
            }
        }
        //-----------
        internal void OnPCallTransferOK(PollingCall pc)
        {
            lock (_pcalls)
            {
                _pcalls.Remove(pc);
            }
            _qc.OnPCallTransferSucceeded(pc);
        }
        //-----------
        internal void OnPCallTransferFailed(PollingCall pc, int fcode, string ftext)
        {
            // The leg stays in the list here; it is removed when it terminates.
            _qc.OnCallbackFailed(pc, fcode, ftext);
        }
        //-----------
        internal void OnPCallRinging(PollingCall pc)
        {
            _qc.OnPCallRinging(pc);
        }
        //-----------
        internal void OnPCallConnected(PollingCall pc)
        {
            // Cancel all calls but 'pc', which is answered
            lock (_pcalls)
            {
                // A second agent answered after the first; only the late leg is canceled, and the
                // QCall hears nothing of it.
                if (_connected_pcall != null)
                {
                    if (_connected_pcall != pc)
                    {
                        pc.Cancel(200, "Another agent has answered (sim. answ.)");
                    }
                    return;
                }
                _connected_pcall = pc;
                foreach (PollingCall othr_pc in _pcalls)
                    if (othr_pc != pc)
                    {
                        othr_pc.Cancel(200, "Another agent has answered");
                    }
            }

            // Notified outside the lock, after the other legs were asked to cancel.
            _qc.OnPCallConnected(pc);
        }
        //-----------
        internal void OnTransferFailed()
        {
            lock (_pcalls)
            {
                if (_connected_pcall != null)
                {
                    // The answered leg is dropped and _completed cleared, so PollProcessor can
                    // poll this call again.
                    _connected_pcall.Cancel(200, "Failed transfer");
                    _connected_pcall = null;
                }
                _completed = false;
            }
        }
        //-----------
        internal void OnTransferSuccessful()
        {
            lock (_pcalls)
            {
                // Completed requests are removed from their list by PollProcessor on its next
                // pass.
                _completed = true;
            }
        }
        //-----------
        public override string ToString()
        {
            lock (_pcalls)
            {
                // The state label is the first that holds, in the order Completed, Answered,
                // Active, Waiting.
                return String.Format("PR:{0} @ {3} [{1}/{2}]", _qc.InCallGUID,
                    _completed ? "Completed" : (_connected_pcall!=null ? "Answered" : (_in_progress ? "Active" : "Waiting")),
                    this._pcalls.Count, this.GetOwnerQueue().ToString());
            }
        }
    }
}
