/*
 * Wraps a native registration record held by the parameter-list base and reads each field by name
 * through GetString or GetInt32. Every constructor ends in InitLazyReaders, so each property's
 * LazyEx wrapper exists before any getter runs. The expires reader turns a seconds count into a
 * UTC DateTime.
 */
using System;
using SOLLAVEX.PBXAPI;

namespace SOLLAVEX.Configuration.Interop
{
    internal class Wregistration : WParamListHolder<Wregistration>
    {
        /// <summary>
        /// Sets the record's class name and ID field name on the base before this class's first
        /// instance or static member is used.
        /// </summary>
        static Wregistration()
        {
            ClassName = "REGISTRATION";
            IdField = "ID";
        }

        public Wregistration() : base()
        {
            InitLazyReaders();
        }

        internal Wregistration(IntPtr nativeObj): base(nativeObj)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native object from the given data first, then continues through the pointer
        /// constructor, so this path also sets up the readers.
        /// </summary>
        public Wregistration(ParamListHolder original_data)
            : this(ParamListHolder.construct_WParamListHolder(original_data))
        { }

        public string contact { get { return _contact.Value; } }
        public string userAgent { get { return _userAgent.Value; } }
        public string sourceAddress { get { return _sourceAddress.Value; } }
        public Wdn dnid { get { return _dnid.Value; } }
        public DateTime expires { get { return _expires.Value; } }

        private LazyEx<string> _contact;
        private LazyEx<string> _userAgent;
        private LazyEx<string> _sourceAddress;
        private LazyEx<Wdn> _dnid;
        private LazyEx<DateTime> _expires;

        private void InitLazyReaders()
        {
            _contact = new LazyEx<string>(() => { return GetString("contact"); }, null);
            _userAgent = new LazyEx<string>(() => { return GetString("userAgent"); }, null);
            _sourceAddress = new LazyEx<string>(() => { return GetString("sourceAddress"); }, null);
            // The record stores only an integer for this field, and Wdn.create_by_ID turns it into
            // the related object.
            _dnid = new LazyEx<Wdn>(() => { return Wdn.create_by_ID(GetInt32("dnid")); }, null);
            _expires = new LazyEx<DateTime>(() =>
                                                {
                                                    // Stays 0 if the read or parse throws, so a bad
                                                    // value gives 1601-01-01 00:00 UTC instead of an
                                                    // exception.
                                                    var Seconds = 0L;
                                                    try
                                                    {
                                                        // Seconds times 10,000,000 gives 100-nanosecond
                                                        // DateTime ticks, so "3600" becomes 36,000,000,000
                                                        // ticks.
                                                        Seconds = long.Parse(GetString("expires")) * 10000000;
                                                    }
                                                    catch { }   //no extra info...
                                                    // Counts from 1601-01-01 UTC, so 3600 seconds gives
                                                    // 1601-01-01 01:00 UTC. This constructor sits
                                                    // outside the try, so a tick total outside
                                                    // DateTime's range still throws.
                                                    return new DateTime(new DateTime(1601, 1, 1).Ticks + Seconds, DateTimeKind.Utc);
                                                }, null);
        }
    }
}
