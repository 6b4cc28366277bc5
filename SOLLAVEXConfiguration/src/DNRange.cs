/*
 * Wraps one number range record, a From and a To value tied to an outbound rule by CreateNew; both
 * values are read and written straight on the record, and the class has no save, refresh or delete
 * of its own, only disposal.
 */
using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public class DNRange : IDisposable
    {
        private Wdnrange2rule _myObj;

        internal DNRange(Wdnrange2rule myObj)
        {
            this._myObj = myObj;
        }

        internal Wdnrange2rule NativeObject { get { return _myObj; } }

        internal static DNRange CreateNew(Woutboundrule owner)
        {
            return new DNRange(new Wdnrange2rule() { fkidoutboundrule = owner });
        }

        void IDisposable.Dispose()
        {
            if (null != _myObj)
                _myObj.Dispose();
            _myObj = null;
        }

        public string To { get { return _myObj.todn; } set { _myObj.todn = value; } }
        public string From { get { return _myObj.fromdn; } set { _myObj.fromdn = value; } }
    }
}
