using System;
using System.Linq;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Represents a gateway parameter.
	/// </summary>
	public class GatewayParameter : IDisposable
	{
		#region Constructor

		private SOLLAVEX.Configuration.Interop.Wgwpar _myObj;

		internal GatewayParameter(SOLLAVEX.Configuration.Interop.Wgwpar myObj)
		{
			_myObj = myObj;
		}

		/// <summary>
		/// Interface is subject to change.
		/// </summary>
		internal SOLLAVEX.Configuration.Interop.Wgwpar NativeObject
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
			return Equals(obj as GatewayParameter);
		}

		public bool Equals(GatewayParameter a)
		{
			return this == a;
		}

		public static bool operator ==(GatewayParameter a, GatewayParameter b)
		{
			return Utility.HashEquals(a, b);
		}

		public static bool operator !=(GatewayParameter a, GatewayParameter b)
		{
			return !(a == b);
		}

		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			// The field is cleared even when it was already null, so repeated Dispose calls are
			// harmless. Property reads after disposal throw.
			_myObj = null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// All possible values of the parameter for outbound calls.
		/// </summary>
		public GatewayParameterValue[] PossibleValuesAsOutbound
		{
			get
			{
				// Keeps only outbound links whose value has a nonzero enabled flag. Each value is
				// looked up again by ID through PhoneSystem.Root. Every call returns a new array,
				// which is empty when no link matches.
				return _myObj.list_gwpar2parvalue_fkidgwpar.Where(x => x.linktype == ((int)ParameterValueLinkType.Outbound) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterValueById(x.fkidgwparvalue.ID)).ToArray();
			}
		}

		/// <summary>
		/// All possible values of the parameter for inbound calls.
		/// </summary>
		public GatewayParameterValue[] PossibleValuesAsInbound
		{
			get
			{
				// Same filter as the outbound list, with the inbound link type.
				return _myObj.list_gwpar2parvalue_fkidgwpar.Where(x => x.linktype == ((int)ParameterValueLinkType.Inbound) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterValueById(x.fkidgwparvalue.ID)).ToArray();
			}
		}

		/// <summary>
		/// All possible values of the parameter for Source ID.
		/// </summary>
		public GatewayParameterValue[] PossibleValuesAsSourceID
		{
			get
			{
				// Same filter as the outbound list, with the SourceID link type.
				return _myObj.list_gwpar2parvalue_fkidgwpar.Where(x => x.linktype == ((int)ParameterValueLinkType.SourceID) && x.fkidgwparvalue.enabled != 0).Select(x => PhoneSystem.Root.GetGatewayParameterValueById(x.fkidgwparvalue.ID)).ToArray();
			}
		}

		/// <summary>
		/// TRUE if the parameter can have a DID.
		/// </summary>
		public bool CanHaveDID
		{
			get
			{
				// The native flag is an integer; any nonzero value counts as true.
				return _myObj.canhavedid != 0;
			}
		}

		/// <summary>
		/// Description of the parameter.
		/// </summary>
		public string Description
		{
			get
			{
				return _myObj.description;
			}
		}

		/// <summary>
		/// Name of the parameter.
		/// </summary>
		public string Name
		{
			get
			{
				// Name reads the native value field, not a separate name field.
				return _myObj.value;
			}
		}

		#endregion
	}
}
