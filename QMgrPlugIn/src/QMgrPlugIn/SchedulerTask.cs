/*
 * Runs deferred work on the thread that calls ProcessTasks. There are two kinds: functions queued
 * to run at once, and tasks kept in a sorted list keyed by UTC fire tick, with one bucket per
 * tick. Adding work signals one of two auto-reset events. SetWaiter passes both events to a
 * waiter, with a timeout that reaches the earliest fire time. ProcessTasks drains the immediate
 * queue, then runs every bucket that is due, logging any exception per task. A PeriodicTask
 * schedules a new copy of itself after each run.
 */
using System;
using System.Collections.Generic;

using System.Threading;

namespace QMgrPlugIn
{
	static class Scheduler
	{
		internal static void AddImmediateTask(ScheduledFunc func)
		{
			lock(_imm_tasks)
				_imm_tasks.Enqueue(func);
			_imm_wait.Set();
		}
		internal static ScheduledTask ScheduleTaskIn(ScheduledFunc task, uint msec)
		{
			ScheduledTask stask = new ScheduledTask(task, msec);
			lock (_task_schdule)
			{
				// Tasks with the same fire tick share one list and run in the order they were
				// added.
				if (_task_schdule.ContainsKey(stask.FireTicks))
					_task_schdule[stask.FireTicks].Add(stask);
				else
				{
					List<ScheduledTask> lstasks = new List<ScheduledTask>();
					lstasks.Add(stask);
					_task_schdule.Add(stask.FireTicks, lstasks);
				}
			}
			_sch_wait.Set();
			return stask;
		}
		internal static ScheduledTask Periodic(ScheduledFunc func, uint period_ms)
		{
			PeriodicTask task = new PeriodicTask(func, period_ms);
			lock (_task_schdule)
			{
				if (_task_schdule.ContainsKey(task.FireTicks))
					_task_schdule[task.FireTicks].Add(task);
				else
				{
					List<ScheduledTask> lstasks = new List<ScheduledTask>();
					lstasks.Add(task);
					_task_schdule.Add(task.FireTicks, lstasks);
				}
			}
			_sch_wait.Set();
			return task;
		}
		/// <summary>
		/// Returns false once ProcessTasks has taken the task's bucket. A successful cancel can
		/// leave an empty bucket, which is later removed with nothing to run.
		/// </summary>
		internal static bool CancelScheduledTask(ScheduledTask task)
		{
			lock (_task_schdule)
			{
				if (!_task_schdule.ContainsKey(task.FireTicks))
					return false;
				List<ScheduledTask> lstasks = _task_schdule[task.FireTicks];
				return lstasks.Remove(task);
			}
		}
		internal static void ProcessTasks()
		{
			while (_imm_tasks.Count > 0)
			{
				ScheduledFunc func;
				lock (_imm_tasks)
				{
					func = _imm_tasks.Dequeue();
				}
				if (func != null)
				{
					try
					{
						func();
					}
					catch (Exception e)
					{
						Logging.QLog.Print(Logging.LogEntry.Id.Exception, "Scheduler.ProcessTasks", e);
					}
				}
			}

			// The current time is read once, so a task added during this pass for a later tick,
			// such as a periodic task's next run, waits for the next call.
			long lNow = DateTime.UtcNow.Ticks;

			while (true)
			{
				List<ScheduledTask> lst;
				lock (_task_schdule)
				{
					if (_task_schdule.Count == 0 || _task_schdule.Keys[0] > lNow)
						break;
					long tick = _task_schdule.Keys[0];
					lst = _task_schdule[tick];
					_task_schdule.Remove(tick);
				}
				foreach (ScheduledTask stask in lst)
				{
					try
					{
						stask.Execute();
					}
					catch (Exception e)
					{
						Logging.QLog.Print(Logging.LogEntry.Id.Exception, "Scheduler.ProcessTasks", e);
					}
				}
			}
		}

		internal static void SetWaiter(Waiter waiter)
		{
			int iSchedulerTimeout = 10000;
			if (_task_schdule.Count > 0)
			{
				// Example: a task due in 250 ms gives 250, and an overdue task gives a negative
				// value that is clamped to 0. With nothing scheduled, the wait is 10000 ms.
				iSchedulerTimeout = (int)(new TimeSpan(_task_schdule.Keys[0] - DateTime.UtcNow.Ticks)).TotalMilliseconds;
				if (iSchedulerTimeout < 0)
					iSchedulerTimeout = 0;
			}

			waiter.AddWaitingHandles(iSchedulerTimeout, new WaitHandle[] { _imm_wait, _sch_wait });
		}

		static Queue<ScheduledFunc> _imm_tasks = new Queue<ScheduledFunc>();
		static SortedList<long, List<ScheduledTask>> _task_schdule = new SortedList<long, List<ScheduledTask>>();
		static AutoResetEvent _imm_wait = new AutoResetEvent(false);
		static AutoResetEvent _sch_wait = new AutoResetEvent(false);
	}

	class ScheduledTask
	{
		protected ScheduledFunc _task;

		internal long FireTicks { get; private set; }
		internal ScheduledTask(ScheduledFunc task, uint delay_ms)
		{
			_task = task;
			FireTicks = (DateTime.UtcNow + TimeSpan.FromMilliseconds(delay_ms)).Ticks;
		}
		internal virtual void Execute()
		{
			if (_task != null)
				_task();
		}
	}
	class PeriodicTask : ScheduledTask
	{
		uint _period;
		internal PeriodicTask(ScheduledFunc func, uint period_ms)
			: base(func, period_ms)
		{
			_period = period_ms;
			if (_period == 0)
				_period = 10;
		}
		internal override void Execute()
		{
			try
			{
				base.Execute();
			}
			finally
			{
				// This runs in finally, so the next run is scheduled even when the function
				// throws. Each run creates a new PeriodicTask, separate from the one Periodic
				// first returned.
				Scheduler.Periodic(_task, _period);
			}
		}
	}
}
