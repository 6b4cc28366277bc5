using System;
using System.Text.RegularExpressions;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// A wrapper around  <see cref="SOLLAVEX.Configuration.Interop.Wphonebook"/>.
    /// </summary>
    public class PhoneBookEntry : IDisposable
    {
        /// <summary>
        /// Default Regex to match phone numbers.
        /// </summary>
        public static readonly string RegexPhoneNumber = @"\s*[0-9#]{0,255}\s*";

        /// <summary>
        /// Max length of the first name of a phone book entry.
        /// </summary>
        public const ushort MaxFieldLengthFirstName = 255;
        /// <summary>
        /// Max length of the last name of a phone book entry.
        /// </summary>
        public const ushort MaxFieldLengthLastName = 255;
        /// <summary>
        /// The maximum length of all address and data 0-9 fields.
        /// </summary>
        public const ushort MaxFieldLengthPhoneNumber = 255;

        /// <summary>
        /// Underlying COM object.
        /// </summary>
        private Wphonebook _myObj = null;
        /// <summary>
        /// The entry belongs to either a DN or a tenant, depending on which CreateNew built it.
        /// </summary>
        internal PhoneBookEntry(Wphonebook myObj) { _myObj = myObj; }
        internal static PhoneBookEntry CreateNew(Wdn owner)
        {
            return new PhoneBookEntry(new Wphonebook() { fkiddn = owner });
        }
        internal static PhoneBookEntry CreateNew(Wtenant owner)
        {
            return new PhoneBookEntry(new Wphonebook() { fkidtenant = owner });
        }

        /// <summary>
        /// Refreshes all properties from underlying dispatcher.
        /// </summary>
        /// <returns>Returns <c>true</c> if operation was successful, otherwise <c>false</c>.</returns>
        public bool Refresh()
        {
           // Only the native object is re-read. Unlike OutboundRule, this wrapper caches nothing
           // that needs resetting.
           return _myObj.refresh();
        }

        /// <summary>
        /// Saves all properties to underlying dispatcher.
        /// </summary>
        public void Save()
        {
            // Saves in a batch, then reloads this entry from the saved result.
            using(var b=WBatchUpdater.SaveBatch(this, _myObj))
            {
                b.ReloadFromBatch(_myObj);
            }
        }

        /// <summary>
        /// Deletes the Phonebook Entry.
        /// </summary>
        public void Delete()
        {
            // The delete happens by creating and disposing the batch, so the body is empty.
            using (WBatchUpdater.DeleteBatch(this, _myObj))
            { }
        }

        /// <summary>
        /// Gets the containing tenant.
        /// </summary>
        /// <returns></returns>
        public Tenant GetTenant()
        {
            // Entries owned by a DN may have no tenant, so this returns null for them.
            if (_myObj.fkidtenant != null)
                return new Tenant(_myObj.fkidtenant);
            return null;
        }

        /// <summary>
        /// Gets the containing DN.
        /// </summary>
        /// <returns></returns>
        public DN GetDN()
        {
            // fkiddn is passed through unchecked, so a tenant-owned entry relies on DN.BuildEntity
            // to handle a null DN.
            return DN.BuildEntity(_myObj.fkiddn);
        }

        /// <summary>
        /// A useful routine to generate a debugging string for an object of this type.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // If looking up the owner throws, fall back to the name and number alone. The catch
            // takes any exception.
            try
            {
                // Tenant and DN are written with no separator. A null tenant formats as an empty
                // string.
                return string.Format("PhoneBookEntry:\n\t{0}{1}\n{2} {3} {4}", GetTenant(), GetDN(), FirstName, LastName, PhoneNumber);
            }
            catch
            {
                return
                    string.Format("PhoneBookEntry:\n\t{0} {1} {2}", FirstName, LastName, PhoneNumber);
            }
        }

        #region IDisposable Members
        /// <summary>
        /// The hash is the native record's ID. Calling this after Dispose throws
        /// NullReferenceException.
        /// </summary>
        public override int GetHashCode() { return _myObj.ID; }
        /// <summary>
        /// Routes through operator ==, so every equality form shares Utility.HashEquals.
        /// </summary>
        public bool Equals(PhoneBookEntry a) { return this == a; }
        public override bool Equals(object a) { return Equals(a as PhoneBookEntry); }
        public static bool operator==(PhoneBookEntry a, PhoneBookEntry b) { return Utility.HashEquals(a, b); }
        public static bool operator!=(PhoneBookEntry a, PhoneBookEntry b) { return !(a == b); }
        /// <summary>
        /// Explicit implementation, and the null check makes repeat calls a no-op.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_myObj != null) { _myObj.Dispose(); }
            _myObj = null;
        }
        #endregion

        /// <summary>
        /// Get or set the ninth address number ("pv_an9")
        /// </summary>
        public string AddressNumberOrData9 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an9"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an9", value); } }
        /// <summary>
        /// Get or set the eigth address number ("pv_an8")
        /// </summary>
        public string AddressNumberOrData8 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an8"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an8", value); } }
        /// <summary>
        /// Get or set the seventh address number ("pv_an7")
        /// </summary>
        public string AddressNumberOrData7 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an7"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an7", value); } }
        /// <summary>
        /// Get or set the sixth address number ("pv_an6")
        /// </summary>
        public string AddressNumberOrData6 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an6"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an6", value); } }
        /// <summary>
        /// Get or set the fifth address number ("pv_an5")
        /// </summary>
        public string AddressNumberOrData5 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an5"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an5", value); } }
        /// <summary>
        /// Get or set the fourth address number ("pv_an4")
        /// </summary>
        public string AddressNumberOrData4 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an4"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an4", value); } }
        /// <summary>
        /// Get or set the third address number ("pv_an3")
        /// </summary>
        public string AddressNumberOrData3 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an3"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an3", value); } }
        /// <summary>
        /// Get or set the second address number ("pv_an2")
        /// </summary>
        public string AddressNumberOrData2 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an2"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an2", value); } }
        /// <summary>
        /// Get or set the first address number ("pv_an1")
        /// </summary>
        public string AddressNumberOrData1 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an1"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an1", value); } }
        /// <summary>
        /// Get or set the zeroeth address number ("pv_an0")
        /// </summary>
        public string AddressNumberOrData0 { get { return ParamListHolder.GetFreeString(_myObj, "pv_an0"); } set { ParamListHolder.SetFreeString(_myObj, "pv_an0", value); } }
        /// <summary>
        /// Get or set the primary phone number ("phonenumber")
        /// </summary>
        public string PhoneNumber {get{ return _myObj.phonenumber;} set{ _myObj.phonenumber = value;} }
        /// <summary>
        /// Get or set the tag, a string useful for debugging which may contain no information ("tag")
        /// </summary>
        public string Tag { get { return _myObj.tag; } set { _myObj.tag = value; } }
        /// <summary>
        /// Get company name for this phone book entry ("company")
        /// </summary>
        public string CompanyName { get { return _myObj.company; } set { _myObj.company = value; } }
        /// <summary>
        /// Get last name for this phone book entry ("lastname")
        /// </summary>
        public string LastName { get { return _myObj.lastname; } set { _myObj.lastname = value; } }
        /// <summary>
        /// Get first name for this phone book entry ("firstname")
        /// </summary>
        public string FirstName { get { return _myObj.firstname; } set { _myObj.firstname = value; } }
    }
}
