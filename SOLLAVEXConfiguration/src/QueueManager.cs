using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Represents Queue Manager configuration
    /// </summary>
    public class QueueManager: IDisposable
    {
        #region Construct/destruct

        /// <summary>
        /// Creates the instance of QueueManager wrapping the native object
        /// </summary>
        /// <param name="myObj">The object to wrap</param>
        internal QueueManager(Wqueue2managerdn myObj)
        {
            _myObj = myObj;
        }

        /// <summary>
        /// Creates the new queueManager from the native objects
        /// </summary>
        /// <param name="dn"></param>
        /// <param name="q"></param>
        /// <returns></returns>
        internal static QueueManager CreateNew(Wdn dn, Wqueue q)
        {
            // Casting null picks the ParamListHolder constructor overload, so this builds a fresh
            // record in memory that links the given manager and queue.
            return new QueueManager(new Wqueue2managerdn((ParamListHolder)null) { fkiddn = dn, fkidqueue = q });
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Native object
        /// </summary>
        internal Wqueue2managerdn NativeObject
        {
            get
            {
                return _myObj;
            }
        }

        /// <summary>
        /// Returns the hash code of the item
        /// </summary>
        /// <returns>The identifier of the native object</returns>
        public override int GetHashCode()
        {
            // The record ID is the hash, and equality goes through the same HashEquals helper, so
            // keep the two in step.
            return _myObj.ID;
        }

        /// <summary>
        /// Compare the item
        /// </summary>
        /// <returns>True if equal</returns>
        public bool Equals(QueueManager a)
        {
            // Every equality form goes through operator ==, so they always agree.
            return this == a;
        }

        /// <summary>
        /// Compare the item
        /// </summary>
        /// <returns>True if equal</returns>
        public override bool Equals(object a)
        {
            // Anything that is not a QueueManager becomes null here, so it compares like null.
            return Equals(a as QueueManager);
        }
        /// <summary>
        /// Compare the item
        /// </summary>
        /// <returns>True if equal</returns>
        public static bool operator ==(QueueManager a, QueueManager b)
        {
            return Utility.HashEquals(a, b);
        }
        /// <summary>
        /// Compare the item
        /// </summary>
        /// <returns>True if not equal</returns>
        public static bool operator !=(QueueManager a, QueueManager b)
        {
            return !(a == b);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the resources, used by the object
        /// </summary>
        void IDisposable.Dispose()
        {
            // A second Dispose is a no-op. After it, the ID, Queue, DN and ToString dereference
            // null and throw.
            if (_myObj != null)
            {
                _myObj.Dispose();
            }

            _myObj = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The queue
        /// </summary>
        public Queue Queue
        {
            // A new wrapper is built on every read, so two reads are never the same reference.
            get { return new Queue(_myObj.fkidqueue); }
        }

        /// <summary>
        /// The manager
        /// </summary>
        public DN DN
        {
            get { return DN.BuildEntity(_myObj.fkiddn); }
        }

        #endregion
        /// <summary>
        /// Object string representation
        /// </summary>
        public override string ToString()
        {
            return string.Format("Queue {0} Manager {1}", Queue, DN.Number);
        }


        #region Private part

        /// <summary>
        /// Wrapped native object
        /// </summary>
        private Wqueue2managerdn _myObj;

        #endregion

    }
}
