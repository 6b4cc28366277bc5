/*
 * Lists connection states numbered from 0, so an unset ConnectionStatus reads as Undefined.
 */
namespace SOLLAVEX.Configuration
{
    public enum ConnectionStatus
    {
        Undefined,
        Dialing,
        Ringing,
        Connected,
        Hold,
        Held
    }
}
