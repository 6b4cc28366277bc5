/*
 * Wraps one group property record (name, value, type and description) that belongs to a group, and
 * saves or deletes it through WBatchUpdater. Save puts the record in a batch and reloads it from
 * the result, Delete sends a delete batch holding only the record, and Refresh rereads it.
 */
using System;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    public class GroupProperty : IDisposable
    {
        private Wgrpprop _myObj;

        internal GroupProperty(Wgrpprop myObj)
        {
            this._myObj = myObj;
        }

        internal static GroupProperty CreateNew(Wgrp owner)
        {
            return new GroupProperty(new Wgrpprop() { fkidgrp = owner });
        }

        public override string ToString()
        {
            // Example: name Color, value red and type String give "Color=red(String)".
            return String.Format("{0}={1}({2})", Name, Value, Type.ToString());
        }

        public bool Refresh()
        {
            return _myObj.refresh();
        }

        public void Save ()
        {
            using (var res = WBatchUpdater.SaveBatch(this, _myObj)) {
                res.ReloadFromBatch(_myObj);
            }
        }

        public void Delete()
        {
            using (var res = WBatchUpdater.DeleteBatch(_myObj)) { }
        }

        void IDisposable.Dispose()
        {
            if (null != _myObj)
                _myObj.Dispose();
            // Clearing the field makes a second Dispose do nothing; other members used afterwards
            // meet a null record.
            _myObj = null;
        }

        public PropertyType Type
        {
            get { return (PropertyType)_myObj.grpproptype; }
            set { _myObj.grpproptype = (Int32)value; }
        }

        public string Description
        {
            get { return _myObj.grppropdesc; }
            set { _myObj.grppropdesc = value; }
        }

        public string Value
        {
            get { return _myObj.grppropvalue; }
            set { _myObj.grppropvalue = value; }
        }

        public string Name
        {
            get { return _myObj.grppropname; }
            set { _myObj.grppropname = value; }
        }
    }
}
