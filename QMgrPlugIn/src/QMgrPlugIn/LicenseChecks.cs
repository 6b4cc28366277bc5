/*
 * Keeps one loaded license for the process and answers edition checks from its product code. It
 * reloads the license at Start and whenever a configuration notification concerns the
 * LICENSE_RECORD parameter.
 */
using System;
using SOLLAVEX.Configuration;
using SOLLAVEXLicenseWrapper;

namespace QMgrPlugIn
{
	static class LicenseChecks
	{
		private static License _license;
		internal static void Start() {
			RefreshLicense();
			PhoneSystem.Root.Updated += Root_Updated;
			PhoneSystem.Root.Deleted += Root_Updated;
			PhoneSystem.Root.Inserted += Root_Updated;
		}

		internal static void Stop() {
			PhoneSystem.Root.Updated -= Root_Updated;
			PhoneSystem.Root.Deleted -= Root_Updated;
			PhoneSystem.Root.Inserted -= Root_Updated;
			if (_license != null)
				_license.Dispose();
			_license = null;
		}

		internal static void RefreshLicense() {
			// Locking on the type serializes reloads from notifications, so one refresh cannot
			// dispose a license that another is still loading.
			lock (typeof(LicenseChecks)) {
				if (_license != null)
					_license.Dispose();
				_license = new License(PhoneSystem.Root);
				bool res = _license.LoadLicense();
				Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, $"LoadLicense returns {res}. LastError={_license.LastError}");
			}
		}

		internal static bool IsProf => _license?.Response.ProductCode?.StartsWith("3CXPSPROF") ?? false;
		/// <summary>
		/// This prefix begins with the IsProf prefix, so every code that passes IsEnt also passes
		/// IsProf; no license or no code gives false.
		/// </summary>
		internal static bool IsEnt => _license?.Response.ProductCode?.StartsWith("3CXPSPROFENT") ?? false;

		private static void Root_Updated(object sender, NotificationEventArgs e) {
			var param = e.ConfObject as Parameter;
			if (param != null && param.Name == "LICENSE_RECORD")
				RefreshLicense();
		}

	}
}
