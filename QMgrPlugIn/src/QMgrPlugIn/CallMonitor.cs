/*
 * Tracks the connections (legs) of each PBX call as API insert, update and delete events arrive,
 * and turns them into queued call-level notifications for the QCall named by a "qcid" attachment.
 * Event handlers get or create a MonitoredCall keyed by the call ID and pass it the connection.
 * MonitoredCall records legs by the ActiveConnection hash code, reads attachments and calls
 * NotifyQCall, which enqueues a CMNotify. A periodic task drains the queue, delivers each
 * notification, removes legs on LegRemoved and, once a call has no legs, emits CallTerminated and
 * drops the call. A "tag3cx" attachment also schedules association of the leg with a PollingCall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration;
using Logging;


namespace QMgrPlugIn
{
	/* - Manages aggregation of all connections that belong to a single call, generating call-level events
	 * - Everything is identified by its Call ID, which corresponds to ActiveConnection.CallID
	 *------------------------------------------------
	 *	Public interface:
	 *	- OnInsertConnection(ac : ActiveConnection) void: ACInsert Event from the API
	 *	- OnUpdateConnection(ac : ActiveConnection) void: ACUpdated Event from the API
	 *	- OnDeleteConnection(ac : ActiveConnection) void: ACDelete Event from the API
	 *  - MonitoredCall: manages legs (connections from an MPPOV perspective) belonging to the same call
	 *------------------------------------------------*/

	internal static class CallMonitor
	{
		/// <summary>
		/// Values are powers of two so states combine bitwise; Init (0) means no flag is set.
		/// </summary>
		[Flags]
		public enum CDR_State
		{
			Init = 0,
			Dropped = 1,
			WasPolling = 2,
			Connected = 4,
			Callback = 8
		}


		#region Main Thread Methods

		/// <summary>
		/// Keyed by the call ID cast to uint; entries are created by insert or update events and
		/// removed by OnDeleteConnection for calls without a qcid, or by a CallTerminated
		/// notification.
		/// </summary>
		static Dictionary<uint, MonitoredCall> _calls = new Dictionary<uint, MonitoredCall>();
		/// <summary>
		/// Filled by NotifyQCall and drained by ProcessNotifications; always accessed under a lock
		/// on the list itself.
		/// </summary>
		static List<CMNotify> _qcall_nots = new List<CMNotify>();
		static ScheduledTask _processing = null;


		static CallMonitor()
		{
			// Starts the drain loop with an interval of 50 as soon as the class is first used.
			_processing = Scheduler.Periodic(ProcessNotifications, 50);
		}


		/// <summary>
		/// Notifications for calls no longer in _calls are dropped; DN_Number falls back to "" when
		/// the leg has no owner DN.
		/// </summary>
		private static void NotifyQCall(string qcid, CMNotify.EventType type, Connection conn)
		{
			MonitoredCall call = null;
			lock (_calls)
			{
				if (!_calls.TryGetValue(conn.PbxCallID, out call))
					return;
			}

			var not = new CMNotify(qcid, type, call,
				conn.LegID, (conn.OwnerDN != null) ? conn.OwnerDN.Number : "");

			lock(_qcall_nots)
				_qcall_nots.Add(not);
		}

		static void ProcessNotifications()
		{
			List<CMNotify> not;
			// Copying and clearing under the lock lets new notifications be queued while this
			// batch is delivered without holding it.
			lock (_qcall_nots)
			{
				not = new List<CMNotify>(_qcall_nots);
				_qcall_nots.Clear();
			}

			while (not.Count > 0)
			{
				var cmn = not[0];
				not.RemoveAt(0);
				if (cmn == null)
					continue;

				// A CallTerminated queued earlier is skipped if legs were added since, so the call
				// stays in _calls.
				if (cmn.Type == CMNotify.EventType.CallTerminated && cmn.Call.LegCount > 0)
					continue;

				// Exceptions from the QCall handler are ignored, so the leg and call bookkeeping
				// below still runs and the rest of the batch is processed.
				try
				{
					var qcall = QCall.FindByQCID(cmn.QCID);
					if (qcall != null)
						qcall.OnCallMonitorNotification(cmn);
				}
				catch (Exception)
				{
				}

				// The QCall receives LegRemoved before the leg is removed, so it can still find
				// the leg through cmn.Call.
				if (cmn.Type == CMNotify.EventType.LegRemoved)
				{
					cmn.Call.RemoveLeg(cmn.LegID);
					if (cmn.Call.LegCount == 0)
					{
						//add a call terminated event
						var new_cmn = new CMNotify(cmn.QCID, CMNotify.EventType.CallTerminated, 
							cmn.Call, cmn.LegID, cmn.DN_Number);
						// Appended to the local batch, so termination is delivered in this same
						// pass after the notifications already in it.
						not.Add(new_cmn);
					}
				}

				if (cmn.Type == CMNotify.EventType.CallTerminated)
				{
					lock (_calls)
						_calls.Remove(cmn.Call.PbxCallID);
				}
			}
		}

		static void LogACEvent(string evt, ActiveConnection ac)
		{
			string aon = "???";
			if (ac.DN != null)
				aon = ac.DN.ToString();

			string int_party = "<empty>";

			string ext_party = "";
			if (ac.ExternalParty != null)
				ext_party = ac.ExternalParty;

			string qcid = null;
			if (ac.AttachedData != null)
				ac.AttachedData.TryGetValue("qcid", out qcid);
			string tag = null;
			if (ac.AttachedData != null)
				ac.AttachedData.TryGetValue("tag3cx", out tag);
			// Example: qcid "Q1" and tag "T7" log as "Q1,T7"; only a tag logs "T7"; neither logs
			// "".
			if (qcid != null && tag != null)
				qcid = qcid + "," + tag;
			else
			{
				if (qcid == null && tag != null)
					qcid = tag;
			}
			if (qcid == null)
				qcid = "";

			QLog.Print(LogEntry.Id.CallMonUpdate, evt, ac.CallID, aon, int_party, ext_party, ac.Status, qcid, ac.GetHashCode());
		}

		internal static void OnInsertConnection(ActiveConnection ac)
		{
			LogACEvent("Ins", ac);
			MonitoredCall call = null;
			lock (_calls)
			{
				// Insert and update both create the call when absent, so whichever event arrives
				// first registers the call ID.
				if (!_calls.TryGetValue((uint)ac.CallID, out call))
				{
					call = new MonitoredCall(ac.CallID, (ac.HistoryIDOfTheCall));
					_calls.Add((uint)ac.CallID, call);
				}
			}

			if (call == null)
				return;

			call.AddConnection(new Connection(ac));
		}

		internal static void OnUpdateConnection(ActiveConnection ac)
		{
			LogACEvent("Upd", ac);
			MonitoredCall call = null;
			lock (_calls)
			{
				if (!_calls.TryGetValue((uint)ac.CallID, out call))
				{
					call = new MonitoredCall(ac.CallID, (ac.HistoryIDOfTheCall));
					_calls.Add((uint)ac.CallID, call);
				}
			}

			if (call == null)
				return;

			call.UpdConnection(ac);
		}

		internal static void OnDeleteConnection(ActiveConnection ac)
		{
			LogACEvent("Del", ac);

			MonitoredCall call = null;
			lock (_calls)
			{
				// Deletes for unknown call IDs are ignored and never create a call.
				if (!_calls.TryGetValue((uint)ac.CallID, out call))
					return;
			}

			if (call == null)
				return;

			// True only when the call has no qcid and its last leg was just removed; calls with a
			// qcid are removed on CallTerminated instead.
			if (call.DelConnection(ac))
			{
				lock (_calls)
					_calls.Remove((uint)ac.CallID);
			}
		}
		#endregion


		#region Additional Classes

		internal class Connection
		{
			Dictionary<string, string> _attached = new Dictionary<string, string>();

			internal uint PbxCallID { get; private set; }
			internal int LegID { get; private set; }
			internal DN OwnerDN { get; private set; }
			internal ConnectionStatus Status { get; set; }
			internal DN OtherDN { get; private set; }
			internal string OtherNumber { get; private set; }
			internal string PbxHistoryId { get; private set; }

			internal Connection(ActiveConnection ac)
			{
				PbxCallID = (uint)ac.CallID;
				// Leg identity is the ActiveConnection hash code, so insert, update and delete
				// events match a leg only when their objects have equal hash codes.
				LegID = ac.GetHashCode();
				OwnerDN = ac.DN;
				Status = ac.Status; 
				OtherDN = ac.InternalParty;
				OtherNumber = ac.ExternalParty;
				PbxHistoryId = ac.HistoryIDOfTheCall;
				if (ac.AttachedData != null && ac.AttachedData.Count > 0)
				{
					lock (_attached)
					{
						foreach (var k in ac.AttachedData.Keys)
						{
							_attached.Add(k, ac.AttachedData[k]);
						}
					}
				}
			}

			internal bool TryGetAttachedData(string key, out string val)
			{
				lock (_attached)
					return _attached.TryGetValue(key, out val);
			}

			/// <summary>
			/// Keys present in ac overwrite or add entries; keys absent from ac are kept.
			/// </summary>
			internal void UpdateAttachedData(ActiveConnection ac)
			{
				if (ac.AttachedData == null)
					return;

				lock (_attached)
				{
					foreach (var k in ac.AttachedData.Keys)
					{
						if (_attached.ContainsKey(k))
							_attached[k] = ac.AttachedData[k];
						else
							_attached.Add(k, ac.AttachedData[k]);
					}
				}
			}
		}

		internal class MonitoredCall
		{
			/// <summary>
			/// _qcid holds the last qcid seen on any leg of this call and stays null until one is
			/// attached.
			/// </summary>
			private Dictionary<int, Connection> _active_conns = new Dictionary<int, Connection>();
			private string _qcid;

			internal uint PbxCallID { get; private set; }
			public string HistoryID { get; private set; }
			public int LegCount
			{
				get
				{
					lock (_active_conns)
						return _active_conns.Count;
				}
			}

			public MonitoredCall(int cid, string hist_id)
			{
				PbxCallID = (uint)cid;
				HistoryID = hist_id;
			}

			//------------------------------------------------
			// Executed from Scheduler
			// -- PollingCall -- execute tasks
			//------------------------------------------------
			class PCallNotify
			{
				internal string CallUID { get; private set; }
				internal uint PbxCallId { get; private set; }
				internal int PbxLegId { get; private set; }
				internal string PbxHistoryId { get; private set; }

				internal PCallNotify(string call_uid, Connection conn)
				{
					CallUID = call_uid;
					PbxCallId = conn.PbxCallID;
					PbxLegId = conn.LegID;
					PbxHistoryId = conn.PbxHistoryId;
				}

				/// <summary>
				/// Runs on the scheduler; if no PollingCall matches the tag, nothing is associated.
				/// </summary>
				internal void Execute()
				{
					var call = PollingCall.FindPCall(CallUID);
					if (call == null)
						return;

					call.AssociatePbxLeg(PbxCallId, PbxLegId, PbxHistoryId);
				}
			}

			internal void AddConnection(Connection connection)
			{
				lock (_active_conns)
				{
					// A leg already created by an earlier update is kept as it is.
					if (_active_conns.ContainsKey(connection.LegID))
						return;
					_active_conns.Add(connection.LegID, connection);
				}

				// Example: _qcid was "A" and the new leg carries qcid "B": "A" gets
				// CallDuplicated, then "B" gets NewQCall and LegAdded. With the same qcid only
				// LegAdded is sent; with no qcid nothing is sent.
				var cur_qc = _qcid;
				CheckAttachments(connection);
				if (_qcid != null)
				{
					if (!string.IsNullOrEmpty(cur_qc))
					{
						if (cur_qc != _qcid)
						{
							NotifyQCall(cur_qc, CMNotify.EventType.CallDuplicated, connection);
							NotifyQCall(_qcid, CMNotify.EventType.NewQCall, connection);
						}
					}
					else
						NotifyQCall(_qcid, CMNotify.EventType.NewQCall, connection);

					NotifyQCall(_qcid, CMNotify.EventType.LegAdded, connection);
				}
				_Dbg_PrintConnections();
			}

			internal void UpdConnection(ActiveConnection ac)
			{
				bool new_entry = false;
				Connection conn = null;

				lock (_active_conns)
				{
					// An update for an unknown leg creates it, so an update arriving before the
					// insert still registers the leg and AddConnection ignores the later insert.
					if (!_active_conns.TryGetValue(ac.GetHashCode(), out conn))
					{
						conn = new Connection(ac);
						_active_conns.Add(conn.LegID, conn);
						new_entry = true;
					}
				}

				if (conn == null)
					return;

				conn.UpdateAttachedData(ac);

				var cur_qc = _qcid;
				CheckAttachments(conn);

				if (_qcid != null)
				{
					if (_qcid != cur_qc)
					{
						if (cur_qc != null && cur_qc.Length > 0)
							NotifyQCall(cur_qc, CMNotify.EventType.CallDuplicated, conn);
						NotifyQCall(_qcid, CMNotify.EventType.NewQCall, conn);
					}

					if (new_entry)
					{
						NotifyQCall(_qcid, CMNotify.EventType.LegAdded, conn);
					}
					else
					{
						// Status is compared and stored only for existing legs while a qcid is
						// known; without a qcid, status changes are not recorded.
						if (conn.Status != ac.Status)
						{
							conn.Status = ac.Status;
							NotifyQCall(_qcid, CMNotify.EventType.LegStateChanged, conn);
						}
						//do not report other events
					}
				}
				_Dbg_PrintConnections();
			}

			internal bool DelConnection(ActiveConnection ac)
			{
				Connection conn = null;
				lock (_active_conns)
				{
					_active_conns.TryGetValue(ac.GetHashCode(), out conn);
				}
				
				// With a qcid the leg stays here: LegRemoved is queued, and ProcessNotifications
				// removes the leg and terminates the call, so false is returned.
				if (_qcid != null)
				{
					if (conn != null)
						NotifyQCall(_qcid, CMNotify.EventType.LegRemoved, conn);
					return false;
				}
				else
				{
					lock (_active_conns)
					{
						_active_conns.Remove(ac.GetHashCode());
						_Dbg_PrintConnections();
						// Without a qcid the leg is removed at once, and true tells
						// OnDeleteConnection to drop the call.
						return _active_conns.Count == 0;
					}
				}
			}

			private void _Dbg_PrintConnections()
			{
				List<int> keys = null;
				lock (_active_conns)
				{
					keys = new List<int>(_active_conns.Keys);
				}
				QLog.Print(LogEntry.Id.CommonDebug, string.Format("{0}: {1}", _qcid, Helpers.Print(keys)));
			}

			private void CheckAttachments(Connection conn)
			{
				//qcid
				string qcid;
				// Any leg carrying a qcid overwrites the call's qcid, which is how AddConnection
				// and UpdConnection detect a change.
				if (conn.TryGetAttachedData("qcid", out qcid))
				{
					_qcid = qcid;
				}

				//TAG

				string p_tag = null;
				// Runs on every add or update of a leg with a "tag3cx" entry, so the association
				// can be scheduled more than once for one leg.
				if (conn.TryGetAttachedData("tag3cx", out p_tag))
				{
					//polling call... do the association
					Scheduler.AddImmediateTask(new PCallNotify(p_tag, conn).Execute);
				}
			}

			/// <summary>
			/// Called from ProcessNotifications when it handles LegRemoved.
			/// </summary>
			internal void RemoveLeg(int key)
			{
				lock (_active_conns)
				{
					_active_conns.Remove(key);
				}
				_Dbg_PrintConnections();
			}

		}
		#endregion
	}

	/// <summary>
	/// Immutable record of one call-level event, created by NotifyQCall or ProcessNotifications and
	/// handed to QCall.OnCallMonitorNotification.
	/// </summary>
	internal class CMNotify
	{
		internal string QCID { get; private set; }
		internal EventType Type { get; private set; }
		internal CallMonitor.MonitoredCall Call { get; private set; }
		internal int LegID { get; private set; }
		internal string DN_Number { get; private set; }

		internal enum EventType
		{
			NewQCall,
			LegAdded,
			LegStateChanged,
			LegRemoved,
			CallTerminated,
			CallDuplicated
		}

		public CMNotify(string qcid, EventType type, CallMonitor.MonitoredCall cm_call, int leg_id, string dnn)
		{
			QCID = qcid;
			Type = type;
			Call = cm_call;
			LegID = leg_id;
			DN_Number = dnn;
		}
	}
}
