using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown if trying to save an object but there are server errors.
    /// </summary>
    public class ObjectSavingException : PhoneSystemException
    {
        public ObjectSavingException()
        {
        }

        /// <summary>
        /// Passes the server error text on as the exception message.
        /// </summary>
        public ObjectSavingException(string msg):base(msg)
        { }
    }
}
