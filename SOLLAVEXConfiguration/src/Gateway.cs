/*
 * Wraps one native gateway record. Its parameter bindings come from one native list and are split
 * into three lazily built lists by paramtype (0 source identification, 1 outbound, 2 inbound); the
 * external lines also form a lazily built list. Edits to those lists stay in the wrappers until
 * ApplyParameters writes them back with their type codes, which Save and saveBatch both do first.
 * Refresh and Save clear the caches and recreate them, so they are read again from the native
 * record. BuildEntity returns a VoipProvider instead when the record carries provider entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	public class Gateway : IDisposable
	{
		/// <summary>
		/// Never null while the object is in use: the constructor substitutes an empty Wgateway for
		/// null. Dispose sets it to null.
		/// </summary>
		private Wgateway _myObj;
		/// <summary>
		/// These caches are replaced by InitLazyData, so a list built earlier is detached from the
		/// object.
		/// </summary>
		private Lazy<List<GatewayParameterBinding>> _inboundParams;
		private Lazy<List<GatewayParameterBinding>> _outboundParams;
		private Lazy<List<GatewayParameterBinding>> _sourceIdParams;
		private Lazy<List<ExternalLine>> _lines;

		internal Gateway(Wgateway myObj)
		{
			_myObj = myObj ?? new Wgateway();
			InitLazyData();
		}

		/// <summary>
		/// The factories read _myObj only on the first access to Value, not here, so after a
		/// refresh they see the reloaded data. A null native list yields an empty list.
		/// </summary>
		protected void InitLazyData()
		{
			_sourceIdParams = new Lazy<List<GatewayParameterBinding>>(() =>
			{
				if (_myObj.list_gwpar2gateway_fkidgateway != null)
				{
					return _myObj.list_gwpar2gateway_fkidgateway.Where(x => x.paramtype == 0).Select(x => new GatewayParameterBinding(x)).ToList();
				}
				return new List<GatewayParameterBinding>();
			});
			_inboundParams = new Lazy<List<GatewayParameterBinding>>(() =>
			{
				if (_myObj.list_gwpar2gateway_fkidgateway != null)
				{
					return _myObj.list_gwpar2gateway_fkidgateway.Where(x => x.paramtype == 2).Select(x => new GatewayParameterBinding(x)).ToList();
				}
				return new List<GatewayParameterBinding>();
			});
			_outboundParams = new Lazy<List<GatewayParameterBinding>>(() =>
			{
				if (_myObj.list_gwpar2gateway_fkidgateway != null)
				{
					return _myObj.list_gwpar2gateway_fkidgateway.Where(x => x.paramtype == 1).Select(x => new GatewayParameterBinding(x)).ToList();
				}
				return new List<GatewayParameterBinding>();
			});
			_lines = new Lazy<List<ExternalLine>>(() =>
			{
				if (_myObj.list_externalline_fkidgateway != null)
				{
					return _myObj.list_externalline_fkidgateway.Select(x => new ExternalLine(x)).ToList();
				}
				return new List<ExternalLine>();
			});
		}

		internal static Gateway CreateNew()
		{
			return new Gateway(new Wgateway());
		}

		internal Wgateway NativeGateway
		{
			get { return _myObj; }
		}

		internal Gateway(ParamListHolder l)
			: this(new Wgateway(l))
		{
		}

		public ExternalLine[] GetExternalLines()
		{
			// Returns a copy; changing the array does not change the cached list.
			return _lines.Value.ToArray();
		}

		public OutboundRule[] GetOutboundRules()
		{
			// Always returns an empty array.
			return new OutboundRule[0];
		}

		public virtual bool Refresh()
		{
			// The caches are reset before the native refresh, but their factories run later, so
			// they read the refreshed data. Unsaved edits to the parameter lists are discarded.
			DisposeLazyData();
			InitLazyData();
			return _myObj.refresh();
		}

		protected void DisposeLazyData()
		{
			// Only lists that have already been built are touched, so no factory runs just to be
			// cleared. Items are removed, not disposed.
			if (_inboundParams.IsValueCreated)
			{
				DisposeList(_inboundParams.Value);
			}
			if (_outboundParams.IsValueCreated)
			{
				DisposeList(_outboundParams.Value);
			}
			if (_sourceIdParams.IsValueCreated)
			{
				DisposeList(_sourceIdParams.Value);
			}
			if (_lines.IsValueCreated)
			{
				_lines.Value.Clear();
			}
		}

		private void DisposeList(List<GatewayParameterBinding> lst)
		{
			lst.Clear();
		}

		public virtual void Save()
		{
			// The parameter edits must be merged into the native record before the batch saves it.
			// The caches are rebuilt after the reloads so that they mirror the stored state.
			ApplyParameters();
			using (var batch = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
			{
				batch.ReloadFromBatch(_myObj);

				batch.ReloadAllInBatch<Wexternalline>();
				batch.ReloadAllInBatch<Winboundrule>();
				batch.ReloadAllInBatch<Wcalendar>();
				batch.ReloadAllInBatch<Wcalendarhours>();

				DisposeLazyData();
				InitLazyData();
			}
		}

		/// <summary>
		/// Batch counterpart of Save: it merges parameters and passes the native record to the
		/// given updater. No reload or cache reset happens here.
		/// </summary>
		internal virtual void saveBatch(PhoneSystem.WBatchUpdater updater)
		{
			ApplyParameters();
			_myObj.apply_changes(updater);
		}

		internal virtual void deleteBatch(PhoneSystem.WBatchUpdater updater)
		{
			_myObj.apply_delete(updater);
		}

		/// <summary>
		/// Reading Value on all three lazies builds any list not yet built. The native list is
		/// rebuilt in the order inbound, outbound, source identification, and each paramtype is
		/// overwritten, so a binding read as inbound (2) and assigned to OutboundParams is saved as
		/// 1. Bindings in none of the three lists are left out.
		/// </summary>
		protected void ApplyParameters()
		{
			List<Wgwpar2gateway> lst = new List<Wgwpar2gateway>();
			foreach (var item in _inboundParams.Value.Select(x => x.NativeObject))
			{
				item.paramtype = 2;
				lst.Add(item);
			}
			foreach (var item in _outboundParams.Value.Select(x => x.NativeObject))
			{
				item.paramtype = 1;
				lst.Add(item);
			}
			foreach (var item in _sourceIdParams.Value.Select(x => x.NativeObject))
			{
				item.paramtype = 0;
				lst.Add(item);
			}
			_myObj.list_gwpar2gateway_fkidgateway = lst.ToArray();
		}

		public virtual void Delete()
		{
			using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
			{
			}
		}

		/// <summary>
		/// The new binding is not added to any list. It must be assigned through InboundParams,
		/// OutboundParams or SourceIdentification to be saved by ApplyParameters.
		/// </summary>
		public GatewayParameterBinding CreateGatewayParameterBinding()
		{
			return GatewayParameterBinding.CreateNew(_myObj);
		}

		public override int GetHashCode()
		{
			return _myObj.ID;
		}

		public override bool Equals(object a)
		{
			// A non-Gateway argument becomes null through the cast before the comparison.
			return Utility.HashEquals(a as Gateway, this);
		}

		public static bool operator ==(Gateway a, Gateway b)
		{
			return Utility.HashEquals(a, b);
		}

		public static bool operator !=(Gateway a, Gateway b)
		{
			return !(a == b);
		}

		/// <summary>
		/// _myObj is nulled before DisposeLazyData, which works because that method checks
		/// IsValueCreated and never runs a factory that would read _myObj.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
			DisposeLazyData();
		}

		/// <summary>
		/// These length limits, like the port and line bounds below, are not checked by the setters
		/// in this class.
		/// </summary>
		public static readonly ushort MaxFieldLengthTemplateFilename = 255;

		public static readonly ushort MaxFieldLengthName = 255;
		public static readonly ushort MaxFieldLengthHost = 255;
		public static readonly ushort MaxFieldLengthOutboundCallerID = 255;

		public static readonly ushort MaxFieldLengthVariableChoicesName = 255;
		public static readonly ushort MaxFieldLengthVariableChoicesValue = 255;

		public Dictionary<string, string> VariableChoices
		{
			// A new dictionary is built on each read, so edits to it are stored only when it is
			// assigned back. Duplicate varname entries make ToDictionary throw an
			// ArgumentException.
			get { return _myObj.list_gatewaytplvalue_fkidgateway == null ? new Dictionary<string, string>() : _myObj.list_gatewaytplvalue_fkidgateway.ToDictionary(x => x.varname, x => x.varvalue); }
			set
			{
				// Each pair becomes a template-value record tied to this gateway; assigning null
				// stores null.
				_myObj.list_gatewaytplvalue_fkidgateway = value != null
				                                          	? value.Select(x => BuildWgatewaytplvalue(x.Key, x.Value)).
				                                          	  ToArray()
				                                          	: null;
			}
		}

		private Wgatewaytplvalue BuildWgatewaytplvalue(string key, string value)
		{
			return new Wgatewaytplvalue {fkidgateway = _myObj, varname = key, varvalue = value};
		}

		public Codec[] Codecs
		{
			get
			{
				// Links are ordered by priority and each is resolved to a codec through
				// PhoneSystem.Root by the codec's ID.
				return _myObj.list_codec2gateway_fkidgateway == null ? new Codec[0] : _myObj.list_codec2gateway_fkidgateway.OrderBy(x => x.priority).Select(
					x => PhoneSystem.Root.GetCodecById(x.fkidcodec.ID)).ToArray();
			}
			set
			{
				// One counter is shared by reference across all BuildWcodec2Gateway calls in array
				// order.
				int priority = 0;
				_myObj.list_codec2gateway_fkidgateway = value != null
				                                        	? value.Select(x => x.BuildWcodec2Gateway(_myObj, ref priority)).ToArray()
				                                        	: null;
			}
		}

		public GatewayParameterBinding[] OutboundParams
		{
			get { return _outboundParams.Value.ToArray(); }
			// The list is cleared before AddRange, so assigning null empties it and then throws an
			// ArgumentNullException.
			set
			{
				_outboundParams.Value.Clear();
				_outboundParams.Value.AddRange(value);
			}
		}

		public GatewayParameterBinding[] InboundParams
		{
			get { return _inboundParams.Value.ToArray(); }
			set
			{
				_inboundParams.Value.Clear();
				_inboundParams.Value.AddRange(value);
			}
		}

		public GatewayParameterBinding[] SourceIdentification
		{
			get { return _sourceIdParams.Value.ToArray(); }
			set
			{
				_sourceIdParams.Value.Clear();
				_sourceIdParams.Value.AddRange(value);
			}
		}

		public MatchingStrategyType MatchingStrategy
		{
			get { return (MatchingStrategyType)_myObj.mathstrategy; }
			set { _myObj.mathstrategy = (int)value; }
		}

		public bool DestNumberInRemotePartyIDCalled
		{
			get { return _myObj.destnumberin_rpid_called != 0; }
			set { _myObj.destnumberin_rpid_called = value ? 1 : 0; }
		}

		public bool DestNumberInRequestLineURI
		{
			get { return _myObj.destnumberin_reqlineuri != 0; }
			set { _myObj.destnumberin_reqlineuri = value ? 1 : 0; }
		}

		public bool DestNumberInTo
		{
			get { return _myObj.destnumberin != 0; }
			set { _myObj.destnumberin = value ? 1 : 0; }
		}

		public GatewayType Type
		{
			get { return (GatewayType)_myObj.gatewaytype; }
			set { _myObj.gatewaytype = (int)value; }
		}

		public RequireRegistrationForType RequireRegistrationFor
		{
			get { return (RequireRegistrationForType)_myObj.requireauthfor; }
			set { _myObj.requireauthfor = (int)value; }
		}

		public bool UseIPInContact
		{
			get { return _myObj.useipincontact != 0; }
			set { _myObj.useipincontact = value ? 1 : 0; }
		}

		public string OutboundCallerID
		{
			get { return _myObj.outcid; }
			set { _myObj.outcid = value; }
		}

		public bool SupportReplaces
		{
			get { return _myObj.issupportreplaces != 0; }
			set { _myObj.issupportreplaces = value ? 1 : 0; }
		}

		public bool SupportReinvite
		{
			get { return _myObj.issupportreinvite != 0; }
			set { _myObj.issupportreinvite = value ? 1 : 0; }
		}

		public bool EnableSRTP
		{
			get { return _myObj.use_srtp != 0; }
			set { _myObj.use_srtp = value ? 1 : 0; }
		}

		public bool DeliverAudio
		{
			get { return _myObj.isbindtoms != 0; }
			set { _myObj.isbindtoms = value ? 1 : 0; }
		}

		public bool Internal
		{
			get { return _myObj.isinternal != 0; }
			set { _myObj.isinternal = value ? 1 : 0; }
		}

		/// <summary>
		/// Both pairs of bounds are inclusive limits that Port and Lines do not enforce.
		/// </summary>
		public static readonly ushort MinPort = 1;
		public static readonly ushort MaxPort = 65534;

		public static readonly ushort MinLines = 1;
		public static readonly ushort MaxLines = 50;

		public int Lines
		{
			get { return _myObj.maxlines; }
			set { _myObj.maxlines = value; }
		}

		public int Port
		{
			get { return _myObj.port; }
			set { _myObj.port = value; }
		}

		public string Host
		{
			get { return _myObj.host; }
			set { _myObj.host = value; }
		}

		public string Name
		{
			get { return _myObj.name; }
			set { _myObj.name = value; }
		}

		public string TemplateFilename
		{
			get { return _myObj.model; }
			set { _myObj.model = value; }
		}

		/// <summary>
		/// Null gives null. A non-empty provider list gives a VoipProvider built from its first
		/// entry, otherwise a plain Gateway. The provider list must not be null, because its Length
		/// is read directly.
		/// </summary>
		internal static Gateway BuildEntity(Wgateway obj)
		{
			if (obj == null)
			{
				return null;
			}
			if (obj.list_provider_fkidgateway.Length > 0)
			{
				return new VoipProvider(obj.list_provider_fkidgateway[0]);
			}
			return new Gateway(obj);
		}

		/// <summary>
		/// Returns Name as stored, which may be null.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
