/*
 * These are end-to-end tests of the queue-manager plug-in. The first test starts QMgrHost.dll as a
 * child process on copies of its config and data file, then stops it through standard input. The
 * other tests change queues, extensions and parameters in the shared configuration store. Each
 * then waits, through Until, for the change to show in the plug-in's objects, the SIP engine, the
 * statistics store or the log. Tests that touch queue 800, extensions 100 and 101 or store
 * parameters put them back in finally blocks, so every later test in the "PlugIn" collection
 * starts from the same configuration. xUnit does not run tests of one collection in parallel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Logging;
using SOLLAVEX.Configuration;
using Xunit;
using static QMgrPlugIn.Tests.PlugInFixture;

namespace QMgrPlugIn.Tests
{
    /// <summary>
    /// The plug-in's jobs from start to stop, through its own classes as VCEHostPlugIn joins them,
    /// on the stand-ins; results are read from its objects, the SIP engine, the store and its log.
    /// </summary>
    [Collection("PlugIn")]
    public class PlugInJobsTests
    {
        /// <summary>
        /// This is the relative path of the English prompt set, built with Path.Combine so it
        /// matches the separators of the file names the SIP engine reports as cached.
        /// </summary>
        static readonly string Prompts = Path.Combine("Prompts", "Sets", "en");

        [Fact]
        public void HostStartsItsQueuesAndStopsCleanlyWhenALineIsEntered()
        {
            // The host gets its own temporary copy of the config and data file, so it writes a
            // fresh log instead of touching the shared fixture's.
            var dir = Directory.CreateTempSubdirectory("qmgrhost").FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "QMgrPlugIn.config"), Path.Combine(dir, "QMgrPlugIn.config"));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "pbx.data"), Path.Combine(dir, "pbx.data"));
            // Standard input is redirected because a line written to it is what stops the host.
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "QMgrHost.dll"));
            start.ArgumentList.Add(Path.Combine(dir, "QMgrPlugIn.config"));
            // The environment variable points the child host at the copied data file, not the one
            // in the build folder.
            start.Environment["TCXPSCOM_DATA"] = Path.Combine(dir, "pbx.data");
            var log = Path.Combine(dir, "AppData", "Data", "Logs", "BRIVOLIAQueueManager.log");

            using (var host = Process.Start(start))
            {
                // The host is only told to stop once queue 800 reports its SIP registration, so
                // the test covers a full start rather than a stop during start-up.
                Assert.True(Until(() => Read(log).Contains("Queue 800 is registered at SIP server"), 15000));
                host.StandardInput.WriteLine();
                Assert.True(host.WaitForExit(15000));
                Assert.Equal(0, host.ExitCode);
            }
            // The start and stop markers are read only after exit, because the stop lines are
            // written during shutdown.
            var lines = Read(log);
            Assert.Contains("** Main processing thread starts **", lines);
            Assert.Contains("** Main processing thread stops **", lines);
            Assert.Contains("Queue Manager Service stopped", lines);
            // This line is reached only when every assertion above passed.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WorkerThreadCachesThePromptSetThroughTheSipEngine()
        {
            // Only the first prompt is waited for. The others are asserted at once, so the whole
            // set is expected to be cached by then.
            Assert.True(Until(() => Engine.CachedFiles.Contains(Path.Combine(Prompts, "QUEUE_UNATT.wav"))));
            Assert.Contains(Path.Combine(Prompts, "NUM_7.wav"), Engine.CachedFiles);
            Assert.Contains(Path.Combine(Prompts, "CB_BYE.wav"), Engine.CachedFiles);
            // The hold music sits directly under Prompts, outside the language set.
            Assert.Contains(Path.Combine("Prompts", "onhold.wav"), Engine.CachedFiles);
        }

        [Fact]
        public void EachStoredQueueRunsWithItsStrategyMusicAgentsAndRegisteredPhone()
        {
            var cq = Q("800");
            // A RingAll queue polls up to 1000 agents at once. Compare 1 for the queue NewQueue
            // makes and 3 for HuntBy3s.
            Assert.Equal(1000, cq.MaxAgentsInPoll);
            Assert.True(Logged("Polling: strategy - RingAll"));
            // The music box is keyed by the queue's number as "q800mb0:".
            Assert.Equal(new[] { "onhold.wav" }, Engine.MusicBox("q800mb0:"));
            // AgentsList keeps the order of the queue's members in the store.
            Assert.Equal(new[] { "100", "101" }, cq.AgentsList.Select(a => a.ANumber));

            // The queue DN's Password property must be a GUID, and the queue's phone registers
            // with that same value.
            var password = PhoneSystem.Root.GetDNByNumber("800").GetPropertyValue("Password");
            Assert.True(Guid.TryParse(password, out _));
            Assert.Equal(password, Phone("800").Profile.AuthPassword);
            Assert.True(Phone("800").Registered && cq.IsRegistered);
        }

        [Fact]
        public void QueueInsertedAndChangedInTheStoreReachesThePlugIn()
        {
            var q = NewQueue("810", "100");
            try
            {
                Assert.True(Until(() => Q("810")?.IsRegistered == true));
                var cq = Q("810");
                Assert.Equal(1, cq.MaxAgentsInPoll);

                // One save renumbers the queue and changes its strategy, hold music and member
                // order. The plug-in must update the existing object in place, which Assert.Same
                // checks, rather than make a new one.
                Change<Queue>("810", x =>
                {
                    x.Number = "811";
                    x.PollingStrategy = Queue.PollingStrategyType.HuntBy3s;
                    x.OnHoldFile = "jazz.wav";
                    x.Members = new[] { PhoneSystem.Root.GetDNByNumber("101"), PhoneSystem.Root.GetDNByNumber("100") };
                });
                Assert.True(Until(() => Phone("811")?.Registered == true && cq.IsRegistered));
                Assert.Same(cq, Q("811"));
                Assert.Equal(3, cq.MaxAgentsInPoll);
                // The music box keeps the name taken from the queue's first number, 810, even
                // after the rename to 811.
                Assert.Equal(new[] { "jazz.wav" }, Engine.MusicBox("q810mb0:"));
                Assert.Equal(new[] { "101", "100" }, cq.AgentsList.Select(a => a.ANumber));
                // The phone under the old number must have dropped its registration.
                Assert.False(Phone("810").Registered);
            }
            finally
            {
                // The renumbered queue is deleted and awaited, so later tests see no queue 811.
                q.Delete();
                Assert.True(Until(() => Q("811") == null));
            }
        }

        [Fact]
        public void QueueDeletedInTheStoreStopsWithItsPhoneAndMusic()
        {
            var q = NewQueue("820", "101");
            Assert.True(Until(() => Q("820")?.IsRegistered == true));
            var phone = Phone("820");

            q.Delete();
            Assert.True(Until(() => Q("820") == null));
            Assert.True(Logged("Deleting queue: Queue Q:820 has been removed"));
            Assert.False(phone.Registered);
            Assert.True(phone.Disposed);
            // The queue's music box is gone from the engine, so MusicBox returns null.
            Assert.Null(Engine.MusicBox("q820mb0:"));
            // Extension 101 still belongs to queue 800, so deleting queue 820 must leave that
            // agent in place.
            Assert.NotNull(Ag("101"));
        }

        [Fact]
        public void AgentMembershipAndProfileStatusFeedAvailability()
        {
            var uid = Q("800").UID;
            Assert.Equal(Agent.Availability.Avail, Ag("101").IsAvailableForPoll(uid));
            try
            {
                // Forcing 0 on the current profile makes the agent count as logged out. Forcing
                // -1, which the restore uses, gives it back the extension's own status.
                ForceQueueStatus("101", 0);
                Assert.True(Until(() => Ag("101").IsAvailableForPoll(uid) == Agent.Availability.LoggedOut));

                // Queue 800 is the only queue holding 101 here, so dropping 101 from its members
                // removes the agent entirely.
                Change<Queue>("800", x => x.Members = new[] { PhoneSystem.Root.GetDNByNumber("100") });
                Assert.True(Until(() => Ag("101") == null));
                Assert.Equal(new[] { "100" }, Q("800").AgentsList.Select(a => a.ANumber));
            }
            finally
            {
                ForceQueueStatus("101", -1);
                // Members are restored as 100 then 101, the order the assertions of this and other
                // tests expect.
                Change<Queue>("800", x => x.Members = new[] { PhoneSystem.Root.GetDNByNumber("100"), PhoneSystem.Root.GetDNByNumber("101") });
            }
            Assert.True(Until(() => Ag("101")?.IsAvailableForPoll(uid) == Agent.Availability.Avail));
            Assert.Equal(new[] { "100", "101" }, Q("800").AgentsList.Select(a => a.ANumber));
        }

        [Fact]
        public void AgentAwayWithAnExternalForwardIsDialledThere()
        {
            var ps = PhoneSystem.Root;
            var uid = Q("800").UID;
            var ext = (Extension)ps.GetDNByNumber("101");
            // ForceQueueStatus -1 on the new profile leaves the queue status unchanged, so only
            // the forwarding differs from "Available".
            var away = ext.CreateFwdProfile("Away");
            away.ForceQueueStatus = -1;
            var rule = ext.CreateForwardingRule();
            rule.Conditions.Condition = ps.GetRuleConditionByType(RuleConditionType.PhoneNotRegistered);
            rule.Conditions.CallType = ps.GetRuleCallTypeByType(RuleCallTypeType.AllCalls);
            rule.Conditions.Hours = ps.GetRuleHourTypeByType(RuleHoursType.AllHours);
            rule.Forward.To = DestinationType.External;
            rule.Forward.External = "5550101";
            away.ForwardingRules = new[] { rule };
            ext.FwdProfiles = new[] { ext.CurrentProfile, away };
            ext.CurrentProfile = away;
            // The parameter set to "1" allows group calls to be forwarded to an external number.
            // The test expects the dial number to follow the rule only with it set.
            ps.SetParameter("ALLOWFWDTOEXTFROMGRP", "1");
            ext.Save();
            try
            {
                // The agent stays available; only the number it is dialled on changes.
                Assert.True(Until(() => Ag("101").DialNumber == "5550101"));
                Assert.Equal(Agent.Availability.Avail, Ag("101").IsAvailableForPoll(uid));
            }
            finally
            {
                Change<Extension>("101", x =>
                {
                    // The restore keeps just the "Available" profile and makes it current,
                    // dropping "Away".
                    x.CurrentProfile = x.FwdProfiles.Single(f => f.Name == "Available");
                    x.FwdProfiles = new[] { x.CurrentProfile };
                });
                ps.DeleteParameter("ALLOWFWDTOEXTFROMGRP");
            }
            // Back on its own profile, the agent is dialled on its extension number again.
            Assert.True(Until(() => Ag("101").DialNumber == "101"));
        }

        [Fact]
        public void AgentLoggingOutIsNotPolledAndItsLogoutIsCounted()
        {
            var uid = Q("800").UID;
            // The agent object is taken before the change, so its counters can be compared across
            // the logout and the login.
            var qa = Q("800").FindAgent("101");
            try
            {
                Change<Extension>("101", x => x.QueueStatus = QueueStatusType.LoggedOut);
                Assert.True(Until(() => Ag("101").IsAvailableForPoll(uid) == Agent.Availability.LoggedOut));
                // The stored counter is a string, so it is compared with the in-memory value's
                // ToString. Equality shows the logout was saved to the store.
                Assert.True(Until(() => Stored("T0.Q800.A101", "LastLogOutUtc") == qa.Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc).ToString()));
                Assert.True(qa.Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc) > qa.Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc));
                // A positive total shows the time since the login was added to the logged-in time
                // at logout.
                Assert.True(qa.Stats.GetCounter(QStatMgr.ACounters.TotalLoggedInTime) > 0);
            }
            finally
            {
                Change<Extension>("101", x => x.QueueStatus = QueueStatusType.LoggedIn);
            }
            Assert.True(Until(() => Ag("101").IsAvailableForPoll(uid) == Agent.Availability.Avail));
            // After logging in again, the login time must be newer than the logout just counted.
            Assert.True(qa.Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc) > qa.Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc));
        }

        [Fact]
        public void AgentLosingItsRegistrationIsNotDialable()
        {
            var uid = Q("800").UID;
            var ext = PhoneSystem.Root.GetDNByNumber("101");
            // The registration is removed at the registrar only; the extension's configuration is
            // not changed.
            Registrar.Unregister(ext);
            try
            {
                Assert.True(Until(() => Ag("101").IsAvailableForPoll(uid) == Agent.Availability.Unregistered));
                Assert.True(Logged("Agent's 101 phone is unregistered"));
            }
            finally
            {
                Registrar.Register(ext);
            }
            Assert.True(Until(() => Ag("101").IsAvailableForPoll(uid) == Agent.Availability.Avail));
        }

        [Fact]
        public void StateReportIsLoggedPeriodically()
        {
            // A longer wait is given because the report is logged only periodically. Split(...)[1]
            // takes the text after the first report marker.
            Assert.True(Logged("Current state report:", 40000));
            var report = Read(LogFile).Split("Current state report:")[1];
            Assert.Contains("* Queue 800 cin:", report);
            Assert.Contains("- Ag.100 Dial:", report);
        }

        [Fact]
        public void LogFileRotatesIntoADatedBackupFolderWhenFull()
        {
            var dir = Directory.CreateTempSubdirectory("qmgrlog").FullName;
            var file = Path.Combine(dir, "q.log");
            var log = new Logger();
            // The file channel gets a size limit of 100 and a backup folder under the temporary
            // directory.
            log.AddChannel(new LogQueue(new FileChannel(file, 100, Path.Combine(dir, "Backup")), SvrLevel.Low));
            // This first line is over 60 characters; once it is flushed, the file exceeds the
            // limit.
            log.Print(LogEntry.Id.CommonDebug, "line 0" + new string('.', 60));
            // The size is checked on what has reached the file, which is flushed when the queue is idle.
            Assert.True(Until(() => Read(file).Length > 100));
            log.Print(LogEntry.Id.CommonDebug, "line 1");
            log.Print(LogEntry.Id.CommonDebug, "line 2");
            // Stop is called before the files are read, so both lines have reached disk.
            log.Stop();

            var backup = Assert.Single(Directory.GetFiles(Path.Combine(dir, "Backup", DateTime.Now.ToString("yyyyMMdd")), "q.*.log"));
            Assert.Contains("line 1", File.ReadAllText(backup));
            Assert.EndsWith("-- Max size reached, to be continued --" + Environment.NewLine, File.ReadAllText(backup));
            Assert.StartsWith("-- Continues file '" + backup + "' --", File.ReadAllText(file));
            Assert.Contains("line 2", File.ReadAllText(file));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void QueueAndAgentCountersAreKeptInTheStoreStatistics()
        {
            var cq = Q("800");
            Assert.Equal(cq.Stats["StartTime"], Stored("T0.Q800", "StartTime"));
            // The statistics store must hold "0" incoming calls for queue 800.
            Assert.Equal("0", Stored("T0.Q800", "TotalCallsIn"));
            Assert.Equal(cq.FindAgent("100").Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc).ToString(), Stored("T0.Q800.A100", "LastLogInUtc"));
        }

        [Fact]
        public void AddOnModuleOfAQueueIsNotLoadedUnderTheRefusingLicence()
        {
            var dir = Directory.CreateTempSubdirectory("qmgrvad").FullName;
            // An empty module file is placed at Data/Voiceapps/<app>/<app>.qmext.dll under the
            // path LEGACY_APPDATA_PATH will name.
            var module = Path.Combine(dir, "Data", "Voiceapps", "greeter", "greeter.qmext.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(module));
            File.WriteAllBytes(module, new byte[0]);
            PhoneSystem.Root.SetParameter("LEGACY_APPDATA_PATH", dir);
            try
            {
                Change<Queue>("800", x => x.SetProperty("VAD_APP_NAME", "greeter"));
                // The plug-in must still resolve the module's full path from the app name while
                // loading it is disabled.
                Assert.True(Until(() => Q("800").VadFile == module));
                Assert.True(Logged("Disabled VAD loading: License is not PROF"));
                // The module path never appearing in the log shows no load was attempted.
                Assert.DoesNotContain(module, Read(LogFile));
            }
            finally
            {
                Change<Queue>("800", x => x.DeleteProperty("VAD_APP_NAME"));
                PhoneSystem.Root.DeleteParameter("LEGACY_APPDATA_PATH");
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CallTrackingWritesNothingUnderTheRefusingLicence()
        {
            var uid = Q("800").UID;
            var qa = Q("800").FindAgent("100");
            // A logout followed by a login of agent 100 is what would produce call-tracking rows
            // for queue status.
            Change<Extension>("100", x => x.QueueStatus = QueueStatusType.LoggedOut);
            Assert.True(Until(() => Ag("100").IsAvailableForPoll(uid) == Agent.Availability.LoggedOut));
            Change<Extension>("100", x => x.QueueStatus = QueueStatusType.LoggedIn);
            // The counters are saved after each queue-status row would have been written.
            Assert.True(Until(() => Stored("T0.Q800.A100", "LastLogInUtc") == qa.Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc).ToString()
                && qa.Stats.GetCounter(QStatMgr.ACounters.LastLogInUtc) > qa.Stats.GetCounter(QStatMgr.ACounters.LastLogOutUtc)));
            // The licence must not be a CCE one, and neither table nor info name may appear in the
            // log.
            Assert.False(QCfgMgr.IsCCE());
            Assert.DoesNotContain("callcent_", Read(LogFile));
            Assert.DoesNotContain("AgentLogInfo", Read(LogFile));
        }

        /// <summary>
        /// Sets ForceQueueStatus on the extension's current forwarding profile and saves that
        /// profile, not the extension.
        /// </summary>
        static void ForceQueueStatus(string agent, int status)
        {
            var profile = ((Extension)PhoneSystem.Root.GetDNByNumber(agent)).CurrentProfile;
            profile.ForceQueueStatus = status;
            profile.Save();
        }

        /// <summary>
        /// Reads one counter from the statistics object of the given name. The value comes back as
        /// a string, for example Stored("T0.Q800", "TotalCallsIn") == "0".
        /// </summary>
        static string Stored(string name, string counter) => PhoneSystem.Root.CreateStatistics(name)[counter];
    }
}
