/*
 * Declares internal settable references to a Wrulecalltype, a Wrulehours and a Wrulecondition.
 */
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    internal interface IConditionRef
    {
        Wrulecalltype fkidrulecalltype { get; set; }
        Wrulehours fkidrulehours { get; set; }
        Wrulecondition fkidrulecondition { get; set; }
    }
}
