/*
 * Keeps each queue's statistics counters twice: as an in-memory long array, from which reads come,
 * and as the text fields of a statistics record, which every change rewrites under the same name.
 * Snapshot names the record and maps each QCounters member to its array index and field name. All
 * access to a snapshot is serialised on its counter array, and nothing reaches the store until
 * Update saves the record.
 */
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
    /// <summary>
    /// Statistics counters of queues ("T0.Q800") and of agents in queues ("T0.Q800.A101"), kept
    /// in the configuration store's statistics records under those names. A new snapshot starts
    /// from zero (callers carry over what they keep); Update saves the record.
    /// </summary>
    public static class QStatMgr
    {
        /// <summary>
        /// Totals first; the live counters, CurCallsWaiting to CurCallsServicing, come last.
        /// </summary>
        public enum QCounters
        {
            /// <summary>
            /// Each member's int value is its index in the counter array, and its name is the
            /// record field it is written to, so renaming a member changes the stored field.
            /// </summary>
            TotalCallsIn,
            TotalCallsServiced,
            TotalCallsAbandoned,
            TotalCallsDroppedInWait,
            TotalCallsDroppedInPoll,
            TotalCallsReachedMaxTime,
            TotalUserRequestedEnd,
            TotalNoAgentsEnded,
            TotalTransfersFailed,
            TotalCallbacksRequested,
            TotalCallbacksServiced,
            TotalCallbacksFailed,
            TotalAgentsDialed,
            TotalAgentsCanceled,
            TotalAgentsRefused,
            TotalAgentCallsExpired,
            TotalWaitingTime,
            LongestWaitingTime,
            TotalServicingTime,
            CurCallsWaiting,
            CurCallsIn,
            CurCallsPolling,
            CurCallsServicing,
            /// <summary>
            /// Not a counter. Its value, 23, sizes the array and ends the constructor's loop, so it
            /// must stay last.
            /// </summary>
            MaxQCounters
        }

        /// <summary>
        /// The 11 counters of an agent in a queue; times of day are UTC ticks.
        /// </summary>
        public enum ACounters
        {
            TotalTimesDialed,
            TotalTimesCanceled,
            TotalTimesRefused,
            TotalTimesCallExpired,
            TotalCallsServiced,
            TotalTalkTime,
            LongestTalkTime,
            LastServicedUtc,
            LastLogInUtc,
            LastLogOutUtc,
            TotalLoggedInTime,
            /// <summary>
            /// Equals the number of agent counters, 11, and stays last for the same reason.
            /// </summary>
            MaxACounters
        }

        public class BaseSnapshot
        {
            readonly Statistics _record;
            readonly long[] _counters;

            protected BaseSnapshot(string name, int count)
            {
                _record = PhoneSystem.Root.CreateStatistics(name);
                _counters = new long[count];
            }

            /// <summary>
            /// Reads and writes the record's text fields directly and never touches the counter
            /// array, so a value written here is not seen by GetCounter.
            /// </summary>
            public string this[string key]
            {
                get { lock (_counters) return _record[key]; }
                set { lock (_counters) _record[key] = value; }
            }

            public long GetCounter(int id)
            {
                lock (_counters) return _counters[id];
            }

            internal void SetCounter(int id, string name, long val)
            {
                lock (_counters)
                {
                    _counters[id] = val;
                    _record[name] = val.ToString();
                }
            }

            /// <summary>
            /// SetCounter takes the lock again, which works because Monitor locks are reentrant.
            /// Holding the lock across the read and the write keeps concurrent increments from
            /// being lost. For example, 120 plus 30 leaves 150 in the array and "150" in the field.
            /// </summary>
            internal void AddCounter(int id, string name, long val)
            {
                lock (_counters) SetCounter(id, name, _counters[id] + val);
            }

            /// <summary>
            /// Only raises the counter. With 55 held, 40 changes nothing and 70 writes 70.
            /// </summary>
            internal void SetMaxValue(int id, string name, long val)
            {
                lock (_counters)
                    if (val > _counters[id])
                        SetCounter(id, name, val);
            }

            internal void IncCounter(int id, string name) { AddCounter(id, name, 1); }
            internal void DecCounter(int id, string name) { AddCounter(id, name, -1); }

            public void Update()
            {
                // Under the same lock, no counter change runs while the record is being saved.
                lock (_counters) _record.update();
            }
        }

        public class Snapshot : BaseSnapshot
        {
            internal Snapshot(string qNum) : base("T0.Q" + qNum, (int)QCounters.MaxQCounters)
            {
                // Writes "0" to every counter field so the record holds all 23 names from the
                // start; the array is already zero.
                for (var id = QCounters.TotalCallsIn; id < QCounters.MaxQCounters; ++id)
                    this[id.ToString()] = "0";
            }

            public long GetCounter(QCounters name) { return GetCounter((int)name); }
            internal void SetCounter(QCounters name, long val) { SetCounter((int)name, name.ToString(), val); }
            internal void IncCounter(QCounters name) { IncCounter((int)name, name.ToString()); }
            internal void DecCounter(QCounters name) { DecCounter((int)name, name.ToString()); }
            internal void AddCounter(QCounters name, long val) { AddCounter((int)name, name.ToString(), val); }

            internal void SetMaxValue(QCounters name, long val) { SetMaxValue((int)name, name.ToString(), val); }
        }
    }
}
