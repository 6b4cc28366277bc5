/*
 * Add-on view of one queued QCall. It forwards commands such as answer, prompts, transfer,
 * recording and drop to the call, and relays the call's notifications as public events. The
 * constructor subscribes a handler to each of six QCall events, and Dispose removes them and
 * clears the references. After that, members that reach the call fail. CallQueue reads
 * RemovedFromQueue back after OnNewQueueCall to learn whether a handler took the call.
 */
using QMgrPlugIn;
using System;
using VceNC;

namespace QMgrExtendAPI
{
    public class QueueCall : IDisposable
    {
        private QCall _call;
        private CallQueue _owner_cq;
        private bool disposedValue;

        public String CallerNumber { get { return _call.CallerNum; } }
        public String CallerName { get { return _call.CallerName; } }
        public CallQueue OwningQueue { get { return _owner_cq; } }
        public String CallID { get { return _call.InCallGUID; } }
        public DateTime CallStartTime { get { return _call.StartedAt; } }
        public QCall.QCallState State { get { return _call.State; } }
        public String[] PlayingFiles { get { return new String[0]; } }
        /// <summary>
        /// Set only by TakeCallOutOfQueue and PutCallBackInQueue.
        /// </summary>
        public Boolean RemovedFromQueue { get; private set; }

        /// <summary>
        /// RecordCall and StopRecording guard against a null result from this same call.
        /// </summary>
        public Call GetEngineCallObject()
        {
            return _call.GetIncomingCall();
        }

        public void TakeCallOutOfQueue()
        {
            // While the call is out of the queue its DtmfMenu ignores key presses; calls without a
            // menu skip this step.
            if (_call.DtmfMenu != null)
            {
                _call.DtmfMenu.IgnoreDTMF = true;
            }

            this.RemovedFromQueue = true;
        }

        public void PutCallBackInQueue(CallQueue cq)
        {
            if (_call.DtmfMenu != null)
            {
                // Re-enables the menu's DTMF input that TakeCallOutOfQueue turned off.
                _call.DtmfMenu.IgnoreDTMF = false;
            }

            this.RemovedFromQueue = false;
        }

        public void AnswerCall()
        {
            _call.Answer();
        }

        public Int32 PlayPrompt(String filename)
        {
            return _call.PlayPrompt(new Prompt_Info(filename, true));
        }

        public Int32 PlayPrompts(String[] file_names)
        {
            // Returns -1 without touching the call when there is nothing to play; otherwise all
            // names go to a single PlayPrompt call, in array order.
            if (file_names == null || file_names.Length == 0)
                return -1;
            var pis = new Prompt_Info[file_names.Length];
            for (Int32 i = 0; i < file_names.Length; ++i)
            {
                pis[i] = new Prompt_Info(file_names[i], true);
            }

            return _call.PlayPrompt(pis);
        }

        public void StopPlayback()
        {
            _call.StopPlaying(true, true);
        }

        public void Transfer(String number)
        {
            _call.TransferToNumber(number);
        }

        /// <summary>Start recording a call to file with specified name</summary>
        /// <param name="filename">File name for conversation recording, for example c:\recordings\call_conversation.wav</param>
        public Boolean RecordCall(String filename)
        {
            Call c = _call.GetIncomingCall();
            // False when there is no engine call object, as well as when StartRecording reports
            // failure.
            return c?.StartRecording(filename) ?? false;
        }

        /// <summary>Stop recording a call</summary>
        public void StopRecording()
        {
            // Does nothing when there is no engine call object.
            _call.GetIncomingCall()?.StopRecording();
        }

        /// <summary>
        /// Drops call with specific reason code
        /// </summary>
        public void DropCall(int reason_code)
        {
            _call.Drop(reason_code);
        }
        /// <summary>
        /// Returns call position in the queue
        /// </summary>
        public Int32 GetWaitingPosition()
        {
            // The position comes from the owning queue's CallsQ, not from the QCall.
            return _owner_cq.GetWaitingPosition(_call);
        }

        /// <summary>
        /// Returns servicing time if call is serviced, null otherwise
        /// </summary>
        public TimeSpan? GetServicingTime()
        {
            if (!_call.ServicingStartTime.HasValue)
                return null;

            // Measured against UtcNow, so ServicingStartTime is taken as a UTC time; a start 90
            // seconds ago gives 00:01:30.
            return DateTime.UtcNow - _call.ServicingStartTime.Value;
        }

        /// <summary>
        /// Each event is raised from the matching QCall notification, on the thread that raises it;
        /// with no subscribers, ?.Invoke does nothing.
        /// </summary>
        public event System.Action OnCallEstablished;
        public event Action<QCall.QCallState> OnStateChanged;
        public event Action<String> OnServicingStarted;
        public event Action<int> OnInboundCallTerminated;
        public event Action<int> OnPromptPlayed;
        public event System.Action<Char, Int32> OnDTMFReceived;

        internal QueueCall(QCall call, CallQueue cq)
        {
            _call = call;
            _owner_cq = cq;
            Subscribe();
        }

        /// <summary>
        /// Must stay in step with Unsubscribe so that Dispose removes all six handlers.
        /// </summary>
        private void Subscribe()
        {
            _call.NotifyEstablished += _call_NotifyEstablished;
            _call.NotifyStateChange += _call_NotifyStateChange;
            _call.NotifyServicingStarted += _call_NotifyServicingStarted;
            _call.NotifyIncallTerminated += _call_NotifyIncallTerminated;
            _call.NotifyAudioPlayed += _call_NotifyAudioPlayed;
            _call.NotifyDTMFReceived += _call_NotifyDTMFReceived;
        }

        private void _call_NotifyEstablished()
        {
            OnCallEstablished?.Invoke();
        }

        private void _call_NotifyStateChange(QCall.QCallState new_state)
        {
            OnStateChanged?.Invoke(new_state);
        }

        private void _call_NotifyServicingStarted(String agents_dn)
        {
            OnServicingStarted?.Invoke(agents_dn);
        }

        private void _call_NotifyIncallTerminated(int reason)
        {
            OnInboundCallTerminated?.Invoke(reason);
        }

        private void _call_NotifyAudioPlayed(int audio_id)
        {
            OnPromptPlayed?.Invoke(audio_id);
        }

        private void _call_NotifyDTMFReceived(char dtmf_code, int duration)
        {
            OnDTMFReceived?.Invoke(dtmf_code, duration);
        }

        private void Unsubscribe()
        {
            this._call.NotifyEstablished -= _call_NotifyEstablished;
            this._call.NotifyStateChange -= _call_NotifyStateChange;
            this._call.NotifyServicingStarted -= _call_NotifyServicingStarted;
            this._call.NotifyIncallTerminated -= _call_NotifyIncallTerminated;
            this._call.NotifyAudioPlayed -= _call_NotifyAudioPlayed;
            this._call.NotifyDTMFReceived -= _call_NotifyDTMFReceived;
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Unsubscribing first stops the QCall from holding this wrapper through its
                    // event delegates.
                    this.Unsubscribe();
                    this._call = null;
                    this._owner_cq = null;
                }
                
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
}
