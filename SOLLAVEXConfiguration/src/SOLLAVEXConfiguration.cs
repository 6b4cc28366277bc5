/*
 * Declares the notification event delegate and an internal ClassID enum whose 15 unnumbered
 * members run from DN_E = 0 to BLACKLIST_E = 14.
 */
using global::System;
using global::System.Text;
using global::System.Linq;
using global::System.Runtime.InteropServices;
using global::System.Collections.Generic;
using global::System.Globalization;

using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);

	internal enum ClassID
	{
		/// <summary>
		/// Values follow declaration order, so inserting a member shifts every later value.
		/// </summary>
		DN_E,
		GATEWAY_E,
		PARAMETER_E,
		VMBOXINFO_E,
		OUTBOUNDRULE_E,
		CONNECTION_E,
		REGISTRATION_E,
		CFGSERVER_E,
		GRP_E,
		DEVINFO_E,
		PHONEBOOK_E,
		TENANT_E,
		FWDPROFILE_E,
		STATISTICS_E,
		BLACKLIST_E
	}
}
