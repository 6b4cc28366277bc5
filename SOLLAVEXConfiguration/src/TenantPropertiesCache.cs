/*
 * Manages tenant properties tied to one Wtenant record: new properties are created against it,
 * stored originals are found by name, and pending changes go through one batch update that is
 * committed and reloaded.
 */
using RCLRSrc = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    internal class TenantPropertiesCache : PropertiesCache<TenantProperty>
    {
        RCLRSrc.Wtenant _myObj;
        internal TenantPropertiesCache(RCLRSrc.Wtenant myObj)
        {
            _myObj = myObj;
        }
        public override TenantProperty CreateNew(string name)
        {
            return TenantProperty.CreateNew(_myObj, name);
        }

        public override TenantProperty GetOriginalPropertyByName(string name)
        {
            var original = RCLRSrc.Wtenantprop.get_by_name(name);
            // A missing name and a name matching more than one stored property both give null.
            if (original == null || original.Length != 1)
                return null;
            return new TenantProperty(original[0]);
        }

        public override void ApplyChanges()
        {
            using (var updater = new PhoneSystem.WBatchUpdater("tenant_prop_update"))
            {
                // Changes must be staged in the updater before Commit, or the commit has nothing
                // to save.
                base.ApplyChanges(updater);
                using (var result = updater.Commit())
                    result.ReloadAllInBatch<RCLRSrc.Wtenantprop>();
            }
        }
    }
}
