/*
 * Exposes one internal CallsQ to add-on code, reading its number, agents, calls and statistics
 * live on each access. The list properties build new QueueAgent and QueueCall wrappers on every
 * read, filtered by call state. The constructor subscribes to the queue's incoming-call
 * notification. OnNewQueueCall subscribers then see each new call and can keep it out of the
 * queue.
 */
using Logging;
using QMgrPlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using static QMgrPlugIn.QCall;

namespace QMgrExtendAPI
{
    public class CallQueue
    {
        public QueueState State;
        private QMgrPlugIn.CallsQ _reference;

        public String DN { get { return _reference.Number; } }
        public IEnumerable<QueueAgent> AgentsList { get { return GetAgentsList(); } }
        public SOLLAVEX.Configuration.Queue.PollingStrategyType PollingStrategy { get { return _reference.QCfg.PollingStrategy; } }

        /// <summary>
        /// Each read returns a fresh list. Every QueueCall subscribes to its QCall's events in its
        /// constructor, and those subscriptions stay until that wrapper is disposed.
        /// </summary>
        public IEnumerable<QueueCall> WaitingQueue { get { return GetCallsByState(QCallState.WaitingInQueue); } }
        public IEnumerable<QueueCall> PollingQueue { get { return GetCallsByState(QCallState.WaitingInPoll); } }
        public IEnumerable<QueueCall> CallsInService { get { return GetCallsByState(QCallState.ConnectedToAgent); } }
        public IEnumerable<QueueCall> CallsWaitingCallback { get { return GetCallsByState(QCallState.WaitingCallback); } }
        public QStatMgr.Snapshot Statistics { get { return _reference.Stats; } }

        public void SetPollingStrategy(IPollStrategy strategy)
        {
            _reference.SetPollingStrategy(strategy);
        }

        public event Action<QueueCall> OnNewQueueCall;

        internal int GetWaitingPosition(QCall qc)
        {
            return _reference.GetCallPosition(qc);
        }

        internal CallQueue(QMgrPlugIn.CallsQ q)
        {
            _reference = q;
            State = new QueueState(this);
            Subscribe();
        }

        internal void Subscribe()
        {
            _reference.NotifyIncomingCall += _reference_OnNewIncomingCall;
        }

        /// <summary>
        /// Returns true when there are no subscribers. Otherwise the call is wrapped and handlers
        /// run synchronously. The result is false if, once they finish, RemovedFromQueue is set by
        /// TakeCallOutOfQueue.
        /// </summary>
        private bool _reference_OnNewIncomingCall(QCall call)
        {
            if (OnNewQueueCall == null)
                return true;

            var qc = new QueueCall(call, this);
            OnNewQueueCall(qc);
            return !qc.RemovedFromQueue;
        }

        private void Unsubscribe()
        {
            _reference.NotifyIncomingCall -= _reference_OnNewIncomingCall;
        }

        private IEnumerable<QueueAgent> GetAgentsList()
        {
            var rv = new List<QueueAgent>();
            foreach (var agent in _reference.AgentsList)
            {
                rv.Add(new QueueAgent(this, agent));
            }
            return rv;
        }

        private IEnumerable<QueueCall> GetCallsByState(QCall.QCallState state)
        {
            var rv = new List<QueueCall>();
            var cq = _reference.CallsQueue;
            foreach (var call in cq)
            {
                if (call._state == state)
                    rv.Add(new QueueCall(call, this));
            }
            return rv;
        }

        /// <summary>
        /// Reads through the owning CallQueue's reference on every access, so its values are never
        /// stale.
        /// </summary>
        public class QueueState
        {
            private CallQueue _cq;

            public Boolean IsRegistered { get { return _cq._reference.IsRegistered; } }
            /// <summary>
            /// Counted again at each read by scanning the agent list.
            /// </summary>
            public Int32 AvailableAgents { get { return _cq._reference.AgentsList.Count(qa => qa.IsAvailableForPoll); } }

            internal QueueState(CallQueue cq)
            {
                _cq = cq;
            }
        }
    }
}
