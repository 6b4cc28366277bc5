/*
 * Wraps one native Wextensionforward record as a forwarding rule, exposing its condition data, its
 * condition group and a nested destination view that reads and writes the same record. Identity
 * comes from the native record's ID: the hash is that ID, and both Equals overloads route through
 * operator ==, which defers to Utility.HashEquals. The base calendar class reaches the rule's
 * hours through CalendarHoursType.
 */
using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public class ExtensionRule: CalendarHolderImpl<ExtensionRule>, ICalendarHolder, IDisposable
    {
        Wextensionforward _myObj;
        ExtensionRuleDestination _destination;

        internal ExtensionRule(Wextensionforward myObj) : base(myObj)
        {
            _myObj = myObj;
            _destination = new ExtensionRuleDestination(_myObj);
        }

        internal Wextensionforward NativeObject { get => _myObj; }

        /// <summary>
        /// The native record is created with a null argument and only its owning extension set.
        /// </summary>
        internal static ExtensionRule CreateNew(Wextension owner)
        {
            return new ExtensionRule(new Wextensionforward(null) { fkidextension = owner });
        }

        public override string ToString()
        {
            return String.Format("CONDITION:{0},CALLTYPE:{1},HOURS:{2},DESTINATION:{3}", Conditions.Condition, Conditions.CallType, Conditions.Hours, Forward);
        }

        /// <summary>
        /// Two wrappers over records with the same ID give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return _myObj.ID;
        }

        public bool Equals(ExtensionRule a)
        {
            return this == a;
        }

        public override bool Equals(Object a)
        {
            return Equals(a as ExtensionRule);
        }

        public static bool operator ==(ExtensionRule a, ExtensionRule b)
        {
            return Utility.HashEquals(a, b);
        }

        public static bool operator !=(ExtensionRule a, ExtensionRule b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The destination shares the native record, so both references are dropped together.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_myObj != null)
                _myObj.Dispose();
            _myObj = null;
            _destination = null;
        }

        public Destination Forward { get => _destination; }

        public String Data
        {
            get => _myObj.conditiondata;
            set => _myObj.conditiondata = value;
        }

        public RuleConditionGroup Conditions
        {
            // A new group is built on every read, but each one reads the same native record, so
            // changes through any of them land there.
            get => new RuleConditionGroup(_myObj);
        }

        protected override RuleHours CalendarHoursType { get => Conditions.Hours; set => Conditions.Hours = value;}
        
        class ExtensionRuleDestination : Destination
        {
            Wextensionforward _myObj;

            public ExtensionRuleDestination(Wextensionforward myObj)
            {
                _myObj = myObj;
            }

            public string External { get => _myObj.fwdtooutsidenumber; set => _myObj.fwdtooutsidenumber = value; }
            /// <summary>
            /// A null DN stores null as the foreign key through the ?. operator.
            /// </summary>
            public DN Internal { get => DN.BuildEntity(_myObj.fkforwardtodn); set => _myObj.fkforwardtodn = value?.NativeDN; }
            /// <summary>
            /// The destination type is stored on the native record as an int and cast both ways
            /// without a range check.
            /// </summary>
            public DestinationType To { get => (DestinationType)_myObj.forwardtypeto; set => _myObj.forwardtypeto = (int)value; }
        }
    }
}
