using System.Linq;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// Probably you will never catch this exception because this is a very small subset of all errors which
    /// could occur when executing file operations (like copying a file).
    /// 
    /// This exception could be thrown when a file has a control sum which differ from the expected one.
    /// </summary>
    public class FileOperationException : PhoneSystemException
    {
        /// <summary>
        /// Base of InstallationFolderException, so catching this type also catches installation
        /// folder errors.
        /// </summary>
        public FileOperationException() { }
        public FileOperationException(string message) : base(message) { }
    }
}
