/*
 * Tests that create queues, ring groups, IVRs, fax, park, conference and special-menu extensions,
 * and extension groups through the library's root object. Each test saves the object, reads it
 * back by number or name, and checks the stored fields and the reverse lookups from member
 * extensions. Tests drop any DN left at their numbers before they start and drop them again in
 * finally, so an aborted run does not block the next one. The shared "PhoneSystem" collection
 * stops xUnit from running these tests in parallel with other tests that use the same root. One
 * test subscribes to the Updated event to check which DNs a queue change reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration;
using SOLLAVEX.Configuration.Exceptions;
using Xunit;

namespace Backend.Tests.Config
{
    /// <summary>
    /// Queues, ring groups, IVRs, the special DN kinds and extension groups, through the
    /// configuration library's public API on the native store stand-in. Numbers 3000-3999.
    /// </summary>
    [Collection("PhoneSystem")]
    public class QueueAndGroupTests
    {
        /// <summary>
        /// All lookups and creations go through the library's root object; the tests keep no
        /// instance of their own.
        /// </summary>
        static PhoneSystem Ps => PhoneSystem.Root;

        /// <summary>
        /// Clears the number first, so the new extension does not meet a DN left at that number by
        /// an earlier run.
        /// </summary>
        static Extension NewExtension(string number)
        {
            Drop(number);
            return PbxRecords.NewExtension(number);
        }

        /// <summary>
        /// The null-conditional call makes this a no-op for a number with no DN, so the same call
        /// works both before a test and in its finally block.
        /// </summary>
        static void Drop(params string[] numbers)
        {
            foreach (var n in numbers)
                Ps.GetDNByNumber(n)?.Delete();
        }

        [Fact]
        public void QueueWithAgentsManagersStrategyAndNoAnswerForward()
        {
            // Three extensions are used: two agents and one manager who also receives the
            // no-answer forward.
            var a1 = NewExtension("3001");
            var a2 = NewExtension("3002");
            var boss = NewExtension("3003");
            Drop("3800");
            try
            {
                var q = Ps.GetTenant().CreateQueue("3800");
                q.Name = "C-Sales";
                q.PollingStrategy = Queue.PollingStrategyType.LeastTalkTime;
                q.RingTimeout = 20;
                q.MasterTimeout = 600;
                q.OnHoldFile = "moh.wav";
                q.AnnounceQueuePosition = true;
                q.AnnouncementInterval = 30;
                // The agent for 3002 is created first and placed first in the array, so the
                // read-back order 3002, 3001 shows that the stored order follows the array, not
                // the numbers.
                var first = q.CreateAgent(a2);
                // Only this agent is logged in; the other agent keeps its default status, which
                // reads back as LoggedOut.
                first.QueueStatus = QueueStatusType.LoggedIn;
                q.QueueAgents = new[] { first, q.CreateAgent(a1) };
                q.QueueManagers = new[] { q.CreateManager(boss) };
                q.ForwardNoAnswer.To = DestinationType.Extension;
                q.ForwardNoAnswer.Internal = boss;
                // The two-argument SetProperty stores the value as given; it reads back as the
                // string "5".
                q.SetProperty("WRAPUP_TIME", "5");
                q.Save();

                // GetDNByNumber returns the DN subtype, so the result can be cast to Queue.
                var read = (Queue)Ps.GetDNByNumber("3800");
                Assert.Equal("C-Sales", read.Name);
                Assert.Equal(Queue.PollingStrategyType.LeastTalkTime, read.PollingStrategy);
                Assert.Equal(20, read.RingTimeout);
                Assert.Equal(600, read.MasterTimeout);
                Assert.Equal("moh.wav", read.OnHoldFile);
                Assert.True(read.AnnounceQueuePosition);
                Assert.Equal(30, read.AnnouncementInterval);
                Assert.Equal(new[] { "3002", "3001" }, read.QueueAgents.Select(x => x.DN.Number));
                Assert.Equal(new[] { QueueStatusType.LoggedIn, QueueStatusType.LoggedOut }, read.QueueAgents.Select(x => x.QueueStatus));
                // Members mirrors QueueAgents as plain DNs, in the same order.
                Assert.Equal(new[] { "3002", "3001" }, read.Members.Select(x => x.Number));
                Assert.Equal("3003", read.QueueManagers.Single().DN.Number);
                Assert.Equal(DestinationType.Extension, read.ForwardNoAnswer.To);
                Assert.Equal("3003", read.ForwardNoAnswer.Internal.Number);
                Assert.Equal("5", read.GetPropertyValue("WRAPUP_TIME"));
                Assert.Equal("C-Sales", Ps.GetQueues().Single(x => x.Number == "3800").Name);
                // The reverse lookup from the agent extension finds the queue it belongs to.
                Assert.Equal("3800", ((Extension)Ps.GetDNByNumber("3001")).GetQueues().Single().Number);
                // Assigning null clears the lists. They then read back as empty rather than null,
                // and Members empties too because it follows the agents. Nothing is saved here;
                // this checks only the in-memory state.
                read.QueueAgents = null;
                read.QueueManagers = null;
                Assert.Empty(read.Members);
                Assert.Empty(read.QueueAgents);
                Assert.Empty(read.QueueManagers);

                // Deleting the queue also removes it from the agent's reverse lookup.
                read.Delete();
                Assert.Null(Ps.GetDNByNumber("3800"));
                Assert.Empty(((Extension)Ps.GetDNByNumber("3001")).GetQueues());
            }
            finally
            {
                // Runs even when an assertion fails, so the numbers are free for the next run.
                Drop("3800", "3001", "3002", "3003");
            }
        }

        [Fact]
        public void StoredQueueAgentsReorderedAndLoggedInAndPropertyChanged()
        {
            var a1 = NewExtension("3004");
            var a2 = NewExtension("3005");
            Drop("3801");
            try
            {
                var q = Ps.GetTenant().CreateQueue("3801");
                q.QueueAgents = new[] { q.CreateAgent(a1), q.CreateAgent(a2) };
                q.Save();

                var read = Ps.GetQueues().Single(x => x.Number == "3801");
                // A property that was never set reads as null, not as an empty string.
                Assert.Null(read.GetPropertyValue("Password"));
                var agents = read.QueueAgents;
                // The hash codes are kept to compare against the reread agents. Later they are
                // expected in reversed order, which shows that reordering keeps each stored agent
                // record and only moves it.
                var ids = agents.Select(x => x.GetHashCode()).ToArray();
                // agents[1] is the 3005 agent, which comes first after the reverse. The expected
                // statuses are therefore LoggedIn, then LoggedOut.
                agents[1].QueueStatus = QueueStatusType.LoggedIn;
                read.QueueAgents = agents.Reverse().ToArray();
                // The four-argument form also sets the property's type and description. The later
                // two-argument call changes only the value, and the final Single check shows that
                // no second property was added.
                read.SetProperty("Password", "pw1", PropertyType.String, "password");
                read.Save();
                Assert.Equal("pw1", read.GetPropertyValue("Password"));
                read.SetProperty("Password", "pw2");
                read.Save();

                var again = (Queue)Ps.GetDNByNumber("3801");
                Assert.Equal(new[] { "3005", "3004" }, again.QueueAgents.Select(x => x.DN.Number));
                Assert.Equal(new[] { QueueStatusType.LoggedIn, QueueStatusType.LoggedOut }, again.QueueAgents.Select(x => x.QueueStatus));
                Assert.Equal(ids.Reverse(), again.QueueAgents.Select(x => x.GetHashCode()));
                Assert.Equal("pw2", again.GetPropertyValue("Password"));
                Assert.Single(again.GetProperties());
            }
            finally
            {
                Drop("3801", "3004", "3005");
            }
        }

        [Fact]
        public void RingGroupWithMembersStrategyAndExternalNoAnswer()
        {
            var m1 = NewExtension("3011");
            var m2 = NewExtension("3012");
            Drop("3810");
            try
            {
                var rg = Ps.GetTenant().CreateRingGroup("3810");
                rg.Name = "C-Ring";
                // RingAll is read back unchanged, together with the ring time of 25.
                rg.RingStrategy = RingGroup.StrategyType.RingAll;
                rg.RingTime = 25;
                // Members are given as m2, m1 and read back as 3012, 3011, so the list order is
                // kept.
                rg.Members = new DN[] { m2, m1 };
                // When the forward goes to an external number, its Internal target reads back as
                // null.
                rg.ForwardNoAnswer.To = DestinationType.External;
                rg.ForwardNoAnswer.External = "0123456";
                rg.Save();

                var read = (RingGroup)Ps.GetDNByNumber("3810");
                Assert.Equal("C-Ring", read.Name);
                Assert.Equal(RingGroup.StrategyType.RingAll, read.RingStrategy);
                Assert.Equal(25, read.RingTime);
                Assert.Equal(new[] { "3012", "3011" }, read.Members.Select(x => x.Number));
                Assert.Equal(DestinationType.External, read.ForwardNoAnswer.To);
                Assert.Equal("0123456", read.ForwardNoAnswer.External);
                Assert.Null(read.ForwardNoAnswer.Internal);
                // GetRingGroups is called on the base DN type here, so the reverse lookup does not
                // need a cast to Extension.
                Assert.Equal("3810", Ps.GetDNByNumber("3011").GetRingGroups().Single().Number);
                Assert.Contains(Ps.GetRingGroups(), x => x.Number == "3810");
                // A null assignment empties the member list in memory; nothing is saved.
                read.Members = null;
                Assert.Empty(read.Members);

                read.Delete();
                Assert.Null(Ps.GetDNByNumber("3810"));
                Assert.Empty(Ps.GetDNByNumber("3011").GetRingGroups());
            }
            finally
            {
                Drop("3810", "3011", "3012");
            }
        }

        [Fact]
        public void IvrWithMenuItemsAndTimeoutForward()
        {
            var target = NewExtension("3021");
            Drop("3820");
            try
            {
                var ivr = Ps.GetTenant().CreateIVR("3820");
                ivr.Name = "C-Menu";
                ivr.PromptFilename = "welcome.wav";
                ivr.Timeout = 15;
                ivr.TimeoutForwardType = IVRForwardType.Extension;
                ivr.TimeoutForwardDN = target;
                // CreateIVRForward only builds a menu item. The item belongs to the IVR once it is
                // put in Forwards before Save.
                var one = ivr.CreateIVRForward();
                one.Number = 1;
                one.ForwardType = IVRForwardType.Extension;
                one.ForwardDN = target;
                // Key 9 repeats the prompt and is given no target DN; it reads back with ForwardDN
                // null.
                var nine = ivr.CreateIVRForward();
                nine.Number = 9;
                nine.ForwardType = IVRForwardType.RepeatPrompt;
                ivr.Forwards = new[] { one, nine };
                ivr.Save();

                var read = (IVR)Ps.GetDNByNumber("3820");
                Assert.Equal("C-Menu", read.Name);
                Assert.Equal("welcome.wav", read.PromptFilename);
                Assert.Equal(15, read.Timeout);
                Assert.Equal(IVRForwardType.Extension, read.TimeoutForwardType);
                Assert.Equal("3021", read.TimeoutForwardDN.Number);
                // The items are sorted by key because the test does not rely on the stored order.
                // The keys compare as a byte sequence.
                var items = read.Forwards.OrderBy(x => x.Number).ToArray();
                Assert.Equal(new byte[] { 1, 9 }, items.Select(x => x.Number));
                Assert.Equal("3021", items[0].ForwardDN.Number);
                Assert.Equal(IVRForwardType.RepeatPrompt, items[1].ForwardType);
                Assert.Null(items[1].ForwardDN);
                Assert.Contains(Ps.GetIVRs(), x => x.Number == "3820");

                read.Delete();
                Assert.Null(Ps.GetDNByNumber("3820"));
            }
            finally
            {
                Drop("3820", "3021");
            }
        }

        [Fact]
        public void FaxParkConferenceAndSpecialMenuExtensions()
        {
            // The four numbers are cleared first because each create call needs a free number.
            Drop("3830", "3831", "3832", "3833");
            var t = Ps.GetTenant();
            try
            {
                var fax = t.CreateFaxExtension("3830");
                fax.FaxEmailAddress = "fax@c.local";
                fax.AuthID = "C-fax";
                fax.AuthPassword = "secret";
                fax.OutboundCallerId = "3830";
                fax.Save();
                // Park extensions and special menus are saved with no fields set; only their type
                // is checked on read.
                t.CreateParkExtension("3831").Save();
                var conf = t.CreateConferencePlaceExtension("3832");
                conf.IsGateway = true;
                conf.Save();
                t.CreateSpecialMenu("3833").Save();

                var readFax = (FaxExtension)Ps.GetDNByNumber("3830");
                Assert.Equal("fax@c.local", readFax.FaxEmailAddress);
                Assert.Equal("C-fax", readFax.AuthID);
                Assert.Equal("secret", readFax.AuthPassword);
                Assert.Equal("3830", readFax.OutboundCallerId);
                // IsType checks the exact subtype that the lookup returns for the number.
                Assert.IsType<ParkExtension>(Ps.GetDNByNumber("3831"));
                Assert.True(((ConferencePlaceExtension)Ps.GetDNByNumber("3832")).IsGateway);
                Assert.IsType<SpecialMenu>(Ps.GetDNByNumber("3833"));
                Assert.Contains(Ps.GetFaxExtensions(), x => x.Number == "3830");
                Assert.Contains(Ps.GetParkExtensions(), x => x.Number == "3831");
                Assert.Contains(Ps.GetConferencePlaceExtensions(), x => x.Number == "3832");
                Assert.Contains(Ps.GetSpecialMenus(), x => x.Number == "3833");

                // Each kind is deleted through the base DN and must be gone at once. The fax list
                // is then checked so the per-kind lists are known to drop it too.
                foreach (var n in new[] { "3830", "3831", "3832", "3833" })
                {
                    Ps.GetDNByNumber(n).Delete();
                    Assert.Null(Ps.GetDNByNumber(n));
                }
                Assert.DoesNotContain(Ps.GetFaxExtensions(), x => x.Number == "3830");
            }
            finally
            {
                Drop("3830", "3831", "3832", "3833");
            }
        }

        [Fact]
        public void ExtensionGroupWithMembersRolesAndProperties()
        {
            var e1 = NewExtension("3041");
            var e2 = NewExtension("3042");
            // Groups are looked up by name, not number, so a leftover group with this name is
            // deleted first.
            Ps.GetGroupByName("C-Team")?.Delete();
            try
            {
                var g = Ps.GetTenant().CreateGroup();
                g.Name = "C-Team";
                // Only the first member gets the "admin" role tag; the second is created without
                // one.
                g.GroupMembers = new[] { g.CreateGroupMember(e1, "admin"), g.CreateGroupMember(e2) };
                g.Save();
                // The property is created after the group is saved and is stored by its own Save
                // call, not by the group's.
                var prop = g.CreateProperty();
                prop.Name = "C-LIMIT";
                prop.Value = "3";
                prop.Type = PropertyType.Int32;
                prop.Description = "calls at once";
                prop.Save();

                var read = Ps.GetGroupByName("C-Team");
                // Members are sorted by number because the stored order is not under test.
                var members = read.GroupMembers.OrderBy(x => x.DN.Number).ToArray();
                Assert.Equal(new[] { "3041", "3042" }, members.Select(x => x.DN.Number));
                Assert.Equal("admin", members[0].RoleTag);
                // Each member links back to its group, so the group name is reachable from the
                // member.
                Assert.Equal("C-Team", members[1].Group.Name);
                Assert.Equal("3", read.GetPropertyValue("C-LIMIT"));
                Assert.Equal(PropertyType.Int32, read.GetPropertyByName("C-LIMIT").Type);
                Assert.Equal("calls at once", read.GetProperties().Single().Description);
                // The reverse lookup from the extension lists the group it belongs to.
                Assert.Equal("C-Team", Ps.GetDNByNumber("3041").Groups.Single().Name);
                Assert.Contains(Ps.GetExtensionGroups(), x => x.Name == "C-Team");

                read.Delete();
                Assert.Null(Ps.GetGroupByName("C-Team"));
                // Deleting the group also empties the membership list seen from the extension.
                Assert.Empty(Ps.GetDNByNumber("3041").GroupMembers);
            }
            finally
            {
                Ps.GetGroupByName("C-Team")?.Delete();
                Drop("3041", "3042");
            }
        }

        [Fact]
        public void ChangeOfAQueueOrItsMembersIsReportedAsUpdateOfTheirDns()
        {
            var agent = NewExtension("3006");
            Drop("3802");
            var q = Ps.GetTenant().CreateQueue("3802");
            // The queue is saved before the handler is attached, so its creation is not recorded.
            q.Save();
            var seen = new List<string>();
            // Records each update as entity name and DN number. The cast assumes that every
            // Updated event raised in this block carries a DN.
            NotificationEventHandler log = (s, e) => seen.Add(e.EntityName + ":" + ((DN)e.ConfObject).Number);
            Ps.Updated += log;
            try
            {
                // A change to a queue field reports one update, for the queue's DN.
                q.PollingStrategy = Queue.PollingStrategyType.RingAll;
                q.Save();
                // Adding an agent reports an update of the agent's extension and then one of the
                // queue. This gives the expected sequence DN:3802, DN:3006, DN:3802.
                q.QueueAgents = new[] { q.CreateAgent(agent) };
                q.Save();
            }
            finally
            {
                // The handler is removed before Drop, so the clean-up deletions are left out of
                // the recorded list.
                Ps.Updated -= log;
                Drop("3802", "3006");
            }
            Assert.Equal(new[] { "DN:3802", "DN:3006", "DN:3802" }, seen);
        }

        [Fact]
        public void NewQueueNeedsAFreeNumber()
        {
            NewExtension("3009");
            try
            {
                // A blank number is refused, and a number already held by an extension raises
                // ObjectAlreadyExistsException.
                Assert.Throws<DNNameIsNotSpecified>(() => Ps.GetTenant().CreateQueue(""));
                Assert.Throws<ObjectAlreadyExistsException>(() => Ps.GetTenant().CreateQueue("3009"));
            }
            finally
            {
                Drop("3009");
            }
        }

        [Fact]
        public void DeletedAgentExtensionLeavesItsQueuesAndGroups()
        {
            var gone = NewExtension("3007");
            var stays = NewExtension("3008");
            Drop("3803");
            var q = Ps.GetTenant().CreateQueue("3803");
            // DNs assigned through Members become queue agents; the later check reads them back
            // through QueueAgents.
            q.Members = new DN[] { gone, stays };
            q.Save();
            var g = Ps.GetTenant().CreateGroup();
            g.Name = "C-Cascade";
            g.GroupMembers = new[] { g.CreateGroupMember(gone) };
            g.Save();
            try
            {
                // Deleting the extension alone removes it from the queue's agents and from the
                // group's members, without either of them being saved again.
                gone.Delete();
                Assert.Equal(new[] { "3008" }, ((Queue)Ps.GetDNByNumber("3803")).QueueAgents.Select(x => x.DN.Number));
                Assert.Empty(Ps.GetGroupByName("C-Cascade").GroupMembers);
            }
            finally
            {
                // The group is deleted by its object because Drop works only on DN numbers.
                g.Delete();
                Drop("3803", "3007", "3008");
            }
        }
    }
}
