/*
 * Keeps one agent's statistics counters for one queue, keyed by the ACounters enum. Each wrapper
 * turns the enum into the base snapshot's integer index and uses the enum's name as the counter
 * key.
 */
namespace QMgrPlugIn
{
    public class AgSnapshot : QStatMgr.BaseSnapshot
    {
        internal AgSnapshot(string qNum, string agNum) : base(string.Format("T0.Q{0}.A{1}", qNum, agNum), 11)
        {
            // init all the counters to 0
            for (QStatMgr.ACounters id = QStatMgr.ACounters.TotalTimesDialed; (int)id < 11; ++id)
                this[ToString(id)] = "0";
        }

        public long GetCounter(QStatMgr.ACounters name) { return GetCounter((int)name); }
        internal void SetCounter(QStatMgr.ACounters name, long val) { SetCounter((int)name, ToString(name), val); }
        /// <summary>
        /// Only incrementing publishes at once through Update. The set, add and decrement wrappers
        /// leave that to the caller, as QAgent does with Stats.Update.
        /// </summary>
        internal void IncCounter(QStatMgr.ACounters name) { IncCounter((int)name, ToString(name)); Update(); }
        internal void DecCounter(QStatMgr.ACounters name) { DecCounter((int)name, ToString(name)); }
        internal void AddCounter(QStatMgr.ACounters name, long val) { AddCounter((int)name, ToString(name), val); }
        public string ToString(QStatMgr.ACounters name) { return name.ToString(); }
    }
}
