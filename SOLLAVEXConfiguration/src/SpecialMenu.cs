/*
 * Presents a special menu record as a DN. The constructor ties the record to the DN and makes it
 * the DN's only special menu entry. DoSave applies and commits the record, then reloads it.
 * Refresh goes through the DN first, and Delete removes the menu record and the DN in one batch.
 */
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    public class SpecialMenu : DN
    {
        private Wspecialmenu _myObj;

        internal SpecialMenu(Wspecialmenu myObj)
            : base(myObj.fkiddn)
        {
            _myObj = myObj ?? new Wspecialmenu();
            _myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
            NativeDN.list_specialmenu_fkiddn = new Wspecialmenu[] { _myObj };
        }

        internal static SpecialMenu CreateNew()
        {
            return new SpecialMenu(new Wspecialmenu() { });
        }

        protected override void DoDispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
            base.DoDispose();
        }

        public override bool Refresh()
        {
            return base.Refresh() && _myObj.refresh();
        }

        internal override WBatchUpdater.WBatchResult DoSave(WBatchUpdater updater)
        {
            updater.apply_changes(_myObj);
            var res = updater.Commit();
            res.ReloadFromBatch(_myObj);
            return res;
        }

        public override void Delete()
        {
            // The menu record is listed before the DN its foreign key points to.
            using (WBatchUpdater.DeleteBatch(this, _myObj, NativeDN)) { }
        }
    }
}
