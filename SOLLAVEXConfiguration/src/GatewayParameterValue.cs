using System;
using System.Linq;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Represents a possible value for a gateway parameter.
	/// </summary>
	public class GatewayParameterValue : IDisposable
	{
		#region Constructor

		private SOLLAVEX.Configuration.Interop.Wgwparvalue _myObj;

		internal GatewayParameterValue(SOLLAVEX.Configuration.Interop.Wgwparvalue myObj)
		{
			_myObj = myObj;
		}

		/// <summary>
		/// Interface is subject to change.
		/// </summary>
		internal SOLLAVEX.Configuration.Interop.Wgwparvalue NativeObject
		{
			get
			{
				return _myObj;
			}
		}

		#endregion

		#region Method

		public override int GetHashCode()
		{
			return _myObj.ID;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as GatewayParameterValue);
		}

		public bool Equals(GatewayParameterValue a)
		{
			return this == a;
		}

		public static bool operator ==(GatewayParameterValue a, GatewayParameterValue b)
		{
			return Utility.HashEquals(a, b);
		}

		public static bool operator !=(GatewayParameterValue a, GatewayParameterValue b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Returns an array of parameters which could use this parameter value as source ID.
		/// </summary>
		/// <returns>Gateway parameters</returns>
		public GatewayParameter[] GetCorrespondingParametersForSourceID()
		{
			// Walks the links from the value side. The enabled test reads the link's value, not
			// the parameter. Each parameter is looked up by ID through PhoneSystem.Root, and the
			// array is empty when nothing matches.
			return _myObj.list_gwpar2parvalue_fkidgwparvalue.Where(x => x.linktype == ((int)ParameterValueLinkType.SourceID) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterById(x.fkidgwpar.ID)).ToArray();
		}

		/// <summary>
		/// Returns an array of parameters which could use this parameter value as inbound.
		/// </summary>
		/// <returns>Gateway parameters</returns>
		public GatewayParameter[] GetCorrespondingParametersForInbound()
		{
			// Same filter as the SourceID list, with the Inbound link type.
			return _myObj.list_gwpar2parvalue_fkidgwparvalue.Where(x => x.linktype == ((int)ParameterValueLinkType.Inbound) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterById(x.fkidgwpar.ID)).ToArray();
		}

		/// <summary>
		/// Returns an array of parameters which could use this parameter value as outbound.
		/// </summary>
		/// <returns>Gateway parameters</returns>
		public GatewayParameter[] GetCorrespondingParametersForOutbound()
		{
			// Same filter as the SourceID list, with the Outbound link type.
			return _myObj.list_gwpar2parvalue_fkidgwparvalue.Where(x => x.linktype == ((int)ParameterValueLinkType.Outbound) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterById(x.fkidgwpar.ID)).ToArray();
		}

		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			// Cleared unconditionally, so a second Dispose is harmless; later member access
			// throws.
			_myObj = null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Description of the parameter value
		/// </summary>
		public string Description
		{
			get
			{
				return _myObj.description;
			}
		}

		/// <summary>
		/// Name of the parameter value.
		/// </summary>
		public string Name
		{
			get
			{
				// Name reads the native value field.
				return _myObj.value;
			}
		}

		#endregion
	}
}
