using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;

namespace QMgrPlugIn
{
	//
	// CallsQ
	//   Queues all calls and hold them until an agent is not available to 
	//   service the call. It polls other available agents and offers the call 
	//   as per the configured strategy. Poll continues until the call is 
	//   served or if the call is released by the caller. The poll for a call 
	//   has a maximum period (configurable) after which the call is released 
	//   and the CallsQ resources needed for that call is removed. All the 
	//   polls running on this Queue is maintained in a PollingTimer.
	//
	// Periodic polling timer of meta queue calls Poll method
	// Poll calls QCall::Ring() on report period
	// QCall::Ring -> AgentsList::Next() -> fetch the first available
	// agent, starts split-call to 1st agent
	// if no answer, callback QCall::NoAnswer() which releases/unlocks the
	// agent (if no queue has locked him)
	// timer ticks again after specified interval poll waiting calls
	// finished (with success) call must call QCall::Close that
	// removes itself from the CallsList
	// locked calls oon agents are freed by the owner queue (the queue who
	// lock the agent)
	//
	// Warning:
	// when the in-call (from queue) reports (CMPhoneCallbackMsg::PhoneIncomingMessage)
	// we need to reply synchronously -> queue MUST postpone the call by itself
	// (notify of incomming call must not call start split)
	// no split call results in dissapearated call
	//
	// Locks:
	// 1) CallsQ::theCallsQList [global calls queue lock] (MCallsQList member)
	//  EnqueueCall
	//  DequeueCall
	//  FindCall
	//  FindAgent
	//
	// 2) AgentQ's Lock [agent lock]
	// sub-system lock - CallsQ::theCallsQList column (global Queue and Agent lock)
	//
	// QCallsList
	//
	/// <summary>
	/// Manager Queue class that holds all calls serviced by this Queue.
	/// </summary>
	class CallsQ // "ACD Queue"
	{
		private SOLLAVEX.Configuration.Queue _qcfg;
		//--------------- Config
		public int UID { get; private set; } // int - unique queue ID
		public string Number { get; private set; } // = _qcfg.Number
		public SOLLAVEX.Configuration.Queue QCfg { get { return _qcfg; } }
		public int MaxAgentsInPoll { get { return (_poll_strat == null) ? 0 : _poll_strat.GetMaxAgentsInPoll(); } }
		public TimeSpan PollRoundDuration { get { return TimeSpan.FromSeconds(_qcfg.RingTimeout); } }
		public TimeSpan MaxCallDuration { get { return TimeSpan.FromSeconds(_qcfg.MasterTimeout); } }
		public UInt32 MaxCallsIn { get; private set; }
		public UInt32 WrapupTime { get; private set; }
		public UInt32 TooLongWaitTime { get; private set; }
		/// <summary>
		/// Whether this queue is registered with PBX
		/// </summary>
		public bool IsRegistered { get { return _registered; } }
		/// <summary>
		/// Priority property, defines whether the Queue is priority or not.
		/// </summary>
		public bool IsPriorityQueue { get; private set; }
		public bool IsRecOptOutEnabled { get; private set; }
		//
		public string CBDialPrefix { get; private set; }
		public int CBEnabledTime { get; private set; }
		//
		string _reset_stats = "";

		uint _reg_timewait = _initial_req_timewait; // ms
		const uint _initial_req_timewait = 1000; // ms
		uint MaxRegScheduleTime { get { return 60000; } } // ms
		EventWaitHandle _reg_event = new EventWaitHandle(false, EventResetMode.AutoReset); // registraion state notifier

		int MaxAgentsInRingAll { get { return 1000; } }
		IPollStrategy _poll_strat;
		LinkedList<QAgent> _agents = new LinkedList<QAgent>(); // member queues
		LinkedList<QCall> _calls = new LinkedList<QCall>(); // incoming calls, locally cached, 1 CallsQ per many incoming calls
		// a call can be: incall, polling, or incall-service
		ScheduledTask _unattended; // task scheduled when the queue has no agents logged in, null -> no prog

		/// <summary>
		/// Snapshot (short Timespan [s..h]) of Queue statistics
		/// </summary>
		public QStatMgr.Snapshot Stats { get; private set; }

		public bool IsUnattended {
			// A queue with no members also counts as unattended, because All is true on an empty
			// list.
			get { lock (_agents) return _agents.All(ag => ag.AvailState==Agent.Availability.LoggedOut||ag.AvailState==Agent.Availability.Unregistered||ag.AvailState==Agent.Availability.NotMember); }
		}

		public bool PlayFullIntroPrompt { get; set; }

		public string PromptSetID { get; private set; }

		public void SetPollingStrategy(IPollStrategy strat)
		{
			_poll_strat = strat;
		}

		public event Func<QCall,bool> NotifyIncomingCall;

		/// <summary>
		/// The add-on modules' wrapper of this queue (QMExtendAPI.GetQueue), made on first request.
		/// </summary>
		internal QMgrExtendAPI.CallQueue ExtendAPIQueue;

		internal IEnumerable<QAgent> AgentsList { get { return _agents; } }

		internal IEnumerable<QCall> CallsQueue { get { return _calls; } }

		// ctor
		// .. sub-system lock call outside

		public CallsQ(SOLLAVEX.Configuration.Queue qcfg)
		{
			_qcfg = qcfg;
			// UID comes from the config object's hash code. It is compared with agent login state
			// through IsLoggedInForQ, so it must stay the same while the queue lives.
			UID = _qcfg.GetHashCode();
			Number = _qcfg.Number;
			_dbg_in_service = new List<string>();
			_dbg_in_poll = new List<string>();

			UpdateParams(_qcfg);
			_reset_stats = QCfgMgr.GetQCfgParam(_qcfg, "RESET_STATS", "");

			Stats = new QStatMgr.Snapshot(Number);
			Stats["StartTime"] = DateTime.Now.ToString();
			Stats.Update();
		}

		uint MaxUnattendedTime { get { return _initial_req_timewait; } }

		// Additional Queue initialization procedures
		// Stop polling and remove the queue on error
		internal void Initialize()
		{
			Logging.QLog.Print(Logging.LogEntry.Id.CreatingQueue, IsPriorityQueue ? "Priority" : "Normal", Number, QCfg.PollingStrategy.ToString());
			InitPollingStrategy();

			_phone = VCEHostPlugIn.CreatePhone(_qcfg); // this also registers the queue phone with the PBX
			_phone.OnRegistered += new VceNC.APNotifyEvent(_phone_OnRegistered);
			_phone.OnNewCall += new VceNC.APNotifyEvent(_phone_OnNewCall);

			// --- Create music box
			var playfiles = new List<string>();
			if (!String.IsNullOrEmpty(QCfg.OnHoldFile))
				playfiles.Add(QCfg.OnHoldFile);
			_mbname = String.Format("q{0}mb0:", Number); // Queue's Music Box
			// The music box is created and replaced under lock on _mbname, so Stop and
			// UpdateConfig never delete and recreate it at the same time.
			lock (_mbname)
				_mb_is_valid = _phone.CreateMusicBox(_mbname, playfiles);

			// --- Add agents, no sub-system lock required, qgroup is being constructed, no races
			foreach (var it in _qcfg.QueueAgents)
			{
				var ag = Globals.CreateAgent(it.DN);
				lock (_agents)
					_AddNewAgent(ag);
			}
			// The phone handlers are attached before registering, so the OnRegistered callback is
			// not missed.
			RegisterPhone(); // register queue OnPhoneRegistered
			StartVadApps();
		}

		private void _AddNewAgent(Agent agent)
		{
			var qAg = new QAgent(agent, this);
			lock (_agents)
				_agents.AddLast(qAg);
			qAg.Stats.SetCounter(QStatMgr.ACounters.LastLogInUtc, DateTime.UtcNow.Ticks);
			qAg.Stats.SetCounter(QStatMgr.ACounters.LastLogOutUtc, DateTime.UtcNow.Ticks);
			qAg.Stats.Update();
			qAg.OnQueueMembershipChanged(this, true);
		}

		private VceNC.AutoPhone _phone;
		bool _stopped;
		bool _dn_changed;
		string _mbname;
		bool _mb_is_valid;
		bool _registered;

		private void InitPollingStrategy()
		{
			switch (_qcfg.PollingStrategy)
			{
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.RingAll:
					{
						_poll_strat = new PS_RingAll(MaxAgentsInRingAll);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.Hunt:
					{
						_poll_strat = new PS_HuntOrdered(1);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.HuntBy3s:
					{
						_poll_strat = new PS_HuntOrdered(3);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.HuntRandomStart:
					{
						_poll_strat = new PS_HuntRandom(1);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.First3Available:
					{
						_poll_strat = new PS_HuntRandom(3);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.NextAgent:
					{
						_poll_strat = new PS_RoundRobin(1);
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.LongestWaiting:
					{
						_poll_strat = new PS_LongestWaiting();
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.LeastTalkTime:
					{
						_poll_strat = new PS_LeastTalk();
						break;
					}
				case SOLLAVEX.Configuration.Queue.PollingStrategyType.FewestAnswered:
					{
						_poll_strat = new PS_FewestAnswered();
						break;
					}
				default:
					{
						Logging.QLog.Print(Logging.LogEntry.Id.UnknownPollingStrategy, _qcfg.PollingStrategy);
						_poll_strat = new PS_RoundRobin(1);
						break;
					}
			}
		}

		internal void RegisterPhone()
		{
			// If the phone is already registered there is nothing to do, and waiters are released
			// at once. Otherwise the event is reset before Register, so
			// WaitRegistrationStateChange waits for _phone_OnRegistered.
			if (_registered)
			{
				_reg_event.Set();
				Logging.QLog.Print(Logging.LogEntry.Id.QPhoneRegInfo, Number, "is ");
			}
			else
			{
				_reg_event.Reset();
				_phone.Register();
				Logging.QLog.Print(Logging.LogEntry.Id.QPhoneRegInfo, Number, "is being ");
			}
		}

		internal void UnregisterPhone()
		{
			if (!_registered)
			{
				Logging.QLog.Print(Logging.LogEntry.Id.QPhoneRegInfo, Number, "is un");
				_reg_event.Set();
			}
			else
			{
				_reg_event.Reset();
				_phone.Unregister();
				Logging.QLog.Print(Logging.LogEntry.Id.QPhoneRegInfo, Number, "is being un");
			}
		}
		internal bool WaitRegistrationStateChange(int timeout) { return _reg_event.WaitOne(timeout); }

		internal int GetAgentsPosition(QAgent qAgent)
		{
			// WARNING: This can cause a delay in the poll as the number of agents grow in the que!!
			return _agents.ToList().IndexOf(qAgent);
		}

		internal List<QAgent> SelectAgentsForPoll(QCall qc)
		{
			if (_poll_strat != null)
				return _poll_strat.Select(_agents, ref qc.PollIndex);
			else
				return new List<QAgent>();
		}

		internal void ReleaseAgents(List<QAgent> avail_agents)
		{
			foreach (var ag in avail_agents)
				ag.Unreserve();
		}

		internal PollingCall MakePollingCall(QCall qc, QAgent qa)
		{
			var call_out = _phone.MakeCall();
			return new PollingCall(qc, qa, call_out);
		}

		internal QAgent FindAgent(string agdn)
		{
			foreach (var qa in _agents)
				if (qa.ANumber == agdn)
					return qa;
			return null;
		}

		// WARNING! Called with a subsystem lock
		/// <summary>
		/// Core part of Queue configuration, initialization and re-initialization
		/// </summary>
		private void UpdateParams(SOLLAVEX.Configuration.Queue qcfg)
		{
			uint tu32 = 0;
			int ti32 = 0;

			IsPriorityQueue = QCfgMgr.GetQCfgParam(qcfg, "PRIORITY", "0") != "0";
			// A value that cannot be parsed falls back to the same number as the config default,
			// for example a wrap-up time of 2.
			WrapupTime = uint.TryParse(QCfgMgr.GetQCfgParam(qcfg, "WRAPUP_TIME", "2"), out tu32) ? tu32 : 2;
			TooLongWaitTime = uint.TryParse(QCfgMgr.GetQCfgParam(qcfg, "TOO_LONG_WAIT_NOTIFY_TIME", "0"), out tu32) ? tu32 : 0;
			CBDialPrefix = QCfgMgr.GetQCfgParam(qcfg, "CB_DIAL_PREFIX", "");
			// A CALLBACK_ENABLE_TIME of -1 (the default) means the value is not set.
			CBEnabledTime = int.TryParse(QCfgMgr.GetQCfgParam(qcfg, "CALLBACK_ENABLE_TIME", "-1"), out ti32) ? ti32 : -1;
			MaxCallsIn = uint.TryParse(QCfgMgr.GetQCfgParam(qcfg, "MAXCALLERSINQUEUE", "0"), out tu32) ? tu32 : 0;
			IsRecOptOutEnabled = uint.TryParse(QCfgMgr.GetQCfgParam(qcfg, "OPTOUTREC", "0"), out tu32) ? tu32!=0 : false;
			// A full intro is played only when intros are enabled and PLAY_FULL_INTRO_PROMPT is
			// not "0".
			PlayFullIntroPrompt = qcfg.EnableIntro ? QCfgMgr.GetQCfgParam(qcfg, "PLAY_FULL_INTRO_PROMPT", "0") != "0" : false; // "intros enabled" and "full intro off"  -> "play only the beginning part"
			PromptSetID = QCfgMgr.GetQCfgParam(qcfg, "PROMPTSETID", null); // null is OK, Prompt Set machinery expects it

			Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, String.Format("{0} properties:\n{1}", ToString(),
				Helpers.Print(qcfg.GetProperties().Select(prop => prop.Name + " = " + ((prop.Name == "Password") ? "***" : prop.Value)))));
		}

		// WARNING IMPORTANT all calls to this method must be enclosed in the subsystem lock
		// since we modify everything in the queue
		internal void UpdateConfig(SOLLAVEX.Configuration.Queue qcfg) // new config
		{
			bool dn_changed = Number != qcfg.Number;
			bool strat_changed = _qcfg.PollingStrategy != qcfg.PollingStrategy;
			Logging.QLog.Print(Logging.LogEntry.Id.QCfgChanged, ToString(), dn_changed, strat_changed);
			{
				if (dn_changed) // DN is changed in the PBX - need to create new queue phone, some AutoPhone might be in the process of creation
				{
					_dn_changed = true;
					UnregisterPhone(); // OnRegistered event will perform all necessary initializations
					Number = qcfg.Number;
				}

				// The music box is rebuilt only when the hold file changes. An empty file creates
				// a box with no play files.
				if (_qcfg.OnHoldFile != qcfg.OnHoldFile) // on-hold MOH has been changed
				{
					var playfiles = new List<string>();
					if (!String.IsNullOrEmpty(qcfg.OnHoldFile))
						playfiles.Add(qcfg.OnHoldFile);
					lock (_mbname)
					{
						if (_mb_is_valid)
							_phone.DeleteMusicBox(_mbname);
						_mb_is_valid = _phone.CreateMusicBox(_mbname, playfiles);
					}
					Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, String.Format("Replace '{0}' with '{1}'; {2}", 
						_qcfg.OnHoldFile, qcfg.OnHoldFile, _mb_is_valid ? "Ok" : "N/A"));
				}

				UpdateParams(qcfg); // some base parameters
				// reset statistics -->
				bool reset = false;
				var reset_stats = QCfgMgr.GetQCfgParam(qcfg, "RESET_STATS", ""); // reset stats (one shot)
				// RESET_STATS works as a one-shot token. Any change in its value resets the
				// statistics once, and the same value again does nothing. The live counters (in,
				// polling, servicing, waiting) are carried over so current-state figures stay
				// correct.
				if (reset_stats != _reset_stats)
				{
					_reset_stats = reset_stats;
					reset = true;
					if (_poll_strat != null)
						_poll_strat.Initialize(_agents);
					var cicur = Stats.GetCounter(QStatMgr.QCounters.CurCallsIn);
					var cpcur = Stats.GetCounter(QStatMgr.QCounters.CurCallsPolling);
					var cscur = Stats.GetCounter(QStatMgr.QCounters.CurCallsServicing);
					var wcur = Stats.GetCounter(QStatMgr.QCounters.CurCallsWaiting);
					Stats = new QStatMgr.Snapshot(Number);
					Stats.AddCounter(QStatMgr.QCounters.CurCallsIn, cicur);
					Stats.AddCounter(QStatMgr.QCounters.CurCallsPolling, cpcur);
					Stats.AddCounter(QStatMgr.QCounters.CurCallsServicing, cscur);
					Stats.AddCounter(QStatMgr.QCounters.CurCallsWaiting, wcur);
					Stats["ResetTime"] = DateTime.Now.ToString();
					Stats.Update();
					var sb = new StringBuilder(2048);
					PrintReport(sb);
					Logging.QLog.Print(Logging.LogEntry.Id.Statistics, sb.ToString());
				}

				// This must come after the comparisons above, which read the old _qcfg, such as
				// OnHoldFile and the strategy change test.
				_qcfg = qcfg; // new config replaces the active one

				var new_agents = qcfg.QueueAgents.Select(x => x.DN);
				List<QAgent> deleted_agents;
				lock (_agents)
					deleted_agents = _agents.Where(qa => !new_agents.Contains(qa.DNCfg)).ToList();
				foreach (var qa in deleted_agents)
				{
					lock (_agents)
						_agents.Remove(qa);
					qa.OnQueueMembershipChanged(this, false);
				}

				var old_qa = new Dictionary<SOLLAVEX.Configuration.DN, QAgent>();
				lock (_agents)
				{
					foreach (var qa in _agents)
					{
						// If the DN is unchanged, existing QAgent objects keep their state and
						// statistics. If the DN changed, every member gets a fresh QAgent bound to
						// the re-created queue, with a login or logout timestamp set from its
						// current login for UID.
						if (!dn_changed)
							old_qa.Add(qa.DNCfg, qa);
						else
						{
							var n_ag = Globals.Agent(qa.AgentId);
							// When the DN changed, a member whose agent Globals.Agent cannot
							// resolve is left out of old_qa. It is then re-created by _AddNewAgent
							// below.
							if (n_ag != null)
							{
								var n_qa = new QAgent(n_ag, this);
								old_qa.Add(qa.DNCfg, n_qa);
								if (n_ag.IsLoggedInForQ(UID))
									n_qa.Stats.SetCounter(QStatMgr.ACounters.LastLogInUtc, DateTime.UtcNow.Ticks);
								else
									n_qa.Stats.SetCounter(QStatMgr.ACounters.LastLogOutUtc, DateTime.UtcNow.Ticks);
							}
						}
					}
					// The list is rebuilt in the order of the new config. Hunt-ordered strategies
					// and GetAgentsPosition depend on this order.
					_agents.Clear();
				}
				foreach (var aa in new_agents)
				{
					if (old_qa.ContainsKey(aa))
					{
						lock (_agents)
							_agents.AddLast(old_qa[aa]);
						if (reset)
							old_qa[aa].ResetStats();
						continue;
					}
					_AddNewAgent(Globals.CreateAgent(aa));
				}

				if (strat_changed)
					InitPollingStrategy();
				if (dn_changed)
					RegisterPhone();
			}
			PrintQueueConfig();
			UpdateVad();// not subordinated to any subsystem lock, can wait freely
		}

		private void PrintQueueConfig()
		{
			string resdescr = String.Format("Queue {0} (uid={1}) {2} - {3}\n", Number, UID, IsPriorityQueue ? "Priority" : "Normal", _registered ? "is registered" : "is NOT registered");
			resdescr += String.Format(" Polling: strategy - {0}, max. round time = {1}, max. poll time = {2}\n", _poll_strat.Name(), PollRoundDuration, MaxCallDuration);
			resdescr += " Music on hold: " + _qcfg.OnHoldFile + "\n";
			if (_qcfg.EnableIntro)
				resdescr += " Intro prompt: " + _qcfg.IntroFile + "\n";
			else
				resdescr += " Intro prompt: disabled\n";
			if (_qcfg.AnnounceQueuePosition)
				resdescr += " Position announcement interval: " + _qcfg.AnnouncementInterval.ToString() + "\n";
			else
				resdescr += " Position announcement interval: disabled\n";

			resdescr += String.Format(" Callback: dial prefix = '{0}', enabled time = {1}\n Wrap-up time: {2}, SLA time: {3}\n", CBDialPrefix, CBEnabledTime, WrapupTime, TooLongWaitTime);
			resdescr += " - Agents -\n";
			foreach (var qa in _agents)
			{
				var agst = qa.AvailState;
				resdescr += String.Format("  * {0}: {1}", qa.ToString(), agst);
				if (agst == Agent.Availability.OnCall)
					resdescr += " - in calls: " + Helpers.Print( qa.DNCfg.GetActiveConnections().Select(ac => ac.CallID) ) + "\n";
				else if (agst == Agent.Availability.ReservedForPoll)
					resdescr += " - reserved for Queue UID " + qa.ReservedFor_dbg.ToString() + "\n";
				else
					resdescr += "\n";
			}
			Logging.QLog.Print(Logging.LogEntry.Id.QCfgPrint, resdescr);
		}

		internal NoAnswerBehaviour GetNoAnswerDestination(out string dial, out SOLLAVEX.Configuration.DestinationType dest_type)
		{
			try
			{
				// Any forward type that is not handled, or an internal target that is null, falls
				// through to EndCall. An exception does the same.
				if (QCfg != null && QCfg.ForwardNoAnswer != null) // the null destination is ignored by the PBX
				{
					dest_type = QCfg.ForwardNoAnswer.To;
					switch (QCfg.ForwardNoAnswer.To)
					{
						case SOLLAVEX.Configuration.DestinationType.Extension:
						case SOLLAVEX.Configuration.DestinationType.RingGroup:
						case SOLLAVEX.Configuration.DestinationType.IVR:
						case SOLLAVEX.Configuration.DestinationType.Queue:
							{
								if (QCfg.ForwardNoAnswer.Internal != null)
								{
									dial = Helpers.MakeSipUri(QCfg.ForwardNoAnswer.Internal.Number);
									return NoAnswerBehaviour.PlayPromptAndTransfer;
								}
								break;
							}
						case SOLLAVEX.Configuration.DestinationType.External:
							{
								dial = Helpers.MakeSipUri(QCfg.ForwardNoAnswer.External);
								return NoAnswerBehaviour.PlayPromptAndTransfer;
							}
						case SOLLAVEX.Configuration.DestinationType.VoiceMail: // silent transfer: no additional prompts
							{
								if (QCfg.ForwardNoAnswer.Internal != null)
								{
									dial = Helpers.MakeSipUri(QCfg.ForwardNoAnswer.Internal.Number, "user=vmail");
									return NoAnswerBehaviour.SilentTransfer;
								}
								break;
							}
						// A callback destination carries no dial string. The callback number is
						// taken from the caller.
						case SOLLAVEX.Configuration.DestinationType.Callback: // silent transfer to callback (external number)
							{
								dial = "";
								return NoAnswerBehaviour.Callback;
							}
					}
				}
			}
			catch (Exception e)
			{
				Logging.QLog.Print(Logging.LogEntry.Id.Exception, "GetNoAnswerDestination", e.ToString());
			}
			dial = "";
			dest_type = SOLLAVEX.Configuration.DestinationType.None;
			return NoAnswerBehaviour.EndCall;
		}

		internal void Stop() // get time out
		{
			StopVadApps();
			_stopped = true;
			VceNC.AutoPhone ph = _phone; // make a local copy under syb-system lock
			UnregisterPhone(); // _phone: new-> null
			if (ph != null)
			{
				if (_mb_is_valid)
					lock (_mbname)
					{
						ph.DeleteMusicBox(_mbname);
						_mb_is_valid = false;
					}

				LinkedList<QCall> calls = null;
				lock (_calls)
				{
					// The list is swapped for a new empty one under the lock. NoAnswer then closes
					// the old calls outside the lock, and OnQCallFinished removes them from the
					// new list, where they are not found.
					calls = _calls;
					_calls = new LinkedList<QCall>();
				}
				foreach (var c in calls)
					try
					{
						c.NoAnswer(QCall.NoAnswerCause.QueueUnattended); // Close
					}
					catch (Exception) { }

				// Calls in the list are dropped after all of them were sent NoAnswer, whether or
				// not it threw.
				calls.Clear(); // !!!WARNING
				// The old phone is disposed only if the unregister completes within 10 s.
				// Otherwise it is left as it is.
				if (WaitRegistrationStateChange(10000))
					ph.Dispose(); // wait till completion, and finish
			}
		}

		/* A call cannot be in two queues simultaneousely
		 * There is no queues merging layer
		 * Distinct agents (the identify each other) forbids to merge queues
		 */

		public override string ToString()
		{
			return string.Format("Q:{0}", Number);
		}

		void OnQueuePhoneRegistered()
		{
			PrintQueueConfig();
		}

		// thread safety UNKNOWN
		void OnNewIncomingCall(VceNC.Call incall)
		{
			var in_q = new QCall(this, incall);
			long c = 0;
			lock (_calls)
				c = _calls.Count + 1;

			var notify_in_call = NotifyIncomingCall;
			// The subscriber may claim the call by returning false. The call is then initialized
			// with true and is never added to _calls or answered here.
			if (notify_in_call != null && !notify_in_call(in_q))
			{
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Call(" + in_q.InCallGUID + ") has been taken out of the queue " + ToString());
				in_q.Initialize(true);
				GC.KeepAlive(in_q); // I'm not sure yet I aggre to register it into its Queue
				return;
			}

			// Capacity is checked only when the CCE mode is on and MaxCallsIn is above zero. c
			// already counts the new call, so with MaxCallsIn = 5 the sixth waiting caller (c = 6)
			// gets QueueIsFull and is never added to _calls.
			if (QCfgMgr.IsCCE() && MaxCallsIn > 0 && c > MaxCallsIn)
				in_q.NoAnswer(QCall.NoAnswerCause.QueueIsFull);
			else
			{
				lock (_calls)
					_calls.AddLast(in_q);
				in_q.Initialize(false);
				in_q.Answer(); // !!WARN
				Stats.SetCounter(QStatMgr.QCounters.CurCallsIn, c);
				Stats.Update();
			}
			GC.KeepAlive(in_q); // WARNING: this line and the site where the call can be unattended must be synchronized, coz this call can occurr while the call timers in_q is in execution
			// this synchronization is managed by QCall's deffered destructor
		}

		/// <summary>
		/// Called by the Extension in its data related to this Queue is changed, to adjust Queue' state 
		/// to Agent's login status change. Also called by the Agent.IntOnNotifyQueueMembershipChanged method.
		/// </summary>
		/// <param name="agent_uid">UID of an Agent who's login status is being changed</param>
		/// <param name="logged">The Agent is logging in (true) or out (false) to this Queue</param>
		/// <remarks>Acquire the Queue's lock before calling this method.</remarks>
		internal void OnAgentLoginStatusChanged(int agent_uid, bool logged)
		{
			QAgent found = null;
			try
			{
				lock (_agents)
					found = _agents.Single(ag => ag.AgentId == agent_uid);
				found.OnLoginStatusChanged(UID, logged);
			}
			catch (InvalidOperationException) // For debugging only - QAgent not found in members' list of Queue
			{
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, String.Format("Log-{2} error: Agent {0} is not on members' list of Queue {1}", agent_uid, Number, logged ? "In" : "Out"));
			}
			// This is a double-checked cancel. The first test is done without the lock to skip
			// locking in the common case, and it is repeated under lock(this) because
			// UnattendedAction can clear _unattended at the same time.
			if (_unattended != null && !IsUnattended) // unplanned login detected
			{
				lock (this)
				{
					if (_unattended != null)
					{
						Scheduler.CancelScheduledTask(_unattended);
						_unattended = null;
					}
				}
			}
		}

		internal void OnQCallStarted(QCall qCall)
		{
			Stats.IncCounter(QStatMgr.QCounters.TotalCallsIn);
			Stats.IncCounter(QStatMgr.QCounters.CurCallsWaiting);
			Stats.Update();
		}

		internal void ReinitStatistics()
		{
			var st = new QStatMgr.Snapshot(Number);
			if (Stats != null)
			{
				// This keeps the counters from CurCallsWaiting up to MaxQCounters, the
				// current-state ones. The others restart from zero.
				for (var cnt = QStatMgr.QCounters.CurCallsWaiting; cnt < QStatMgr.QCounters.MaxQCounters; cnt++)
					st.SetCounter(cnt, Stats.GetCounter(cnt));
			}
			Stats = st;
			Stats.Update();

			foreach (var qa in _agents)
			{
				var cur_ast = qa.Stats;
				qa.ResetStats();
				// This keeps the agent counters from TotalTimesDialed up to MaxACounters after
				// ResetStats.
				for (var cnt = QStatMgr.ACounters.TotalTimesDialed; cnt < QStatMgr.ACounters.MaxACounters; cnt++)
					qa.Stats.SetCounter(cnt, cur_ast.GetCounter(cnt));
				qa.Stats.Update();
			}
		}
#region sub-system methods (same column)

		internal void OnQCallFinished(QCall qc)
		{
			long c = 0;
			lock (_calls)
			{
				_calls.Remove(qc);
				c = _calls.Count;
			}
			Stats.SetCounter(QStatMgr.QCounters.CurCallsIn, c);
		}
#endregion

#region CMPhoneCallback interface
		void _phone_OnRegistered(VceNC.AutoPhone ph, object arg) // thread pool thread
		{
			bool qreg = (bool)arg; // expecting bool qreg as 2d param to CMPhoneCallback ctor
			if (qreg != _registered)
			{
				Logging.QLog.Print(Logging.LogEntry.Id.QPhoneRegInfo, Number, qreg ? "is " : "is un");
				_registered = qreg;
				_reg_event.Set();
			}
			if (!_registered)
			{
				// After a DN change the old phone has just unregistered. A new phone is built from
				// _qcfg, which by now holds the new config, and the handlers move to it. The
				// RegisterPhone scheduled below then registers the new phone.
				if (_dn_changed)
				{
					_dn_changed = false;
					_phone.OnRegistered -= new VceNC.APNotifyEvent(_phone_OnRegistered);
					_phone.OnNewCall -= new VceNC.APNotifyEvent(_phone_OnNewCall);
					_phone = VCEHostPlugIn.CreatePhone(_qcfg);
					_phone.OnRegistered += new VceNC.APNotifyEvent(_phone_OnRegistered);
					_phone.OnNewCall += new VceNC.APNotifyEvent(_phone_OnNewCall);
				}
				if (!_stopped) // do not schedule in case of queue stop-novad during registration
				{
					// Re-registration backs off by doubling: 1000, 2000, 4000 ... ms. Doubling
					// stops once the wait reaches MaxRegScheduleTime (60000), so the largest wait
					// scheduled is 65536 ms. A successful registration resets it to
					// _initial_req_timewait.
					Scheduler.ScheduleTaskIn(new ScheduledFunc(this.RegisterPhone), _reg_timewait);
					if (_reg_timewait < MaxRegScheduleTime)
						_reg_timewait *= 2;
				}
				else
				{
					_phone.OnRegistered -= new VceNC.APNotifyEvent(_phone_OnRegistered);
					_phone.OnNewCall -= new VceNC.APNotifyEvent(_phone_OnNewCall);
					// Stop() checks registration through _reg_event, which was already set above.
					// Clearing _phone here stops further RegisterPhone calls from reaching the old
					// phone once the queue is stopped.
					_phone = null; // main thread waiting for this
				}
			}
			else
			{
				_reg_timewait = _initial_req_timewait;
				Scheduler.AddImmediateTask(new ScheduledFunc(OnQueuePhoneRegistered));
			}
		}

		// This method called with a random thread without a LIB HOST level protection
		void _phone_OnNewCall(VceNC.AutoPhone ph, object arg)
		{
			var incall = arg as VceNC.Call; // a neutral way of accessing the incoming call in-or-hair-call(self-answer)

			if (incall != null)
				Logging.QLog.Print(Logging.LogEntry.Id.CallStarted, incall.CallGUID);
			else
				return;
			// The call is handed to the scheduler, so this phone callback returns at once.
			// Answering and queueing run later on a scheduler thread.
			Scheduler.ScheduleTaskIn(new ScheduledFunc(() => { OnNewIncomingCall(incall); }), UInt32.MinValue+10);
		}

		internal int GetCallPosition(QCall qc)
		{
			int pos = 0;
			lock (_calls)
			{
				for (var cll = _calls.First; cll != null; cll = cll.Next)
				{
					if (cll.Value == qc)
						return pos + (qc.IsWaiting ? 1 : 0); // waiting calls start with 1 (exept the failed ones that do not wait)
					if (cll.Value.IsWaiting) // never count failed calls
						pos++;
				}
			}
			// Returned when qc is not in the list.
			return -1; // call not in the list ?
		}
		
		internal string[] NextMusic()
		{
			return new string[] { _mbname };
		}

		internal void OnUnattended()
		{
			lock (this)
				if (_unattended == null)
				{
					// The unattended action is scheduled only once, and later calls are ignored
					// while it is pending. It fires after MaxUnattendedTime (1000 ms) unless a
					// login cancels it first.
					_unattended = Scheduler.ScheduleTaskIn(new ScheduledFunc(UnattendedAction), MaxUnattendedTime);
					Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Scheduled 'Unattended' action for Queue " + ToString());
				}
		}

		internal void UnattendedAction()
		{
			lock (this)
				_unattended = null;
			// An agent may have logged in during the delay. In that case the waiting calls are
			// kept.
			if (!IsUnattended)
				return;
			Logging.QLog.Print(Logging.LogEntry.Id.NoAgentsLoggedIn, ToString());
			List<QCall> calls = null;
			// The calls are copied first because NoAnswer removes them from _calls through
			// OnQCallFinished.
			lock (_calls)
				calls = _calls.ToList();

			foreach (var c in calls)
				c.NoAnswer(QCall.NoAnswerCause.QueueUnattended);
		}
#endregion

#region statistic report
		// IMPORTANT: no subsystem locks allowed (queue accessor with sub-system lock)
		internal void PrintReport(StringBuilder sb)
		{
			long ccur = 0;
			
			List<QCall> calls = null;
			lock (_calls)
			{
				calls = _calls.ToList();
				ccur = Stats.GetCounter(QStatMgr.QCounters.CurCallsIn);
			}
			sb.AppendFormat("  * Queue {0} cin: act={1}/stat={2} poll={3} serv={4}\r\n", Number, calls.Count, ccur,
				Stats.GetCounter(QStatMgr.QCounters.CurCallsPolling), Stats.GetCounter(QStatMgr.QCounters.CurCallsServicing));
			foreach (var c in calls)
				c.PrintReport(sb);
			
			if (_dbg_in_poll != null)
			{
				sb.AppendLine("    # Calls in polling pool:");
				lock (_dbg_in_poll)
					foreach (var c in _dbg_in_poll)
						sb.AppendLine("      P> " + c);
			}
			if (_dbg_in_service != null)
			{
				sb.AppendLine("    # Calls in servicing pool:");
				lock (_dbg_in_service)
					foreach (var c in _dbg_in_service)
						sb.AppendLine("      S> " + c);
			}
		}
		List<string> _dbg_in_service;
		List<string> _dbg_in_poll;
		internal void ServiceStarted(QCall qCall)
		{
			Stats.IncCounter(QStatMgr.QCounters.CurCallsServicing);
			if (_dbg_in_service != null)
				lock (_dbg_in_service)
					_dbg_in_service.Add(qCall.InCallGUID);
		}

		internal void ServiceFinished(QCall qCall)
		{
			Stats.DecCounter(QStatMgr.QCounters.CurCallsServicing);
			if (_dbg_in_service != null)
				lock (_dbg_in_service)
					_dbg_in_service.Remove(qCall.InCallGUID);
		}

		internal void PollStarted(QCall qCall)
		{
			Stats.IncCounter(QStatMgr.QCounters.CurCallsPolling);
			if (_dbg_in_poll != null)
				lock (_dbg_in_poll)
					_dbg_in_poll.Add(qCall.InCallGUID);
		}

		internal void PollFinshed(QCall qCall)
		{
			Stats.DecCounter(QStatMgr.QCounters.CurCallsPolling);
			if (_dbg_in_poll != null)
				lock (_dbg_in_poll)
					_dbg_in_poll.Remove(qCall.InCallGUID);
		}

#endregion

#region vAd
		internal string VadFile
		{
			get
			{
				var app_name = _qcfg.GetPropertyValue("VAD_APP_NAME");
				if (String.IsNullOrEmpty(app_name))
					return null;
				var vad_path = QCfgMgr.GetGlobalParam("LEGACY_APPDATA_PATH", ""); // all queue VADs are stored at the config's centre
				vad_path = Path.Combine(vad_path, "Data", "Voiceapps", app_name);
				// This returns the first *.qmext.dll file in the app folder, or null if there is
				// none. Directory.GetFiles throws if the folder does not exist.
				return Directory.GetFiles(vad_path, "*.qmext.dll").FirstOrDefault();
			}
		}
		string _vadName; // null -> not started // no need for locks, access from subsystems (two routes)

		internal void StartVadApps()
		{
			_vadName = VadFile;
			if (String.IsNullOrEmpty(_vadName))
				return;
			VadLoader.StartVadApp(_vadName);
		}

		internal void StopVadApps()
		{
			if (_vadName != null)
			{
				VadLoader.StopVadApp(_vadName);
				_vadName = null;
			}
		}

		internal void UpdateVad()
		{
			var cvad = VadFile;
			// The VAD is restarted only when the resolved file changes. It is stopped when the app
			// name or file disappears.
			if (cvad != _vadName)
				if (String.IsNullOrEmpty(cvad))
					StopVadApps();
				else
				{
					StopVadApps();
					StartVadApps();
				}
		}

#endregion
		internal enum NoAnswerBehaviour
		{
			EndCall,
			PlayPromptAndTransfer,
			SilentTransfer,
			Callback
		}
	}

}
