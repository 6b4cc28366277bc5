using SOLLAVEX.Configuration;

namespace SOLLAVEX.Configuration.Exceptions
{
    /// <summary>
    /// This exception is thrown if you are trying to read or write a file with absolute path
    /// but your module is not installed. The SOLLAVEX.Configuration.CallInformation.InstallationModulesFolder
    /// property keeps the root folder where the phone system is installed. Your application could be
    /// installed anywhere. You can not just use some absolute filenames.
    /// </summary>
    public class InstallationFolderException : FileOperationException
    {
        /// <summary>
        /// Derives from FileOperationException, so handlers for file errors catch this one too.
        /// </summary>
        public InstallationFolderException() : base() { }
        public InstallationFolderException(string message) : base(message) { }
    }
}
