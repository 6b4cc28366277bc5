/*
 * Exposes the total and new message counts of a native parameter-list record as Int32 properties,
 * each backed by a LazyEx whose reader and writer call GetInt32 and SetInt32. The static
 * constructor gives the WParamListHolder base the record's class name and ID field, and every
 * constructor wires the lazy fields through InitLazyReaders.
 */
using System;

namespace SOLLAVEX.Configuration.Interop {
    internal class Wvmboxinfo : WParamListHolder<Wvmboxinfo> {
        #region field_total
        LazyEx<Int32> _totalmsgs;
        #endregion

        #region field_new
        LazyEx<Int32> _newmsgs;
        #endregion

        static Wvmboxinfo () {
            ClassName = "VMBOXINFO";
            IdField = "ID";
        }
        public Wvmboxinfo () {
            InitLazyReaders();
        }

        internal Wvmboxinfo (IntPtr nativeObjPtr) : base(nativeObjPtr) {
            InitLazyReaders();
        }
        public Wvmboxinfo(ParamListHolder original_data) : this(ParamListHolder.construct_WParamListHolder(original_data)) {            
        }

        #region totalmsgs
        public Int32 totalmsgs {
            get {
            return _totalmsgs.Value;
            }
            set {
                _totalmsgs.Value = value;
            }
        }
        #endregion

        #region newmsgs
        public Int32 newmsgs {
            get {
            return _newmsgs.Value;
            }
            set {
                _newmsgs.Value = value;
            }
        }
        #endregion


        /// <summary>
        /// The property names differ from the keys: totalmsgs maps to "total" and newmsgs maps to
        /// "new".
        /// </summary>
        void InitLazyReaders() {
            _totalmsgs = new LazyEx<int>(
                () => GetInt32("total"),
                x => SetInt32("total", x)
            );
            _newmsgs = new LazyEx<int>(
                () => GetInt32("new"),
                x => SetInt32("new", x)
            );
        }
        
    }
}
