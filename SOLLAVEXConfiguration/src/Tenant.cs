/*
 * Wraps one native tenant record and exposes its holidays, phone book, tenant properties,
 * break-time calendar and factories for numbered entities. Property reads and writes go through a
 * per-tenant cache, and Save pushes cached property changes before batch-saving the tenant record
 * and break-time calendar together. New entity numbers are checked for uniqueness against every
 * existing DN. The free-number search steps through candidate strings like an odometer until a
 * value with no DN is found. Many list and parameterless create methods are kept only as obsolete
 * shims.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Exceptions;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public class Tenant : CalendarHolderImpl<Tenant>, ICalendarHolder, System.IDisposable
    {
        #region Fields
        /// <summary>
        /// Native tenant record this object wraps; also passed to the base calendar holder, and set
        /// to null once disposed.
        /// </summary>
        Wtenant _myObj;
        /// <summary>
        /// Holds pending property edits alongside the stored values; every property read and write
        /// goes through it.
        /// </summary>
        TenantPropertiesCache _propCache;
        /// <summary>
        /// Break-time calendar created only on first access to Value, from a dummy native calendar;
        /// Save replaces this holder so the next access builds a new one.
        /// </summary>
        LazyEx<Calendar> _officeBreakTime = new LazyEx<Calendar>(() => new Calendar(Wcalendar.create_by_dummy(-1)), null);

        internal Tenant(Wtenant myObj) : base(myObj)
        {
            _myObj = myObj;
            _propCache = new TenantPropertiesCache(myObj);
        }

        #endregion Fields

        #region OBSOLETE. Do not use

        [Obsolete("Use GetOutboundRules() method from PhoneSystem object")]
        public OutboundRule[] GetOutboundRules()
        {
            return Woutboundrule.All.Select(x => new OutboundRule(x)).ToArray();
        }

        [Obsolete("Use GetExtensions() method from PhoneSystem object")]
        public Extension[] GetExtensions()
        {
            return Wextension.All.Select(x => new Extension(x)).ToArray();
        }
        
        [Obsolete("Use GetIVRs() method from PhoneSystem object")]
        public IVR[] GetIVRs()
        {
            return Wivr.All.Select(x => new IVR(x)).ToArray();
        }

        [Obsolete("Use GetSpecialMenus() method from PhoneSystem object")]
        public SpecialMenu[] GetSpecialMenus()
        {
            return Wspecialmenu.All.Select(x => new SpecialMenu(x)).ToArray();
        }
        
        [Obsolete("Use GetFaxExtensions() method from PhoneSystem object")]
        public FaxExtension[] GetFaxExtensions()
        {
            return Wfaxextension.All.Select(x => new FaxExtension(x)).ToArray();
        }

        [Obsolete("Use GetExternalLines() method from PhoneSystem object")]
        public ExternalLine[] GetExternalLines()
        {
            return Wexternalline.All.Select(x => new ExternalLine(x)).ToArray();
        }

        [Obsolete("Use GetRingGroups() method from PhoneSystem object")]
        public RingGroup[] GetRingGroups()
        {
            return Wringgroup.All.Select(x => new RingGroup(x)).ToArray();
        }
        
        [Obsolete("Use GetQueues() method from PhoneSystem object")]
        public Queue[] GetQueues()
        {
            return Wqueue.All.Select(x => new Queue(x)).ToArray();
        }

        [Obsolete("Use GetParkExtensions() method from PhoneSystem object")]
        public ParkExtension[] GetParkExtensions()
        {
            return Wparkextension.All.Select(x => new ParkExtension(x)).ToArray();
        }

        [Obsolete("Use GetConferencePlaceExtensions() method from PhoneSystem object")]
        public ConferencePlaceExtension[] GetConferencePlaceExtensions()
        {
            return Wconferenceplaceextension.All.Select(x => new ConferencePlaceExtension(x)).ToArray();
        }

		[Obsolete("Use GetExtensionGroups() method from PhoneSystem object")]
        public Group[] GetExtensionGroups()
        {
            return Wgrp.All.Select(x => new Group(x)).ToArray();
        }

        [Obsolete("Use GetDN() method from PhoneSystem object")]
        public DN[] GetDN()
        {
            // BuildEntity can yield null for a DN it cannot map, so those entries are filtered out
            // rather than returned.
            return Wdn.All.Select(x => DN.BuildEntity(x)).Where(y => y != null).ToArray();
        }
        #endregion

        public PhoneBookEntry[] GetPhoneBookEntries()
        {
            // Unlike the holiday list, phone book entries are filtered to the ones linked to this
            // tenant.
            return Wphonebook.get_by_fkidtenant(_myObj).Select(x => new PhoneBookEntry(x)).ToArray();
        }

        public OfficeHoliday[] GetOfficeHolidays()
        {
            return Wholiday.All.Select(x => new OfficeHoliday(x)).ToArray();        
        }

        /// <summary>
        /// Returns true if now falls in any holiday's window, built in local time from the stored
        /// day, month, year and seconds-of-day, with the start inclusive and the end exclusive.
        /// </summary>
        public bool IsHoliday(DateTimeOffset now)
        {
            using (var list = Wholiday.All.GetDisposer())
            {
                foreach (var oh in list)
                {
                    // Copied into locals so the every-year case and the clamp below can change
                    // them without touching the native record.
                    int dtyear = oh.dtyear;
                    int end_dtyear = oh.end_dtyear;

                    //special case for every year
                    if (oh.dtyear == 0)
                    {
                        // A stored year of 0 marks a holiday that repeats every year, so both ends
                        // take the current local year.
                        dtyear = System.DateTime.Now.Year;
                        end_dtyear = System.DateTime.Now.Year;
                    }

                    // An end year before the start year is raised to the start year, so a missing
                    // end year becomes the same year as the start.
                    if (end_dtyear < dtyear)
                        end_dtyear = dtyear;

                    // Seconds since midnight split into hours, minutes and seconds; only those
                    // three parts are used below, so whole days in the value are dropped.
                    TimeSpan dtseconds = TimeSpan.FromSeconds(oh.dtseconds);
                    TimeSpan end_dtseconds = TimeSpan.FromSeconds(oh.end_dtseconds);
                    // Example: month 12, day 25, seconds 0 through end month 12, day 26, seconds 0
                    // gives a window from midnight on the 25th up to, but not including, midnight
                    // on the 26th, in the local offset.
                    DateTimeOffset dtFrom = new DateTimeOffset(new DateTime(dtyear, oh.dtmonth, oh.dtday, dtseconds.Hours, dtseconds.Minutes, dtseconds.Seconds, DateTimeKind.Local));
                    DateTimeOffset dtTo = new DateTimeOffset(new DateTime(end_dtyear, oh.end_dtmonth, oh.end_dtday, end_dtseconds.Hours, end_dtseconds.Minutes, end_dtseconds.Seconds, DateTimeKind.Local));
                    if (now >= dtFrom && now < dtTo)
                        return true;
                }
            }            
            return false;
        }
		
		/// <summary>
		/// True reads the cached value, which includes unsaved SetProperty or DeleteProperty
		/// changes; false reads the stored original.
		/// </summary>
		public TenantProperty GetPropertyByName(string name, bool last_modified_value)	
		{
		    if (last_modified_value)
		        return _propCache.GetPropertyByName(name);
		    return GetPropertyByName(name);
		}
		
		public string GetPropertyValue(string name)
		{
		    // Returns null when no property with that name exists.
		    return GetPropertyByName(name, true)?.Value;
		}
        
        public TenantProperty GetPropertyByName(string propname)
        {
            return _propCache.GetOriginalPropertyByName(propname);
        }

        /// <summary>
        /// Drops the cached property state, then reloads the calendar and the tenant record; the
        /// tenant reload is skipped if the calendar reload fails.
        /// </summary>
        public bool Refresh()
        {
            _propCache.Dispose();
            return NativeCalendar.refresh() && _myObj.refresh();
        }

        /// <summary>
        /// Increments the last num_digits_at_the_end characters like an odometer: a character that
        /// goes past '9' becomes '0' and carries left. Example: "1099" becomes "1100" and returns
        /// true. When every position carries, as with "99", it returns false and str is left
        /// unchanged. The count must not exceed the string length.
        /// </summary>
        bool incrementStringDigits(ref string str, int num_digits_at_the_end)
        {
            Char[] characters = str.ToCharArray();
            int start_digit_pos = characters.Length - 1;
            for (int i = 0; i < num_digits_at_the_end; i++)
                if (++characters[start_digit_pos] > '9')
                {
                    characters[start_digit_pos--] = '0';
                    continue;
                }
                else
                {
                    str = new string(characters);
                    return true;
                }
            return false;
        }

        public string GetNextAvailableDN(string startFromNumber)
        {
            // Every character may be incremented, so "998" tries 998 and 999 and then returns null
            // because the next step would wrap past all nines.
            int num_digits_at_the_end = startFromNumber.Length;
            string tmp = startFromNumber;
            do
            {
                // A candidate is free only when no DN of any kind has that value.
                Wdn[] dnlist = Wdn.get_by_value(tmp);
                if (dnlist.Length == 0)
                    return tmp;
            } while (incrementStringDigits(ref tmp, num_digits_at_the_end));
            return null;
        }

        /// <summary>
        /// Builds prefix plus zero padding up to length, then searches upward for a number no DN
        /// uses; returns null when the searched range is used up.
        /// </summary>
        public string GetNextAvailableDN(string prefix, int length)
        {
            if (prefix == null)
                throw new ArgumentOutOfRangeException("Prefix cannot be null");
            // A prefix equal to length is allowed: with nothing to increment, only the prefix
            // itself is checked.
            if (length == 0 || prefix.Length > length)
                throw new ArgumentOutOfRangeException($"length of prefix '{prefix}' is greter then requested length of the DN name ({length})");            

            string tmp = prefix;
            int num_digits_at_the_end = length - prefix.Length;
            // Example: prefix "7" with length 4 starts at "7000".
            tmp += new String('0', num_digits_at_the_end);
            //if prefix has the length of 1 and in the range of 1..9 we should search for the other numbers
            //in the range of the prefix
            if (prefix.Length == 1 && prefix[0] >= '1' && prefix[0] <= '9')
                num_digits_at_the_end = length;
            do
            {
                Wdn[] dnlist = Wdn.get_by_value(tmp);
                if (dnlist.Length == 0)
                    return tmp;
            } while (incrementStringDigits(ref tmp, num_digits_at_the_end));
            return null;
        }

        /// <summary>
        /// Read from the system parameter on every access; throws if the parameter is missing, and
        /// int.Parse throws if it is not a number.
        /// </summary>
        int ENL
        {
            get
            {
                string val = PhoneSystem.Root.GetParameterValue("ENL");
                if (val == null)
                    throw new ENLParameterException("'ENL' parameter is not found");
                return int.Parse(val);
            }
        }

        public Extension CreateExtension(string number)
        {
            // Each create method follows the same order: reject an empty number, reject a number
            // any DN already uses, then create the entity and assign the number.
            if (string.IsNullOrEmpty(number))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(number).Length > 0)
                throw new ObjectAlreadyExistsException(number);
            Extension s = Extension.CreateNew();
            s.Number = number;
            return s;
        }
        
        [Obsolete("Use CreateExtension(string number)")]
        public Extension CreateExtension()
        {
            // Searches upward from the first number of ENL length that starts with 1; throws if
            // ENL is missing, and passes a null number on when no number is free, which then
            // throws DNNameIsNotSpecified.
            return CreateExtension(GetNextAvailableDN("1", ENL));
        }
        
        public IVR CreateIVR(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
                
            IVR res = IVR.CreateNew();
            res.Number = dnName;
            return res;
        }

        [Obsolete("Use CreateIVR(string number)")]
        public IVR CreateIVR()
        {
            return CreateIVR(GetNextAvailableDN("8", ENL));
        }
        
        public RingGroup CreateRingGroup(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
            
            RingGroup res = RingGroup.CreateNew();
            res.Number = dnName;
            return res;
        }

        [Obsolete("Use CreateRingGroup(string number)")]
        public RingGroup CreateRingGroup()
        {
            return CreateRingGroup(GetNextAvailableDN("8", ENL));
        }
        
        public Queue CreateQueue(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);

            Queue res = Queue.CreateNew();
            res.Number = dnName;
            return res;
        }

        [Obsolete("Use CreateQueue(string number)")]
        public Queue CreateQueue()
        {
            return CreateQueue(GetNextAvailableDN("8", ENL));
        }

        public ExternalLine CreateExternalLine(Gateway g, string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
                
            // The new line is built against the given gateway's native object, and the wrapper
            // Gateway is also stored on it.
            ExternalLine res = ExternalLine.CreateNew(g.NativeGateway);
            res.Number = dnName;
            res.Gateway = g;
            return res;
        }
        
        [Obsolete("Use CreateExternalLine(Gateway g, string number)")]
        public ExternalLine CreateExternalLine(Gateway g)
        {
			// Uses a fixed length of 5 instead of ENL.
			return CreateExternalLine(g, GetNextAvailableDN("1", 5));
        }

        public ConferencePlaceExtension CreateConferencePlaceExtension(string number)
        {
            if (string.IsNullOrEmpty(number))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(number).Length > 0)
                throw new ObjectAlreadyExistsException(number);
                
            ConferencePlaceExtension conf = ConferencePlaceExtension.CreateNew();
            conf.Number = number;
            return conf;
        }

        [Obsolete("Use CreateConferencePlaceExtension(string number)")]
        public ConferencePlaceExtension CreateConferencePlaceExtension()
        {
            return CreateConferencePlaceExtension(GetNextAvailableDN("7", ENL));
        }

        public FaxExtension CreateFaxExtension(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
            
            FaxExtension res = FaxExtension.CreateNew();
            res.Number = dnName;
            return res;
        }
        
        [Obsolete("Use CreateFaxExtension(string number)")]
        public FaxExtension CreateFaxExtension()
        {
            return CreateFaxExtension(GetNextAvailableDN("7", ENL));
        }

        public ParkExtension CreateParkExtension(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
                                
            ParkExtension res = ParkExtension.CreateNew();
            res.Number = dnName;
            return res;
        }

        [Obsolete("Use CreateParkExtension(string number)")]
        public ParkExtension CreateParkExtension()
        {
            string prefix = "ParkExt";
            // Searches "ParkExt000" through "ParkExt999"; because the prefix is longer than one
            // character, only the three padded digits change.
            return CreateParkExtension(GetNextAvailableDN(prefix, prefix.Length + 3));
        }

        public SpecialMenu CreateSpecialMenu(string dnName)
        {
            if (string.IsNullOrEmpty(dnName))
                throw new DNNameIsNotSpecified();
            if (Wdn.get_by_value(dnName).Length > 0)
                throw new ObjectAlreadyExistsException(dnName);
            
            SpecialMenu res = SpecialMenu.CreateNew();
            res.Number = dnName;
            return res;
        }
        
        [Obsolete("Use CreateSpecialMenu(string number)")]
        public SpecialMenu CreateSpecialMenu()
        {
            return CreateSpecialMenu(GetNextAvailableDN("9", ENL));
        }

        public Group CreateGroup()
        {
            return Group.CreateNew(_myObj, "New Group");
        }

        public PhoneBookEntry CreatePhoneBookEntry()
        {
            return PhoneBookEntry.CreateNew(_myObj);
        }

        public OfficeHoliday CreateOfficeHoliday()
        {
            return OfficeHoliday.CreateNew(_myObj, "New holiday");
        }

        [Obsolete("Use methods IsHoliday() or GetOfficeHolidays() instead")]
        public OfficeHoliday GetHolidayOfToday()
        {
            // Compares by UTC date, whereas IsHoliday uses local time, and returns only the first
            // matching holiday without checking its hours.
            DateTime utcnow = DateTime.UtcNow;
            Wholiday itday = Wholiday.get_by_dtday(utcnow.Day).
               Where(x => x.dtmonth == utcnow.Month && (x.dtyear == 0 || x.dtyear == utcnow.Year)).
               FirstOrDefault();
            if (itday == null)
                return null;
            return new OfficeHoliday(itday);
        }

        /// <summary>
        /// Changes are held in the property cache and written by Save through ApplyChanges.
        /// </summary>
        public bool SetProperty(string name, string value, PropertyType type, string desc)
        {
            return _propCache.SetProperty(name, value, type, desc);
        }

        public bool SetProperty(string name, string value)
        {
            return _propCache.SetProperty(name, value);
        }

        public bool DeleteProperty(string name)
        {
            return _propCache.DeleteProperty(name);
        }

        public OutboundRule CreateOutboundRule()
        {
            return OutboundRule.CreateNew(_myObj, "New outbound rule");
        }

        public TenantProperty[] GetProperties()
        {
            // The stored properties are passed through the cache's PatchAll before being returned.
            return _propCache.PatchAll(Wtenantprop.All.Select(x => new TenantProperty(x))).ToArray();
        }

        [Obsolete("Returns empty set of connections. Use GetActiveConnectionsByCallID to obtain all calls and connections currenctly active in the system")]
        public ActiveConnection[] GetActiveConnections()
        {
            // Always returns an empty array.
            return new ActiveConnection[0];
        }

        public void Save()
        {
            // Pending property changes are applied first so they are in place before the batch
            // save below.
            _propCache.ApplyChanges();
            // Reading Value here creates the break-time calendar if it was never accessed, so a
            // calendar is always part of the batch.
            using (var x = PhoneSystem.WBatchUpdater.SaveBatch(this, new Wbase[] { _myObj, _officeBreakTime.Value.NativeCalendar }))
            {
                // Reset the calendar after save
                _officeBreakTime = new LazyEx<Calendar>(() => new Calendar(Wcalendar.create_by_dummy(-1)), null);
                // Reload cached objects that was changed by this batch
                x.ReloadFromBatch(NativeCalendar);
                // Reloading the tenant record from the batch brings the wrapper in line with what
                // was saved.
                x.ReloadFromBatch(_myObj);
            }
        }

        [Obsolete("Deleting of tenant is not allowed")]
        public void Delete()
        {
        }

        public override string ToString()
        {
            return "Tenant." + Name;
        }

        #region IDispose implementation

        void IDisposable.Dispose()
        {
            // Fields are set to null after disposal so a second Dispose call skips them.
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
            if (_propCache != null) _propCache.Dispose();
            _propCache = null;
        }

        #endregion

        #region Properties

        public string Name
        {
            set { _myObj.name = value; }
            get { return _myObj.name; }
        }

        [Obsolete("Use Hours property method instead")]
        public HoursRange[] OfficeHoursRanges
        {
            set { HoursRanges = value; }
            get { return HoursRanges; }
        }

        protected override RuleHours CalendarHoursType
        {
            // Always returns the "specific hours excluding holidays" rule type; the setter
            // discards any value.
            get { return PhoneSystem.Root.GetRuleHourTypeByType(RuleHoursType.SpecificHoursExcludingHolidays); }
            set {}
        }

        public Schedule BreakTime
        {
            set
            {
                // The schedule's ranges are converted against the break-time calendar and stored
                // on it; they are only persisted by Save.
                _officeBreakTime.Value.HoursRanges = value.GetHoursRanges(_officeBreakTime.Value);
            }
            get
            {
                // A new Schedule is built on every read, over the same cached calendar until Save
                // replaces it.
                return new Schedule(this.CalendarHoursType, _officeBreakTime.Value);
            }
        }

        [Obsolete("Use Tenant.SetProperty() instead")]
        public TenantProperty CreateProperty()
        {
            return TenantProperty.CreateNew(_myObj, "NEW_PROPERTY");
        }
        #endregion
    }
}
