using System;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Represents an office (business) holiday; a date during which office hours are not observed by the tenant.
	/// </summary>
	public class OfficeHoliday : IDisposable
	{
		#region Constructor

		private SOLLAVEX.Configuration.Interop.Wholiday _myObj;

		internal OfficeHoliday(SOLLAVEX.Configuration.Interop.Wholiday obj)
		{
			_myObj = obj;
		}

		#endregion

		#region Static methods

		internal static OfficeHoliday CreateNew(SOLLAVEX.Configuration.Interop.Wtenant owner, string name)
		{
			// Builds an unsaved native record tied to the owner tenant. Nothing is stored until
			// Save is called.
			return new OfficeHoliday(new SOLLAVEX.Configuration.Interop.Wholiday(null) { fkidtenant = owner, name = name });
		}

		#endregion

		#region Methods

		public override int GetHashCode()
		{
			return _myObj.ID;
		}

		public bool Equals(OfficeHoliday a)
		{
			return this == a;
		}

		public override bool Equals(object a)
		{
			return Equals(a as OfficeHoliday);
		}

		public static bool operator ==(OfficeHoliday a, OfficeHoliday b)
		{
			return Utility.HashEquals(a, b);
		}

		public static bool operator !=(OfficeHoliday a, OfficeHoliday b)
		{
			return !(a == b);
		}

		public bool Refresh()
		{
			return _myObj.refresh();
		}

		/// <summary>
		/// Saves all changes to the object in persistent storage.
		/// </summary>
		public void Save()
		{
			// After the batch write, _myObj is reloaded from the batch result so this wrapper
			// reflects what was stored.
			using (var res = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
			{
				res.ReloadFromBatch(_myObj);
			}
		}

		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
		}

		/// <summary>
		/// Deletes the object from persistent storage.
		/// </summary>
		public void Delete()
		{
			// The empty block only disposes the batch result; the deletion itself is done by
			// DeleteBatch.
			using (var res = PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
			{
			}
		}

		/// <summary>
		/// Returns number of days for given month/year combination
		/// </summary>
		/// <param name="year">The year for wich to calculate</param>
		/// <param name="month">The month for wich to calculate</param>
		/// <returns>The number of days in a month</returns>
		public static byte GetDaysInMonth(ushort year,byte month)
		{
			// DateTime.DaysInMonth throws for a month outside 1-12 or a year outside 1-9999. So a
			// recurring holiday's Year of 0 cannot be passed here. Example: (2024, 2) gives 29.
			return (byte)DateTime.DaysInMonth((int)year, (int)month);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The filename of the prompt played during the holiday, if any.
		/// </summary>
		public string HolidayPrompt
		{
			get
			{
				return _myObj.prompt;
			}
			set
			{
				_myObj.prompt = value;
			}
		}

		public string Name
		{
			get
			{
				return _myObj.name;
			}
			set
			{
				_myObj.name = value;
			}
		}

		/// <summary>
		/// Recurring holiday: Day component of date.
		/// </summary>
		public byte Day
		{
			get
			{
				// The byte cast keeps only the low byte of the native value.
				return (byte)_myObj.dtday;
			}
			set
			{
				_myObj.dtday = value;
			}
		}

		/// <summary>
		/// Recurring holiday: Month component of date.
		/// </summary>
		public byte Month
		{
			get
			{
				return (byte)_myObj.dtmonth;
			}
			set
			{
				_myObj.dtmonth = value;
			}
		}

		/// <summary>
		/// Year component.
		/// 0 means recurring yearly date.
		/// </summary>
		public ushort Year
		{
			get
			{
				return (ushort)_myObj.dtyear;
			}
			set
			{
				_myObj.dtyear = value;
			}
		}

		/// <summary>
		/// Indicates whether this is a recurring holiday.  
		/// This property is superficial to and yields the same value as the Year property.  
		/// However, the property is configurable, allowing you to toggle between the two types of holidays.
		/// Setting the property to a true value, therefore, has the effect of resetting
		/// the Year property to zero.
		/// </summary>
		public bool IsRecurrent
		{
			get
			{
				return _myObj.dtyear == 0;
			}
			set
			{
				// Setting false leaves both years unchanged; give Year a value to make the holiday
				// non-recurrent. The end year is cleared too, so start and end are the same kind.
				if (value)
				{
					_myObj.dtyear = 0;
					_myObj.end_dtyear = 0;
				}
			}
		}

		/// <summary>
		/// End day of the month.
		/// </summary>
		public byte DayEnd
		{
			get
			{
				return (byte)_myObj.end_dtday;
			}
			set
			{
				_myObj.end_dtday = value;
			}
		}

		/// <summary>
		/// End month, 1-12.
		/// </summary>
		public byte MonthEnd
		{
			get
			{
				return (byte)_myObj.end_dtmonth;
			}
			set
			{
				_myObj.end_dtmonth = value;
			}
		}

		/// <summary>
		/// End year; 0 indicates a recurring yearly date.
		/// </summary>
		public ushort YearEnd
		{
			get
			{
				return (ushort)_myObj.end_dtyear;
			}
			set
			{
				_myObj.end_dtyear = value;
			}
		}

		/// <summary>
		/// Time of the day (in seconds past 00:00) at which to start the holiday
		/// </summary>
		public TimeSpan TimeOfStartDate
		{
			get
			{
				return TimeSpan.FromSeconds(_myObj.dtseconds);
			}
			set
			{
				// The range includes 24:00:00, so 86400 seconds is accepted. The int cast drops
				// fractions: 01:30:00.9 is stored as 5400.
				if(value < TimeSpan.Zero || value > TimeSpan.FromDays(1))
				{
					throw new ArgumentOutOfRangeException();
				}

				_myObj.dtseconds = (int)value.TotalSeconds;
			}
		}

		/// <summary>
		/// Time of the day (in seconds past 00:00) at which to end the holiday
		/// </summary>
		public TimeSpan TimeOfEndDate
		{
			get
			{
				return TimeSpan.FromSeconds(_myObj.end_dtseconds);
			}
			set
			{
				// Same inclusive range and truncation as TimeOfStartDate.
				if (value < TimeSpan.Zero || value > TimeSpan.FromDays(1))
				{
					throw new ArgumentOutOfRangeException();
				}

				_myObj.end_dtseconds = (int)value.TotalSeconds;
			}
		}
		#endregion
	}
}
