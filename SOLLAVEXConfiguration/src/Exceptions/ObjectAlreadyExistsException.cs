/*
 * Defines an exception raised with a message, derived from PhoneSystemException.
 */
using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    public class ObjectAlreadyExistsException : PhoneSystemException
    {
        public ObjectAlreadyExistsException(string message):base(message) { }
    }
}
