/*
 * Loads add-on assemblies named by queues and keeps one VadInfo per file name. Each loaded
 * assembly receives the shared QMExtendAPI_impl through the static Initialize of its
 * QMExtPlugin.Startup type. On unload, its static Shutdown is called if it has one. Unloading a
 * file that no queue uses sets the QM_RESTART_REQUIRED parameter, which Start clears.
 */
using QMgrExtendAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SOLLAVEX.Configuration;
using SOLLAVEX.PBXAPI;

namespace QMgrPlugIn
{
	public static class VadLoader
	{
		private static QMExtendAPI_impl _qm_ext_api = new QMExtendAPI_impl();
		private static readonly Dictionary<string, VadInfo> _vads = new Dictionary<string, VadInfo>();

		/// <summary>
		/// A function with the purpose of loading the specified VAD assembly
		/// </summary>
		public static Func<string, Assembly> LoadAssembly { get; set; }

		internal static void Start() {
			// Clearing the previous restart need flag at program start-up:
			PhoneSystem.Root.DeleteParameter("QM_RESTART_REQUIRED");
		}

		internal static void Stop() {
			// Every module must be unloaded
			foreach (var vad in _vads) {
				vad.Value.Stop();
			}

			// Cleaning list of VADs
			_vads.Clear();

			// QM_Stopped is sent at most once, because a repeated Stop finds the API already null.
			if (_qm_ext_api != null) {
				_qm_ext_api.QM_Stopped();
				_qm_ext_api = null;
			}
		}

		internal static void StartVadApp(string dll) {
			if (!LicenseChecks.IsProf) {
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Disabled VAD loading: License is not PROF");
				return;
			}
			// The file is registered before loading, so a later call for a file that failed to
			// load returns here instead of retrying.
			if (_vads.ContainsKey(dll))
				return;
			var vad = new VadInfo(dll);
			_vads.Add(dll, vad);
			vad.Start(_qm_ext_api);
		}
		internal static void StopVadApp(string dll) {
			if (_vads.TryGetValue(dll, out var vad)) {
				// Is there any Q which still uses this VAD?
				if (!Globals.GetAllQueues().Any(x => x.VadFile == dll)) {
					vad.Stop();
					_vads.Remove(dll);

					// Setting the restart need flag
					PhoneSystem.Root.SetParameter("QM_RESTART_REQUIRED", "1");
				}
			}
		}
	}

	class VadInfo
	{
		string _vadFile;
		System.Reflection.MethodInfo _shutDownMethod;

		internal VadInfo(string dll) {
			_vadFile = dll;
		}
		internal void Start(QMExtendAPI_impl api) {
			try {
				var assembly = VadLoader.LoadAssembly.Invoke(_vadFile);
				if (assembly != null) {
					object[] parameters = new object[1];
					parameters[0] = api;
					var tinfo = assembly.GetType("QMExtPlugin.Startup").GetTypeInfo();
					tinfo.GetDeclaredMethod("Initialize").Invoke(null, parameters);
					// GetDeclaredMethod returns null when the type declares no Shutdown, so Stop
					// then only logs.
					try { _shutDownMethod = tinfo.GetDeclaredMethod("Shutdown"); }
					catch { }
				}
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"VAD {_vadFile} was loaded successfully");
			}
			catch (Exception e) { Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"Loading of {_vadFile} is failed: {e}"); }
		}
		internal void Stop() {
			// Clearing _vadFile below makes a second Stop a no-op.
			if (!string.IsNullOrEmpty(_vadFile)) {
				try {
					if (_shutDownMethod != null)
						_shutDownMethod.Invoke(null, null);
				}
				catch { }
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"VAD {_vadFile} is unloaded");
				_shutDownMethod = null;
				_vadFile = null;
			}
		}
	}
}
