/*
 * Describes a destination: To picks the kind from DestinationType, whose default value 0 is None,
 * next to an External string and an Internal DN.
 */
using System.Collections.Generic;

namespace SOLLAVEX.Configuration
{
    public enum DestinationType
    {
        None,
        VoiceMail,
        Extension,
        Queue,
        RingGroup,
        IVR,
        External,
        Fax,
        Boomerang,
        Deflect,
        VoiceMailOfDestination,
        Callback
    }

    public interface Destination
    {
        string External { get; set; }
        DN Internal { get; set; }
        DestinationType To { get; set; }
    }
}
