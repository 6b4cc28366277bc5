/*
 * Read-only wrapper over one rule condition record, giving its description and whether it applies
 * to extension rules and to inbound rules.
 */
using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public class RuleCondition : IDisposable
    {
        private Wrulecondition _myObj;

        internal RuleCondition(Wrulecondition myObj)
        {
            this._myObj = myObj;
        }

        internal Wrulecondition NativeObject { get { return _myObj; } }

        public override string ToString()
        {
            // Example: description X, extensions true and inbound false give "X: EXTRULE=True
            // IMBRULE=False".
            return String.Format("{0}: EXTRULE={1} IMBRULE={2}", Description, AppliesToExtensions.ToString(), AppliesToInboundRules.ToString());
        }

        void IDisposable.Dispose()
        {
            if (null != _myObj)
                _myObj.Dispose();
            _myObj = null;
        }

        public bool AppliesToInboundRules { get { return _myObj.inboundrules != 0; } }
        public bool AppliesToExtensions { get { return _myObj.extensionrules != 0; } }
        public string Description { get { return _myObj.description; } }
        /// <summary>
        /// The record's ID is cast directly to the condition type, so IDs and RuleConditionType
        /// values share one numbering.
        /// </summary>
        public RuleConditionType Type { get { return (RuleConditionType)_myObj.ID; } }
    }
}
