using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SOLLAVEX.Configuration;
using VceNC;
using Xunit;
using static QMgrPlugIn.Tests.PlugInFixture;

namespace QMgrPlugIn.Tests
{
    /// <summary>
    /// Four agent extensions for the call tests (enabled, logged in, registered, profile Available),
    /// made through the configuration library and deleted at the end.
    /// </summary>
    public sealed class CallAgents : IDisposable
    {
        public static readonly string[] Numbers = { "621", "622", "623", "624" };

        public CallAgents()
        {
            foreach (var n in Numbers)
            {
                var e = PhoneSystem.Root.GetTenant().CreateExtension(n);
                e.Enabled = true;
                e.QueueStatus = QueueStatusType.LoggedIn;
                var available = e.CreateFwdProfile("Available");
                available.ForceQueueStatus = -1;
                e.FwdProfiles = new[] { available };
                e.CurrentProfile = available;
                e.Save();
                Registrar.Register(e);
            }
        }

        public void Dispose()
        {
            foreach (var n in Numbers)
            {
                var dn = PhoneSystem.Root.GetDNByNumber(n);
                Registrar.Unregister(dn);
                dn.Delete();
            }
        }
    }

    /// <summary>
    /// A queue of the call tests, inserted into the store with its own short time-outs (ring time
    /// 1 s) and picked up by the running plug-in; deleted again on Dispose.
    /// </summary>
    sealed class CallQueue : IDisposable
    {
        public readonly string Number;

        public CallQueue(string number, Queue.PollingStrategyType strategy, string wrapup, params string[] agents)
            : this(number, strategy, wrapup, null, agents) { }

        public CallQueue(string number, Queue.PollingStrategyType strategy, string wrapup, Action<Queue> settings, params string[] agents)
        {
            Number = number;
            var q = PhoneSystem.Root.GetTenant().CreateQueue(number);
            q.Name = "Calls " + number;
            q.PollingStrategy = strategy;
            q.RingTimeout = 1;
            q.MasterTimeout = 120;
            q.SetProperty("WRAPUP_TIME", wrapup);
            settings?.Invoke(q);
            q.Members = agents.Select(a => PhoneSystem.Root.GetDNByNumber(a)).ToArray();
            q.Save();
            Assert.True(Until(() => Q(number)?.IsRegistered == true && AllAvailable()));
        }

        public CallsQ Plugged => Q(Number);

        public long this[QStatMgr.QCounters counter] => Plugged.Stats.GetCounter(counter);

        public QAgent Agent(string number) => Plugged.AgentsList.Single(a => a.ANumber == number);

        public long Counter(string agent, QStatMgr.ACounters counter) => Agent(agent).Stats.GetCounter(counter);

        public bool AllAvailable() => Plugged.AgentsList.All(a => a.IsAvailableForPoll);

        public Caller Call(string number) => new Caller(this, number);

        public void Dispose()
        {
            PhoneSystem.Root.GetDNByNumber(Number).Delete();
            Assert.True(Until(() => Q(Number) == null));
        }
    }

    /// <summary>
    /// The host's side of one call to a queue: the caller delivered to the queue's phone, and the
    /// agents' ends of the polling calls the queue's phone places.
    /// </summary>
    sealed class Caller
    {
        readonly AutoPhone _queue;
        readonly HashSet<Call> _seen;

        public readonly Call In;

        public Caller(CallQueue q, string number)
        {
            _queue = Phone(q.Number);
            _seen = new HashSet<Call>(Dialled());
            In = _queue.DeliverCall(number, "Caller " + number);
            // Answered, and tracked: the plug-in has seen the PBX's leg of the queue with its qcid.
            Assert.True(Until(() => QCall?.InCallPBXCallId > 0));
        }

        public QCall QCall => QMgrPlugIn.QCall.FindByQCID(In.CallGUID);

        IEnumerable<Call> Dialled() => _queue.Calls.Where(c => !c.Incoming && c.Dialled != null);

        public static string AgentOf(Call c) => c.Dialled.Substring(5, c.Dialled.IndexOf('@') - 5);

        /// <summary>
        /// The agents dialled for this call, round by round, until n rounds are seen: calls placed
        /// less than half a second apart make one round (a round lasts the queue's ring time).
        /// </summary>
        public List<Call[]> Rounds(int n)
        {
            var rounds = new List<List<Call>>();
            var last = DateTime.MinValue;
            Assert.True(Until(() =>
            {
                foreach (var c in Dialled().Where(c => !_seen.Contains(c)).ToList())
                {
                    _seen.Add(c);
                    if (DateTime.UtcNow - last > TimeSpan.FromMilliseconds(500))
                        rounds.Add(new List<Call>());
                    rounds.Last().Add(c);
                    last = DateTime.UtcNow;
                }
                return rounds.Count >= n && DateTime.UtcNow - last > TimeSpan.FromMilliseconds(300);
            }, 15000));
            return rounds.Take(n).Select(r => r.ToArray()).ToList();
        }

        public static string Names(Call[] round) => string.Join(" ", round.Select(AgentOf));

        /// <summary>An agent answers: the plug-in joins the caller to that agent's call.</summary>
        public void AnsweredBy(Call pcall)
        {
            pcall.RemoteAnswer();
            Assert.True(Until(() => In.JoinedWith == pcall && QCall?.State == QMgrPlugIn.QCall.QCallState.ConnectedToAgent));
        }

        public void HangUp() => In.RemoteHangUp();
    }

    static class TrackLog
    {
        public static string File => Directory.GetFiles(Path.Combine(QCfgMgr.AppDataPath, "Data", "Logs"), "*.track.log").Single();

        /// <summary>
        /// The results ("WPS": waited, polled, serviced) of the summary records the call-tracking
        /// log holds for a caller of a queue.
        /// </summary>
        public static string[] Results(string queue, string caller) =>
            Regex.Matches(Read(File), @"Q\." + queue + @": \[" + caller + @"\](?:.*\n)*? Result: (\w*)").Select(m => m.Groups[1].Value).ToArray();
    }
}
