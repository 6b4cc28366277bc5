/*
 * Small shared helpers: formatting a sequence for logs, building SIP URIs and caller name-addr
 * strings aimed at the local host, and reading global parameters from PhoneSystem.Root. When a
 * value is missing or unreadable, the readers fall back to a default. Win32 exposes three Windows
 * time and performance-counter functions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn {
	public static class Helpers {

		/// <summary>
		/// Joins items with commas inside brackets, so 1, 2, 3 gives "[1,2,3]" and an empty
		/// sequence gives "[]".
		/// </summary>
		public static string Print<T>(IEnumerable<T> list) {
			if (list == null)
				return "<null>";
			string outp = "[";
			bool first = true;
			foreach (T t in list) {
				if (first)
					first = false;
				else
					outp += ",";
				outp += t.ToString();
			}
			return outp + "]";
		}

		// takes a number and a list of uri parameters, and returns   a SIP URI that looks like <sip:Number@127.0.0.1:5060;OtherParams>
		// number   something like 2000 or 30103046903333
		// args     a params list like ["user-equal-phone","transport-equal-tcp"]
		// returns  <sip:2000@127.0.0.1:5060>
		public static string MakeSipUri(string number, params string[] args) {
			const string ip_address = "127.0.0.1";
			// The port comes from the SIPPORT parameter and falls back to 5060 when it is unset,
			// empty or cannot be read.
			string port = GetGlobalParameter("SIPPORT", "5060");
			string str = "<sip:" + number + "@" + ip_address + ":" + port;
			foreach (string avp in args) {
				str += ";" + avp;
			}
			str += ">";
			return str;
		}

		// qname       something like "Sales :::"
		// caller_id   something like "alice"
		// caller_name something like "alice"
		// returns     something like "Sales:::alice"
		// note: Removes DQoutes

		public static string MakeNameAddr(string qname, string caller_id, string caller_name, params string[] uri_params) {
			qname = TrimDQoutes(qname);
			caller_name = TrimDQoutes(caller_name);

			string param = null;
			try { param = PhoneSystem.Root.GetParameterValue("APPENDCIDQUEUE"); }
			catch (Exception e) { Logging.QLog.Print(Logging.LogEntry.Id.Exception, "MakeNameAddr(APPENDCIDQUEUE)", e); }
			// Any value other than "0" counts as on; a missing value or a read failure counts as
			// off.
			var append_queue = param != null && param != "0";
			if (append_queue) {
				param = null;
				try { param = PhoneSystem.Root.GetParameterValue("PREPENDNAMETOCID"); }
				catch (Exception e) { Logging.QLog.Print(Logging.LogEntry.Id.Exception, "MakeNameAddr(PREPENDNAMETOCID)", e); }
				var inv = param != null && param != "0";
				if (inv)
					return string.Format("\"{0}:{1}\" ", qname, caller_name) + MakeSipUri(caller_id, uri_params);
				else
					return string.Format("\"{1}:{0}\" ", qname, caller_name) + MakeSipUri(caller_id, uri_params);
			}

			return "\"" + caller_name + "\" " + MakeSipUri(caller_id, uri_params);
		}

		private static string TrimDQoutes(string str) {
			// Strips spaces, double quotes and tabs from both ends only, so quotes inside the name
			// remain.
			str = str.TrimStart(new char[] { ' ', '\"', '\t' });
			str = str.TrimEnd(new char[] { ' ', '\"', '\t' });
			return str;
		}

		public static string GetGlobalParameter(string param_name, string default_value) {
			string val = null;
			try { val = PhoneSystem.Root.GetParameterValue(param_name); }
			catch (Exception e) { Logging.QLog.Print(Logging.LogEntry.Id.Exception, $"GetGlobalParameter({param_name})", e); }
			if (string.IsNullOrEmpty(val))
				return default_value;
			else
				return val;
		}

		public static int GetGlobalParameter(string param_name, int default_value) {
			string val = null;
			int res;
			try { val = PhoneSystem.Root.GetParameterValue(param_name); }
			catch (Exception e) { Logging.QLog.Print(Logging.LogEntry.Id.Exception, $"GetGlobalParameter({param_name})", e); }
			// Unlike the string overload, this check lets an empty value through; it then fails
			// int.TryParse and also returns the default.
			if (val == null)
				return default_value;

			res = default_value;
			if (!int.TryParse(val, out res))
				return default_value;
			return res;
		}
	}

	public class Win32 {
		[DllImport("Kernel32.dll")] public static extern void GetSystemTimeAsFileTime(ref long time);
		[DllImport("Kernel32.dll")] public static extern void QueryPerformanceCounter(ref long time);
		[DllImport("Kernel32.dll")] public static extern void QueryPerformanceFrequency(ref long time);
	}
}
