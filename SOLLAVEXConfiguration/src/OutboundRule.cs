using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// A wrapper around <see cref="SOLLAVEX.Configuration.Interop.Woutboundrule"/> and its associated <see cref="SOLLAVEX.Configuration.Interop.Woutboundroute"/> s.
    /// </summary>
    public class OutboundRule : IDisposable
    {
        /// <summary>
        /// The maximum length of <see cref="Prefix"/>(PBX dependent)
        /// </summary>
        public static readonly ushort MaxFieldLengthPrefix = 255;
        /// <summary>
        /// The maximum length of <see cref="Name"/>.
        /// </summary>
        public static readonly ushort MaxFieldLengthName = 255;

        /// <summary>
        /// A default regex to match zero or more of 0 through 9, * and #.
        /// </summary>
        public static readonly string RegexPrefix = @"^\s*[0-9*#]{0,255}\s*$";
        private Woutboundrule _myObj = null;
        /// <summary>
        /// Routes are built on first access and cached. Refresh discards and rebuilds them, and
        /// Save writes them back only if they were built.
        /// </summary>
        private Lazy<List<OutboundRoute>> _outboundRoutes = null;

        internal OutboundRule(Woutboundrule myObj)
        {
            _myObj = myObj;
            InitLazyData();
        }
        void InitLazyData()
        {
            // The lambda reads _myObj when the value is first used, not when it is created, so it
            // sees the native state at that moment.
            _outboundRoutes = new Lazy<List<OutboundRoute>>(() =>
            {
                List<OutboundRoute> result;
                if (null != _myObj.list_outboundroute_fkidoutboundrule)
                {
                    // Sorted by priority so that list position follows route order. Save renumbers
                    // priorities from this order.
                    result = new List<OutboundRoute>(from x in _myObj.list_outboundroute_fkidoutboundrule
                                                     orderby x.priority
                                                     select new OutboundRoute(x));
                }
                else
                {
                    result = new List<OutboundRoute>();
                }
                // Pads the list to at least three routes. Two stored routes get one blank route
                // appended (count 3); a null list gets three new routes.
                if (result.Count < 3)
                {
                    for (int i = result.Count; i < 3; ++i)
                        result.Add(OutboundRoute.CreateNew(_myObj));
                }
                return result;
            });
        }
        void DisposeLazyData()
        {
            // Checks IsValueCreated so that disposing never forces the lambda to run and build
            // routes only to dispose them.
            if (_outboundRoutes.IsValueCreated)
            {
                foreach (var o in _outboundRoutes.Value)
                    o.Dispose();
                // Clearing leaves no disposed route reachable through the cached list.
                _outboundRoutes.Value.Clear();
            }
        }

        internal static OutboundRule CreateNew(Wtenant owner, string name)
        {
            return new OutboundRule(new Woutboundrule()
                { fkidtenant = owner, name = name });
        }

        /// <summary>
        /// Refreshes all properties from underlying dispatcher.
        /// </summary>
        /// <returns>Returns <c>true</c> if operation was successful, otherwise <c>false</c>.</returns>
        public bool Refresh()
        {
            // Routes are rebuilt only if the native refresh succeeded. On failure the cached
            // routes, including unsaved edits, are kept.
            if (_myObj.refresh())
            {
                // The old routes must be disposed before InitLazyData replaces the Lazy, or
                // nothing would dispose them.
                DisposeLazyData();
                InitLazyData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves all properties to underlying dispatcher.
        /// </summary>
        public void Save()
        {
            // If routes were never read, the native route list is left exactly as loaded.
            if (_outboundRoutes.IsValueCreated)
            {
                // The counter starts at 0 and is passed by reference into each call, in list
                // order.
                int i = 0;
                _myObj.list_outboundroute_fkidoutboundrule =
                    (from x in _outboundRoutes.Value select x.NativeObjectWithPriority(ref i)).ToArray();
            }
            // Saves in a batch, then reloads the rule and every route in the batch from the saved
            // result.
            using(var b = WBatchUpdater.SaveBatch(this, _myObj))
            {
                b.ReloadFromBatch(_myObj);
                b.ReloadAllInBatch<Woutboundroute>();
            }
        }
        /// <summary>
        /// Deletes the OBR.
        /// </summary>
        public void Delete()
        {
            // The delete happens by creating and disposing the batch, so the body is empty.
            using (WBatchUpdater.DeleteBatch(this, _myObj))
            {}
        }

        /// <summary>
        /// Gets the containing tenant.
        /// </summary>
        /// <returns></returns>
        public Tenant GetTenant()
        {
            if (_myObj.fkidtenant != null)
                return new Tenant(_myObj.fkidtenant);
            return null;
        }

        /// <summary>
        /// Creates a new DNRange for this object.
        /// </summary>
        /// <returns></returns>
        public DNRange CreateDNRange()
        {
            return DNRange.CreateNew(_myObj);
        }

        #region IDisposable Members
        public override int GetHashCode() { return _myObj.ID; }
        public bool Equals(OutboundRule a) { return this == a; }
        public override bool Equals(object a) { return Equals(a as OutboundRule); }
        public static bool operator==(OutboundRule a, OutboundRule b) { return Utility.HashEquals(a, b); }
        public static bool operator!=(OutboundRule a, OutboundRule b) { return !(a == b); }
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Name={0}", Name).AppendLine();
            sb.AppendFormat("Prefix='{0}'", Prefix).AppendLine();
            sb.AppendFormat("Priority={0}", Priority).AppendLine();
            // Reading OutboundRoutes builds the lazy list, so this can add blank routes up to
            // three.
            foreach (var route in OutboundRoutes)
                sb.AppendLine("\t" + route.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// _myObj is nulled before DisposeLazyData. That is sound only because DisposeLazyData
        /// never runs the lambda, which would dereference _myObj.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_myObj != null) { _myObj.Dispose(); }
            _myObj = null;
            DisposeLazyData();
        }
        #endregion

        /// <summary>
        /// An associated list of <see cref="SOLLAVEX.Configuration.ExternalLine"/> groups/objects.
        /// </summary>
        public ExternalLine[] ExternalLines
        {
            get { return new ExternalLine[0] {}; }
            set { }
        }

        /// <summary>
        /// An optional list of associated <see cref="SOLLAVEX.Configuration.Group"/> objects.
        /// </summary>
        public Group[] DNGroups
        {
            get {
                // Each read wraps new Group objects. Editing the returned array does not change
                // the rule; assign the property instead.
                return (from x in _myObj.list_rule2grp_fkidoutboundrule ?? new Wrule2grp[0]
                        select new Group(x.fkidgrp)).ToArray();
            }
            set
            {
                _myObj.list_rule2grp_fkidoutboundrule =
                    value != null ? (from x in value select x.BuildWrule2grp(_myObj)).ToArray() : null;
            }
        }

        /// <summary>
        /// An optional list of associated <see cref="SOLLAVEX.Configuration.DNRange"/> objects.
        /// </summary>
        public DNRange[] DNRanges
        {
            get
            {
                // Each read wraps new DNRange objects. Changes take effect only by assigning the
                // property.
                return (from x in _myObj.list_dnrange2rule_fkidoutboundrule ?? new Wdnrange2rule[0]
                        select new DNRange(x)).ToArray();
            }
            set
            {
                _myObj.list_dnrange2rule_fkidoutboundrule =
                    value != null ? (from x in value select x.NativeObject).ToArray() : null;
            }
        }

        /// <summary>
        /// Get or set the number of outbound routes for this OBR.  There's always a minimum of three, 
        /// so attempting to set this to a value less than 3 will silently be set to 3.
        /// </summary>
        public int NumberOfRoutes
        {
            // Reading the count builds the route list if it has not been built yet.
            get { return _outboundRoutes.Value.Count; }
            set
            {
                // Negative values are ignored entirely, and 0 to 2 become 3. With 5 routes,
                // setting 4 drops the last one and setting 1 trims to 3.
                if (value < 0) return;
                if (value < 3)
                    value = 3;
                // Trims from the end, so the routes at the lowest indexes (highest priority) are
                // kept.
                if (value < _outboundRoutes.Value.Count)
                    _outboundRoutes.Value.RemoveRange(value, _outboundRoutes.Value.Count - value);
                else if (value > _outboundRoutes.Value.Count)
                {
                    for (int i = _outboundRoutes.Value.Count; i < value; ++i)
                        _outboundRoutes.Value.Add(OutboundRoute.CreateNew(_myObj));
                }
            }
        }

        /// <summary>
        /// Get a specific outbound route.  Index should be between 0 and the value of <see cref="NumberOfRoutes"/>,(exclusive)
        /// otherwise an exception will be thrown.
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public OutboundRoute this[int idx] { get { return _outboundRoutes.Value[idx]; } }
        /// <summary>
        /// Get all outbound routes.
        /// </summary>        
        public OutboundRoute[] OutboundRoutes { get { return _outboundRoutes.Value.ToArray(); } }

        /// <summary>
        /// Gets or sets the number of digits for a change in routing, ("<length1,length2.../")
        /// </summary>
        public string NumberLengthRanges { get { return _myObj.numlength;} set { _myObj.numlength = value;} }

        /// <summary>
        /// Gets or sets the priority of the rule.
        /// </summary>
        public int Priority { get { return _myObj.priority;} set { _myObj.priority = value;} }

        /// <summary>
        /// Gets or sets the prefix for the rule.
        /// </summary>
        public string Prefix { get { return _myObj.masknumbers;} set { _myObj.masknumbers = value;} }

        /// <summary>
        /// Gets or sets the name. ("name")
        /// </summary>
        public string Name { get { return _myObj.name; } set { _myObj.name = value; } }
    }
}
