/*
 * Wraps native interop configuration records (Wdnprop, Wtenantprop, Wivr) in exported classes
 * whose properties read and write straight through to the native fields. DNPropertiesCache ties
 * the generic property cache to one DN and, on ApplyChanges, drops from the native DN's property
 * list the entries whose cached task is DeleteProp. Utility supplies a hash-based equality check
 * and conversion of fixed-pattern date strings, parsed as UTC. TenantProperty and IVR persist or
 * delete through PhoneSystem.WBatchUpdater batches, and IVR links its native record to the native
 * DN of its base class when constructed.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Specializes the property cache for one DN: originals are read from, and new properties are
    /// created against, that DN's native object.
    /// </summary>
    internal class DNPropertiesCache: PropertiesCache<DNProperty>
    {
        private DN _myDn;

        internal DNPropertiesCache(DN myObj)
        {
            _myDn = myObj;
        }

        public override DNProperty CreateNew(string name)
        {
            return DNProperty.CreateNew(_myDn.NativeDN, name);
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively; with duplicate names the first native
        /// entry wins, and an absent name yields null rather than a new property.
        /// </summary>
        public override DNProperty GetOriginalPropertyByName(string name)
        {
            Wdnprop property = _myDn.NativeDN.list_dnprop_fkiddn.FirstOrDefault(x => x.name == name);
            if (property != null)
                return new DNProperty(property);

            return null;
        }

        public override void ApplyChanges()
        {
            // Only DeleteProp tasks change the list here; each is unwrapped through
            // IInternalProperty and cast to Wdnprop. Except is a set operation, so duplicate
            // entries left in the list also collapse to one.
            _myDn.NativeDN.list_dnprop_fkiddn = _myDn.NativeDN.list_dnprop_fkiddn.Except(_cache.Where(x =>
                    x.Value.Type == PropTaskType.DeleteProp)
                .Select(x => (Wdnprop)((IInternalProperty) x.Value.Property).NativeObject)).ToArray();
        }
    }

    internal static class Utility
    {
        /// <summary>
        /// Compares hash codes, not Equals. Both null gives true and one null gives false; a hash
        /// of 0 on both sides falls back to reference identity. For example, two distinct objects
        /// that both hash to 42 count as equal.
        /// </summary>
        public static bool HashEquals<T>(T a, T b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            int hashA = a.GetHashCode();
            int hashB = b.GetHashCode();
            if (hashA == 0 && hashB == 0)
                return (object) a == (object) b;
            return hashA == hashB;
        }

        /// <summary>
        /// Tries three invariant patterns in order: date with time, date only, then time only. Null
        /// or empty input returns 0 ticks with Kind Utc. A date-only string yields midnight UTC.
        /// </summary>
        public static DateTime StringToDateTime(string str)
        {
            DateTime dt = new DateTime(0, DateTimeKind.Utc);
            if (String.IsNullOrEmpty(str))
                return dt;

            try
            {
                // AssumeUniversal reads text without an offset as UTC, and AdjustToUniversal keeps
                // the result in UTC instead of converting it to local time.
                DateTimeStyles dtStyle = DateTimeStyles.AssumeUniversal | 
                    DateTimeStyles.AdjustToUniversal;
                // Each TryParseExact call overwrites dt, including on failure, so the value
                // returned is whatever the last attempt produced; when no pattern matches that is
                // DateTime.MinValue.
                bool res = DateTime.TryParseExact(
                        str, @"yyyy-MM-dd HH\:mm\:ss",
                        DateTimeFormatInfo.InvariantInfo,
                        dtStyle, out dt)
                    || DateTime.TryParseExact(
                        str, "yyyy-MM-dd",
                        DateTimeFormatInfo.InvariantInfo,
                        dtStyle, out dt)
                    || DateTime.TryParseExact(
                        str, @"HH\:mm\:ss",
                        DateTimeFormatInfo.InvariantInfo,
                        dtStyle, out dt);
            }
            catch
            {
            }
            return dt;
        }

        /// <summary>
        /// Uses the same pattern as the first format StringToDateTime accepts, so the output parses
        /// back; the value is formatted as it is, with no conversion of its Kind to UTC.
        /// </summary>
        public static string DateTimeToString(DateTime dt)
        {
            return dt.ToString(@"yyyy-MM-dd HH\:mm\:ss");
        }
    }

    /// <summary>
    /// Export interface for Tenant property object in config
    /// </summary>    
    public class TenantProperty: IDisposable, IInternalProperty
    {
        /// <summary>
        /// Native record that every property reads and writes; it is set to null once the wrapper
        /// is disposed.
        /// </summary>
        private Wtenantprop _myObj;

        internal TenantProperty(Wtenantprop myObj)
        {
            _myObj = myObj;
        }

        Wbase IInternalProperty.NativeObject
        {
            get { return _myObj; }
        }

        /// <summary>
        /// Builds an unsaved native record that is already linked to its owning tenant; nothing
        /// reaches the database until a batch saves it.
        /// </summary>
        internal static TenantProperty CreateNew(Wtenant owner, string name)
        {
            return new TenantProperty(new Wtenantprop((Interop.ParamListHolder) null)
                {
                    fkidtenant = owner,
                    name = name
                });
        }

        void IDisposable.Dispose()
        {
            if (_myObj != null)
                _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// Property value type
        /// </summary>
        public PropertyType Type
        {
            get { return (PropertyType) _myObj.propertytype; }
            set { _myObj.propertytype = (int) value; }
        }

        /// <summary>
        /// The explicit interface setters let generic property code assign type, description and
        /// value; they write the same native fields as the public setters.
        /// </summary>
        PropertyType IInternalProperty.InternalType
        {
            set { _myObj.propertytype = (int) value; }
        }

        /// <summary>
        /// Free-form description for property
        /// </summary>
        public string Description
        {
            get { return _myObj.description; }
            set { _myObj.description = value; }
        }

        string IInternalProperty.InternalDescription
        {
            set { _myObj.description = value; }
        }

        /// <summary>
        /// Property value
        /// </summary>
        public string Value
        {
            get { return _myObj.value; }
            set { _myObj.value = value; }
        }

        string IInternalProperty.InternalValue
        {
            set { _myObj.value = value; }
        }

        /// <summary>
        /// Property name ("idle-timeout" etc.).
        /// </summary>
        public string Name
        {
            get { return _myObj.name; }
            set { _myObj.name = value; }
        }

        /// <summary>
        /// Save changes in this object to database.
        /// </summary>
        [Obsolete("Use Tenant.SetProperty()/Tenant.Save()")]
        public void Save()
        {
            // Saves only this record in its own batch, then reloads it from the batch result so
            // values set during the save show up on this object.
            using (var result = PhoneSystem.WBatchUpdater.SaveBatch(this, new Wbase[] {_myObj}))
            {
                result.ReloadFromBatch(_myObj);
            }
        }

        /// <summary>
        /// Delete this tenant property from database
        /// </summary>
        [Obsolete("Use Tenant.DeleteProperty()/Tenant.Save()")]
        public void Delete()
        {
            using (var result = PhoneSystem.WBatchUpdater.DeleteBatch(this, new Wbase[] {_myObj}))
            {
            }
        }
    }

    /// <summary>
    /// Export interface for IVR virtual DN in config
    /// </summary>
    public class IVR: DN
    {
        /// <summary>
        /// Limits published for callers to check against; the setters below store values without
        /// checking them.
        /// </summary>
        public static readonly ushort MaxFieldLengthName = 50;
        public static readonly ushort MaxFieldLengthPromptFilename = 255;
        public static readonly ushort MinValueTimeout = 1;
        public static readonly ushort MaxValueTimeout = 300;

        private Wivr _myObj;

        /// <summary>
        /// A native IVR with no DN is linked to the base's NativeDN. The DN's IVR list is then
        /// replaced by a single-element array, so this record becomes the only IVR attached to the
        /// DN.
        /// </summary>
        internal IVR(Wivr myObj)
            : base(myObj.fkiddn)
        {
            _myObj = myObj ?? new Wivr((Interop.ParamListHolder) null);
            _myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
            NativeDN.list_ivr_fkiddn = new[] { _myObj };
        }

        internal static IVR CreateNew()
        {
            return new IVR(new Wivr((Interop.ParamListHolder) null));
        }

        protected override void DoDispose()
        {
            if (_myObj != null)
                _myObj.Dispose();
            _myObj = null;
            base.DoDispose();
        }

        /// <summary>
        /// Obsolete; always returns null.
        /// </summary>
        /// <param name="number">DTMF digit</param>
        /// <returns>null</returns>
        [Obsolete("Use Forwards property")]
        public IVRForward GetForwardByNumber(byte number)
        {
            return null;
        }

        /// <summary>
        /// Create empty forward object.
        /// Add this object to a list of this DN's "hot keys" and assign number
        /// (for that "DTMF digit") in order to initialize new "hot key". 
        /// </summary>
        /// <returns>IVRForward object correctly linked with this IVR</returns>
        public IVRForward CreateIVRForward()
        {
            return IVRForward.CreateNew(_myObj);
        }

        /// <summary>
        /// Reload object states from server.
        /// Destroys all not-saved changes made earlier.
        /// </summary>
        /// <returns></returns>
        public override bool Refresh()
        {
            // The && short-circuits, so the IVR record is refreshed only when the DN refresh
            // returns true.
            return NativeDN.refresh() && _myObj.refresh();
        }

        /// <summary>
        /// After commit, both the IVR record and every menu item in the batch are reloaded so
        /// Forwards reflects server state.
        /// </summary>
        internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
        {
            // apply changes and commit
            updater.apply_changes(new Wbase[] {_myObj});
            var result = updater.Commit();

            // cascade update
            result.ReloadFromBatch(_myObj);
            result.ReloadAllInBatch<Wivrmenuitem>();
            return result;
        }

        /// <summary>
        /// Delete this IVR from database
        /// </summary>
        public override void Delete()
        {
            // Removes the IVR record and its DN together in one batch.
            using (var result = PhoneSystem.WBatchUpdater.DeleteBatch(this, new Wbase[] {_myObj, NativeDN}))
            {
            }
        }

        /// <summary>
        /// List of hot keys attached to this IVR
        /// </summary>
        public IVRForward[] Forwards
        {
            get
            {
                // Each read creates new IVRForward wrappers over the native items; a null native
                // list reads as an empty array. Adding or removing hot keys therefore goes through
                // the setter.
                return (_myObj.list_ivrmenuitem_fkidivr ?? new Wivrmenuitem[0]).Select(x => new IVRForward(x)).ToArray();
            }
            set
            {
                // Assigning null clears the native menu item list, which the getter then reads as
                // empty.
                _myObj.list_ivrmenuitem_fkidivr = value != null
                    ? value.Select(x => x.NativeObject).ToArray()
                    : null;
            }
        }

        /// <summary>
        /// Assigning null clears the timeout target through the null-conditional operator; the
        /// getter builds the DN wrapper with DN.BuildEntity.
        /// </summary>
        public DN TimeoutForwardDN
        {
            get { return DN.BuildEntity(_myObj.fkforwardtodn); }
            set { _myObj.fkforwardtodn = value?.NativeDN; }
        }

        public IVRForwardType TimeoutForwardType
        {
            // The raw native integer is cast straight to the enum, so unknown codes come through
            // as unnamed enum values.
            get { return (IVRForwardType) _myObj.timeoutaction; }
            set { _myObj.timeoutaction = (int) value; }
        }

        public ushort Timeout
        {
            // The cast keeps only the low 16 bits, so the native value reads correctly only while
            // it lies between 0 and 65535.
            get { return (ushort) _myObj.timeout; }
            set { _myObj.timeout = value; }
        }

        public bool UseMSExchange
        {
            // Any nonzero native value reads as true; writes always store 1 or 0.
            get { return _myObj.usemsexch != 0; }
            set { _myObj.usemsexch = value ? 1 : 0; }
        }

        /// <summary>
        /// Filename of the prompt of this IVR
        /// </summary>
        public string PromptFilename
        {
            get { return _myObj.prompt; }
            set { _myObj.prompt = value; }
        }

        /// <summary>
        /// Name of this IVR
        /// </summary>
        public string Name
        {
            get { return _myObj.name; }
            set { _myObj.name = value; }
        }
    }
}
