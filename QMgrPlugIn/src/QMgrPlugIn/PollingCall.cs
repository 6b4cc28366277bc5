/*
 * Wraps one outbound call to an agent made on behalf of a PollRequest. The constructor subscribes
 * to the call's ringing, established, terminated and transfer-failed events; each handler records
 * what happened and defers the real work to the Scheduler, which then reports to the owning
 * PollRequest. StartCall registers the leg in a static table keyed by call GUID and dials, and
 * termination removes it, so FindPCall sees only legs between those points. A cancel that arrives
 * before ringing is remembered, and the reject is sent once ringing or an answer is seen.
 */
using System;
using System.Collections.Generic;
using VceNC;

namespace QMgrPlugIn
{
    class PollingCall
    {
        /// <summary>
        /// Every started leg by its call GUID, shared across threads and always locked on itself.
        /// </summary>
        static Dictionary<string, PollingCall> _all_pcalls = new Dictionary<string, PollingCall>();

        PollRequest _preq;
        /// <summary>
        /// Termination reason, set once the call ends; a cancel arriving after that is ignored.
        /// </summary>
        Call.Failure _term_reason;
        Call.Failure _cancel_req;
        Call.Failure _trnf_fail;
        bool _ringing = false;
        bool _cancelled = false;
        /// <summary>
        /// True once a reject was actually sent; termination is then reported as a cancel, not as a
        /// failure.
        /// </summary>
        bool _cancel_sent = false;

        PollCallRecord _record = new PollCallRecord();
        /// <summary>
        /// SIP URI parameters for the dial; StartCall may append onbehalf and crec.
        /// </summary>
        string _to_params = "nofwd=1";

        /// <summary>
        /// PBX call id from AssociatePbxLeg; 0 means it is not known yet.
        /// </summary>
        uint _pbx_cid = 0;
        CRecState _rec_state = CRecState.RecordEnabled;

        /// <summary>
        /// WaitingToDisable holds a recording opt-out until the PBX call id arrives.
        /// </summary>
        enum CRecState
        {
            RecordEnabled = 0,
            RecordDisabled = 1,
            WaitingToDisable = 2,
        };

        //-----------
        public QAgent QAgent { get; private set; }
        public Call PCall { get; private set; } // can be null
        public string PCallUID { get; private set; }
        public string QueueNumber { get; private set; }
        public string QCallId { get; private set; }

        //-----------
        public bool IsCanceled
        {
            get
            {
                // _preq is the lock for the cancel and ringing flags, and it is set by StartCall.
                lock (_preq) { return _cancelled; }
            }
        }

        //-----------
        internal PollingCall(QCall qc, QAgent qa, Call pcall)
        {
            // The agent's own queue must exist, otherwise construction fails with
            // ArgumentException.
            CallsQ q = Globals.Queue(qa.QueueId);
            if (q == null)
                throw new ArgumentException("CallsQ(" + qa.QueueId + ") doesn't exist");

            QueueNumber = q.Number;

            this.QAgent = qa;
            this.PCall = pcall;

            this.PCallUID = pcall.CallGUID;
            PCall.OnRinging += PCall_OnRinging;
            PCall.OnEstablished += PCall_OnEstablished;
            PCall.OnTerminated += PCall_OnTerminated;
            PCall.OnTransferFailed += PCall_OnTransferFailed;

            this._record.agent_dn = this.QAgent.DNCfg.Number;

            QCallId = qc.InCallGUID;
        }

        //-----------
        public override string ToString()
        {
            return string.Format("{0} (->{1})", PCallUID, this.QAgent);
        }
        
        //-----------
        internal void StartCall(PollRequest pollRequest)
        {
            _preq = pollRequest;

            // Registered before dialing so the leg can be found while its events arrive;
            // Dictionary.Add throws if the GUID is already registered.
            CreatedPCall(this);
            this.PCall.From = _preq.From;

            // Prepare record for history
            _record.timeStart = DateTime.Now;
            _record.dialed_number = this.QAgent.DialingNumber;
            _record.qcall_chid = _preq.QCallHistoryId;

            this.QAgent.Stats.IncCounter(QStatMgr.ACounters.TotalTimesDialed);

            // Example: dialing a forward number gives nofwd=1;onbehalf= followed by the agent's
            // ANumber, and ;crec=0 is appended when the request disabled recording.
            if (this.QAgent.DialingNumber != this.QAgent.ANumber)
            {
                _to_params += ";onbehalf=" + this.QAgent.ANumber;
            }
            if (_preq.IsRecordingDisabled)
            {
                _to_params += ";crec=0";
                _rec_state = CRecState.RecordDisabled;
            }

            bool dial_res = PCall.Dial( // PCall is always non-null here
                Helpers.MakeSipUri(this.QAgent.DialingNumber, _to_params, string.Format("tag3cx={0}", this.PCallUID)));

            Logging.QLog.Print(Logging.LogEntry.Id.PollMakeCall, _preq.From, this.QAgent, this.PCallUID, dial_res ? "OK" : "Failed");

            // A failed dial goes through the normal end path with code 500, so the leg is
            // unregistered, the agent unreserved and the request told the leg failed.
            if (!dial_res)
            {
                PCall_OnTerminated(PCall, new Call.Failure(500, "Call failed"));
                return;
            }
            this.QAgent.Stats.Update();
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, 
                "Update Agent's " + this.QAgent.ToString() + " QueueCallUID = '" + this.QCallId + "'");
        }
        
        //-----------
        internal void Cancel(int reason_code, string reason_text)
        {
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, string.Format("PCall cancel requested: {0} {1}", reason_code, reason_text));

            lock (_preq)
            {
                // Cancel takes effect at most once, and not for a call that already ended.
                if (_cancelled)
                    return;
                if (_term_reason != null)
                    return;
                _cancelled = true;
                _cancel_req = new Call.Failure(reason_code, reason_text);
            }

            // Before ringing there is nothing to reject; OnPCallRinging or OnPCallEstablished
            // sends the reject later.
            if (_ringing)
            {
                _cancel_sent = PCall.Reject(reason_code, reason_text);
                if (_cancel_sent)
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.PollDropCall,
                        QueueNumber, QAgent.DialingNumber, PCallUID, _cancel_req.code, _cancel_req.text);
                }
            }
        }

        //-----------
        internal void DisableCallRecording()
        {
            if (_rec_state == CRecState.RecordDisabled)
                return; // already disabled, or request is in progress
            // Without the PBX call id the opt-out cannot be addressed; AssociatePbxLeg sends it
            // once the id arrives.
            if (_pbx_cid == 0) // no callid associated yet
            {
                _rec_state = CRecState.WaitingToDisable;
                return;
            }
            // prepare QMD command
            var param = new Dictionary<string, string>();
            param.Add("cid", _pbx_cid.ToString());
            QCfgMgr.InvokePBXCommand("callrec-opt-out", param);
            _rec_state = CRecState.RecordDisabled;
        }

        //-----------
        internal void AssociatePbxLeg(uint pbx_call_id, int leg_id, string pbx_hist_id)
        {
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug,
                string.Format("PCall {0} got CM notify: PBX cid = {1}, leg = {2}", this.PCallUID, pbx_call_id, leg_id));

            // Stored before the check below, which the deferred opt-out needs.
            _pbx_cid = pbx_call_id;

            if (_rec_state == CRecState.WaitingToDisable)
            {
                this.DisableCallRecording();
            }
            if (_record != null)
            {
                lock (_record)
                {
                    _record.poll_chid = pbx_hist_id;
                }
            }
        }

        //-----------
        void OnPCallRinging()
        {
            Logging.QLog.Print(Logging.LogEntry.Id.AgentPhoneStatus, this.QAgent.Name, "ringing");

            lock (_preq)
            {
                _ringing = true;
            }

            // A leg canceled before it rang is rejected now, and the request is not told it is
            // ringing.
            if (this.IsCanceled)
            {
                if (!_cancel_sent)
                {
                    _cancel_sent = PCall.Reject(_cancel_req.code, _cancel_req.text);
                    if (_cancel_sent)
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.PollDropCall,
                            QueueNumber, QAgent.DialingNumber, PCallUID, _cancel_req.code, _cancel_req.text);
                    }
                }

                return;
            }

            _preq.OnPCallRinging(this);
        }

        //-----------
        void OnPCallEstablished()
        {
            // A canceled leg that was answered is rejected instead of being reported as connected.
            if (this.IsCanceled)
            {
                if (!_cancel_sent)
                {
                    _cancel_sent = PCall.Reject(_cancel_req.code, _cancel_req.text);
                    if (_cancel_sent)
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.PollDropCall,
                            QueueNumber, QAgent.DialingNumber, PCallUID, _cancel_req.code, _cancel_req.text);
                    }
                }
                return;
            }

            _preq.OnPCallConnected(this);
        }

        //-----------
        void OnPCallTerminated()
        {
            // Unregistered first, so FindPCall no longer returns a leg that is ending.
            PollingCall.TerminatedPCall(PCallUID);
            this.QAgent.Stats.Update();
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug,
                "Removed Agent's " + this.QAgent.ToString() + " QueueCallUID & PollingCallUID");

            // The outcome is chosen in order: a sent reject is a cancel, code 400 or above is a
            // failure, 202 is a completed transfer, and anything else is a normal end. Example: a
            // dial failure gives 500 and lands in the failure branch.
            if (_cancel_sent)
            {
                if (_record != null)
                {
                    lock (_record)
                    {
                        _record.reject_code = _cancel_req.code;
                        _record.reject_text = _cancel_req.text;
                        // A cancel is stored as not rejected; only the failure branch sets
                        // rejected.
                        _record.rejected = false;
                    }
                }
                _preq.OnPCallCanceled(this, _cancel_req.code, _cancel_req.text);
            }
            else if (_term_reason.code >= 400)
            {
                if (_record != null)
                {
                    lock (_record)
                    {
                        _record.rejected = true;
                    }
                }
                _preq.OnPCallFailed(this, _term_reason.code, _term_reason.text);
            }
            else if (_term_reason.code == 202)
            {
                if (_record != null)
                {
                    lock (_record)
                    {
                        _record = null; // History is going to be updated by the caller of this method
                    }
                }
                _preq.OnPCallTransferOK(this);
            }
            else
            {
                if (_record != null)
                {
                    lock (_record)
                    {
                        _record = null; // History is going to be updated by the caller of this method
                    }
                }
                _preq.OnPCallTerminated(this);
            }

            // The agent is unreserved only after the request has been notified.
            this.QAgent.Unreserve();
            this.PCall = null;

            // Only the cancel and failure branches keep the record, so only they write history
            // here.
            if (_record != null)
            {
                lock (_record)
                {
                    Utilities.PollingCallInfo(_record, _preq.GetOwnerQueue().Number);
                    _record = null;
                }
            }
        }

        //-----------
        void OnPCallTransferFailed()
        {
            _preq.OnPCallTransferFailed(this, _trnf_fail.code, _trnf_fail.text);
        }

        //-----------
        void PCall_OnRinging(Call pcall, object nul)
        {
            // Handled 50 ms later on the Scheduler rather than inside the event.
            Scheduler.ScheduleTaskIn(OnPCallRinging, 50);
        }

        //-----------
        void PCall_OnEstablished(Call pcall, object nul)
        {
            Scheduler.ScheduleTaskIn(OnPCallEstablished, 50);
        }

        //-----------
        void PCall_OnTerminated(Call pcall, object arg)
        {
            // The failure is copied, then all four handlers are detached so no further events
            // reach this leg.
            Call.Failure term_reason = (arg as Call.Failure);
            _term_reason = new Call.Failure(term_reason.code, term_reason.text);

            if (this.PCall != null)
            {
                this.PCall.OnTerminated -= PCall_OnTerminated;
                this.PCall.OnEstablished -= PCall_OnEstablished;
                this.PCall.OnRinging -= PCall_OnRinging;
                this.PCall.OnTransferFailed -= PCall_OnTransferFailed;
            }

            if (_record != null)
            {
                lock (_record)
                {
                    _record.timeEnd = DateTime.Now;
                    _record.reject_code = _term_reason.code;
                    _record.reject_text = _term_reason.text;
                }
            }

            // The record is stamped before deferring, so its end time is the event's time, not the
            // time after the 50 ms delay.
            Scheduler.ScheduleTaskIn(OnPCallTerminated, 50);
        }

        //-----------
        void PCall_OnTransferFailed(Call pcall, object arg)
        {
            Call.Failure trnf_fail = (arg as Call.Failure);
            if (trnf_fail != null)
            {
                _trnf_fail = new Call.Failure(trnf_fail.code, trnf_fail.text);
            }
            else
            {
                // A missing failure argument is reported as 500 Unknown.
                _trnf_fail = new Call.Failure(500, "Unknown");
            }
            Logging.QLog.Print(Logging.LogEntry.Id.TransferFailed,
                _trnf_fail.code, _trnf_fail.text, pcall.CallGUID);
            // Unlike the other events, this runs as an immediate task rather than after 50 ms.
            Scheduler.AddImmediateTask(OnPCallTransferFailed);
        }

        //-----------
        static void CreatedPCall(PollingCall pc)
        {
            lock (_all_pcalls)
            {
                _all_pcalls.Add(pc.PCallUID, pc);
            }
        }

        //-----------
        static void TerminatedPCall(String call_uid)
        {
            lock (_all_pcalls)
            {
                _all_pcalls.Remove(call_uid);
            }
        }

        //-----------
        internal static PollingCall FindPCall(string call_uid)
        {
            PollingCall pc = null;
            lock (_all_pcalls)
            {
                // Returns null for a GUID that was never registered or has already terminated.
                if (!_all_pcalls.TryGetValue(call_uid, out pc))
                    return null;
            }
            return pc;
        }
    }
}
