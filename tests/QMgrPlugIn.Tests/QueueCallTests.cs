/*
 * Tests a queue plug-in by placing calls into queues built with CallQueue and checking what the
 * plug-in does with each one. CallQueue takes a queue number, a polling strategy, a string that
 * the wrap-up test times in seconds, optional settings and the member agents. A test then follows
 * the agent legs that each polling round rings, has a leg answer or refuse, and hangs up. It
 * checks the queue and agent counters, the tracking log's result strings and the prompt lists
 * played to the caller. Waits go through Until with the limits shown. Each queue is disposed by
 * its using block, and any agent state a test changes is restored in a finally block.
 */
using System;
using System.Linq;
using System.Threading;
using SOLLAVEX.Configuration;
using VceNC;
using Xunit;
using static QMgrPlugIn.Tests.PlugInFixture;
using QC = QMgrPlugIn.QStatMgr.QCounters;
using AC = QMgrPlugIn.QStatMgr.ACounters;
using Strategy = SOLLAVEX.Configuration.Queue.PollingStrategyType;

namespace QMgrPlugIn.Tests
{
    /// <summary>
    /// A call through a queue, driven from the host's side of the stand-ins (a caller delivered to
    /// the queue's phone, agents answering or refusing the queue's calls, hang-ups): the SIP
    /// stand-in writes each leg into the store as the PBX would, and the plug-in follows the call
    /// through its CallMonitor. Time-outs are the queues' own settings, set short.
    /// </summary>
    [Collection("PlugIn")]
    public class QueueCallTests : IClassFixture<CallAgents>
    {
        /// <summary>
        /// These are the agent extension numbers. A is listed first in every queue, so Hunt-style
        /// strategies ring it first.
        /// </summary>
        const string A = "621", B = "622", C = "623", D = "624";

        [Fact]
        public void DeliveredCallIsAnsweredTrackedAndHearsIntroMusicAndItsPosition()
        {
            using (var q = new CallQueue("830", Strategy.Hunt, "1", x =>
            {
                x.EnableIntro = true;
                x.IntroFile = "intro.wav";
                x.AnnounceQueuePosition = true;
                x.AnnouncementInterval = 10; // the plug-in's shortest
            }, A))
            {
                // q.Call delivers the caller to the queue's phone and returns after the queue has
                // answered, which is why the incoming leg is already Established.
                var caller = q.Call("5556001");
                Assert.Equal(Call.CallState.Established, caller.In.State);
                // The PBX leg that carries a "qcid" value is the one the plug-in tagged. Single
                // fails if there are no tagged legs or more than one, and the tag must equal the
                // incoming call's GUID.
                var leg = PhoneSystem.Root.GetDNByNumber("830").GetActiveConnections().Single(c => c["qcid"] != null);
                Assert.Equal(caller.In.CallGUID, leg["qcid"]);
                Assert.Equal((uint)leg.CallID, caller.QCall.InCallPBXCallId);
                // The first foreground playback holds the intro file alone. Waiting sound plays at
                // the same time as one of the background lists.
                Assert.Equal(new[] { "intro.wav" }, caller.In.PlayedForeground[0]);
                Assert.Contains(caller.In.PlayedBackground, b => b.SequenceEqual(new[] { "q830mb0:" }));
                Assert.Equal(1, q[QC.TotalCallsIn]);

                // With a 10 second interval, the 13 second limit allows for timer slack before the
                // second foreground playback, the position announcement, appears.
                Assert.True(Until(() => caller.In.PlayedForeground.Count > 1, 13000));
                // The only caller is at position 1, so the announcement uses NUM_1. File names are
                // compared without their paths.
                Assert.Equal(new[] { "YOUR_AT_POSITION.wav", "NUM_1.wav", "QUEUE_TOBE_CONNECTED.wav" },
                    caller.In.PlayedForeground[1].Select(System.IO.Path.GetFileName));
                caller.HangUp();
            }
        }

        [Fact]
        public void AddOnTakesItsQueuesCallOutEvenAfterAskingForTheQueueAgain()
        {
            using (var q = new CallQueue("847", Strategy.Hunt, "1", A))
            {
                // A handler that takes every new call out of queue 847 is registered through the
                // add-on API. The queue is then asked for again, so the test checks that the
                // handler still applies after that second request.
                QMgrExtendAPI.QMExtendAPI api = new QMgrExtendAPI.QMExtendAPI_impl();
                api.GetQueue("847").OnNewQueueCall += c => c.TakeCallOutOfQueue();
                api.GetQueue("847");
                // The call is delivered straight to the queue's phone instead of through q.Call,
                // and the test relies on the log line and an empty queue to show it was taken out.
                var call = Phone("847").DeliverCall("5556011", "Caller 5556011");
                Assert.True(Logged("Call(" + call.CallGUID + ") has been taken out of the queue"));
                Assert.Empty(q.Plugged.CallsQueue);
                call.RemoteHangUp();
            }
        }

        /// <summary>
        /// The agent's own phone calls a number outside the queue, so the agent is on a call of
        /// its own until the returned action hangs it up.
        /// </summary>
        static Action OwnCall(string agent, string number)
        {
            // A phone for the agent's extension is created and registered. It then dials a number
            // that belongs to no queue, so the plug-in sees the agent as OnCall.
            var own = Engine.CreatePhone(agent);
            own.Register();
            var busy = own.MakeCall();
            busy.Dial("<sip:" + number + "@127.0.0.1:5060>");
            // Callers must run the returned action, normally in a finally block, or the agent
            // stays on its own call and later tests see it as unavailable.
            return () =>
            {
                busy.RemoteHangUp();
                own.Dispose();
            };
        }

        [Fact]
        public void CallersWaitingWhileTheOnlyAgentIsOnACallHearTheirPlaceInLine()
        {
            using (var q = new CallQueue("846", Strategy.Hunt, "1", x => { x.AnnounceQueuePosition = true; x.AnnouncementInterval = 10; }, A))
            {
                // The single agent is busy, so both callers below have to wait in the queue.
                var hangUp = OwnCall(A, "5550102");
                Assert.True(Until(() => q.Agent(A).AvailState == Agent.Availability.OnCall));
                try
                {
                    var first = q.Call("5556009");
                    var second = q.Call("5556010");
                    Assert.Equal(QCall.QCallState.WaitingInQueue, second.QCall.State);
                    // Positions follow arrival order: the first caller hears NUM_1 and the second
                    // hears NUM_2.
                    foreach (var (caller, number) in new[] { (first, "NUM_1.wav"), (second, "NUM_2.wav") })
                    {
                        // The prompt list is read under its own lock while the queue may still be
                        // adding to it. The 13 second limit again allows for a 10 second interval.
                        Assert.True(Until(() => { lock (caller.In.PlayedForeground) return caller.In.PlayedForeground.Count > 0; }, 13000));
                        lock (caller.In.PlayedForeground)
                            Assert.Equal(new[] { "YOUR_AT_POSITION.wav", number, "QUEUE_TOBE_CONNECTED.wav" },
                                caller.In.PlayedForeground[0].Select(System.IO.Path.GetFileName));
                    }
                    first.HangUp();
                    second.HangUp();
                }
                finally
                {
                    // Freeing the agent in the finally block keeps a failed assertion from leaving
                    // extension 621 busy for the tests that follow.
                    hangUp();
                }
                Assert.True(Until(q.AllAvailable));
            }
        }

        /// <summary>
        /// A first call is answered by the first agent dialled (who then has one call, some talk
        /// time and the shortest wait); the agents dialled for a second call, round by round.
        /// </summary>
        static (string first, string[] second) TwoCalls(string queue, Strategy strategy, int rounds, params string[] agents)
        {
            // The wrap-up string is "0", so the answering agent becomes available again without a
            // wrap-up delay before the second call.
            using (var q = new CallQueue(queue, strategy, "0", agents))
            {
                var one = q.Call("5556100");
                // Rounds(1)[0] holds the legs rung in the first polling round, and the first of
                // those legs answers.
                var first = one.Rounds(1)[0];
                one.AnsweredBy(first[0]);
                Thread.Sleep(700); // talk for a moment
                one.HangUp();
                // The test waits for the first call's tracking result and for every agent to be
                // available. This lets the strategy base the second call on the first agent's call
                // count, talk time and wait.
                Assert.True(Until(() => TrackLog.Results(queue, "5556100").Length == 1 && q.AllAvailable()));

                var two = q.Call("5556200");
                // Each round's legs are turned into the space-separated agent numbers that the
                // strategy tests compare.
                var second = two.Rounds(rounds).Select(Caller.Names).ToArray();
                two.HangUp();
                return (Caller.Names(first), second);
            }
        }

        [Fact]
        public void RingAllDialsEveryAvailableAgentAtOnce()
        {
            // RingAll rings all three agents in the first call's round and in each of the second
            // call's two rounds.
            var (first, second) = TwoCalls("831", Strategy.RingAll, 2, A, B, C);
            Assert.Equal("621 622 623", first);
            Assert.Equal(new[] { "621 622 623", "621 622 623" }, second);
        }

        [Fact]
        public void HuntDialsOneAgentAfterAnotherFromTheTopForEachCall()
        {
            // Hunt starts again from 621 for the second call even though 621 took the first call.
            var (first, second) = TwoCalls("832", Strategy.Hunt, 3, A, B, C);
            Assert.Equal("621", first);
            Assert.Equal(new[] { "621", "622", "623" }, second);
        }

        [Fact]
        public void HuntRandomStartDialsOneAvailableAgentAtATime()
        {
            var (first, second) = TwoCalls("833", Strategy.HuntRandomStart, 3, A, B, C);
            // Each round must ring exactly one of the three agents, whichever one the random start
            // picks.
            Assert.All(second.Append(first), r => Assert.Contains(r, new[] { A, B, C }));
        }

        [Fact]
        public void NextAgentGoesOnFromTheAgentAfterTheLastOneDialled()
        {
            // The second call starts after 621, the last agent dialled, and comes back round to
            // 621 on its third round.
            var (first, second) = TwoCalls("834", Strategy.NextAgent, 3, A, B, C);
            Assert.Equal("621", first);
            Assert.Equal(new[] { "622", "623", "621" }, second);
        }

        [Fact]
        public void LongestWaitingDialsTheAgentWhoServicedLast()
        {
            var (first, second) = TwoCalls("835", Strategy.LongestWaiting, 3, A, B, C);
            // The agent who answered the first call is rung last. The other two come first in
            // either order, so they are sorted before comparing.
            Assert.Equal(first, second[2]);
            Assert.Equal(new[] { A, B, C }.Where(a => a != first), second.Take(2).OrderBy(a => a));
        }

        [Fact]
        public void LeastTalkTimeDialsTheAgentWithTalkTimeLast()
        {
            // Only 621 has talk time from the first call, so it is rung after 622 and 623.
            var (first, second) = TwoCalls("836", Strategy.LeastTalkTime, 3, A, B, C);
            Assert.Equal("621", first);
            Assert.Equal(new[] { "622", "623", "621" }, second);
        }

        [Fact]
        public void FewestAnsweredDialsTheAgentWhoAnsweredLast()
        {
            // Only 621 has an answered call, so it is rung after the agents with none.
            var (first, second) = TwoCalls("837", Strategy.FewestAnswered, 3, A, B, C);
            Assert.Equal("621", first);
            Assert.Equal(new[] { "622", "623", "621" }, second);
        }

        [Fact]
        public void HuntByThreesDialsThreeAgentsAtATimeInOrder()
        {
            // With four agents, the second call's second round goes on from 624 and comes back
            // round to 621 and 622.
            var (first, second) = TwoCalls("838", Strategy.HuntBy3s, 2, A, B, C, D);
            Assert.Equal("621 622 623", first);
            Assert.Equal(new[] { "621 622 623", "624 621 622" }, second);
        }

        [Fact]
        public void FirstThreeAvailableDialsThreeOfTheAvailableAgents()
        {
            var (first, second) = TwoCalls("839", Strategy.First3Available, 2, A, B, C, D);
            // Each round must ring three different agents, all of them from the queue's four.
            Assert.All(second.Append(first), r =>
            {
                var agents = r.Split(' ');
                Assert.Equal(3, agents.Distinct().Count());
                Assert.Subset(new[] { A, B, C, D }.ToHashSet(), agents.ToHashSet());
            });
        }

        [Fact]
        public void AgentWhoRefusesOrDoesNotAnswerInTheRingTimeIsSkipped()
        {
            using (var q = new CallQueue("840", Strategy.Hunt, "1", A, B, C))
            {
                var caller = q.Call("5556002");
                var refused = caller.Rounds(1)[0].Single();
                // A refuses with 486. The next round rings B, which never answers, so its leg ends
                // with 408 once the ring time runs out. C is rung in the third round and answers.
                refused.RemoteRefuse(486, "Busy Here");
                var unanswered = caller.Rounds(1)[0].Single();
                var answered = caller.Rounds(1)[0].Single();
                caller.AnsweredBy(answered);

                Assert.Equal(new[] { A, B, C }, new[] { refused, unanswered, answered }.Select(Caller.AgentOf));
                Assert.Equal(408, unanswered.EndedWith.code);
                // The refusal is counted against A and the expiry against B, as well as in the
                // queue-wide totals.
                Assert.Equal(1, q[QC.TotalAgentsRefused]);
                Assert.Equal(1, q[QC.TotalAgentCallsExpired]);
                Assert.Equal(1, q.Counter(A, AC.TotalTimesRefused));
                Assert.Equal(1, q.Counter(B, AC.TotalTimesCallExpired));
                caller.HangUp();
            }
        }

        [Fact]
        public void AgentNotLoggedInUnregisteredOrOnACallIsNotDialled()
        {
            using (var q = new CallQueue("841", Strategy.RingAll, "1", A, B, C, D))
            {
                // B is logged out through its configuration, C is unregistered and D is put on a
                // call of its own, which leaves only A free.
                Change<Extension>(B, e => e.QueueStatus = QueueStatusType.LoggedOut);
                Registrar.Unregister(PhoneSystem.Root.GetDNByNumber(C));
                var hangUp = OwnCall(D, "5550100");
                try
                {
                    // The test waits until the plug-in reports all three states, so that polling
                    // does not race the changes.
                    Assert.True(Until(() => q.Agent(B).AvailState == Agent.Availability.LoggedOut
                        && q.Agent(C).AvailState == Agent.Availability.Unregistered && q.Agent(D).AvailState == Agent.Availability.OnCall));

                    var caller = q.Call("5556003");
                    // Both RingAll rounds ring A alone.
                    Assert.Equal(new[] { A, A }, caller.Rounds(2).Select(Caller.Names));
                    caller.HangUp();
                }
                finally
                {
                    // Changes are undone in reverse order so that every agent is available again
                    // for the check below.
                    hangUp();
                    Registrar.Register(PhoneSystem.Root.GetDNByNumber(C));
                    Change<Extension>(B, e => e.QueueStatus = QueueStatusType.LoggedIn);
                }
                Assert.True(Until(q.AllAvailable));
            }
        }

        [Fact]
        public void AnsweringAgentIsJoinedServicesTheCallAndWrapsUpForTheQueuesTime()
        {
            using (var q = new CallQueue("842", Strategy.Hunt, "2", A, B))
            {
                var caller = q.Call("5556004");
                var pcall = caller.Rounds(1)[0].Single();
                caller.AnsweredBy(pcall);
                // The agent's only active connection has the same PBX call ID as the queue call,
                // which shows the agent was joined to the caller's call.
                var talk = PhoneSystem.Root.GetDNByNumber(A).GetActiveConnections().Single();
                Assert.Equal(caller.QCall.InCallPBXCallId, (uint)talk.CallID);
                Assert.Equal(Agent.Availability.OnCall, q.Agent(A).AvailState);

                // About 700 ms of talk shows up as 1 in TotalTalkTime below.
                Thread.Sleep(700); // talk for a moment
                caller.HangUp();
                Assert.True(Until(() => q.Agent(A).AvailState == Agent.Availability.WrapsUp));
                // Timing starts once WrapsUp is seen. The accepted range of 1500 to 2500 ms around
                // the 2 second wrap-up allows for the polling delay on each side.
                var wrapup = System.Diagnostics.Stopwatch.StartNew();
                Assert.True(Until(() => q.Agent(A).AvailState == Agent.Availability.Avail));
                Assert.InRange(wrapup.ElapsedMilliseconds, 1500, 2500);

                Assert.Equal(1, q[QC.TotalCallsServiced]);
                Assert.Equal(1, q.Counter(A, AC.TotalCallsServiced));
                Assert.Equal(1, q.Counter(A, AC.TotalTalkTime));
            }
        }

        [Fact]
        public void CallerHangingUpWhileWaitingIsCountedAbandonedAndNotPolledAgain()
        {
            using (var q = new CallQueue("843", Strategy.Hunt, "1", A))
            {
                var hangUp = OwnCall(A, "5550101");
                Assert.True(Until(() => q.Agent(A).AvailState == Agent.Availability.OnCall));

                var caller = q.Call("5556005");
                Assert.Equal(QCall.QCallState.WaitingInQueue, caller.QCall.State);
                caller.HangUp();
                // The test waits for the abandon to be counted before freeing the agent, so the
                // agent never becomes available while the caller is still queued.
                Assert.True(Until(() => q[QC.TotalCallsAbandoned] == 1));
                hangUp();

                Assert.True(Until(q.AllAvailable));
                // For 1.5 s after the agent is free, the queue phone must make no outgoing leg,
                // which means the departed caller is never polled.
                Assert.False(Until(() => Phone("843").Calls.Any(c => !c.Incoming), 1500));
                Assert.Equal(1, q[QC.TotalCallsDroppedInWait]);
            }
        }

        [Fact]
        public void CallerHangingUpWhileAgentsRingStopsPollingAndIsCountedAbandoned()
        {
            using (var q = new CallQueue("844", Strategy.RingAll, "1", A, B))
            {
                var caller = q.Call("5556006");
                var ringing = caller.Rounds(1)[0];
                caller.HangUp();

                // Hanging up during ringing must end both agent legs, and each of them ends with
                // code 200.
                Assert.True(Until(() => ringing.All(c => c.State == Call.CallState.Terminated)));
                Assert.All(ringing, c => Assert.Equal(200, c.EndedWith.code));
                // No more than the two first-round legs may appear within 1.5 s, so no new round
                // starts after the hang-up.
                Assert.False(Until(() => Phone("844").Calls.Count(c => !c.Incoming) > 2, 1500));
                Assert.Equal(1, q[QC.TotalCallsAbandoned]);
                Assert.Equal(1, q[QC.TotalCallsDroppedInPoll]);
            }
        }

        [Fact]
        public void CountersAndTheTrackingLogFollowAServicedAndAnAbandonedCall()
        {
            using (var q = new CallQueue("845", Strategy.Hunt, "0", A, B))
            {
                var served = q.Call("5556007");
                served.AnsweredBy(served.Rounds(1)[0].Single());
                Thread.Sleep(700); // talk for a moment
                served.HangUp();
                Assert.True(Until(() => TrackLog.Results("845", "5556007").Length == 1 && q.AllAvailable()));

                var lost = q.Call("5556008");
                // The lost call rings A and then B without an answer. Together with the served
                // call's one round on A, that gives A two dials, B one and three in total.
                lost.Rounds(2);
                lost.HangUp();
                Assert.True(Until(() => TrackLog.Results("845", "5556008").Length == 1));

                Assert.Equal(1, q[QC.TotalCallsAbandoned]);
                Assert.Equal(2, q[QC.TotalCallsIn]);
                Assert.Equal(1, q[QC.TotalCallsServiced]);
                Assert.Equal(3, q[QC.TotalAgentsDialed]);
                // The total waiting time is only checked to be within a range of 1 to 5, because
                // it depends on timing.
                Assert.InRange(q[QC.TotalWaitingTime], 1, 5);
                Assert.Equal(2, q.Counter(A, AC.TotalTimesDialed));
                Assert.Equal(1, q.Counter(B, AC.TotalTimesDialed));
                Assert.Equal(1, q.Counter(A, AC.TotalCallsServiced));
                Assert.Equal(1, q.Counter(A, AC.TotalTalkTime));
                // The stored statistics named "T0.Q845" keep the counters as strings, and they
                // must match the in-memory totals.
                var stored = PhoneSystem.Root.CreateStatistics("T0.Q845");
                Assert.Equal("2", stored["TotalCallsIn"]);
                Assert.Equal("1", stored["TotalCallsAbandoned"]);

                // The served call's tracking result is "WPS", and the abandoned call's result is
                // the same without the final "S".
                Assert.Equal(new[] { "WPS" }, TrackLog.Results("845", "5556007"));
                Assert.Equal(new[] { "WP" }, TrackLog.Results("845", "5556008"));
            }
        }
    }
}
