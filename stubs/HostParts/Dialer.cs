// Stand-in for the dialer, another plug-in of the same host, which is not here: the queue
// manager hands it the SIP engine and the log folder at its start and stops it at its stop.
namespace Dialer
{
    public static class VCEHostPlugin
    {
        public static VceNC.AutoPhoneMgr Engine { get; private set; }
        public static string LogPath { get; private set; }

        public static void EntryPoint(VceNC.AutoPhoneMgr engine, string logPath)
        {
            Engine = engine;
            LogPath = logPath;
        }

        public static void StopPlugin()
        {
            Engine = null;
            LogPath = null;
        }
    }
}
