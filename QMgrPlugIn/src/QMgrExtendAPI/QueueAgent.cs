/*
 * Wraps one QAgent for a given CallQueue. Each State read turns the agent's registration, login,
 * call and polling status into an AgentState bit set.
 */
using QMgrPlugIn;
using System;
using SOLLAVEX.Configuration;

namespace QMgrExtendAPI
{
    public class QueueAgent
    {
        private CallQueue _owner_q;
        private QMgrPlugIn.QAgent _qa;

        public String QueueDN { get { return _owner_q.DN; } }
        public String AgentDN { get { return _qa.ANumber; } }


        public SOLLAVEX.Configuration.DN DN_Config { get { return _qa.DNCfg; } }
        public AgentState State { get { return UpdateAgentState(); } }
        public AgSnapshot Statistics { get { return _qa.Stats; } }

        private AgentState _ag_state;

        internal QueueAgent(CallQueue cq, QMgrPlugIn.QAgent qa)
        {
            _owner_q = cq;
            _qa = qa;
        }

        private AgentState UpdateAgentState()
        {
            // Flags are cleared and rebuilt on every read, so the returned copy reflects the agent
            // at that moment. For example, a registered, logged-in agent available for poll yields
            // 1 + 2 + 8 = 11.
            _ag_state.StateFlags = 0;

            if (_qa.DNCfg.IsRegistered)
                _ag_state.StateFlags |= AgentState.Flags.IsRegistered;
            if (_qa.IsLoggedIn())
                _ag_state.StateFlags |= AgentState.Flags.IsLoggedIn;
            if (_qa.IsOnCall)
                _ag_state.StateFlags |= AgentState.Flags.IsOnACall;
            if (_qa.IsAvailableForPoll)
                _ag_state.StateFlags |= AgentState.Flags.IsAvailableForPoll;

            if (_qa.AvailState == Agent.Availability.ReservedForPoll)
                _ag_state.StateFlags |= AgentState.Flags.IsBeingPolled;
            if (_qa.IsServicing)
                _ag_state.StateFlags |= AgentState.Flags.IsServicing;

            return _ag_state;
        }

        /// <summary>
        /// Returned by value, so changing a copy touches neither the agent nor the stored field.
        /// </summary>
        public struct AgentState
        {
            /// <summary>
            /// Each flag is a distinct power of two, so several states combine in one value.
            /// </summary>
            [FlagsAttribute]
            public enum Flags
            {
                IsRegistered = 1,
                IsLoggedIn = 2,
                IsOnACall = 4,
                IsAvailableForPoll = 8,
                IsBeingPolled = 16,
                IsServicing = 32
            }

            public Flags StateFlags;
        }
    }
}
