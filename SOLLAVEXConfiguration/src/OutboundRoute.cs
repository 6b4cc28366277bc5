/*
 * Wraps a native Woutboundroute object and exposes its caller ID override, prepend and append
 * strings, strip count and gateway as properties that read and write straight through to it.
 * CreateNew makes a fresh native object tied to an owning rule. NativeObjectWithPriority stamps a
 * priority from a counter that the caller shares across routes. After Dispose the wrapped object
 * is null, so any property access then throws NullReferenceException.
 */
namespace SOLLAVEX.Configuration
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using SOLLAVEX.Configuration.Interop;

    public class OutboundRoute : IDisposable
    {
        public const ushort MinStripDigits = 0;
        public const ushort MaxStripDigits = 9;
        private Woutboundroute _myObj;

        internal OutboundRoute(Woutboundroute myObj)
        {
            _myObj = myObj;
        }

        internal static OutboundRoute CreateNew(Woutboundrule owner)
        {
            return new OutboundRoute(new Woutboundroute((SOLLAVEX.Configuration.Interop.ParamListHolder)null)
            {
                fkidoutboundrule = owner
            });
        }

        internal Woutboundroute NativeObject => _myObj;

        /// <summary>
        /// Writes the counter's current value as this route's priority, then advances the caller's
        /// counter. Calling it for each route in turn numbers them in that order: starting from i =
        /// 3 gives priorities 3, 4, 5 and leaves i at 6.
        /// </summary>
        internal Woutboundroute NativeObjectWithPriority(ref int i)
        {
            _myObj.priority = i++;
            return _myObj;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("CallerID='{0}'", CallerID);
            builder.AppendFormat(" StripDigits={0}", StripDigits);
            builder.AppendFormat(" Prepend='{0}'", Prepend);
            builder.AppendFormat(" Append='{0}'", Append);
            // A route with no gateway shows "NOT SPECIFIED" rather than throwing on Gateway.Name.
            builder.AppendFormat(" Gateway='{0}'", Gateway == null ? "NOT SPECIFIED" : Gateway.Name);
            return builder.ToString();
        }

        public void Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        public string CallerID
        {
            get => _myObj.overridecallerid;
            set => _myObj.overridecallerid = value;
        }

        public string Append
        {
            get => _myObj.append;
            set => _myObj.append = value;
        }

        public string Prepend
        {
            get => _myObj.prepend;
            set => _myObj.prepend = value;
        }

        public byte StripDigits
        {
            get => (byte)_myObj.strip;
            set => _myObj.strip = value;
        }

        public SOLLAVEX.Configuration.Gateway Gateway
        {
            // A new Gateway wrapper is built from the native reference on every read.
            get => SOLLAVEX.Configuration.Gateway.BuildEntity(_myObj.fkidgateway);

            // Assigning null clears the native gateway reference.
            set => _myObj.fkidgateway = value?.NativeGateway;
        }
    }
}
