using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Describes a working hours setting for a rule.
    /// </summary>
    public class RuleHours : System.IDisposable
    {
        private Wrulehours _myObj;

        internal RuleHours(Wrulehours myObj)
        {
            _myObj = myObj;
        }

        internal Wrulehours NativeObject
        {
            get { return _myObj; }
        }

        /// <summary>
        /// Returns a string representation of the object. Should not be used to generate an UI.
        /// </summary>
        /// <returns>Debug string.</returns>
        public override string ToString()
        {
            // Reading this after Dispose fails, because _myObj is then null.
            return string.Format("{0}: EXTRULE={1} IMBRULE={2}", Description, AppliesToExtensions.ToString(), AppliesToInboundRules.ToString());
        }

        void System.IDisposable.Dispose()
        {
            // Dispose is repeat-safe: the second call finds null and does nothing.
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// If true, this setting can be used with inbound rules.
        /// </summary>
        public bool AppliesToInboundRules
        {
            // Any non-zero native flag counts as true.
            get { return _myObj.inboundrules != 0; }
        }

        /// <summary>
        /// If true, this setting can be used with routes.
        /// </summary>
        public bool AppliesToExtensions
        {
            get { return _myObj.extensionrules != 0; }
        }

        /// <summary>
        /// Returns the description of the setting (Always, Business Hours ...)
        /// </summary>
        public string Description
        {
            get { return _myObj.description; }
        }

        /// <summary>
        /// Returns the type of the setting (WrkHour_Always, WrkHour_Business ...)
        /// </summary>
        public RuleHoursType Type
        {
            get { return (RuleHoursType)_myObj.ID; }
        }

        /// <summary>
        /// Tests an object for equality with the current one.
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>Compare result</returns>
        public override bool Equals(object obj)
        {
            RuleHours other = obj as RuleHours;
            if (other == null) return false;
            // Equality uses only the type ID, so two wrappers around different native records with
            // the same ID compare equal.
            return this.Type.Equals(other.Type);
        }

        /// <summary>
        /// Returns the hash code of the object.
        /// </summary>
        /// <returns>Hashcode of the object</returns>
        public override int GetHashCode()
        {
            // Mixing in the class hash keeps this consistent with Equals, which also compares only
            // Type.
            return typeof(RuleHours).GetHashCode() ^ (Type.GetHashCode());
        }
    }
}
