/*
 * Wraps one native forwarding-profile record and exposes its fields as typed properties: 0/1
 * integers become booleans, integers become enums, and the no-answer timeout is range-checked.
 * Equality and hashing both go through the native record's ID. Save and Delete each run inside a
 * batch opened by PhoneSystem.WBatchUpdater, and Save then reloads this record and related record
 * types from that batch. Dispose sets the native record to null, after which every property read
 * fails.
 */
using System;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	public class FwdProfile : IDisposable
	{
		/// <summary>
		/// Native record that every property reads and writes directly; null after Dispose.
		/// </summary>
		private Wfwdprofile _myObj;

		internal FwdProfile(Wfwdprofile nativeObj)
		{
			_myObj = nativeObj;
		}

		/// <summary>
		/// Builds an unsaved native record already linked to the owning extension and named;
		/// nothing is persisted until Save.
		/// </summary>
		internal static FwdProfile CreateNew(Wextension owner, string name)
		{
			return new FwdProfile(new Wfwdprofile{ fkidextension = owner, profilename = name });
		}

		internal Wfwdprofile NativeObject 
		{ 
			get { return _myObj; }
		}

		/// <summary>
		/// The hash is the native ID, so two wrappers of the same record hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return _myObj.ID;
		}

		public bool Equals(FwdProfile a)
		{
			return this == a;
		}

		/// <summary>
		/// A non-FwdProfile argument becomes null through the cast before the comparison.
		/// </summary>
		public override bool Equals(object a)
		{
			return Equals(a as FwdProfile);
		}

		public static bool operator==(FwdProfile a, FwdProfile b)
		{
			return Utility.HashEquals(a,b);
		}

		public static bool operator!=(FwdProfile a, FwdProfile b)
		{
			return !(a == b);
		}

		public bool Refresh()
		{
			return _myObj.refresh();
		}

		/// <summary>
		/// This record is reloaded first, then every rule-to-profile link, forward, calendar and
		/// calendar-hours record held in the batch, so linked objects reflect what was stored.
		/// </summary>
		public void Save()
		{
			using (var batch = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
			{
				batch.ReloadFromBatch(_myObj);

				batch.ReloadAllInBatch<Wextensionrule2profile>();
				batch.ReloadAllInBatch<Wextensionforward>();
				batch.ReloadAllInBatch<Wcalendar>();
				batch.ReloadAllInBatch<Wcalendarhours>();
			}
		}

		public void Delete()
		{
			// The body is empty: all of the work happens when the batch is created and disposed.
			using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
			{
			}
		}


		public override string ToString()
		{
			return string.Format("{0}({1}) - NoAnswerTimeout:{2}, BusyDetection:{3}, RingMyMobile:{4}", Name, CustomMessage,
				NoAnswerTimeout, BusyDetection, RingMyMobile);
		}

		/// <summary>
		/// Explicit implementation, so callers must cast to IDisposable; the null check makes a
		/// second Dispose harmless.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
		}

		/// <summary>
		/// Both bounds are inclusive: 1 and 600 are accepted, 0 and 601 are rejected.
		/// </summary>
		public static readonly ushort MinNoAnswerTimeout = 1;
		public static readonly ushort MaxNoAnswerTimeout = 600;

		public bool RingMyMobile
		{
			get { return _myObj.ringsim != 0; }
			set { _myObj.ringsim = value ? 1 : 0; }
		}

		public BusyDetectionType BusyDetection
		{
			get { return (BusyDetectionType)_myObj.busydetection; }
			set { _myObj.busydetection = (int)value; }
		}

		public int NoAnswerTimeout
		{
			get { return _myObj.noanswtimeout; }
			set
			{
				// An unchanged value skips the range check, so a stored out-of-range value (for
				// example 0) can be reassigned without throwing, while changing 30 to 700 throws.
				if (value != NoAnswerTimeout)
				{
					if (value < MinNoAnswerTimeout || value > MaxNoAnswerTimeout)
					{
						throw new ArgumentOutOfRangeException(
							string.Format("NoAnswerTimout should be in the range {0}-{1}.",
							              MinNoAnswerTimeout, MaxNoAnswerTimeout));
					}
					_myObj.noanswtimeout = value;
				}
			}
		}

		public string CustomName
		{
			get { return _myObj.customname; }
			set { _myObj.customname = value; }
		}

		public string CustomMessage
		{
			get { return _myObj.displayname; }
			set { _myObj.displayname = value; }
		}

		[Obsolete("Use CustomMessage property")]
		public string DisplayName
		{
			get { return _myObj.displayname; }
			set { _myObj.displayname = value; }
		}

		public string Name
		{
			get { return _myObj.profilename; }
			set { _myObj.profilename = value; }
		}

		public ExtensionRule[] ForwardingRules
		{
			get {
				// Links are ordered by priority before being wrapped; a null link list yields an
				// empty array.
				return 
					(_myObj.list_extensionrule2profile_fkidfwdprofile ?? new Wextensionrule2profile[0])
						.OrderBy(x => x.priority)
						.Select(x=>new ExtensionRule(x.fkidextensionforward))
						.ToArray(); 
			}
			// Priorities are assigned from 1 in array order (for example [A, B, C] gives 1, 2, 3),
			// because ToArray runs the lambda at once over the shared counter. Each rule's own
			// link list is replaced by a single link to this profile. Assigning null stores null.
			set
			{
				var priority = 0;
				_myObj.list_extensionrule2profile_fkidfwdprofile = 
					value != null
					? value.Select(x =>
						{
							var wextensionrule2profile = new Wextensionrule2profile();
							wextensionrule2profile.fkidextensionforward = x.NativeObject;
							wextensionrule2profile.fkidfwdprofile = _myObj;
							x.NativeObject.list_extensionrule2profile_fkidextensionforward = new[] {wextensionrule2profile};
							wextensionrule2profile.priority = ++priority;
							return wextensionrule2profile;
						}).ToArray()
					: null;
			}
		}

		public bool DisableRingGroupCalls
		{
			get { return _myObj.disable_ringgroup_calls != 0; }
			set { _myObj.disable_ringgroup_calls = value ? 1 : 0; }
		}

		public bool BlockPushCalls
		{
			get { return _myObj.block_push_calls != 0; }
			set { _myObj.block_push_calls = value ? 1 : 0; }
		}

		/// <summary>
		/// The force values are stored without conversion or validation.
		/// </summary>
		public int ForceQueueStatus
		{
			get { return _myObj.force_queue_status; }
			set { _myObj.force_queue_status = value; }
		}

		public int ForceInternal
		{
			get { return _myObj.force_internal; }
			set { _myObj.force_internal = value; }
		}

		public int ForceChatStatus
		{
			get { return _myObj.force_chat_status; }
			set { _myObj.force_chat_status = value; }
		}
	}
}
