using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Deprecated. Use PropertyFormatException instead.
    /// Throws if a MAC address is in a wrong format.
    /// Read the documentation about the MAC address format.
    /// </summary>
    public class MACAddressFormatException : PropertyFormatException
    {
        /// <summary>
        /// Derives from PropertyFormatException, so a handler for that type also catches this one.
        /// </summary>
        public MACAddressFormatException()
        { }
    }
}
