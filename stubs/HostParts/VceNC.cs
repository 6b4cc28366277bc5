// Stand-in for the host's SIP engine (VceNC), which is not here: it keeps phones, calls and
// music boxes in memory, records what the plug-in asks of each call, and raises the engine's
// events on its own event thread, as an engine would. No media and no SIP on the wire. The
// "host side" members (DeliverCall, Remote*, RefuseTransfers) let a test or a try act as the far end.
// It also plays the PBX's part for its calls: each call leg the PBX would report is written as a
// CONNECTION record into the configuration store stand-in (PbxCall below), whose commit tells the
// store's listeners as any other change does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace VceNC
{
    public delegate void APNotifyEvent(AutoPhone phone, object arg);
    public delegate void CallNotifyEvent(Call call, object arg);

    public class AutoPhoneMgr
    {
        public static string LogPath { get; private set; }
        public static int LogLevel { get; private set; }

        public static void SetLogPath(string path) { LogPath = path; }
        public static void SetLogLevel(int level) { LogLevel = level; }

        readonly BlockingCollection<Action> _events = new BlockingCollection<Action>();
        readonly List<AutoPhone> _phones = new List<AutoPhone>();
        readonly Dictionary<string, List<string>> _music_boxes = new Dictionary<string, List<string>>();

        public string Address { get; private set; }
        public ushort SipPort { get; private set; }
        public ushort RtpFirst { get; private set; }
        public ushort RtpLast { get; private set; }
        public List<string> CachedFiles { get; } = new List<string>();
        public bool Stopped { get; private set; }

        public static AutoPhoneMgr Create(string address, ushort sipPort, ushort rtpFirst, ushort rtpLast, int unused1, int unused2)
        {
            var mgr = new AutoPhoneMgr { Address = address, SipPort = sipPort, RtpFirst = rtpFirst, RtpLast = rtpLast };
            new Thread(mgr.EventLoop) { IsBackground = true, Name = "VceNC events" }.Start();
            return mgr;
        }

        void EventLoop()
        {
            foreach (var ev in _events.GetConsumingEnumerable())
                ev();
        }

        /// <summary>
        /// Raises an event later, on the engine's event thread, in the order posted.
        /// </summary>
        internal void Post(Action ev)
        {
            try { _events.Add(ev); }
            catch (InvalidOperationException) { } // stopped: no more events
        }

        public AutoPhone CreatePhone(string user)
        {
            var phone = new AutoPhone(this, user);
            lock (_phones)
                _phones.Add(phone);
            return phone;
        }

        public AutoPhone[] Phones
        {
            get { lock (_phones) return _phones.ToArray(); }
        }

        internal void Remove(AutoPhone phone)
        {
            lock (_phones)
                _phones.Remove(phone);
        }

        /// <summary>
        /// Music boxes are the engine's, by name: a queue keeps playing its box after it swaps its
        /// phone for one with a new number.
        /// </summary>
        internal void SetMusicBox(string name, List<string> files)
        {
            lock (_music_boxes)
                if (files == null)
                    _music_boxes.Remove(name);
                else
                    _music_boxes[name] = new List<string>(files);
        }

        public List<string> MusicBox(string name)
        {
            lock (_music_boxes)
                return _music_boxes.TryGetValue(name, out var files) ? files : null;
        }

        public void CacheFile(string file)
        {
            lock (CachedFiles)
                CachedFiles.Add(file);
        }

        public void CacheFiles(string dir, string mask, bool recursive)
        {
            if (!Directory.Exists(dir))
                return;
            foreach (var f in Directory.GetFiles(dir, mask, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                CacheFile(f);
        }

        public void Stop()
        {
            Stopped = true;
            _events.CompleteAdding();
        }
    }

    public class AutoPhoneProfile
    {
        public string AuthPassword { get; set; }
        public string AuthUser { get; set; }
        public string DisplayName { get; set; }
        public string SipDomain { get; set; }
        public string PbxHost { get; set; }
        public ushort PbxPort { get; set; }
        public int RegistrationTTL { get; set; }
        public string User { get; set; }
        public string UserAgent { get; set; }
    }

    public class AutoPhone : IDisposable
    {
        readonly List<Call> _calls = new List<Call>();

        internal AutoPhoneMgr Mgr { get; private set; }
        public string Name { get; private set; }
        public AutoPhoneProfile Profile { get; } = new AutoPhoneProfile();
        public bool Registered { get; private set; }
        public bool Disposed { get; private set; }

        public event APNotifyEvent OnRegistered;
        public event APNotifyEvent OnNewCall;

        internal AutoPhone(AutoPhoneMgr mgr, string name)
        {
            Mgr = mgr;
            Name = name;
        }

        public bool CreateMusicBox(string name, List<string> files)
        {
            Mgr.SetMusicBox(name, files);
            return true;
        }

        public void DeleteMusicBox(string name) { Mgr.SetMusicBox(name, null); }

        public void Register() { SetRegistered(true); }
        public void Unregister() { SetRegistered(false); }

        /// <summary>
        /// The registrar answers a round trip later, and the engine raises the answer then.
        /// </summary>
        const int RegistrarRoundTripMs = 20;

        void SetRegistered(bool registered)
        {
            Registered = registered;
            Mgr.Post(() =>
            {
                Thread.Sleep(RegistrarRoundTripMs);
                OnRegistered?.Invoke(this, registered);
            });
        }

        public Call MakeCall()
        {
            return Track(new Call(this, null, null));
        }

        public Call[] Calls
        {
            get { lock (_calls) return _calls.ToArray(); }
        }

        Call Track(Call call)
        {
            lock (_calls)
                _calls.Add(call);
            return call;
        }

        /// <summary>
        /// Host side: a caller reaches this phone. Null while the phone is not registered.
        /// </summary>
        public Call DeliverCall(string callerNumber, string callerName)
        {
            if (!Registered || Disposed)
                return null;
            var call = Track(new Call(this, callerNumber, callerName));
            Mgr.Post(() => OnNewCall?.Invoke(this, call));
            return call;
        }

        public void Dispose()
        {
            Disposed = true;
            Mgr.Remove(this);
        }
    }

    public class Call : IDisposable
    {
        public enum CallState { Idle, Offered, Ringing, Established, Terminated }

        public class Failure
        {
            public int code;
            public string text;
            public Failure(int code, string text) { this.code = code; this.text = text; }
        }

        public class Dtmf
        {
            public char code;
            public int duration;
            public Dtmf(char code, int duration) { this.code = code; this.duration = duration; }
        }

        public class CallInfo
        {
            public string PeerUser { get; internal set; }
            public string PeerDispName { get; internal set; }
        }

        static int _last_prompt_id;

        /// <summary>The PBX learns of a hand-over this long after the engine's event (the plug-in's rounds are 50 ms apart).</summary>
        const int PbxRoundTripMs = 100;

        readonly AutoPhone _phone;

        // The PBX's view: the PBX call this dialog is in, its two legs, and the PBX call the
        // engine has left to its far parties (joined or transferred) until the host hangs it up.
        PbxCall _pbx;
        PbxCall.Leg _own, _peer;
        PbxCall _left;
        string _hand_over_to;
        int _hand_over_status;
        Failure _transfer_refusal;

        public string CallGUID { get; } = Guid.NewGuid().ToString();
        public CallInfo Info { get; } = new CallInfo();
        public string From { get; set; }
        public bool Incoming { get; private set; }
        public CallState State { get; private set; }
        public Failure EndedWith { get; private set; }

        // What the plug-in asked of this call.
        public string Dialled { get; private set; }
        public List<string[]> PlayedForeground { get; } = new List<string[]>();
        public List<string[]> PlayedBackground { get; } = new List<string[]>();
        public int AudioStops { get; private set; }
        public List<string> Transfers { get; } = new List<string>();
        public Call JoinedWith { get; private set; }
        public Dictionary<string, string> AttachedData { get; } = new Dictionary<string, string>();
        public string RecordingFile { get; private set; }
        public bool Recording { get; private set; }

        public event CallNotifyEvent OnEstablished;
        public event CallNotifyEvent OnTerminated;
        public event CallNotifyEvent OnTransferFailed;
        public event CallNotifyEvent OnAudioPlayed;
        public event CallNotifyEvent OnDTMF;
        public event CallNotifyEvent OnRinging;

        internal Call(AutoPhone phone, string peerUser, string peerName)
        {
            _phone = phone;
            Incoming = peerUser != null;
            Info.PeerUser = peerUser;
            Info.PeerDispName = peerName;
            State = Incoming ? CallState.Offered : CallState.Idle;
        }

        /// <summary>
        /// Every change of the call's state passes here: the place where the PBX side of a call
        /// leg would be reported.
        /// </summary>
        void Enter(CallState state, CallNotifyEvent ev, object arg)
        {
            lock (this)
            {
                if (State == CallState.Terminated)
                    return;
                State = state;
                if (state == CallState.Terminated)
                    EndedWith = (Failure)arg;
                ReportToPbx(state);
            }
            Raise(ev, arg);
        }

        /// <summary>
        /// The PBX's records of the legs, written before the engine's event is raised: an answered
        /// incoming call is the caller's leg and this phone's; a dialled call is this phone's leg
        /// and the dialled party's, ringing, with the URI's tag; the end of the dialog drops
        /// this phone's leg and, unless the call was handed over (join, transfer), the peer's.
        /// A call handed over keeps this phone's leg until the PBX has learnt of the hand-over,
        /// a round trip after the engine's own event.
        /// </summary>
        void ReportToPbx(CallState state)
        {
            switch (state)
            {
                case CallState.Ringing:
                    _pbx = new PbxCall();
                    _own = _pbx.Add(_phone.Name, PbxCall.Dialing, AttachedData);
                    _peer = _pbx.Add(UriUser(Dialled), PbxCall.Ringing, UriTag(Dialled));
                    break;
                case CallState.Established:
                    if (_pbx == null)
                    {
                        _pbx = new PbxCall();
                        _peer = _pbx.Add(Info.PeerUser, PbxCall.Connected, null);
                        _own = _pbx.Add(_phone.Name, PbxCall.Connected, AttachedData);
                    }
                    else
                    {
                        _peer.SetStatus(PbxCall.Connected);
                        _own.SetStatus(PbxCall.Connected);
                    }
                    break;
                case CallState.Terminated:
                    if (_pbx == null)
                        break;
                    if (_hand_over_to != null)
                    {
                        _pbx.Add(_hand_over_to, _hand_over_status, null);
                        _left = _pbx;
                        var (pbx, own) = (_pbx, _own);
                        Task.Delay(PbxRoundTripMs).ContinueWith(t => pbx.Remove(own));
                        break;
                    }
                    _pbx.Remove(_peer);
                    _pbx.Remove(_own);
                    break;
            }
        }

        static string UriUser(string uri)
        {
            int at = uri.IndexOf('@'), start = uri.IndexOf("sip:") + 4;
            return at > start ? uri.Substring(start, at - start) : uri;
        }

        static Dictionary<string, string> UriTag(string uri)
        {
            var tag = uri.TrimEnd('>').Split(';').Skip(1).Select(p => p.Split('=')).FirstOrDefault(p => p.Length == 2 && p[0].StartsWith("tag"));
            return tag == null ? null : new Dictionary<string, string> { { tag[0], tag[1] } };
        }

        void Raise(CallNotifyEvent ev, object arg)
        {
            _phone.Mgr.Post(() => ev?.Invoke(this, arg));
        }

        bool Live { get { return State != CallState.Terminated; } }

        public CallInfo GetCallInfo() { return Info; }

        public void Answer()
        {
            if (Incoming && State == CallState.Offered)
                Enter(CallState.Established, OnEstablished, null);
        }

        public bool Reject(int code, string text)
        {
            if (!Live)
                return false;
            Enter(CallState.Terminated, OnTerminated, new Failure(code, text));
            return true;
        }

        public bool Dial(string uri)
        {
            if (Incoming || State != CallState.Idle || !_phone.Registered)
                return false;
            Dialled = uri;
            Enter(CallState.Ringing, OnRinging, null);
            return true;
        }

        /// <summary>
        /// No media here: a prompt not looped has played as soon as it starts.
        /// </summary>
        public int PlayForeground(string[] files, bool loop)
        {
            int id = Interlocked.Increment(ref _last_prompt_id);
            lock (PlayedForeground)
                PlayedForeground.Add(files);
            if (!loop && Live)
                Raise(OnAudioPlayed, id);
            return id;
        }

        public void PlayBackground(string[] files, bool loop)
        {
            lock (PlayedBackground)
                PlayedBackground.Add(files);
        }

        public void StopAudio() { AudioStops++; }

        /// <summary>
        /// A blind transfer: the call leaves the engine, ending with 202 as an accepted transfer,
        /// unless the PBX refuses it (RefuseTransfers): the call then stays as it was.
        /// </summary>
        public void Transfer(string uri)
        {
            lock (Transfers)
                Transfers.Add(uri);
            if (Live && _transfer_refusal == null)
            {
                HandOver(UriUser(uri), PbxCall.Ringing);
                Enter(CallState.Terminated, OnTerminated, new Failure(202, "Transferred"));
            }
            else
                Raise(OnTransferFailed, Live ? _transfer_refusal : new Failure(481, "Call does not exist"));
        }

        /// <summary>
        /// Joins the two parties and leaves both legs, each ending with 202.
        /// </summary>
        public void Join(Call other)
        {
            JoinedWith = other;
            other.JoinedWith = this;
            // The other call's far party takes its place in this call's PBX call.
            if (other._peer != null)
                HandOver(other._peer.Number, PbxCall.Connected);
            Enter(CallState.Terminated, OnTerminated, new Failure(202, "Joined"));
            other.Enter(CallState.Terminated, other.OnTerminated, new Failure(202, "Joined"));
            other._left = _left;
        }

        void HandOver(string number, int status)
        {
            lock (this)
            {
                _hand_over_to = number;
                _hand_over_status = status;
            }
        }

        /// <summary>
        /// Kept on this phone's leg of the PBX call, as the PBX keeps it with the connection.
        /// </summary>
        public void SetAttachedData(string key, string value)
        {
            lock (AttachedData)
                AttachedData[key] = value;
            lock (this)
                if (Live && _own != null)
                    _own.Set(key, value);
        }

        public bool StartRecording(string file)
        {
            if (State != CallState.Established)
                return false;
            RecordingFile = file;
            Recording = true;
            return true;
        }

        public void StopRecording() { Recording = false; }

        public void Dispose() { }

        // Host side: the far end of the call.

        /// <summary>The far end answers a call this phone placed.</summary>
        public void RemoteAnswer()
        {
            if (!Incoming && State == CallState.Ringing)
                Enter(CallState.Established, OnEstablished, null);
        }

        /// <summary>The PBX refuses this call's transfers from now on, e.g. 404 Not Found.</summary>
        public void RefuseTransfers(int code, string text) { _transfer_refusal = new Failure(code, text); }

        /// <summary>The far end refuses a call this phone placed, e.g. 486 Busy Here.</summary>
        public void RemoteRefuse(int code, string text)
        {
            if (!Incoming && State == CallState.Ringing)
                Enter(CallState.Terminated, OnTerminated, new Failure(code, text));
        }

        /// <summary>
        /// The far end hangs up; after a join or a transfer, the parties the engine left talking
        /// in the PBX hang up.
        /// </summary>
        public void RemoteHangUp()
        {
            if (Live)
                Enter(CallState.Terminated, OnTerminated, new Failure(200, "Hang up"));
            else
                lock (this)
                    _left?.End();
        }

        /// <summary>The far end presses a key.</summary>
        public void RemotePress(char key, int duration = 100)
        {
            if (State == CallState.Established)
                Raise(OnDTMF, new Dtmf(key, duration));
        }
    }

    /// <summary>
    /// One call as the PBX reports it: each leg is a CONNECTION record in the configuration store
    /// (callid, legid, dnid of the leg's owner or extnumber for a party with no DN, statusEvent,
    /// chid, and the attached data as further fields), written through the store's generic
    /// parameter-list functions. The store's commit tells its listeners, so the configuration
    /// library reports each leg inserted, changed or deleted.
    /// </summary>
    sealed class PbxCall
    {
        internal const int Dialing = 2, Ringing = 3, Connected = 4;

        static int _last_id;

        readonly List<Leg> _legs = new List<Leg>();
        int _last_leg;

        internal int Id { get; } = Interlocked.Increment(ref _last_id);

        internal Leg Add(string number, int status, Dictionary<string, string> data)
        {
            lock (this)
            {
                var leg = new Leg(this, ++_last_leg, number, status, data);
                _legs.Add(leg);
                return leg;
            }
        }

        internal void Remove(Leg leg)
        {
            lock (this)
                if (leg != null && _legs.Remove(leg))
                    leg.Delete();
        }

        /// <summary>The PBX ends the call: every leg left goes.</summary>
        internal void End()
        {
            lock (this)
            {
                foreach (var leg in _legs)
                    leg.Delete();
                _legs.Clear();
            }
        }

        internal sealed class Leg
        {
            readonly PbxCall _call;
            IntPtr _rec;

            internal string Number { get; }

            internal Leg(PbxCall call, int id, string number, int status, Dictionary<string, string> data)
            {
                _call = call;
                Number = number ?? "";
                _rec = construct_WParamListHolder(IntPtr.Zero);
                set_paramlist_int32(_rec, "callid", (uint)call.Id);
                set_paramlist_int32(_rec, "legid", (uint)id);
                set_paramlist_string(_rec, "chid", "pbx-" + call.Id);
                var dn = number == null ? null : SOLLAVEX.Configuration.PhoneSystem.Root.GetDNByNumber(number);
                set_paramlist_int32(_rec, "dnid", dn == null ? 0 : (uint)dn.ID);
                if (dn == null)
                    set_paramlist_string(_rec, "extnumber", Number);
                set_paramlist_int32(_rec, "statusEvent", (uint)status);
                if (data != null)
                    lock (data)
                        foreach (var kv in data)
                            set_paramlist_string(_rec, kv.Key, kv.Value);
                update_object(_rec, "CONNECTION", "ID");
            }

            internal void SetStatus(int status)
            {
                lock (_call)
                    if (_rec != IntPtr.Zero)
                    {
                        set_paramlist_int32(_rec, "statusEvent", (uint)status);
                        update_object(_rec, "CONNECTION", "ID");
                    }
            }

            internal void Set(string name, string value)
            {
                lock (_call)
                    if (_rec != IntPtr.Zero)
                    {
                        set_paramlist_string(_rec, name, value);
                        update_object(_rec, "CONNECTION", "ID");
                    }
            }

            internal void Delete()
            {
                if (_rec == IntPtr.Zero)
                    return;
                delete_object(_rec, "CONNECTION", "ID");
                destruct_WParamListHolder(_rec);
                _rec = IntPtr.Zero;
            }
        }

        const string Store = "tcxpscom_native";

        [DllImport(Store, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_WParamListHolder(IntPtr original);
        [DllImport(Store, CallingConvention = CallingConvention.Cdecl)]
        static extern void destruct_WParamListHolder(IntPtr obj);
        [DllImport(Store, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern void set_paramlist_int32(IntPtr obj, string name, uint data);
        [DllImport(Store, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern void set_paramlist_string(IntPtr obj, string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string utf8);
        [DllImport(Store, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool update_object(IntPtr obj, string classname, string idfield);
        [DllImport(Store, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool delete_object(IntPtr obj, string classname, string idfield);
    }
}
