using System;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// DN that represents a conference place
    /// </summary>
    public class ConferencePlaceExtension : DN
    {
        
        private Wconferenceplaceextension _myObj;

        /// <summary>
        /// The base constructor runs before the null check, so a null myObj fails on myObj.fkiddn
        /// before the fallback is reached.
        /// </summary>
        internal ConferencePlaceExtension(Wconferenceplaceextension myObj) : base(myObj.fkiddn)
        {
            _myObj = myObj ?? new Wconferenceplaceextension(null);
            // Links the extension record to its DN when it has none yet, so both save as one pair.
            _myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
            // The DN holds exactly this one extension record; any earlier list is replaced.
            NativeDN.list_conferenceplaceextension_fkiddn = new[] { _myObj };
        }

        internal static ConferencePlaceExtension CreateNew()
        {
            return new ConferencePlaceExtension(new Wconferenceplaceextension(null));
        }

        internal Wconferenceplaceextension NativeObject { get { return _myObj; } }

        /// <summary>
        /// Cleans up native object.
        /// </summary>
        protected override void DoDispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
            // The extension record is released before the base DN so no dangling link survives.
            base.DoDispose();
        }

        /// <summary>
        /// Gets the array of conference place properties associated with the place.
        /// </summary>
        [Obsolete("Use DN properties instead")]
        public ConferencePlaceProperty[] GetConferencePlaceProperties()
        {
            return _myObj.list_conferenceplaceproperties_fkidconferenceplaceextension.Select(x => { return new ConferencePlaceProperty(x); }).ToArray();
        }

        /// <summary>
        /// Creates a new conference place property.
        /// </summary>
        /// <returns>Property object instance.</returns>
        [Obsolete("Use DN properties instead")]
        public ConferencePlaceProperty CreateConferencePlaceProperty()
        {
            return ConferencePlaceProperty.CreateNew(_myObj);
        }

        /// <summary>
        /// Refreshes the object in case it was modified externally.
        /// </summary>
        /// <returns>False if the object was deleted externally and object data is not valid.</returns>
        public override bool Refresh()
        {
            // Short-circuits: if the DN was deleted externally, the extension record is not
            // refreshed.
            return base.Refresh() && _myObj.refresh();
        }

        internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
        {
            // Queues this record in the shared batch, which the caller may already have filled
            // with the DN changes.
            updater.apply_changes(_myObj);
            var callRes = updater.Commit();
            // Picks up IDs and values assigned by the system after commit.
            callRes.ReloadFromBatch(_myObj);
            return callRes;
        }

        /// <summary>
        /// Deletes the current object from the phone system.
        /// </summary>
        public override void Delete()
        {
            // Extension record and DN are deleted together in one batch; the result only needs
            // disposing.
            using (var callRes = PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj, NativeDN))
            { }
        }

        /// <summary>
        /// If true, this conference place is also a gateway.
        /// </summary>
        public bool IsGateway
        {
            get { return _myObj.isgateway != 0; }
            set { _myObj.isgateway = value ? 1 : 0; }
        }
    }
}
