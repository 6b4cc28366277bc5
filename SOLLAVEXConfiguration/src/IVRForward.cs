using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Describes a keystroke target in an IVR.
    /// </summary>
    public class IVRForward : IDisposable
    {
        private Wivrmenuitem _myObj;

        internal IVRForward(Wivrmenuitem myObj)
        {
            _myObj = myObj;
        }

        /// <summary>
        /// The item is created unsaved and already linked to its menu, so it is written when the
        /// owning IVR saves.
        /// </summary>
        internal static IVRForward CreateNew(Wivr owner)
        {
            return new IVRForward(new Wivrmenuitem(null) { fkidivr = owner });
        }

        internal Wivrmenuitem NativeObject
        {
            get { return _myObj; }
        }

        void IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }


        /// <summary>
        /// Gets or sets the target DN for keystroke. This setting wil be used if <see cref="ForwardType"/> is IVRForwardType.IVRF_EXTENSION.
        /// </summary>
        public DN ForwardDN
        {
            // ForwardDN is kept even when ForwardType is not an extension target; consumers decide
            // whether to use it.
            get { return DN.BuildEntity(_myObj.fkdestinationdn); }
            set { _myObj.fkdestinationdn = value?.NativeDN; }
        }

        /// <summary>
        /// Gets or sets the type of forward target.
        /// </summary>
        public IVRForwardType ForwardType
        {
            get { return (IVRForwardType)_myObj.destinationtype; }
            set { _myObj.destinationtype = (int)value; }
        }

        /// <summary>
        /// Gets or sets the IVR forward keystroke. The valid values are: 0..9, 255 (255 is the "TIMEOUT" keystroke).
        /// </summary>
        public byte Number
        {
            get
            {
                // An empty or missing code reads as 255, the timeout keystroke.
                if (string.IsNullOrEmpty(_myObj.code)) return 0xFF;
                // Decodes a single digit character, e.g. "7" gives 7.
                return (byte)(_myObj.code[0] - '0');
            }

            // Encodes a digit by adding '0'; 255 is written back as an empty code, the timeout
            // keystroke.
            set { _myObj.code = value == 0xFF ? string.Empty : ((char)(value + '0')).ToString(); }
        }
    }
}
