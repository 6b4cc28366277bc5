using System;
using System.Linq;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// External lines are numbers that 
	/// are part of the phone system that allow 
	/// external calls to reach the office either by DID mapping 
	/// or handle calls placed to line. If a call can be 
	/// placed to an external line it will ring until it is either 
	/// answered or times out.
	/// </summary>
	public class ExternalLine : DN
	{
		public static readonly ushort MaxFieldLengthAuthID			= 255;
		public static readonly ushort MaxFieldLengthAuthPassword	= 255;
		public static readonly ushort MaxFieldLengthExternalNumber	= 255;
		public static readonly ushort MaxFieldLengthOutboundCallerID= 255;
		public static readonly ushort MinSimultaneousCalls			= 0;
		public static readonly ushort MaxSimultaneousCalls			= 100;
		public static readonly ushort MinAnswerAfter				= 0;
		public static readonly ushort MaxAnswerAfter				= 1000;
		public static readonly ushort MaxFieldLengthDIDNumbers		= 255;
		public static readonly string RegexExternalNumber			= @"\s*[0-9]{1," + MaxFieldLengthExternalNumber + @"}\s*";
		public static readonly string RegexDIDNumbers				= @"^\s*(\d+(\s*-\s*\d+)?(\s*,\s*\d+(\s*-\s*\d+)?)*\s*)?$";

		private Interop.Wexternalline _myObj;
		private Gateway _myGateway;

		/// <summary>
		/// The base constructor reads myObj before the null fallback, so the argument must not be
		/// null.
		/// </summary>
		internal ExternalLine(Interop.Wexternalline myObj): base(myObj.fkiddn)
		{
			_myObj = myObj ?? new Interop.Wexternalline(null);
			_myObj.fkiddn = _myObj.fkiddn ?? this.NativeDN;

			// Rebinds the line to the wrapper's native gateway so both refer to the same object.
			_myGateway = Gateway.BuildEntity(_myObj.fkidgateway);
			_myObj.fkidgateway = _myGateway.NativeGateway;

			// Makes this line the only external line attached to the number.
			this.NativeDN.list_externalline_fkiddn = new[] { _myObj };
		}

		internal static ExternalLine CreateNew(Interop.Wgateway owner)
		{
			return new ExternalLine(new Interop.Wexternalline(null)
				{
					fkidgateway = owner
				});
		}

		[Obsolete("Do not use")]
		public OutboundRule[] GetOutboundRules()
		{
			return new OutboundRule[] { };
		}

		/// <summary>
		/// Creates new empty inbound rule
		/// </summary>
		/// <returns>inbound rule</returns>
		public ExternalLineRule CreateRoutingRule()
		{
			return ExternalLineRule.CreateNew(_myObj);
		}

		/// <summary>
		/// Updates internals from BRIVOLIA System database
		/// </summary>
		/// <returns>true if the record was update in BRIVOLIA System database</returns>
		public override bool Refresh()
		{
			return base.Refresh() && _myObj.refresh();
		}

		/// <summary>
		/// Saves all internals to BRIVOLIA System database
		/// </summary>
		public override void Save()
		{
			// Gateway, number and line are saved in one batch; the gateway goes first so the
			// line's link to it can be applied.
			using (var updater = new PhoneSystem.WBatchUpdater(String.Format("Save {2}.{0} - '{1}'", GetHashCode(), this.Number, GetType().Name)))
			{
				_myGateway.saveBatch(updater);
				this.saveDNBatch(updater);

				using (var result = DoSave(updater))
				{
					this.reloadDNBactch(result);
					// Rebuilt after commit so the wrapper matches the reloaded gateway link.
					_myGateway = Gateway.BuildEntity(_myObj.fkidgateway);
				}
			}
		}

		internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
		{
			updater.apply_changes(_myObj);
			var result = updater.Commit();

			result.ReloadFromBatch(_myObj);

			// Rules, calendars and calendar hours are reloaded in full because saving the line can
			// change them in the same batch.
			result.ReloadAllInBatch<Interop.Winboundrule>();
			result.ReloadAllInBatch<Interop.Wcalendar>();
			result.ReloadAllInBatch<Interop.Wcalendarhours>();

			return result;
		}

		public override void Delete()
		{
			using (var updater = new PhoneSystem.WBatchUpdater(String.Format("Save {2}.{0} - '{1}'", GetHashCode(), this.Number, GetType().Name)))
			{
				// Line, number and gateway are deleted together in one commit; the gateway is
				// removed along with its last line, and stays while other lines use it.
				_myObj.apply_delete(updater);

				NativeDN.apply_delete(updater);
				if (_myGateway.NativeGateway.list_externalline_fkidgateway.All(x => x.ID == _myObj.ID))
					_myGateway.deleteBatch(updater);

				updater.Commit();
			}
		}

		/// <summary>
		/// Routing rules of current line
		/// </summary>
		public ExternalLineRule[] RoutingRules
		{
			get
			{
				// Rules come back ordered by priority, whatever the stored order.
				return (_myObj.list_inboundrule_fkidexternalline ?? new Interop.Winboundrule[0])
					.OrderBy(x => x.priority)
					.Select(x => new ExternalLineRule(x))
					.ToArray();
			}
			set
			{
				_myObj.list_inboundrule_fkidexternalline = value != null ? value.Select(x => x.NativeObject).ToArray() : null;
			}
		}

		/// <summary>
		/// Connection to the Gateway
		/// </summary>
		public Gateway Gateway
		{
			get
			{
				return _myGateway;
			}
			// Null is not accepted; reading NativeGateway from it throws.
			set
			{
				_myGateway = value;
				_myObj.fkidgateway = value.NativeGateway;
			}
		}

		/// <summary>
		/// Comma separated list of Direct Inward Dialing numbers
		/// </summary>
		public string DIDNumbers
		{
			get
			{
				return _myObj.didnumbers;
			}
			set
			{
				_myObj.didnumbers = value;
			}
		}

		/// <summary>
		/// (!) Not used.
		/// </summary>
		public int AnswerAfter
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Routing rules are applied for incoming/outgoing phone calls.
		/// </summary>
		public DirectionType Direction
		{
			get
			{
				return (DirectionType)_myObj.direction;
			}
			set
			{
				_myObj.direction = (int)value;
			}
		}

		/// <summary>
		/// Number of simultaneous calls allowed
		/// </summary>
		public int SimultaneousCalls
		{
			get
			{
				return _myObj.maxcalls;
			}
			// No range check here; the Min and Max constants above are not applied.
			set
			{
				_myObj.maxcalls = value;
			}
		}

		/// <summary>
		/// Caller ID for outbound calls
		/// </summary>
		public string OutboundCallerID
		{
			get
			{
				return _myObj.outcid;
			}
			set
			{
				_myObj.outcid = value;
			}
		}

		/// <summary>
		/// External number
		/// </summary>
		public string ExternalNumber
		{
			get
			{
				return _myObj.linenumber;
			}
			set
			{
				_myObj.linenumber = value;
			}
		}

		/// <summary>
		/// Account information
		/// </summary>
		public string AuthPassword
		{
			get
			{
				return _myObj.authpswd;
			}
			set
			{
				_myObj.authpswd = value;
			}
		}

		/// <summary>
		/// Account information
		/// </summary>
		public string AuthID
		{
			get
			{
				return _myObj.authid;
			}
			set
			{
				_myObj.authid = value;
			}
		}

		/// <summary>
		/// Easy representation
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Shows the gateway when one is set, otherwise the number's own text.
			return Gateway != null ? Gateway.ToString() : base.ToString();
		}
	}
}
