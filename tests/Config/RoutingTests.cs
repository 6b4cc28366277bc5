/*
 * Tests for the routing side of the configuration: gateways and VoIP providers, the gateway
 * parameter catalogue and codecs, external lines with inbound routing rules, outbound rules,
 * tenant office hours, break time and holidays, extension forwarding rules, gateway deletion
 * events, and argument checks. The rule hour, condition and call type rows, and the gateway
 * parameter rows, are written straight into the store with PbxRecords.Put. PbxChanged then makes
 * the library reread them. The lazy types value makes sure the rule type rows exist before any
 * test gets the root through Ps. StoredPriority reads a raw inbound rule record through the native
 * calls to compare stored priorities. Tests remove what they create, mostly in finally blocks.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration;
using SOLLAVEX.Configuration.Exceptions;
using Xunit;
using static Backend.Tests.Config.PbxRecords;

namespace Backend.Tests.Config
{
    /// <summary>
    /// Gateways, providers, the gateway parameter catalogue and codecs, external lines with inbound
    /// rules, outbound rules, office hours, rule hours and holidays, through the library's public API.
    /// </summary>
    [Collection("PhoneSystem")]
    public class RoutingTests
    {
        // A change of the configuration server record makes the library drop its type caches.
        static void PbxChanged() => Drop("CFGSERVER", Put("CFGSERVER", ("name", "D-reload")));

        /// <summary>
        /// Writes one row per enum member into each of the three rule type tables, using the enum's
        /// integer as id and its name as description, and marks each row as usable for inbound and
        /// extension rules. It then signals a change so the library reloads its type caches. The
        /// Lazy runs this once per test run, and the class never drops these rows.
        /// </summary>
        static readonly Lazy<bool> types = new Lazy<bool>(() =>
        {
            foreach (RuleHoursType t in Enum.GetValues(typeof(RuleHoursType)))
                Put("RULEHOURS", ("id", (int)t), ("description", t.ToString()), ("inboundrules", 1), ("extensionrules", 1));
            foreach (RuleConditionType t in Enum.GetValues(typeof(RuleConditionType)))
                Put("RULECONDITION", ("id", (int)t), ("description", t.ToString()), ("inboundrules", 1), ("extensionrules", 1));
            foreach (RuleCallTypeType t in Enum.GetValues(typeof(RuleCallTypeType)))
                Put("RULECALLTYPE", ("id", (int)t), ("description", t.ToString()), ("inboundrules", 1), ("extensionrules", 1));
            PbxChanged();
            return true;
        });

        static PhoneSystem Ps
        {
            // Reading the discard forces the lazy setup, so every test reaches the root only after
            // the rule types exist. Lazy's default mode runs the factory once even when two
            // threads ask at the same time.
            get { _ = types.Value; return PhoneSystem.Root; }
        }

        /// <summary>
        /// Builds and saves an analog gateway with a fixed host. Analog gateways are expected in
        /// the PSTN list.
        /// </summary>
        static Gateway NewGateway(string name)
        {
            var gw = Ps.CreateGateway();
            gw.Name = name;
            gw.Host = "gw.local";
            gw.Type = GatewayType.Analog;
            gw.Save();
            return gw;
        }

        [Fact]
        public void GatewaysAndProvidersAreSavedListedAndDeleted()
        {
            // The root is captured once, so the setup check runs at the start of the test.
            var ps = Ps;
            var gw = NewGateway("D-pstn");
            var vp = ps.CreateVoipProvider();
            vp.Name = "D-sip";
            vp.ProxyHost = "proxy.local";
            vp.ProxyPort = 5060;
            vp.Save();
            try
            {
                Assert.Contains("D-pstn", ps.GetPSTNs().Select(x => x.Name));
                // A VoIP provider is listed among the gateways, as a VoipProvider, but not among
                // the PSTNs.
                Assert.DoesNotContain("D-sip", ps.GetPSTNs().Select(x => x.Name));
                var read = ps.GetVoipProviders().Single(x => x.Name == "D-sip");
                Assert.Equal("proxy.local", read.ProxyHost);
                Assert.Equal(5060, read.ProxyPort);
                Assert.IsType<VoipProvider>(ps.GetGateways().Single(x => x.Name == "D-sip"));
                Assert.Equal("gw.local", ps.GetGateways().Single(x => x.Name == "D-pstn").Host);
            }
            finally
            {
                gw.Delete();
                vp.Delete();
            }
            // After deletion neither object appears in any list.
            Assert.DoesNotContain(ps.GetGateways(), x => x.Name == "D-pstn" || x.Name == "D-sip");
            Assert.DoesNotContain(ps.GetVoipProviders(), x => x.Name == "D-sip");
        }

        [Fact]
        public void GatewayKeepsParameterBindingsAndCodecsInOrder()
        {
            var ps = Ps;
            // Put returns the new row's id, which links the rows and drops them later. This
            // parameter is enabled and may carry a DID.
            int par = Put("GWPAR", ("value", "D-PAR"), ("description", "caller"), ("enabled", 1), ("canhavedid", 1));
            int val = Put("GWPARVALUE", ("value", "D-VAL"), ("description", "from field"), ("enabled", 1));
            int link = Put("GWPAR2PARVALUE", ("fkidgwpar", par), ("fkidgwparvalue", val), ("linktype", 1)); // inbound
            // A disabled parameter; the lookup by name must not find it.
            int off = Put("GWPAR", ("value", "D-OFF"), ("enabled", 0));
            // Reloads the catalogue so the new rows are seen.
            PbxChanged();
            var c1 = ps.CreateCodec(); c1.Name = "D-G711"; c1.RFCName = "PCMU"; c1.SamplingRate = 8000; c1.Save();
            var c2 = ps.CreateCodec(); c2.Name = "D-G722"; c2.RFCName = "G722"; c2.SamplingRate = 16000; c2.Save();
            var gw = NewGateway("D-params");
            try
            {
                Assert.Null(ps.GetGatewayParameterByName("D-OFF"));
                var p = ps.GetGatewayParameterByName("D-PAR");
                Assert.True(p.CanHaveDID);
                // The single link is inbound only, so the parameter's outbound value list stays
                // empty.
                Assert.Equal(new[] { "D-VAL" }, p.PossibleValuesAsInbound.Select(x => x.Name));
                Assert.Empty(p.PossibleValuesAsOutbound);
                // The value also resolves back to its parameter for inbound use.
                Assert.Equal(new[] { "D-PAR" }, ps.GetGatewayParameterValueByName("D-VAL").GetCorrespondingParametersForInbound().Select(x => x.Name));

                var b = gw.CreateGatewayParameterBinding();
                b.Param = p;
                b.Value = ps.GetGatewayParameterValueByName("D-VAL");
                gw.InboundParams = new[] { b };
                // Codecs are given as G722, then G711, and read back in that order, so the list
                // order is stored.
                gw.Codecs = new[] { c2, c1 };
                gw.Save();

                var read = ps.GetGateways().Single(x => x.Name == "D-params");
                Assert.Equal("D-VAL", read.InboundParams.Single().Value.Name);
                Assert.Equal("D-PAR", read.InboundParams.Single().Param.Name);
                Assert.Empty(read.OutboundParams);
                Assert.Equal(new[] { "D-G722", "D-G711" }, read.Codecs.Select(x => x.Name));
                // The codec links back to the gateways that use it.
                Assert.Contains("D-params", c1.Gateways.Select(x => x.Name));

                // A binding whose value link is cleared, and a gateway whose codec list is cleared, read back empty.
                var bound = read.InboundParams.Single();
                bound.Value = null;
                Assert.Null(bound.Value);
                read.Codecs = null;
                Assert.Empty(read.Codecs);
            }
            finally
            {
                gw.Delete();
                c1.Delete();
                c2.Delete();
                // The link row is dropped before the value and parameter rows it refers to. The
                // later change signal makes the library forget the cached catalogue.
                Drop("GWPAR2PARVALUE", link);
                Drop("GWPARVALUE", val);
                Drop("GWPAR", par);
                Drop("GWPAR", off);
                PbxChanged();
            }
            // None of the test codecs remain, and the removed parameter is no longer found.
            Assert.DoesNotContain(ps.GetCodecs(), x => x.Name.StartsWith("D-"));
            Assert.Null(ps.GetGatewayParameterByName("D-PAR"));
        }

        /// <summary>
        /// Builds and saves an external line on the gateway, with a fixed external number and DID
        /// range and one inbound rule per name. Each rule's Data is the name plus "-did", and its
        /// forward goes to "555" followed by the name's length. For example, "D-day" has length 5
        /// and so gives "5555". All rules use BasedOnDID, ExternalCallsOnly and OfficeHours, which
        /// need the type rows that Ps sets up.
        /// </summary>
        static ExternalLine NewLine(Gateway gw, string number, params string[] ruleNames)
        {
            var line = Ps.GetTenant().CreateExternalLine(gw, number);
            line.ExternalNumber = "0301234567";
            line.DIDNumbers = "100-199";
            line.RoutingRules = ruleNames.Select(n =>
            {
                var r = line.CreateRoutingRule();
                r.RuleName = n;
                r.Data = n + "-did";
                r.Forward.To = DestinationType.External;
                r.Forward.External = "555" + n.Length;
                r.Conditions.Condition = Ps.GetRuleConditionByType(RuleConditionType.BasedOnDID);
                r.Conditions.CallType = Ps.GetRuleCallTypeByType(RuleCallTypeType.ExternalCallsOnly);
                r.Conditions.Hours = Ps.GetRuleHourTypeByType(RuleHoursType.OfficeHours);
                return r;
            }).ToArray();
            line.Save();
            return line;
        }

        /// <summary>
        /// A specific-hours schedule with a single period, on Tuesday from 8:00 to 12:00.
        /// </summary>
        static Schedule Tuesday8to12()
        {
            var hours = new Schedule(Ps.GetRuleHourTypeByType(RuleHoursType.SpecificHours));
            hours.Add(DayOfWeek.Tuesday, TimeSpan.FromHours(8), TimeSpan.FromHours(12));
            return hours;
        }

        /// <summary>
        /// A plain cast: it throws InvalidCastException if the number holds another DN kind, and
        /// gives null if the number holds nothing.
        /// </summary>
        static ExternalLine ReadLine(string number) => (ExternalLine)Ps.GetDNByNumber(number);

        [Fact]
        public void ExternalLineIsSavedWithInboundRulesAndDeletedWithItsGateway()
        {
            // Row counts are taken first, so the test compares against them and does not depend on
            // rows made elsewhere.
            int calendars = Count("CALENDAR"), rules = Count("INBOUNDRULE");
            var gw = NewGateway("D-line-gw");
            NewLine(gw, "4001", "D-day", "D-night");
            // Two rule names give two new inbound rule rows.
            Assert.Equal(rules + 2, Count("INBOUNDRULE"));

            var read = ReadLine("4001");
            Assert.Equal("0301234567", read.ExternalNumber);
            Assert.Equal("D-line-gw", read.Gateway.Name);
            Assert.Contains("4001", Ps.GetExternalLines().Select(x => x.Number));
            Assert.Equal(new[] { "D-day", "D-night" }, read.RoutingRules.Select(x => x.RuleName));
            var rule = read.RoutingRules[0];
            Assert.Equal(DestinationType.External, rule.Forward.To);
            Assert.Equal("5555", rule.Forward.External);
            Assert.Equal("D-day-did", rule.Data);
            Assert.Equal(RuleConditionType.BasedOnDID, rule.Conditions.Condition.Type);
            Assert.Equal(RuleCallTypeType.ExternalCallsOnly, rule.Conditions.CallType.Type);
            Assert.Equal(RuleHoursType.OfficeHours, rule.Hours.HoursType.Type);

            // Replacing the hours of the second rule also changes its condition's hour type to
            // SpecificHours, as the reread shows.
            read.RoutingRules[1].Hours = Tuesday8to12();
            read.Save();
            var night = ReadLine("4001").RoutingRules[1];
            Assert.Equal(RuleHoursType.SpecificHours, night.Conditions.Hours.Type);
            // The Tuesday at 9:00 falls in the 8 to 12 period, but 9:00 on the Monday before does
            // not.
            Assert.True(night.Hours.IsActiveTime(new DateTime(2030, 12, 24, 9, 0, 0)));
            Assert.False(night.Hours.IsActiveTime(new DateTime(2030, 12, 23, 9, 0, 0)));

            // A gateway shared with another line stays when one of them is deleted.
            NewLine(gw, "4005").Delete();
            Assert.Equal("D-line-gw", ReadLine("4001").Gateway.Name);

            // Deleting the last line on the gateway also removes the gateway. The inbound rule and
            // calendar row counts return to their starting values.
            read.Delete();
            Assert.Null(Ps.GetDNByNumber("4001"));
            Assert.DoesNotContain(Ps.GetGateways(), x => x.Name == "D-line-gw");
            Assert.Equal(rules, Count("INBOUNDRULE"));
            Assert.Equal(calendars, Count("CALENDAR"));
        }

        [Fact]
        public void ReorderedInboundRulesSwapPriorities()
        {
            // The gateway is not kept in a variable because deleting the line also deletes the
            // gateway.
            NewLine(NewGateway("D-order-gw"), "4002", "D-first", "D-second");
            try
            {
                var read = ReadLine("4002");
                // Saving the reversed list reverses the stored order, and the reread shows the
                // names in swapped order.
                read.RoutingRules = read.RoutingRules.Reverse().ToArray();
                read.Save();
                Assert.Equal(new[] { "D-second", "D-first" }, ReadLine("4002").RoutingRules.Select(x => x.RuleName));

                // A rule appended after the stored ones takes a priority above the last one's.
                read = ReadLine("4002");
                var added = read.CreateRoutingRule();
                added.RuleName = "D-third";
                read.RoutingRules = read.RoutingRules.Append(added).ToArray();
                read.Save();
                // Priorities must rise strictly along the read order. The message joins them so a
                // failing run shows the actual values.
                var priorities = new[] { "D-second", "D-first", "D-third" }.Select(StoredPriority).ToArray();
                Assert.True(priorities[0] < priorities[1] && priorities[1] < priorities[2], string.Join(",", priorities));
            }
            finally
            {
                ReadLine("4002").Delete();
            }
        }

        /// <summary>
        /// Finds the inbound rule rows with this name through the native store and takes the first
        /// record pointer from the returned array, so the name must match at least one row. The
        /// pointer is read before the array is released, and the record is destroyed in finally
        /// after its priority is read, including when the read throws.
        /// </summary>
        static int StoredPriority(string ruleName)
        {
            var arr = get_WParamListHolder_by_string_value("INBOUNDRULE", "rulename", ruleName, out _);
            var rec = Marshal.ReadIntPtr(arr);
            ReleaseArray_WParamListHolder_all(arr);
            try { return (int)get_paramlist_int32(rec, "priority"); }
            finally { destruct_WParamListHolder(rec); }
        }

        [Fact]
        public void InboundRuleListedTwiceIsRefused()
        {
            NewLine(NewGateway("D-dup-gw"), "4003", "D-only");
            try
            {
                var read = ReadLine("4003");
                var rule = read.RoutingRules[0];
                // The same stored rule is listed twice. Save refuses it with an "Inconsistent rule
                // set" message and leaves the single stored rule unchanged.
                read.RoutingRules = new[] { rule, rule };
                var e = Assert.Throws<ObjectSavingException>(() => read.Save());
                Assert.Contains("Inconsistent rule set", e.Message);
                Assert.Single(ReadLine("4003").RoutingRules);
            }
            finally
            {
                ReadLine("4003").Delete();
            }
        }

        [Fact]
        public void OutboundRuleIsSavedWithRoutesRangesAndGroups()
        {
            var ps = Ps;
            var gw = NewGateway("D-out-gw");
            var grp = ps.GetTenant().CreateGroup();
            grp.Name = "D-group";
            grp.Save();
            var rule = ps.GetTenant().CreateOutboundRule();
            try
            {
                rule.Name = "D-out";
                rule.Prefix = "9";
                rule.Priority = 4;
                // A new outbound rule already has three routes before anything is set.
                Assert.Equal(3, rule.NumberOfRoutes);
                // The indexer returns a route; only the first route gets a gateway, digit
                // stripping and a prefix to prepend.
                rule[0].Gateway = gw;
                rule[0].StripDigits = 1;
                rule[0].Prepend = "00";
                var range = rule.CreateDNRange();
                range.From = "4100";
                range.To = "4199";
                rule.DNRanges = new[] { range };
                rule.DNGroups = new[] { grp };
                rule.Save();

                var read = ps.GetOutboundRules().Single(x => x.Name == "D-out");
                Assert.Equal("9", read.Prefix);
                Assert.Equal(4, read.Priority);
                // Setting the route count to one leaves it at three.
                read.NumberOfRoutes = 1;
                Assert.Equal(3, read.NumberOfRoutes);
                Assert.Equal("D-out-gw", read[0].Gateway.Name);
                Assert.Equal(1, read[0].StripDigits);
                Assert.Equal("00", read[0].Prepend);
                // Routes that were not set read back with no gateway.
                Assert.Null(read[1].Gateway);
                Assert.Equal(new[] { "4100-4199" }, read.DNRanges.Select(x => x.From + "-" + x.To));
                Assert.Equal(new[] { "D-group" }, read.DNGroups.Select(x => x.Name));
                // Null empties the DN range and group lists in memory.
                read.DNRanges = null;
                read.DNGroups = null;
                Assert.Empty(read.DNRanges);
                Assert.Empty(read.DNGroups);
            }
            finally
            {
                // The rule is deleted before the group and the gateway it refers to.
                rule.Delete();
                grp.Delete();
                gw.Delete();
            }
            Assert.DoesNotContain(ps.GetOutboundRules(), x => x.Name == "D-out");
        }

        [Fact]
        public void OfficeHoursBreakTimeAndHolidaysAreKeptByTheTenant()
        {
            var ps = Ps;
            var tenant = ps.GetTenant();
            var hours = new Schedule(ps.GetRuleHourTypeByType(RuleHoursType.SpecificHours));
            hours.Add(DayOfWeek.Monday, TimeSpan.FromHours(9), TimeSpan.FromHours(17));
            var pause = new Schedule(ps.GetRuleHourTypeByType(RuleHoursType.SpecificHours));
            pause.Add(DayOfWeek.Monday, TimeSpan.FromHours(12), TimeSpan.FromHours(13));
            // The tenant's hours and break time are saved together in one Save call.
            tenant.Hours = hours;
            tenant.BreakTime = pause;
            tenant.Save();
            var holiday = ps.GetTenant().CreateOfficeHoliday();
            holiday.Name = "D-holiday";
            holiday.Day = 24;
            holiday.DayEnd = 25;
            holiday.Month = holiday.MonthEnd = 12;
            holiday.Year = holiday.YearEnd = 2030;
            holiday.Save();
            try
            {
                var read = ps.GetTenant();
                var monday = new DateTime(2030, 12, 23);
                // Hours saved as SpecificHours read back as SpecificHoursExcludingHolidays.
                Assert.Equal(RuleHoursType.SpecificHoursExcludingHolidays, read.Hours.HoursType.Type);
                // Monday at 10:00 is inside the 9 to 17 period, and 18:00 is outside it.
                Assert.True(read.Hours.IsActiveTime(monday.AddHours(10)));
                Assert.False(read.Hours.IsActiveTime(monday.AddHours(18)));
                // A schedule of the out-of-office type with no periods of its own reports Monday
                // 18:00 as active, the hour that the tenant hours report as inactive.
                var outOfOffice = new Schedule(ps.GetRuleHourTypeByType(RuleHoursType.OutOfOfficeHours));
                Assert.True(outOfOffice.IsActiveTime(monday.AddHours(18)));
                // BreakTime indexed by day gives its periods; the Monday break begins at 12:00.
                Assert.Equal(TimeSpan.FromHours(12), read.BreakTime[DayOfWeek.Monday].Single().begin);
                // The holiday's first day is the Tuesday of that week. Tuesday at 15:00 is a
                // holiday, and the Monday before is not.
                Assert.True(read.IsHoliday(new DateTimeOffset(monday.AddDays(1).AddHours(15))));
                Assert.False(read.IsHoliday(new DateTimeOffset(monday.AddHours(15))));
                Assert.Contains("D-holiday", read.GetOfficeHolidays().Select(x => x.Name));
            }
            finally
            {
                holiday.Delete();
                tenant = ps.GetTenant();
                // The tenant is reset to empty specific-hours schedules, which is why Hours reads
                // back empty afterwards.
                tenant.Hours = new Schedule(ps.GetRuleHourTypeByType(RuleHoursType.SpecificHours));
                tenant.BreakTime = new Schedule(ps.GetRuleHourTypeByType(RuleHoursType.SpecificHours));
                tenant.Save();
            }
            Assert.Empty(ps.GetTenant().Hours);
            Assert.DoesNotContain("D-holiday", ps.GetTenant().GetOfficeHolidays().Select(x => x.Name));
        }

        [Fact]
        public void ExtensionRuleKeepsItsConditionsAndOwnHours()
        {
            var ext = Ps.GetTenant().CreateExtension("4010");
            // The rule carries its own Tuesday hours rather than an hour type, and forwards to
            // voicemail.
            var rule = ext.CreateForwardingRule();
            rule.Conditions.Condition = Ps.GetRuleConditionByType(RuleConditionType.ForwardAll);
            rule.Conditions.CallType = Ps.GetRuleCallTypeByType(RuleCallTypeType.AllCalls);
            rule.Hours = Tuesday8to12();
            rule.Forward.To = DestinationType.VoiceMail;
            // The rule is stored through the profile attached to the extension, all written by the
            // extension's single Save.
            var profile = ext.CreateFwdProfile("D-profile");
            profile.ForwardingRules = new[] { rule };
            ext.FwdProfiles = new[] { profile };
            ext.Save();
            try
            {
                var read = ((Extension)Ps.GetDNByNumber("4010")).FwdProfiles.Single().ForwardingRules.Single();
                Assert.Equal(RuleConditionType.ForwardAll, read.Conditions.Condition.Type);
                Assert.Equal(RuleCallTypeType.AllCalls, read.Conditions.CallType.Type);
                Assert.Equal(DestinationType.VoiceMail, read.Forward.To);
                Assert.Equal(RuleHoursType.SpecificHours, read.Hours.HoursType.Type);
                // The Tuesday period reads back with the same 12:00 end it was saved with.
                Assert.Equal(TimeSpan.FromHours(12), read.Hours[DayOfWeek.Tuesday].Single().end);
            }
            finally
            {
                Ps.GetDNByNumber("4010").Delete();
            }
        }

        [Fact]
        public void GatewayDeletionIsNotifiedWithItsPreviousData()
        {
            var gw = NewGateway("D-gone");
            string seen = null;
            NotificationEventHandler log = (s, e) =>
            {
                // Only gateway deletions are recorded. The event's object still carries the
                // gateway's name after the delete.
                if (e.EntityName == "GATEWAY" && e.ConfObject is Gateway g) seen = g.Name;
            };
            Ps.Deleted += log;
            try { gw.Delete(); }
            finally { Ps.Deleted -= log; }
            Assert.Equal("D-gone", seen);
            // Refresh on the deleted gateway returns false.
            Assert.False(gw.Refresh());
        }

        [Fact]
        public void HoursOutsideTheDayOrFromAnotherCalendarAreRefused()
        {
            var ps = Ps;
            // A time of day beyond 24 hours is refused both for a schedule period and for a
            // holiday start time.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Schedule.PeriodOfDay(TimeSpan.Zero, TimeSpan.FromHours(25)));
            Assert.Throws<ArgumentOutOfRangeException>(() => ps.GetTenant().CreateOfficeHoliday().TimeOfStartDate = TimeSpan.FromHours(25));
            // Neither the gateway nor the line is saved. The rule exists only to check that it
            // refuses an hours range made by the tenant, with an "Invalid owner" message.
            var rule = ps.GetTenant().CreateExternalLine(ps.CreateGateway(), "4004").CreateRoutingRule();
            var e = Assert.Throws<ArgumentException>(() => rule.HoursRanges = new[] { ps.GetTenant().CreateHoursRange() });
            Assert.Contains("Invalid owner", e.Message);
        }
    }
}
