/*
 * Enumerates two busy-detection sources numbered 1 and 2, so the default value 0 names neither.
 */
namespace SOLLAVEX.Configuration
{
	public enum BusyDetectionType
    {
        UsePhoneStatus = 1,
        UsePBXStatus = 2
    }
}
