/*
 * Declares a public contract for objects that hold hour ranges and a schedule, and an internal one
 * that exposes a Wcalendar reference.
 */
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public interface ICalendarHolder
    {
        HoursRange CreateHoursRange();
        HoursRange[] HoursRanges { get; set; }
        Schedule Hours { get; set; }
    }

    internal interface ICalendarRef
    {
        Wcalendar fkidcalendar { get; set; }
    }
}
