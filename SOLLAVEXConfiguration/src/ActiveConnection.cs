/// <summary>
/// Presents active connection on PhoneSystem
/// </summary>
namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// This class represents a connection on PhoneSystem
    /// </summary>
    public class ActiveConnection : System.IDisposable
    {
        private Interop.Wconnection _myObj;

        internal ActiveConnection(Interop.Wconnection nativeConnection)
        {
            _myObj = nativeConnection;
        }

        internal ActiveConnection(Interop.ParamListHolder newData) : this(new Interop.Wconnection(newData))
        {
        }

        /// <summary>
        /// Attached meta data
        /// </summary>
        /// <param name="idx">meta data key</param>
        /// <returns>assigned value</returns>
        public string this[string idx]
        {
            get
            {
                // Looks up a single key. AttachedData returns all keys.
                return _myObj.GetString(idx);
            }
        }

        /// <summary>
        /// Attached meta data
        /// </summary>
        public System.Collections.Generic.Dictionary<string,string> AttachedData
        {
            get
            {
                return _myObj.GetAllStringValues();
            }
        }

        /// <summary>
        /// DateTime of last status change (dialing->ringing->connected->...->(destroyed))
        /// </summary>
        public System.DateTime LastChangeStatus
        {
            get
            {
                return _myObj.time;
            }
        }

        public bool IsOutbound
        {
            get
            {
                // Any non-zero initiator counts as outbound, so exactly one of IsOutbound and
                // IsInbound is always true.
                return (_myObj.initiator != 0);
            }
        }

        public bool IsInbound
        {
            get
            {
                return (_myObj.initiator == 0);
            }
        }


        /// <summary>
        /// Number Dialed on PhoneSystem
        /// </summary>
        public string DialedNumber
        {
            get
            {
                return _myObj.origdial;
            }
        }


        /// <summary>
        /// Phone number of external party (outside)
        /// </summary>
        public string ExternalParty
        {
            get
            {
                return _myObj.extnumber;
            }
        }


        /// <summary>
        /// Local extension talking to outside
        /// </summary>
        public DN InternalParty
        {
            get
            {
                return SOLLAVEX.Configuration.DN.BuildEntity(_myObj.InternalParty);
            }
        }

        /// <summary>
        /// Call Status - Dialing-Ringing-Connected-OnHold-OnHeld
        /// </summary>
        public SOLLAVEX.Configuration.ConnectionStatus Status
        {
            get
            {
                // Only codes 2, 3, 4, 6 and 7 are mapped. Every other code, including 5, reads as
                // Undefined.
                switch (_myObj.statusEvent)
                {
                    case 2: return SOLLAVEX.Configuration.ConnectionStatus.Dialing;
                    case 3: return SOLLAVEX.Configuration.ConnectionStatus.Ringing;
                    case 4: return SOLLAVEX.Configuration.ConnectionStatus.Connected;
                    case 6: return SOLLAVEX.Configuration.ConnectionStatus.Hold;
                    case 7: return SOLLAVEX.Configuration.ConnectionStatus.Held;
                    default: return SOLLAVEX.Configuration.ConnectionStatus.Undefined;
                }
            }
        }

        [System.Obsolete("V14. This ID is not stored in call history database. So this property should not be used to store references")]
        public string HistoryIDOfTheCall
        {
            get
            {
                return _myObj.chid;
            }
        }

        /// <summary>
        /// Connection that initiated creation of this one
        /// </summary>
        public DN OriginatedBy
        {
            get
            {
                return SOLLAVEX.Configuration.DN.BuildEntity(_myObj.originatedby);
            }
        }

        /// <summary>
        /// Connection that initiated referal of this one
        /// </summary>
        public int ReferredBy
        {
            get
            {
                return _myObj.refby;
            }
        }

        /// <summary>
        /// Unique ID of connection between external and internal parties
        /// </summary>
        public int CallConnectionID
        {
            get
            {
                return _myObj.legid;
            }
        }

        /// <summary>
        /// Unique ID of the call consisting of one or more connections between parties
        /// </summary>
        public int CallID
        {
            get
            {
                return _myObj.callid;
            }
        }

        /// <summary>
        /// Incoming caller has selected desitination forward dialog
        /// </summary>
        public DN OnBehalfOf
        {
            get
            {
                // Returns a value only when the native field is set and the connection's own DN is
                // an external line or a special menu. For any other DN type this is null, even
                // when the native value exists.
                Interop.Wdn behalfOf = _myObj.onbehlfof;
                if (behalfOf != null)
                {
                    DN caller = this.DN;
                    if (caller is ExternalLine || caller is SpecialMenu) // super important - security wise!
                    {
                        return SOLLAVEX.Configuration.DN.BuildEntity(behalfOf);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Called Number, extension or functional key
        /// </summary>
        public DN DN
        {
            get
            {

                Interop.Wdn localID = _myObj.dnid;
                // A connection without a local DN yields null rather than a built entity.
                if (localID == null)
                {
                    return null;
                }
                return SOLLAVEX.Configuration.DN.BuildEntity(localID);
            }
        }

        #region object overrides

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override int GetHashCode()
        {
            // Equality and hashing go by the native ID, so two wrappers of the same connection are
            // equal.
            return _myObj.ID;
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public bool Equals(ActiveConnection a)
        {
            return (this == a);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override bool Equals(object a)
        {
            return Equals(a as ActiveConnection);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator ==(ActiveConnection a, ActiveConnection b)
        {
            return Utility.HashEquals(a, b);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator !=(ActiveConnection a, ActiveConnection b)
        {
            return (!(a == b));
        }

        public override string ToString()
        {
            // Any exception while formatting is caught and returned as text, so logging a
            // connection does not throw.
            try
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                ret.AppendLine("ActiveConnection:");
                ret.AppendFormat("\tCallID={0}", this.CallID.ToString()).AppendLine();
                ret.AppendFormat("\tDN={0}", this.DN).AppendLine();

                // Without an internal party, the dialed number is shown only while dialing. With
                // one, the internal party is shown instead.
                if (this.InternalParty == null)
                {
                    if (this.Status == ConnectionStatus.Dialing)
                    {
                        ret.AppendFormat("\tDialedNumber={0}", this.DialedNumber).AppendLine();
                    }
                }
                else
                {
                    ret.AppendFormat("\tInternalParty={0}", this.InternalParty).AppendLine();
                }

                ret.AppendFormat("\tExternalParty={0}", this.ExternalParty).AppendLine();

                ret.AppendFormat("\tinbound/outbound={0}/{1}", this.IsInbound, this.IsOutbound).AppendLine();

                ret.AppendFormat("\ttime={0}", this.LastChangeStatus).AppendLine();
                ret.AppendFormat("\tStatus={0}", this.Status).AppendLine();

                ret.AppendFormat("\tRefferedBy={0}", this.ReferredBy).AppendLine();
                // Prints "None" when there is no originating DN.
                ret.AppendFormat("\tOriginatedBy={0}", this.OriginatedBy != null ? this.OriginatedBy.ToString() : "None").AppendLine();

                ret.AppendLine("AttachedData:");
                foreach (var pair in this.AttachedData)
                {
                    ret.AppendFormat("\t{0}={1}", pair.Key, pair.Value).AppendLine();
                }

                return ret.ToString();
            }
            catch(System.Exception e)
            {
                return "ActiveConnection: " + e.ToString();
            }
        }
        #endregion object overrides

        void System.IDisposable.Dispose()
        {
            // Safe to call twice; the field is cleared only when something was disposed.
            if (_myObj != null)
            {
                _myObj.Dispose();
                _myObj = null;
            }
        }

    }
}
