/*
 * Drives the configuration library end to end against a configuration server on the local machine.
 * It sets the connection before touching PhoneSystem.Root, clears numbers 800 and 100, and builds
 * and saves an extension and then a queue that takes it as a logged-in agent. It then reads both
 * back by number, prints them, and places a call from the extension to the queue.
 */
using System;
using System.Linq;
using SOLLAVEX.Configuration;

namespace ConfigExample
{
    /// <summary>
    /// The configuration library in short: connect, create an extension and a queue with that
    /// extension as agent, set a property, save, read back, and place one call. What an earlier
    /// run created under the same numbers is replaced.
    /// </summary>
    static class Program
    {
        static int Main()
        {
            // These statics are set before PhoneSystem.Root is first read, the same order
            // QCfgMgr.Initialize keeps.
            PhoneSystem.ApplicationName = "ConfigExample";
            PhoneSystem.CfgServerHost = "127.0.0.1";
            PhoneSystem.CfgServerPort = 5485;
            PhoneSystem.CfgServerUser = "admin";
            PhoneSystem.CfgServerPassword = "admin";
            var ps = PhoneSystem.Root;
            var tenant = ps.GetTenant();
            ps.SetParameter("CM_API_IP", "127.0.0.1");
            ps.SetParameter("CM_API_PORT", "5482");

            // The null-conditional call skips a number that has nothing on it, so a first run
            // deletes nothing.
            foreach (var number in new[] { "800", "100" })
                ps.GetDNByNumber(number)?.Delete();

            var ext = tenant.CreateExtension("100");
            ext.FirstName = "Ann";
            ext.LastName = "Agent";
            ext.Save();

            var queue = tenant.CreateQueue("800");
            queue.Name = "Sales";
            queue.PollingStrategy = Queue.PollingStrategyType.RingAll;
            queue.RingTimeout = 20;
            var agent = queue.CreateAgent(ext);
            agent.QueueStatus = QueueStatusType.LoggedIn;
            queue.QueueAgents = new[] { agent };
            queue.SetProperty("WRAPUP_TIME", "5");
            queue.Save();

            // The casts throw InvalidCastException if the number now holds another kind of DN.
            var readExt = (Extension)ps.GetDNByNumber("100");
            Console.WriteLine("Extension {0}: {1} {2}", readExt.Number, readExt.FirstName, readExt.LastName);
            var readQueue = (Queue)ps.GetDNByNumber("800");
            Console.WriteLine("Queue {0} '{1}': strategy {2}, ring {3}s, WRAPUP_TIME={4}", readQueue.Number, readQueue.Name,
                readQueue.PollingStrategy, readQueue.RingTimeout, readQueue.GetPropertyValue("WRAPUP_TIME"));
            foreach (var a in readQueue.QueueAgents)
                Console.WriteLine("  agent {0} {1}", a.DN.Number, a.QueueStatus);

            ps.MakeCall("100", "800");
            Console.WriteLine("Call placed from 100 to 800");
            return 0;
        }
    }
}
