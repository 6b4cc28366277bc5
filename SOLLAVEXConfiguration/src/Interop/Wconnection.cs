/*
 * Presents one native connection record as read-only properties, each read by key from a native
 * parameter list. The static constructor sets the class and ID field names on the generic
 * WParamListHolder base, and every constructor calls InitLazyReaders so that each LazyEx field
 * holds its reader delegate before any getter runs. Integers and strings come from GetInt32 and
 * GetString. Party references turn a stored ID or value into a Wdn, and a zero or empty value
 * gives null. InternalParty looks at the other connections that share this callid.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
    #pragma warning disable CA1401

    internal class Wconnection : WParamListHolder<Wconnection>
    {
        /// <summary>
        /// These assignments run once, before the type is first used, and give the base the record
        /// class name and the name of its key field.
        /// </summary>
        static Wconnection()
        {
            ClassName = "CONNECTION";
            IdField = "ID";
        }

        public Wconnection() 
        {
            // The getters dereference the LazyEx fields, so leaving this call out would make every
            // property except time throw NullReferenceException.
            InitLazyReaders();
        }
        
        internal Wconnection(IntPtr nativeObj) : base(nativeObj)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// The native object is built from the managed parameter list first, then passed on to the
        /// pointer constructor, so InitLazyReaders runs exactly once.
        /// </summary>
        public Wconnection(ParamListHolder original_data) : this(ParamListHolder.construct_WParamListHolder(original_data))
        {
        }

        //------------------------
        public DateTime time {
           get {
               int sz;
		       // The field comes back as a raw binary blob plus its byte count in sz.
		       IntPtr data = ParamListHolder.get_paramlist_binary(Ptr, "time", out sz);
               // Eight packed shorts take 16 bytes. A missing blob or one of another size gives
               // DateTime.MinValue, so the struct is never read past the end of the buffer.
               if (sz != Marshal.SizeOf(typeof(SYSTEMTIME)))
                   return DateTime.MinValue;
               SYSTEMTIME st = (SYSTEMTIME)Marshal.PtrToStructure(data, typeof(SYSTEMTIME));
               // wDayOfWeek and wMilliseconds are dropped and the result is marked UTC; an
               // out-of-range part such as month 0 makes the DateTime constructor throw
               // ArgumentOutOfRangeException.
               return new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond, DateTimeKind.Utc);
          }
        }
        //------------------------
        public int initiator {
           get {
               return _initiator.Value;
          }
        }
        //------------------------
        public string origdial {
           get {
               return _origdial.Value;
          }
        }
        //------------------------
        public string extnumber {
           get {
               return _extnumber.Value;
          }
        }
        //------------------------
        public Wdn InternalParty {
            get {
                // SelectBy gathers every connection with the same callid, and the using block
                // disposes the array wrapper after the match has been picked.
                using (WArrayDisposer<Wconnection> conns = SelectBy("callid", callid).getDisposer()) {
                    // The instance is skipped by reference comparison, and legs whose dnid is null
                    // are skipped too. The result is the first other leg's dnid, or null when
                    // there is none.
                    return conns.Value.FirstOrDefault(x => x != this && x.dnid != null)?.dnid;
                }
            }
        }
        //------------------------
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct SYSTEMTIME {
          public short wYear;
          public short wMonth;
          public short wDayOfWeek;
          public short wDay;
          public short wHour;
          public short wMinute;
          public short wSecond;
          public short wMilliseconds;
        };
        //------------------------
        public int statusEvent {
           get {
               return _statusEvent.Value;
          }
        }
        //------------------------
        public string chid {
           get {
               return _chid.Value;
          }
        }
        //------------------------
        public Wdn originatedby {
           get {
               return _originatedby.Value;
          }
        }
        //------------------------
        public int refby {
           get {
               return _refby.Value;
          }
        }
        //------------------------
        public int legid {
           get {
               return _legid.Value;
          }
        }
        //------------------------
        public int callid {
           get {
               return _callid.Value;
          }
        }
        //------------------------
        public Wdn onbehlfof {
           get {
               return _onbehlfof.Value;
          }
        }
        //------------------------
        public Wdn dnid {
           get {
               return _dnid.Value;
          }
        }
        //------------------------

        private void InitLazyReaders()
        {
            _time = new LazyEx<DateTime>(() =>
            {
                int sz;
                IntPtr data = ParamListHolder.get_paramlist_binary(Ptr, "initiator", out sz);
                if (sz != Marshal.SizeOf(typeof(SYSTEMTIME)))
                    return DateTime.MinValue;
                SYSTEMTIME st = (SYSTEMTIME)Marshal.PtrToStructure(data, typeof(SYSTEMTIME));
                return new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond, DateTimeKind.Utc);
            });
            _initiator = new LazyEx<int>(() => GetInt32("initiator"));
            _origdial = new LazyEx<string>(() => GetString("origdial"));
            _extnumber = new LazyEx<string>(() => GetString("extnumber"));
            _statusEvent = new LazyEx<int>(() => GetInt32("statusEvent"));
            _chid = new LazyEx<string>(() => GetString("chid"));
            _originatedby = new LazyEx<Wdn>(() =>
            {
                // An ID of 0 means no party is set and yields null instead of a lookup.
                int data = GetInt32("originatedby");
                return data == 0 ? null : Wdn.create_by_ID(data);
            });
            _refby = new LazyEx<int>(() => GetInt32("refby"));
            _legid = new LazyEx<int>(() => GetInt32("legid"));
            _callid = new LazyEx<int>(() => GetInt32("callid"));
            _onbehlfof = new LazyEx<Wdn>(() =>
            {
                // This reference is stored as a string value, not an ID, so it is resolved with
                // create_by_value; a null or empty string yields null.
                string data = GetString("onbehlfof");
                return string.IsNullOrEmpty(data) ? null : Wdn.create_by_value(data);
            });
            _dnid = new LazyEx<Wdn>(() =>
            {
                int data = GetInt32("dnid");
                return data == 0 ? null : Wdn.create_by_ID(data);
            });
        }
        
        #region Auto-generated lazy fields
        /// <summary>
        /// These fields are assigned only in InitLazyReaders, which every constructor calls.
        /// </summary>
        private LazyEx<DateTime> _time;
        private LazyEx<int> _initiator;
        private LazyEx<string> _origdial;
        private LazyEx<string> _extnumber;
        private LazyEx<int> _statusEvent;
        private LazyEx<string> _chid;
        private LazyEx<Wdn> _originatedby;
        private LazyEx<int> _refby;
        private LazyEx<int> _legid;
        private LazyEx<int> _callid;
        private LazyEx<Wdn> _onbehlfof;
        private LazyEx<Wdn> _dnid;
        #endregion
    }
}
