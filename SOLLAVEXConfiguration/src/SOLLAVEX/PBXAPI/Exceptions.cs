/*
 * Defines two exceptions; OperationFailed has an internal constructor, so only this assembly can
 * raise it with a reason.
 */
using System;

namespace SOLLAVEX.PBXAPI
{
    public class PBXIsNotConnected : Exception
    {
        public PBXIsNotConnected() { }
    }

    public class OperationFailed : Exception
    {
        internal OperationFailed(string reason) : base(reason) { }
    }
}
