using System;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Wraps one record linking a gateway to a parameter and its chosen value.
	/// </summary>
	public class GatewayParameterBinding: IDisposable
	{
		private Interop.Wgwpar2gateway _myObj;

		internal GatewayParameterBinding(Interop.Wgwpar2gateway myObj)
		{
			_myObj = myObj;
		}
		internal Interop.Wgwpar2gateway NativeObject
		{
			get
			{
				return _myObj;
			}
		}
		/// <summary>
		/// The new binding is tied to the given gateway but not yet saved.
		/// </summary>
		internal static GatewayParameterBinding CreateNew(Interop.Wgateway owner)
		{
			return new GatewayParameterBinding(new Interop.Wgwpar2gateway(null)
				{
					fkidgateway = owner
				});
		}

		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
		}

		/// <summary>
		/// Must be assigned only if the FkIDGwParValue is "NULL" because there is no suitable value, 
		/// this parameter is available only if the FkIDGwPar is “PARMGW_UPDATECODE_20/30” or “PARMGW_UPDATECODE_30/30” and 
		/// it is available only for "VoIP gateway".
		/// </summary>
		public string Custom
		{
			get
			{
				return _myObj.customvalue;
			}
			set
			{
				_myObj.customvalue = value;
			}
		}

		/// <summary>
		/// This parameter is available only if the FkIDGwPar is “PARMGW_UPDATECODE_20/30” or “PARMGW_UPDATECODE_30/30” 
		/// and it is available only for "VoIP gateway"
		/// </summary>
		public GatewayParameterValue Value
		{
			get
			{
				// A known value from the root is preferred; otherwise the raw record is wrapped. A
				// null link yields null.
				if (_myObj.fkidgwparvalue == null)
				{
					return null;
				}
				return PhoneSystem.Root.GetGatewayParameterValueById(_myObj.fkidgwparvalue.ID) ?? new GatewayParameterValue(_myObj.fkidgwparvalue);
			}
			set
			{
				// Null clears the link, after which reading Value returns null.
				_myObj.fkidgwparvalue = value != null ? value.NativeObject : null;
			}
		}

		public GatewayParameter Param
		{
			get
			{
				// Same lookup as Value: the root's shared object first, then a wrapper of the raw
				// record.
				return PhoneSystem.Root.GetGatewayParameterById(_myObj.fkidgwpar.ID) ?? new GatewayParameter(_myObj.fkidgwpar);
			}
			set
			{
				_myObj.fkidgwpar = value != null ? value.NativeObject : null;
			}
		}
	}
}
