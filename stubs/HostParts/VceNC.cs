// Stand-in for the host's SIP engine (VceNC), which is not here: it keeps phones, calls and
// music boxes in memory, records what the plug-in asks of each call, and raises the engine's
// events on its own event thread, as an engine would. No media and no SIP on the wire. The
// "host side" members (DeliverCall, Remote*) let a test or a try act as the far end.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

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

        readonly AutoPhone _phone;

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
            }
            Raise(ev, arg);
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
        /// A blind transfer: the call leaves the engine, ending with 202 as an accepted transfer.
        /// </summary>
        public void Transfer(string uri)
        {
            lock (Transfers)
                Transfers.Add(uri);
            if (Live)
                Enter(CallState.Terminated, OnTerminated, new Failure(202, "Transferred"));
            else
                Raise(OnTransferFailed, new Failure(481, "Call does not exist"));
        }

        /// <summary>
        /// Joins the two parties and leaves both legs, each ending with 202.
        /// </summary>
        public void Join(Call other)
        {
            JoinedWith = other;
            other.JoinedWith = this;
            Enter(CallState.Terminated, OnTerminated, new Failure(202, "Joined"));
            other.Enter(CallState.Terminated, other.OnTerminated, new Failure(202, "Joined"));
        }

        public void SetAttachedData(string key, string value)
        {
            lock (AttachedData)
                AttachedData[key] = value;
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

        /// <summary>The far end refuses a call this phone placed, e.g. 486 Busy Here.</summary>
        public void RemoteRefuse(int code, string text)
        {
            if (!Incoming && State == CallState.Ringing)
                Enter(CallState.Terminated, OnTerminated, new Failure(code, text));
        }

        /// <summary>The far end hangs up.</summary>
        public void RemoteHangUp()
        {
            Enter(CallState.Terminated, OnTerminated, new Failure(200, "Hang up"));
        }

        /// <summary>The far end presses a key.</summary>
        public void RemotePress(char key, int duration = 100)
        {
            if (State == CallState.Established)
                Raise(OnDTMF, new Dtmf(key, duration));
        }
    }
}
