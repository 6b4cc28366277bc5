using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Deprecated. Use PropertyFormatException instead.
    /// This exception is thrown if a Directory number is unspecified in a place which does not allow this.
    /// Read the documentation on a Directory number format.
    /// </summary>
    public class DNNameIsNotSpecified : PhoneSystemException
    {
        /// <summary>
        /// Derives from PhoneSystemException directly, not from PropertyFormatException, so format
        /// handlers miss it.
        /// </summary>
        public DNNameIsNotSpecified()
        { }
    }

}
