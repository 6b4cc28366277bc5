/*
 * Fax extension as a DN subtype: it wraps a native fax extension record tied to the DN record held
 * by the base class. The constructor links the two records in both directions. Saving applies the
 * fax record to the given updater and commits, and deleting removes the fax record and its DN in
 * one batch.
 */
using SOLLAVEX.Configuration.Interop;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace SOLLAVEX.Configuration
{
    public class FaxExtension: DN
    {
        SOLLAVEX.Configuration.Interop.Wfaxextension _myObj;
        /// <summary>
        /// Fills in a missing fax record and a missing DN reference, using the base's NativeDN for
        /// the DN. It then replaces the DN's fax list with a one-element array holding this record.
        /// </summary>
        internal FaxExtension(SOLLAVEX.Configuration.Interop.Wfaxextension myObj):
            base(myObj.fkiddn)
        {
            _myObj = myObj ?? new Wfaxextension(null);
            _myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
            NativeDN.list_faxextension_fkiddn = new Wfaxextension[] { _myObj };
        }

        internal static FaxExtension CreateNew()
        {
            return new FaxExtension(new Wfaxextension(null));
        }

        protected override void DoDispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
            base.DoDispose();
        }

        public override bool Refresh()
        {
            // Because && short-circuits, the fax record is not refreshed when the DN refresh
            // returns false.
            return NativeDN.refresh() && _myObj.refresh();
        }

        /// <summary>
        /// Applies the fax record's changes to the updater the caller supplies and commits them. It
        /// then reloads the fax record from the commit result and returns that result.
        /// </summary>
        internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
        {
            updater.apply_changes(_myObj);

            var rv = updater.Commit();

            rv.ReloadFromBatch(_myObj);
            return rv;
        }

        public override void Delete()
        {
            // Both the fax record and its DN record are passed to a single delete batch.
            using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj, NativeDN)) { }
        }

        public string FaxEmailAddress
        {
            get
            {
                return _myObj.faxemail;
            }

            set
            {
                _myObj.faxemail = value;
            }
        }

        public string OutboundCallerId
        {
            get
            {
                // The caller ID has no column of its own: ParamListHolder stores it as a
                // free-string parameter under the key "pv_outboundcallerid".
                return ParamListHolder.GetFreeString(_myObj, "pv_outboundcallerid");
            }

            set
            {
                ParamListHolder.SetFreeString(_myObj, "pv_outboundcallerid", value);
            }
        }

        public string AuthPassword
        {
            get
            {
                return _myObj.authpswd;
            }

            set
            {
                _myObj.authpswd = value;
            }
        }

        public string AuthID
        {
            get
            {
                return _myObj.authid;
            }

            set
            {
                _myObj.authid = value;
            }
        }
    }
}
