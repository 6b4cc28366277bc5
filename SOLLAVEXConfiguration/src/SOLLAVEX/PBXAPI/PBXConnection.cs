/*
 * Keeps an older call-control API working as a thin shim: every call method passes its arguments
 * unchanged to the matching method on PhoneSystem.Root and adds no logic of its own. The class has
 * no fields, so instances share no state, and how they are constructed, in what order their
 * methods are called or whether they are disposed has no effect on the forwarded calls. Each
 * member carries Obsolete without the error flag, so existing callers still compile but get a
 * warning that names the replacement.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Net;
using global::System.Net.Sockets;

using SOLLAVEX.Configuration;

namespace SOLLAVEX.PBXAPI
{
    public class PBXConnection: IDisposable
    {
        /// <summary>
        /// BargeinCall(dn, connection, mode) passes this nested enum straight through, so
        /// PhoneSystem.Root depends on it; reordering its members changes their implicit values 0,
        /// 1 and 2.
        /// </summary>
        public enum BargeInMode { BargeIn, Listen, Whisper };

        [Obsolete("Object will call corresponding methods provided by PhoneSystem.Root")]
        public PBXConnection() { }

        [Obsolete("Constructor ignores parameters. Object will call corresponding methods provided by PhoneSystem.Root")]
        public PBXConnection(string pbxSLHost, int pbxSLPort, string pbxSLuser, string pbxSLpassword) { }

		[Obsolete("Use PhoneSystem.Root.MakeCall(dnNumber, parameters)")]
		public void MakeCall(string dnNumber, Dictionary<string, string> parameters) {
            PhoneSystem.Root.MakeCall(dnNumber, parameters);
		}

		[Obsolete("Use PhoneSystem.Root.MakeCall(dnNumber, number_to)")]
		public void MakeCall(string dn_from, string number_to) {
            PhoneSystem.Root.MakeCall(dn_from, number_to);
		}

		[Obsolete("Use PhoneSystem.Root.MakeCall(dn, connection)")]
        public void PickupCall(string dn, ActiveConnection connection) {
            PhoneSystem.Root.PickupCall(dn, connection);
        }

		[Obsolete("Use PhoneSystem.Root.PickupCall(dn, dnFrom)")]
		public void PickupCall(string dn, string dnFrom) {
            PhoneSystem.Root.PickupCall(dn, dnFrom);
		}

		[Obsolete("Use PhoneSystem.Root.DivertCall(connection, destination, VMBox)")]
		public void DivertCall(ActiveConnection connection, string destination, bool VMBox) {
            PhoneSystem.Root.DivertCall(connection, destination, VMBox);
		}

		/// <summary>
		/// The CallID overloads name a call by its id and a dn instead of by an ActiveConnection;
		/// both forms go on unchanged to the overload with the same signature.
		/// </summary>
		[Obsolete("Use PhoneSystem.Root.DivertCall(CallID, dn, destination, VMBox)")]
		public void DivertCall(int CallID, string dn, string destination, bool VMBox) {
            PhoneSystem.Root.DivertCall(CallID, dn, destination, VMBox);
		}

		[Obsolete("Use PhoneSystem.Root.TransferCall(transferrer, number_to)")]
		public void TransferCall(ActiveConnection transferrer, string number_to) {
            PhoneSystem.Root.TransferCall(transferrer, number_to);
		}

		/// <summary>
		/// Three TransferCall overloads differ only in how the call and the transferrer are
		/// identified; picking one overload never changes the arguments that are sent on.
		/// </summary>
		[Obsolete("Use PhoneSystem.Root.TransferCall(CallID, transferrer, number_to)")]
		public void TransferCall(int CallID, ActiveConnection transferrer, string number_to) {
            PhoneSystem.Root.TransferCall(CallID, transferrer, number_to);
		}

		[Obsolete("Use PhoneSystem.Root.TransferCall(CallID, dn, number_to)")]
		public void TransferCall(int CallID, string dn, string number_to) {
            PhoneSystem.Root.TransferCall(CallID, dn, number_to);
		}

		[Obsolete("Use PhoneSystem.Root.DropCall(connection)")]
		public void DropCall(ActiveConnection connection) {
            PhoneSystem.Root.DropCall(connection);
		}

		[Obsolete("Use PhoneSystem.Root.DropCall(CallID, dn)")]
		public void DropCall(int CallID, string dn) {
            PhoneSystem.Root.DropCall(CallID, dn);
		}

        [Obsolete("Use PhoneSystem.Root.RefreshRegistration(lineDN)")]
		public void RefreshRegistration(string lineDN) {
            PhoneSystem.Root.RefreshRegistration(lineDN);
		}

        [Obsolete("Use PhoneSystem.Root.RecordCall(CallID, dn, YesNo)")]
		public void RecordCall(int CallID, string dn, bool YesNo) {
            PhoneSystem.Root.RecordCall(CallID, dn, YesNo);
		}

		/// <summary>
		/// This overload takes a BargeInMode value, while the one below takes a bool for one-way
		/// audio; each maps to its own PhoneSystem.Root overload.
		/// </summary>
		[Obsolete("PhoneSystem.Root.BargeinCall(dn, connection, mode)")]
		public void BargeinCall(string dn, ActiveConnection connection, BargeInMode mode) {
            PhoneSystem.Root.BargeinCall(dn, connection, mode);
		}

		[Obsolete("Use PhoneSystem.Root.BargeinCall(CallID, dn, oneWayAudio)")]
		public void BargeinCall(int CallID, string dn, bool oneWayAudio) {
            PhoneSystem.Root.BargeinCall(CallID, dn, oneWayAudio);
		}

		[Obsolete("Use PhoneSystem.Root.Listen(CallID, dn)")]
		public void Listen(int CallID, string dn) {
            PhoneSystem.Root.Listen(CallID, dn);
		}

		[Obsolete("Use PhoneSystem.Root.WhisperTo(CallID, dn, whisperTo)")]
		public void WhisperTo(int CallID, string dn, string whisperTo) {
            PhoneSystem.Root.WhisperTo(CallID, dn, whisperTo);
		}

        /// <summary>
        /// Both the command name and the parameter dictionary are handed over as they are; this
        /// method neither checks nor copies them.
        /// </summary>
        [Obsolete("Use PhoneSystem.Root.InvokeCommang(commandName, parameters)")]
		public void InvokeCommand(string commandName, Dictionary<string, string> parameters) {
			PhoneSystem.Root.InvokeCommand(commandName, parameters);
		}

		[Obsolete("Use PhoneSystem.Root.HandsFreeIntercomAnswer(connection)")]
		public void HandsFreeIntercomAnswer(ActiveConnection connection) {
            PhoneSystem.Root.HandsFreeIntercomAnswer(connection);
		}

		/// <summary>
		/// This is empty because the object owns nothing. Calling it or skipping it leaves
		/// PhoneSystem.Root untouched, so wrapping an instance in a using block changes nothing.
		/// </summary>
		public void Dispose() { }
    }
}
