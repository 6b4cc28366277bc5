using System.Linq;
using RCLRSrc = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Ring group
    /// </summary>
    public class RingGroup : DN
    {
        // Re-use same object until this is disposed or saved-changes
        private RCLRSrc.Wringgroup _myObj;
        private RingGroupNoAnswer _destination;
        internal RingGroup(RCLRSrc.Wringgroup myObj) : base(myObj.fkiddn)
        {
            // The base constructor reads myObj.fkiddn before this null check, so a null myObj
            // throws there and never reaches the fallback.
            this._myObj = myObj ?? new RCLRSrc.Wringgroup();
            this._myObj.fkiddn = this._myObj.fkiddn ?? this.NativeDN;
            // Links the DN back to this ring group so both sides refer to the same native object
            // while it is in use.
            this.NativeDN.list_ringgroup_fkiddn = new[] { _myObj };
            _destination = new RingGroupNoAnswer(_myObj);
        }

        internal static RingGroup CreateNew()
        {
            var retval = new RingGroup(new RCLRSrc.Wringgroup());
            return retval;
        }

        protected override void DoDispose()
        {
            if (_myObj != null)
                _myObj.Dispose();

            // Cleared so later use after dispose fails rather than touching a disposed native
            // object.
            _myObj = null;
            _destination = null;
            base.DoDispose();
        }

        public override bool Refresh()
        {
            // Short-circuits: the ring group record is refreshed only if the base refresh
            // succeeds.
            return base.Refresh() && _myObj.refresh();
        }

        internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
        {
            updater.apply_changes(_myObj);
            var batchResult = updater.Commit();
            // Reload after commit so this object reflects the values the server stored, and the
            // member link records are refreshed too since their priorities and ids may change.
            batchResult.ReloadFromBatch<RCLRSrc.Wringgroup>(_myObj);
            batchResult.ReloadAllInBatch<RCLRSrc.Wringgroup2dn>();
            return batchResult;
        }
        /// <summary>
        /// Deletes entitry from server. Dispose object afterwards, don't use it.
        /// </summary>
        public override void Delete()
        {
            // Deletion is carried out by the batch when it is disposed; the empty block is
            // intended.
            using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj, NativeDN))
            {
            }
        }


        #region Properties 
        /// <summary>
        /// Ring-group ringing strategy
        /// </summary>
        public enum StrategyType
        {
            /// <summary>Try group members in order</summary>
            Hunt,
            /// <summary>Try group members all at same time and choose first that responds</summary>
            RingAll,
            /// <summary>Page all group members at same time</summary>
            Paging
        };
        public StrategyType RingStrategy
        {
            get { return (StrategyType)_myObj.ringstrategy; }
            set { _myObj.ringstrategy = (int)value; }
        }
        /// <summary>
        /// DNs in the ring-group as DN-objects
        /// </summary>
        public DN[] Members
        {
            // Members are returned sorted by priority, so the array order is the ringing order
            // whatever order the server lists them in.
            get { return (this._myObj.list_ringgroup2dn_fkidringgroup ?? new RCLRSrc.Wringgroup2dn[0]).OrderBy(x => x.priority).Select(x => DN.BuildEntity(x.fkiddn)).ToArray(); }
            set
            {
                // Counter passed by ref so each built link gets the next position; the order of
                // the assigned array becomes the stored priority.
                var i = 0;
                this._myObj.list_ringgroup2dn_fkidringgroup
                    = value == null ? null : value.Select(x => x.BuildWringgroup2dn(this._myObj, ref i)).ToArray();
            }
        }

        /// <summary>
        /// Reads and writes the no-answer fields directly on the shared ring group object, so
        /// changes are saved with the group.
        /// </summary>
        private class RingGroupNoAnswer : Destination
        {
            RCLRSrc.Wringgroup _myObj;
            internal RingGroupNoAnswer(RCLRSrc.Wringgroup myObj)
            {
                this._myObj = myObj;
            }
            /// <summary>
            /// Forward-no-answer or no-dialtone destination when <see cref="To"/>=<see cref="DestinationType.External"/>
            /// </summary>
            public string External
            {
                get { return this._myObj.noanswertoout; }
                set { this._myObj.noanswertoout = value; }
            }

            /// <summary>
            /// Forward-no-answer or no-dialtone destination when <see cref="To"/>=<see cref="DestinationType.Internal"/>
            /// </summary>
            public DN Internal
            {
                get { return DN.BuildEntity(this._myObj.fknoanswerdn); }
                set { this._myObj.fknoanswerdn = value?.NativeDN; }
            }

            /// <summary>
            /// Forward-no-answer or no-dialtone destination type
            /// </summary>
            public DestinationType To
            {
                get { return (DestinationType)this._myObj.noanswertype; }
                set { this._myObj.noanswertype = (int)value; }
            }
        }

        /// <summary>
        /// Destination when ring-group does not answer within ringgroup timeout or when at different DN than ring-group is active (divert or follow-me)
        /// </summary>
        public Destination ForwardNoAnswer { get { return _destination; } }

        /// <summary>
        /// How long time ring-group tries to ring before going to forward-no-answer-destination
        /// </summary>
        public ushort RingTime
        {
            // Cast truncates a stored value outside 0 to 65535 instead of failing.
            get { return (ushort)this._myObj.ringtime; }
            set { this._myObj.ringtime = value; }
        }

        /// <summary>
        /// Ring-group name
        /// </summary>
        public string Name
        {
            get { return this._myObj.name; }
            set { this._myObj.name = value; }
        }
        #endregion
    }
}
