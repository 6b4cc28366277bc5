/*
 * Defines every loggable event as an Id and binds each one to a composite format string plus an
 * SvrClass and SvrLevel. The static constructor copies the _init array into a dictionary once.
 * Logger then resolves an Id through Entry and renders the caller's arguments through Format.
 * LogQueue filters on the entry's Level, so an entry's level decides which channels ever see it.
 */
using System;
using System.Collections.Generic;

namespace Logging
{
    public class LogEntry
    {
        #region entry part
        /// <summary>
        /// Values run consecutively from 100000, and Logger prints them as the numeric id column.
        /// Inserting a member therefore renumbers every later one in the log output. For example,
        /// PluginStop is 100001, NewQCallIn is 100005 and LastId is 100056.
        /// </summary>
        public enum Id :int
        {
            /* Common entries */
            PluginStart = 100000,
            PluginStop,
            CfgServerRestored,
            CreatingQueue,
            MusicBoxFile,
            /// <summary>
            /// Its template starts at {1}, so callers pass four arguments and the first one is not
            /// printed; fewer than four makes String.Format throw FormatException.
            /// </summary>
            NewQCallIn,
            CDR,
            CallStarted,
            CallTerminated,
            CallStat,
            PollStarted,
            PollingAgents,
            PollRoundStarted,
            PollStopped,
            AgentAnswered,
            AgentIsServicing,
            AgentDoneServicing,
            AgentDroppedBeforeService,
            WaitTimeExpired,
            UserRequestedNoAnswer,
            /// <summary>
            /// {1} is written directly before "registered" with no space, so any prefix passed in
            /// must carry its own trailing space.
            /// </summary>
            QPhoneRegInfo,
            /// <summary>
            /// Needs eight arguments; {7} is printed on the first detail line, ahead of {5} and
            /// {6}.
            /// </summary>
            AgExtnInfo,
            CDRCallTerminated,

            /// <summary>
            /// Takes the plugin name and a message, as passed by QMExtendAPI_impl.LogInfo.
            /// </summary>
            PluginInfo,

            /* critical severity */
            FailedToInit,
            /* error severity */
            FailedToConnectOM,
            UnknownPollingStrategy,
            /// <summary>
            /// Takes a location and a text; the text goes on its own tab-indented line.
            /// </summary>
            Exception,
            /// <summary>
            /// Its template prints {2} before {0} and {1}, so the third argument appears first in
            /// the text.
            /// </summary>
            TransferFailed,
            NoAgentsLoggedIn,
            /// <summary>
            /// Takes the plugin name and a message, as passed by QMExtendAPI_impl.LogError.
            /// </summary>
            PluginError,      

            /* Trace severity */
            ThreadStarts,
            ThreadStops,
            /// <summary>
            /// Needs eight arguments; {7} is printed before {6}, which ends the line in quotes.
            /// </summary>
            CallMonUpdate,
            /// <summary>
            /// Takes four arguments; PollDropCall below takes five.
            /// </summary>
            PollMakeCall,
            PollDropCall,

            GotDTMF,
            AgentPlaced,
            AgentRemoved,
            AgentPhoneStatus,
            AgentState,
            AgentPollCheck,
            RepollQueue,

            /* debug severity*/
            AudioPromptAdded,
            AudioPlaying,
            AudioPlayed,
            CommonDebug,

            DNCfgChanged,
            QCfgChanged,

            /// <summary>
            /// Takes the plugin name and a message, as passed by QMExtendAPI_impl.LogTrace.
            /// </summary>
            PluginTrace,
            
            Statistics,
            QCfgPrint,

            /// <summary>
            /// These four render their arguments joined by commas; QTrackMsg through QTrackMsg3
            /// need two, three, four and five arguments. Logger still adds its usual prefix.
            /// </summary>
            QTrackMsg,
            QTrackMsg1,
            QTrackMsg2,
            QTrackMsg3,
            /// <summary>
            /// Has its own entry with SvrClass.Crit and SvrLevel.High, so Entry(LastId) returns
            /// that entry, not an error.
            /// </summary>
            LastId
        }

        /// <summary>
        /// Maps each Id to its entry and is filled once by the static constructor from _init. Being
        /// keyed on the enum, it orders by numeric value.
        /// </summary>
        static SortedDictionary<Id, LogEntry> entries = new SortedDictionary<Id, LogEntry>();
 
        /// <summary>
        /// Static field initializers run before this body, so entries and _init both exist here.
        /// Add throws ArgumentException on a repeated Id. Listing one Id twice in _init would fail
        /// the type initializer, and every later use of LogEntry would throw
        /// TypeInitializationException.
        /// </summary>
        static LogEntry()    // just initialize map of entries
        {
            foreach( LogEntry entry in _init)
            {
                entries.Add(entry.ID, entry);
            }
        }
        #endregion
        #region  object part
        /// <summary>
        /// Holds one entry per logged Id: a composite format string, plus the SvrClass that Logger
        /// prints and the SvrLevel that LogQueue filters on. Placeholder indexes map by position to
        /// the arguments given to QLog.Print, and the highest index sets the minimum argument
        /// count.
        /// </summary>
        private static LogEntry[] _init = new LogEntry[] {
            new LogEntry( Id.PluginStart,   "** Queue Manager: Plugin initialization Started **" +
                                            "\nModule: {0}",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.PluginStop,	"** Queue Manager: got Plugin Stop command **",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.CfgServerRestored, "** Queue Manager: connection to configuration service is restored **",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.CreatingQueue,	">> Creating ({0}) queue {1}: poll strategy - {2}",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.MusicBoxFile,	"Audio file '{0}' is added as MusicBox {1}",
                                            SvrClass.Inf, SvrLevel.MidLow),
            new LogEntry( Id.NewQCallIn,	"New incoming call to Q:{1} from {2}; qcid={3}",
                                            SvrClass.Inf, SvrLevel.High),
            new LogEntry( Id.CallStarted,   "Call({0}) has been started",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.CallTerminated,	"Call({0}) has been terminated (reason: {1})",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.PollStarted,	"Poll is started for QCID={0}",
                                            SvrClass.Inf, SvrLevel.MidLow),
            new LogEntry( Id.PollingAgents,	"Polling: QCID={0}, agents={1}",
                                            SvrClass.Inf, SvrLevel.Midlle),
            new LogEntry( Id.PollRoundStarted,	"Poll round is started for QCID={0}",
                                            SvrClass.Inf, SvrLevel.MidLow),
            new LogEntry( Id.PollStopped,	"Poll is terminated, reason: {0}, QCID={1}",
                                            SvrClass.Inf, SvrLevel.MidLow),
            new LogEntry( Id.AgentAnswered,	"Agent {0} has answered polling call {1} for QCall({2})",
                                            SvrClass.Inf, SvrLevel.MidLow),
            new LogEntry( Id.AgentIsServicing,	"Agent {0} is servicing call {1}",
                                            SvrClass.Inf, SvrLevel.Midlle),
            new LogEntry( Id.AgentDoneServicing,	"Agent {0} has finished servicing call {1}",
                                            SvrClass.Inf, SvrLevel.Midlle),
            new LogEntry( Id.AgentDroppedBeforeService,	"Agent {0} has dropped call {1} before servicing started",
                                            SvrClass.Inf, SvrLevel.Midlle),
            new LogEntry( Id.WaitTimeExpired,	"WaitInQueue time for Queue {0} is expired for call {1}",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.UserRequestedNoAnswer,	"Caller ({0}) has forced 'Froward to No-Answer destination' action in call {1}",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.QPhoneRegInfo,	"Queue {0} {1}registered at SIP server",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.AgExtnInfo,  	"Agent {0} - Extension configuration:\n" + 
                                            "  Enabled? {1}; Registered? {2}; LoggedIn? {3}; UserStatus: {4}; Current profile: {7}\n" +
                                            "  Serving Qs: {5}\n" + 
                                            "{6}",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.CDRCallTerminated,	"QCall({0}) has finished",
                                            SvrClass.Inf, SvrLevel.MidHi),
            new LogEntry( Id.PluginInfo,	"PlugIn[{0}] INFO: {1}",
                                            SvrClass.Inf, SvrLevel.MidHi),

            new LogEntry( Id.FailedToInit,	"** Failed to initialize Queue Manager **",
                                            SvrClass.Crit, SvrLevel.Highest),
            new LogEntry( Id.FailedToConnectOM,	"Attempt to connect to Configuration Manager has failed: {0}",
                                            SvrClass.Err, SvrLevel.High),
            new LogEntry( Id.UnknownPollingStrategy,	"Unknown polling strategy: {0}",
                                            SvrClass.Err, SvrLevel.High),
            new LogEntry( Id.Exception,	    "Catched exception in '{0}':\n\t{1}",
                                            SvrClass.Err, SvrLevel.High),
            new LogEntry( Id.TransferFailed,"Transfer {2} has failed, reason: {0} {1}",
                                            SvrClass.Err, SvrLevel.High),
            new LogEntry( Id.NoAgentsLoggedIn,	"There's NO logged in agents for the Queue {0}",
                                            SvrClass.Err, SvrLevel.MidHi),
            new LogEntry( Id.PluginError,   "PlugIn[{0}] ERROR: {1}",
                                            SvrClass.Err, SvrLevel.High),

            new LogEntry( Id.ThreadStarts,  "** {0} thread starts **",
                                            SvrClass.Trc, SvrLevel.MidHi),
            new LogEntry( Id.ThreadStops,	"** {0} thread stops **",
                                            SvrClass.Trc, SvrLevel.MidHi),
            new LogEntry( Id.CallMonUpdate,	"Call update({0}): cid={1}, dn={2}, internal={3}, external={4}, ac_stat={5}, leg={7}; att='{6}'",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.PollMakeCall,	"Poll: make call from ({0}) to ({1}); cid: {2}; ({3})",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.PollDropCall,	"Poll: drop call from ({0}) to ({1}); cid: {2}; ({3} {4})",
                                            SvrClass.Trc, SvrLevel.MidLow),

            new LogEntry( Id.GotDTMF,	    "Got DTMF code '{0}' on call {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.AgentPlaced,	"Agent {0} is placed in Queue {1} at position {2}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.AgentRemoved,	"Agent {0} is removed from Queue {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.AgentPhoneStatus,	"Agent's {0} phone is {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.AgentState,	"Agent's {0} state: {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.AgentPollCheck,	"Agent's {0} polling check: {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.RepollQueue,	"Re-poll Queue state: {0}; -{1}",
                                            SvrClass.Trc, SvrLevel.MidLow),

            new LogEntry( Id.AudioPromptAdded,  "Audio (id={0}) prompt(s) {2} {3} for call {1}",
                                            SvrClass.Dbg, SvrLevel.Low),
            new LogEntry( Id.AudioPlaying,  "Audio (id={0}) prompt(s) {2} are playing for call {1}",
                                            SvrClass.Dbg, SvrLevel.Low),
            new LogEntry( Id.AudioPlayed,	"Audio (id={0}) has been played for call {1}",
                                            SvrClass.Dbg, SvrLevel.Low),
            new LogEntry( Id.CommonDebug,	"DBG: {0}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.DNCfgChanged,  "DNCfg: RecID = {0}  [{1}]  DN = {2}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            new LogEntry( Id.QCfgChanged,   "Queue {0} Cfg changed: DN changed: {1}, poll strategycahnged: {2}",
                                            SvrClass.Trc, SvrLevel.MidLow),             
            new LogEntry( Id.PluginTrace,   "PlugIn[{0}] Trace: {1}",
                                            SvrClass.Trc, SvrLevel.MidLow),
            
            new LogEntry( Id.Statistics,	"Statistics:\n{0}",
                                            SvrClass.Stat, SvrLevel.MidLow),
            new LogEntry( Id.QCfgPrint,     "--- Queue configuration:\n{0}",
                                            SvrClass.Stat, SvrLevel.MidLow),

            new LogEntry( Id.QTrackMsg,     "{0},{1}",
                                            SvrClass.Stat, SvrLevel.MidLow),
            new LogEntry( Id.QTrackMsg1,    "{0},{1},{2}",
                                            SvrClass.Stat, SvrLevel.MidLow),
            new LogEntry( Id.QTrackMsg2,    "{0},{1},{2},{3}",
                                            SvrClass.Stat, SvrLevel.MidLow),
            new LogEntry( Id.QTrackMsg3,    "{0},{1},{2},{3},{4}",
                                            SvrClass.Stat, SvrLevel.MidLow),
                                           
            new LogEntry( Id.LastId,	    "Unknown. Should not appear",
                                            SvrClass.Crit, SvrLevel.High),
        };

        /// <summary>
        /// Private, so the only instances are the ones built in _init.
        /// </summary>
        LogEntry( Id id, string f, SvrClass sc, SvrLevel sl)
        {
            ID = id; format = f; severity = new SeverityLevel(sc, sl);
        }
        /// <summary>
        /// Logger prints this value as the class column.
        /// </summary>
        public SvrClass Severity { get { return severity.Class; } }
        /// <summary>
        /// Cast to int, this gives Logger's level column and the value LogQueue.accepts compares.
        /// </summary>
        public SvrLevel Level { get { return severity.Level; } }

        /// <summary>
        /// A format containing {n} needs at least n+1 arguments or String.Format throws
        /// FormatException, while extra arguments are ignored. For example, CallTerminated with "7"
        /// and "timeout" renders as "Call(7) has been terminated (reason: timeout)".
        /// </summary>
        public String Format(object[] args)
        {
            return String.Format( format, args);
        }

        /// <summary>
        /// Throws KeyNotFoundException for any Id not listed in _init. Logger.Print reaches it only
        /// when at least one queue is registered.
        /// </summary>
        public static LogEntry Entry( Id id)
        {
            return entries[id];
        }

        /// <summary>
        /// Read only by the static constructor, as the dictionary key.
        /// </summary>
        private Id ID;
        private string format;
        private SeverityLevel severity;
        #endregion
    }
}
