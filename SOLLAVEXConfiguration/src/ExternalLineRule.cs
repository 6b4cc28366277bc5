/*
 * Wraps a native inbound rule (Winboundrule) on an external line so managed code can read and edit
 * its name, custom data, condition data, forwarding target and conditions. The string properties
 * pass straight through to the wrapped object. The constructor builds a nested destination view
 * and a condition group over that same object, and calendar hours from the base class are routed
 * into the condition group. Hashing comes from the native object's ID.
 */
using System;
using SOLLAVEX.Configuration.Interop;

using SOLLAVEX.Configuration;


namespace SOLLAVEX.Configuration
{
    public class ExternalLineRule : CalendarHolderImpl<ExternalLineRule>, ICalendarHolder, IDisposable
    {
        #region FIELDS

        private Winboundrule _myObj;

        private ExternalLineRuleDestination _destination;

        private RuleConditionGroup _condition;

        #endregion FIELDS

        #region CONSTUCTORS

        /// <summary>
        /// The base class, the destination view and the condition group all receive this one native
        /// object, so edits through any of them change the same record.
        /// </summary>
        internal ExternalLineRule(Winboundrule myObj)
            : base(myObj)
        {
            _myObj       = myObj;
            _destination = new ExternalLineRuleDestination(_myObj);
            _condition   = new RuleConditionGroup(_myObj);
        }

        internal Winboundrule NativeObject
        {
            get
            {
                return _myObj;
            }
        }

        /// <summary>
        /// The native object is constructed with null and linked to its owning external line
        /// through fkidexternalline before being wrapped.
        /// </summary>
        internal static ExternalLineRule CreateNew(Wexternalline owner)
        {
            return new ExternalLineRule(new Winboundrule(null) { fkidexternalline = owner });
        }

        #endregion CONSTUCTORS

        #region UTILITY METHODS

        /// <summary>
        /// Uses the native ID, so the hash depends on that ID and cannot be computed once Dispose
        /// has cleared _myObj.
        /// </summary>
        public override int GetHashCode()
        {
            return _myObj.ID;
        }
        public bool Equals( ExternalLineRule a )
        {
            return this == a;
        }
        /// <summary>
        /// The as cast turns any object that is not an ExternalLineRule into null before the typed
        /// comparison runs.
        /// </summary>
        public override bool Equals( Object a )
        {
            return Equals( a as ExternalLineRule );
        }
        /// <summary>
        /// Both equality operators and both Equals overloads end here in Utility.HashEquals.
        /// </summary>
        public static bool operator ==( ExternalLineRule a, ExternalLineRule b )
        {
            return Utility.HashEquals( a, b );
        }
        public static bool operator !=( ExternalLineRule a, ExternalLineRule b )
        {
            return !( a == b );
        }
        #endregion UTILITY METHODS

        #region IDispose METHODS

        /// <summary>
        /// Because this is an explicit interface implementation, callers reach it only through
        /// IDisposable, for example with a using block. Afterwards, properties that dereference
        /// _myObj will fail.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_myObj != null)
            {
               _myObj.Dispose();
            }

            _myObj       = null;
            _destination = null;
        }
        #endregion IDispose METHODS

        #region PROPERTIES

        public string    CustomData
        {
            get
            {
               return _myObj.customdata;                
            }
            set
            {
                _myObj.customdata = value; 
            }
        }
        public string    RuleName 
        { 
            get
            {
                return _myObj.rulename;
            }
            set
            {
                _myObj.rulename = value;
            }
        }
        /// <summary>
        /// Returns the private destination view typed as the base Destination.
        /// </summary>
        public Destination       Forward 
        { 
            get
            {
                return _destination;
            }
        }
        public string    Data 
        { 
            get
            {
                return _myObj.conditiondata;               
            }
            set
            {
                _myObj.conditiondata = value; 
            }
        }
        public RuleConditionGroup Conditions
        {
            get
            {
                return _condition;
            }
        }
        #endregion PROPERTIES

        #region OVERRIDES

        /// <summary>
        /// Calendar hours used by the base class are stored in the condition group's Hours.
        /// </summary>
        protected override RuleHours CalendarHoursType 
        { 
            get
            {
                return Conditions.Hours;
            }
            set
            {
                Conditions.Hours = value;
            }
        }
        #endregion OVERRIDES

        #region PRIVATE CLASS

        private class ExternalLineRuleDestination : Destination
        {
            Winboundrule _myObj;
            public ExternalLineRuleDestination(Winboundrule myObj)
            {
                _myObj = myObj;
            }
            public string External
            {
                get
                {
                    return _myObj.fwdtooutsidenumber;
                }
                set
                {
                    _myObj.fwdtooutsidenumber = value;
                }
            }
            /// <summary>
            /// Builds a new DN from fkforwardtodn on each read. Setting null stores null through
            /// the null-conditional access.
            /// </summary>
            public DN Internal
            {
                get
                {
                    return DN.BuildEntity( _myObj.fkforwardtodn);
                }
                set
                {
                    _myObj.fkforwardtodn = value?.NativeDN;
                }
            }
            /// <summary>
            /// Casts between the enum and the stored int without a range check, so an unknown
            /// stored number comes back as an undefined DestinationType value.
            /// </summary>
            public DestinationType To
            {
                get
                {
                    return (DestinationType)_myObj.forwardtypeto;
                }
                set
                {
                    _myObj.forwardtypeto = (int) value;
                }
            }
        }
        #endregion PRIVATE CLASS
    }
}
