using System;
using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Parent class for all exceptions exceptions in the TCXPSCom API. Catch it to catch
    /// any error in your applications.
    ///
    /// Normally an error code is returned to the caller, but sometimes an exceptions is thrown in
    /// managed environment (in C# for example).
    /// </summary>
    public class PhoneSystemException : Exception
    {
        /// <summary>
        /// Base of every exception type here, so one catch clause covers them all.
        /// </summary>
        public PhoneSystemException() { }
        public PhoneSystemException(string message) : base(message) { }
    }

    /// <summary>
    /// Deprecated. Use PhoneSystemException instead.
    /// This exception is thrown in some functions if an IP address in a wrong format.
    /// Read the documentation on an IP address format.
    /// </summary>
    public class IPAddressFormatException : PhoneSystemException
    {
        /// <summary>
        /// Carries no message; the type itself tells the caller what went wrong.
        /// </summary>
        public IPAddressFormatException() { }
    }
}
