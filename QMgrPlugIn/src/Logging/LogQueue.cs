/*
 * Separates log producers from a channel. put appends formatted lines to a locked queue from any
 * thread, and a worker thread started by start drains them into the LogChannel. While the queue is
 * empty the worker idles the channel and waits. stop lets it finish the backlog before the channel
 * is closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace Logging
{
    public class LogQueue
    {
        bool stopped = false;
        Queue<string> msgs = new Queue<string>();
        Thread thread = new Thread( ThStartFunc);
        EventWaitHandle wait = new EventWaitHandle( false, EventResetMode.AutoReset);

        LogChannel Channel;
        SvrLevel MaxLevel = SvrLevel.Midlle;

        public LogQueue(LogChannel chnl, SvrLevel max_lvl)
        {
            Channel = chnl;
            MaxLevel = max_lvl;
        }
        /// <summary>
        /// Lower numeric levels pass: an entry is accepted when its SvrLevel value does not exceed
        /// MaxLevel.
        /// </summary>
        internal bool accepts(LogEntry le)
        {
            if((int)le.Level <= (int)MaxLevel)
                return true;
            return false;
        }
        internal void put(string m)
        {
            lock(msgs) {
                // Signals only when the queue goes from empty to non-empty; the worker keeps
                // dequeuing while Count is above zero, so later items need no signal.
                bool needsignal = msgs.Count == 0;
                msgs.Enqueue(m);
                if(needsignal)
                    wait.Set();
            }
        }
        internal void start()
        {
            stopped = false;
            // A second start throws ThreadStateException, so each LogQueue can run only once.
            thread.Start(this);
        }
        internal void stop()
        {
            stopped = true;
            wait.Set();
            // Waits at most three seconds for the worker to drain and close the channel.
            thread.Join(3000);
        }
        void Run()
        {
            // Runs until stop is requested and the backlog is empty, so lines put before stop are
            // still written.
            while( !stopped || msgs.Count > 0) {
                // Any channel exception is swallowed so the worker keeps running; the line being
                // written at that moment is lost.
                try {
                    if( msgs.Count == 0) { // incoming queue is empty, just let subscriber to make channel idle and wait
                        Channel.Idle();
                        // The one-second timeout rechecks stopped even when no signal arrives.
                        wait.WaitOne(1000);
                    } else { // incoming queue is not empty, let get something and send it to channel
                        string msg2log="";
                        lock( msgs) {
                            if( msgs.Count > 0) msg2log = msgs.Dequeue();
                        }
                        if (msg2log.Length > 0)
                            Channel.WriteLine(msg2log);
                    }
                } catch ( Exception ) {
                }
            }
            Channel.Close();
        }
        static void ThStartFunc( object? o)
        { // just appropriate form of queue thread function
            LogQueue? p = o as LogQueue;
            p.Run();
        }
    }
}
