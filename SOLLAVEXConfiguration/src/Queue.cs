/*
 * Queue exposes one Wqueue interop record as a typed phone-system queue. The constructor ties that
 * record to the DN's native object in both directions. It also hands the same record to a private
 * QueueNoAnswer, so the ForwardNoAnswer destination edits the queue's own no-answer fields.
 * Member, agent and manager lists are kept as arrays of link records on the Wqueue. DoSave commits
 * the record through a batch updater and reloads it, and Delete removes it together with its
 * native DN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration {
	public class Queue : DN {
		#region Interop object

		private Wqueue _myObj;

		internal Queue(Wqueue myObj) : base(myObj.fkiddn)
		{
			_myObj = myObj ?? new Wqueue(null);
			// A record with no DN reference is pointed at the DN that the base class built.
			_myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
			// This back-link gives the native DN a queue list holding just this record.
			NativeDN.list_queue_fkiddn = new Wqueue[] { _myObj };
			_destination = new QueueNoAnswer(_myObj);
		}

		internal static Queue CreateNew()
		{
			return new Queue(new Wqueue(null));
		}

		/// <summary>
		/// Disposes the queue record, then the no-answer destination, then the base. Both fields
		/// are nulled so a later call skips them.
		/// </summary>
		protected override void DoDispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
			if (_destination != null)
			{
				_destination.Dispose();
			}
			_destination = null;
			base.DoDispose();
		}

		/// <summary>
		/// This class has its own inner _myObj
		/// Thus, override works
		/// </summary>
		public override bool Refresh()
		{
			// Because of short-circuiting, the queue record is refreshed only if the base refresh
			// succeeded.
			return base.Refresh() && _myObj.refresh();
		}

		#endregion

		#region DN overrides

		internal override WBatchUpdater.WBatchResult DoSave(WBatchUpdater updater)
		{
			updater.apply_changes(new Wbase[] { _myObj });
			var result = updater.Commit();
			// After the commit, the queue record and every Wqueue2dn link in the batch are
			// reloaded, so member and agent reads see the saved state.
			result.ReloadFromBatch(_myObj);
			result.ReloadAllInBatch<Wqueue2dn>();
			return result;
		}

		public override void Delete()
		{
			// The using block is empty, so all the work happens in creating and disposing the
			// batch over both the queue record and its native DN.
			using (WBatchUpdater.DeleteBatch<Queue>(this, new Wbase[] { _myObj, NativeDN }))
			{}
		}

		#endregion
    #region Fields/Properties

    /// <summary>
    /// Assigned members
    /// </summary>
    public DN[] Members
		{
			get
			{
        // Links are sorted by priority, so a null list reads as an empty array.
        return (_myObj.list_queue2dn_fkidqueue ?? new Wqueue2dn[0]).OrderBy(x => x.priority).Select(x => DN.BuildEntity(x.fkiddn)).ToArray();
			}
			set
			{
        int priority = 0;
        // One counter, starting at 0, is passed by reference through each BuildWqueue2dn call.
        // Assigning null clears the list.
        _myObj.list_queue2dn_fkidqueue = value == null ? null : value.Select(x => x.BuildWqueue2dn(_myObj, ref priority)).ToArray();
			}
		}

    /// <summary>
    /// Configured QueueAgents
    /// </summary>
    public QueueAgent[] QueueAgents
    {
			get
			{
        return (_myObj.list_queue2dn_fkidqueue ?? new Wqueue2dn[0]).OrderBy(x => x.priority).Select(x => new QueueAgent(x)).ToArray();
			}
			set
			{
        int i = 0;
        // Post-increment numbers the agents in array order: three agents get 0, 1 and 2.
        _myObj.list_queue2dn_fkidqueue = value == null ? null : value.Select(x => x.BuildWqueue2dn(i++)).ToArray();
			}
		}

    public QueueAgent CreateAgent(DN dn)
    {
      return QueueAgent.CreateNew(dn.NativeDN, _myObj);
    }

		public QueueManager CreateManager(DN dn)
		{
			return QueueManager.CreateNew(dn.NativeDN, _myObj);
		}

		public QueueManager[] QueueManagers
		{
			get
			{
				// Manager links are returned in stored order, unlike members, which are sorted.
				return (_myObj.list_queue2managerdn_fkidqueue ?? new Wqueue2managerdn[0]).Select(x => new QueueManager(x)).ToArray();
			}
			set
			{
				_myObj.list_queue2managerdn_fkidqueue = value == null ? null : value.Select(x => x.NativeObject).ToArray();
			}
		}

		/// <summary>
		/// (1-1800) seconds
		/// </summary>
		public ushort MasterTimeout
		{
			get { return (ushort)_myObj.mastertimeout; }
			set { _myObj.mastertimeout = value; }
		}

		/// <summary>
		/// Play while you are waiting file
		/// </summary>
		public string OnHoldFile
		{
			get { return _myObj.onholdfile; }
			set { _myObj.onholdfile = value; }
		}

		/// <summary>
		/// (1-300) seconds
		/// </summary>
		public ushort AnnouncementInterval
		{
			get { return (ushort)_myObj.smtimeout; }
			set { _myObj.smtimeout = value; }
		}

		public bool AnnounceQueuePosition
		{
			// Any nonzero stored value reads as true.
			get { return _myObj.enablesm != 0; }
			set { _myObj.enablesm = value ? 1 : 0; }
		}

		/// <summary>
		/// Play on answer file
		/// </summary>
		public string IntroFile
		{
			get { return _myObj.introfile; }
			set { _myObj.introfile = value; }
		}

		public bool EnableIntro
		{
			get { return _myObj.enableintro != 0; }
			set { _myObj.enableintro = value ? 1 : 0; }
		}

		/// <summary>
		/// If the call isn't answered
		/// </summary>
		public Destination ForwardNoAnswer { get { return _destination; } }
		private QueueNoAnswer _destination;

		/// <summary>
		/// The values are stored as raw integers, and 2 is not named. A stored integer with no name
		/// here casts to an unnamed enum value.
		/// </summary>
		public enum PollingStrategyType
		{
			/// <summary>
			/// 0
			/// </summary>
			Hunt = 0,
			/// <summary>
			/// 1
			/// </summary>
			RingAll = 1,
			/// <summary>
			/// 3
			/// </summary>
			HuntRandomStart = 3,
			NextAgent = 4,
			LongestWaiting = 5,
			LeastTalkTime = 6,
			FewestAnswered = 7,
			HuntBy3s = 8,
			First3Available = 9
    }

		public PollingStrategyType PollingStrategy
		{
			get { return (PollingStrategyType)_myObj.pollingstrategy; }
			set { _myObj.pollingstrategy = (int)value; }
		}

		/// <summary>
		/// (1-300) seconds
		/// </summary>
		public ushort RingTimeout
		{
			get { return (ushort)_myObj.ringtime; }
			set { _myObj.ringtime = value; }
		}

    /// <summary>
    /// These are range bounds for the properties above. The setters in this class do not check
    /// them.
    /// </summary>
    public static readonly ushort MaxFieldLengthName = 255;
    public static readonly ushort MinRingTimeout = 1;
    public static readonly ushort MaxRingTimeout = 300;
    public static readonly ushort MinAnnouncementInterval = 1;
    public static readonly ushort MaxAnnouncementInterval = 300;
		public static readonly ushort MinMasterTimeout = 1;
		public static readonly ushort MaxMasterTimeout = 1800;
    public static readonly ushort MinNoAnswerTimeout = 1;
    public static readonly ushort MaxNoAnswerTimeout = 600;
    public string Name
		{
			get { return _myObj.name; }
			set { _myObj.name = value; }
		}

    /// <summary>
    /// Internal class for differentiating access
    /// </summary>
    private class QueueNoAnswer : Destination, IDisposable
		{
      private Wqueue _myObj;
      
			internal QueueNoAnswer(Wqueue myObj)
			{
				_myObj = myObj;
			}

			public string External
			{
        get { return _myObj.noanswertoout; }
        set { _myObj.noanswertoout = value; }
			}

      public DN Internal
      {
        get { return DN.BuildEntity(_myObj.fknoanswerdn); }
        // Assigning null clears the internal no-answer target.
        set { _myObj.fknoanswerdn = value?.NativeDN; }
      }

      public DestinationType To
      {
        get { return (DestinationType)_myObj.noanswertype; }
        set { _myObj.noanswertype = (int)value; }
      }

      /// <summary>
      /// Disposing this also disposes the shared Wqueue record.
      /// </summary>
      public void Dispose()
			{
				if (_myObj != null)
				{
					_myObj.Dispose();
				}
				_myObj = null;
			}
    }
    #endregion
  }
}
