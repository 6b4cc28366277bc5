/*
 * Drives PhoneSystem.Root through its public API and checks the results two ways: by reading back
 * through fresh lookups, and by reading raw records with the helpers imported from PbxRecords.
 * Records such as registrations, voicemail counters and connections are inserted and removed
 * directly with Put and Drop, and the library is expected to surface them as objects and
 * notifications. Each test creates its own extensions, in the 1100 to 1112 range, and deletes them
 * in finally, so later tests in the shared store do not see leftover numbers or properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;
using SOLLAVEX.Configuration.Exceptions;
using Xunit;
using static Backend.Tests.Config.PbxRecords;

namespace Backend.Tests.Config
{
    /// <summary>
    /// The configuration library's DN-side jobs (event log, DN lookup, tenant, properties,
    /// forwarding, registration, voicemail counters, connections, statistics, batch save) through
    /// its public API on the native store stand-in. Records only the PBX writes (REGISTRATION,
    /// VMBOXINFO, CONNECTION, EVENTLOG reads) go straight into the store, as the PBX would.
    /// </summary>
    [Collection("PhoneSystem")]
    public class DnJobsTests
    {
        /// <summary>Runs the action with every notification of the given entity collected as "op:object".</summary>
        static List<string> Notified(string entity, Func<NotificationEventArgs, string> show, Action action)
        {
            // The three handlers differ only in their prefix, so the list keeps arrival order
            // across inserts, updates and deletes. Notifications for other entities raised during
            // the action are dropped by the EntityName check.
            var seen = new List<string>();
            var ps = PhoneSystem.Root;
            NotificationEventHandler ins = (s, e) => { if (e.EntityName == entity) seen.Add("I:" + show(e)); };
            NotificationEventHandler upd = (s, e) => { if (e.EntityName == entity) seen.Add("U:" + show(e)); };
            NotificationEventHandler del = (s, e) => { if (e.EntityName == entity) seen.Add("D:" + show(e)); };
            ps.Inserted += ins; ps.Updated += upd; ps.Deleted += del;
            // The handlers are detached in finally, so a failing action does not leave them on the
            // shared root collecting events from later tests.
            try { action(); }
            finally { ps.Inserted -= ins; ps.Updated -= upd; ps.Deleted -= del; }
            return seen;
        }

        [Fact]
        public void EventLogEntryIsWrittenAndTheMailSenderNotified()
        {
            var ps = PhoneSystem.Root;
            // The check looks only at the suffix, so either an insert or an update of
            // EVENTLOGUPDATED passes.
            var seen = Notified("PARAMETER", e => ((Parameter)e.ConfObject).Name, () =>
                ps.ReportLogEvent(PhoneSystem.LogEventEntryType.Warning, "A-source", 1042, new[] { "disk", "90%" }, true));
            Assert.Contains(seen, x => x.EndsWith(":EVENTLOGUPDATED"));

            // Exactly one record is expected for this source, so the source text must not be
            // reused by any other test.
            var arr = get_WParamListHolder_by_string_value("EVENTLOG", "source", "A-source", out int sz);
            Assert.Equal(1, sz);
            // Only the first pointer is kept. The array is released at once, while the record
            // itself stays alive until destruct_WParamListHolder in finally.
            var rec = Marshal.ReadIntPtr(arr);
            ReleaseArray_WParamListHolder_all(arr);
            try
            {
                // The Warning entry type is expected to be stored as the value 2.
                Assert.Equal(2u, get_paramlist_int32(rec, "entrytype"));
                Assert.Equal(1042u, get_paramlist_int32(rec, "eventid"));
                var when = DateTime.Parse(Marshal.PtrToStringUTF8(get_paramlist_string(rec, "timegenerated")));
                // A window of one minute either side of the current UTC time absorbs the delay
                // between the write and this read.
                Assert.InRange(when, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                var prms = get_paramlist_stringarray(rec, "params", out int n);
                // The params come back as n UTF-8 string pointers, read IntPtr.Size bytes apart.
                // On a 64-bit process the two values sit at offsets 0 and 8.
                Assert.Equal(new[] { "disk", "90%" }, Enumerable.Range(0, n).Select(i => Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(prms, i * IntPtr.Size))));
                Release_paramlist_stringarray(prms);
                Assert.True(Drop("eventlog", (int)get_paramlist_int32(rec, "ideventlog")));
            }
            finally
            {
                destruct_WParamListHolder(rec);
                // Removes the parameter the log write touched, so the next run starts without it.
                ps.DeleteParameter("EVENTLOGUPDATED");
            }
        }

        [Fact]
        public void DnsAreListedAndLookedUpByNumberAndKind()
        {
            var ps = PhoneSystem.Root;
            var ext = NewExtension("1100");
            try
            {
                var found = ps.GetDNByNumber("1100");
                Assert.IsType<Extension>(found);
                Assert.Equal(ext.ID, found.ID);
                Assert.Contains(ps.GetDN(), d => d.Number == "1100" && d is Extension);
                Assert.Contains(ps.GetExtensions(), e => e.Number == "1100");
                // The DN is expected to show up only in the lists of its own kind.
                Assert.DoesNotContain(ps.GetQueues(), q => q.Number == "1100");
                Assert.Equal(ps.GetTenant().Name, found.GetTenant().Name);
            }
            finally
            {
                ext.Delete();
            }
        }

        [Fact]
        public void TenantPropertyIsSetSavedReadAndDeleted()
        {
            var tenant = PhoneSystem.Root.GetTenant();
            var name = tenant.Name;
            tenant.Name = "A-tenant";
            tenant.SetProperty("A-TENANT-PROP", "on", PropertyType.String, "a switch");
            // A property set in memory is not visible through GetPropertyByName until the tenant
            // is saved.
            Assert.Null(tenant.GetPropertyByName("A-TENANT-PROP"));
            tenant.Save();

            // A fresh GetTenant proves the values came from the store and not from the edited
            // object.
            var read = PhoneSystem.Root.GetTenant();
            Assert.Equal("A-tenant", read.Name);
            Assert.Equal("on", read.GetPropertyValue("A-TENANT-PROP"));
            Assert.Contains(read.GetProperties(), p => p.Name == "A-TENANT-PROP" && p.Description == "a switch");

            Assert.True(read.DeleteProperty("A-TENANT-PROP"));
            // The original name is restored, because the tenant is shared by every test.
            read.Name = name;
            read.Save();
            Assert.Null(PhoneSystem.Root.GetTenant().GetPropertyValue("A-TENANT-PROP"));
        }

        [Fact]
        public void DnPropertiesAndFreeStringsAreSavedAndReadBack()
        {
            var ext = NewExtension("1101", e =>
            {
                e.SetProperty("A-COLOUR", "blue");
                e.SetProperty("A-LIMIT", "5", PropertyType.Int32, "max calls");
                // Data slots 0 and 9 are set, and both are checked on read.
                e.AddressNumberOrData0 = "sip:1101@a.local";
                e.AddressNumberOrData9 = "nine";
            });
            try
            {
                var read = PhoneSystem.Root.GetDNByNumber("1101");
                Assert.Equal("blue", read.GetPropertyValue("A-COLOUR"));
                var limit = read.GetPropertyByName("A-LIMIT");
                Assert.Equal(PropertyType.Int32, limit.Type);
                Assert.Equal("max calls", limit.Description);
                Assert.Equal("sip:1101@a.local", read.AddressNumberOrData0);
                Assert.Equal("nine", read.AddressNumberOrData9);

                // A value change and a property delete go into one Save.
                read.SetProperty("A-COLOUR", "red");
                Assert.True(read.DeleteProperty("A-LIMIT"));
                read.Save();
                var again = PhoneSystem.Root.GetDNByNumber("1101");
                Assert.Equal("red", again.GetPropertyValue("A-COLOUR"));
                Assert.Null(again.GetPropertyByName("A-LIMIT"));
                // Exactly one A- property may remain after the delete.
                Assert.Single(again.GetProperties(), p => p.Name.StartsWith("A-"));
            }
            finally
            {
                ext.Delete();
            }
        }

        [Fact]
        public void PendingPropertyDeleteHidesItAndUnknownNameIsNotDeleted()
        {
            var ext = NewExtension("1102", e => e.SetProperty("A-GONE", "x"));
            try
            {
                // The delete is only pending. GetPropertyValue hides the property, while
                // GetPropertyByName still returns it with its old value.
                Assert.True(ext.DeleteProperty("A-GONE"));
                Assert.Null(ext.GetPropertyValue("A-GONE"));
                Assert.Equal("x", ext.GetPropertyByName("A-GONE").Value);
                // A second delete of the same name returns false, and so does a name that never
                // existed.
                Assert.False(ext.DeleteProperty("A-GONE"));
                Assert.False(ext.DeleteProperty("A-NEVER"));
            }
            finally
            {
                ext.Delete();
            }
        }

        [Fact]
        public void ForwardingProfileWithRulesIsSavedOnTheExtension()
        {
            var target = NewExtension("1103");
            var ext = NewExtension("1104");
            try
            {
                var away = ext.CreateFwdProfile("A-Away");
                away.NoAnswerTimeout = 25;
                away.CustomMessage = "out";
                var rule = ext.CreateForwardingRule();
                rule.Data = "0123";
                rule.Forward.To = DestinationType.Extension;
                rule.Forward.Internal = target;
                var other = ext.CreateForwardingRule();
                other.Forward.To = DestinationType.External;
                other.Forward.External = "555777";
                // The rules are assigned as other, then rule. The read below expects this same
                // order back, with the external rule at index 0.
                away.ForwardingRules = new[] { other, rule };
                ext.FwdProfiles = new[] { away };
                ext.CurrentProfile = away;
                // Only the extension is saved. The profile and its rules are expected to be stored
                // through it.
                ext.Save();

                var read = (Extension)PhoneSystem.Root.GetDNByNumber("1104");
                var profile = Assert.Single(read.FwdProfiles);
                Assert.Equal("A-Away", profile.Name);
                Assert.Equal(25, profile.NoAnswerTimeout);
                Assert.Equal("A-Away", read.CurrentProfile.Name);
                var rules = profile.ForwardingRules;
                Assert.Equal(2, rules.Length);
                Assert.Equal("555777", rules[0].Forward.External);
                Assert.Equal(DestinationType.Extension, rules[1].Forward.To);
                Assert.Equal("1103", rules[1].Forward.Internal.Number);
                Assert.Equal("0123", rules[1].Data);
                // Assigning null reads back as an empty array, not as null.
                profile.ForwardingRules = null;
                Assert.Empty(profile.ForwardingRules);
            }
            finally
            {
                ext.Delete();
                target.Delete();
            }
        }

        [Fact]
        public void ProfileRulesGuardTimeoutAndOwner()
        {
            var ext = NewExtension("1105");
            var stranger = NewExtension("1106");
            try
            {
                var p = ext.CreateFwdProfile("A-Mine");
                // The range check fires on assignment, before any save.
                Assert.Throws<ArgumentOutOfRangeException>(() => p.NoAnswerTimeout = FwdProfile.MaxNoAnswerTimeout + 1);
                ext.FwdProfiles = new[] { p };
                ext.Save();
                var foreign = stranger.CreateFwdProfile("A-Theirs");
                stranger.FwdProfiles = new[] { foreign };
                stranger.Save();
                // CurrentProfile accepts only a profile owned by the same extension. A profile
                // saved on another extension throws.
                Assert.Throws<ArgumentException>(() => ext.CurrentProfile = stranger.FwdProfiles[0]);
            }
            finally
            {
                ext.Delete();
                stranger.Delete();
            }
        }

        [Fact]
        public void RegistrationRecordMakesTheDnRegisteredAndIsNotified()
        {
            var ext = NewExtension("1107");
            int reg = 0;
            try
            {
                Assert.False(ext.IsRegistered);
                // Put inserts the record directly and returns its id, which is needed later for
                // Drop.
                var seen = Notified("REGISTRATION", e => ((DN)e.ConfObject).Number, () =>
                    reg = Put("REGISTRATION", ("dnid", ext.ID), ("contact", "sip:1107@10.0.0.7:5060"),
                        ("userAgent", "A-Phone"), ("sourceAddress", "10.0.0.7"), ("expires", "13000000000")));
                // One insert notification is expected, and it carries the registered DN, not the
                // registration.
                Assert.Equal(new[] { "I:1107" }, seen);
                Assert.True(ext.IsRegistered);
                var contact = Assert.Single(ext.GetRegistrarContactsEx());
                Assert.Equal("A-Phone", contact.UserAgent);
                Assert.Equal("10.0.0.7", contact.SourceAddress);
                Assert.Equal("1107", contact.DN.Number);
                Assert.Equal(new DateTime(2012, 12, 14, 23, 6, 40, DateTimeKind.Utc), contact.Expires);
                Assert.Equal(new[] { "sip:1107@10.0.0.7:5060" }, ext.GetRegistrarContacts());

                seen = Notified("REGISTRATION", e => ((DN)e.ConfObject).Number, () => Assert.True(Drop("REGISTRATION", reg)));
                // Resetting to 0 tells the finally block there is nothing left to drop.
                reg = 0;
                Assert.Equal(new[] { "D:1107" }, seen);
                // IsRegistered changes on the same object created before the record existed, so
                // the flag is read live and not cached.
                Assert.False(ext.IsRegistered);
            }
            finally
            {
                if (reg != 0) Drop("REGISTRATION", reg);
                ext.Delete();
            }
        }

        [Fact]
        public void VoiceMailBoxCountersAreReadNotifiedAndCleanedUp()
        {
            var ext = NewExtension("1108");
            try
            {
                Assert.Equal(0, ext.VoiceMailBox.Total);
                var seen = Notified("VMBOXINFO", e => ((DN)e.ConfObject).Number, () =>
                    Put("VMBOXINFO", ("dnid", ext.ID), ("total", 7), ("new", 2)));
                Assert.Equal(new[] { "I:1108" }, seen);
                var box = PhoneSystem.Root.GetDNByNumber("1108").VoiceMailBox;
                Assert.Equal(7, box.Total);
                Assert.Equal(2, box.New);
                // With 7 in total and 2 new, the expected text is 2 over 5, and 5 is 7 minus 2.
                Assert.Equal("2/5", box.ToString());

                // The assignment changes the counters on this object only. No save is called.
                ext.VoiceMailBox = new VMBInformation(8, 3);
                Assert.Equal(8, ext.VoiceMailBox.Total);

                PhoneSystem.Root.CleanUpVoiceMailBoxInformation();
                // The cleanup resets the counter even on the extension object that was already
                // loaded.
                Assert.Equal(0, ext.VoiceMailBox.Total);
            }
            finally
            {
                ext.Delete();
            }
        }

        [Fact]
        public void ActiveConnectionsAreGroupedByCallWithAttachedData()
        {
            var ps = PhoneSystem.Root;
            var ext = NewExtension("1109");
            var time = new byte[16];
            // Eight 16-bit values in machine byte order fill the 16 bytes exactly. The
            // LastChangeStatus check shows them read as year, month, then day 13, hour 9, minute
            // 30 and second 5.
            new short[] { 2026, 12, 0, 13, 9, 30, 5, 0 }.Select((v, i) => BitConverter.GetBytes(v)).SelectMany(b => b).ToArray().CopyTo(time, 0);
            var ids = new List<int>();
            try
            {
                var seen = Notified("CONNECTION", e => ((ActiveConnection)e.ConfObject).CallID + "." + ((ActiveConnection)e.ConfObject).CallConnectionID, () =>
                {
                    ids.Add(Put("CONNECTION", ("callid", 1900), ("legid", 1), ("dnid", ext.ID), ("statusEvent", 4),
                        ("initiator", 1), ("origdial", "5551234"), ("extnumber", "5551234"), ("time", time), ("qcid", "A-q7")));
                    // The second leg of call 1900 has no dnid.
                    ids.Add(Put("CONNECTION", ("callid", 1900), ("legid", 2), ("statusEvent", 3), ("extnumber", "5551234")));
                });
                Assert.Equal(new[] { "I:1900.1", "I:1900.2" }, seen);

                // Legs are grouped under their callid, so both inserts land in one entry.
                var legs = ps.GetActiveConnectionsByCallID()[1900];
                Assert.Equal(2, legs.Count);
                var mine = legs.Single(c => c.CallConnectionID == 1);
                Assert.Equal("1109", mine.DN.Number);
                Assert.Equal(ConnectionStatus.Connected, mine.Status);
                Assert.True(mine.IsOutbound);
                Assert.Equal("5551234", mine.DialedNumber);
                Assert.Equal(new DateTime(2026, 12, 13, 9, 30, 5, DateTimeKind.Utc), mine.LastChangeStatus);
                // The indexer and AttachedData return the same attached value.
                Assert.Equal("A-q7", mine["qcid"]);
                Assert.Equal("A-q7", mine.AttachedData["qcid"]);
                var other = legs.Single(c => c.CallConnectionID == 2);
                Assert.Equal(ConnectionStatus.Ringing, other.Status);
                // Leg 2 has no dnid, yet its InternalParty is expected to be 1109, the DN of the
                // other leg in the call.
                Assert.Equal("1109", other.InternalParty.Number);
                // The extension sees one entry for call 1900 although the call has two legs. The
                // root-level list is expected to be empty.
                Assert.Equal(1900, Assert.Single(ext.GetActiveConnections()).CallID);
                Assert.Empty(ps.GetActiveConnections());

                // The delete notification still carries the attached data of the removed leg.
                seen = Notified("CONNECTION", e => ((ActiveConnection)e.ConfObject)["qcid"], () => Drop("CONNECTION", ids[0]));
                Assert.Equal(new[] { "D:A-q7" }, seen);
            }
            finally
            {
                // ids[0] was already dropped above, and the result of this second Drop is ignored.
                ids.ForEach(id => Drop("CONNECTION", id));
                ext.Delete();
            }
        }

        [Fact]
        public void OnBehalfOfIsGivenOnlyForALineOrSpecialMenuLeg()
        {
            var ext = NewExtension("1111");
            var menu = PhoneSystem.Root.GetTenant().CreateSpecialMenu("1112");
            menu.Save();
            var ids = new[] { Put("CONNECTION", ("callid", 1901), ("legid", 1), ("dnid", ext.ID), ("onbehlfof", "1111")),
                              Put("CONNECTION", ("callid", 1901), ("legid", 2), ("dnid", menu.ID), ("onbehlfof", "1111")) };
            try
            {
                var legs = PhoneSystem.Root.GetActiveConnectionsByCallID()[1901];
                // A leg on an ordinary extension gives no OnBehalfOf. The special menu leg
                // resolves it to DN 1111.
                Assert.Null(legs.Single(c => c.CallConnectionID == 1).OnBehalfOf);
                Assert.Equal("1111", legs.Single(c => c.CallConnectionID == 2).OnBehalfOf.Number);
            }
            finally
            {
                Array.ForEach(ids, id => Drop("CONNECTION", id));
                menu.Delete();
                ext.Delete();
            }
        }

        [Fact]
        public void StatisticsAreCreatedUpdatedNotifiedAndDeleted()
        {
            var ps = PhoneSystem.Root;
            // No S_ATEST statistics exist at the start.
            Assert.Empty(ps.InitializeStatistics("S_ATEST"));
            var seen = Notified("S_ATEST", e => ((Statistics)e.ConfObject).GetName() + "=" + ((Statistics)e.ConfObject)["calls"], () =>
            {
                var s = ps.CreateStatistics("S_ATEST", "A-queue");
                s["calls"] = "3";
                s.update();
                // A second CreateStatistics with the same name and key returns the stored record,
                // already holding 3.
                var again = ps.CreateStatistics("S_ATEST", "A-queue");
                Assert.Equal("3", again["calls"]);
                again["calls"] = "4";
                again.update();
                // Both creates share one record.
                Assert.Equal(new[] { "4" }, ps.InitializeStatistics("S_ATEST").Select(x => x["calls"]));
                again.Delete();
            });
            // The expected sequence is insert, update, then delete, and the delete still shows the
            // last value, 4.
            Assert.Equal(new[] { "I:A-queue=3", "U:A-queue=4", "D:A-queue=4" }, seen);
            Assert.Empty(ps.InitializeStatistics("S_ATEST"));
        }

        [Fact]
        public void StatisticsNameAndIdCannotBeSetAsValues()
        {
            var s = PhoneSystem.Root.CreateStatistics("A-reserved");
            // The name and id keys are reserved, and setting either one throws at assignment.
            Assert.Throws<ObjectSavingException>(() => s["__name"] = "x");
            Assert.Throws<ObjectSavingException>(() => s["id"] = "1");
        }

        [Fact]
        public void BatchSaveWritesTheDnAndItsRecordsInOneCommit()
        {
            var ps = PhoneSystem.Root;
            var before = new PhoneSystem.InternalStat();
            // The counter snapshot taken before creation gives the baseline for the transaction
            // count.
            ps.GetInternalStat(before);
            Extension ext = null;
            var seen = Notified("DN", e => ((Extension)e.ConfObject).FirstName + "," + ((DN)e.ConfObject).GetPropertyValue("A-ONE") + "," + ((DN)e.ConfObject).GetPropertyValue("A-TWO"), () =>
                ext = NewExtension("1110", e =>
                {
                    e.FirstName = "A-Batch";
                    e.SetProperty("A-ONE", "1");
                    e.SetProperty("A-TWO", "2");
                }));
            try
            {
                var after = new PhoneSystem.InternalStat();
                ps.GetInternalStat(after);
                // Exactly one extra send transaction covers the extension and both properties.
                Assert.Equal(before.sendTransactions + 1, after.sendTransactions);
                // A single insert notification already carries both properties, so they are stored
                // in the same commit as the DN.
                Assert.Equal(new[] { "I:A-Batch,1,2" }, seen);
            }
            finally
            {
                ext.Delete();
            }
        }
    }
}
