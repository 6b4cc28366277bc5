namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Describes a condition group for a rule.
    /// </summary>
    public class RuleConditionGroup
    {
        private IConditionRef _myObj;

        /// <summary>
        /// The group keeps no copy; every getter and setter reads or writes the referenced
        /// condition directly.
        /// </summary>
        internal RuleConditionGroup(IConditionRef rule)
        {
            _myObj = rule;
        }

        /// <summary>
        /// Gets or sets the Call Origination option.
        /// </summary>
        public RuleCallType CallType
        {
            // Falls back to a wrapper around the native record when the root has no cached entry
            // for this ID. Reading with no call type set fails on the null reference.
            get { return PhoneSystem.Root.GetRuleCallTypeByType((RuleCallTypeType)_myObj.fkidrulecalltype.ID) ?? new RuleCallType(_myObj.fkidrulecalltype); }
            // Assigning null clears the link on the native object.
            set { _myObj.fkidrulecalltype = value?.NativeObject; }
        }

        /// <summary>
        /// Gets or sets the working hours option.
        /// </summary>
        public RuleHours Hours
        {
            get { return PhoneSystem.Root.GetRuleHourTypeByType((RuleHoursType)_myObj.fkidrulehours.ID) ?? new RuleHours(_myObj.fkidrulehours); }
            set { _myObj.fkidrulehours = value?.NativeObject; }
        }

        /// <summary>
        /// Gets or sets the client type option.
        /// </summary>
        public RuleCondition Condition
        {
            get { return PhoneSystem.Root.GetRuleConditionByType((RuleConditionType)_myObj.fkidrulecondition.ID) ?? new RuleCondition(_myObj.fkidrulecondition); }
            set { _myObj.fkidrulecondition = value?.NativeObject; }
        }
    }
}
