/*
 * Keeps one caller's incoming call in a call queue from arrival until it is serviced, abandoned,
 * transferred or turned into a callback. It wraps the incoming VceNC.Call and listens to its
 * events, mostly handing the work on to Scheduler tasks. It also follows PBX call monitor
 * notifications (CMNotify), which bind the call's PBX ids and report when the call ends. Polling
 * callbacks (OnPCall*) report each agent the poll dials. Every state change goes through
 * change_state, which keeps the owner queue's and agents' statistics in step with the old and new
 * state. A static registry keyed by the incoming call GUID lets FindByQCID look a call up until
 * termination removes it. Expected order: constructor, then Initialize, then Answer; Finished ends
 * the call once the caller leg and the poll reference are both gone.
 */
using System;
using System.Collections.Generic;
using Logging;
using VceNC;
using SOLLAVEX.Configuration;
using System.Linq;

namespace QMgrPlugIn
{
    public class QCall
    {
        /// <summary>
        /// Member order matters: OnPollStarted compares states with '&gt;' against WaitingInPoll,
        /// so every state declared after WaitingInPoll blocks polling. Inserting or reordering
        /// members changes which states can still start a poll.
        /// </summary>
        public enum QCallState
        {
            Init,
            WaitingInQueue,
            WaitingInPoll,
            WaitingCallback,
            TransferringToNoAnswer,
            ConnectingToAgent, 
            ConnectedToAgent,
            FinishedOK,
            Abandoned,
            Serviced,
            PluginHandlesIt
        };

        /// <summary>
        /// State of the caller's media leg, separate from QCallState. Established is required
        /// before the caller is joined to an agent and before DTMF submenus are entered;
        /// OnMenuChange and OnMenuTimeout check it.
        /// </summary>
        enum ConnectionState
        {
            Init,
            Established,
            Transfering,
            Terminated,
        }

        /// <summary>
        /// Chosen by whoever ends the wait. In NoAnswer, UserRequested, Expired and QueueUnattended
        /// each pick a way of ending the poll. Every cause except QueueIsFull picks a statistics
        /// counter. LicenseExpired also rejects the caller with 403.
        /// </summary>
        internal enum NoAnswerCause
        {
            Expired,
            UserRequested,
            QueueUnattended,
            QueueIsFull,
            LicenseExpired
        }

        /// <summary>
        /// Event history of this call, fed from nearly every step: Created, StartWaiting,
        /// StartPolling, AgentConnected, CallBackRequested, Finished and others.
        /// </summary>
        QCallTrack _track = new QCallTrack();

        internal readonly CallsQ OwnerQueue;
        public DateTime StartedAt { get; private set; }
        /// <summary>
        /// StartedAt plus the queue's MaxCallDuration; the same duration arms the _expiry timer in
        /// Initialize.
        /// </summary>
        public DateTime ExpiresAt { get; private set; }

        /// <summary>
        /// Whole seconds since StartedAt, truncated by the uint cast (12.9 s gives 12).
        /// UserRequestedCallback compares it with CBEnabledTime.
        /// </summary>
        public uint DurationSec { get { return (uint)(DateTime.UtcNow - StartedAt).TotalSeconds; } }

        public string InCallGUID { get; private set; }
        public uint InCallPBXCallId { get; private set; }
        public string InCallHistoryId { get; private set; }
        public string CallerNum { get; private set; }
        public string CallerName { get; private set; }
        /// <summary>
        /// True only in WaitingInQueue; a call that is being polled (WaitingInPoll) reports false.
        /// </summary>
        public bool IsWaiting { get { return _state == QCallState.WaitingInQueue; } }
        public bool Rec_OptOut { get; private set; }
        /// <summary>
        /// False once the DTMF menu has been released, as happens in NoAnswer, on termination or
        /// after a confirmed callback.
        /// </summary>
        public bool IsInMainMenu { get { return _dtmf_menu != null && _dtmf_menu.SubMenu == DTMFMenu.Submenu.Main; } }

        QCall.QCallState _state_;

        /// <summary>
        /// Reads return the backing field; writes go through change_state, which ignores an
        /// unchanged value and otherwise updates statistics and raises NotifyStateChange before
        /// storing the new state.
        /// </summary>
        internal QCallState _state
        {
            get { return _state_; }
            private set { change_state(value) ; }
        }
        internal StrategyQCState PollIndex;

        internal event Action NotifyEstablished;
        internal event Action<string> NotifyServicingStarted;
        internal event Action<int> NotifyIncallTerminated;
        internal event Action<QCall.QCallState> NotifyStateChange;
        internal event Action<int> NotifyAudioPlayed;
        internal event Action<char, int> NotifyDTMFReceived;

        /// <summary>
        /// Agent's polling call, set when an agent answers (OnPCallConnected). It is cleared when
        /// that agent hangs up, the transfer completes or the callback fails.
        /// </summary>
        private VceNC.Call _pcall;
        /// <summary>
        /// Caller's leg. Many methods treat null as "caller is gone": it is nulled in
        /// OnIncallTerminated and CheckAnsweredState.
        /// </summary>
        private VceNC.Call _incall;
        private Call.Failure _transfer_failure;
        /// <summary>
        /// Stays at code 0 until a termination event supplies a Failure. OnIncallTerminated reads
        /// code 202 here to tell a handoff to an agent from a drop.
        /// </summary>
        private Call.Failure _incall_term_code = new Call.Failure(0, "unknown?");

        ConnectionState _conn_state;

        /// <summary>
        /// Set when the call monitor reports the caller's own PBX call ended. With it set, a 202
        /// termination while connecting counts as Abandoned instead of FinishedOK.
        /// </summary>
        private bool _cm_incall_terminated;
        private PollRequest _poll;
        private DTMFMenu _dtmf_menu;
        private PromptsPlayer _pplayer;
        private string _callback_number = "";
        /// <summary>
        /// Candidate number while the caller is in the callback submenus. It is copied into
        /// _callback_number only by UserConfirmedCallbackRequest.
        /// </summary>
        private string _cb_num_entered = "";
        /// <summary>
        /// _expiry, _cb_propose and _too_long_wait are cancelled together by CancelAllTimers;
        /// _check_answered is cancelled only in OnEstablished.
        /// </summary>
        private ScheduledTask _expiry;
        private ScheduledTask _cb_propose;
        private ScheduledTask _too_long_wait;
        private ScheduledTask _check_answered;
        private string _prompts_folder;
        /// <summary>
        /// DN of the first leg added to the PBX call after an agent was selected. It is compared
        /// with the agent's number to decide servicing and call recording.
        /// </summary>
        private string _ac_agent_DN_Number = "";

        /// <summary>
        /// Once true, the caller leg is dropped on purpose. Termination, poll and agent-answer
        /// handlers then take their callback branches.
        /// </summary>
        private bool _callback_requested;
        private QAgent _selected_agent;
        /// <summary>
        /// Set on entering ConnectedToAgent and used for the agent's talk time when the state
        /// becomes Serviced.
        /// </summary>
        private DateTime? _service_start_time;
        /// <summary>
        /// Zero until the first LegAdded notification after an agent is selected; a non-zero value
        /// makes later LegAdded events be ignored.
        /// </summary>
        private int _added_leg_id;

        /// <summary>
        /// False while a full intro prompt is still playing (see the NewQCall notification);
        /// OnIntroPromptPlayed sets it true.
        /// </summary>
        public bool IsReadyForPolling { get; set; }

        public QCallState State { get { return _state_; } }

        public DateTime? ServicingStartTime { get { return _service_start_time; } }

        /// <summary>
        /// Shared by all queues and guarded by locking the dictionary itself. Entries are keyed by
        /// InCallGUID, the same value attached to calls as "qcid".
        /// </summary>
        static Dictionary<string, QCall> _all_qcalls = new Dictionary<string, QCall>();

        public bool IsTakenOut { get; private set; }
        internal DTMFMenu DtmfMenu { get { return _dtmf_menu; } }

        /// <summary>
        /// Subscribes to the caller's events and then calls GetCallInfo. Only after that does it
        /// read the GUID and the caller number and name from the call's Info.
        /// </summary>
        internal QCall(CallsQ owner, Call incall)
        {
            PollIndex.index = 0;
            PollIndex.set = null;
            Rec_OptOut = false;

            OwnerQueue = owner;

            _incall = incall;
            _incall.OnEstablished += _incall_OnEstablished;
            _incall.OnTerminated += _incall_OnTerminated;
            _incall.OnTransferFailed += _incall_OnTransferFailed;
            _incall.OnAudioPlayed += _incall_OnAudioPlayed;
            _incall.OnDTMF += _incall_OnDTMF;

            _incall.GetCallInfo();

            InCallGUID = _incall.CallGUID;
            // Stays 0 until the first NewQCall notification; OptOutCallRecording does nothing
            // while it is 0.
            InCallPBXCallId = 0;

            CallerNum = _incall.Info.PeerUser;
            CallerName = _incall.Info.PeerDispName;

            StartedAt = DateTime.UtcNow;
            ExpiresAt = StartedAt + OwnerQueue.MaxCallDuration;
            _prompts_folder = owner.PromptSetID;

            // Dictionary.Add throws on a GUID that is already registered, so the constructor fails
            // for a duplicate incoming call GUID.
            lock (_all_qcalls) { _all_qcalls.Add(InCallGUID, this); }

            _track.Created(InCallGUID, CallerNum, CallerName);

            QLog.Print(LogEntry.Id.NewQCallIn, 0, OwnerQueue.Number, CallerNum, InCallGUID);
        }

        /// <summary>
        /// Must run before the call is answered: it creates the prompt player, DTMF menu and timers
        /// that the event handlers rely on. The taken-out path skips the menu and every timer.
        /// </summary>
        internal void Initialize(bool taken_out)
        {
            IsTakenOut = taken_out;

            _pplayer = new PromptsPlayer(this);
            _conn_state = ConnectionState.Init;
            // The taken-out branch returns early, so no DTMF menu or timers are created for a
            // plugin-handled call.
            if (IsTakenOut)
            {
                _state = QCallState.PluginHandlesIt;
                _dtmf_menu = null;
                return;
            }

            _dtmf_menu = new DTMFMenu(this);
            // The whole MaxCallDuration is converted to milliseconds; when it fires, Expired ends
            // the wait with NoAnswer.
            _expiry = Scheduler.ScheduleTaskIn(Expired, (uint)OwnerQueue.MaxCallDuration.TotalMilliseconds);

            if (OwnerQueue.CBEnabledTime > 0)
            {
                // The offer fires 650 ms after the configured seconds; for example CBEnabledTime
                // 30 gives 30 * 1000 + 650 = 30650 ms. A value of 0 or less schedules no offer.
                _cb_propose = Scheduler.ScheduleTaskIn(ProposeCallback, (uint)(OwnerQueue.CBEnabledTime * 1000 + 650));
            }

            // The SLA warning timer exists only in CCE mode and only when TooLongWaitTime is
            // positive; the value is in seconds.
            if (QCfgMgr.IsCCE() && OwnerQueue.TooLongWaitTime > 0)
            {
                _too_long_wait = Scheduler.ScheduleTaskIn(OnTooLongWait, OwnerQueue.TooLongWaitTime * 1000);
            }
        }

        /// <summary>
        /// Answers only a leg still in Init. While the call state is still Init it arms a 34-second
        /// watchdog, which OnEstablished cancels once the call is established.
        /// </summary>
        internal void Answer()
        {
            if (_conn_state == ConnectionState.Init)
            {
                _incall.Answer();
            }
            if (_state == QCallState.Init)
            {
                _check_answered = Scheduler.ScheduleTaskIn(CheckAnsweredState, 34000);
            }
        }

        internal Call GetIncomingCall()
        {
            return _incall;
        }

        /// <summary>
        /// Rejects the caller with the given code. Finished then returns early while _incall is
        /// still set, so full cleanup waits for the termination event.
        /// </summary>
        internal void Drop(int code)
        {
            if (_incall != null)
            {
                _incall.Reject(code, "From QMPlugin");
            }
            Finished();
        }

        /// <summary>
        /// Runs when the answer watchdog fires. If the call never reached Establish, handlers are
        /// detached before the reject and dispose, so no termination event re-enters this object.
        /// It then unregisters the call and tells the queue directly; _track.Finished is not called
        /// and the state stays Init.
        /// </summary>
        private void CheckAnsweredState()
        {
            _check_answered = null;
            if (_state == QCallState.Init)
            {
                QLog.Print(LogEntry.Id.CallTerminated, InCallGUID, "Too long waiting for 'answered' state");
                Call c = _incall;
                _incall = null;
                if (c != null)
                {
                    c.OnEstablished -= _incall_OnEstablished;
                    c.OnTerminated -= _incall_OnTerminated;
                    c.OnTransferFailed -= _incall_OnTransferFailed;
                    c.OnAudioPlayed -= _incall_OnAudioPlayed;
                    c.OnDTMF -= _incall_OnDTMF;
                    c.Reject(500, "Server Error");
                    c.Dispose();
                }
                CancelAllTimers();
                ReleaseDTMFMenu();
                lock (_all_qcalls) { _all_qcalls.Remove(InCallGUID); }
                OwnerQueue.OnQCallFinished(this);
            }
        }

        /// <summary>
        /// Returns the PromptBuilder result, or 0 when the caller leg is already gone.
        /// </summary>
        internal int PlayPrompt(params Prompt_Info[] prompts)
        {
            if (_incall != null)
            {
                return PromptBuilder.PlayForeground(_incall, false, _prompts_folder, prompts);
            }
            return 0;
        }

        internal void PlayMusic()
        {
            if (_incall != null)
            {
                // Plays the queue's next music file in the background on the caller leg; nothing
                // happens without a caller.
                _incall.PlayBackground(OwnerQueue.NextMusic(), true);
            }
        }

        internal void StopPlaying(bool fore, bool back)
        {
            if (_incall != null)
            {
                _incall.StopAudio();
            }
        }

        /// <summary>
        /// Ends waiting without an agent. Timers, the DTMF menu and the poll are torn down first.
        /// With no caller or a pending callback it only finishes. Otherwise it counts the cause and
        /// routes the caller by the queue's configured no-answer behaviour.
        /// </summary>
        internal void NoAnswer(NoAnswerCause cause)
        {
            QLog.Print(LogEntry.Id.CommonDebug, string.Format("QCall {0} got NoAnswer request, reason: {1}", InCallGUID, cause));
            CancelAllTimers();
            ReleaseDTMFMenu();
            // The poll is ended with a cause-specific outcome: 487 for a user request, 480 for an
            // unattended queue, ExpirePoll on expiry. For other causes only the reference is
            // dropped.
            if (_poll != null)
            {
                switch (cause)
                {
                    case NoAnswerCause.UserRequested: _poll.CancelPoll(487, "User requested"); break;
                    case NoAnswerCause.Expired: _poll.ExpirePoll(); break;
                    case NoAnswerCause.QueueUnattended: _poll.CancelPoll(480, "Queue is unattended"); break;
                }
                _poll = null;
            }
            //we might not have incall at this moment in case callback is requested
            if (_incall == null || _callback_requested)
            {
                // A callback that is still pending here failed to reach any agent: it is tracked
                // with 480, moved to Abandoned (change_state counts it), counted in
                // TotalCallbacksFailed and reported twice.
                if (_callback_requested)
                {
                    _track.CallBackFailed(480);
                    _state = QCallState.Abandoned;
                    OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallbacksFailed);

                    ReportLostCall();
                    ReportCallbackFailed();
                }
                else
                {
                    QLog.Print(LogEntry.Id.CommonDebug, string.Format("NoAnswer event triggered for QCall {0}, but incoming call is terminated already", InCallGUID));
                }
                Finished();
                return;
            }

            // Picks the statistics counter for the cause. LicenseExpired is counted as
            // user-requested and also rejects the caller with 403; QueueIsFull adds no counter
            // here.
            switch (cause)
            {
                case NoAnswerCause.Expired:
                    OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsReachedMaxTime);
                    _track.NoAnswer(false, true);
                    break;
                case NoAnswerCause.UserRequested:
                    OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalUserRequestedEnd);
                    _track.NoAnswer(false, false);
                    break;
                case NoAnswerCause.QueueUnattended:
                    OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalNoAgentsEnded);
                    _track.NoAnswer(true, false);
                    break;
                case NoAnswerCause.LicenseExpired:
                    OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalUserRequestedEnd);
                    _track.NoAnswer(false, false);
                    if (_incall != null)
                    {
                        _incall.Reject(403, "License expired");
                    }
                    break;
            }

            string na_dial;
            SOLLAVEX.Configuration.DestinationType na_dest;
            // Returns the behaviour and fills in the dial string and destination type used by the
            // transfer branches below.
            var now = OwnerQueue.GetNoAnswerDestination(out na_dial, out na_dest);

            _track.TransferToNoAnswerDestination(na_dial, na_dest);

            switch (now)
            {
                case CallsQ.NoAnswerBehaviour.EndCall:
                    if (cause == NoAnswerCause.QueueUnattended)
                    {
                        //play failure msg and drop the call
                        lock (this)
                        {
                            // lock(this) is the same lock _incall_OnAudioPlayed takes before
                            // telling the player a prompt ended. Starting the prompt and handling
                            // its end therefore do not interleave.
                            _pplayer.PlayPromptAndDo(() =>
                            {
                                if (_incall != null) //'PlayPromptAndDo' may not really start playing since remote party is not willing to listen... so, check incall
                                {
                                    _incall.Reject(200, "Unattended queue");
                                }
                            }, new Prompt_Info("QUEUE_UNATT"));
                        }
                    }
                    else
                    {
                        //simply drop the call
                        if (_incall != null)
                        {
                            // With any cause other than QueueUnattended, EndCall rejects at once
                            // with 486 and plays no prompt.
                            _incall.Reject(486, "No answer end call");
                        }
                    }
                    break;
                case CallsQ.NoAnswerBehaviour.SilentTransfer:
                    // The transfer runs as a separate scheduler task instead of inside NoAnswer.
                    Scheduler.AddImmediateTask(() =>
                    {
                        TransferToNoanswer(na_dial);
                    });
                    break;
                case CallsQ.NoAnswerBehaviour.PlayPromptAndTransfer:
                    // A full queue and a missing prompt player both skip the PLSHOLD prompt and
                    // transfer straight away.
                    if (cause == NoAnswerCause.QueueIsFull || _pplayer == null)
                    {
                        Scheduler.AddImmediateTask(() =>
                        {
                            TransferToNoanswer(na_dial);
                        });
                        break;
                    }

                    lock (this)
                    {
                        // Checked again under the lock, because the player can be stopped and
                        // nulled by termination handling.
                        if (_pplayer != null)
                        {
                            _pplayer.PlayPromptAndDo(() =>
                            {
                                TransferToNoanswer(na_dial);
                            }, new Prompt_Info("PLSHOLD"));
                        }
                    }

                    break;
                case CallsQ.NoAnswerBehaviour.Callback:
                    // A full queue is rejected with 603 before the callback offer. A new DTMF menu
                    // is built because the menu was released at the top of this method and
                    // UserRequestedCallback does nothing without one.
                    if (cause == NoAnswerCause.QueueIsFull)
                    {
                        //correct reason code for queue is full, reject just in case... although incall might have been hung-up meanwhile...
                        if (_incall != null)
                            _incall.Reject(603, "Queue is full");
                    }

                    _dtmf_menu = new DTMFMenu(this);
                    UserRequestedCallback();
                    break;
            }

            OwnerQueue.Stats.Update();
        }

        /// <summary>
        /// In CCE mode, raises system event 105 with the queue number, queue name and caller
        /// number; in other modes it does nothing.
        /// </summary>
        internal void ReportLostCall()
        {
            if (QCfgMgr.IsCCE())
            {
                PhoneSystem.Root.ReportLogEvent(PhoneSystem.LogEventEntryType.Warning, QCfgMgr.SysEvtSource, 105,
                    new string[] {
                        OwnerQueue.Number,                              //{0}
                        OwnerQueue.QCfg.Name,                           //{1}
                        this.CallerNum,                                 //{2}
                    }, true);
            }
        }

        /// <summary>
        /// In CCE mode, raises event 103. The first argument is the number actually dialled: the
        /// queue's CBDialPrefix followed by _callback_number.
        /// </summary>
        internal void ReportCallbackFailed()
        {
            if (QCfgMgr.IsCCE())
            {
                PhoneSystem.Root.ReportLogEvent(PhoneSystem.LogEventEntryType.Warning, QCfgMgr.SysEvtSource, 103,
                    new string[] {
                        OwnerQueue.CBDialPrefix + _callback_number,     //{0}
                        OwnerQueue.Number,                              //{1}
                        OwnerQueue.QCfg.Name,                           //{2}
                        this.CallerNum,                                 //{3}
                    }, true);
            }
        }

        /// <summary>
        /// _expiry is cleared before NoAnswer, so CancelAllTimers inside it does not try to cancel
        /// the task that is running right now.
        /// </summary>
        private void Expired()
        {
            QLog.Print(LogEntry.Id.WaitTimeExpired, OwnerQueue.Number, InCallGUID);
            _expiry = null;
            NoAnswer(NoAnswerCause.Expired);
        }

        /// <summary>
        /// Cancels the expiry, callback-offer and SLA timers and nulls their handles; the answer
        /// watchdog is not touched here.
        /// </summary>
        private void CancelAllTimers()
        {
            if (_expiry != null)
            {
                Scheduler.CancelScheduledTask(_expiry);
                _expiry = null;
            }
            if (_cb_propose != null)
            {
                Scheduler.CancelScheduledTask(_cb_propose);
                _cb_propose = null;
            }
            if (_too_long_wait != null)
            {
                Scheduler.CancelScheduledTask(_too_long_wait);
                _too_long_wait = null;
            }
        }

        /// <summary>
        /// Terminates the menu and nulls it; calling it again is harmless because of the null
        /// check.
        /// </summary>
        private void ReleaseDTMFMenu()
        {
            if (_dtmf_menu != null)
            {
                _dtmf_menu.Terminate();
                _dtmf_menu = null;
            }
        }

        /// <summary>
        /// Final teardown. While the caller leg exists it only cancels timers and the menu, and
        /// OnIncallTerminated calls it again later. An unfinished poll drops its reference and
        /// retries 200 ms later; the retry finds _poll null and goes on to the track record and the
        /// queue notification.
        /// </summary>
        private void Finished()
        {
            CancelAllTimers();
            ReleaseDTMFMenu();
            if (_incall != null)
            {
                return;
            }

            if (_poll != null)
            {
                if (!_poll.IsFinished)
                {
                    _poll = null;
                    Scheduler.ScheduleTaskIn(Finished, 200);
                    return;//need to wait until poll request is over
                }
                else
                {
                    _poll = null;
                }
            }

            _track.Finished(this);
            OwnerQueue.OnQCallFinished(this);
            OwnerQueue.Stats.Update();
        }

        /// <summary>
        /// Same as TransferToNoanswer: the state becomes TransferringToNoAnswer, so a failed
        /// transfer ends up in OnTransferFailed's reject-with-480 branch.
        /// </summary>
        internal void TransferToNumber(string dial)
        {
            if (_incall != null)
            {
                _state = QCallState.TransferringToNoAnswer;
                _incall.Transfer(dial);
            }
        }

        private void TransferToNoanswer(string na_dial)
        {
            if (_incall != null)
            {
                _state = QCallState.TransferringToNoAnswer;
                _incall.Transfer(na_dial);
            }
        }

        /// <summary>
        /// Scheduled 100 ms after an agent answers in callback mode. It blind-transfers the agent's
        /// polling call to a SIP URI of CBDialPrefix + _callback_number. If the agent's call was
        /// cleared meanwhile, the callback is tracked as failed with code 1.
        /// </summary>
        private void TransferToCallback()
        {
            if (_pcall != null)
            {
                var cb_dial = OwnerQueue.CBDialPrefix + _callback_number;

                _track.CallingBack(cb_dial, _selected_agent);
                _pcall.Transfer(Helpers.MakeSipUri(cb_dial));
            }
            else
            {
                _track.CallBackFailed(1);//unknown failure, pcall disconnected
            }
        }

        /// <summary>
        /// Callback offer timer. It preloads the caller's own number and switches to the CBReq
        /// submenu; OnMenuChange then reads that number back for confirmation. Without a menu it
        /// does nothing, not even clear _cb_propose.
        /// </summary>
        private void ProposeCallback()
        {
            if (_dtmf_menu != null)
            {
                _cb_num_entered = _callback_number;
                _dtmf_menu.SwitchSubmenu(DTMFMenu.Submenu.CBReq);
                _cb_propose = null;
            }
        }

        /// <summary>
        /// SLA timer: tags the caller leg with "sla_breached" = "1". In CCE mode it also raises
        /// event 104 with current queue load and the elapsed wait.
        /// </summary>
        private void OnTooLongWait()
        {
            if (_incall != null)
            {
                _incall.SetAttachedData("sla_breached", "1");
            }

            _too_long_wait = null;

            if (QCfgMgr.IsCCE())
            {
                PhoneSystem.Root.ReportLogEvent(PhoneSystem.LogEventEntryType.Warning, QCfgMgr.SysEvtSource, 104,
                    new string[] {
                        CallerNum,                                                     //{0}
                        OwnerQueue.Number,                                             //{1}
                        OwnerQueue.QCfg.Name,                                          //{2}
                        OwnerQueue.Stats.GetCounter(QStatMgr.QCounters.CurCallsIn).ToString(),        //{3}
                        OwnerQueue.Stats.GetCounter(QStatMgr.QCounters.CurCallsServicing).ToString(), //{4}
                        (OwnerQueue.Stats.GetCounter(QStatMgr.QCounters.CurCallsWaiting) + 
                         OwnerQueue.Stats.GetCounter(QStatMgr.QCounters.CurCallsPolling)).ToString(),//{5}
                        (DateTime.UtcNow - StartedAt).ToString(),                      //{6}
                        InCallPBXCallId.ToString()                                     //{7}
                    }, true);
            }
        }

        #region Call Monitor notification
        /// <summary>
        /// Call monitor events for the PBX call. The first NewQCall binds the PBX call id and
        /// history id and starts polling. Later events are told apart by comparing their HistoryID
        /// with the stored InCallHistoryId.
        /// </summary>
        internal void OnCallMonitorNotification(CMNotify notification)
        {
            QLog.Print(LogEntry.Id.CommonDebug, "CMNotify(" + InCallGUID + "): " + notification.Type.ToString() + ", legId " + notification.LegID);
            switch (notification.Type)
            {
                case CMNotify.EventType.NewQCall:
                    // A null InCallHistoryId marks the first NewQCall for this call; everything
                    // from here on runs only once per call.
                    if (InCallHistoryId == null)
                    {
                        _track.AssocPbxCallId(notification.Call.PbxCallID, notification.Call.HistoryID);
                        InCallPBXCallId = notification.Call.PbxCallID;
                        InCallHistoryId = notification.Call.HistoryID;

                        if (!IsTakenOut)
                        {
                            //if queue is not attended -> report lost & drop
                            if (OwnerQueue.IsUnattended)
                            {
                                NoAnswer(NoAnswerCause.QueueUnattended);
                                return;
                            }

                            // AddRequest may return null, leaving _poll null; the queue's priority
                            // flag is passed through.
                            var ppr = PollProcessor.AddRequest(this, OwnerQueue.IsPriorityQueue);
                            _poll = ppr != null ? ppr.Value : null;
                            // With PlayFullIntroPrompt the call is neither pollable nor listening
                            // to DTMF until OnIntroPromptPlayed clears both gates.
                            IsReadyForPolling = !OwnerQueue.PlayFullIntroPrompt;
                            if (_dtmf_menu != null)
                            {
                                _dtmf_menu.IgnoreDTMF = OwnerQueue.PlayFullIntroPrompt;
                            }
                            _track.StartWaiting();
                            QLog.Print(LogEntry.Id.CommonDebug, string.Format("Q:({2}): New QCall({0}) has started. PBX CallID = {1}",
                                InCallGUID, notification.Call.PbxCallID, OwnerQueue.Number));
                        }
                    }
                    else
                    {
                        if (_callback_requested)
                        {
                            // In callback mode a different history id is the agent's polling call.
                            // It is only tracked, and the stored ids keep pointing at the original
                            // caller call.
                            if (InCallHistoryId != notification.Call.HistoryID)//another agent (polling call) answered
                            {
                                QLog.Print(LogEntry.Id.CommonDebug, string.Format("QCall({0}) agent has answered polling call for callback in PBX call cid:{1}", InCallGUID, notification.Call.PbxCallID));
                                _track.AssocPbxCallId(notification.Call.PbxCallID, notification.Call.HistoryID);
                            }
                        }
                        else
                        {
                            // Without a callback, a different history id means the caller's leg
                            // moved to another PBX call. The stored ids follow it, so a later
                            // termination of the old call is ignored.
                            if (InCallHistoryId != notification.Call.HistoryID)
                            {
                                QLog.Print(LogEntry.Id.CommonDebug, string.Format("QCall({0}) leg has been transferred from cid:{1} to cid:{2}", InCallGUID, InCallPBXCallId, notification.Call.PbxCallID));
                                _track.AssocPbxCallId(notification.Call.PbxCallID, notification.Call.HistoryID);
                                InCallPBXCallId = notification.Call.PbxCallID;
                                InCallHistoryId = notification.Call.HistoryID;
                            }
                        }
                    }

                    break;

                case CMNotify.EventType.LegAdded:
                    {
                        // Only the first added leg after an agent has been selected is taken;
                        // later ones, or legs added before any selection, are ignored.
                        if (_added_leg_id != 0 || _selected_agent == null)
                        {
                            break;
                        }

                        _added_leg_id = notification.LegID;
                        _ac_agent_DN_Number = notification.DN_Number;

                        // If a different extension actually picked up, the queue looks it up by DN
                        // and makes it the selected agent. An unknown DN keeps the old selection.
                        if (_ac_agent_DN_Number != _selected_agent.ANumber)
                        {
                            QLog.Print(LogEntry.Id.CommonDebug, $"Selected agent {_selected_agent} differs from " +
                                $"answered: {_ac_agent_DN_Number}");

                            var agent = OwnerQueue.FindAgent(_ac_agent_DN_Number);
                            if (agent != null)
                            {
                                _selected_agent = agent;
                                QLog.Print(LogEntry.Id.CommonDebug, $"New selected agent: {_selected_agent}");
                            }
                        }
                    }

                    break;

                case CMNotify.EventType.LegRemoved:
                    // Leg removals matter only while connected to an agent. Removal of the queue's
                    // own leg can start recording; removal of the agent's leg is handled like a
                    // call termination.
                    if (_state == QCallState.ConnectedToAgent &&
                        _selected_agent != null)
                    {
                        if (notification.DN_Number == OwnerQueue.Number)
                        {
                            // Recording is started through the PBX command "callrec-start" with
                            // the PBX call id, the answering DN and the agent's number as the
                            // folder.
                            if (_selected_agent.IsRecording)
                            {
                                //start recording
                                Dictionary<string, string> args = new Dictionary<string, string>();
                                args.Add("cid", this.InCallPBXCallId.ToString());
                                args.Add("dn", this._ac_agent_DN_Number);
                                args.Add("folder", _selected_agent.ANumber);
                                QCfgMgr.InvokePBXCommand("callrec-start", args);
                                QLog.Print(LogEntry.Id.CommonDebug, $"Invoking callrec-start, args: {Helpers.Print(args)}");
                            }
                        }
                        else if (notification.DN_Number == _selected_agent.ANumber ||
                            notification.DN_Number == _ac_agent_DN_Number)
                        {
                            QLog.Print(LogEntry.Id.CommonDebug, "Agent's leg has been removed");

                            OnCallTerminatedNotification(notification);
                        }
                    }
                    break;

                case CMNotify.EventType.CallTerminated:
                // A duplicated call is finalised exactly like a terminated one.
                case CMNotify.EventType.CallDuplicated:
                    OnCallTerminatedNotification(notification);
                    break;
            }
        }

        /// <summary>
        /// Handles the end of a PBX call. In callback mode only the agent's call (different history
        /// id) counts: Serviced with 200 if it was connected, otherwise Abandoned with 499. Without
        /// a callback, only the caller's current call counts; an older, transferred call is logged
        /// and ignored.
        /// </summary>
        private void OnCallTerminatedNotification(CMNotify notification)
        {
            //call has been terminated

            if (_callback_requested)
            {
                if (InCallHistoryId != notification.Call.HistoryID)//another agent (polling call) answered
                {
                    lock (_all_qcalls) { _all_qcalls.Remove(InCallGUID); }

                    // Default outcome sent to an unfinished poll: 499 "Callback call is lost",
                    // replaced by 200 when an agent was connected.
                    int cbc_code___ = 499;
                    string cbc_tex__ = "Callback call is lost";

                    QLog.Print(LogEntry.Id.CDRCallTerminated, notification.QCID);
                    if (_state == QCallState.ConnectedToAgent)
                    {
                        _track.ServicingFinished();
                        _state = QCallState.Serviced;
                        _selected_agent.Serviced(this);
                        cbc_code___ = 200;
                        cbc_tex__ = "Answered by another agent";
                    }
                    else
                    {
                        _state = QCallState.Abandoned;
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallbacksFailed);
                        if (_selected_agent != null)
                        {
                            _selected_agent.Serviced(this);
                        }
                        ReportLostCall();//report lost call as the last chance - callback is provided and requested but not served.
                    }
                    if (_poll != null)
                    {
                        if (!_poll.Completed)
                        {
                            _poll.CancelPoll(cbc_code___, cbc_tex__);
                        }
                        _poll = null;
                    }
                    Finished();
                }
            }
            else
            {
                if (InCallHistoryId != notification.Call.HistoryID)
                {
                    QLog.Print(LogEntry.Id.CommonDebug, string.Format(
                        "QCall({0}): Original call cid:{1} has been terminated, but QCall has been transferred to cid:{2} before",
                        InCallGUID, notification.Call.PbxCallID, InCallPBXCallId));
                }
                else
                {
                    // Marks that the PBX itself ended the caller's call; OnIncallTerminated uses
                    // this to tell a drop from a handoff.
                    _cm_incall_terminated = true;

                    lock (_all_qcalls) { _all_qcalls.Remove(InCallGUID); }

                    if (_state == QCallState.ConnectedToAgent)
                    {
                        _track.ServicingFinished();
                        _state = QCallState.Serviced;
                        _selected_agent.Serviced(this);
                    }
                    QLog.Print(LogEntry.Id.CDRCallTerminated, notification.QCID);
                    Finished();
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs for every write to _state. Unchanged values are ignored. Subscribers are notified
        /// before _state_ changes, so during the event State still returns the old value. Then the
        /// old state's bookkeeping is closed, the new state's is opened, and queue stats are
        /// flushed.
        /// </summary>
        private void change_state(QCallState new_val)
        {
            if (_state_ == new_val)
            {
                return;
            }

            QLog.Print(LogEntry.Id.CommonDebug, string.Format("QCall {0} state changed: {1} -> {2}", InCallGUID, _state_, new_val));

            if (NotifyStateChange != null)
                NotifyStateChange(new_val);

            // Leaving WaitingInQueue decrements CurCallsWaiting. Leaving WaitingInPoll ends the
            // queue's poll accounting. Leaving ConnectedToAgent ends servicing and counts a
            // serviced call or a serviced callback. Going to Abandoned from Init, WaitingInQueue
            // or WaitingInPoll adds a drop counter.
            switch (_state_)//old state
            {
                case QCallState.Init:
                    if (new_val == QCallState.Abandoned)
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsDroppedInWait);
                    }
                    break;
                case QCallState.WaitingInQueue:
                    OwnerQueue.Stats.DecCounter(QStatMgr.QCounters.CurCallsWaiting);
                    if (new_val == QCallState.Abandoned)
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsDroppedInWait);
                    }
                    break;
                case QCallState.WaitingInPoll:
                    OwnerQueue.PollFinshed(this);
                    if (new_val == QCallState.Abandoned)
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsDroppedInPoll);
                    }
                    break;
                case QCallState.ConnectedToAgent:
                    OwnerQueue.ServiceFinished(this);
                    if (_callback_requested == false)
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsServiced);
                    }
                    else
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallbacksServiced);
                    }
                    break;
            }

            switch (new_val)//new state
            {
                case QCallState.WaitingInPoll:
                    OwnerQueue.PollStarted(this);
                    break;
                case QCallState.ConnectedToAgent:
                    _service_start_time = DateTime.UtcNow;
                    OwnerQueue.ServiceStarted(this);
                    // _selected_agent is expected to be set here; OnPCallConnected assigns it
                    // before any path into ConnectedToAgent.
                    if (NotifyServicingStarted != null)
                        NotifyServicingStarted(_selected_agent.ANumber);
                    break;
                case QCallState.Serviced:
                    if (_selected_agent != null)
                    {
                        if (_service_start_time != null)
                        {
                            var duration = (DateTime.UtcNow - _service_start_time.Value).TotalSeconds;
                            // Talk time is rounded to the nearest second: 42.6 s becomes
                            // (long)(43.1) = 43.
                            _selected_agent.Stats.AddCounter(QStatMgr.ACounters.TotalTalkTime, (long)(duration + .5));
                            QLog.Print(LogEntry.Id.CommonDebug, "Talk time: " + duration.ToString() + " sec.");
                        }
                        _selected_agent.Stats.SetCounter(QStatMgr.ACounters.LastServicedUtc, DateTime.UtcNow.Ticks);
                        _selected_agent.Stats.Update();
                    }
                    break;
                case QCallState.Abandoned:
                    // Abandoned calls are counted in TotalCallsAbandoned only once a PBX history
                    // id is known, so calls dropped before the first NewQCall notification are not
                    // counted here.
                    if (InCallHistoryId != null)
                    {
                        OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallsAbandoned);
                    }
                    break;
                case QCallState.FinishedOK:
                    break;
            }

            _state_ = new_val;
            OwnerQueue.Stats.Update();
        }

        #region incall events

        /// <summary>
        /// Establish can be reported more than once; only the first moves the leg to Established.
        /// The real work runs 100 ms later on the scheduler.
        /// </summary>
        private void _incall_OnEstablished(Call inc, object arg)
        {
            if (_conn_state != ConnectionState.Established)
            {
                _conn_state = ConnectionState.Established;
                Scheduler.ScheduleTaskIn(OnEstablished, 100);
            }
        }

        /// <summary>
        /// Keeps a copy of the failure code and text, defaulting to the existing code 0 when none
        /// is given. It detaches every handler so no further leg events arrive, then defers the
        /// state handling to OnIncallTerminated.
        /// </summary>
        private void _incall_OnTerminated(Call inc, object arg)
        {
            var cr = arg as Call.Failure;
            if (cr != null)
            {
                _incall_term_code = new Call.Failure(cr.code, cr.text);
            }

            _track.InCallDropped(_incall_term_code.code, _incall_term_code.text);

            _conn_state = ConnectionState.Terminated;
            _incall.OnEstablished -= _incall_OnEstablished;
            _incall.OnTerminated -= _incall_OnTerminated;
            _incall.OnTransferFailed -= _incall_OnTransferFailed;
            _incall.OnAudioPlayed -= _incall_OnAudioPlayed;
            _incall.OnDTMF -= _incall_OnDTMF;

            Scheduler.AddImmediateTask(OnIncallTerminated);
            if (NotifyIncallTerminated != null)
            {
                // The termination handlers run in order: OnIncallTerminated is queued first and
                // the subscribers are told 10 ms later. The code passed is the stored termination code.
                Scheduler.ScheduleTaskIn(() =>
                {
                    if (NotifyIncallTerminated != null)
                        NotifyIncallTerminated(_incall_term_code.code);
                }, 10);
            }
        }

        /// <summary>
        /// A failed transfer leaves the caller leg up, so the leg goes back to Established. A
        /// missing Failure is recorded as code 0; the decision is deferred to OnTransferFailed.
        /// </summary>
        private void _incall_OnTransferFailed(Call inc, object arg)
        {
            var cr = arg as Call.Failure;
            if (cr != null)
            {
                _transfer_failure = new Call.Failure(cr.code, cr.text);
            }
            else
            {
                _transfer_failure = new Call.Failure(0, "unknown?");
            }

            _conn_state = ConnectionState.Established;

            Scheduler.AddImmediateTask(OnTransferFailed);
            QLog.Print(LogEntry.Id.TransferFailed, _transfer_failure.code, _transfer_failure.text, inc.CallGUID);
        }

        private void _incall_OnDTMF(Call inc, object arg)
        {
            // The DTMF payload is captured here and used later inside the scheduler task;
            // subscribers are notified before the menu sees the digit.
            var dtmf = arg as Call.Dtmf;
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            Scheduler.AddImmediateTask(() =>
            {
                if (NotifyDTMFReceived != null)
                {
                    NotifyDTMFReceived(dtmf.code, dtmf.duration);
                }
                if (_dtmf_menu != null)
                {
                    _dtmf_menu.In_Call_OnDTMF(dtmf);
                }
            });
        }

        /// <summary>
        /// Subscribers hear about the finished prompt 10 ms later on the scheduler. The prompt
        /// player is told right away under lock(this), the same lock NoAnswer takes around
        /// PlayPromptAndDo.
        /// </summary>
        private void _incall_OnAudioPlayed(Call inc, object arg)
        {
            int prompt_id = (int)arg;
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            Scheduler.ScheduleTaskIn(() =>
            {
                OnAudioPlayed(prompt_id);
            }, 10);//sync thread to avoid Run/Stop confusing.

            lock (this)//lock user thread as well!
            {
                if (_pplayer != null)
                {
                    _pplayer.OnPromptPlayed(prompt_id);
                }
            }
        }

        private void OnAudioPlayed(int prompt_id)
        {
            if (NotifyAudioPlayed != null)
                NotifyAudioPlayed(prompt_id);
        }

        /// <summary>
        /// Deferred establish handling. It cancels the answer watchdog and makes the caller's
        /// number the default callback number. It attaches "qcid" so other calls can find this
        /// QCall by GUID, then enters WaitingInQueue. Prompts start only when the queue is
        /// attended; an unattended queue is dropped later via NoAnswer.
        /// </summary>
        private void OnEstablished()
        {
            if (_incall != null)
            {
                if (_check_answered != null)
                {
                    Scheduler.CancelScheduledTask(_check_answered);
                }
                _callback_number = _incall.Info.PeerUser;
                _track.CallerInfo(_incall.Info.PeerUser, _incall.Info.PeerDispName);
                _incall.SetAttachedData("qcid", this.InCallGUID);

                if (NotifyEstablished != null)
                    NotifyEstablished();

                if (!IsTakenOut)//means, queue is working "normally"
                {
                    _state = QCallState.WaitingInQueue;
                    OwnerQueue.OnQCallStarted(this);
                    if (!OwnerQueue.IsUnattended)
                    {
                        _pplayer.Start();
                    }
                }
                else
                {
                    //queue is taken-out, do nothing!
                    _state = QCallState.PluginHandlesIt;
                }
            }
        }

        /// <summary>
        /// Decides the outcome after the caller leg is gone. Unless a callback is pending, waiting
        /// calls become Abandoned. Connecting calls become FinishedOK only when the termination
        /// code is 202 and the PBX did not report the caller's own call ended. FinishedOK then
        /// moves straight on to ConnectedToAgent.
        /// </summary>
        private void OnIncallTerminated()
        {
            _incall = null;
            QCallState old_state = _state;
            ReleaseDTMFMenu();
            // With no PBX history id yet, no call monitor termination will remove the registry
            // entry, so it is removed here.
            if (InCallHistoryId == null)
            {
                lock (_all_qcalls) { _all_qcalls.Remove(InCallGUID); }
            }

            switch (old_state)
            {
                case QCallState.WaitingInQueue:
                case QCallState.WaitingInPoll:
                    // With a callback pending, the caller hung up on purpose after CB_BYE, so the
                    // state stays as it is and the poll keeps running.
                    _state = _callback_requested ? _state : QCallState.Abandoned;
                    break;
                case QCallState.Init:
                case QCallState.TransferringToNoAnswer:
                    _state = QCallState.Abandoned;
                    break;
                case QCallState.ConnectingToAgent:
                    if (_callback_requested)
                    {
                        //keep _state as-is, because incall is terminated on purpose - to allow poll call to keep servicing
                    }
                    else
                    {
                        if (_incall_term_code.code == 202)
                            _state = _cm_incall_terminated ? QCallState.Abandoned : QCallState.FinishedOK;
                        else
                            _state = QCallState.Abandoned;
                    }
                    break;
            }

            if (_pplayer != null)
            {
                _pplayer.Stop();
                _pplayer = null;
            }

            if (_state == QCallState.Abandoned)
            {
                QLog.Print(LogEntry.Id.CallTerminated, InCallGUID, "Abandoned");

                ReportLostCall();
                CancelAllTimers();
                if (_poll != null)
                {
                    // The poll is cancelled with 200 "Caller has dropped call" so no agent keeps
                    // ringing for a caller who is gone.
                    _poll.CancelPoll(200, "Caller has dropped call");
                    _poll = null;
                }
                Finished();
            }
            else if (_state == QCallState.FinishedOK)
            {
                QLog.Print(LogEntry.Id.CallTerminated, InCallGUID, "Transfered to Agent");

                if (_selected_agent != null)
                {
                    CancelAllTimers();
                    // Passes through FinishedOK into ConnectedToAgent, so change_state records the
                    // service start and notifies the queue and the NotifyServicingStarted
                    // subscribers.
                    _state = QCallState.ConnectedToAgent;
                    // The agent is marked as servicing only if the DN that picked up equals the
                    // selected agent's number; LegAdded may already have swapped the selection to
                    // match.
                    if (_ac_agent_DN_Number == _selected_agent.ANumber)
                    {
                        _selected_agent.Servicing(this);
                    }
                    _track.StartAgentServicing(Globals.Agent(_selected_agent.AgentId));
                    _selected_agent.Stats.IncCounter(QStatMgr.ACounters.TotalCallsServiced);
                    if (_poll != null)
                    {
                        _poll.OnTransferSuccessful();
                        _poll = null;
                    }
                }
            }
            else
            {
                if (_callback_requested)
                {
                    QLog.Print(LogEntry.Id.CallTerminated, InCallGUID, "Callback requested");
                }
                else
                {
                    QLog.Print(LogEntry.Id.CallTerminated, InCallGUID, "Unknown");
                }
            }
        }

        /// <summary>
        /// A failed transfer to the no-answer destination, or one with no poll behind it, ends the
        /// call with a 480 reject. Otherwise the poll request is told, and the caller leg stays up.
        /// </summary>
        private void OnTransferFailed()
        {
            _track.TransferFailed(_transfer_failure.code);
            OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalTransfersFailed);
            if (_state == QCallState.TransferringToNoAnswer || _poll == null)
            {
                if (_incall != null)
                {
                    _incall.Reject(480, "No answer");
                }
                Finished();
            }
            else
            {
                if (_poll != null)
                {
                    _poll.OnTransferFailed();
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases both gates set at the first NewQCall when the queue plays the full intro
        /// prompt.
        /// </summary>
        internal void OnIntroPromptPlayed()
        {
            IsReadyForPolling = true;
            if (_dtmf_menu != null)
            {
                _dtmf_menu.IgnoreDTMF = false;
            }
        }

        /// <summary>
        /// Returns false without side effects when the state is later than WaitingInPoll in enum
        /// order, for example ConnectingToAgent or Abandoned. The poll must then not dial anyone.
        /// Otherwise it enters WaitingInPoll and counts the dialled agents.
        /// </summary>
        internal bool OnPollStarted(List<string> added_agents)
        {
            if (_state > QCallState.WaitingInPoll)
                return false;//incall already terminated, do not dial agents!

            _state = QCallState.WaitingInPoll;
            _track.StartPolling();
            OwnerQueue.Stats.AddCounter(QStatMgr.QCounters.TotalAgentsDialed, added_agents.Count);
            OwnerQueue.Stats.Update();

            var agent_list = Helpers.Print(added_agents);
            _track.AgentsSelectedForPoll(agent_list);
            QLog.Print(LogEntry.Id.PollStarted, this.ToString());
            QLog.Print(LogEntry.Id.PollingAgents, InCallGUID, agent_list);
            return true;
        }

        internal void OnPollRoundStarted(IList<string> added_agents)//these are not all agents we are going to dial, but the ones we started polling on are set of busy agents
        {
            _track.Repolling();
            // Each repoll round adds its newly dialled agents to TotalAgentsDialed, so the counter
            // sums every dial across all rounds.
            OwnerQueue.Stats.AddCounter(QStatMgr.QCounters.TotalAgentsDialed, added_agents.Count);
            OwnerQueue.Stats.Update();

            var agent_list = Helpers.Print(added_agents);
            _track.AgentsSelectedForPoll(agent_list);

            QLog.Print(LogEntry.Id.PollRoundStarted, this.ToString());
            QLog.Print(LogEntry.Id.PollingAgents, InCallGUID, agent_list);
        }

        internal void OnPollAddedAgents(IList<string> added_agents)//these are the rest of the agents we are going to dial, once round is started, several agents might have been added
        {
            // Agents added in the middle of a round are counted the same way as those dialled at
            // its start.
            OwnerQueue.Stats.AddCounter(QStatMgr.QCounters.TotalAgentsDialed, added_agents.Count);
            OwnerQueue.Stats.Update();

            var agent_list = Helpers.Print(added_agents);
            _track.AgentsSelectedForPoll(agent_list);

            QLog.Print(LogEntry.Id.PollingAgents, InCallGUID, agent_list);
        }

        internal void OnPCallCanceled(PollingCall pc, int code, string reason)
        {
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            _track.AgentRejected(pc.PCallUID, code, reason);
            OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalAgentsCanceled);
            pc.QAgent.Stats.IncCounter(QStatMgr.ACounters.TotalTimesCanceled);
        }

        internal void OnPCallFailed(PollingCall pc, int code, string reason)
        {
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            pc.QAgent.Rejected(this);
            OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalAgentsRefused);
            pc.QAgent.Stats.IncCounter(QStatMgr.ACounters.TotalTimesRefused);
            _track.AgentRejected(pc.PCallUID, code, reason);
            QLog.Print(LogEntry.Id.PollDropCall, OwnerQueue.Number, pc.QAgent.Name, pc.PCallUID, code, reason);
        }

        internal void OnPCallExpired(PollingCall pc)
        {
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalAgentCallsExpired);
            pc.QAgent.Stats.IncCounter(QStatMgr.ACounters.TotalTimesCallExpired);
        }

        internal void OnPCallRinging(PollingCall pc)
        {
            //NOTE! DO NOT modify this queue's properties neither _conn_state directly from this callback!
            //NOTE! By design, either OnPCallRinging or OnPCallFailed is called, so, if _track update procedure is placed at OnPCallConnected() won't work
            _track.DialingAgent(pc.PCallUID, Globals.Agent(pc.QAgent.AgentId));
            pc.QAgent.Stats.Update();
            QLog.Print(LogEntry.Id.CommonDebug, "Update Agent's " + pc.QAgent.ToString() + " PollingCallUID = '" + pc.PCallUID + "'");
        }

        /// <summary>
        /// An agent answered. The agent and its call are stored and the state becomes
        /// ConnectingToAgent. In callback mode the agent call is tagged with "qcid" and
        /// blind-transferred 100 ms later. Otherwise the caller is joined to it only if the caller
        /// leg is Established. The final result arrives through OnIncallTerminated or
        /// OnPCallTransferSucceeded.
        /// </summary>
        internal void OnPCallConnected(PollingCall pc)
        {
            _pcall = pc.PCall;
            _selected_agent = pc.QAgent;
            _state = QCallState.ConnectingToAgent;
            _track.AgentConnected(pc.PCallUID);

            QLog.Print(LogEntry.Id.AgentAnswered, _selected_agent.Name, pc.PCallUID, this.InCallGUID);
            if (_incall == null || _callback_requested)
            {
                if (_callback_requested)
                {
                    //set QCID
                    pc.PCall.SetAttachedData("qcid", this.InCallGUID);
                    Scheduler.ScheduleTaskIn(TransferToCallback, 100); //blind transfer
                }
                else
                {
                    QLog.Print(LogEntry.Id.CommonDebug, string.Format("PCall {0} is connected, but in-call is null already", pc.PCallUID));
                }
            }
            else
            {
                if (_conn_state == ConnectionState.Established)
                {
                    QLog.Print(LogEntry.Id.CommonDebug, string.Format("Connecting {0} and {1}", this.InCallGUID, pc.PCallUID));
                    _incall.Join(pc.PCall);
                }
            }
        }

        /// <summary>
        /// In callback mode an agent hanging up counts as a refusal with 499 "Answer/Drop". If it
        /// was the selected call, _pcall is cleared so TransferToCallback records a failure.
        /// Returns false. Without a callback, the result of OnPCallTransferSucceeded is returned.
        /// </summary>
        internal bool OnPCallTerminated(PollingCall pc)
        {
            if (_callback_requested)
            {
                pc.QAgent.Rejected(this);
                pc.QAgent.Stats.IncCounter(QStatMgr.ACounters.TotalTimesRefused);
                _track.AgentRejected(pc.PCallUID, 499, "Answer/Drop");
                OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalAgentsRefused);
                QLog.Print(LogEntry.Id.PollDropCall, OwnerQueue.Number, pc.QAgent.Name, pc.PCallUID, 499, "Answer/Drop");

                if (_pcall != null && _pcall.CallGUID == pc.PCallUID)
                {
                    _pcall = null;
                }

                return false;
            }
            else
            {
                return OnPCallTransferSucceeded(pc);//nothing else to keep polling
            }
        }

        /// <summary>
        /// Returns true when no agent call was selected, or when pc is some other agent's call.
        /// Returns false when pc is the selected call. In callback mode that completes the
        /// callback: the state becomes ConnectedToAgent, timers stop, the agent is credited and the
        /// poll is told the transfer succeeded.
        /// </summary>
        internal bool OnPCallTransferSucceeded(PollingCall pc)
        {
            if (_pcall == null)
            {
                return true;//nothing to process
            }

            if (_pcall.CallGUID == pc.PCallUID)
            {
                if (_callback_requested)
                {
                    _state = QCallState.ConnectedToAgent;
                    CancelAllTimers();
                    _track.CallBackSucceded();
                    _selected_agent.Servicing(this);
                    _selected_agent.Stats.IncCounter(QStatMgr.ACounters.TotalCallsServiced);
                    if (_poll != null)
                    {
                        _poll.OnTransferSuccessful();
                        _poll = null;
                    }
                    return false;
                }
                else
                {
                    _pcall = null;
                    return false;
                }
            }
            else
            {
                //it's quite expected 'answered by other agent' events, don't apply for callback requests
                return true;
            }
        }

        /// <summary>
        /// Tracks and reports the failure and rejects the agent's polling call with 404. It cancels
        /// the poll with 200 and finishes; with the caller leg already gone, Finished runs in full.
        /// </summary>
        internal void OnCallbackFailed(PollingCall pc, int fcode, string ftext)
        {
            _track.CallBackFailed(fcode);
            ReportCallbackFailed();
            _pcall = null;
            pc.PCall.Reject(404, "Callback failed");

            if (_poll != null)
            {
                _poll.CancelPoll(200, "Callback failed");
                _poll = null;
            }
            Finished();
        }

        internal void UserRequestedNextMusic()
        {
            PlayMusic();
        }

        internal void UserRequestedAnnounce()
        {
            if (_pplayer != null)
            {
                _pplayer.PlayAnnouncement();
            }
        }

        internal void UserRequestedNoAnswer()
        {
            QLog.Print(LogEntry.Id.UserRequestedNoAnswer, CallerNum, InCallGUID);
            NoAnswer(NoAnswerCause.UserRequested);
        }

        /// <summary>
        /// Does nothing while callbacks are disabled (negative CBEnabledTime) or too early. For
        /// example, CBEnabledTime 60 and DurationSec 45 returns at once, and CBEnabledTime 0 allows
        /// it at any time. It also needs a live menu and caller leg, then stops audio and enters
        /// CBReq with the caller's number preloaded.
        /// </summary>
        internal void UserRequestedCallback()
        {
            if (OwnerQueue.CBEnabledTime < 0 || DurationSec < OwnerQueue.CBEnabledTime)
            {
                return;
            }

            if (_dtmf_menu == null || _incall == null)
            {
                return;
            }

            StopPlaying(true, true);
            _cb_num_entered = _callback_number;

            _dtmf_menu.SwitchSubmenu(DTMFMenu.Submenu.CBReq);
        }

        /// <summary>
        /// Commits the entered number and sets the callback flag before the caller leg is dropped,
        /// so the termination keeps the waiting state. It raises event 102 in CCE mode and plays
        /// CB_BYE, after which the caller is rejected with 200 while the poll continues.
        /// </summary>
        internal void UserConfirmedCallbackRequest()
        {
            _callback_number = _cb_num_entered;
            _callback_requested = true;
            ReleaseDTMFMenu();

            if (QCfgMgr.IsCCE())
            {
                PhoneSystem.Root.ReportLogEvent(PhoneSystem.LogEventEntryType.Information, QCfgMgr.SysEvtSource, 102,
                    new string[] {
                        _callback_number,                               //{0}
                        OwnerQueue.Number,                              //{1}
                        this.CallerNum,                                 //{2}
                        OwnerQueue.QCfg.Name                            //{3}
                    }, true);
            }
            _track.CallBackRequested(_callback_number);
            OwnerQueue.Stats.IncCounter(QStatMgr.QCounters.TotalCallbacksRequested);
            if (_pplayer != null)
            {
                _pplayer.PlayPromptAndDo(() =>
                {
                    if (_incall != null)
                    {
                        _incall.Reject(200, "Callback requested");
                    }
                }, new Prompt_Info("CB_BYE"));
            }
        }

        /// <summary>
        /// Plays CANCELLED without a follow-up action, returns to the main menu and restarts music.
        /// </summary>
        internal void UserCancelledCallbackReq()
        {
            if (_pplayer != null)
            {
                _pplayer.PlayPromptAndDo(() => { }, new Prompt_Info("CANCELLED"));
            }
            if (_dtmf_menu != null)
            {
                _dtmf_menu.SwitchSubmenu(DTMFMenu.Submenu.Main);
            }
            PlayMusic();
        }

        /// <summary>
        /// Accepts input only when it ends in '#'; TrimEnd strips every trailing '#', so "5551234#"
        /// gives "5551234" and "12##" gives "12". Input without '#' leaves the stored number
        /// unchanged.
        /// </summary>
        internal void UserEnteredCBNumber(string dtmf_input)
        {
            if (dtmf_input.EndsWith("#"))
            {
                _cb_num_entered = dtmf_input.TrimEnd('#');
            }
        }

        /// <summary>
        /// Works once per call, only in CCE mode and only when the queue allows it. It needs a live
        /// caller leg with a known PBX call id. Rec_OptOut is set before the PBX command, whose
        /// exceptions are discarded, so a repeated request returns early either way. The poll is
        /// also told to prohibit recording.
        /// </summary>
        internal void OptOutCallRecording()
        {
            if (Rec_OptOut || !QCfgMgr.IsCCE())
                return;

            if (!OwnerQueue.IsRecOptOutEnabled)
            {
                QLog.Print(LogEntry.Id.CommonDebug, "Opt-out-of-recording is denied, because it is disabled in the queue config");
                return;
            }

            if (_incall != null && InCallPBXCallId != 0)
            {
                Rec_OptOut = true;
                Dictionary<string, string> args = new Dictionary<string, string>();
                args.Add("cid", this.InCallPBXCallId.ToString());
                try
                {
                    QCfgMgr.InvokePBXCommand("callrec-opt-out", args);
                }
                catch (Exception)
                {
                }

                //STOP recording if it's already started...
                if (_poll != null)
                {
                    _poll.ProhibitCallRecording();
                }

            }

        }

        #region Sub-Menu switching methods

        /// <summary>
        /// Returns the submenu actually entered, which can differ from the one requested. Without
        /// an established leg it returns Main. For CBReq, a number that parses is read back
        /// (CB_REQ, number, CB_CONFIRM). Otherwise the number is cleared and the caller is moved to
        /// CBNumberEnter with its entry prompts.
        /// </summary>
        internal DTMFMenu.Submenu OnMenuChange(DTMFMenu.Submenu submenu)
        {
            if (_conn_state != ConnectionState.Established)
            {
                return DTMFMenu.Submenu.Main;
            }

            if (submenu == DTMFMenu.Submenu.CBReq)
            {
                Number cn;
                if (Number.TryParse(_cb_num_entered, out cn))
                {
                    _pplayer.PlayPromptAndDo(null,
                        (Prompt_Info)"CB_REQ",
                        (Prompt_Info)cn,
                        (Prompt_Info)"CB_CONFIRM");
                    return submenu;
                }

                _cb_num_entered = "";
                submenu = DTMFMenu.Submenu.CBNumberEnter;
            }

            if (submenu == DTMFMenu.Submenu.CBNumberEnter)
            {
                _pplayer.PlayPromptAndDo(() => { }, (Prompt_Info)"PLSENTER",
                                                    (Prompt_Info)"NUMBER_ENT",
                                                    (Prompt_Info)"THENPRESPND");
            }

            return submenu;
        }

        /// <summary>
        /// On menu inactivity with a live leg, it plays NOACTPERF, restarts music and returns the
        /// menu to Main.
        /// </summary>
        internal void OnMenuTimeout(DTMFMenu.Submenu state)
        {
            if (_conn_state != ConnectionState.Established)
            {
                return;
            }

            if (_pplayer != null)
            {
                _pplayer.PlayPrompt(true, (Prompt_Info)"NOACTPERF");
            }
            PlayMusic();//in fact - restart last music/prompt set file, because it might be any
            _dtmf_menu.SwitchSubmenu(DTMFMenu.Submenu.Main);
        }

        #endregion

        /// <summary>
        /// Looks up a live call by the GUID attached to calls as "qcid"; returns null once the call
        /// has been removed from the registry.
        /// </summary>
        internal static QCall FindByQCID(string qcid)
        {
            QCall retval = null;
            lock (_all_qcalls) { _all_qcalls.TryGetValue(qcid, out retval); }
            return retval;
        }

        public override string ToString()
        {
            // For example "QC:<guid>[<caller number>-><queue number>]"; used in poll log entries.
            return string.Format("QC:{0}[{1}->{2}]", InCallGUID, CallerNum, OwnerQueue.Number);
        }

        /// <summary>
        /// Appends one status line per call with the start time in local time. Connected calls show
        /// the agent's number instead of the state name.
        /// </summary>
        internal void PrintReport(System.Text.StringBuilder sb)
        {
            if (_state == QCallState.ConnectedToAgent && _selected_agent != null)
            {
                sb.AppendFormat("  - QC({0}) 'ConnectedToAgent {1}' [{2}] ({3} sec.) from '{4}' ({5})\r\n",
                    InCallGUID, _selected_agent.ANumber, StartedAt.ToLocalTime(), DurationSec, CallerName, CallerNum);
            }
            else
            {
                sb.AppendFormat("  - QC({0}) '{1}' [{2}] ({3} sec.) from '{4}' ({5})\r\n",
                    InCallGUID, _state, StartedAt.ToLocalTime(), DurationSec, CallerName, CallerNum);
            }
        }
    }
}
