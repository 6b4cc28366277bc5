/*
 * Hosts the queue manager: Initialize loads configuration, adds a file log, creates the SIP host
 * from global parameters, hands it to the dialer, and starts one background worker plus license
 * and VAD helpers. The worker caches prompt files, subscribes to DN changes, then loops, building
 * queues from configuration when none exist, running scheduled tasks, reporting state about every
 * 30 seconds and sleeping on a Waiter. Configuration events create, reconfigure or remove CallsQ
 * objects through Globals. Stop proceeds only on its first call; it stops the helpers and queues,
 * signals the worker through the shared mExit event, waits for it, then shuts down the object
 * model, call tracking and logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using SOLLAVEX.Configuration;
using VceNC;

namespace QMgrPlugIn
{
    public class VCEHostPlugIn
    {
        /// <summary>
        /// The thread and event are static, so all instances share one worker; a second
        /// Thread.Start throws ThreadStateException, so Initialize can succeed only once per
        /// process.
        /// </summary>
        private static readonly Thread thread;
        private static readonly EventWaitHandle mExit;
        /// <summary>
        /// 0 while running, 1 from the first Stop onward; written only through
        /// Interlocked.Exchange.
        /// </summary>
        private static int stopped = 0;
        /// <summary>
        /// Set in Initialize; CreatePhone, CacheFiles and the worker all rely on it being set
        /// first.
        /// </summary>
        private static AutoPhoneMgr mVCEHost;
       
		#region construction
        static VCEHostPlugIn()
        {            
            thread = new Thread(ThreadFunc);
            // Manual reset keeps the event signalled after Stop sets it, so the worker sees it at
            // every check until the worker itself resets it on exit.
            mExit = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        #endregion

        #region Plugin stuff

		//init plugin
        public bool Initialize(string configFile)
        {
            try
            {
                // Initialize Qmgr configuration
                QCfgMgr.ConfigFile = configFile;

                // Initialize Log
                string log_path = System.IO.Path.Combine(QCfgMgr.AppDataPath, "Data", "Logs");
                // The log channel is added before QCfgMgr.Initialize so that a failure there can
                // still be logged.
                Logging.QLog.AddChannel(
                    new Logging.LogQueue(
                        new Logging.FileChannel(
                        System.IO.Path.Combine(log_path, "BRIVOLIAQueueManager.log"), 10485760,
                        System.IO.Path.Combine(log_path, "Backup")
                        ),
                        Logging.SvrLevel.Low
                    )
                );                                
                // On failure this returns before the SIP host or worker exists.
                if (!QCfgMgr.Initialize())
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.FailedToInit);
                    return false;
                }

                // Extend VCE log
                int sip_log_level = QCfgMgr.GetGlobalParamInt("SYSTEMLOGGINGLEVEL", 1);
                AutoPhoneMgr.SetLogPath(System.IO.Path.Combine(log_path, "vce-resip.log"));
                AutoPhoneMgr.SetLogLevel(sip_log_level);

                //create VCE             
                int rtp_first = QCfgMgr.GetGlobalParamInt("QM_RTPFIRST", 32000);
                int rtp_last = QCfgMgr.GetGlobalParamInt("QM_RTPLAST", 32199);
                mVCEHost = AutoPhoneMgr.Create(
                        QCfgMgr.GetGlobalParam("QM_SIPINTERFACE", "127.0.0.1"),
                        (ushort)QCfgMgr.GetGlobalParamInt("QM_SIPPORT", 5488),
                        (ushort)rtp_first,
                        (ushort)rtp_last,
                        0,
                        0
                );

                // The dialer receives the host before the worker starts using it.
                Dialer.VCEHostPlugin.EntryPoint(mVCEHost, log_path);
                
                thread.Start();  
            }
            catch (Exception)
            {
                throw;
            }
            // Reached only when the try block completes, since the catch rethrows.
            LicenseChecks.Start();
            VadLoader.Start();
            return true;
        }

        //creates sip phone for quueue
        internal static AutoPhone CreatePhone(SOLLAVEX.Configuration.Queue qcfg)
        {
            // A queue without a Password property gets a random GUID, which is saved to
            // configuration and read back, so later registrations reuse the same value.
            string password = qcfg.GetPropertyValue("Password");

            if (password == null)
            {
                qcfg.SetProperty("Password", Guid.NewGuid().ToString(), default(PropertyType), "password");
                qcfg.Save();
                password = qcfg.GetPropertyValue("Password");
            }

            AutoPhone phone = mVCEHost.CreatePhone(qcfg.Number);
            if (phone == null)
            {
                // Failure throws instead of returning null, so callers always get a phone.
                throw new System.Exception(String.Format("Failed to create SIP phone for Queue {0}", qcfg.Number));
            }
            
            AutoPhoneProfile profile = phone.Profile;
            profile.AuthPassword = password;
            profile.AuthUser = qcfg.Number;
            profile.DisplayName = "QM:" + qcfg.Number;

            ushort sip_port = (ushort)Helpers.GetGlobalParameter("SIPPORT", 5060);
            profile.SipDomain = "127.0.0.1";
            if (sip_port != 5060) profile.SipDomain += ":" + sip_port.ToString();
            
            profile.PbxHost = "127.0.0.1";
            profile.PbxPort = sip_port;
            profile.RegistrationTTL = 300;
            profile.User = qcfg.Number;
            profile.UserAgent = "BRIVOLIA Queue Manager (q=" + qcfg.Number + ")";
    
            return phone;
        }

        //cache prompts sent as parameter
        public static void CacheFiles(string[] file_names)
        {
            // A null array is ignored; otherwise each name is cached in order.
            if (file_names == null) return;

            for (int i = 0; i < file_names.Length; i++)
            {
                mVCEHost.CacheFile(file_names[i]);
            }
        }
		
		#endregion

        #region 2. Module Execution Interface

        /// <summary>
        /// Becomes true as soon as Stop begins, not when it finishes.
        /// </summary>
        public bool IsStopped { get { return stopped != 0; } }
        
		//stop plugin
        public void Stop()
        {
            // Exchange returns the old value, so only the first caller proceeds; repeated or
            // concurrent calls return at once.
            if (Interlocked.Exchange(ref stopped, 1) != 0) return ;

            VadLoader.Stop();
            LicenseChecks.Stop();
            Dialer.VCEHostPlugin.StopPlugin();

            try
            {
                Logging.QLog.Print(Logging.LogEntry.Id.PluginStop);
                List<CallsQ> queues = Globals.GetAllQueues();
                try
                {
                    foreach (CallsQ cq in queues)
                    {
                        cq.Stop();
                    }
                    // The DB connection closes only if every queue stops without throwing; an
                    // exception skips the remaining queues and the close, and is logged.
                    Utilities.CloseDBConn();
                }
                catch (Exception ex)
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.Exception, "Plugin:Stop", ex);
                }
            }
            catch (System.Exception) { }

            // The worker resets mExit as its last step, so this loop returns only once the worker
            // has left its loop and stopped the SIP host, or at once when the worker never ran.
            mExit.Set();
            while (mExit.WaitOne(0) && thread.IsAlive)
                Thread.Sleep(100);

            try
            {
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Disconnecting Object Model");
                // The object model is disconnected only after the worker has finished, since the
                // worker reads configuration through it.
                PhoneSystem.Root.Disconnect();
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Object Model disconnected");
            }
            catch (System.Exception) { }

			QCallTrack.Stop();
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Queue Manager Service stopped");            
            // Logging stops last so that all earlier prints still reach the channel.
            Logging.QLog.Stop();
        }
        
        #endregion

        #region ThreadedFunc

		//func of main thread
        static void ThreadFunc()
        {
            Logging.QLog.Print(Logging.LogEntry.Id.ThreadStarts, "Main processing");

            // The poll processor runs for the worker's lifetime and is stopped after the loop
            // ends.
            PollProcessor.Start();

            //Re-cache all phrases
            string num_0 = PromptBuilder.GetPrompt(null, "NUM_0");
            // Caches every file in the folder that holds the NUM_0 prompt; the individual files
            // below are then cached one by one.
            mVCEHost.CacheFiles(System.IO.Path.GetDirectoryName(num_0), "*.*", false);

            //Additional
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "CANCELLED"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "CALLTRAN_FAILED"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "CB_REQ"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "CB_CONFIRM"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "CB_BYE"));

            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "NUMBER_ENT"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "PLSENTER"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "PLSHOLD"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "ONHOLD"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "THENPRESPND"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "PLSWAITLOCATE"));

            //VIP prompts
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "YOUR_AT_POSITION"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "QUEUE_TOBE_CONNECTED"));
            mVCEHost.CacheFile(PromptBuilder.GetPrompt(null, "QUEUE_UNATT"));

            //monitor everything related to the queue objects.
            //the event comes when a new queue has been created/updated or deleted
            QCfgMgr.MonitorOM("DN", On_OM_Notification);
            
            Waiter waiter = new Waiter();
                        
            DateTime last_report = DateTime.UtcNow;

            // Stop is noticed only here, so a pass already sleeping in waiter.Wait finishes that
            // sleep first.
            while (!mExit.WaitOne(50))
            {
                try
                {
                    UpdateQueues();
                    Scheduler.ProcessTasks();

                    //print report every 30 sec
                    if ((DateTime.UtcNow - last_report).TotalSeconds > 30)
                    {
                        last_report = DateTime.UtcNow;
                        PrintReport();
                    }

                    // Reset each pass because AddWaitingHandles only ever lowers WaitTime and Wait
                    // empties the handle list; the scheduler re-adds its handles, and with none
                    // added the sleep lasts 10 seconds.
                    waiter.WaitTime = 10000;
                    Scheduler.SetWaiter(waiter);
                    waiter.Wait();
                }
                catch (SOLLAVEX.Configuration.Exceptions.PhoneSystemException ex)
                {
                    // An object-model failure empties the queue and agent lists, so the next pass
                    // of UpdateQueues sees zero queues and rebuilds them all from configuration.
                    Logging.QLog.Print(Logging.LogEntry.Id.Exception, "MainThread - OM", ex);
                    Cleanup();
                }
                catch (Exception ex)
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.Exception, "MainThread", ex);
                }
            }
            PollProcessor.Stop();
            Logging.QLog.Print(Logging.LogEntry.Id.ThreadStops, "Main processing");
            // The worker stops the SIP host itself; resetting mExit last is the signal that Stop's
            // wait loop watches for.
            mVCEHost.Stop();
            mExit.Reset();
        }

        /// <summary>
        /// Errors are ignored per queue so that one failing queue does not block removal of the
        /// rest; agents are removed after queues.
        /// </summary>
        private static void Cleanup()
        {
            try
            {
                Logging.QLog.Print(Logging.LogEntry.Id.FailedToConnectOM, "Stopping all queues");
                List<CallsQ> queues = Globals.GetAllQueues();
                foreach (CallsQ cq in queues)
                {
                    try
                    {
                        cq.Stop();
                        Globals.RemoveQueue(cq.UID);
                    }
                    catch (Exception) { }
                }

                List<Agent> agents = Globals.GetAllAgents();
                foreach (Agent ag in agents)
                {
                    Globals.RemoveAgent(ag.UID);
                }
            }
            catch (Exception) { }            
        }

        /// <summary>
        /// Acts only when no queues exist, that is at startup or after Cleanup; otherwise changes
        /// arrive through On_DN_Event.
        /// </summary>
        private static void UpdateQueues()
        {
            try
            {
                //instantiate new queues found in the DB
                if (Globals.GetQueueCount() == 0)
                {
                    SOLLAVEX.Configuration.Queue[] qs = QCfgMgr.GetQCfgs();

                    List<CallsQ> newly_created = new List<CallsQ>();

                    foreach (SOLLAVEX.Configuration.Queue q in qs)
                    {
                        try
                        {
                            // A queue that fails to build is logged and skipped, and the others
                            // are still created.
                            newly_created.Add(Globals.CreateQueue(q));
                            QCfgMgr.MonitorDNCfg(q, On_DN_Event);
                        }
                        catch (Exception ex)
                        {
                            Logging.QLog.Print(Logging.LogEntry.Id.Exception, "UpdateQueues", ex.Message);
                        }
                    }

                    // Initialize runs only after every queue has been created and its DN
                    // monitored.
                    foreach (CallsQ cq in newly_created)
                        cq.Initialize();
                }
            }
            catch (Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "UpdateQueues", ex.Message);
            }
        }

        //print some statistics
        private static void PrintReport()
        {
            try
            {
                StringBuilder strb_rep = new StringBuilder(8192);
                List<CallsQ> queues = Globals.GetAllQueues();
                strb_rep.AppendLine("Current state report:");
                strb_rep.AppendLine("== Queues:");
                foreach (CallsQ cq in queues)
                {
                    cq.PrintReport(strb_rep);
                }
                strb_rep.AppendLine("== Agents:");

                List<Agent> agents = Globals.GetAllAgents();
                foreach (Agent ag in agents)
                {
                    ag.PrintReport(strb_rep);
                }
                Logging.QLog.Print(Logging.LogEntry.Id.Statistics, strb_rep.ToString());                
            }
            catch (Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "PrintReport", ex);
            }
        }

        //event of new queue creation
        private static void On_OM_Notification(Record_Action act, string entity, Object cfg_obj, int rec_id)
        {
            // Drops notifications for other entities and for DNs that are not queues.
            if (entity == "DN" && cfg_obj is SOLLAVEX.Configuration.Queue)
            {
                On_DN_Event(act, cfg_obj as DN);
            }
        }

        private static void On_DN_Event(Record_Action act, DN dn)
        {
            //delete unwatched DN if it is a Queue
            if (act == Record_Action.Delete)
            {
                // Looks up by the DN object's hash first and falls back to its number when that
                // finds nothing.
                CallsQ q = Globals.Queue(dn.GetHashCode());
                if (q == null) q = Globals.FindQueueByDNNumber(dn.Number);

                if (q != null)
                {
                    q.Stop();
                    Globals.RemoveQueue(q.UID);
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, String.Format("Deleting queue: Queue {0} has been removed", q.ToString()));
                }
                else
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, String.Format("Deleting queue: can not find Queue {0} (hash = {1})", dn.Number, dn.GetHashCode()));
                }
                return;
            }

            SOLLAVEX.Configuration.Queue newQ = dn as SOLLAVEX.Configuration.Queue;
            if (newQ == null) return;
            
            //Insert or Update, find queue there and re-init it, or create a new q if queue not found
            switch (act)
            {
                case Record_Action.Insert:
                case Record_Action.Update:
                    // Insert and Update are treated alike: a missing queue is created, monitored
                    // and initialized, then UpdateConfig applies the new settings to new and
                    // existing queues alike.
                    CallsQ cq = Globals.Queue(dn.GetHashCode());
                    if (cq == null)
                    {
                        cq = Globals.CreateQueue(newQ);                        
                        // If creation yields null, nothing is monitored or initialized.
                        if (cq == null) return;
                        QCfgMgr.MonitorDNCfg(dn, On_DN_Event);
                        cq.Initialize();
                    }
                    cq.UpdateConfig(newQ);
                    break;
            }
        }
		#endregion
    }
}
