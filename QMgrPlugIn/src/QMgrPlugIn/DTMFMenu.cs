/*
 * Maps keypad tones from a call to actions on its QCall, using key tables per submenu that all
 * instances share. Each instance keeps its own submenu, typed digits and pending timer.
 * In_Call_OnDTMF runs the action for the pressed key. Actions either call into QCall or move on
 * through SwitchSubmenu, which lets QCall choose the state and arms a timer that is reported back
 * through OnMenuTimeout. Terminate drops the call, so later switches and timeouts do nothing.
 */
using System;
using System.Collections.Generic;
using VceNC;

namespace QMgrPlugIn {
	public class DTMFMenu {
		public delegate void DtmfAction(DTMFMenu m);

		public enum Submenu {
			Main, CBReq, CBNumberEnter
		}

		static Dictionary<Submenu, Dictionary<char, DtmfAction>> _menu = new Dictionary<Submenu, Dictionary<char, DtmfAction>>();
		/// <summary>
		/// Timeout per submenu in seconds; 0 disables the timer, so the main menu never times out.
		/// </summary>
		static Dictionary<Submenu, uint> timeouts = new Dictionary<Submenu, uint>();
		Submenu _state = Submenu.Main;
		public Submenu SubMenu => _state;

		private string _dtmf_input = "";
		public string Input => _dtmf_input;

		private QCall _qcall = null;
		ScheduledTask _timeout_task = null;

		static DTMFMenu() {
			timeouts.Add(Submenu.Main, 0);
			timeouts.Add(Submenu.CBReq, 30);
			timeouts.Add(Submenu.CBNumberEnter, 60);

			_menu.Add(Submenu.Main, new Dictionary<char, DtmfAction>());
			_menu.Add(Submenu.CBReq, new Dictionary<char, DtmfAction>());
			_menu.Add(Submenu.CBNumberEnter, new Dictionary<char, DtmfAction>());
			// Main
			_menu[Submenu.Main].Add('1', (m) => { m._qcall.UserRequestedNextMusic(); });
			_menu[Submenu.Main].Add('8', (m) => { m._qcall.UserRequestedAnnounce(); });
			_menu[Submenu.Main].Add('*', (m) => { m._qcall.UserRequestedNoAnswer(); });
			_menu[Submenu.Main].Add('2', (m) => { m._qcall.UserRequestedCallback(); });
			// Checked once, when the type is initialized, so the '3' key exists for every menu in
			// the process or for none.
			if (QCfgMgr.IsCCE()) {
				_menu[Submenu.Main].Add('3', (m) => { m._qcall.OptOutCallRecording(); });
			}
			// CBReq
			_menu[Submenu.CBReq].Add('*', (m) => {
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "DTMF: CBReq.OnStar");
				if (m._timeout_task != null) {
					Scheduler.CancelScheduledTask(m._timeout_task);
					m._timeout_task = null;
				}
				m._qcall.UserConfirmedCallbackRequest();
			});
			_menu[Submenu.CBReq].Add('#', (m) => { m._qcall.UserCancelledCallbackReq(); });
			_menu[Submenu.CBReq].Add('0', (m) => { m.SwitchSubmenu(Submenu.CBNumberEnter); });
			// '?' is the fallback for any key without its own entry in this submenu, so an
			// unmapped key here replays a prompt instead of being ignored.
			_menu[Submenu.CBReq].Add('?', (m) => { m._qcall.PlayPrompt(new Prompt_Info("NOACTPERF")); });
			// CBNumberEnter
			_menu[Submenu.CBNumberEnter].Add('#', (m) => {
				// The input handed over still ends with '#', because In_Call_OnDTMF appends the
				// key before running the action: keys 5, 5, 5, # give "555#". Returning to CBReq
				// rearms its 30-second timer.
				m._qcall.UserEnteredCBNumber(m._dtmf_input);
				m.SwitchSubmenu(Submenu.CBReq);
			});
		}

		internal DTMFMenu(QCall qc) {
			_qcall = qc;
		}

		public void Terminate() {
			try {
				if (_qcall != null) {
					_qcall = null;
				}
				if (_timeout_task != null) {
					Scheduler.CancelScheduledTask(_timeout_task);
					_timeout_task = null;
				}
			}
			catch (System.Exception) { }
		}

		internal void In_Call_OnAudioPlayed(int pid) { }

		internal void In_Call_OnTerminated(VceNC.Call __p1, object __p2) { Terminate(); }

		public bool IgnoreDTMF = false;

		internal void In_Call_OnDTMF(Call.Dtmf dtmf) {
			if (dtmf == null || IgnoreDTMF) {
				if (dtmf != null)
					Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"Call {_qcall.InCallGUID}: Ignored DTMF - '{dtmf.code}'/{dtmf.duration}");
				return;
			}
			Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"Call {_qcall.InCallGUID} ({_state.ToString()}): Received DTMF - '{dtmf.code}'/{dtmf.duration}");
			var key = dtmf.code;
			// Every key is appended, so keys with no action build up here until some action runs
			// and clears the input.
			_dtmf_input += key;
			DtmfAction action = null;
			if (_menu[_state].ContainsKey(key))
				action = _menu[_state][key];
			else if (_menu[_state].ContainsKey('?'))
				action = _menu[_state]['?'];
			if (action != null) {
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"DTMF: Performing action {action}");
				action(this);
				_dtmf_input = "";
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"DTMF: Performed action {action}");
			}
			else {
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"DTMF: no action on this code; possible codes are: {Helpers.Print(_menu[_state].Keys)}");
			}
		}

		public void SwitchSubmenu(Submenu submenu) {
			if (_qcall == null)
				return;
			CancelTimeout();
			_state = _qcall.OnMenuChange(submenu);
			// Seconds become milliseconds: CBNumberEnter's 60 schedules Timeout after 60000 ms.
			if (timeouts[_state] > 0)
				_timeout_task = Scheduler.ScheduleTaskIn(Timeout, timeouts[_state] * 1000);
		}

		private void Timeout() {
			if (_qcall != null)
				_qcall.OnMenuTimeout(_state);
		}

		private void CancelTimeout() {
			if (_timeout_task != null) {
				Scheduler.CancelScheduledTask(_timeout_task);
				_timeout_task = null;
			}
		}
	}
}
