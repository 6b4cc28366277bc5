using System;
using System.Collections.Generic;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// A wrapper around <see cref="SOLLAVEX.Configuration.Interop.Wqueue2dn"/>.
    /// </summary>
    public class QueueAgent: IDisposable
    {
        Wqueue2dn _myObj = null;

        internal QueueAgent(Wqueue2dn myObj) { _myObj = myObj; }
        /// <summary>
        /// Links the DN to the queue in a new native membership. It is not saved here.
        /// </summary>
        internal static QueueAgent CreateNew(Wdn dn, Wqueue grp)
        {
            return new QueueAgent(new Wqueue2dn() { fkiddn = dn, fkidqueue = grp });
        }

        /// <summary>
        /// Gets wrapped <see cref="SOLLAVEX.Configuration.Interop.Wqueue2dn"/>.
        /// </summary>
        internal Wqueue2dn NativeObject { get { return _myObj; } }

        #region IDisposable Causes
        /// <summary>
        /// The hash is the membership record's ID. Calling this after Dispose throws
        /// NullReferenceException.
        /// </summary>
        public override int GetHashCode() { return _myObj.ID; }
        public bool Equals(QueueAgent a) { return this == a; }
        public override bool Equals(object a) { return Equals(a as QueueAgent); }
        public static bool operator==(QueueAgent a, QueueAgent b) { return Utility.HashEquals(a, b); }
        public static bool operator!=(QueueAgent a, QueueAgent b) { return !(a == b); }
        void IDisposable.Dispose()
        {
            if (_myObj != null) 
            { 
                _myObj.Dispose(); 
            }
            _myObj = null;
        }
        #endregion

        /// <summary>
        /// The queue in which this agent is defined.
        /// </summary>
        public SOLLAVEX.Configuration.Queue Queue { get { return new Queue(_myObj.fkidqueue); } }
        /// <summary>
        /// The agen associated with this membership.
        /// </summary>
        public SOLLAVEX.Configuration.DN DN { get { return SOLLAVEX.Configuration.DN.BuildEntity(_myObj.fkiddn); } }
        /// <summary>
        /// The status of the agent.
        /// </summary>
        public QueueStatusType QueueStatus
        {
            // Any non-zero is_logged_in reads as LoggedIn.
            get { return (_myObj.is_logged_in == 0) ? QueueStatusType.LoggedOut : QueueStatusType.LoggedIn; }
            // Every status other than LoggedIn is stored as 0.
            set { _myObj.is_logged_in = (value == QueueStatusType.LoggedIn) ? 1 : 0; }
        }

        /// <summary>
        /// Prints out something useful for debugging.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds new Queue and DN wrappers on every call.
            return string.Format("Queue {0} Agent {1} - {2}", this.Queue, this.DN.Number, QueueStatus);
        }
        /// <summary>
        /// Writes the priority into this agent's own native object and returns that same object, so
        /// the agent itself is changed.
        /// </summary>
        internal Wqueue2dn BuildWqueue2dn(int i)
        {
            _myObj.priority = i;
            return _myObj;
        }
    }
}
