/*
 * Wraps a native configuration and call-control library behind one shared PhoneSystem object.
 * Static P/Invoke declarations reach the native side, and Root lazily creates the shared instance
 * and connects it with the static CfgServer* settings. Read methods copy the All sequences of the
 * W-prefixed wrapper types into arrays of public entities, and several lookup tables stay cached
 * in LazyEx fields until a CFGSERVER notification resets them. The constructor registers
 * EventRouter as a native update listener, which turns each change into an entity and raises
 * Inserted, Updated or Deleted on the shared instance. Writes go through entity Save/Delete or
 * through WBatchUpdater, which queues objects and commits them in one native batch, while every
 * call-control method runs through CallToPBX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using SOLLAVEX.Configuration.Exceptions;
using SOLLAVEX.Configuration.Interop;
using SOLLAVEX.PBXAPI;

namespace SOLLAVEX.Configuration
{
    public sealed class PhoneSystem : IDisposable
    {
        /// <summary>
        /// Shared by every instance and by static code. It starts as a NullLogger, so messages are
        /// discarded until a caller assigns Logger; EventRouter writes its trace lines and caught
        /// exceptions here.
        /// </summary>
        public static ILog _myLog = new NullLogger();

        public static ILog Logger
        {
            get
            {
                return _myLog;
            }
            set
            {
                _myLog = value;
            }
        }

        /// <summary>
        /// Logging contract used by EventRouter. The string methods take a format string plus
        /// arguments in the string.Format style, as both implementations below show.
        /// </summary>
        public interface ILog : IDisposable
        {
            void Critical(string mess, params object[] varArgs);
            void Error(string mess, params object[] varArgs);
            void Exception(Exception ex);
            void Info(string mess, params object[] varArgs);
            void Trace(string mess, params object[] varArgs);
        }

        #region  NativeWrappers

        /// <summary>
        /// Signature that native code calls for each configuration change: class name, operation
        /// string, object ID, and the new and previous parameter lists. Cdecl and Ansi must match
        /// the native side, since the strings arrive as ANSI char pointers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate void MyPFN_UPDATE_LISTENER(string dataclassin, string operationin, int objID, ParamListHolder newDatain, ParamListHolder prevDatain);

        /// <summary>
        /// The delegate passed here must stay referenced from managed code for as long as it is
        /// registered (see mycb); otherwise the garbage collector may free it while native code
        /// still holds its function pointer.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void RegisterListener(MyPFN_UPDATE_LISTENER f);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void UnregisterListener(MyPFN_UPDATE_LISTENER f);

        /// <summary>
        /// Used by InitializeStatistics to register a named statistics class with the native store
        /// before that class's objects are read.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void RegisterExtraDBClass(string classname);

        /// <summary>
        /// Adds an index on one field of a class; InitializeStatistics indexes __name, the field
        /// that CreateStatistics compares against.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void AddIndex(string classname, string fieldname);


        /// <summary>
        /// Returns a native parameter list, which GetGlobalParams wraps in ParamListHolderPtr so
        /// that it is released after reading.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_global_params();

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool set_global_params(IntPtr data);

        /// <summary>
        /// Sends an array of native object pointers as one update; sz must equal the array length,
        /// which BatchUpdate supplies.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool batch_update(IntPtr[] arr, int sz);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr create_batch();

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool commit_batch(IntPtr list);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern void release_batch(IntPtr list);

        /// <summary>
        /// Uses arr.Length as the count, so the size always matches the array. An empty array sends
        /// a count of zero, and a null array throws NullReferenceException before the native call.
        /// </summary>
        internal static bool BatchUpdate(IntPtr[] arr)
        {
            return PhoneSystem.batch_update(arr, arr.Length);
        }


        /// <summary>
        /// Mirror of a native statistics structure. Sequential layout with one-byte packing keeps
        /// field order and offsets identical to the native definition, so adding, removing or
        /// reordering fields breaks get_internal_stat. The marshalled size is 8 four-byte counters
        /// plus 2 eight-byte totals, 32 + 16 = 48 bytes, which is the value GetInternalStat passes
        /// as sz.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1 /* The exact alignment required for compatibility */ )]
        public struct InternalStatStruct
        {
            public uint ApplicationObjectCount;
            public uint messageObjectCount;
            public uint awaitingRequestCount;
            public uint outgoingQueueSize;
            public uint incomingQueueSize;
            public uint holdersCount;
            public uint sendTransactions;
            public uint recvTransactions;

            public Int64 received;
            public Int64 sent;

            /// <summary>
            /// Produces one name=value line per field, and each line is followed by a line break,
            /// including the last.
            /// </summary>
            public override string ToString()
            {
                var myval = new StringBuilder();
                myval.AppendFormat("ApplicationObjectCount={0}", ApplicationObjectCount);
                myval.AppendLine();
                myval.AppendFormat("messageObjectCount={0}", messageObjectCount);
                myval.AppendLine();
                myval.AppendFormat("awaitingRequestCount={0}", awaitingRequestCount);
                myval.AppendLine();
                myval.AppendFormat("outgoingQueueSize={0}", outgoingQueueSize);
                myval.AppendLine();
                myval.AppendFormat("incomingQueueSize={0}", incomingQueueSize);
                myval.AppendLine();
                myval.AppendFormat("holdersCount={0}", holdersCount);
                myval.AppendLine();
                myval.AppendFormat("sendTransactions={0}", sendTransactions);
                myval.AppendLine();
                myval.AppendFormat("recvTransactions={0}", recvTransactions);
                myval.AppendLine();
                myval.AppendFormat("received={0}", received);
                myval.AppendLine();
                myval.AppendFormat("sent={0}", sent);
                myval.AppendLine();
                return myval.ToString();
            }
        }

        /// <summary>
        /// Fills the caller's structure in place; sz passes the managed size of that structure to
        /// the native side.
        /// </summary>
        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool get_internal_stat(ref InternalStatStruct here, int sz);

        #endregion

        #region  Events

        /// <summary>
        /// These events are raised on the shared instance held in ps_, not on whichever instance
        /// registered the listener. Handlers receive the data class name, the object ID and the
        /// built entity in NotificationEventArgs.
        /// </summary>
        public event NotificationEventHandler Deleted;
        public event NotificationEventHandler Inserted;
        public event NotificationEventHandler Updated;

        /// <summary>
        /// Maps native data class names to ClassID for EventRouter. Lookup is case-sensitive
        /// because the default string comparer is used. A name not listed here is handled only when
        /// it starts with S_; any other unlisted name is dropped without an event.
        /// </summary>
        static Dictionary<string, ClassID> updateClassMap = new Dictionary<String, ClassID>(){
                        { "DN", ClassID.DN_E },
                        { "GATEWAY", ClassID.GATEWAY_E },
                        { "PARAMETER", ClassID.PARAMETER_E },
                        { "VMBOXINFO", ClassID.VMBOXINFO_E },
                        { "OUTBOUNDRULE", ClassID.OUTBOUNDRULE_E },
                        { "CONNECTION", ClassID.CONNECTION_E },
                        { "REGISTRATION", ClassID.REGISTRATION_E },
                        { "CFGSERVER", ClassID.CFGSERVER_E },
                        { "GRP", ClassID.GRP_E },
                        { "DEVINFO", ClassID.DEVINFO_E },
                        { "PHONEBOOK", ClassID.PHONEBOOK_E },
                        { "TENANT", ClassID.TENANT_E },
                        { "FWDPROFILE", ClassID.FWDPROFILE_E },
                        { "STATISTICS", ClassID.STATISTICS_E },
                        { "BLACKLIST", ClassID.BLACKLIST_E }
                    };

        /// <summary>
        /// Shared instance behind Root. It is created under sinklock and cleared by Dispose when
        /// the disposed object is the current one. EventRouter raises its events through this
        /// field.
        /// </summary>
        static PhoneSystem ps_ = null;

        void EventRouter(
                    string dataclass,
                    string operation,
                    int objID,
                    ParamListHolder newData,
                    ParamListHolder prevData)
        {
            // Every exception is caught and logged, so none escapes back into the native caller.
            // This includes a null operation at StartsWith and an empty operation at operation[0].
            try
            {
                _myLog.Trace("Incoming Event: {0}.{1}->{2}", dataclass, objID, operation);
                var isDeleting = operation.StartsWith("D");

                ClassID res;
                object innerObject = null;

                // Unknown class names either take the generic statistics path or are ignored. The
                // method returns in both cases, so the mapped switch never runs with an unset res.
                if (!PhoneSystem.updateClassMap.TryGetValue(dataclass, out res))
                {
                    // Statistics - handler for generic classes of statistics
                    if (dataclass.StartsWith("S_"))
                    {
                        // Generic statistics classes are recognised only by the S_ prefix. The
                        // entity keeps the full class name, so handlers can tell such classes
                        // apart by NotificationEventArgs' class name.
                        innerObject = new Statistics(dataclass, isDeleting ? prevData : newData);
                        switch (operation[0])
                        {
                            case 'D':
                                if (ps_.Deleted != null)
                                    ps_.Deleted(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                                break;
                            case 'U':
                                if (ps_.Updated != null)
                                    ps_.Updated(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                                break;
                            case 'I':
                                if (ps_.Inserted != null)
                                    ps_.Inserted(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                                break;
                            default:
                                break;
                        }
                    }
                    return;
                }

                // Set for classes that are recognised but should raise no event; FWDPROFILE and
                // any ClassID without a case take this path.
                bool dontMapToPluginAPI = false;
                switch (res)
                {
                    case ClassID.DN_E:
                        // A delete wraps prevData directly in a DN, while other operations go
                        // through DN.BuildEntity. GetDN's null filter shows that BuildEntity can
                        // return null, in which case the event carries a null object.
                        innerObject = isDeleting ? new DN(new Wdn(prevData)) : DN.BuildEntity(new Wdn(newData));
                        break;

                    case ClassID.PARAMETER_E:
                        innerObject = new Parameter(isDeleting ? prevData : newData);
                        break;

                    case ClassID.VMBOXINFO_E:
                        // Voicemail box changes are reported as the owning DN, loaded by the dnid
                        // field of the changed row. On delete, dnid comes from prevData.
                        innerObject = DN.BuildEntity(Wdn.create_by_ID(isDeleting ? prevData.GetInt32("dnid") : newData.GetInt32("dnid")));
                        break;

                    case ClassID.OUTBOUNDRULE_E:
                        innerObject = new OutboundRule(new Woutboundrule(isDeleting ? prevData : newData));
                        break;

                    case ClassID.GATEWAY_E:
                        innerObject = isDeleting ? new Gateway(new Wgateway(prevData)) : Gateway.BuildEntity(new Wgateway(newData));
                        break;

                    case ClassID.CONNECTION_E:
                        innerObject = new ActiveConnection(isDeleting ? prevData : newData);
                        break;

                    case ClassID.REGISTRATION_E:
                        // Registration changes are likewise reported as the DN they reference by
                        // dnid, so handlers see a DN object rather than the registration row.
                        innerObject = DN.BuildEntity(Wdn.create_by_ID(isDeleting ? prevData.GetInt32("dnid") : newData.GetInt32("dnid")));
                        break;

                    // A change to the configuration server record reports the PhoneSystem itself
                    // and resets every LazyEx cache. As a result, the next PBX call re-reads the
                    // CM_API_* parameters, and the next lookup rebuilds the codec,
                    // gateway-parameter and rule tables. A new cached table must be reset here
                    // too, or it keeps stale contents after a server change.
                    case ClassID.CFGSERVER_E:
                        innerObject = ps_;
                        pbxPort.Reset();
                        pbxHost.Reset();
                        pbxAuth.Reset();
                        _conditionTypes.Reset();
                        _hourseTypes.Reset();
                        _callTypes.Reset();
                        _GWParValueCache.Reset();
                        _GWParCache.Reset();
                        _codecs.Reset();
                        break;

                    case ClassID.GRP_E:
                        innerObject = new Group(new Wgrp(isDeleting ? prevData : newData));
                        break;

                    case ClassID.DEVINFO_E:
                        innerObject = new DeviceInfo(new Wdevinfo(isDeleting ? prevData : newData));
                        break;

                    case ClassID.PHONEBOOK_E:
                        innerObject = new PhoneBookEntry(new Wphonebook(isDeleting ? prevData : newData));
                        break;

                    case ClassID.TENANT_E:
                        innerObject = new Tenant(new Wtenant(isDeleting ? prevData : newData));
                        break;

                    case ClassID.FWDPROFILE_E:
                        // Forwarding profile changes are accepted but produce no event.
                        dontMapToPluginAPI = true;
                        break;

                    case ClassID.STATISTICS_E:
                        // The base statistics class always uses the fixed name STATISTICS, the
                        // same name that the one-argument CreateStatistics and the parameterless
                        // InitializeStatistics use.
                        innerObject = new Statistics("STATISTICS", isDeleting ? prevData : newData);
                        break;

                    case ClassID.BLACKLIST_E:
                        innerObject = new BlackListEntry(isDeleting ? prevData : newData);
                        break;

                    default:
                        dontMapToPluginAPI = true;
                        break;
                }
                // Same dispatch as the statistics branch. Each event is null-checked, because
                // invoking an event with no subscribers would throw NullReferenceException.
                if (!dontMapToPluginAPI)
                    switch (operation[0])
                    {
                        case 'D':
                            if (ps_.Deleted != null)
                                ps_.Deleted(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                            break;
                        case 'U':
                            if (ps_.Updated != null)
                                ps_.Updated(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                            break;
                        case 'I':
                            if (ps_.Inserted != null)
                                ps_.Inserted(ps_, new NotificationEventArgs(dataclass, objID, innerObject));
                            break;
                        default:
                            break;
                    }
            }
            catch (Exception ex)
            {
                _myLog.Exception(ex);
            }
        }
        #endregion

        #region  Public Methods
        /// <summary>
        /// Always reports true without asking the native library; the actual connection check
        /// happens in Connect, which Root calls.
        /// </summary>
        public bool Connected
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each getter in this group reads the current All sequence of its wrapper type and copies
        /// it into a new array of public entities, so every call returns a fresh array.
        /// </summary>
        public Parameter[] GetParameters()
        {
            return Wparameter.All.Select(x => new Parameter(x)).ToArray();
        }
        public BlackListEntry[] GetBlackListEntries()
        {
            return Wblacklist.All.Select(x => new BlackListEntry(x)).ToArray();
        }

        public string ConfigVersion
        {
            get;
            private set;
        }
        public string Build
        {
            get;
            private set;
        }
        public string Version
        {
            get;
            private set;
        }

        [Obsolete("not used")]
        public string Password
        {
            set;
            get;
        }

        [Obsolete("not used")]
        public string Username
        {
            set;
            get;
        }

        [Obsolete("not used")]
        public string Database
        {
            set;
            get;
        }

        [Obsolete("not used")]
        public uint Port
        {
            set;
            get;
        }

        [Obsolete("not used")]
        public string Host
        {
            set;
            get;
        }

        /// <summary>
        /// Wraps the result of GetTenant in a one-element array, so the array always has exactly
        /// one entry.
        /// </summary>
        [Obsolete("Use GetTenant() function")]
        public Tenant[] GetTenants()
        {
            return new Tenant[] { GetTenant() };
        }

        /// <summary>
        /// Returns the first stored tenant, or creates and saves one named default when none
        /// exists. The lock on this serialises callers that use the same instance, so two such
        /// threads cannot both find no tenant and each save a default.
        /// </summary>
        public Tenant GetTenant()
        {
            lock (this)
            {
                var res = Wtenant.All.GetDisposer().ExtractFirstOrDefault();
                if (res != null)
                    return new Tenant(res);
                // Save persists the new tenant before it is returned, so the next call finds it
                // through Wtenant.All.
                var res2 = new Tenant(new Wtenant()) { Name = "default" };
                res2.Save();
                return res2;
            }
        }

        public Extension[] GetExtensions()
        {
            return Wextension.All.Select(x => new Extension(x)).ToArray();
        }

        public IVR[] GetIVRs()
        {
            return Wivr.All.Select(x => new IVR(x)).ToArray();
        }

        public SpecialMenu[] GetSpecialMenus()
        {
            return Wspecialmenu.All.Select(x => new SpecialMenu(x)).ToArray();
        }

        public FaxExtension[] GetFaxExtensions()
        {
            return Wfaxextension.All.Select(x => new FaxExtension(x)).ToArray();
        }

        public ExternalLine[] GetExternalLines()
        {
            return Wexternalline.All.Select(x => new ExternalLine(x)).ToArray();
        }

        public RingGroup[] GetRingGroups()
        {
            return Wringgroup.All.Select(x => new RingGroup(x)).ToArray();
        }

        public Queue[] GetQueues()
        {
            return Wqueue.All.Select(x => new Queue(x)).ToArray();
        }

        public ParkExtension[] GetParkExtensions()
        {
            return Wparkextension.All.Select(x => new ParkExtension(x)).ToArray();
        }

        public ConferencePlaceExtension[] GetConferencePlaceExtensions()
        {
            return Wconferenceplaceextension.All.Select(x => new ConferencePlaceExtension(x)).ToArray();
        }

        public Group[] GetExtensionGroups()
        {
            return Wgrp.All.Select(x => new Group(x)).ToArray();
        }

        /// <summary>
        /// create_by_name yields null for an unknown name, and that null is passed on rather than
        /// wrapped in a Group.
        /// </summary>
        public Group GetGroupByName(string name)
        {
            var all = Wgrp.create_by_name(name);
            return all == null ? null : new Group(all);
        }

        /// <summary>
        /// DN.BuildEntity can return null for a row, and those entries are dropped, so the array
        /// can be shorter than Wdn.All.
        /// </summary>
        public DN[] GetDN()
        {
            return (from x in Wdn.All
                    select DN.BuildEntity(x)
                    ).Where(y => y != null).ToArray();
        }

        public OutboundRule[] GetOutboundRules()
        {
            return Woutboundrule.All.Select(x => new OutboundRule(x)).ToArray();
        }

        /// <summary>
        /// Codecs keyed by ID, built from Wcodec.All on first use and kept until Reset, which
        /// ResetCodecs and a CFGSERVER notification call. If two codecs share an ID, ToDictionary
        /// throws ArgumentException when the cache is first built.
        /// </summary>
        private readonly LazyEx<Dictionary<int, Codec>> _codecs = new LazyEx<Dictionary<int, Codec>>(() => Wcodec.All.ToDictionary(x => x.ID, x => new Codec(x)));

        public Codec[] GetCodecs()
        {
            return _codecs.Value.Values.ToArray();
        }

        /// <summary>
        /// Uses the dictionary indexer, so an ID that is not present throws KeyNotFoundException
        /// instead of returning null; the rule lookups further down use TryGetValue and return null
        /// instead.
        /// </summary>
        internal Codec GetCodecById(int id)
        {
            return _codecs.Value[id];
        }

        /// <summary>
        /// Unlike GetPSTNs, each gateway here goes through Gateway.BuildEntity.
        /// </summary>
        public Gateway[] GetGateways()
        {
            return Wgateway.All.Select(x => Gateway.BuildEntity(x)).ToArray();
        }

        /// <summary>
        /// Keeps only gateways whose provider list is empty and wraps them directly in Gateway.
        /// </summary>
        public Gateway[] GetPSTNs()
        {
            return Wgateway.All.Where(x => x.list_provider_fkidgateway.Length == 0).Select(x => new Gateway(x)).ToArray();
        }

        public VoipProvider[] GetVoipProviders()
        {
            return Wprovider.All.Select(x => new VoipProvider(x)).ToArray();
        }

        /// <summary>
        /// Enabled gateway parameters keyed by their value field, which is the string
        /// GetGatewayParameterByName matches. Null wrappers and wrappers whose enabled is zero are
        /// skipped. Two enabled entries with the same value make ToDictionary throw when the cache
        /// is built.
        /// </summary>
        private readonly LazyEx<Dictionary<string, GatewayParameter>> _GWParCache = new LazyEx<Dictionary<string, GatewayParameter>>(() => Wgwpar.All.Where(x => x != null && x.enabled != 0).ToDictionary(x => x.value, x => new GatewayParameter(x)));

        public GatewayParameter[] GetGatewayParameters()
        {
            return _GWParCache.Value.Values.ToArray();
        }

        /// <summary>
        /// Built the same way as the gateway parameter cache: null and disabled entries are
        /// skipped, entries are keyed by value, and duplicate values make the build throw.
        /// </summary>
        private readonly LazyEx<Dictionary<string, GatewayParameterValue>> _GWParValueCache = new LazyEx<Dictionary<string, GatewayParameterValue>>(() => Wgwparvalue.All.Where(x => x != null && x.enabled != 0).ToDictionary(x => x.value, x => new GatewayParameterValue(x)));

        public GatewayParameterValue[] GetGatewayParameterValues()
        {
            return _GWParValueCache.Value.Values.ToArray();
        }

        /// <summary>
        /// The rule condition, hours and call type tables are keyed by ID. The ...ByType lookups
        /// cast their enum argument to int to index these tables, so an enum value must equal the
        /// stored ID to be found.
        /// </summary>
        private readonly LazyEx<Dictionary<int, RuleCondition>> _conditionTypes = new LazyEx<Dictionary<int, RuleCondition>>(() => Wrulecondition.All.ToDictionary(x => x.ID, x => new RuleCondition(x)));

        private readonly LazyEx<Dictionary<int, RuleHours>> _hourseTypes = new LazyEx<Dictionary<int, RuleHours>>(() => Wrulehours.All.ToDictionary(x => x.ID, x => new RuleHours(x)));

        private readonly LazyEx<Dictionary<int, RuleCallType>> _callTypes = new LazyEx<Dictionary<int, RuleCallType>>(() => Wrulecalltype.All.ToDictionary(x => x.ID, x => new RuleCallType(x)));

        public RuleCondition[] GetRuleConditions()
        {
            return _conditionTypes.Value.Values.ToArray();
        }

        public RuleHours[] GetRuleHourTypes()
        {
            return _hourseTypes.Value.Values.ToArray();
        }

        public RuleCallType[] GetRuleCallTypes()
        {
            return _callTypes.Value.Values.ToArray();
        }

        public PhoneModel[] GetPhoneModels()
        {
            return Wphonedevice.All.Select(x => new PhoneModel(x)).ToArray();
        }

        public DeviceInfo[] GetDetectedDevices()
        {
            return Wdevinfo.All.Select(x => new DeviceInfo(x)).ToArray();
        }

        public PromptSet[] GetPromptSets()
        {
            return Wpromptlang.All.Select(x => new PromptSet(x)).ToArray();
        }

        [Obsolete("Returns empty set of connections. Use GetActiveConnectionsByCallID to obtain all calls and connections currenctly active in the system")]
        public ActiveConnection[] GetActiveConnections()
        {
            return new ActiveConnection[] { };
        }

        /// <summary>
        /// Groups every current connection by call ID, creating a list on the first leg seen for
        /// each call. For example, connections with callid 7, 7 and 9 give two keys: 7 with two
        /// ActiveConnection entries in read order, and 9 with one. The int callid is cast to uint,
        /// so a negative value becomes a large unsigned key.
        /// </summary>
        public Dictionary<uint, List<ActiveConnection>> GetActiveConnectionsByCallID()
        {
            var res = new Dictionary<uint, List<ActiveConnection>>();

            foreach (Wconnection work in Wconnection.All)
            {
                List<ActiveConnection> nekonektions;
                if (!res.TryGetValue((uint)work.callid, out nekonektions))
                {
                    nekonektions = new List<ActiveConnection>();
                    res.Add((uint)work.callid, nekonektions);
                }
                nekonektions.Add(new ActiveConnection(work));
            }
            return res;
        }


        /// <summary>
        /// The name is upper-cased before lookup, so lower-case and upper-case spellings find the
        /// same parameter. Null is returned when no parameter matches, and a null name throws
        /// NullReferenceException.
        /// </summary>
        public Parameter GetParameterByName(string name)
        {
            Wparameter val = Wparameter.create_by_name(name.ToUpper());
            return val == null ? null : new Parameter(val);
        }

        public DN GetDNByNumber(string number)
        {
            return DN.BuildEntity(Wdn.create_by_value(number));
        }

        /// <summary>
        /// Case-sensitive match on the cached value key. Returns null when the parameter is absent
        /// or disabled, because disabled entries are never cached.
        /// </summary>
        public GatewayParameter GetGatewayParameterByName(string name)
        {
            GatewayParameter res;
            _GWParCache.Value.TryGetValue(name, out res);
            return res;
        }

        /// <summary>
        /// Scans the cached entries in dictionary order and returns the first GatewayParameter
        /// whose GetHashCode equals id. When none matches, FirstOrDefault yields a default pair
        /// whose Value is null, so null is returned.
        /// </summary>
        internal GatewayParameter GetGatewayParameterById(int id)
        {
            return _GWParCache.Value.FirstOrDefault(x => x.Value.GetHashCode() == id).Value;
        }

        public GatewayParameterValue GetGatewayParameterValueByName(string name)
        {
            GatewayParameterValue res;
            _GWParValueCache.Value.TryGetValue(name, out res);
            return res;
        }

        public PhoneBookEntry[] GetPhoneBook()
        {
            return Wphonebook.All.Select(x => new PhoneBookEntry(x)).ToArray();
        }

        /// <summary>
        /// Same scan as GetGatewayParameterById, run over the parameter value cache.
        /// </summary>
        internal GatewayParameterValue GetGatewayParameterValueById(int id)
        {
            return Enumerable.FirstOrDefault(_GWParValueCache.Value, x => x.Value.GetHashCode() == id).Value;
        }

        /// <summary>
        /// Returns null when the table has no entry for the given type; the other two ...ByType
        /// methods behave the same way.
        /// </summary>
        public RuleCondition GetRuleConditionByType(RuleConditionType id)
        {
            RuleCondition cond;
            _conditionTypes.Value.TryGetValue((int)id, out cond);
            return cond;
        }

        public RuleHours GetRuleHourTypeByType(RuleHoursType id)
        {
            RuleHours cond;
            _hourseTypes.Value.TryGetValue((int)id, out cond);
            return cond;
        }

        public RuleCallType GetRuleCallTypeByType(RuleCallTypeType id)
        {
            RuleCallType cond;
            _callTypes.Value.TryGetValue((int)id, out cond);
            return cond;
        }

        /// <summary>
        /// Looks up stored statistics of the class by name and reuses the first hit only when its
        /// __name matches exactly; otherwise the fetched wrappers are disposed and a new object,
        /// not saved here, is built. For example, CreateStatistics("S_A", "q1") with no exact match
        /// yields a Wstatistics whose statistics_table is s_a and whose __name is q1.
        /// </summary>
        public Statistics CreateStatistics(string statClassName, string name)
        {
            Wstatistics[] res = Wstatistics.GetStatisticsByName(statClassName, name);
            if (res.Length > 0)
            {
                if (res[0].__name == name)
                    return new Statistics(statClassName, res[0]);
                else
                    res.getDisposer().Dispose();
            }
            return new Statistics(statClassName, new Wstatistics() { statistics_table = statClassName.ToLowerInvariant(), __name = name });
        }

        public Statistics CreateStatistics(string name)
        {
            return CreateStatistics("STATISTICS", name);
        }

        /// <summary>
        /// Registers the class and an index on __name with the native store before reading, so the
        /// class is known natively when GetAllStatistics runs. Calling this again for the same
        /// class repeats both registrations.
        /// </summary>
        public Statistics[] InitializeStatistics(string statClassName)
        {
            RegisterExtraDBClass(statClassName);
            AddIndex(statClassName, "__name");

            return Wstatistics.GetAllStatistics(statClassName).Select(x => new Statistics(statClassName, x)).ToArray();
        }

        public Statistics[] InitializeStatistics()
        {
            return InitializeStatistics("STATISTICS");
        }

        /// <summary>
        /// Deletes each stored voicemail box info row one at a time through its own delete call,
        /// not as one batch.
        /// </summary>
        public void CleanUpVoiceMailBoxInformation()
        {
            foreach (Wvmboxinfo value in Wvmboxinfo.All)
                value.delete();
        }

        /// <summary>
        /// Plain holder for heap figures; GetInternalHeapStat sets all three fields to zero.
        /// </summary>
        public class InternalHeapStat
        {
            public long heapAllocatedMem;
            public long heapFreeMem;
            public long heapSize;
        }
        /// <summary>
        /// Does not query the native side: every field is overwritten with zero, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public void GetInternalHeapStat(InternalHeapStat heapStat)
        {
            heapStat.heapAllocatedMem = 0;
            heapStat.heapFreeMem = 0;
            heapStat.heapSize = 0;
        }

        /// <summary>
        /// Read-only view over an InternalStatStruct that GetInternalStat fills in place by ref.
        /// myvalue has to be a field rather than a property, because only a field can be passed by
        /// ref.
        /// </summary>
        public class InternalStat
        {
            internal InternalStatStruct myvalue;

            public uint ApplicationObjectCount
            {
                get
                {
                    return myvalue.ApplicationObjectCount;
                }
            }
            public uint messageObjectCount
            {
                get
                {
                    return myvalue.messageObjectCount;
                }
            }
            public uint awaitingRequestCount
            {
                get
                {
                    return myvalue.awaitingRequestCount;
                }
            }
            public uint outgoingQueueSize
            {
                get
                {
                    return myvalue.outgoingQueueSize;
                }
            }
            public uint incomingQueueSize
            {
                get
                {
                    return myvalue.incomingQueueSize;
                }
            }
            public uint holdersCount
            {
                get
                {
                    return myvalue.holdersCount;
                }
            }
            public uint sendTransactions
            {
                get
                {
                    return myvalue.sendTransactions;
                }
            }
            public uint recvTransactions
            {
                get
                {
                    return myvalue.recvTransactions;
                }
            }
            public Int64 received
            {
                get
                {
                    return myvalue.received;
                }
            }
            public Int64 sent
            {
                get
                {
                    return myvalue.sent;
                }
            }

            public InternalStat()
            {
                myvalue = new InternalStatStruct();
            }
            public override string ToString()
            {
                return myvalue.ToString();
            }
        }

        /// <summary>
        /// Passes the structure field by reference along with its managed size, 48 bytes for this
        /// layout, so the native side writes directly into internalStat.
        /// </summary>
        public void GetInternalStat(InternalStat internalStat)
        {
            PhoneSystem.get_internal_stat(ref internalStat.myvalue, Marshal.SizeOf(typeof(InternalStatStruct)));
        }

        /// <summary>
        /// Connects with the static CfgServer* settings and throws PhoneSystemException when that
        /// fails, so returning true is the only way it completes without an exception. Root calls
        /// this on every access.
        /// </summary>
        private bool Connect()
        {
            if (!Connect(PhoneSystem.ApplicationName, PhoneSystem.CfgServerHost, PhoneSystem.CfgServerPort, PhoneSystem.CfgServerUser, PhoneSystem.CfgServerPassword))
                throw new PhoneSystemException("ConfigServer is not connected");
            return true;
        }

        /// <summary>
        /// Sets CfgServerPort to zero before the native disconnect, so a later Root access connects
        /// with port 0 unless the caller assigns a new port first.
        /// </summary>
        public void Disconnect()
        {
            PhoneSystem.CfgServerPort = 0;
            NativeDisconnect();
        }

        /// <summary>
        /// Selects the parameters whose name is in names, compared by default equality, and deletes
        /// them in one native batch whose label uses Root's type. The disposer releases the fetched
        /// wrappers when the using block ends.
        /// </summary>
        public void DeleteParameters(IEnumerable<string> names)
        {
            using (var all = Wparameter.All.GetDisposer(x => names.Contains(x.name)))
                WBatchUpdater.DeleteBatch(Root, all.Value);
        }

        /// <summary>
        /// Upper-cases the name, as GetParameterByName does. The wrapper is disposed after its
        /// value is read, and null is returned for a missing parameter.
        /// </summary>
        public String GetParameterValue(String name)
        {
            using (Wparameter param = Wparameter.create_by_name(name.ToUpper()))
                return param == null ? null : param.value;
        }

        /// <summary>
        /// Looks up the name exactly as given, unlike the upper-casing getters, and creates a
        /// parameter with type 0 and an empty description when none exists. Any exception from the
        /// lookup or from Save is swallowed and reported only as false.
        /// </summary>
        public bool SetParameter(String name, String value)
        {
            try
            {
                Wparameter param = Wparameter.create_by_name(name);
                if (param == null)
                {
                    param = new Wparameter();
                    param.name = name;
                    param.parametertype = 0;
                    param.description = "";
                }
                param.value = value;
                using (Parameter prm = new Parameter(param))
                    prm.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Overwrites type and description on existing parameters as well as on new ones. Failures
        /// are reported only as false.
        /// </summary>
        public bool SetParameter(string name, string value, ParameterType type, string desc)
        {
            try
            {
                Wparameter param = Wparameter.create_by_name(name);
                if (param == null)
                {
                    param = new Wparameter();
                    param.name = name;
                }
                param.value = value;
                param.parametertype = (int)type;
                param.description = desc;
                using (Parameter prm = new Parameter(param))
                    prm.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false only when no parameter has that exact name; an exception from Delete
        /// propagates to the caller.
        /// </summary>
        public bool DeleteParameter(String name)
        {
            Wparameter param = Wparameter.create_by_name(name);
            if (param != null)
            {
                using (Parameter prm = new Parameter(param))
                    prm.Delete();
                return true;
            }
            return false;
        }

        #endregion  Public Methods

        #region Constructors

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Connect(string AppName, string serverhost, int serverport, string serveruser, string server_password);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        static extern void NativeDisconnect();

        /// <summary>
        /// Keeps the delegate given to RegisterListener reachable. Dispose sets it to null after
        /// unregistering, which also stops the finalizer from unregistering a second time.
        /// </summary>
        MyPFN_UPDATE_LISTENER mycb;

        /// <summary>
        /// Constructs and immediately disposes one wrapper of each of these three types, once,
        /// before any PhoneSystem instance is created, which runs their type initialisation first.
        /// </summary>
        static PhoneSystem()
        {
            new Wconnection().Dispose();
            new Wregistration().Dispose();
            new Wvmboxinfo().Dispose();
        }

        /// <summary>
        /// Private, so instances come only from Root. The listener is registered during
        /// construction, before Root stores the instance in ps_. A notification arriving in that
        /// gap finds ps_ null when raising an event and is logged by EventRouter's catch.
        /// </summary>
        private PhoneSystem()
        {
            mycb = new MyPFN_UPDATE_LISTENER(EventRouter);
            RegisterListener(mycb);
        }
        #endregion Constructors


        public Parameter CreateParameter()
        {
            return Parameter.CreateNew();
        }

        public BlackListEntry CreateBlackListEntry()
        {
            return BlackListEntry.CreateNew();
        }
        public Codec CreateCodec()
        {
            return Codec.CreateNew();
        }

        /// <summary>
        /// Clears the codec cache, so the next GetCodecs or GetCodecById rebuilds it from
        /// Wcodec.All.
        /// </summary>
        internal void ResetCodecs()
        {
            _codecs.Reset();
        }

        public Gateway CreateGateway()
        {
            return Gateway.CreateNew();
        }

        public VoipProvider CreateVoipProvider()
        {
            return VoipProvider.CreateNew();
        }
        public PhoneModel CreatePhoneModel()
        {
            return PhoneModel.CreateNew();
        }

        /// <summary>
        /// Forwards fixed defaults: the name new_promptset with empty folder, language code and
        /// culture code.
        /// </summary>
        [Obsolete("Use CreatePromptSet with parameters")]
        public PromptSet CreatePromptSet()
        {
            return CreatePromptSet("new_promptset", "", "", "");
        }

        public PromptSet CreatePromptSet(string name, string folder, string languageCode, string cultureCode)
        {
            return PromptSet.CreateNew(name, folder, languageCode, cultureCode);
        }

        /// <summary>
        /// The native list is wrapped at once, so it is released when the using block ends, after
        /// all its values have been copied into a managed dictionary.
        /// </summary>
        public Dictionary<string, string> GetGlobalParams()
        {
            using (var myPtr = new ParamListHolderPtr(PhoneSystem.get_global_params()))
                return ParamListHolder.GetAllStringValues(myPtr.NativePtr);
        }


        /// <summary>
        /// Builds a new native list from prms, converting each value to a UTF-8 buffer that is
        /// released right after it is set, then writes the whole list in one call. A false result
        /// throws ObjectSavingException. An empty dictionary still sends an empty list.
        /// </summary>
        public void SetGlobalParams(Dictionary<string, string> prms)
        {
            using (var myPtr = new ParamListHolderPtr())
            {
                foreach (var pr in prms)
                    using (var utf = new ParamListHolder.NativeUTF8String(pr.Value))
                        ParamListHolder.set_paramlist_string(myPtr.NativePtr, pr.Key, utf.UTF8Value);

                if (!PhoneSystem.set_global_params(myPtr.NativePtr))
                    throw new ObjectSavingException("Failed to update global parameters");
            }

        }

        public enum LogEventEntryType
        {
            Information = 0x04,
            Warning = 0x02,
            Error = 0x01
        };

        /// <summary>
        /// Writes one event log record through a native parameter list: entry type and event ID as
        /// 32-bit values, the source, a UTC time stamp in yyyy-MM-dd HH:mm:ss form, and the prms
        /// strings as an array. update_object then stores the list in eventlog keyed by ideventlog.
        /// prms must not be null, because Select is called on it.
        /// </summary>
        public void ReportLogEvent(LogEventEntryType entrytype, string source, int eventid, string[] prms, bool notifyEmailSender)
        {
            using (var useImpl = new ParamListHolderPtr())
            {
                ParamListHolder.set_paramlist_int32(useImpl.NativePtr, "entrytype", (uint)entrytype);
                ParamListHolder.set_paramlist_int32(useImpl.NativePtr, "eventid", (uint)eventid);
                using (ParamListHolder.NativeUTF8String utf = new ParamListHolder.NativeUTF8String(source))
                    ParamListHolder.set_paramlist_string(useImpl.NativePtr, "source", utf.UTF8Value);
                // The colons are escaped so the custom format emits literal colons instead of the
                // culture's time separator.
                using (ParamListHolder.NativeUTF8String utf = new ParamListHolder.NativeUTF8String(DateTime.UtcNow.ToString(@"yyyy-MM-dd HH\:mm\:ss")))
                    ParamListHolder.set_paramlist_string(useImpl.NativePtr, "timegenerated", utf.UTF8Value);
                // The array disposer keeps every UTF-8 buffer alive until
                // set_paramlist_stringarray has received their pointers, then releases them all
                // together.
                using (var list_params = WArrayDisposer<ParamListHolder.NativeUTF8String>.create(prms.Select(x => new ParamListHolder.NativeUTF8String(x)).ToArray()))
                {
                    IntPtr[] pointers = list_params.Value.Where(x => x != null).Select(x => x.UTF8Value).ToArray();
                    ParamListHolder.set_paramlist_stringarray(useImpl.NativePtr, "params", pointers, pointers.Length);
                }
                ParamListHolder.update_object(useImpl.NativePtr, "eventlog", "ideventlog");
            }
            // Runs after the native list has been released. SetParameter swallows its own
            // failures, so a failed notification is not reported to the caller.
            if (notifyEmailSender)
                SetParameter("EVENTLOGUPDATED", "");
        }

        public void ReportLogEvent(LogEventEntryType entrytype, string source, int eventid, string[] prms)
        {
            ReportLogEvent(entrytype, source, eventid, prms, false);
        }

        /// <summary>
        /// Runs only for instances that were never disposed, because Dispose suppresses
        /// finalization; it unregisters the callback when the object is collected.
        /// </summary>
        ~PhoneSystem()
        {
            if (mycb != null)
                UnregisterListener(mycb);
        }

        /// <summary>
        /// Suppresses finalization first, then unregisters the callback and clears mycb, so a
        /// repeated Dispose makes no native call. The shared instance is cleared only if it is this
        /// object, so disposing an older instance cannot drop a newer Root. The next Root access
        /// then builds and registers a fresh instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (mycb != null)
            {
                UnregisterListener(mycb);
                mycb = null;
            }
            lock (sinklock)
                if (PhoneSystem.ps_ == this)
                    PhoneSystem.ps_ = null;
        }

        /// <summary>
        /// Formats each message with string.Format, which throws FormatException when placeholders
        /// and arguments disagree, and hands the result with a three-letter severity tag to
        /// WriteMessage, whose body is empty.
        /// </summary>
        internal class TestDebugOutputLogger : ILog
        {
            void WriteMessage(string sev, string msg)
            {
            }

            public void Critical(string mess, params object[] varArgs)
            {
                WriteMessage("CRT", string.Format(mess, varArgs));
            }

            public void Error(string mess, params object[] varArgs)
            {
                WriteMessage("ERR", string.Format(mess, varArgs));
            }

            public void Exception(Exception ex)
            {
                WriteMessage("EXC", ex.ToString());
            }

            public void Info(string mess, params object[] varArgs)
            {
                WriteMessage("INF", string.Format(mess, varArgs));
            }

            public void Trace(string mess, params object[] varArgs)
            {
                WriteMessage("TRC", string.Format(mess, varArgs));
            }

            void IDisposable.Dispose()
            {

            }
        }

        /// <summary>
        /// Every method ignores its arguments, so nothing is formatted or written.
        /// </summary>
        internal class NullLogger : ILog
        {
            public void Critical(string mess, params object[] varArgs)
            {
            }

            public void Dispose()
            {
            }

            public void Error(string mess, params object[] varArgs)
            {
            }

            public void Exception(Exception ex)
            {
            }

            public void Info(string mess, params object[] varArgs)
            {
            }

            public void Trace(string mess, params object[] varArgs)
            {
            }
        }

        /// <summary>
        /// Collects object saves and deletes and sends them to the native side as one committed
        /// batch. The native batch is created in the constructor and released by Dispose or the
        /// finalizer. Objects queued through Upsert and Delete are written into the native batch
        /// only during Commit, in the order they were queued.
        /// </summary>
        internal class WBatchUpdater : IDisposable
        {
            /// <summary>
            /// The instance forms forward to the static forms with this updater; each object's own
            /// apply_changes or apply_delete decides how it uses the updater.
            /// </summary>
            internal void apply_changes(params Wbase[] objs)
            {
                PhoneSystem.WBatchUpdater.apply_changes(this, objs);
            }

            internal void apply_delete(params Wbase[] objs)
            {
                apply_delete(this, objs);
            }

            internal static void apply_changes(PhoneSystem.WBatchUpdater updater, params Wbase[] objs)
            {
                foreach (Wbase obj in objs)
                    obj.apply_changes(updater);
            }

            internal static void apply_delete(PhoneSystem.WBatchUpdater updater, params Wbase[] objs)
            {
                foreach (Wbase obj in objs)
                    obj.apply_delete(updater);
            }



            /// <summary>
            /// Opens a batch labelled Save plus the owner's type name, lets each wrapper apply its
            /// changes, and commits. The updater is disposed on return, but the WBatchResult it
            /// produced holds separate native memory and must be disposed by the caller.
            /// </summary>
            internal static WBatchResult SaveBatch<T>(T obj, params Wbase[] wobjs)
                where T : IDisposable
            {
                using (PhoneSystem.WBatchUpdater batchUpdater = new PhoneSystem.WBatchUpdater(String.Format("Save {0}", obj.GetType())))
                {
                    WBatchUpdater.apply_changes(batchUpdater, wobjs);
                    return batchUpdater.Commit();
                }
            }

            /// <summary>
            /// Works like SaveBatch for deletions. obj only supplies the transaction label, so
            /// passing Root labels the batch after PhoneSystem.
            /// </summary>
            internal static WBatchResult DeleteBatch<T>(T obj, params Wbase[] wobjs)
            {
                using (WBatchUpdater batchUpdater = new WBatchUpdater(String.Format("Delete {0}", obj.GetType())))
                {
                    WBatchUpdater.apply_delete(batchUpdater, wobjs);
                    return batchUpdater.Commit();
                }
            }

            [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            static extern IntPtr create_batch();

            [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            static extern IntPtr commit_batch(IntPtr list);

            [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
            static extern void release_batch(IntPtr list);

            /// <summary>
            /// Transaction label that appears only in the Commit failure message.
            /// </summary>
            private String _name;

            public WBatchUpdater(String name)
            {
                native_obj = create_batch();
                _name = name;
            }
            private List<WbaseAction> _cache = new List<WbaseAction>();
            private IntPtr native_obj = IntPtr.Zero;

            /// <summary>
            /// For each object the steps are: save, run the before hook, queue the object, run the
            /// after hook, then reset it. The queue holds the object itself, and Commit later calls
            /// save_batch on it after reset has already run.
            /// </summary>
            public void Upsert<T>(params WbaseT<T>[] objs)
                where T : WbaseT<T>, new()
            {
                foreach (var obj in objs)
                {
                    obj.save();
                    obj.before_batch_upsert(this);
                    _cache.Add(new WbaseAction { Object = obj, Action = WbaseActionType.Upsert });
                    obj.after_batch_upsert(this);
                    obj.reset();
                }
            }

            /// <summary>
            /// Mirrors Upsert for deletions, without the final reset. delete runs before the hooks
            /// and before anything reaches the native batch.
            /// </summary>
            public void Delete<T>(params WbaseT<T>[] objs)
                where T : WbaseT<T>, new()
            {
                foreach (var obj in objs)
                {
                    obj.delete();
                    obj.before_batch_delete(this);
                    _cache.Add(new WbaseAction { Object = obj, Action = WbaseActionType.Delete });
                    obj.after_batch_delete(this);
                }
            }

            private class WbaseAction
            {
                public Wbase Object;
                public WbaseActionType Action;
            }

            private enum WbaseActionType
            {
                Upsert,
                Delete,
            }

            /// <summary>
            /// Writes the queued actions into the native batch in queue order, deletes through
            /// delete_batch and everything else through save_batch, then commits. A zero pointer
            /// from commit_batch means failure and throws ObjectSavingException naming the
            /// transaction. Any other pointer is handed to a WBatchResult, which the caller owns.
            /// </summary>
            public WBatchResult Commit()
            {
                foreach (var obj in _cache)
                    switch (obj.Action)
                    {
                        case WbaseActionType.Delete:
                            obj.Object.delete_batch(native_obj);
                            break;
                        default:
                            obj.Object.save_batch(native_obj);
                            break;
                    }

                IntPtr res = commit_batch(native_obj);
                if (res != IntPtr.Zero)
                    return new WBatchResult(res);
                throw new ObjectSavingException(String.Format("Commit failed on transaction {0}", _name));
            }

            /// <summary>
            /// Releases the native batch once; the zeroed handle makes later Dispose calls and the
            /// finalizer do nothing.
            /// </summary>
            public void Dispose()
            {
                if (this.native_obj != IntPtr.Zero)
                {
                    release_batch(native_obj);
                    native_obj = IntPtr.Zero;
                }
            }

            ~WBatchUpdater()
            {
                if (this.native_obj != IntPtr.Zero)
                {
                    release_batch(native_obj);
                    native_obj = IntPtr.Zero;
                }
            }

            /// <summary>
            /// Owns the parameter list returned by a successful commit and frees it with
            /// destruct_WParamListHolder on Dispose or finalization, zeroing the handle so it is
            /// freed only once. The reload and ID methods read from that list, so they must run
            /// before Dispose.
            /// </summary>
            internal class WBatchResult : IDisposable
            {
                private IntPtr res;

                internal WBatchResult(IntPtr obj)
                {
                    res = obj;
                }

                public bool ReloadAllInBatch<T>()
                    where T : WbaseT<T>, new()
                {
                    return WbaseT<T>.reload_batch(res);
                }

                /// <summary>
                /// Reads an ID for type T from the commit result through
                /// WbaseT&lt;T&gt;.get_id_from_batch.
                /// </summary>
                public int GetIDFromBatch<T>()
                    where T : WbaseT<T>, new()
                {

                    return WbaseT<T>.get_id_from_batch(res);
                }


                public bool ReloadFromBatch<T>(T obj)
                    where T : WbaseT<T>, new()
                {
                    return obj.reload_from_batch(res);
                }

                public void Dispose()
                {
                    if (res != IntPtr.Zero)
                    {
                        ParamListHolder.destruct_WParamListHolder(res);
                        res = IntPtr.Zero;
                    }
                }

                ~WBatchResult()
                {
                    if (res != IntPtr.Zero)
                    {
                        ParamListHolder.destruct_WParamListHolder(res);
                        res = IntPtr.Zero;
                    }
                }
            }
        }

        #region Root singletone

        /// <summary>
        /// Guards creation and clearing of ps_; both Root and Dispose take this lock.
        /// </summary>
        private static readonly object sinklock = new Object();

        /// <summary>
        /// Creates the shared instance on first use under sinklock, then calls Connect outside the
        /// lock on every access. Each read therefore invokes the native Connect with the current
        /// CfgServer* settings and throws PhoneSystemException on failure, so those settings must
        /// be assigned before the first access.
        /// </summary>
        public static PhoneSystem Root
        {
            get
            {
                lock (sinklock)
                    if (PhoneSystem.ps_ == null)
                        PhoneSystem.ps_ = new PhoneSystem();
                if (!PhoneSystem.ps_.Connect())
                    throw new PhoneSystemException("Configuration server is not connected");
                return PhoneSystem.ps_;
            }
        }

        /// <summary>
        /// Connection settings read by Connect on each Root access; Disconnect resets the port to
        /// zero.
        /// </summary>
        public static string CfgServerPassword { get; set; }

        public static string CfgServerUser { get; set; }

        public static int CfgServerPort { get; set; }

        public static string CfgServerHost { get; set; }

        public static string ApplicationName { get; set; }

        public enum DataSubsets
        {
            Full,
            VoiceMailBoxOnly,
        }

        public static DataSubsets Subset
        {
            get;

            set;
        }

        #endregion Root singletone

        #region pbx API

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool InitializePBXConnection(string host, int port, string authData, int authDataLen);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern void free_pbx_result_string(IntPtr str);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_make_call(string dn_from, string number_to);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_make_call2(string dnHandler, IntPtr parameters);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_pickup_call(string dn, string dnFrom, int callid, int legid);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_divert_call(string dn, int callid, int legid, string destination, bool VMBox);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_record_call(int CallID, String dn, bool YesNo);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_bargein_call(String dn, String wisperToNumber, int callid, int legid, int mode);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_transfer_call(int callid, int legid, String dn, String number_to);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_refresh_registration(string lineDN);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_drop_call(int callid, int legid, string dn);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_handsfree_intercom_answer(int callid, int legid, String device_contact);

        [DllImport("tcxpscom_native", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr pbx_invoke_command(string commandName, IntPtr parameters);


        /// <summary>
        /// PBX host, port and credentials are read lazily from configuration parameters through
        /// Root and stay cached until a CFGSERVER notification resets them.
        /// </summary>
        private readonly LazyEx<String> pbxHost = new LazyEx<string>(() => PhoneSystem.Root.GetParameterValue("CM_API_IP"));
        /// <summary>
        /// A missing or non-numeric CM_API_PORT makes int.Parse throw, and the port then falls back
        /// to 0.
        /// </summary>
        private readonly LazyEx<int> pbxPort = new LazyEx<int>(() =>
        {
            try
            {
                return int.Parse(PhoneSystem.Root.GetParameterValue("CM_API_PORT"));
            }
            catch
            {
                return 0;
            }
        });
        /// <summary>
        /// Builds user:password followed by a NUL character; CallToPBX passes its Length, which
        /// counts that NUL. For user a and password b, the value is a:b plus NUL, with length 4.
        /// </summary>
        private readonly LazyEx<String> pbxAuth = new LazyEx<string>(() =>
        {
            string val = String.Format("{0}:{1}\0",
                PhoneSystem.Root.GetParameterValue("CM_API_USER"),
                PhoneSystem.Root.GetParameterValue("CM_API_PASSWORD"));
            if (val == ":")
                return "";
            return val;
        });
        /// <summary>
        /// Every PBX operation goes through here. It first initializes the PBX link from the cached
        /// host, port and credentials, throwing PBXIsNotConnected if that fails, and then runs
        /// func. A zero pointer from func means success. A non-zero pointer is an error text: an
        /// empty string also means not connected, and any other text becomes OperationFailed. The
        /// text is freed with free_pbx_result_string in finally, after being copied into a managed
        /// string.
        /// </summary>
        private void CallToPBX(Func<IntPtr> func)
        {
            if (!InitializePBXConnection(pbxHost.Value, pbxPort.Value, pbxAuth.Value, pbxAuth.Value.Length))
                throw new PBXIsNotConnected();

            IntPtr str = IntPtr.Zero;
            try
            {
                // str is assigned inside the same expression, so finally can free the pointer even
                // if the UTF-8 conversion throws.
                var str_resp = ParamListHolder.NativeUTF8String.fromUTF8(str = func());
                if (str != IntPtr.Zero)
                {
                    if (str_resp == "")
                        throw new PBXIsNotConnected();
                    throw new OperationFailed(str_resp);
                }
            }
            finally
            {
                if (str != IntPtr.Zero)
                    PhoneSystem.free_pbx_result_string(str);
            }
        }

        #region make call

        public void MakeCall(String dn_from, String number_to)
        {
            CallToPBX(() => pbx_make_call(dn_from, number_to));
        }

        /// <summary>
        /// The native list stays alive until CallToPBX returns, because the call runs inside the
        /// using block. Each value's UTF-8 buffer is freed right after it is set.
        /// </summary>
        public void MakeCall(String dnNumber, Dictionary<string, string> parameters)
        {
            using (var myPtr = new ParamListHolderPtr())
            {
                foreach (var pr in parameters)
                    using (var utf = new ParamListHolder.NativeUTF8String(pr.Value))
                        ParamListHolder.set_paramlist_string(myPtr.NativePtr, pr.Key, utf.UTF8Value);

                CallToPBX(() => pbx_make_call2(dnNumber, myPtr.NativePtr));
            }
        }

        #endregion

        #region pickup call

        /// <summary>
        /// Takes the caller DN number, call ID and leg ID from the connection; the overload below
        /// sends zero for both IDs.
        /// </summary>
        public void PickupCall(String dn, ActiveConnection connection)
        {
            CallToPBX(() => pbx_pickup_call(dn, connection.DN.Number, connection.CallID, connection.CallConnectionID));
        }

        public void PickupCall(String dn, String dnFrom)
        {
            CallToPBX(() => pbx_pickup_call(dn, dnFrom, 0, 0));
        }

        #endregion

        #region divert call

        /// <summary>
        /// The diverting DN is the connection's own DN. The ID-based overload instead sends leg 0
        /// with a DN supplied by the caller.
        /// </summary>
        public void DivertCall(ActiveConnection connection, String destination, bool VMBox)
        {
            CallToPBX(() => pbx_divert_call(connection.DN.Number,
                             connection.CallID,
                             connection.CallConnectionID,
                             destination,
                             VMBox
                  ));
        }

        public void DivertCall(int CallID, String dn, String destination, bool VMBox)
        {
            CallToPBX(() => pbx_divert_call(dn, CallID, 0, destination, VMBox));
        }

        #endregion

        #region transfer call

        public void TransferCall(int CallID, String dn, String number_to)
        {
            CallToPBX(() => pbx_transfer_call(CallID, 0, dn, number_to));
        }

        /// <summary>
        /// Forwards the connection's own call ID to the three-argument overload.
        /// </summary>
        public void TransferCall(ActiveConnection transferrer, String number_to)
        {
            TransferCall(transferrer.CallID, transferrer, number_to);
        }

        /// <summary>
        /// The call ID comes from the argument, while the leg ID and DN number come from
        /// transferrer.
        /// </summary>
        public void TransferCall(int CallID, ActiveConnection transferrer, String number_to)
        {
            CallToPBX(() => pbx_transfer_call(CallID,
                                    transferrer.CallConnectionID,
                                    transferrer.DN.Number,
                                    number_to));
        }

        #endregion
        #region drop Call

        /// <summary>
        /// Identifies the leg by the connection's ID and DN; the overload below sends leg 0 with
        /// the given DN.
        /// </summary>
        public void DropCall(ActiveConnection ac)
        {
            CallToPBX(() => pbx_drop_call(ac.CallID, ac.CallConnectionID, ac.DN.Number));
        }

        public void DropCall(int CallID, String dn)
        {
            CallToPBX(() => pbx_drop_call(CallID, 0, dn));
        }

        #endregion

        public void RefreshRegistration(String lineDN)
        {
            CallToPBX(() => pbx_refresh_registration(lineDN));
        }

        public void RecordCall(int CallID, String dn, bool YesNo)
        {
            CallToPBX(() => pbx_record_call(CallID, dn, YesNo));
        }

        #region  bargein

        /// <summary>
        /// The enum is cast to int for the native mode argument, and the connection supplies the
        /// target DN number, call ID and leg ID.
        /// </summary>
        public void BargeinCall(String dn, ActiveConnection connection, PBXConnection.BargeInMode mode)
        {
            CallToPBX(() => pbx_bargein_call(dn, connection.DN.Number, connection.CallID, connection.CallConnectionID, (int)mode));
        }

        /// <summary>
        /// This form and the two below send zero call and leg IDs and differ only in their fixed
        /// mode integer; WhisperTo alone passes a target number.
        /// </summary>
        [Obsolete("Use BargeinCall(dn, ActiveConnection, BargeInMode.BargeIn) instead")]
        public void BargeinCall(int CallID, String dn, Boolean oneWayAudio)
        {
            CallToPBX(() => pbx_bargein_call(dn, null, 0, 0, 0));
        }

        [Obsolete("Use BargeinCall(dn, ActiveConnection, BargeInMode.Listen) instead")]
        public void Listen(int CallID, String dn)
        {
            CallToPBX(() => pbx_bargein_call(dn, null, 0, 0, 1));
        }

        [Obsolete("Use BargeinCall(dn, ActiveConnection, BargeInMode.Whisper) instead")]
        public void WhisperTo(int callID, String dn, String wisperTo)
        {
            CallToPBX(() => pbx_bargein_call(dn, wisperTo, 0, 0, 2));
        }

        #endregion

        #endregion

        #region commands

        /// <summary>
        /// Sends a named command with string parameters, using the same list building and error
        /// handling as MakeCall with a dictionary.
        /// </summary>
        public void InvokeCommand(string commandName, Dictionary<string, string> parameters)
        {
            using (var myPtr = new ParamListHolderPtr())
            {
                foreach (var pr in parameters)
                    using (var utf = new ParamListHolder.NativeUTF8String(pr.Value))
                        ParamListHolder.set_paramlist_string(myPtr.NativePtr, pr.Key, utf.UTF8Value);

                CallToPBX(() => pbx_invoke_command(commandName, myPtr.NativePtr));
            }
        }

        #endregion
    /// <summary>
    /// Sends the connection's call and leg IDs with a null device contact.
    /// </summary>
    public void HandsFreeIntercomAnswer(ActiveConnection connection)
        {
            CallToPBX(() => pbx_handsfree_intercom_answer(connection.CallID, connection.CallConnectionID, null));
        }
    }
}
