using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown if EnforceLicense key fails and EnforceException is set to true
    /// </summary>
    public class ENLParameterException : PhoneSystemException
    {
        /// <summary>
        /// Only a message constructor exists, so the reason for the failure always has to be given.
        /// </summary>
        public ENLParameterException(string message): base(message) {}
    }
}
