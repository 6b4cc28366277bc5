/*
 * Read-only wrapper of a rule call type record: its description, whether it applies to extension
 * rules, whether it applies to inbound rules, and its Type enum value taken from the record's ID.
 */
using System;
using SOLLAVEX.Configuration.Interop;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace SOLLAVEX.Configuration
{
    public class RuleCallType :
        IDisposable
    {
        SOLLAVEX.Configuration.Interop.Wrulecalltype _myObj;
        internal RuleCallType(SOLLAVEX.Configuration.Interop.Wrulecalltype myObj)
        {
            _myObj = myObj;
        }

        internal SOLLAVEX.Configuration.Interop.Wrulecalltype NativeObject
        {
            get
            {
                return _myObj;
            }
        }

        public override string ToString()
        {
            // Gives, for example, "Desc: EXTRULE=True IMBRULE=False".
            return string.Format("{0}: EXTRULE={1} IMBRULE={2}", Description,
                AppliesToExtensions.ToString(), AppliesToInboundRules.ToString());
        }

        void System.IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// Both flags are stored as integers, and any nonzero value reads as true: 2 gives true and
        /// 0 gives false.
        /// </summary>
        public bool AppliesToInboundRules { get { return _myObj.inboundrules != 0; } }
        public bool AppliesToExtensions { get { return _myObj.extensionrules != 0; } }
        public string Description { get { return _myObj.description; } }
        /// <summary>
        /// The raw ID is cast without a check, so an ID with no matching RuleCallTypeType member
        /// still produces an enum value.
        /// </summary>
        public RuleCallTypeType Type { get { return (RuleCallTypeType)_myObj.ID; } }
    }
}
