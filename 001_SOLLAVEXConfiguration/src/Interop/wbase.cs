using System;


namespace SOLLAVEX.Configuration.Interop
{
	/// <summary>
	/// Common surface for native-backed records: persistence, batch application and the raw native
	/// pointer.
	/// </summary>
	internal abstract class Wbase
	{
		public abstract void save();
		public abstract void delete();
		public abstract void reset();

		public abstract void apply_changes(PhoneSystem.WBatchUpdater update);
		public abstract void apply_delete(PhoneSystem.WBatchUpdater update);
		public abstract bool save_batch(IntPtr list);
		public abstract bool delete_batch(IntPtr list);
		
		/// <summary>
		/// Zero means no native object is attached; only derived classes may replace it.
		/// </summary>
		public IntPtr Ptr 
		{ 
			get { return nativeObj; }
			protected set { nativeObj = value; }
		}
		
		private IntPtr nativeObj = new IntPtr(0);
	}
}
