/*
 * Builds and runs INSERT statements that record queue calls, agent poll attempts and queue login
 * changes in a PostgreSQL database, and does nothing unless QCfgMgr.IsCCE() is true. Each writer
 * starts a column list and a value list with the id column and DEFAULT, appends one pair per field
 * through the AddValue overloads, closes both with parentheses and formats them into the
 * statement. Text goes in as numbered command parameters, while numbers, flags, times and
 * durations are inlined as literals. All writers share one static connection, opened on demand by
 * OpenDBConn with retries and closed by CloseDBConn. Write failures are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using NpgsqlTypes;
using System.Data;

namespace QMgrPlugIn
{
    internal static class Utilities
    {
        #region WriteRecord

        //Convert value to string and add it to the sequence 
        //(these strings will be joined later)
        private static void AddValue(string name, string val, ref string cols, ref string vals)
        {            
            // Without parameters, text is inlined as an escaped literal: backslashes and single
            // quotes are doubled, so it's becomes E'it''s'. Null becomes DEFAULT, letting the
            // column default apply.
            cols = cols+","+name;
            if (val != null) {
                val = val.Replace("\\", "\\\\").Replace("'", "''");
                vals = vals+",E'"+val+"'";
            } else {
                vals = vals + ",DEFAULT";
            }    
        }

        private static void AddValue(string name, int val, ref string cols, ref string vals)
        {
            cols = cols + "," + name;
            vals = vals+","+val.ToString();    
        }

        private static void AddValue(string name, bool val, ref string cols, ref string vals)
        {
            cols = cols + "," + name;
            vals = vals + (val ? ",TRUE" : ",FALSE");
        }

        /// <summary>
        /// Only year through second reach NpgsqlDateTime, so fractions are dropped (10:15:30.750 is
        /// written as 10:15:30) and the value is quoted as a literal.
        /// </summary>
        private static void AddValue(string name, DateTime val, ref string cols, ref string vals)
        {
            cols = cols + "," + name;
            vals = vals + ",'" + new NpgsqlDateTime(val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, DateTimeKind.Unspecified) + "'";
        }

        /// <summary>
        /// Null, zero and negative durations all become DEFAULT; only positive ones are written as
        /// a quoted interval.
        /// </summary>
        private static void AddValue(string name, TimeSpan? val, ref string cols, ref string vals)
        {
            cols = cols + "," + name;
            if (val.HasValue && val.Value.TotalMilliseconds > 0)
            {
                vals = vals + ",'" + new NpgsqlTimeSpan(val.Value) + "'";
            }
            else
            {
                vals = vals + ",DEFAULT";
            }
        }

        //Add a text value as a command parameter and put its placeholder in the sequence
        private static void AddValue(string name, string val, ref string cols, ref string vals, List<NpgsqlParameter> prms)
        {
            // Null text skips the parameter list and falls to the literal overload, which writes
            // DEFAULT without using up a parameter number.
            if (val == null)
            {
                AddValue(name, val, ref cols, ref vals);
                return;
            }
            // Names come from the list size, so placeholders run p0, p1, ... in append order and
            // stay unique within one statement. Example: in AgentLogInfo with qnum "800", cols
            // becomes "(idcallcent_ag_queuestatus,q_num", vals becomes "(DEFAULT,@p0", and p0
            // holds "800".
            string prm = "p" + prms.Count.ToString();
            cols = cols + "," + name;
            vals = vals + ",@" + prm;
            NpgsqlParameter p = new NpgsqlParameter(prm, NpgsqlDbType.Text);
            p.Value = val;
            prms.Add(p);
        }

        /// <summary>
        /// The non-text overloads ignore prms and inline the value, so every field can be appended
        /// with the same call shape.
        /// </summary>
        private static void AddValue(string name, int val, ref string cols, ref string vals, List<NpgsqlParameter> prms)
        {
            AddValue(name, val, ref cols, ref vals);
        }

        private static void AddValue(string name, bool val, ref string cols, ref string vals, List<NpgsqlParameter> prms)
        {
            AddValue(name, val, ref cols, ref vals);
        }

        private static void AddValue(string name, DateTime val, ref string cols, ref string vals, List<NpgsqlParameter> prms)
        {
            AddValue(name, val, ref cols, ref vals);
        }

        private static void AddValue(string name, TimeSpan? val, ref string cols, ref string vals, List<NpgsqlParameter> prms)
        {
            AddValue(name, val, ref cols, ref vals);
        }

        //write call info in DB (save just one record per incoming call)
        internal static void QueueCallInfo(QCallTrack.Record info)
        {
            // When the check fails, no statement is even built.
            if (!QCfgMgr.IsCCE()) return;

            // The id column leads with DEFAULT so the database assigns the key.
            string cols = "(idcallcent_queuecalls"; //list of columns names
            string vals = "(DEFAULT"; //list of values
            List<NpgsqlParameter> prms = new List<NpgsqlParameter>();
            AddValue("q_num", info.q_num, ref cols, ref vals, prms);
            // Times go to UTC here because the DateTime overload drops the kind and writes the
            // bare fields.
            AddValue("time_start", info.time_start.ToUniversalTime(), ref cols, ref vals, prms);
            AddValue("time_end", info.time_end.ToUniversalTime(), ref cols, ref vals, prms);
            AddValue("ts_waiting", info.ts_waiting, ref cols, ref vals, prms);
            AddValue("ts_polling", info.ts_polling, ref cols, ref vals, prms);
            AddValue("ts_servicing", info.ts_servicing, ref cols, ref vals, prms);
            AddValue("ts_locating", info.ts_locating, ref cols, ref vals, prms);

            AddValue("count_polls", info.count_polls, ref cols, ref vals, prms);
            AddValue("count_dialed", info.count_dialed, ref cols, ref vals, prms);
            AddValue("count_rejected", info.count_rejected, ref cols, ref vals, prms);
            AddValue("count_dials_timed", info.count_dials_timed, ref cols, ref vals, prms);

            // Known reason texts map to codes 1 to 4, and any other text, null included, leaves 0;
            // "MaxWaitTime" gives 3. Both the code and the text are stored.
            int noans_code = 0;
            switch (info.reason_noanswer)
            {
                case "Unknown":
                    noans_code = 1;
                    break;
                case "NoAgents":
                    noans_code = 2;
                    break;
                case "MaxWaitTime":
                    noans_code = 3;
                    break;
                case "UserRequested":
                    noans_code = 4;
                    break;
            }

            AddValue("reason_noanswercode", noans_code, ref cols, ref vals, prms);
            AddValue("reason_failcode", info.reason_fail_code, ref cols, ref vals, prms);
            AddValue("reason_noanswerdesc", info.reason_noanswer, ref cols, ref vals, prms);
            AddValue("reason_faildesc", info.reason_fail, ref cols, ref vals, prms);

            AddValue("call_history_id", info.call_history_id, ref cols, ref vals, prms);
            AddValue("q_cal", info.q_call, ref cols, ref vals, prms);

            AddValue("from_userpart", info.from, ref cols, ref vals, prms);
            AddValue("from_displayname", info.from_disp, ref cols, ref vals, prms);
            AddValue("to_dialednum", info.to_dial, ref cols, ref vals, prms);
            AddValue("to_dn", info.to, ref cols, ref vals, prms);
            AddValue("to_dntype", info.to_type, ref cols, ref vals, prms);

            AddValue("cb_num", info.cb_num, ref cols, ref vals, prms);
            AddValue("call_result", info.result, ref cols, ref vals, prms);

            // Closing both lists makes them fit the "{0} VALUES {1}" pattern.
            cols += ")";
            vals += ")";

            try
            {
                // The connection opens lazily. If OpenDBConn still fails after its retries, the
                // exception lands in the catch below, so this record is lost but the caller
                // carries on.
                if (st_DBConn.State != ConnectionState.Open)
                {
                    OpenDBConn(st_DBConn);
                }                               

                string query = String.Format("insert into callcent_queuecalls {0}\n VALUES {1};\n", cols, vals);
                // The logged statement shows @pN placeholders, not the text values.
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, query);
                using (NpgsqlCommand command = new NpgsqlCommand(query, st_DBConn))
                {
                    // Parameters must be attached before execution so that each @pN placeholder
                    // resolves.
                    foreach (NpgsqlParameter p in prms) command.Parameters.Add(p);
                    command.ExecuteScalar();
                }
            }
            catch (System.Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "QueueCallInfo", ex);
            }
           
        }

        //write call poll process info in the DB
        public static void PollingCallInfo(PollCallRecord info, string QDN)
        {
            // This debug line is printed before the IsCCE check, so it appears even when nothing
            // is written to the database.
            Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, 
                String.Format("Pollling record: Q:{0}; Ag:{1}; Start:{2}; End:{3}; Rejected?: {8}; Reason:{4} '{5}'; phid:{6}; qhid:{7}",
                QDN, info.agent_dn, info.timeStart, info.timeEnd, info.reject_code, info.reject_text, info.poll_chid, info.qcall_chid, info.rejected)
                );            

            if (!QCfgMgr.IsCCE()) return;

            string cols = "(idcallcent_ag_dropped_calls"; //list of columns names
            string vals = "(DEFAULT"; //list of values
            List<NpgsqlParameter> prms = new List<NpgsqlParameter>();

            // The queue number comes from the caller, not from the record.
            AddValue("q_num", QDN, ref cols, ref vals, prms);
            AddValue("ag_num", info.agent_dn, ref cols, ref vals, prms);
            AddValue("time_start", info.timeStart.ToUniversalTime(), ref cols, ref vals, prms);
            AddValue("time_end", info.timeEnd.ToUniversalTime(), ref cols, ref vals, prms);

            AddValue("reason_noanswercode", info.reject_code, ref cols, ref vals, prms);
            AddValue("reason_noanswerdesc", info.reject_text, ref cols, ref vals, prms);

            AddValue("call_history_id", info.poll_chid, ref cols, ref vals, prms);
            AddValue("q_call_history_id", info.qcall_chid, ref cols, ref vals, prms);

            cols += ")";
            vals += ")";

            try
            {                
                if (st_DBConn.State != ConnectionState.Open)
                {
                    OpenDBConn(st_DBConn);
                }
                string query = String.Format("insert into callcent_ag_dropped_calls {0}\n VALUES {1};\n", cols, vals);
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, query);
                using (NpgsqlCommand command = new NpgsqlCommand(query, st_DBConn))
                {
                    foreach (NpgsqlParameter p in prms) command.Parameters.Add(p);
                    command.ExecuteScalar();
                } 
            }
            catch (System.Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "PollCallInfo", ex);
            }

        }

        //write queue login info
        internal static void AgentLogInfo(string qnum, string ag_num, bool is_in)
        {
            if (!QCfgMgr.IsCCE()) return;

            string cols = "(idcallcent_ag_queuestatus"; //list of columns names
            string vals = "(DEFAULT"; //list of values
            List<NpgsqlParameter> prms = new List<NpgsqlParameter>();

            AddValue("q_num", qnum, ref cols, ref vals, prms);
            AddValue("ag_num", ag_num, ref cols, ref vals, prms);
            // The timestamp is taken at write time, in UTC.
            AddValue("timeofupdate", System.DateTime.UtcNow, ref cols, ref vals);

            // An empty qnum stands for all queues: with is_in true and qnum "",
            // is_loggedin_in_queue is FALSE and is_loggedin_in_allqueues is TRUE; with is_in
            // false, both are FALSE.
            AddValue("is_loggedin_in_queue", is_in && qnum.Length > 0, ref cols, ref vals);
            AddValue("is_loggedin_in_allqueues", is_in && qnum.Length == 0, ref cols, ref vals);

            cols += ")";
            vals += ")";

            try
            {
                if (st_DBConn.State != ConnectionState.Open) OpenDBConn(st_DBConn);
                string query = String.Format("insert into callcent_ag_queuestatus {0}\n VALUES {1};\n", cols, vals);
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, query);
                using (NpgsqlCommand command = new NpgsqlCommand(query, st_DBConn))
                {
                    foreach (NpgsqlParameter p in prms) command.Parameters.Add(p);
                    command.ExecuteScalar();
                } 
            }
            catch (System.Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "AgentLogInfo", ex);
            }
        }


        //write stats about queue availability
        internal static void WriteExtQueueStat(SOLLAVEX.Configuration.Extension ext)
        {
        }

        #endregion

        internal static NpgsqlDataReader ExecDRQuery(string query)
        {
            return null;
        }

        /// <summary>
        /// Tries Open up to five times, closing and sleeping 3 seconds after each failure, so an
        /// unreachable database holds the caller about 15 seconds. A successful attempt clears
        /// ex_open and ends the loop.
        /// </summary>
        private static void OpenDBConn(NpgsqlConnection dBConn)
        {
            System.Exception ex_open = null;
            int attempts = 0;
            do
            {
                ex_open = null;
                try
                {
                    dBConn.Open();
                }
                catch (System.Exception ex)
                {
                    ex_open = ex;
                    dBConn.Close();
                    System.Threading.Thread.Sleep(3000);
                    attempts++;
                }
            }
            while (ex_open != null && attempts != 5);

            // After five failures, the exception from the last attempt propagates.
            if (ex_open != null) throw ex_open;
        }

        /// <summary>
        /// Errors are logged rather than thrown, so a shutdown that calls this keeps going.
        /// </summary>
        internal static void CloseDBConn()
        {
            try
            {
                st_DBConn.Close();
                st_DBConn.Dispose();
            }
            catch (System.Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "An error occurred while closing the DB connection", ex);
            }
        }

        internal static string st_AppPath = String.Empty;

        /// <summary>
        /// Created once, when the type initializes, from the configured connection string, and
        /// shared by every writer.
        /// </summary>
        private static NpgsqlConnection st_DBConn = new NpgsqlConnection(QCfgMgr.GetDBConnectionString());

        internal static string DNGUIDPropName = "GUID";
        internal static string DNGUIDDescription = "Represents the global unique identifier for the current dn";

        /// <summary>
        /// The new parameter is the last in the collection, so its value is set through Count - 1.
        /// </summary>
        private static void AddPrmToQuery(NpgsqlCommand command, NpgsqlDbType dbType, string prmName, object prmValue)
        {
            command.Parameters.Add(new NpgsqlParameter(prmName, dbType));
            command.Parameters[command.Parameters.Count - 1].Value = prmValue;
        }

        private static void AddPrmToQuery(NpgsqlCommand command, NpgsqlDbType dbType, string prmName, TimeSpan? prmValue)
        {
            command.Parameters.Add(new NpgsqlParameter(prmName, dbType));
            // A missing duration leaves the value null; otherwise it is wrapped in an
            // NpgsqlTimeSpan.
            command.Parameters[command.Parameters.Count - 1].Value = prmValue.HasValue ? (object)new NpgsqlTimeSpan(prmValue.Value) : null;
        }

        /// <summary>
        /// Returns the items of from that have no Equals match in sub, in from's order, keeping
        /// duplicates: from {1,2,2,3} minus {2} gives {1,3}. Every pair is compared, so cost grows
        /// with the product of the two sizes.
        /// </summary>
        public static List<T> SubtractList<T>(IEnumerable<T> from, IEnumerable<T> sub)
        {
            List<T> res = new List<T>();
            foreach (T v in from)
            {
                bool has = false;
                foreach (T v2 in sub)
                    if (v2.Equals(v))
                    {
                        has = true;
                        break;
                    }
                if (!has)
                    res.Add(v);
            }
            return res;
        }
    }
}
