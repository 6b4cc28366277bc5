/*
 * Declares the plug-in's shared contracts: the agent-selection strategy interface, callback
 * delegates for calls, configuration and registration events, record-action and drop-reason enums,
 * and the strategy state carried between selections. The Action delegates declared here take
 * precedence over System.Action for code in this namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QMgrPlugIn
{
    public interface IPollStrategy
    {
        void Initialize(LinkedList<QAgent> agents);
        /// <summary>
        /// The state comes by ref so a strategy can keep its position and set of indices from one
        /// selection to the next.
        /// </summary>
        List<QAgent> Select(LinkedList<QAgent> agents, ref StrategyQCState index);
        int GetMaxAgentsInPoll();
        string Name();
    }

    public delegate void InCallDelegate(string call_id, bool est);

    public delegate void OMNotifyDelegate(Record_Action act, string entity, object cfg_obj, int reg_id);

    public delegate void DNCfgChangedDelegate(Record_Action act, SOLLAVEX.Configuration.DN dncfg);

    public delegate void RegistrationStateChangedDelegate(bool is_registered);

    public enum Record_Action
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }

    /// <summary>
    /// Values combine bitwise, so 3 means both blacklisted and queue shutting down.
    /// </summary>
    [Flags]
    public enum Drop_Reason
    {
        Unknown = 0,
        Blacklisted = 1,
        Queue_Shutting_Down = 2
    }

    public struct StrategyQCState
    {
        public int index;
        public HashSet<int> set;
    }

    public delegate void Action();
    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
    public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
    public delegate void Action<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
    delegate void ScheduledFunc();
}
