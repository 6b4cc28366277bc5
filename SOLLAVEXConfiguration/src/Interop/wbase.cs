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
		/// A wrapper made without a native object gets a new empty one on first use; only derived classes may replace it.
		/// </summary>
		public IntPtr Ptr 
		{ 
			get { return nativeObj != IntPtr.Zero ? nativeObj : (nativeObj = NewNative()); }
			protected set { nativeObj = value; }
		}
		
		private IntPtr nativeObj = new IntPtr(0);
		protected abstract IntPtr NewNative();
	}
}
