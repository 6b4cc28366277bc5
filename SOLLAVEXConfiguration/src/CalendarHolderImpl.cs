using System;
using System.Linq;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Attach output timerange timetable to the native class
	/// </summary>
	public abstract class CalendarHolderImpl<T> where T:ICalendarHolder
	{
		/// <summary>
		/// One calendar wrapper per holder; all range reads and writes go through it.
		/// </summary>
		private Calendar _calendar;

		/// <summary>
		/// Master type implementation
		/// </summary>
		protected abstract RuleHours CalendarHoursType { get; set; }

		/// <summary>
		/// Creates and attaches an empty native calendar to the owner when it has none.
		/// </summary>
		internal CalendarHolderImpl(ICalendarRef obj)
		{
			_calendar = new Calendar(obj);
		}

		/// <summary>
		/// Create a new record in the owened variable
		/// </summary>
		/// <returns>The new record</returns>
		public HoursRange CreateHoursRange()
		{
			return _calendar.CreateHoursRange();
		}

		/// <summary>
		/// Создание нового диапазона часов
		/// </summary>
		/// <param name="dow">день недели</param>
		/// <param name="starttime">начальное время</param>
		/// <param name="endtime">конечное время</param>
		/// <returns>новая запись</returns>
		public HoursRange CreateHoursRange(DayOfWeek dow, TimeSpan starttime, TimeSpan endtime)
		{
			return _calendar.CreateHoursRange(dow, starttime, endtime);
		}
		
		/// <summary>
		/// Обращение к таблице часов порядка
		/// </summary>
		public HoursRange[] HoursRanges
		{
			get
			{
				return _calendar.HoursRanges;
			}
			set
			{
				_calendar.HoursRanges = value;
			}
		}

		/// <summary>
		/// Обращение к таблице часов
		/// </summary>
		public Schedule Hours
		{
			// Builds a new Schedule from the stored ranges on every read, so changes to the
			// returned object are kept only once assigned back.
			get
			{
				return new Schedule(CalendarHoursType, _calendar);
			}
			set
			{
				// The type is stored before the ranges, which are rebuilt from the calendar and
				// replace the whole list.
				CalendarHoursType = value.HoursType;
				HoursRanges = value.GetHoursRanges(_calendar);
			}
		}

		internal Interop.Wcalendar NativeCalendar
		{
			get
			{
				return _calendar.NativeCalendar;
			}
		}
	}

	/// <summary>
	/// Класс календарей.
	/// Календарь можно указать для исходящего правила объекта DN.
	/// Он определяет часы работы
	/// </summary>
	internal class Calendar:IDisposable
	{
		/// <summary>
		/// Конвертер из COM-объекта
		/// </summary>
		/// <param name="calendarObj">COM-объект</param>
		internal Calendar(Interop.Wcalendar calendarObj)
		{
			// A null record is replaced by a new one marked -1, a standalone calendar linked to no
			// owner.
			_myObj = calendarObj;
			if (_myObj == null)
			{
				_myObj = new Interop.Wcalendar(null);
				_myObj.dummy = -1;
			}
		}

		/// <summary>
		/// Конвертер из владельца календаря
		/// </summary>
		/// <param name="calendarRef">владелец календаря</param>
		internal Calendar(ICalendarRef calendarRef)
		{
			_myObj = calendarRef.fkidcalendar;
			if (_myObj == null)
			{
				// A missing calendar is created and linked to the owner at once, marked 1, so
				// later reads see the same object.
				_myObj = calendarRef.fkidcalendar = new Interop.Wcalendar(null);
				_myObj.dummy = 1;
			}
		}

		/// <summary>
		/// Обращение к COM-ресурсу
		/// </summary>
		internal Interop.Wcalendar NativeCalendar
		{
			get
			{
				return _myObj;
			}
		}

		/// <summary>
		/// создание часового диапазона
		/// </summary>
		/// <returns>новый диапазон</returns>
		public HoursRange CreateHoursRange()
		{
			return HoursRange.CreateNew(this._myObj);
		}

		/// <summary>
		/// Создание нового диапазона часов
		/// </summary>
		/// <param name="dow">день недели</param>
		/// <param name="starttime">начальное время</param>
		/// <param name="endtime">конечное время</param>
		/// <returns>новая запись</returns>
		internal HoursRange CreateHoursRange(DayOfWeek dow, TimeSpan starttime, TimeSpan endtime)
		{
			var hr = CreateHoursRange();
			hr.DayOfWeek = dow;
			// Only hour, minute and second go into the stored time; days and milliseconds in the
			// span are dropped, so 24:00 becomes 00:00.
			hr.StartTime = new DateTime(1, 1, 1, starttime.Hours, starttime.Minutes, starttime.Seconds, DateTimeKind.Utc);
			hr.EndTime = new DateTime(1, 1, 1, endtime.Hours, endtime.Minutes, endtime.Seconds, DateTimeKind.Utc);
			return hr;
		}

		/// <summary>
		/// Уничтожение COM-ресурса
		/// </summary>
		void IDisposable.Dispose()
		{
			// Only drops the reference; the native record itself is not disposed here.
			this._myObj = null;
		}

		/// <summary>
		/// Обращение к таблице часов порядка
		/// </summary>
		public HoursRange[] HoursRanges
		{
			get
			{
				return (this._myObj.list_calendarhours_fkidcalendar ?? new Interop.Wcalendarhours[0])
					.Select(x => new HoursRange(x))
					.ToArray();
			}

			set
			{
				// Every assigned range must belong to this calendar; one created from another
				// calendar throws.
				if (value != null && value.FirstOrDefault(x => x.NativeObject.fkidcalendar.GetHashCode() != this.NativeCalendar.GetHashCode()) != null)
					throw new ArgumentException("Invalid owner of assigned objects");

				// Null clears the list; otherwise the native records replace it in the given
				// order.
				this._myObj.list_calendarhours_fkidcalendar = value != null ? value
					.Select(x => x.NativeObject).ToArray() : null;
			}
		}

		/// <summary>
		/// COM-ресурс
		/// </summary>
		private Interop.Wcalendar _myObj;
	}
}
