/// <summary>
/// This class represents a single black list entry
/// </summary>
namespace SOLLAVEX.Configuration
{
    using System;

    /// <summary>
    /// Wrapper around one native blacklist record. Disposing it releases the native object, and any
    /// copy made by Clone shares that object.
    /// </summary>
    public class BlackListEntry : IDisposable
    {
        private Interop.Wblacklist _myObj;

        internal BlackListEntry(Interop.Wblacklist myObj)
        {
            _myObj = myObj;
        }

        internal BlackListEntry(Interop.ParamListHolder l)
            : this(new Interop.Wblacklist(l))
        {
        }

        internal static BlackListEntry CreateNew()
        {
            return new BlackListEntry(new Interop.Wblacklist(null));
        }

        public string Description
        {
            get
            {
                return _myObj.description;
            }

            set
            {
                _myObj.description = value;
            }
        }

        public int BlockType
        {
            get
            {
                return _myObj.blocktype;
            }

            set
            {
                _myObj.blocktype = value;
            }
        }

        public string IPMask
        {
            get
            {
                return _myObj.ipmask;
            }

            set
            {
                _myObj.ipmask = value;
            }
        }

        public string IPAddr
        {
            get
            {
                return _myObj.ipaddr;
            }

            set
            {
                _myObj.ipaddr = value;
            }
        }

        /// <summary>
        /// Stored as a string of whole seconds on the file-time scale. For example, "13000000000"
        /// becomes 13000000000 × 10,000,000 = 1.3e17 file-time ticks, returned as a UTC DateTime.
        /// </summary>
        public DateTime ExpiresAt
        {
            get
            {
                long l;
                if (long.TryParse(_myObj.expiresat, out l))
                {
                    try
                    {
                        return DateTime.FromFileTimeUtc(l * TimeSpan.TicksPerSecond);
                    }
                    catch
                    {
                    }
                }

                // Text that does not parse, or a value FromFileTimeUtc rejects, falls back to the
                // current local time. So an invalid expiry reads as "now" instead of throwing.
                return DateTime.Now;
            }

            set
            {
                // Integer division drops the fraction of a second, so a value read back can differ
                // from the one assigned by up to one second.
                _myObj.expiresat = ((value.ToFileTimeUtc() / TimeSpan.TicksPerSecond)).ToString();
            }
        }

        /// <summary>
        /// Reads all properties from system Configuration
        /// </summary>
        /// <returns>False there this profile is no longer loaded in the system.</returns>
        public bool Refresh()
        {
            return _myObj.refresh();
        }

        /// <summary>
        /// Shallow Clone 
        /// </summary>
        public virtual object Clone()
        {
            // Both wrappers point at the same native object, so disposing either one makes the
            // other unusable.
            return new BlackListEntry(_myObj);
        }

        /// <summary>
        /// Writes new or modified record into the database or
        /// deletes it if object is marked as deleted
        /// (tries to merge with database in case local object is newer)
        /// Changes are not applied to live system until you call <b>ActivateChanges</b> method
        /// </summary>
        public void Save()
        {
            using (var updater = PhoneSystem.WBatchUpdater.SaveBatch(this as BlackListEntry, _myObj))
            {
                // Reloading must happen inside the using block, while the updater still holds the
                // batch.
                updater.ReloadFromBatch(_myObj);
            }
        }

        /// <summary>
        /// Marks object for deletion, need to call <see cref="Save"/> and
        /// dispose object to actually delete it
        /// </summary>
        public void Delete()
        {
            // The body is empty on purpose: creating and disposing the updater does the marking.
            using (var updater = PhoneSystem.WBatchUpdater.DeleteBatch(this as BlackListEntry, _myObj))
            {
            }
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override int GetHashCode()
        {
            // Equality and hashing go by the native ID, so two wrappers with the same ID are
            // equal.
            return _myObj.ID;
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public bool Equals(BlackListEntry a)
        {
            return (this == a);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override bool Equals(object a)
        {
            return Equals(a as BlackListEntry);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator ==(BlackListEntry a, BlackListEntry b)
        {
            return Utility.HashEquals(a, b);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator !=(BlackListEntry a, BlackListEntry b)
        {
            return (!(a == b));
        }

        /// <summary>
        /// This function releases underlying memory
        /// </summary>
        void IDisposable.Dispose()
        {
            // Safe to call twice. After disposal, every member throws NullReferenceException.
            if (_myObj != null)
            {
                _myObj.Dispose();
            }

            _myObj = null;
        }

        public override string ToString()
        {
            // Reads ExpiresAt, so an unparsable expiry prints as the current time.
            return string.Format("{0}/{1} Expires at:{2} - {3}", IPAddr, IPMask, ExpiresAt.ToString(), Description);
        }
    }
}
