using SOLLAVEX.Configuration;
using Xunit;

namespace Backend.Tests.Config
{
    /// <summary>
    /// Connects PhoneSystem (a process-wide singleton) once to the in-memory store stand-in, with
    /// one tenant and the call-control endpoint parameters set. Every test class that touches
    /// PhoneSystem joins the "PhoneSystem" collection, so they never run at the same time.
    /// </summary>
    public sealed class StoreFixture
    {
        public const string Host = "127.0.0.1";
        public const int Port = 5485;

        public StoreFixture()
        {
            Connect();
            PhoneSystem.Root.GetTenant();
            PhoneSystem.Root.SetParameter("CM_API_IP", Host);
            PhoneSystem.Root.SetParameter("CM_API_PORT", "5482");
        }

        public static void Connect()
        {
            PhoneSystem.ApplicationName = "Backend.Tests";
            PhoneSystem.CfgServerHost = Host;
            PhoneSystem.CfgServerPort = Port;
            PhoneSystem.CfgServerUser = "admin";
            PhoneSystem.CfgServerPassword = "admin";
        }
    }

    [CollectionDefinition("PhoneSystem")]
    public class PhoneSystemCollection : ICollectionFixture<StoreFixture>
    {
    }
}
