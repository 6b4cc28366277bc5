/*
 * Wraps one conference place property record, a name/value pair tied to a conference place
 * extension by CreateNew, and sends its edits through WBatchUpdater. Save puts the record in a
 * batch and then reloads it from the batch result, Delete sends it in a delete batch, and Refresh
 * rereads it; Name and Value read and write the record fields directly.
 */
using System;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    [Obsolete("Use DN properties instead")]
    public class ConferencePlaceProperty : IDisposable
    {
        private Wconferenceplaceproperties _myObj;

        internal ConferencePlaceProperty(Wconferenceplaceproperties myObj)
        {
            this._myObj = myObj;
        }

        internal static ConferencePlaceProperty CreateNew(Wconferenceplaceextension owner)
        {
            return new ConferencePlaceProperty(new Wconferenceplaceproperties() { fkidconferenceplaceextension = owner });
        }

        public bool Refresh()
        {
            return _myObj.refresh();
        }

        public void Save()
        {
            using (var res = WBatchUpdater.SaveBatch(this, _myObj))
            {
                res.ReloadFromBatch(_myObj);
            }
        }

        public void Delete()
        {
            using (var res = WBatchUpdater.DeleteBatch(this, _myObj)) { }
        }

        void IDisposable.Dispose()
        {
            if (null != _myObj)
                _myObj.Dispose();
            // Clearing the field makes a repeated Dispose do nothing; any other member used
            // afterwards meets a null record.
            _myObj = null;
        }

        public string Value { get { return _myObj.propvalue; } set { _myObj.propvalue = value; } }
        public string Name { get { return _myObj.propname; } set { _myObj.propname = value; } }
    }
}
