using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// The parent class for all exceptions which are thrown if a property has a wrong format.
    /// </summary>
    public class PropertyFormatException : PhoneSystemException
    {
        /// <summary>
        /// Subclasses that carry no message use this constructor.
        /// </summary>
        public PropertyFormatException() : base() { }

        public PropertyFormatException(string message) : base(message) { }
    }
}
