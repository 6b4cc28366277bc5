using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Deprecated. Use PropertyFormatException instead.
    /// This exception is thrown if a Phone book number has a wrong format. Read the documentation
    /// on a phone number format.
    /// </summary>
    public class PhoneBookNumberFormatException : PropertyFormatException
    {
        /// <summary>
        /// Derives from PropertyFormatException, so a handler for that type also catches this one.
        /// </summary>
        public PhoneBookNumberFormatException()
        { }
    }
}
