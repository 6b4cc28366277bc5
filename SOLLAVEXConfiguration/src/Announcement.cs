using System;
using System.Linq;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Represents a single announcement that can be appended to the 
	/// Extension.AnnounceToUser property. To add a new Announcement, 
	/// create a new instance of an extension and provide it the various parameters needed for the type of announcement
	/// you wish to make. For example: 
	/// 
	/// Extension.AnnounceToUser.Add(
	///     new Announcement(Announcement.AnnouncementType.PlayForeground, @"c:\Test.wav", "GreetingMessage"));
	/// 
	/// Announcement means either a pre-reconded prompt from prompt database, or a custom WAV file. For custom wav file, FILENAME must refer to a
	/// file placed under C:\Program Files\BRIVOLIA Phone System\Data\wav. Be sure also to have the right 
	/// permissions if the directory is read-only to the user (run as administrator and take ownership).
	/// </summary>
	public class Announcement: IDisposable
	{
		/// <summary>
		///The type of announcement being made
		/// </summary>
		public enum AnnouncementType
		{
			/// <summary>
			/// The stored integer is these members' positions, so reordering them changes what
			/// existing records mean.
			/// </summary>
			PlayForeground,				// Announcement is played in foreground 
			StopBackground				// Background music is stopped via announcement
		}

		private Interop.Wannouncement _myObj;

		internal Announcement(Interop.Wannouncement myObj)
		{
			_myObj = myObj;
		}

		public bool Refresh()
		{
			return _myObj.refresh();
		}

		public void Save()
		{
			// Saves only this record in its own batch and reloads it from the result.
			using (var result = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
			{
				result.ReloadFromBatch(_myObj);
			}
		}

		public void Delete()
		{
			using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
			{ }
		}

		/// <summary>
		/// Disposes the native record; using the object afterwards fails on a null reference.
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
		/// Factory method
		/// </summary>
		/// <returns>new wrapper</returns>
		public static Announcement CreateAnnouncement()
		{
			return new Announcement(new Interop.Wannouncement(null));
		}

		/// <summary>
		/// List of records in brivolia database
		/// </summary>
		/// <returns>all announcements</returns>
		public static Announcement[] GetAllAnnouncements()
		{
			// Builds a fresh wrapper for every stored announcement on each call.
			return Interop.Wannouncement.All
				.Select(x => new Announcement(x))
				.ToArray();
		}

		/// <summary>
		/// This property sets whether the announcement should only play once or interrupt the background music played to the user
		/// </summary>
		public AnnouncementType Type
		{
			get
			{
				return (AnnouncementType)_myObj.thetype;
			}
			set
			{
				_myObj.thetype = (int)value;
			}
		}

		/// <summary>
		/// If Planned, provide the 3-digit prompt code of the file used for the announcement. Each
		/// prompt code refers to one of the pre-recorded announcements already on the system. The announcements
		/// execute before each announce to user event listed in the extension's Advanced - Events tab. If Custom,
		/// provide the full path to the wav file that should be played.
		/// </summary>
		public string Source
		{
			get
			{
				return _myObj.thefile;
			}
			set
			{
				_myObj.thefile = value;
			}
		}

		public string Name
		{
			get
			{
				return _myObj.thename;
			}
			set
			{
				_myObj.thename = value;
			}
		}
	}
}
