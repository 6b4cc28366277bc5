/*
 * Wraps a native audio-feed-content record and links it to its parent Waudiofeed. Like the other
 * interop wrappers, the static constructor gives the inherited fields this type's native entry
 * points, and thename is read and written directly through the native pointer. The parent
 * reference goes through a lazy holder, created by InitLazyReaders in each constructor, that reads
 * the native parent pointer on demand and writes a new one through the native setter. save and
 * reset act only on that holder and use the recursion_protect flag so that a nested call made
 * while one is already running returns at once.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Waudiofeedcontent : WbaseT<Waudiofeedcontent>
	{
		#region Native Imports

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Waudiofeedcontent (ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Waudiofeedcontent_by_ID (Int32 ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Waudiofeedcontent_all(out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Waudiofeedcontent (IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void destruct_Waudiofeedcontent (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 get_Waudiofeedcontent_ID (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool save_batch_Waudiofeedcontent (IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool delete_batch_Waudiofeedcontent (IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool refresh_Waudiofeedcontent (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Waudiofeedcontent (IntPtr obj, Int32 id);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_batch_Waudiofeedcontent (IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 get_id_from_batch_Waudiofeedcontent (IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Waudiofeedcontent_from_batch (IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// The parent link is exchanged as a raw native object pointer, with no length, unlike the
		/// string getters.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Waudiofeedcontent_fkidaudiofeed (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Waudiofeedcontent_fkidaudiofeed (IntPtr obj, IntPtr data);

		/// <summary>
		/// The lookup by parent takes the parent's integer ID rather than its pointer.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Waudiofeedcontent_by_fkidaudiofeed (Int32 ID, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Waudiofeedcontent_thename (IntPtr obj, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Waudiofeedcontent_thename (IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Waudiofeedcontent_by_thename ([MarshalAs(UnmanagedType.LPStr)] string search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Waudiofeedcontent_by_thename ([MarshalAs(UnmanagedType.LPStr)] string search_for, out Int32 sz);

		#endregion

		#region Constructors

		/// <summary>
		/// These assignments run before any instance is created, so base operations such as
		/// save_batch or reload reach the Waudiofeedcontent native functions.
		/// </summary>
		static Waudiofeedcontent ()
		{
			_construct = construct_Waudiofeedcontent;
			_construct_by_ID = construct_Waudiofeedcontent_by_ID;
			_get_all = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.get_Waudiofeedcontent_all;
			_release_ptr_array = ReleaseArray_Waudiofeedcontent;
			_destruct = destruct_Waudiofeedcontent;
			_get_ID = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.get_Waudiofeedcontent_ID;
			_save_batch = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.save_batch_Waudiofeedcontent;
			_delete_batch = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.delete_batch_Waudiofeedcontent;
			_refresh = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.refresh_Waudiofeedcontent;
			_reload = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.reload_Waudiofeedcontent;
			_get_id_from_batch = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.get_id_from_batch_Waudiofeedcontent;
			_reload_from_batch = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.reload_Waudiofeedcontent_from_batch;
			_reload_batch = SOLLAVEX.Configuration.Interop.Waudiofeedcontent.reload_batch_Waudiofeedcontent;
		}

		public Waudiofeedcontent () : base ()
		{
			InitLazyReaders ();
		}

		internal Waudiofeedcontent (IntPtr nativeObjPtr) : base (nativeObjPtr)
		{
			InitLazyReaders ();
		}

		public Waudiofeedcontent (ParamListHolder original_data) : this (construct_Waudiofeedcontent (original_data))
		{
		}

		#endregion

		#region Access Routines

		/// <summary>
		/// Set by InitLazyReaders in every constructor, so it is non-null for any constructed
		/// instance.
		/// </summary>
		private LazyEx<Waudiofeed> _fkidaudiofeed;
		public Waudiofeed fkidaudiofeed {
			get {
				return _fkidaudiofeed.Value;
			}
			set {
				_fkidaudiofeed.Value = value;
			}
		}
		/// <summary>
		/// data must be non-null, because the delegate reads data.ID when CreateFromIntPtrArray
		/// invokes it.
		/// </summary>
		public static Waudiofeedcontent[] get_by_fkidaudiofeed(Waudiofeed data)
		{
			return CreateFromIntPtrArray (delegate(out int sz) {
					return get_Waudiofeedcontent_by_fkidaudiofeed(data.ID, out sz);
				});
		}

		public string thename {
			get {
				// sz receives the length of the native buffer, which fromUTF8 uses to decode the
				// string.
				var p = get_Waudiofeedcontent_thename (this.Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8 (p, sz);
			}
			set {
				using (var v = new ParamListHolder.NativeUTF8String (value)) {
					set_Waudiofeedcontent_thename (this.Ptr, v.UTF8Value);
				}
			}
		}
		public static Waudiofeedcontent create_by_thename(string data)
		{
			IntPtr ret = construct_Waudiofeedcontent_by_thename (data);
			// IntPtr.Zero means no record matched the name, so null is returned.
			if (ret == IntPtr.Zero)
				return null;
			return new Waudiofeedcontent(ret);
		}
		public static Waudiofeedcontent[] get_by_thename(string data)
		{
			return CreateFromIntPtrArray (delegate(out int sz) {
					return get_Waudiofeedcontent_by_thename(data, out sz);
				});
		}

		private void InitLazyReaders ()
		{
			// The reader closure captures this and reads this.Ptr each time it runs, not at
			// construction, so it always uses the pointer current at that moment; a zero native
			// pointer yields null rather than an empty Waudiofeed.
			_fkidaudiofeed = new LazyEx<Waudiofeed> (() => {
									   var p = get_Waudiofeedcontent_fkidaudiofeed(this.Ptr);
									   if (p != IntPtr.Zero)
										   return new Waudiofeed (p);
									   else
										   return null;
								   }, (value) => set_Waudiofeedcontent_fkidaudiofeed(this.Ptr, value?.Ptr ?? IntPtr.Zero));
		}

		#endregion

		public override void save ()
		{
			// A nested save while the flag is set returns at once, so a cycle of objects saving
			// each other cannot recurse without end.
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					// SaveNoReset writes the held parent through the lazy holder's setter path; as
					// its name says, it is not followed by a reset.
					_fkidaudiofeed.SaveNoReset ();
				}
			} finally {
				// Clearing the flag in finally keeps the object usable for later saves even if
				// saving the parent throws.
				recursion_protect = false;
			}
		}

		public override void reset ()
		{
			// Uses the same flag as save, so a reset cannot start while a save on this object is
			// running, and the reverse.
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					// Reset goes through the lazy holder, so the parent link is handled there
					// rather than by reading native code directly.
					_fkidaudiofeed.Reset ();
				}
			} finally {
				recursion_protect = false;
			}
		}
	}
}
