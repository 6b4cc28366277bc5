-- Call-tracking tables the queue manager writes (Utilities.QueueCallInfo, PollingCallInfo, AgentLogInfo).
-- Times are written as UTC literals, durations as intervals; ids take their serial defaults.
CREATE TABLE IF NOT EXISTS callcent_queuecalls (
    idcallcent_queuecalls serial PRIMARY KEY,
    q_num text,
    time_start timestamp,
    time_end timestamp,
    ts_waiting interval,
    ts_polling interval,
    ts_servicing interval,
    ts_locating interval,
    count_polls integer,
    count_dialed integer,
    count_rejected integer,
    count_dials_timed integer,
    reason_noanswercode integer,
    reason_failcode integer,
    reason_noanswerdesc text,
    reason_faildesc text,
    call_history_id text,
    q_cal text,
    from_userpart text,
    from_displayname text,
    to_dialednum text,
    to_dn text,
    to_dntype integer,
    cb_num text,
    call_result text
);

CREATE TABLE IF NOT EXISTS callcent_ag_dropped_calls (
    idcallcent_ag_dropped_calls serial PRIMARY KEY,
    q_num text,
    ag_num text,
    time_start timestamp,
    time_end timestamp,
    reason_noanswercode integer,
    reason_noanswerdesc text,
    call_history_id text,
    q_call_history_id text
);

CREATE TABLE IF NOT EXISTS callcent_ag_queuestatus (
    idcallcent_ag_queuestatus serial PRIMARY KEY,
    q_num text,
    ag_num text,
    timeofupdate timestamp,
    is_loggedin_in_queue boolean,
    is_loggedin_in_allqueues boolean
);
