using System;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Class that represents a provider gateway.
    /// </summary>
    public class VoipProvider : Gateway
    {
        private Wprovider _myObj;

        /// <summary>
        /// The base constructor runs before the null check, so a null obj fails on obj.fkidgateway
        /// before the fallback is reached.
        /// </summary>
        internal VoipProvider(Wprovider obj) : base(obj.fkidgateway)
        {
            _myObj = obj ?? new Wprovider(null);
            // Links the provider record to its gateway when it has none yet, so both save
            // together.
            _myObj.fkidgateway = _myObj.fkidgateway ?? NativeGateway;
            // The gateway holds exactly this one provider record; any earlier list is replaced.
            NativeGateway.list_provider_fkidgateway = new[] { _myObj };
        }

        internal new static VoipProvider CreateNew()
        {
            return new VoipProvider(new Wprovider(null));
        }

        /// <summary>
        /// Refreshes the object in case it was modified externally.
        /// </summary>
        /// <returns>False if the object was deleted externally and object data is not valid.</returns>
        public override bool Refresh()
        {
            // Short-circuits: if the gateway was deleted externally, the provider record is not
            // refreshed.
            return base.Refresh() && _myObj.refresh();
        }

        /// <summary>
        /// Saves the changes made to the object.
        /// </summary>
        public override void Save()
        {
            // Parameters must be pushed into the native objects before the batch collects them.
            this.ApplyParameters();
            using (var callRes = PhoneSystem.WBatchUpdater.SaveBatch(this, NativeGateway, _myObj))
            {
                callRes.ReloadFromBatch(NativeGateway);
                callRes.ReloadFromBatch(_myObj);
                // Lines, inbound rules, calendars and hours may be written by the same batch, so
                // every such object in it is reloaded.
                callRes.ReloadAllInBatch<Wexternalline>();
                callRes.ReloadAllInBatch<Winboundrule>();
                callRes.ReloadAllInBatch<Wcalendar>();
                callRes.ReloadAllInBatch<Wcalendarhours>();
                // Lazy collections hold stale wrappers after reload, so they are released and
                // rebuilt.
                DisposeLazyData();
                InitLazyData();
            }
        }

        internal override void saveBatch(PhoneSystem.WBatchUpdater updater)
        {
            // Gateway changes go into the batch first, then the provider record that refers to it.
            base.saveBatch(updater);
            _myObj.apply_changes(updater);
        }

        internal override void deleteBatch(PhoneSystem.WBatchUpdater updater)
        {
            // Reverse order of saving: the provider record is removed before the gateway it
            // depends on.
            _myObj.apply_delete(updater);
            base.deleteBatch(updater);
        }

        /// <summary>
        /// Deletes the current object from the phone system.
        /// </summary>
        public override void Delete()
        {
            using (var callRes = PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj, NativeGateway))
            { }
        }

        /// <summary>
        /// Gets or sets the external IP address to be specified in registration contact
        /// </summary>
        public string SpecifiedIPForRegistrationContact
        {
            get { return NativeGateway.specregip; }
            set { NativeGateway.specregip = value; }
        }

        /// <summary>
        /// Gets or sets the IP address type which will be specified in registration contact
        /// </summary>
        public IPInRegistrationContactType IPInRegistrationContact
        {
            get { return (IPInRegistrationContactType)NativeGateway.ipincontactreg; }
            set { NativeGateway.ipincontactreg = (int)value; }
        }

        /// <summary>
        /// Gets or sets the gateway parameter that identifies the SIP field holding the DID. Null if not set.
        /// </summary>
        public GatewayParameter SIPFieldWithDID
        {
            // Null when no field is set; otherwise the object comes from the root cache by ID.
            get { if (_myObj.fkidgwpar != null) return PhoneSystem.Root.GetGatewayParameterById(_myObj.fkidgwpar.ID); else return null; }
            set { _myObj.fkidgwpar = value?.NativeObject; }
        }

        /// <summary>
        /// Gets or sets the interval between two registrations in seconds. This should be shorter than the web gate registration interval in order to maintain persistent registration instance.
        /// The exact value is not important.
        /// </summary>
        public int TimeBetweenReg
        {
            get { return _myObj.timebetweenreg; }
            set { _myObj.timebetweenreg = value; }
        }

        /// <summary>
        /// Gets or sets the gateway "authentication password" parameter values to be used for authentication against the gateway. If set to empty or null value, the authentication is not available.
        /// </summary>
        [Obsolete("User ExternalLine.AuthPassword instead")]
        public string AuthPassword
        {
            get { return _myObj.authpswd; }
            set { _myObj.authpswd = value; }
        }

        /// <summary>
        /// Gets or sets the gateway "authentication ID" parameter values to be used for authentication against the gateway. If set to empty or null value, the authentication is not available.
        /// </summary>
        [Obsolete("User ExternalLine.AuthID instead")]
        public string AuthID
        {
            get { return _myObj.authid; }
            set { _myObj.authid = value; }
        }

        /// <summary>
        /// Gets or sets the STUN server port for provider related information
        /// </summary>
        public ushort StunServerPort
        {
            // The stored value is cast without a range check, so values outside 0..65535 wrap.
            get { return (UInt16)_myObj.stunport; }
            set { _myObj.stunport = value; }
        }

        /// <summary>
        /// Gets or sets the STUN server hostname for provider related information
        /// </summary>
        public string StunServerHost
        {
            get { return _myObj.stunhost; }
            set { _myObj.stunhost = value; }
        }

        /// <summary>
        /// Gets or sets the gateway "proxy port" parameter value.
        /// </summary>
        public ushort ProxyPort
        {
            // Same unchecked cast as the STUN port; registrar values outside 0..65535 wrap.
            get { return (UInt16)_myObj.registrarport; }
            set { _myObj.registrarport = value; }
        }

        /// <summary>
        /// Gets or sets the gateway "proxy" parameter value.
        /// </summary>
        public string ProxyHost
        {
            get { return _myObj.registrarhost; }
            set { _myObj.registrarhost = value; }
        }
    }
}
