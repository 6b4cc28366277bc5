/*
 * Wraps a native Wphonedevice and exposes its descriptive strings and its capability flags, which
 * the native side stores as integers. Save and Delete each pass the single native object through a
 * PhoneSystem.WBatchUpdater. Save also reloads the object from that batch, so after saving the
 * wrapper shows the stored values. Dispose is an explicit interface member, so it runs only
 * through an IDisposable reference or a using block.
 */
namespace SOLLAVEX.Configuration
{
    using System;
    using SOLLAVEX.Configuration.Interop;

    public class PhoneModel : IDisposable
    {
        private Wphonedevice _myObj;

        internal PhoneModel(Wphonedevice obj)
        {
            _myObj = obj;
        }

        internal static PhoneModel CreateNew()
        {
            return new PhoneModel(new Wphonedevice((ParamListHolder)null));
        }

        public bool Refresh()
        {
            return _myObj.refresh();
        }

        public void Save()
        {
            // The reload happens inside the using scope, while the updater is still alive.
            using (var updater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater.SaveBatch<PhoneModel>(this, new Wbase[] { _myObj }))
            {
                updater.ReloadFromBatch<Wphonedevice>(_myObj);
            }
        }

        public void Delete()
        {
            // The body is empty, so the delete depends only on creating the batch and disposing
            // it.
            using (var updater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater.DeleteBatch<PhoneModel>(this, new Wbase[] { _myObj }))
            {
            }
        }

        void IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        public bool CanBlankSDP
        {
            // Any nonzero native value reads as true. The setter writes only 1 or 0, and the other
            // three flags follow the same pattern.
            get => _myObj.canblanksdp != 0;
            set => _myObj.canblanksdp = value ? 1 : 0;
        }

        public bool CanReceiveOnly
        {
            get => _myObj.canrecvonly != 0;
            set => _myObj.canrecvonly = value ? 1 : 0;
        }

        public bool CanReplaces
        {
            get => _myObj.canreplaces != 0;
            set => _myObj.canreplaces = value ? 1 : 0;
        }

        public bool CanReinvite
        {
            get => _myObj.canreinvite != 0;
            set => _myObj.canreinvite = value ? 1 : 0;
        }

        public string UserAgentIdentifier
        {
            get => _myObj.useragentidentifier;
            set => _myObj.useragentidentifier = value;
        }

        public string Revision
        {
            get => _myObj.revision;
            set => _myObj.revision = value;
        }

        public string ModelName
        {
            get => _myObj.model;
            set => _myObj.model = value;
        }

        public string Manufacturer
        {
            get => _myObj.manufacturer;
            set => _myObj.manufacturer = value;
        }
    }
}
