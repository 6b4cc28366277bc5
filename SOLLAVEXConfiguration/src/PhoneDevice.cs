using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Phone Device class.  A wrapper around <see cref="SOLLAVEX.Configuration.Interop.Wextdevice"/>.
    /// Phone Devices are owned by BRIVOLIA <see cref="SOLLAVEX.Configuration.Extension"/> s, and in BRIVOLIA v14 this
    /// means <see cref="SOLLAVEX.Configuration.ResourceManager"/> or a <see cref="SOLLAVEX.Configuration.DN"/>.
    /// </summary>
    public class PhoneDevice : IDisposable
    {
        /// <summary>
        /// Default regex to match <see cref="MAC"/> address.
        /// </summary>
        public static readonly string RegexMACAddress = @"^\s*[0-9a-fA-F]{12}\s*$";
        /// <summary>
        /// Default regex to match IP address.
        /// </summary>
        public static readonly string RegexIP = @"^\s*(?<num1>0*(25[0-5])|(2[0-4][0-9])|(1[0-9]{2})|([1-9][0-9])|[0-9])\.(?<num2>0*(25[0-5])|(2[0-4][0-9])|(1[0-9]{2})|([1-9][0-9])|[0-9])\.(?<num3>0*(25[0-5])|(2[0-4][0-9])|(1[0-9]{2})|([1-9][0-9])|[0-9])\.(?<num4>0*(25[0-5])|(2[0-4][0-9])|(1[0-9]{2})|([1-9][0-9])|[0-9])\s*$";

        /// <summary>
        /// Maximum length of <see cref="TemplateFilename"/>
        /// </summary>
        public static readonly ushort MaxFieldLengthTemplateFilename = 255;
        /// <summary>
        /// Maximum length of <see cref="ProvisioningFilename"/>
        /// </summary>
        public static readonly ushort MaxFieldLengthProvisioningFilename = 255;
        /// <summary>
        /// Maximum length of <see cref="ProvisioningFilename2"/>
        /// </summary>
        public static readonly ushort MaxFieldLengthProvisioningFilename2 = 255;
        /// <summary>
        /// Maximum length of <see cref="MAC"/>
        /// </summary>
        public static readonly ushort MaxFieldLengthDeviceMAC = 12;

        /// <summary>
        /// Wrapped native record. Dispose sets it to null and no member checks it, so a disposed
        /// wrapper must not be used again.
        /// </summary>
        private Wextdevice _myObj = null;

        internal PhoneDevice(Wextdevice myObj) { _myObj = myObj; }

        /// <summary>
        /// Builds a new native device already linked to its owning extension. Nothing is stored
        /// until the owner saves it.
        /// </summary>
        internal static PhoneDevice CreateNew(Wextension owner)
        {
            return new PhoneDevice(new Wextdevice() { fkidextension = owner });
        }

        /// <summary>
        /// Gets wrapped <see cref="SOLLAVEX.Configuration.Interop.Wextdevice"/>.
        /// </summary>
        internal Wextdevice NativeObject { get { return _myObj; } }

        #region Obsolete method/property support

        /// <summary>
        /// Gets BLF field by number
        /// </summary>
        [Obsolete("Use Settings property to store and retrieve additional data")]
        public BusyLampField GetBlfByNumber(int number) { return null; }
        /// <summary>
        /// Creates a new BLF field for this object.
        /// </summary>
        [Obsolete("Use Settings property to store and retrieve additional data")]
        public BusyLampField CreateBusyLampField() { return new BusyLampField(); }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The hash is the native record's ID, so wrappers over the same record hash alike. Calling
        /// this after Dispose throws NullReferenceException.
        /// </summary>
        public override int GetHashCode() { return _myObj.ID; }
        /// <summary>
        /// Routes through operator ==, so every equality form shares the one rule in
        /// Utility.HashEquals.
        /// </summary>
        public bool Equals(PhoneDevice a) { return this == a; }
        /// <summary>
        /// 'as' turns an argument of any other type into null before the comparison.
        /// </summary>
        public override bool Equals(object a) { return Equals(a as PhoneDevice); }
        public static bool operator ==(PhoneDevice a, PhoneDevice b) { return Utility.HashEquals(a, b); }
        public static bool operator !=(PhoneDevice a, PhoneDevice b) { return !(a == b); }
        /// <summary>
        /// Explicit implementation: callers must cast to IDisposable or use a using block to
        /// release the native object.
        /// </summary>
        void IDisposable.Dispose()
        {
            // The guard makes a second Dispose call a no-op.
            if (_myObj != null) { _myObj.Dispose(); }
            _myObj = null;
        }
        #endregion

        /// <summary>
        /// Busy lamp fields are no longer stored here; always returns an empty array and ignores assignments.
        /// </summary>
        [Obsolete("Use Settings property to store additional data")]
        public BusyLampField[] BusyLampFields
        {
            // Each read returns a new empty array, and the setter discards its value.
            get { return new BusyLampField[0] { }; }
            set { }
        }

        /// <summary>
        /// Get or set the unified registration properties ("pv_settings")
        /// 
        /// Unified registration properties are implementation specific name/value pairs of varying types separated in the form:
        ///   Name1: value1\r\nName2: value2\r\n
        /// Another operation which may affect this property is applying a template.  If a template is applied successfully to a resource,
        /// it will replace all properties in this property.
        /// </summary>
        public string Settings
        {
            // Kept as the "pv_settings" entry of the native parameter list rather than a dedicated
            // field. Applying a template may replace it entirely.
            get { return ParamListHolder.GetFreeString(_myObj, "pv_settings"); }
            set { ParamListHolder.SetFreeString(_myObj, "pv_settings", value); }
        }

        /// <summary>
        /// Get or set the name of an optional 2nd configuration file ("filename2")
        /// </summary>
        public string ProvisioningFilename2
        {
            get { return _myObj.filename2; }
            set { _myObj.filename2 = value; }
        }

        /// <summary>
        /// Get or set the name of the associated configuration file ("filename1")
        /// </summary>
        public string ProvisioningFilename
        {
            get { return _myObj.filename1; }
            set { _myObj.filename1 = value; }
        }

        /// <summary>
        /// Get or set the name option template file used in the provisioning file [e.g. "Grandstream_BuiltinA.txt"] ("templateused")
        /// </summary>
        public string TemplateFilename
        {
            get { return _myObj.templateused; }
            set { _myObj.templateused = value; }
        }
        /// <summary>
        /// Get the hexadecimal represention of the phone's <see cref="Interface"/>
        /// </summary>
        public string HexInterface
        {
            // Reads the same interface1 field as Interface and returns it unchanged.
            get { return _myObj.interface1; }
        }

        /// <summary>
        /// Get or set IP address of the device represented this instance in "dotted-quad" notation ["203.0.113.4", IPV4]
        /// </summary>
        public string Interface
        {
            get { return _myObj.interface1; }
            // Not checked against RegexIP here. Callers validate the value before assigning it.
            set { _myObj.interface1 = value; }
        }

        /// <summary>
        /// Get or set the MAC address of the phone ["001D342C149A", without separators]("macaddress")
        /// </summary>
        public string MAC
        {
            get { return _myObj.macaddress; }
            // Not checked against RegexMACAddress or MaxFieldLengthDeviceMAC here. Callers
            // validate the value before assigning it.
            set { _myObj.macaddress = value; }
        }
    }
}
