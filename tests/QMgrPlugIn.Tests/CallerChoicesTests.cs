using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SOLLAVEX.Configuration;
using VceNC;
using Xunit;
using static QMgrPlugIn.Tests.PlugInFixture;
using QC = QMgrPlugIn.QStatMgr.QCounters;
using Strategy = SOLLAVEX.Configuration.Queue.PollingStrategyType;

namespace QMgrPlugIn.Tests
{
    /// <summary>
    /// A caller's choices while waiting in a queue (keys, callback) and the queue's ways out (its
    /// no-answer destination on the caller's request, at its maximum wait, or with no agent), and
    /// recording, on the started plug-in driven from the host's side of the stand-ins. The agent
    /// rings for the queue's ring time (set long where the test needs the agent ringing).
    /// </summary>
    [Collection("PlugIn")]
    public class CallerChoicesTests : IClassFixture<CallAgents>
    {
        /// <summary>
        /// A is the agent every queue here is made with; B appears only as a no-answer destination.
        /// </summary>
        const string A = "621", B = "622";

        /// <summary>
        /// Returns one array per foreground play, holding that play's file names without folder or
        /// extension. For example, a play of .../CB_REQ.wav and .../NUM_5.wav becomes [CB_REQ,
        /// NUM_5].
        /// </summary>
        static string[][] Prompts(Call c)
        {
            lock (c.PlayedForeground)
                return c.PlayedForeground.Select(p => p.Select(Path.GetFileNameWithoutExtension).ToArray()).ToArray();
        }

        /// <summary>
        /// True once a single play matches the whole sequence in order. Prompts spread over two
        /// separate plays do not match.
        /// </summary>
        static bool Played(Call c, params string[] prompts) => Until(() => Prompts(c).Any(p => p.SequenceEqual(prompts)));

        /// <summary>
        /// Counts background plays, so a music restart shows as the count growing by one.
        /// </summary>
        static int Music(Call c)
        {
            lock (c.PlayedBackground)
                return c.PlayedBackground.Count;
        }

        /// <summary>
        /// The caller has heard every prompt played to it, as a caller does before the next key:
        /// the end of each has reached the plug-in (the stand-in ends a prompt as it starts).
        /// </summary>
        static bool Heard(Call c) => Until(() => Regex.Matches(Read(LogFile), "has been played for call QC:" + c.CallGUID).Count == Prompts(c).Length);

        /// <summary>
        /// Each character is sent as its own remote key press, in the order given.
        /// </summary>
        static void Press(Caller c, string keys)
        {
            foreach (var k in keys)
                c.In.RemotePress(k);
        }

        /// <summary>
        /// A call counts as ended once its state is Terminated, within five seconds by default.
        /// </summary>
        static bool Ended(Call c, int ms = 5000) => Until(() => c.State == Call.CallState.Terminated, ms);

        [Fact]
        public void KeysWhileWaitingGiveTheNextMusicThePositionAgainOrNothing()
        {
            // A 30-second ring time keeps agent A ringing for the whole test, so the caller stays
            // waiting in the poll.
            using (var q = new CallQueue("860", Strategy.RingAll, "1", x => { x.RingTimeout = 30; x.AnnounceQueuePosition = true; }, A))
            {
                var caller = q.Call("5557001");
                Assert.True(Until(() => caller.QCall.State == QCall.QCallState.WaitingInPoll));
                int music = Music(caller.In);
                // Key 1 restarts the music: one more background play, whose last entry must be the
                // queue's music source.
                Press(caller, "1");
                Assert.True(Until(() => Music(caller.In) == music + 1));
                lock (caller.In.PlayedBackground)
                    Assert.Equal(new[] { "q860mb0:" }, caller.In.PlayedBackground.Last());

                // Key 8 announces the position. With one caller this is position 1, played as
                // YOUR_AT_POSITION, NUM_1, QUEUE_TOBE_CONNECTED.
                Press(caller, "8");
                Assert.True(Played(caller.In, "YOUR_AT_POSITION", "NUM_1", "QUEUE_TOBE_CONNECTED"));

                int prompts = Prompts(caller.In).Length;
                Press(caller, "51"); // keys are handled in turn: once '1' has played the music, '5' has been handled
                Assert.True(Until(() => Music(caller.In) == music + 2));
                // The prompt count and both call states are unchanged, which shows key 5 had no
                // effect.
                Assert.Equal(prompts, Prompts(caller.In).Length);
                Assert.Equal(QCall.QCallState.WaitingInPoll, caller.QCall.State);
                Assert.Equal(Call.CallState.Established, caller.In.State);
                caller.HangUp();
            }
        }

        [Fact]
        public void CallbackOfferedAfterTheQueuesTimeAndCancelledWithHashLeavesTheCallerWaiting()
        {
            // With CALLBACK_ENABLE_TIME 1, the offer comes without a key press. It reads the
            // caller's number back digit by digit: 5557002 gives NUM_5 three times, NUM_7, NUM_0
            // twice, then NUM_2.
            using (var q = new CallQueue("861", Strategy.RingAll, "1", x => { x.RingTimeout = 30; x.SetProperty("CALLBACK_ENABLE_TIME", "1"); }, A))
            {
                var caller = q.Call("5557002");
                Assert.True(Played(caller.In, "CB_REQ", "NUM_5", "NUM_5", "NUM_5", "NUM_7", "NUM_0", "NUM_0", "NUM_2", "CB_CONFIRM"));
                int music = Music(caller.In);
                // Key # cancels the offer: CANCELLED plays, the music restarts, the caller is back
                // in the main menu, and no callback is counted.
                Press(caller, "#");
                Assert.True(Played(caller.In, "CANCELLED"));
                Assert.True(Until(() => Music(caller.In) == music + 1));
                Assert.True(caller.QCall.IsInMainMenu);
                Assert.Equal(Call.CallState.Established, caller.In.State);
                Assert.Equal(0, q[QC.TotalCallbacksRequested]);
                caller.HangUp();
            }
        }

        [Fact]
        public void CallbackAskedForWithTwoToAnotherNumberReleasesTheCallerAndTransfersTheAnsweringAgentThere()
        {
            using (var q = new CallQueue("862", Strategy.RingAll, "1", x =>
            {
                x.RingTimeout = 30;
                // With CALLBACK_ENABLE_TIME 0, the offer here follows the caller's key 2.
                x.SetProperty("CALLBACK_ENABLE_TIME", "0");
                // The prefix is put before the callback number in the agent's transfer: 4471
                // entered below becomes sip:94471.
                x.SetProperty("CB_DIAL_PREFIX", "9");
            }, A))
            {
                var caller = q.Call("5557003");
                // The first ring round must hold exactly one agent call, A's; Single fails
                // otherwise.
                var agent = caller.Rounds(1)[0].Single();
                Press(caller, "2");
                Assert.True(Played(caller.In, "CB_REQ", "NUM_5", "NUM_5", "NUM_5", "NUM_7", "NUM_0", "NUM_0", "NUM_3", "CB_CONFIRM"));
                // Key 0 asks for another number. The digits 4471 are then entered, ended by #, and
                // read back in a new offer.
                Press(caller, "0");
                Assert.True(Played(caller.In, "PLSENTER", "NUMBER_ENT", "THENPRESPND"));
                Press(caller, "4471#");
                Assert.True(Played(caller.In, "CB_REQ", "NUM_4", "NUM_4", "NUM_7", "NUM_1", "CB_CONFIRM"));
                // The confirming key is pressed only after the plug-in has logged the end of every
                // prompt, as a real caller would have heard them.
                Assert.True(Heard(caller.In));
                // Key * accepts: the caller is released with 200 after CB_BYE, and one callback is
                // counted as requested.
                Press(caller, "*");
                Assert.True(Ended(caller.In));
                Assert.Equal(200, caller.In.EndedWith.code);
                Assert.Equal(new[] { "CB_BYE" }, Prompts(caller.In).Last());
                Assert.Equal(1, q[QC.TotalCallbacksRequested]);

                // The agent call rung before the request is still ringing. Once it is answered,
                // the queue's callback call reaches ConnectedToAgent; QCall is read with ?.
                // because the caller's side has already ended.
                Assert.Equal(Call.CallState.Ringing, agent.State);
                agent.RemoteAnswer();
                Assert.True(Until(() => caller.QCall?.State == QCall.QCallState.ConnectedToAgent));
                Assert.Equal(new[] { "<sip:94471@127.0.0.1:5060>" }, agent.Transfers);
                agent.RemoteHangUp(); // the agent and the caller called back
                // Ending the callback counts one callback serviced for the queue and one call
                // serviced for agent A.
                Assert.True(Until(() => q[QC.TotalCallbacksServiced] == 1));
                Assert.Equal(1, q.Counter(A, QStatMgr.ACounters.TotalCallsServiced));
            }
        }

        [Fact]
        public void CallbackNobodyAnswersBeforeTheMaximumWaitIsCountedFailed()
        {
            // The ring time stays at its default and the maximum wait is 3 seconds, so the
            // callback is counted as failed. The 6000 ms wait below leaves room for those 3
            // seconds.
            using (var q = new CallQueue("863", Strategy.RingAll, "1", x => { x.MasterTimeout = 3; x.SetProperty("CALLBACK_ENABLE_TIME", "0"); }, A))
            {
                var caller = q.Call("5557004");
                Press(caller, "2");
                Assert.True(Played(caller.In, "CB_REQ", "NUM_5", "NUM_5", "NUM_5", "NUM_7", "NUM_0", "NUM_0", "NUM_4", "CB_CONFIRM"));
                Assert.True(Heard(caller.In));
                Press(caller, "*");
                Assert.True(Ended(caller.In));
                Assert.True(Until(() => q[QC.TotalCallbacksFailed] == 1, 6000));
                Assert.Equal(1, q[QC.TotalCallbacksRequested]);
                // The call-tracking results for queue 863 and this caller must contain WPCF.
                Assert.True(Until(() => TrackLog.Results("863", "5557004").Contains("WPCF")));
            }
        }

        /// <summary>
        /// Each row gives the destination type, its number, and the expected transfer URI.
        /// Voicemail to 622 carries user=vmail; Callback and None have no number and no transfer.
        /// </summary>
        [Theory]
        [InlineData(DestinationType.Extension, B, "<sip:622@127.0.0.1:5060>")]
        [InlineData(DestinationType.RingGroup, "870", "<sip:870@127.0.0.1:5060>")]
        [InlineData(DestinationType.IVR, "871", "<sip:871@127.0.0.1:5060>")]
        [InlineData(DestinationType.Queue, "800", "<sip:800@127.0.0.1:5060>")]
        [InlineData(DestinationType.External, "5550199", "<sip:5550199@127.0.0.1:5060>")]
        [InlineData(DestinationType.VoiceMail, B, "<sip:622@127.0.0.1:5060;user=vmail>")]
        [InlineData(DestinationType.Callback, null, null)]
        [InlineData(DestinationType.None, null, null)]
        public void StarLeavesTheQueueForItsNoAnswerDestination(DestinationType type, string to, string transfer)
        {
            var tenant = PhoneSystem.Root.GetTenant();
            // Ring group 870 and IVR 871 are created only for their own rows, so that the
            // destination can be looked up by number below.
            DN made = type == DestinationType.RingGroup ? tenant.CreateRingGroup(to) : type == DestinationType.IVR ? tenant.CreateIVR(to) : null;
            made?.Save();
            try
            {
                using (var q = new CallQueue("864", Strategy.RingAll, "1", x =>
                {
                    x.RingTimeout = 30;
                    x.SetProperty("CALLBACK_ENABLE_TIME", "0");
                    x.ForwardNoAnswer.To = type;
                    // An external destination takes the raw number, and the others take the DN
                    // found by number. Callback and None set neither.
                    if (type == DestinationType.External)
                        x.ForwardNoAnswer.External = to;
                    else if (to != null)
                        x.ForwardNoAnswer.Internal = PhoneSystem.Root.GetDNByNumber(to);
                }, A))
                {
                    var caller = q.Call("5557005");
                    var agent = caller.Rounds(1)[0].Single();
                    Press(caller, "*");
                    // Key * cancels the agent's ringing call with 487 and counts one end requested
                    // by the user.
                    Assert.True(Ended(agent));
                    Assert.Equal(487, agent.EndedWith.code);
                    Assert.True(Until(() => q[QC.TotalUserRequestedEnd] == 1));
                    // With Callback as the destination, the callback offer is played instead of
                    // ending the call, so the row hangs up and stops there.
                    if (type == DestinationType.Callback)
                    {
                        Assert.True(Played(caller.In, "CB_REQ", "NUM_5", "NUM_5", "NUM_5", "NUM_7", "NUM_0", "NUM_0", "NUM_5", "CB_CONFIRM"));
                        caller.HangUp();
                        return;
                    }
                    Assert.True(Ended(caller.In));
                    // With no transfer URI (the None row), the caller is ended with 486 and
                    // nothing is transferred.
                    if (transfer == null)
                    {
                        Assert.Equal(486, caller.In.EndedWith.code);
                        Assert.Empty(caller.In.Transfers);
                        return;
                    }
                    // Every other destination gets exactly one transfer to the expected URI, and
                    // the caller's call ends with 202.
                    Assert.Equal(new[] { transfer }, caller.In.Transfers);
                    Assert.Equal(202, caller.In.EndedWith.code);
                    // Every transfer but the silent one to voicemail asks the caller to hold first.
                    Assert.Equal(type != DestinationType.VoiceMail, Prompts(caller.In).Any(p => p.SequenceEqual(new[] { "PLSHOLD" })));
                }
            }
            finally
            {
                // The ring group or IVR made for this row is removed even on failure, so the next
                // row can create it again.
                made?.Delete();
            }
        }

        [Fact]
        public void MaximumWaitPassedCancelsTheAgentsCallsAndTransfersTheCaller()
        {
            using (var q = new CallQueue("865", Strategy.RingAll, "1", x =>
            {
                x.RingTimeout = 30;
                // After 2 seconds of waiting, with the ring time at 30, A's still-ringing call
                // ends with 408. The caller hears PLSHOLD and is transferred to 5550142.
                x.MasterTimeout = 2;
                x.ForwardNoAnswer.To = DestinationType.External;
                x.ForwardNoAnswer.External = "5550142";
            }, A))
            {
                var caller = q.Call("5557006");
                var agent = caller.Rounds(1)[0].Single();
                Assert.True(Ended(caller.In));
                Assert.Equal(new[] { "<sip:5550142@127.0.0.1:5060>" }, caller.In.Transfers);
                Assert.Equal(new[] { "PLSHOLD" }, Prompts(caller.In).Last());
                Assert.Equal(408, agent.EndedWith.code);
                // One call is counted as reaching the maximum wait, and one agent call as expired.
                Assert.Equal(1, q[QC.TotalCallsReachedMaxTime]);
                Assert.Equal(1, q[QC.TotalAgentCallsExpired]);
                // The call-tracking record names the no-answer destination.
                Assert.True(Until(() => Regex.IsMatch(Read(TrackLog.File), @"Q\.865: \[5557006\](?:.*\n)*?  NoAnswer: MaxWaitTime => <sip:5550142@")));
            }
        }

        [Fact]
        public void QueueWithNoAgentAvailableTellsTheCallerAndEndsTheCall()
        {
            using (var q = new CallQueue("866", Strategy.RingAll, "1", A))
            {
                // Logging A out leaves queue 866 without agents. The test waits until the plug-in
                // marks the queue unattended before any call arrives.
                Change<Extension>(A, e => e.QueueStatus = QueueStatusType.LoggedOut);
                try
                {
                    Assert.True(Until(() => q.Plugged.IsUnattended));
                    // The call is delivered straight to the queue's phone rather than through
                    // q.Call.
                    var call = Phone("866").DeliverCall("5557007", "Caller 5557007");
                    Assert.True(Ended(call));
                    // The caller hears QUEUE_UNATT, is ended with 200 without a transfer, and one
                    // no-agent end is counted.
                    Assert.Equal(200, call.EndedWith.code);
                    Assert.Equal(new[] { "QUEUE_UNATT" }, Prompts(call).Last());
                    Assert.Empty(call.Transfers);
                    Assert.True(Until(() => q[QC.TotalNoAgentsEnded] == 1));
                }
                finally
                {
                    // A is logged back in even on failure. The wait below keeps the queue open
                    // until every agent is available again.
                    Change<Extension>(A, e => e.QueueStatus = QueueStatusType.LoggedIn);
                }
                Assert.True(Until(q.AllAvailable));
            }
        }

        [Fact]
        public void FailedTransferToTheNoAnswerDestinationRejectsTheCall()
        {
            using (var q = new CallQueue("867", Strategy.RingAll, "1", x =>
            {
                x.RingTimeout = 30;
                x.ForwardNoAnswer.To = DestinationType.External;
                x.ForwardNoAnswer.External = "5550404";
            }, A))
            {
                var caller = q.Call("5557008");
                caller.In.RefuseTransfers(404, "Not Found");
                Press(caller, "*");
                Assert.True(Ended(caller.In));
                Assert.Equal(new[] { "<sip:5550404@127.0.0.1:5060>" }, caller.In.Transfers);
                Assert.Equal(480, caller.In.EndedWith.code);
                Assert.Equal(1, q[QC.TotalTransfersFailed]);
            }
        }

        [Fact]
        public void AgentWhoseExtensionRecordsCallsIsRecordedOnceTheQueueLeavesTheCall()
        {
            // RecordCalls on A is set before the queue is made and reset in finally, because later
            // tests use the same extension.
            Change<Extension>(A, e => e.RecordCalls = true);
            try
            {
                using (var q = new CallQueue("868", Strategy.Hunt, "0", A))
                {
                    int logged = Read(PbxLog).Length; // the PBX log is kept from run to run
                    var caller = q.Call("5557009");
                    caller.AnsweredBy(caller.Rounds(1)[0].Single());
                    // The recording command must name the PBX call ID of the caller's incoming
                    // call, with A as both dn and folder.
                    var start = $"invoke_command name=\"callrec-start\" cid=\"{caller.QCall.InCallPBXCallId}\" dn=\"{A}\" folder=\"{A}\"";
                    // Only the text past the earlier length is searched, so a command left by an
                    // earlier run cannot match.
                    Assert.True(Until(() => Read(PbxLog).Substring(logged).Contains(start)));
                    caller.HangUp();
                }
            }
            finally
            {
                Change<Extension>(A, e => e.RecordCalls = false);
            }
        }

        [Fact]
        public void OptOutKeyLongWaitNoticeAndQueueLimitAreOffUnderTheRefusingLicence()
        {
            // The opt-out key, a long-wait notice after 1 and a limit of one caller are all set,
            // yet none of them is expected to act.
            using (var q = new CallQueue("869", Strategy.RingAll, "1", x =>
            {
                x.RingTimeout = 30;
                x.SetProperty("OPTOUTREC", "1");
                x.SetProperty("TOO_LONG_WAIT_NOTIFY_TIME", "1");
                x.SetProperty("MAXCALLERSINQUEUE", "1");
            }, A))
            {
                var first = q.Call("5557010");
                var second = q.Call("5557011");
                // The second caller is still accepted, and two calls are queued despite the limit
                // of one.
                Assert.Equal(Call.CallState.Established, second.In.State);
                Assert.Equal(2, q.Plugged.CallsQueue.Count());

                Press(first, "3");
                string pressed = $"Call {first.In.CallGUID} (Main): Received DTMF - '3'";
                // Only log text after this caller's '3' is searched. The plug-in must report that
                // 3 has no action and list the codes 1, 8, * and 2.
                Assert.True(Until(() => Read(LogFile).Split(pressed).Skip(1).Any(l => l.Contains("no action on this code; possible codes are: [1,8,*,2]"))));
                Assert.False(first.QCall.Rec_OptOut);
                // No sla_breached data may be attached within 1.5 s, though the notice time is 1;
                // Until is expected to time out here.
                Assert.False(Until(() => { lock (first.In.AttachedData) return first.In.AttachedData.ContainsKey("sla_breached"); }, 1500));
                Assert.DoesNotContain("callrec-opt-out", Read(PbxLog));
                // IsCCE is false, which is the condition under which these options are expected to
                // be off.
                Assert.False(QCfgMgr.IsCCE());
                first.HangUp();
                second.HangUp();
            }
        }

        /// <summary>
        /// The PBX command log sits in the test output folder.
        /// </summary>
        static string PbxLog => Path.Combine(System.AppContext.BaseDirectory, "pbx_commands.log");
    }
}
