/*
 * Keeps a per-call queue of prompt batches in which only the first entry is playing. The rest wait
 * until OnPromptPlayed reports the id of the playing batch, which then schedules that batch's
 * follow-up action, if any, and starts the next one. Start plays the queue's intro and hold music
 * and begins a repeating timer that announces the caller's queue position; Stop cancels that timer
 * and halts playback. All queue changes happen under a lock on the queue list.
 */
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
    class PromptsPlayer
    {
        class PromptData
        {
            /// <summary>
            /// Id returned by _qc.PlayPrompt once the batch starts; queued batches keep 0 until
            /// they reach the head.
            /// </summary>
            internal int _pid;
            internal Prompt_Info[] _prompts;
            /// <summary>
            /// Run through the scheduler after the batch finishes; null for plain prompts.
            /// </summary>
            internal ScheduledFunc _action;
        }

        private List<PromptData> _prompt_act = new List<PromptData>();
        private QCall _qc;
        private ScheduledTask _announce;

        internal PromptsPlayer(QCall qc)
        {
            _qc = qc;
        }

        internal void PlayPromptAndDo(ScheduledFunc act, params Prompt_Info[] prompts)
        {
            PromptData pd = new PromptData();
            pd._action = act;
            pd._prompts = prompts;
            lock(_prompt_act)
            {
                // When no queued entry carries an action, the queue is dropped, so this batch
                // starts at once instead of waiting behind plain prompts.
                if (_prompt_act.All(pdd => pdd._action == null))
                {
                    _prompt_act.Clear();
                }
                if (_prompt_act.Count == 0)
                {
                    pd._pid = _qc.PlayPrompt(prompts);
                    Logging.QLog.Print(Logging.LogEntry.Id.AudioPromptAdded, pd._pid, _qc.ToString(), Helpers.Print(prompts), "are playing");
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.AudioPromptAdded, 0, _qc.ToString(), Helpers.Print(prompts), "spooled");
                }
                _prompt_act.Add(pd);
            }
        }

        internal void PlayPrompt(bool if_empty, params Prompt_Info[] prompts)
        {
            PromptData pd = new PromptData();
            pd._action = null;
            pd._prompts = prompts;
            lock (_prompt_act)
            {
                // With if_empty set, the batch plays only on an empty queue and is otherwise
                // discarded; without it, the batch joins the queue like one from PlayPromptAndDo,
                // but plain queued prompts are not dropped first.
                if (!if_empty || _prompt_act.Count == 0)
                {
                    if (_prompt_act.Count == 0)
                    {
                        pd._pid = _qc.PlayPrompt(prompts);
                        Logging.QLog.Print(Logging.LogEntry.Id.AudioPromptAdded, pd._pid, _qc.ToString(), Helpers.Print(prompts), "are playing");
                    }
                    else
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.AudioPromptAdded, 0, _qc.ToString(), Helpers.Print(prompts), "spooled");
                    }
                    _prompt_act.Add(pd);
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.AudioPromptAdded, 0, _qc.ToString(), Helpers.Print(prompts), "are skipped");
                }
            }
        }

        internal void OnPromptPlayed(int pid)
        {
            Logging.QLog.Print(Logging.LogEntry.Id.AudioPlayed, pid, _qc.ToString());
            lock(_prompt_act)
            {
                PromptData pd = null;
                // Entries ahead of the matching one are removed unplayed along with their actions;
                // if no entry has this pid, the whole queue is emptied and nothing further starts.
                while (_prompt_act.Count > 0)
                {
                    pd = _prompt_act[0];
                    _prompt_act.RemoveAt(0);
                    if (pd._pid == pid)
                    {
                        break;
                    }
                    pd = null;
                }
                if (pd == null)
                {
                    return; // not found
                }

                if (pd._action != null)
                {
                    Scheduler.AddImmediateTask(pd._action);
                }

                if (_prompt_act.Count > 0)
                {
                    // play next!
                    _prompt_act[0]._pid = _qc.PlayPrompt(_prompt_act[0]._prompts);
                    Logging.QLog.Print(Logging.LogEntry.Id.AudioPlaying, _prompt_act[0]._pid, _qc.ToString(), Helpers.Print(_prompt_act[0]._prompts));
                }
            }
        }

        internal void Start()
        {
            CallsQ cq = _qc.OwnerQueue;
            // schedule welcoming message (needed since asterisk can put call back to queue if login was not successfull, so we can play welcoming again)
            if (cq.QCfg.EnableIntro)
            {
                string prompt = cq.QCfg.IntroFile;
                Prompt_Info[] pl = { new Prompt_Info(prompt, true) };
                // With PlayFullIntroPrompt the intro is queued with an action, so
                // OnIntroPromptPlayed runs when it ends and later prompts wait behind it.
                if (cq.PlayFullIntroPrompt)
                {
                    PlayPromptAndDo(() => { _qc.OnIntroPromptPlayed(); }, pl);
                }
                else
                {
                    PlayPrompt(false, pl);
                }
            }

            // if any announce respectively
            _qc.PlayMusic();

            Reschedule(cq);
        }

        internal void Stop()
        {
            if (_announce != null)
                Scheduler.CancelScheduledTask(_announce);

            // Playback is stopped only when a batch is queued; the queue itself is left as is and
            // the call reference is dropped.
            if (_prompt_act.Count > 0)
            {
                _qc.StopPlaying(true, true);
            }
            _qc = null;
        }

        internal void PlayAnnouncement()
        {
            // Runs from the timer: speaks the position only when the queue enables it and the call
            // is in the main menu and ready for polling, then always schedules the next run.
            CallsQ cq = _qc.OwnerQueue;
            // play position announcement if required
            if (cq.QCfg.AnnounceQueuePosition && _qc.IsInMainMenu && _qc.IsReadyForPolling)
            {
                int pos = cq.GetCallPosition(_qc);
                if (pos >= 0)
                {
                    // A waiting call's position starts with 1; a call being polled has the number of waiting calls ahead of it, so one is added.
                    var pl = new Prompt_Info[] { "YOUR_AT_POSITION", (pos + (_qc.IsWaiting ? 0 : 1)), "QUEUE_TOBE_CONNECTED" };
                    // if_empty is true, so an announcement is dropped rather than queued when
                    // anything else is pending.
                    PlayPrompt(true, pl);
                }
            }

            Reschedule(cq);
        }

        /// <summary>
        /// Cancels any pending announcement first so only one is ever scheduled. The interval is in
        /// seconds with a floor of 10: 5 becomes 10000 ms, 30 becomes 30000 ms.
        /// </summary>
        private void Reschedule(CallsQ cq)
        {
            if (_announce != null)
                Scheduler.CancelScheduledTask(_announce);

            // reschedule
            ushort interval = cq.QCfg.AnnouncementInterval;

            // at least 10 seconds
            if (interval < 10)
                interval = 10;

            _announce = Scheduler.ScheduleTaskIn(PlayAnnouncement, (uint)(interval * 1000));
        }
    }
}
