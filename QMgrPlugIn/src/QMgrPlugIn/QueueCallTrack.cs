/*
 * Records the life of one queued call as log lines and timestamped step events, then turns those
 * events into a summary when the call ends. Each reporting method writes to the shared track log,
 * and most of them also append a QTrackEvent to queue_ under a lock on that queue. Caller details,
 * the PBX history link and the no-answer destination are kept in plain fields instead, and are
 * read when the summary is built. Finished runs once per tracker: it appends a Terminated event
 * and calls ProcessStats. ProcessStats replays the events in order into a Record, adds wait and
 * service seconds to the owning queue's counters, logs the record and passes it to
 * Utilities.QueueCallInfo.
 */
using Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;

using SOLLAVEX;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
	#region Track
	public class QCallTrack 
	{
		/// <summary>
		/// Builds the one logger that every tracker shares. Each line gets a timestamp prefix, and
		/// the file channel under the app-data Logs folder is given a 10 * 1024 * 1024 byte limit
		/// and a Backup folder. The channel is wrapped in a LogQueue registered at SvrLevel.Lowest.
		/// </summary>
		static QCallTrack()
		{
			log = new Logging.Logger();
			log.format_ = "{0:yy/MM/dd HH:mm:ss.fff},";
			string qlogdir = System.IO.Path.Combine(QCfgMgr.AppDataPath, "Data", "Logs");
			log.AddChannel(new LogQueue(new FileChannel(System.IO.Path.Combine(qlogdir, "3CXQueueManager.track.log"), 10 * 1024 * 1024,
				System.IO.Path.Combine(qlogdir, "Backup")), SvrLevel.Lowest));
		}

		/// <summary>
		/// Set by Created and written first in every log line, so lines logged before Created carry
		/// null here.
		/// </summary>
		string QCID;

		/// <summary>
		/// Holds the step events in the order they were reported. The same object is also the lock
		/// for the finished flag.
		/// </summary>
		private Queue<QTrackEvent> queue_ = new Queue<QTrackEvent>();

		string caller_num;
		string caller_name;
		uint pbx_call_id;
		string pbx_history_id;

		/// <summary>
		/// Set only by TransferToNoAnswerDestination, and copied into the record's to and to_dial
		/// when a NoAnswer event is replayed.
		/// </summary>
		string na_dest;
		/// <summary>
		/// Stops a second Finished call from appending another Terminated event and counting the
		/// call's statistics twice.
		/// </summary>
		bool finished = false;
		DestinationType na_dest_type;

		static Logging.Logger log;

		/// <summary>
		/// ProcessStats takes the time of the first queued event as the call start and does not
		/// replay that event, so the Created event enqueued here serves only as the time anchor.
		/// </summary>
		public void Created(string qcid, string number, string disp_name)
		{
			QCID = qcid;
			caller_num = number;
			caller_name = disp_name;

			log.Print(LogEntry.Id.QTrackMsg2, new object[] { QCID, "Created", caller_num, caller_name});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.Created));
			}
		}
		/// <summary>
		/// Replaces the caller details without enqueuing an event; ProcessStats uses whatever
		/// values are current when it runs.
		/// </summary>
		public void CallerInfo(string number, string disp_name)
		{
			log.Print(LogEntry.Id.QTrackMsg2, new object[] { QCID, "CallerInfo", number, disp_name });
			caller_num = number;
			caller_name = disp_name;
		}
		/// <summary>
		/// The history id becomes the record's call_history_id.
		/// </summary>
		public void AssocPbxCallId(uint cid, string history_id)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "PBXCallId", cid});
			pbx_call_id = cid;
			pbx_history_id = history_id;
		}
		public void InCallDropped(int code, string reason)
		{
			log.Print(LogEntry.Id.QTrackMsg2, new object[] { QCID, "InCallEnd", code, reason});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.InCallDropped));
			}
		}
		public void StartWaiting()
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "Waiting"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.BeginWaiting));
			}
		}
		public void StartPolling()
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "Polling"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.BeginPolling));
			}
		}
		public void Repolling()
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "Repoll"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.Repolling));
			}
		}
		public void DialingAgent(string call_guid, Agent ag)
		{
			log.Print(LogEntry.Id.QTrackMsg3, new object[] { QCID, "DialAgent", call_guid, ag.Number, ag.DialNumber});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.DialingAgent);
			qevent["ag_call_guid"] = call_guid;
			qevent["agent_id"] = ag.Number;
			qevent["dial_num"] = ag.DialNumber;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		/// <summary>
		/// Only logs the agent list; poll rounds are counted from BeginPolling and Repolling
		/// events, not from this.
		/// </summary>
		public void AgentsSelectedForPoll(string agents)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "Selected", agents});
		}
		/// <summary>
		/// The code is stored as text, and ProcessStats parses it back. A value of 487 counts as a
		/// timed-out dial; any other value, or text that does not parse, counts as a rejection.
		/// </summary>
		public void AgentRejected(string poll_cid, int reason, string expl)
		{
			log.Print(LogEntry.Id.QTrackMsg3, new object[] { QCID, "OutCallEnd", poll_cid, reason, expl});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.AgentRejected);
			qevent["ag_call_guid"] = poll_cid;
			qevent["reason"] = reason.ToString();
			qevent["reason_desc"] = expl;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		public void AgentAnswered(string poll_cid)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "AAnswer", poll_cid});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.AgentAnswered);
			qevent["ag_call_guid"] = poll_cid;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		/// <summary>
		/// In ProcessStats the time of this event ends the polling span and starts the service
		/// span.
		/// </summary>
		public void AgentConnected(string poll_cid)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "AConn", poll_cid});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.AgentConnected);
			qevent["ag_call_guid"] = poll_cid;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		/// <summary>
		/// These two values become the record's to and to_dial when the event is replayed.
		/// </summary>
		public void StartAgentServicing(Agent qa)
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "AServe", qa.Number});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.BeginService);
			qevent["agent_id"] = qa.Number;
			qevent["agent_num"] = qa.DialNumber;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		public void TransferFailed(int reason)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "TransFail", reason});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.TransferFailed);
			qevent["reason"] = reason.ToString();
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		public void ServicingFinished()
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "ServEnd"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.EndService));
			}
		}
		public void Escalated(string to_dn)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "Escalated", to_dn });
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.Escalated));
			}
		}
		public void NoAnswer(bool no_agents, bool timeout)
		{
			log.Print(LogEntry.Id.QTrackMsg2, new object[] { QCID, "NoAnswer", no_agents ? "noAgents" : "noAnswer", timeout ? "timeout" : "-" });
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.NoAnswer);
			// Maps the two flags to the reason text: no_agents with timeout gives "Unknown",
			// no_agents alone gives "NoAgents", timeout alone gives "MaxWaitTime", and neither
			// gives "UserRequested".
			qevent["reason"] = no_agents ? (timeout ? "Unknown" : "NoAgents") : (timeout ? "MaxWaitTime" : "UserRequested");
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		/// <summary>
		/// Only stores the destination; ProcessStats reads it when it meets a NoAnswer
		/// event, so this has to run before Finished to be reflected.
		/// </summary>
		public void TransferToNoAnswerDestination(string dial, DestinationType dest_type)
		{
			log.Print(LogEntry.Id.QTrackMsg2, new object[] { QCID, "TransNoAnsw", dial, dest_type.ToString() });
			na_dest = dial;
			na_dest_type = dest_type;
		}
		public void CallBackRequested(string cb_number)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "CBReq", cb_number});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.CallbackRequest);
			qevent["cb_num"] = cb_number;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		/// <summary>
		/// The LocateCaller event's time starts the locating span, which ProcessStats ends at
		/// CallbackServiceStarted.
		/// </summary>
		internal void CallingBack(string number, QAgent qa)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "CBDial", number });
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.LocateCaller);
			qevent["cb_num"] = number;
			qevent["agent_id"] = qa.ANumber;
			qevent["agent_num"] = qa.DialingNumber;
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		public void CallBackFailed(int reason)
		{
			log.Print(LogEntry.Id.QTrackMsg1, new object[] { QCID, "CBFail", reason});
			QTrackEvent qevent = new QTrackEvent(QTrackEvent.QTEventType.CallbackFailed);
			qevent["reason"] = reason.ToString();
			lock (queue_) {
				queue_.Enqueue(qevent);
			}
		}
		public void CallBackSucceded()
		{
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "CBOk"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.CallbackServiceStarted));
			}
		}
		public void Finished(QCall qc)
		{
			// The flag is tested and set inside the lock, so when two callers race exactly one
			// goes on. The logging and the enqueue happen after the lock is released.
			lock (queue_) {
				if (finished)
					return;
				finished = true;
			}
			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, "QCallEnd"});
			lock (queue_) {
				queue_.Enqueue(new QTrackEvent(QTrackEvent.QTEventType.Terminated));
			}
			ProcessStats(qc);
		}

		/// <summary>
		/// Summary of one queued call built by ProcessStats. result collects one-letter step codes
		/// in the order they occurred: a call that waited, was polled and was served gives "WPS".
		/// </summary>
		internal class Record
		{
			internal string result = "";

			internal DateTime time_start;
			internal DateTime time_end;

			/// <summary>
			/// A span stays null when its step never completed, and print then leaves out the
			/// matching line.
			/// </summary>
			internal TimeSpan? ts_waiting;
			internal TimeSpan? ts_polling;
			internal TimeSpan? ts_servicing;
			internal TimeSpan? ts_locating;

			internal int count_polls;
			internal int count_dialed;
			internal int count_rejected;
			internal int count_dials_timed;	// count of dials "stale" on timeout

			internal string reason_noanswer;

			internal string reason_fail;	//why the call failed
			internal int reason_fail_code;

			internal string call_history_id;

			internal string q_num;
			internal string q_call;
			internal string from;
			internal string from_disp;
			internal string to;
			internal string to_dial;
			internal int to_type;
			internal string cb_num;

			/// <summary>
			/// Builds a multi-line text summary for the track log, adding a line only for the spans
			/// and reasons that were set.
			/// </summary>
			internal string print()
			{
				string m = string.Format("Q.{0}: [{2}] (hist_id: {3})\n", q_num, q_call, from, call_history_id);
				m += string.Format("  Time: {0} - {1} ({2})\n", time_start, time_end, time_end - time_start);
				if (ts_waiting.HasValue)
					m += string.Format("  Waiting: {0}\n", ts_waiting.Value);
				if (ts_polling.HasValue)
					m += string.Format("  Polling: time: {0} ({4} rounds), agents dialled: {1}, rejected: {2}, timed out: {3}\n", 
						ts_polling.Value, count_dialed, count_rejected, count_dials_timed, count_polls);
				if (ts_locating.HasValue)
					m += string.Format("  CallBack: time: {0}, number: {1}\n", ts_locating.Value, cb_num);
				if (ts_servicing.HasValue)
					m += string.Format("  Service: Agent {0}, time {1}\n", to, ts_servicing.Value);
				if (reason_fail != null)
					m += "  Failed: " + reason_fail + "\n";
				if(reason_noanswer != null)
					m += "  NoAnswer: " + reason_noanswer + " => " + to + "\n";
				m += " Result: " + result + "\n";
				return m;
			}
		}

		#region Stats
		internal void ProcessStats(QCall qCall)
		{
			QTrackEvent[] events;
			// Copies the events under the lock and replays the copy outside it, so later enqueues
			// cannot disturb the pass. With no events, nothing is recorded or counted.
			lock (queue_)
			{
				events = queue_.ToArray();
			}
			if (events == null || events.Length == 0)
				return;

			Record r = new Record();

			// The first event only supplies the start time; the loop below begins at index 1.
			r.time_start = events[0].TStamp;
			r.call_history_id = pbx_history_id;
			r.q_num = qCall.OwnerQueue.Number;
			r.q_call = QCID;
			r.from = caller_num;
			r.from_disp = caller_name;

			// The anchors default to the call start, so a span whose opening event never came is
			// measured from the start. Example: an EndService 90 s after the start with no
			// AgentConnected gives ts_servicing of 90 s.
			DateTime polltime = r.time_start, 
				time_connected = r.time_start,
				time_locating = r.time_start;

			for (int ii = 1; ii < events.Length; ii++)
			{
				switch (events[ii].Type)
				{
					case QTrackEvent.QTEventType.BeginWaiting:
						r.result += "W";
						break;
					case QTrackEvent.QTEventType.BeginPolling:
						// Only the first BeginPolling closes the waiting span and starts the
						// polling clock; later ones, like Repolling, only add to count_polls.
						if (r.count_polls == 0)
						{
							polltime = events[ii].TStamp;
							r.ts_waiting = polltime - r.time_start;
							r.result += "P";
						}
						++r.count_polls;
						break;
					case QTrackEvent.QTEventType.Repolling:
						++r.count_polls;
						break;
					case QTrackEvent.QTEventType.DialingAgent:
						++r.count_dialed;
						break;
					case QTrackEvent.QTEventType.AgentRejected:
						int iReason = 0;
						if (Int32.TryParse(events[ii]["reason"], out iReason) && iReason == 487)
							++r.count_dials_timed;
						else
							++r.count_rejected;
						break;
					// After a callback request the drop is ignored. If polling has begun and is
					// not yet measured, the drop closes the polling span; otherwise it closes the
					// waiting span. If the waiting span is already closed, the drop is skipped and
					// no failure is set. In every other case failure code 1 is recorded.
					case QTrackEvent.QTEventType.InCallDropped:
						if (r.result.Contains("C"))	//probably when user decides to leave the call
							continue;
						if (!r.ts_polling.HasValue && r.result.Contains("P") && r.ts_waiting.HasValue)	//there should not be polling without waiting
							r.ts_polling = events[ii].TStamp - polltime;
						else
						{
							if (r.ts_waiting.HasValue)
								continue;
							r.ts_waiting = events[ii].TStamp - r.time_start;
						}

						r.reason_fail = "Caller dropped the call";
						r.reason_fail_code = 1;
						break;
					case QTrackEvent.QTEventType.AgentConnected:
						time_connected = events[ii].TStamp;
						r.ts_polling = time_connected - polltime;
						// A connect clears a caller-drop failure recorded earlier.
						r.reason_fail_code = 0;
						r.reason_fail = null;
						break;
					case QTrackEvent.QTEventType.BeginService:
						r.to = events[ii]["agent_id"];
						r.to_dial = events[ii]["agent_num"];
						break;
					case QTrackEvent.QTEventType.EndService:
						// An EndService after a locate (L) but before any callback start (B) is
						// recorded as failure code 2 and D. Otherwise the service span runs from
						// the last connect, which is AgentConnected or CallbackServiceStarted.
						if (r.result.Contains("L") && !r.result.Contains("B"))
						{
							r.reason_fail = "Agent has disconnected while locating call back";
							r.reason_fail_code = 2;
							r.result += "D";
						}
						else
						{
							r.ts_servicing = events[ii].TStamp - time_connected;
							r.result += "S";
						}
						break;
					case QTrackEvent.QTEventType.Escalated:
						r.result += "E";
						break;
					case QTrackEvent.QTEventType.NoAnswer:
						// If waiting has already ended, a no-answer closes the polling span;
						// otherwise it closes the waiting span.
						if (r.ts_waiting.HasValue)
							r.ts_polling = events[ii].TStamp - polltime;
						else
						    r.ts_waiting = events[ii].TStamp - r.time_start;

						r.to_type = (int) na_dest_type;
						r.to = na_dest;
						r.to_dial = na_dest;
						r.result += "N";
						r.reason_noanswer = events[ii]["reason"];
						break;
					case QTrackEvent.QTEventType.TransferFailed:
						r.result += "F";
						r.reason_fail = "Failed to join agent and caller";
						// When the reason text does not parse, TryParse leaves the code at 0.
						Int32.TryParse(events[ii]["reason"], out r.reason_fail_code);
						break;
					case QTrackEvent.QTEventType.Terminated:
						// Finished enqueues this event before it calls ProcessStats, so the end
						// time is set on that path.
						r.time_end = events[ii].TStamp;
						break;
					case QTrackEvent.QTEventType.CallbackRequest:
						r.cb_num = events[ii]["cb_num"];
						r.result += "C";
						break;
					case QTrackEvent.QTEventType.LocateCaller:
						time_locating = events[ii].TStamp;
						r.to = events[ii]["agent_id"];
						r.to_dial = events[ii]["agent_num"];
						r.result += "L";
						break;
					case QTrackEvent.QTEventType.CallbackServiceStarted:
						time_connected = events[ii].TStamp;
						// Both spans end when the callback starts: locating is measured from the
						// LocateCaller time, polling from the first BeginPolling time.
						r.ts_locating = time_connected - time_locating;
						r.ts_polling = time_connected - polltime;
						r.result += "B";
						break;
					case QTrackEvent.QTEventType.CallbackFailed:
						r.result += "F";
						r.reason_fail = "Call back failed";
						Int32.TryParse(events[ii]["reason"], out r.reason_fail_code);
						break;
				}
			}

			// Wait seconds are the waiting span plus the polling span, truncated to whole seconds.
			// Example: 12.4 s plus 30.9 s gives 43.3, stored as 43. A call with neither span still
			// passes 0 to both counters.
			double iWaitTime = 0;
			if (r.ts_waiting.HasValue)
				iWaitTime += r.ts_waiting.Value.TotalSeconds;
			if (r.ts_polling.HasValue)
				iWaitTime += r.ts_polling.Value.TotalSeconds;

			qCall.OwnerQueue.Stats.AddCounter(QStatMgr.QCounters.TotalWaitingTime, (long) iWaitTime);
			qCall.OwnerQueue.Stats.SetMaxValue(QStatMgr.QCounters.LongestWaitingTime, (long)iWaitTime);
			if (r.ts_servicing.HasValue)
			{
				long iService = (long)r.ts_servicing.Value.TotalSeconds;
				qCall.OwnerQueue.Stats.AddCounter(QStatMgr.QCounters.TotalServicingTime, iService);
			}
			qCall.OwnerQueue.Stats.Update();

			log.Print(LogEntry.Id.QTrackMsg, new object[] { QCID, r.print() });

			Utilities.QueueCallInfo(r);
		}

		/// <summary>
		/// Stops the log shared by all trackers, not the log of a single call.
		/// </summary>
		public static void Stop()
		{
			log.Stop();
		}
		#endregion // Stats

	}
	#endregion // Track

	/// <summary>
	/// One step of a tracked call: its kind, the local time it was created, and optional named text
	/// values held in a dictionary that is made on the first write.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{tstamp_}=>{Type}")]
	public class QTrackEvent
	{
		private DateTime tstamp_;
		private Dictionary<string, string> data_;

		public QTrackEvent(QTEventType t)
		{
			tstamp_ = DateTime.Now;
			type_ = t;
		}

		/// <summary>
		/// Reading an event that never had a value set returns "". Once any value exists, a name
		/// that was never set throws KeyNotFoundException, so ProcessStats only reads names that
		/// the matching method always sets.
		/// </summary>
		public string this[string name] {
			get {
				return data_ == null ? "" : data_[name];
			}
			set {
				if (data_ == null)
					data_ = new Dictionary<string, string>();
				data_[name] = value;
			}
		}

		public enum QTEventType
		{
			Created,
			InCallDropped,
			BeginWaiting,
			BeginPolling,
			Repolling,
			DialingAgent,
			PollingAgent,
			AgentRejected,
			AgentAnswered,
			AgentConnected,
			TransferFailed,
			BeginService,
			EndService,
			Escalated,
			NoAnswer,
			CallbackRequest,
			LocateCaller,
			CallbackFailed,
			CallbackServiceStarted,
			Terminated
		}

		private QTEventType type_;
		public QTEventType Type {
			get {
				return type_;
			}
		}
		public DateTime TStamp {
			get {
				return tstamp_;
			}
		}
	}
}
