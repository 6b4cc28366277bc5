using System;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Represents an individual registrar record.
	/// </summary>
	public class RegistrarRecord : IDisposable
	{
		#region Constructor

		private SOLLAVEX.Configuration.Interop.Wregistration _myobj;

		internal RegistrarRecord(SOLLAVEX.Configuration.Interop.Wregistration myobj)
		{
			_myobj = myobj;
		}

		#endregion

		#region Method

		public override string ToString()
		{
			try
			{
				// Reading DN or the other properties can throw, for example after Dispose has set
				// _myobj to null. The catch turns any failure into text, so ToString itself never
				// throws.
				return string.Format("RegistrarRecord: DN={0} UA={1} Source={2}", DN.ToString(), UserAgent, SourceAddress);
			}
			catch (Exception ex)
			{
				return "RegistrarRecord: " + ex.ToString();
			}
		}

		public override int GetHashCode()
		{
			// The hash is the native record ID, and equality goes through Utility.HashEquals. This
			// throws once the record has been disposed.
			return _myobj.ID;
		}

		public bool Equals(RegistrarRecord a)
		{
			return this == a;
		}

		public override bool Equals(object a)
		{
			return Equals(a as RegistrarRecord);
		}

		public static bool operator ==(RegistrarRecord a, RegistrarRecord b)
		{
			return Utility.HashEquals(a, b);
		}

		public static bool operator !=(RegistrarRecord a, RegistrarRecord b)
		{
			return !(a == b);
		}

		void IDisposable.Dispose()
		{
			if (_myobj != null)
			{
				_myobj.Dispose();
				// Clearing the field makes a second Dispose call do nothing.
				_myobj = null;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The expiration time of the registration.
		/// </summary>
		public DateTime Expires
		{
			get
			{
				return _myobj.expires;
			}
		}

		/// <summary>
		/// The registering extension.
		/// </summary>
		public DN DN
		{
			get
			{
				// Builds a new DN from dnid on every read.
				return SOLLAVEX.Configuration.DN.BuildEntity(_myobj.dnid);
			}
		}

		/// <summary>
		/// The IP address from which the registration originates.
		/// </summary>
		public string SourceAddress
		{
			get
			{
				return _myobj.sourceAddress;
			}
		}

		/// <summary>
		/// The user agent of the device physically registered.
		/// </summary>
		public string UserAgent
		{
			get
			{
				return _myobj.userAgent;
			}
		}

		/// <summary>
		/// The contact SIP URI sent by the registering device.
		/// </summary>
		public string Contact
		{
			get
			{
				return _myobj.contact;
			}
		}

		#endregion
	}
}
