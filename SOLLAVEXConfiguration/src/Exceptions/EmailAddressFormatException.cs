using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Deprecated. Use PropertyFormatException instead.
    /// Throws if and Email address is wrong in any function or property setter.
    /// Read the documentation about the Email address format.
    /// </summary>
    public class EmailAddressFormatException : PropertyFormatException
    {
        /// <summary>
        /// Derives from PropertyFormatException, so a handler for that type also catches this one.
        /// </summary>
        public EmailAddressFormatException()
        { }
    }
}
