using System.Linq;
using System.Threading;
using System.Collections.Generic;

//хельпер-класс для засыпания/просыпания несколькими способами, + добавление таймаута
namespace QMgrPlugIn
{
    /// <summary>
    /// Gathers wait handles from several sources and blocks until one signals or the shortest
    /// requested timeout passes.
    /// </summary>
    internal class Waiter
    {
        //max waiting time for the bunch of added events
        public int WaitTime { get; set; }
        List<WaitHandle> _handles = new List<WaitHandle>();        
        
        //c-tors        
        internal Waiter()
        {
            WaitTime = 10000;
        }
        
        //add WHs to the waiting pool with the custom wait time
        internal void AddWaitingHandles(List<WaitHandle> handles, int wtime)
        {
            lock (_handles) _handles.AddRange(handles);
            // The timeout only shrinks, so the owner must reset WaitTime before each round.
            WaitTime = WaitTime > wtime ? wtime : WaitTime;
        }

        //add WHs to the waiting pool with the custom wait time
        internal void AddWaitingHandles(int wtime, params WaitHandle[] handles)
        {
            lock (_handles) _handles.AddRange(handles);
            WaitTime = WaitTime > wtime ? wtime : WaitTime;
        }
        
        //go to sleep and wake up after some of the WH signalled or time is out
        internal bool Wait()
        {
            // Each Wait consumes the handles, so they must be added again before the next call.
            // WaitAny accepts at most 64 handles.
            WaitHandle[] hnd_array = _handles.ToArray();
            _handles.Clear();
            return WaitHandle.WaitAny(hnd_array, WaitTime) != WaitHandle.WaitTimeout ;
        }
    }
}
