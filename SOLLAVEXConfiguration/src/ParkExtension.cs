/*
 * Wraps a park-extension record and its DN, linking each to the other on construction, and
 * supplies their refresh, save step, delete and disposal.
 */
using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// Park Extension implementation
	/// </summary>
	public class ParkExtension: DN
	{
		private Interop.Wparkextension _myObj;

		internal ParkExtension(Interop.Wparkextension myObj): base(myObj.fkiddn)
		{
			_myObj = myObj ?? new Interop.Wparkextension(null);
			_myObj.fkiddn = _myObj.fkiddn ?? this.NativeDN;

			// Replaces the DN's park-extension list with this single record.
			this.NativeDN.list_parkextension_fkiddn = new[] { _myObj };
		}

		internal static ParkExtension CreateNew()
		{
			return new ParkExtension(new Interop.Wparkextension(null));
		}

		protected override void DoDispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
			base.DoDispose();
		}

		public override bool Refresh()
		{
			// Short-circuits: the park record is refreshed only when the DN refresh returns true.
			return base.Refresh() && _myObj.refresh();
		}

		internal override PhoneSystem.WBatchUpdater.WBatchResult DoSave(PhoneSystem.WBatchUpdater updater)
		{
			updater.apply_changes(_myObj);
			var result = updater.Commit();

			result.ReloadFromBatch(_myObj);
			return result;
		}

		public override void Delete()
		{
			// Deletes both records through one batch; the empty block only disposes its result.
			using(PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj, NativeDN))
			{ }
		}
	}
}
