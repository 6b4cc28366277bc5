using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Describes the time range that applies for a calendar.
    /// </summary>
    public class HoursRange : IDisposable
    {
        private Wcalendarhours _myObj;

        internal HoursRange(Wcalendarhours myObj)
        {
            _myObj = myObj;
        }

        internal Wcalendarhours NativeObject
        {
            get { return _myObj; }
        }

        /// <summary>
        /// The new range is linked to its calendar but not saved; it exists only in memory until
        /// the owner saves it.
        /// </summary>
        internal static HoursRange CreateNew(Wcalendar owner)
        {
            return new HoursRange(new Wcalendarhours(null) { fkidcalendar = owner });
        }

        /// <summary>
        /// Returns a string representation of the object. Should not be used to generate an UI.
        /// </summary>
        /// <returns>Debug string.</returns>
        public override string ToString()
        {
            return string.Format("{0} {1} {2}", this.DayOfWeek.ToString(), this.StartTime, this.EndTime);
        }

        void IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// Gets or sets the end time of day for which calendar is active.
        /// </summary>
        public DateTime EndTime
        {
            // Times travel as strings in the native record; only the time-of-day part is
            // meaningful here.
            get { return Utility.StringToDateTime(_myObj.endtime); }
            set { _myObj.endtime = Utility.DateTimeToString(value); }
        }

        /// <summary>
        /// Gets or sets the start time of day for which calendar is active.
        /// </summary>
        public DateTime StartTime
        {
            get { return Utility.StringToDateTime(_myObj.starttime); }
            set { _myObj.starttime = Utility.DateTimeToString(value); }
        }

        /// <summary>
        /// Gets or sets the day of week for which calendar is active.
        /// </summary>
        public DayOfWeek DayOfWeek
        {
            // The stored integer follows System.DayOfWeek numbering, so 0 is Sunday and 6 is
            // Saturday.
            get { return (DayOfWeek)_myObj.joindow; }
            set { _myObj.joindow = (int)value; }
        }
    }
}
