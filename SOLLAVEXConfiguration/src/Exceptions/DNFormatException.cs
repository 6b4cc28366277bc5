using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Deprecated. Use PropertyFormatException instead.
    /// This exception is thrown if a Directory number has a wrong format. Read the documentation
    /// on a DN number format.
    /// </summary>
    public class DNFormatException:PropertyFormatException
    {
        /// <summary>
        /// Derives from PropertyFormatException, so a handler for that type also catches this one.
        /// </summary>
        public DNFormatException()
        { }
    }
}
