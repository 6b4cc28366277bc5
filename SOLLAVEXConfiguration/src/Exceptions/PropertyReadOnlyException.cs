using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown if trying to set a property which is marked as read-only
    /// </summary>
    public class PropertyReadOnlyException : PhoneSystemException
    {
        /// <summary>
        /// Thrown by Parameter.Save, as its documentation lists.
        /// </summary>
        public PropertyReadOnlyException()
        { }
    }
}
