/*
 * Exercises device, call-control, phone-book, blacklist, prompt and audio-feed configuration end
 * to end. Most tests create records through the library, or insert raw PBX rows with Put, then
 * read them back through a fresh lookup from PhoneSystem.Root and compare field values. Most
 * remove what they made in a finally block, so a failed assertion does not leave records behind.
 * Call-control tests wrap their calls in Logged and compare the returned command lines as exact
 * text, so argument order and quoting are part of what is checked. The xUnit collection keeps
 * these tests from running in parallel with others sharing PhoneSystem.Root, which matters because
 * one test disconnects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration;
using SOLLAVEX.Configuration.Exceptions;
using SOLLAVEX.PBXAPI;
using Xunit;
using static Backend.Tests.Config.PbxRecords;

namespace Backend.Tests.Config
{
    /// <summary>
    /// Phone devices and models, detected devices, call control (PhoneSystem and the PBXConnection
    /// facade), phone book, blacklist, prompt sets, announcements and audio feeds, through the
    /// library's public API on the native store stand-in. Numbers 2000-2999, names "B-".
    /// </summary>
    [Collection("PhoneSystem")]
    public class DeviceAndCallControlTests
    {
        [Fact]
        public void PhoneDeviceOnExtensionIsSavedReadBackAndRemoved()
        {
            // Deleting the extension in finally also runs when an assertion fails, so number 2001
            // is free again afterwards.
            var ext = PhoneSystem.Root.GetTenant().CreateExtension("2001");
            try
            {
                var dev = ext.CreatePhoneDevice();
                dev.MAC = "001d342c149a";
                dev.Interface = "192.0.2.10";
                dev.TemplateFilename = "B-phone.txt";
                dev.Settings = "Line: 2001\r\n";
                // The device has no Save call of its own; it is stored by assigning it to the
                // extension's PhoneDevices and saving the extension.
                ext.PhoneDevices = new[] { dev };
                ext.Save();

                // Reads through GetDNByNumber rather than ext, so the values come from a fresh
                // lookup. The value set through Interface is expected back unchanged through
                // HexInterface.
                var read = ((Extension)PhoneSystem.Root.GetDNByNumber("2001")).PhoneDevices.Single();
                Assert.Equal(("001d342c149a", "192.0.2.10", "B-phone.txt", "Line: 2001\r\n"),
                             (read.MAC, read.HexInterface, read.TemplateFilename, read.Settings));

                // Assigning an empty array and saving the extension removes the device, as the
                // following Assert.Empty checks.
                ext.PhoneDevices = new PhoneDevice[0];
                ext.Save();
                Assert.Empty(((Extension)PhoneSystem.Root.GetDNByNumber("2001")).PhoneDevices);
            }
            finally
            {
                ext.Delete();
            }
        }

        [Fact]
        public void PhoneModelIsCreatedListedAndDeleted()
        {
            var model = PhoneSystem.Root.CreatePhoneModel();
            model.Manufacturer = "B-Maker";
            model.ModelName = "B-100";
            model.UserAgentIdentifier = "B-Maker B-100";
            model.CanReinvite = true;
            model.Save();

            // CanReplaces was never set, so the assertion expects its default of false.
            var read = PhoneSystem.Root.GetPhoneModels().Single(m => m.Manufacturer == "B-Maker");
            Assert.Equal(("B-100", "B-Maker B-100", true, false), (read.ModelName, read.UserAgentIdentifier, read.CanReinvite, read.CanReplaces));

            read.Delete();
            Assert.DoesNotContain(PhoneSystem.Root.GetPhoneModels(), m => m.Manufacturer == "B-Maker");
        }

        [Fact]
        public void DetectedDeviceFromThePbxIsListedAndDeleted()
        {
            // Inserts a raw DEVINFO row as a device the PBX reported, instead of going through the
            // API. The returned handle is not kept, because the API Delete below removes the row.
            Put("DEVINFO", ("devicemac", "B-00a0b0c0d0e0"), ("deviceip", "192.0.2.20"),
                ("deviceuseragent", "B-Maker B-100"), ("devinfotimestamp", "2024-05-01 08:05:00"));
            var dev = PhoneSystem.Root.GetDetectedDevices().Single(d => d.MAC == "B-00a0b0c0d0e0");
            Assert.Equal(("192.0.2.20", "B-Maker B-100"), (dev.NetworkAddress, dev.UserAgent));
            // The timestamp text is expected back as a DateTime marked UTC rather than local.
            Assert.Equal(new DateTime(2024, 5, 1, 8, 5, 0, DateTimeKind.Utc), dev.DetectedAt);

            dev.Delete();
            Assert.DoesNotContain(PhoneSystem.Root.GetDetectedDevices(), d => d.MAC == "B-00a0b0c0d0e0");
        }

        [Fact]
        public void CallControlOnAnActiveConnectionIsLogged()
        {
            var (a, b) = (NewExtension("2002"), NewExtension("2003"));
            // Put returns a handle that Drop uses in finally to remove this CONNECTION row. The
            // row ties call 2500, leg 1, to extension 2002 through its ID.
            var conn = Put("CONNECTION", ("callid", 2500), ("legid", 1), ("dnid", a.ID));
            try
            {
                var ps = PhoneSystem.Root;
                // GetActiveConnectionsByCallID groups connections by call ID, and Single fails if
                // call 2500 has more than one leg.
                var ac = ps.GetActiveConnectionsByCallID()[2500].Single();
                Assert.Equal("2002", ac.DN.Number);
                // Logged runs the action and returns the command lines it issued, in order. The
                // expected array fixes both the wording and the field order of each command.
                var log = Logged(() =>
                {
                    ps.PickupCall("2003", ac);
                    ps.DivertCall(ac, "2003", false);
                    ps.TransferCall(ac, "2003");
                    ps.TransferCall(2500, ac, "2003");
                    // Whisper is expected as mode=2, and the connection's own DN 2002 becomes the
                    // party.
                    ps.BargeinCall("2003", ac, PBXConnection.BargeInMode.Whisper);
                    ps.HandsFreeIntercomAnswer(ac);
                    ps.DropCall(ac);
                });
                // Methods that take the ActiveConnection fill callid=2500, legid=1 and DN 2002
                // from it, so the caller supplies only the other number. Both TransferCall forms
                // produce identical lines.
                Assert.Equal(new[]
                {
                    "pickup_call dn=\"2003\" from=\"2002\" callid=2500 legid=1",
                    "divert_call dn=\"2002\" callid=2500 legid=1 to=\"2003\" vmbox=0",
                    "transfer_call callid=2500 legid=1 dn=\"2002\" to=\"2003\"",
                    "transfer_call callid=2500 legid=1 dn=\"2002\" to=\"2003\"",
                    "bargein_call dn=\"2003\" party=\"2002\" callid=2500 legid=1 mode=2",
                    "handsfree_intercom_answer callid=2500 legid=1 contact=\"\"",
                    "drop_call callid=2500 legid=1 dn=\"2002\"",
                }, log);
            }
            finally
            {
                Drop("CONNECTION", conn);
                a.Delete();
                b.Delete();
            }
        }

        [Fact]
        public void CallControlByNumberAndCallIdIsLogged()
        {
            var (a, b) = (NewExtension("2004"), NewExtension("2005"));
            var conn = Put("CONNECTION", ("callid", 2501), ("legid", 1), ("dnid", a.ID));
            try
            {
                var ps = PhoneSystem.Root;
#pragma warning disable CS0618 // the obsolete barge-in forms are call-control methods too
                var log = Logged(() =>
                {
                    ps.MakeCall("2004", "2005");
                    // Dictionary entries are expected in key order, attached before destination,
                    // not in insertion order.
                    ps.MakeCall("2004", new Dictionary<string, string> { { "destination", "2005" }, { "attached", "B-x" } });
                    // Forms that take numbers instead of an ActiveConnection carry no call, so
                    // this pickup logs callid=0 legid=0. The call-ID forms below log legid=0.
                    ps.PickupCall("2005", "2004");
                    // A null target with the final flag true is expected as an empty to and
                    // vmbox=1.
                    ps.DivertCall(2501, "2004", null, true);
                    ps.TransferCall(2501, "2004", "2005");
                    ps.RecordCall(2501, "2004", true);
                    ps.DropCall(2501, "2004");
                    ps.RefreshRegistration("2005");
                    // The obsolete forms all become bargein_call. Here false gives mode=0, Listen
                    // gives mode=1, and WhisperTo gives mode=2 with its third argument as the
                    // party.
                    ps.BargeinCall(2501, "2005", false);
                    ps.Listen(2501, "2005");
                    ps.WhisperTo(2501, "2005", "2004");
                    ps.InvokeCommand("B-reload", new Dictionary<string, string> { { "dn", "2005" } });
                });
#pragma warning restore CS0618
                Assert.Equal(new[]
                {
                    "make_call from=\"2004\" to=\"2005\"",
                    "make_call from=\"2004\" attached=\"B-x\" destination=\"2005\"",
                    "pickup_call dn=\"2005\" from=\"2004\" callid=0 legid=0",
                    "divert_call dn=\"2004\" callid=2501 legid=0 to=\"\" vmbox=1",
                    "transfer_call callid=2501 legid=0 dn=\"2004\" to=\"2005\"",
                    "record_call callid=2501 dn=\"2004\" on=1",
                    "drop_call callid=2501 legid=0 dn=\"2004\"",
                    "refresh_registration dn=\"2005\"",
                    "bargein_call dn=\"2005\" party=\"\" callid=0 legid=0 mode=0",
                    "bargein_call dn=\"2005\" party=\"\" callid=0 legid=0 mode=1",
                    "bargein_call dn=\"2005\" party=\"2004\" callid=0 legid=0 mode=2",
                    "invoke_command name=\"B-reload\" dn=\"2005\"",
                }, log);
            }
            finally
            {
                Drop("CONNECTION", conn);
                a.Delete();
                b.Delete();
            }
        }

        [Fact]
        public void PbxConnectionFacadeForwardsToPhoneSystem()
        {
            var (a, b) = (NewExtension("2006"), NewExtension("2007"));
            var conn = Put("CONNECTION", ("callid", 2502), ("legid", 2), ("dnid", a.ID));
            try
            {
                var ac = PhoneSystem.Root.GetActiveConnectionsByCallID()[2502].Single();
#pragma warning disable CS0618 // the facade is obsolete as a whole
                // The endpoint and credentials given here appear in no expected line, and the
                // asserted commands match what PhoneSystem logs for the same calls. using disposes
                // the facade when the try block ends.
                using var pbx = new PBXConnection("127.0.0.1", 5482, "ignored", "ignored");
                var log = Logged(() =>
                {
                    pbx.MakeCall("2006", "2007");
                    // A dictionary holding only to logs exactly like the two-number MakeCall
                    // above.
                    pbx.MakeCall("2006", new Dictionary<string, string> { { "to", "2007" } });
                    pbx.PickupCall("2007", ac);
                    pbx.PickupCall("2007", "2006");
                    pbx.DivertCall(ac, "2007", false);
                    pbx.DivertCall(2502, "2006", "2007", false);
                    pbx.TransferCall(ac, "2007");
                    pbx.TransferCall(2502, ac, "2007");
                    pbx.TransferCall(2502, "2006", "2007");
                    pbx.RefreshRegistration("2006");
                    pbx.RecordCall(2502, "2006", false);
                    // BargeInMode.Listen is expected as mode=1. The obsolete call below with true
                    // logs mode=0, just as false did in the previous test.
                    pbx.BargeinCall("2007", ac, PBXConnection.BargeInMode.Listen);
                    pbx.BargeinCall(2502, "2007", true);
                    pbx.Listen(2502, "2007");
                    pbx.WhisperTo(2502, "2007", "2006");
                    // An empty dictionary logs the command name alone.
                    pbx.InvokeCommand("B-cmd", new Dictionary<string, string>());
                    pbx.HandsFreeIntercomAnswer(ac);
                    pbx.DropCall(ac);
                    pbx.DropCall(2502, "2006");
                });
#pragma warning restore CS0618
                Assert.Equal(new[]
                {
                    "make_call from=\"2006\" to=\"2007\"",
                    "make_call from=\"2006\" to=\"2007\"",
                    "pickup_call dn=\"2007\" from=\"2006\" callid=2502 legid=2",
                    "pickup_call dn=\"2007\" from=\"2006\" callid=0 legid=0",
                    "divert_call dn=\"2006\" callid=2502 legid=2 to=\"2007\" vmbox=0",
                    "divert_call dn=\"2006\" callid=2502 legid=0 to=\"2007\" vmbox=0",
                    "transfer_call callid=2502 legid=2 dn=\"2006\" to=\"2007\"",
                    "transfer_call callid=2502 legid=2 dn=\"2006\" to=\"2007\"",
                    "transfer_call callid=2502 legid=0 dn=\"2006\" to=\"2007\"",
                    "refresh_registration dn=\"2006\"",
                    "record_call callid=2502 dn=\"2006\" on=0",
                    "bargein_call dn=\"2007\" party=\"2006\" callid=2502 legid=2 mode=1",
                    "bargein_call dn=\"2007\" party=\"\" callid=0 legid=0 mode=0",
                    "bargein_call dn=\"2007\" party=\"\" callid=0 legid=0 mode=1",
                    "bargein_call dn=\"2007\" party=\"2006\" callid=0 legid=0 mode=2",
                    "invoke_command name=\"B-cmd\"",
                    "handsfree_intercom_answer callid=2502 legid=2 contact=\"\"",
                    "drop_call callid=2502 legid=2 dn=\"2006\"",
                    "drop_call callid=2502 legid=0 dn=\"2006\"",
                }, log);
            }
            finally
            {
                Drop("CONNECTION", conn);
                a.Delete();
                b.Delete();
            }
        }

        [Fact]
        public void CallControlRefusesUnknownCallAndLogsNothing()
        {
            var a = NewExtension("2008");
            try
            {
                string failed = null;
                // Logged wraps the Throws, so the returned log covers the refused call. Call 2999
                // has no CONNECTION row.
                var log = Logged(() => failed = Assert.Throws<OperationFailed>(() => PhoneSystem.Root.DropCall(2999, "2008")).Message);
                // The message names the call as 2999.0. The log must be empty, so the refusal
                // happens before any command line is issued.
                Assert.Equal(("unknown call 2999.0", 0), (failed, log.Length));
            }
            finally
            {
                a.Delete();
            }
        }

        [Fact]
        public void CallControlWithoutPbxConnectionThrows()
        {
            var ps = PhoneSystem.Root;
            var a = NewExtension("2009");
            try
            {
                ps.RefreshRegistration("2009");    // reads and keeps the PBX endpoint
                // After Disconnect, the same call must throw PBXIsNotConnected instead of logging.
                ps.Disconnect();
                Assert.Throws<PBXIsNotConnected>(() => ps.RefreshRegistration("2009"));
            }
            finally
            {
                // This runs in finally, so the shared root is reconnected even if the assertion
                // fails. The extension is then removed through a fresh lookup rather than through
                // the variable a.
                StoreFixture.Connect();
                PhoneSystem.Root.GetDNByNumber("2009").Delete();
            }
        }

        [Fact]
        public void PhoneBookEntriesOfTenantAndDnAreSavedFoundAndDeleted()
        {
            var tenant = PhoneSystem.Root.GetTenant();
            var dn = NewExtension("2010");
            // The tenant entry is shared, while the DN entry belongs to extension 2010 only.
            var shared = tenant.CreatePhoneBookEntry();
            var own = dn.CreatePhoneBookEntry();
            try
            {
                shared.FirstName = "B-Ann";
                shared.PhoneNumber = "00441234#";
                shared.AddressNumberOrData1 = "B-Street 1";
                shared.Save();
                own.LastName = "B-Own";
                own.PhoneNumber = "2003";
                own.Save();

                var s = tenant.GetPhoneBookEntries().Single(e => e.FirstName == "B-Ann");
                // A tenant entry reports its tenant and no DN, so GetDN is expected to be null.
                Assert.Equal(("00441234#", "B-Street 1", tenant.Name, null), (s.PhoneNumber, s.AddressNumberOrData1, s.GetTenant().Name, s.GetDN()));
                var o = PhoneSystem.Root.GetDNByNumber("2010").GetPhoneBookEntries().Single();
                Assert.Equal(("B-Own", "2010"), (o.LastName, o.GetDN().Number));
                // The root phone book must contain both the tenant entry and the DN entry.
                Assert.Equal(2, PhoneSystem.Root.GetPhoneBook().Count(e => e == s || e == o));
            }
            finally
            {
                shared.Delete();
                own.Delete();
                dn.Delete();
            }
            // Checked after finally, so it verifies the deletions themselves.
            Assert.DoesNotContain(tenant.GetPhoneBookEntries(), e => e.FirstName == "B-Ann");
        }

        [Fact]
        public void BlackListEntryIsSavedListedAndDeleted()
        {
            var entry = PhoneSystem.Root.CreateBlackListEntry();
            entry.IPAddr = "198.51.100.7";
            entry.IPMask = "255.255.255.255";
            entry.Description = "B-scanner";
            entry.BlockType = 1;
            // 600 milliseconds are set here, but the read back below expects whole seconds, so the
            // stored expiry loses its fraction of a second.
            entry.ExpiresAt = new DateTime(2030, 1, 2, 3, 4, 5, 600, DateTimeKind.Utc);
            entry.Save();

            var read = PhoneSystem.Root.GetBlackListEntries().Single(e => e.Description == "B-scanner");
            Assert.Equal(("198.51.100.7", "255.255.255.255", 1), (read.IPAddr, read.IPMask, read.BlockType));
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc), read.ExpiresAt);

            read.Delete();
            Assert.DoesNotContain(PhoneSystem.Root.GetBlackListEntries(), e => e.Description == "B-scanner");
        }

        [Fact]
        public void PromptSetWithPromptsIsSavedReadBackAndDeleted()
        {
            var set = PhoneSystem.Root.CreatePromptSet("B-Prompts", "B-folder", "en", "GB");
            set.PromptSetType = PromptSetType.Custom;
            // The prompts are created and assigned with B-002 first, yet the read back below
            // expects B-001 first, sorted by ID.
            var p2 = set.CreatePrompt();
            (p2.ID, p2.Filename, p2.Transcription) = ("B-002", "b2.wav", "Goodbye");
            var p1 = set.CreatePrompt();
            (p1.ID, p1.Filename, p1.Transcription) = ("B-001", "b1.wav", "Hello");
            set.Prompts = new[] { p2, p1 };
            set.Save();
            // A second set reuses code B-002 with a different transcription for the per-set lookup
            // check below.
            var other = PhoneSystem.Root.CreatePromptSet("B-Other", "B-other", "de", "DE");
            var p3 = other.CreatePrompt();
            (p3.ID, p3.Filename, p3.Transcription) = ("B-002", "b2.wav", "Tschuess");
            other.Prompts = new[] { p3 };
            other.Save();
            try
            {
                var read = PhoneSystem.Root.GetPromptSets().Single(s => s.PromptSetName == "B-Prompts");
                Assert.Equal(("B-folder", "en", "GB", PromptSetType.Custom), (read.Folder, read.LanguageCode, read.CultureCode, read.PromptSetType));
                Assert.Equal(new[] { "B-001", "B-002" }, read.Prompts.Select(p => p.ID));
                Assert.Equal("Goodbye", read.GetPromptByID("B-002").Transcription);
                // An unknown code yields null rather than an exception.
                Assert.Null(read.GetPromptByID("B-404"));
                // A code that another set holds too is looked up in this set only.
                Assert.Equal("Tschuess", PhoneSystem.Root.GetPromptSets().Single(s => s.PromptSetName == "B-Other").GetPromptByID("B-002").Transcription);
            }
            finally
            {
                foreach (var s in new[] { set, other })
                {
                    // Each set's prompts are cleared and saved before the set itself is deleted.
                    s.Prompts = null;
                    s.Save();
                    s.Delete();
                }
            }
            // Asserted outside finally, so it checks the cleanup itself.
            Assert.DoesNotContain(PhoneSystem.Root.GetPromptSets(), s => s.PromptSetName == "B-Prompts");
        }

        [Fact]
        public void PromptSetLanguageCodeLongerThanTwoIsRefused()
        {
            // A three-letter language code is refused at creation, while the two-letter en used
            // above is accepted.
            Assert.Throws<ArgumentException>(() => PhoneSystem.Root.CreatePromptSet("B-Bad", "B-bad", "eng", "GB"));
        }

        [Fact]
        public void AnnouncementAndAudioFeedAreSavedListedAndDeleted()
        {
            var ann = Announcement.CreateAnnouncement();
            (ann.Name, ann.Source, ann.Type) = ("B-Greeting", "b-greeting.wav", Announcement.AnnouncementType.StopBackground);
            ann.Save();
            var feed = AudioFeed.CreateAudioFeed();
            (feed.Name, feed.Source, feed.Type, feed.MaxVolume, feed.AutoGain) = ("B-Music", "/music/b", AudioFeed.AudioFeedType.FolderSortedFeed, 80, true);
            feed.Save();

            var a = Announcement.GetAllAnnouncements().Single(x => x.Name == "B-Greeting");
            Assert.Equal(("b-greeting.wav", Announcement.AnnouncementType.StopBackground), (a.Source, a.Type));
            var f = AudioFeed.GetAllAudioFeeds().Single(x => x.Name == "B-Music");
            // PlayAnnouncements was never set and is expected to be false.
            Assert.Equal(("/music/b", AudioFeed.AudioFeedType.FolderSortedFeed, 80, true, false), (f.Source, f.Type, f.MaxVolume, f.AutoGain, f.PlayAnnouncements));

            a.Delete();
            f.Delete();
            Assert.DoesNotContain(Announcement.GetAllAnnouncements(), x => x.Name == "B-Greeting");
            Assert.DoesNotContain(AudioFeed.GetAllAudioFeeds(), x => x.Name == "B-Music");
        }

        [Fact]
        public void AudioFeedVolumeOutsideZeroToHundredIsRefused()
        {
            // 101 is refused as soon as it is assigned, before any Save, while 80 in the test
            // above is accepted.
            Assert.Throws<PropertyFormatException>(() => AudioFeed.CreateAudioFeed().MaxVolume = 101);
        }
    }
}
