using System;
using System.Collections.Generic;
using SOLLAVEX.Configuration;
using SOLLAVEX.Configuration.Exceptions;
using SOLLAVEX.PBXAPI;
using Xunit;

namespace Backend.Tests.Config
{
    /// <summary>
    /// The configuration library's basic jobs, through its public API, on the native store stand-in.
    /// </summary>
    [Collection("PhoneSystem")]
    public class StoreJobsTests
    {
        [Fact]
        public void ConnectFailsWithoutPortAfterDisconnect()
        {
            // After Disconnect, reading Root is expected to throw a PhoneSystemException.
            PhoneSystem.Root.Disconnect();
            try
            {
                Assert.Throws<PhoneSystemException>(() => PhoneSystem.Root);
            }
            finally
            {
                // Connect only sets the connection properties again; it runs in finally so the
                // rest of the collection stays connected even if the assertion fails. The
                // GetTenant call below shows that Root works again.
                StoreFixture.Connect();
            }
            Assert.NotNull(PhoneSystem.Root.GetTenant());
        }

        [Fact]
        public void NotificationsReportInsertUpdateAndDeleteWithPreviousData()
        {
            var ps = PhoneSystem.Root;
            var seen = new List<string>();
            // The handler records only events for NOTIFY_ME, as entity name plus the value the
            // object carries, so other store traffic cannot change the expected list.
            NotificationEventHandler log = (s, e) =>
            {
                if (e.ConfObject is Parameter p && p.Name == "NOTIFY_ME")
                    seen.Add(e.EntityName + ":" + p.Value);
            };
            ps.Inserted += log;
            ps.Updated += log;
            ps.Deleted += log;
            try
            {
                ps.SetParameter("NOTIFY_ME", "a");
                ps.SetParameter("NOTIFY_ME", "b");
                ps.DeleteParameter("NOTIFY_ME");
            }
            finally
            {
                // Root is shared, so the handlers are removed even when a step throws; otherwise
                // later tests would keep feeding this list.
                ps.Inserted -= log;
                ps.Updated -= log;
                ps.Deleted -= log;
            }
            // Insert with a, update to b, then the delete still carrying b, the value held just
            // before deletion.
            Assert.Equal(new[] { "PARAMETER:a", "PARAMETER:b", "PARAMETER:b" }, seen);
        }

        [Fact]
        public void NamedParameterIsSetReadAndDeleted()
        {
            var ps = PhoneSystem.Root;
            Assert.True(ps.SetParameter("SMTP_SERVER", "mail.local", ParameterType.String, "outgoing mail"));
            // The lookup uses lower case for a name stored in upper case, so it must match without
            // regard to case.
            var p = ps.GetParameterByName("smtp_server");
            Assert.Equal("mail.local", p.Value);
            Assert.Equal("outgoing mail", p.Description);

            Assert.True(ps.DeleteParameter("SMTP_SERVER"));
            Assert.Null(ps.GetParameterValue("SMTP_SERVER"));
            // A second delete of the same name finds nothing and returns false.
            Assert.False(ps.DeleteParameter("SMTP_SERVER"));
        }

        [Fact]
        public void GlobalParametersAreMergedIntoTheBag()
        {
            var ps = PhoneSystem.Root;
            ps.SetGlobalParams(new Dictionary<string, string> { { "G_ONE", "1" }, { "G_TWO", "2" } });
            // The second call sends only G_TWO, yet G_ONE must survive it: SetGlobalParams merges
            // into the stored bag rather than replacing it.
            ps.SetGlobalParams(new Dictionary<string, string> { { "G_TWO", "zwei" } });
            var bag = ps.GetGlobalParams();
            Assert.Equal("1", bag["G_ONE"]);
            Assert.Equal("zwei", bag["G_TWO"]);
        }

        [Fact]
        public void ExtensionIsCreatedChangedSavedReadBackAndDeleted()
        {
            var ps = PhoneSystem.Root;
            var ext = ps.GetTenant().CreateExtension("1001");
            ext.FirstName = "Ann";
            ext.VMEnabled = true;
            ext.VMPIN = "4321";
            // Save stores the new extension with the three fields set above. GetDNByNumber then
            // reads it back as a DN, cast to Extension.
            ext.Save();

            var read = (Extension)ps.GetDNByNumber("1001");
            Assert.Equal("Ann", read.FirstName);
            Assert.True(read.VMEnabled);
            Assert.Equal("4321", read.VMPIN);
            read.FirstName = "Bea";
            read.Save();
            Assert.Equal("Bea", ((Extension)ps.GetDNByNumber("1001")).FirstName);
            // Creating an extension with a number that is already taken throws
            // ObjectAlreadyExistsException.
            Assert.Throws<ObjectAlreadyExistsException>(() => ps.GetTenant().CreateExtension("1001"));

            read.Delete();
            Assert.Null(ps.GetDNByNumber("1001"));
        }

        [Fact]
        public void UnknownNumberOrNameFindsNothing()
        {
            Assert.Null(PhoneSystem.Root.GetDNByNumber("no-such-number"));
            Assert.Null(PhoneSystem.Root.GetParameterByName("NO_SUCH_PARAMETER"));
        }

        [Fact]
        public void CallControlRefusesUnknownDnAndLogsAcceptedCommand()
        {
            var ps = PhoneSystem.Root;
            var ext = ps.GetTenant().CreateExtension("1002");
            ext.Save();
            try
            {
                // A call from the unknown number 9999 fails with OperationFailed, and its message
                // names that number.
                var failed = Assert.Throws<OperationFailed>(() => ps.MakeCall("9999", "1002"));
                Assert.Contains("9999", failed.Message);

                // A fresh GUID in N form (32 hex digits) as the destination makes the expected log
                // line unique, so it cannot match a command from an earlier run of the shared log.
                var to = Guid.NewGuid().ToString("N");
                var log = PbxRecords.Logged(() => ps.MakeCall("1002", to));
                Assert.Contains("make_call from=\"1002\" to=\"" + to + "\"", log);
            }
            finally
            {
                // The extension is deleted even on failure, so number 1002 is free for the next
                // run.
                ext.Delete();
            }
        }
    }
}
