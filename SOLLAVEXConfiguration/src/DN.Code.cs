using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Provides the base for all entities that can be the target of a phone conversion, i.e. translate to an IP address.
    /// </summary>
    public partial class DN : IDisposable
    {
        #region Fields/.Ctor/NativeCoreDN

        internal DNPropertiesCache _propCache;

        private Wdn _myObj;
        internal Wdn NativeDN { get { return _myObj; } }
        internal DN(Wdn nativeDn)
        {
            // A null native object is replaced by a new empty Wdn.
            _myObj = nativeDn ?? new Wdn();
            // A DN without a tenant is given the first known tenant, so at least one tenant must
            // exist.
            _myObj.fkidtenant = _myObj.fkidtenant ?? WbaseT<Wtenant>.All[0];

            // The cache is built last because it receives this instance and reaches the native
            // object through it.
            _propCache = new DNPropertiesCache(this);
        }
        internal DN(ParamListHolder l)
            : this(new Wdn(l))
        {
        }

        #endregion

        public RingGroup[] GetRingGroups()
        {
            return _myObj.list_ringgroup2dn_fkiddn.Select(x => new RingGroup(x.fkidringgroup))
                                                  .ToArray();
        }

        public Queue[] GetQueues()
        {
            return _myObj.list_queue2dn_fkiddn.Select(x => new Queue(x.fkidqueue))
                                              .ToArray();
        }

        protected void SaveProperties()
        {
            _propCache.ApplyChanges();
        }

        public virtual bool Refresh()
        {
            _propCache.Dispose();
            return _myObj.refresh();
        }

        public virtual void Save()
        {
            // The batch label has the form "Save {type}.{ID} - '{Number}'", e.g. "Save
            // Extension.42 - '100'", because GetHashCode returns the record ID.
            using (var updater = new PhoneSystem.WBatchUpdater(string.Format("Save {2}.{0} - '{1}'", this.GetHashCode(), this.Number, this.GetType().Name)))
            {
                // The native DN goes into the batch before its property changes, and both are
                // committed together by DoSave.
                updater.apply_changes(_myObj);
                _propCache.ApplyChanges(updater);

                using (var result = DoSave(updater))
                {
                    // Reloading from the batch result brings the native DN and every property row
                    // back in line with what was stored.
                    result.ReloadFromBatch(_myObj);
                    result.ReloadAllInBatch<Wdnprop>();
                }
            }
        }

        /// <summary>
        /// Same steps as the first half of Save, for callers that put several DNs into one shared
        /// batch.
        /// </summary>
        internal virtual void saveDNBatch(PhoneSystem.WBatchUpdater updater)
        {
            updater.apply_changes(_myObj);
            _propCache.ApplyChanges(updater);
        }
        /// <summary>
        /// Counterpart to saveDNBatch; run it with the shared batch's result.
        /// </summary>
        internal virtual void reloadDNBactch(PhoneSystem.WBatchUpdater.WBatchResult res)
        {
            res.ReloadFromBatch(_myObj);
            res.ReloadAllInBatch<Wdnprop>();
        }
        /// <summary>
        /// Derived entities override this to run the batch and return its result; the base adds no
        /// work of its own and commits the batch as it stands.
        /// </summary>
        internal virtual PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
        {
            return updater.Commit();
        }

        public virtual void Delete()
        {
            // All of the delete work happens in DeleteBatch and in disposing the batch, so the
            // body is left empty.
            using (var cfde = PhoneSystem.WBatchUpdater.DeleteBatch<DN>(this, _myObj))
            {
            }
        }

        /// <summary>
        /// Retrieves all properties of this DN.
        /// </summary>
        /// <returns>Returns an array of properties.</returns>
        public DNProperty[] GetProperties()
        {
            // Stored properties pass through the cache so that unsaved edits appear in the result.
            return _propCache.PatchAll(_myObj.list_dnprop_fkiddn.Select(x => new DNProperty(x)))
                             .ToArray();
        }

        /// <summary>
        /// Retrieves particular property of this DN by name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <param name="last_modified_value">if set to <c>true</c> then property would be gotten from changes cache if there were changes made, e.g. you
        /// obtained property and changed its value, then you asked for it with last_modified == true and you'll get your property with last_changed value</param>
        /// <returns>
        /// The retrieved property’s value.
        /// </returns>
        public DNProperty GetPropertyByName(string name, bool last_modified_value)
        {
            // True reads the cache, which includes pending edits; false reads the stored value.
            if (last_modified_value)
                return _propCache.GetPropertyByName(name);
            return GetPropertyByName(name);
        }

        /// <summary>
        /// Retrieves particular property of this DN by name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The retrieved property’s value.</returns>
        public string GetPropertyValue(string name)
        {
            // Returns the pending value if one exists, and null when the property is absent.
            return GetPropertyByName(name, true)?.Value;
        }

        /// <summary>
        /// Retrieves particular property of this DN by name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The retrieved property’s value.</returns>
        public DNProperty GetPropertyByName(string name)
        {
            return _propCache.GetOriginalPropertyByName(name);
        }

        /// <summary>
        /// Gets all active connections.
        /// </summary>
        /// <returns>An array of <see cref="ActiveConnection"/> corresponding to all connections made using this DN. The array may be empty, but not null.</returns>
        public ActiveConnection[] GetActiveConnections()
        {
            // The native records are passed on to the wrappers, so they are not disposed here.
            return WParamListHolder<Wconnection>.SelectBy("dnid", this._myObj.ID)
                                                .Select(x => new ActiveConnection(x))
                                                .ToArray();
        }

        /// <summary>
        /// Retrieves all registrar records that are associated with all trunks connected to this DN, i.e. for each incoming connection (which means,
        /// the trunk is registered at this phone system app).
        /// 
        /// The result of this call is definitely a DN of type Trunk (or HostedTrunk).
        /// </summary>
        /// <returns>An array of <see cref="RegistrarRecord"/>, could empty, but not null.</returns>
        public RegistrarRecord[] GetRegistrarContactsEx()
        {
            return WParamListHolder<Wregistration>.SelectBy("dnid", this._myObj.ID)
                                                  .Select(x => new RegistrarRecord(x))
                                                  .ToArray();
        }

        /// <summary>
        /// Same as <see cref="GetRegistrarContactsEx"/> but returns only contact's IP address.
        /// </summary>
        public string[] GetRegistrarContacts()
        {
            // ToArray must run inside the using block because Select is lazy, and the records are
            // freed once the block ends.
            using (var registrations = WParamListHolder<Wregistration>.SelectBy("dnid", this._myObj.ID).getDisposer())
            {
                return registrations.Value
                                    .Select(x => x.contact)
                                    .ToArray();
            }
        }

        public Tenant GetTenant()
        {
            // The constructor always assigns a tenant, so this null return covers only a tenant
            // cleared after construction.
            if (_myObj.fkidtenant == null)
                return null;

            return new Tenant(_myObj.fkidtenant);
        }

        public override string ToString()
        {
            return Number;
        }

        /// <summary>
        /// Create and assign to this DN new property or update property if it already exists.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <param name="type">The property type.</param>
        /// <param name="desc">The property description.</param>
        /// <exception cref="ArgumentException">Value string cannot be null.
        /// or
        /// Name cannot be null or empty.</exception>
        public bool SetProperty(string name, string value, PropertyType type, string desc)
        {
            return _propCache.SetProperty(name, value, type, desc);
        }

        /// <summary>
        /// Create and assign to this DN new property or update property if it already exists.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <exception cref="ArgumentException">Value string cannot be null.
        /// or
        /// Name cannot be null or empty.</exception>
        public bool SetProperty(string name, string value)
        {
            return _propCache.SetProperty(name, value);
        }

        /// <summary>
        /// Delete property by its name.
        /// </summary>
        /// <param name="name">Name of the property to delete. Cannot be null or empty.</param>
        /// <returns>Returns true if property was found and marked for deletion, false otherwise.</returns>
        public bool DeleteProperty(string name)
        {
            return _propCache.DeleteProperty(name);
        }

        /// <summary>
        /// The Number setter does not check this bound.
        /// </summary>
        public static readonly UInt16 MaxFieldLengthNumber = 255;

        /// <summary>
        /// Gets all PhoneBook entries attached to this DN, or empty enumeration if there are no phonebook entries for this DN
        /// </summary>
        public PhoneBookEntry[] GetPhoneBookEntries()
        {
            return Wphonebook.get_by_fkiddn(_myObj).Select(x => new PhoneBookEntry(x))
                                                   .ToArray();
        }

        /// <summary>
        /// Create new phone book entry and append it to this DN, but you have to Save it to apply changes to DN
        /// </summary>
        public PhoneBookEntry CreatePhoneBookEntry()
        {
            return PhoneBookEntry.CreateNew(_myObj);
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            DoDispose();
        }

        /// <summary>
        /// The null checks let Dispose run more than once; afterwards any member that reads _myObj
        /// throws.
        /// </summary>
        protected virtual void DoDispose()
        {
            if (this._myObj != null)
                this._myObj.Dispose();
            this._myObj = null;

            if (_propCache != null)
                _propCache.Dispose();
            _propCache = null;
        }

        #endregion

        #region Equals, HashCode

        /// <summary>
        /// The hash is the native record ID, and VoiceMailBox uses it as the DN id.
        /// </summary>
        public override int GetHashCode()
        {
            return _myObj.ID;
        }

        public int ID { get { return _myObj.ID; } }

        public override bool Equals(object a)
        {
            return Utility.HashEquals(a as DN, this);
        }
        public static bool operator ==(DN a, DN b)
        {
            return Utility.HashEquals(a, b);
        }
        public static bool operator !=(DN a, DN b)
        {
            return !(a == b);
        }

        #endregion
    }
}
