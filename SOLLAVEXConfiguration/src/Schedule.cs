using System;
using System.Collections.Generic;
using System.Linq;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Hours spec description type
	/// </summary>
	public sealed class Schedule: Dictionary<DayOfWeek, Schedule.PeriodsOfDay>
	{
		/// <summary>
		/// Initialize by link to master type
		/// </summary>
		/// <param name="rh">master type</param>
		public Schedule(RuleHours rh)
		{
			HoursType = rh;
		}

		/// <summary>
		/// Master type
		/// </summary>
		public RuleHours HoursType { get; set; }

		/// <summary>
		/// Add a timerange into the schedule
		/// </summary>
		/// <param name="dow">day spec</param>
		/// <param name="periodOfDay">timerange</param>
		public void Add(DayOfWeek dow, PeriodOfDay periodOfDay)
		{
			// Days with no ranges have no dictionary entry; the first range added for a day
			// creates its list.
			PeriodsOfDay pds;
			if (!TryGetValue(dow, out pds))
			{
				// Writes through base[] because this class's own indexer setter discards the value
				// and its getter hands back an unstored list.
				base[dow] = pds = new PeriodsOfDay();
			}

			pds.Add(periodOfDay);
		}

		/// <summary>
		/// Add a timerange into the schedule
		/// </summary>
		/// <param name="dow">day spec</param>
		/// <param name="begin">range begin</param>
		/// <param name="end">range end</param>
		public void Add(DayOfWeek dow, TimeSpan begin, TimeSpan end)
		{
			Add(dow, new PeriodOfDay(begin, end));
		}

		/// <summary>
		/// Copies only hour, minute and second of each stored range; date parts and fractions of a
		/// second are dropped.
		/// </summary>
		internal Schedule(RuleHours rh, Calendar calendar)
		{
			HoursType = rh;
			foreach (HoursRange hr in calendar.HoursRanges)
			{
				Add(hr.DayOfWeek, new PeriodOfDay(
					new TimeSpan(hr.StartTime.Hour, hr.StartTime.Minute, hr.StartTime.Second),
					new TimeSpan(hr.EndTime.Hour, hr.EndTime.Minute, hr.EndTime.Second)));
			}
		}

		/// <summary>
		/// Yields one record per range across all days, so a day with an empty list produces
		/// nothing and is absent once stored.
		/// </summary>
		internal HoursRange[] GetHoursRanges(Calendar c)
		{
			return this
					.SelectMany(x => x.Value, (x, y) => c.CreateHoursRange(x.Key, y.begin, y.end))
					.ToArray();
		}

		/// <summary>
		/// indexer behaves like getting an empty list for any date did not specified earlier
		/// </summary>
		public new PeriodsOfDay this[DayOfWeek dow]
		{
			// An unknown day yields a fresh empty list that is not stored, so adding to it changes
			// nothing in the schedule.
			get
			{
				PeriodsOfDay result;
				if (!TryGetValue(dow, out result))
				{
					result = new PeriodsOfDay();
				}
				return result;
			}
			// Assignments through this indexer are ignored; use Add to change the schedule.
			set
			{
			}
		}

		/// <summary>
		/// Check if some timestamp created from screen is belong to Active Time subspace
		/// </summary>
		/// <param name="dt">Screen timestamp</param>
		/// <returns>null means unknow (time elements not loaded yet) result</returns>
		public bool? IsActiveTime(DateTime dt)
		{
			// Sub-second parts of the timestamp are ignored, matching the precision of stored
			// ranges.
			var TimeSpanOfTheDay = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
			
			PeriodsOfDay pdl;
			switch (HoursType.Type)
			{
				case RuleHoursType.AllHours:
					return true;

				case RuleHoursType.OfficeHours:
					// Office and out-of-office types take their answer from the tenant's hours;
					// this schedule's own ranges play no part.
					return PhoneSystem.Root.GetTenant().Hours.IsActiveTime(dt);

				case RuleHoursType.OutOfOfficeHours:
					return !PhoneSystem.Root.GetTenant().Hours.IsActiveTime(dt);

				// The holiday variants share the plain specific-hours check, so holidays have no
				// effect here.
				case RuleHoursType.SpecificHoursExcludingHolidays:

				case RuleHoursType.SpecificHours:

					// With no ranges at all the answer is null rather than false; ranges are
					// half-open, so 09:00-17:00 includes 09:00 and excludes 17:00.
					return this.Any() ?
								TryGetValue(dt.DayOfWeek, out pdl) && pdl.Any(x => TimeSpanOfTheDay >= x.begin && TimeSpanOfTheDay < x.end)
								: default(bool?);

				case RuleHoursType.OutOfSpecificHoursIncludingHolidays:

				case RuleHoursType.OutOfSpecificHours:

					// Returns the negation of the specific-hours test, and null when the schedule
					// is empty.
					return this.Any() ?
								!TryGetValue(dt.DayOfWeek, out pdl) || !pdl.Any(x => TimeSpanOfTheDay >= x.begin && TimeSpanOfTheDay < x.end)
								: default(bool?);

				default:
					return false;
			}
		}

		/// <summary>
		/// Value equality
		/// </summary>
		public override bool Equals(object obj)
		{
			var o = obj as Schedule;
			if (o == null)
			{
				return false;
			}

			// Compared by the hours-type value first, so two schedules with equal ranges differ if
			// their types differ.
			if (!HoursType.Equals(o.HoursType))
			{
				return false;
			}

			if (Count != o.Count)
			{
				return false;
			}

			foreach (var pair in this)
			{
				PeriodsOfDay periodsOfDay;
				if(!o.TryGetValue(pair.Key, out periodsOfDay))
				{
					return false;
				}

				// Checks counts then membership, so the order of ranges within a day does not
				// matter, but duplicate ranges can make unequal lists compare equal.
				if (pair.Value.Count != periodsOfDay.Count)
				{
					return false;
				}

				foreach(var periodOfDay in pair.Value)
				{
					if (!periodsOfDay.Contains(periodOfDay))
					{
						return false;
					}
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			// XOR keeps the hash independent of enumeration order, in line with Equals ignoring
			// order.
			int result = typeof(Schedule).GetHashCode();
			result ^= HoursType.GetHashCode();
			foreach (var pair in this)
			{
				result ^= 3 * pair.Key.GetHashCode();
				foreach (var periodOfDay in pair.Value)
				{
					result ^= 7 * periodOfDay.GetHashCode();
				}
			}
			return result;
		}

		/// <summary>
		/// Time range type
		/// </summary>
		public class PeriodOfDay
		{
			private TimeSpan _begin;
			private TimeSpan _end;

			public TimeSpan begin
			{
				get
				{
					return _begin;
				}
				set
				{
					// Accepts 0 to 24:00 inclusive, so an end of exactly one day is allowed; there
					// is no check that begin precedes end.
					if (value.TotalDays > 1 || value < TimeSpan.Zero)
					{
						throw new ArgumentOutOfRangeException("value", value, "Should be less then 24 hours");
					}

					_begin = value;
				}
			}
			public TimeSpan end
			{
				get
				{
					return _end;
				}
				set
				{
					if (value.TotalDays > 1 || value < TimeSpan.Zero)
					{
						throw new ArgumentOutOfRangeException("value", value, "Should be less then 24 hours");
					}

					_end = value;
				}
			}

			/// <summary>
			/// Setting the duration moves the end and goes through the same range check, so 20:00
			/// plus 5 hours throws.
			/// </summary>
			public TimeSpan duration { get { return end - begin; } set { end = begin + value; } }

			public PeriodOfDay(TimeSpan begin_, TimeSpan end_)
			{
				// Begin is set before end; each value is range-checked on its own.
				begin = begin_;
				end = end_;
			}

			/// <summary>
			/// Value equality
			/// </summary>
			public override bool Equals(object obj)
			{
				var o = obj as PeriodOfDay;
				if (o == null)
				{
					return false;
				}

				return this.begin == o.begin && this.end == o.end;
			}

			public override int GetHashCode()
			{
				return 2 * begin.GetHashCode() + end.GetHashCode();
			}
		}
		/// <summary>
		/// List of time ranges
		/// </summary>
		public class PeriodsOfDay: List<PeriodOfDay>
		{
			/// <summary>
			/// Add a timerange
			/// </summary>
			/// <param name="begin_">rane begin</param>
			/// <param name="end_">rane end</param>
			public void Add(TimeSpan begin_, TimeSpan end_)
			{
				Add(new PeriodOfDay(begin_, end_));
			}
		}
	}
}
