/*
 * Wraps an announcement record that lives in the tcxpscom_native library behind a managed class.
 * The static constructor gives the inherited static fields the native entry points for
 * construction, lookup by ID, listing, saving, deleting and reloading. Instance properties read
 * and write the text fields thefile and thename and the integer thetype through the object's
 * native pointer, with no managed-side caching. Static create_by_ methods return one wrapped
 * object or null, and get_by_ methods hand a native query to the base helper that builds an array
 * from a pointer and a count.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	/// <summary>
	/// Passing its own type as the base's type argument lets the shared helpers, such as
	/// CreateFromIntPtrArray, return Wannouncement arrays rather than base-typed ones.
	/// </summary>
	internal class Wannouncement : WbaseT<Wannouncement>
	{
		#region Native Imports

		/// <summary>
		/// All imports use the Cdecl convention from the same native library, and every per-object
		/// call takes the native object pointer (this.Ptr) as its first argument.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wannouncement (ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wannouncement_by_ID (Int32 ID);

		/// <summary>
		/// The native list functions return a pointer to an array and report its element count
		/// through sz; ReleaseArray_Wannouncement is the matching call for freeing such an array.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_all(out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Wannouncement (IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void destruct_Wannouncement (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 get_Wannouncement_ID (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool save_batch_Wannouncement (IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool delete_batch_Wannouncement (IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool refresh_Wannouncement (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wannouncement (IntPtr obj, Int32 id);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_batch_Wannouncement (IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 get_id_from_batch_Wannouncement (IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wannouncement_from_batch (IntPtr obj, IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_thefile (IntPtr obj, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wannouncement_thefile (IntPtr obj, IntPtr data);

		/// <summary>
		/// Search strings for these lookups are marshalled as null-terminated ANSI text through
		/// LPStr, while the property setters pass UTF-8 buffers built by NativeUTF8String.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wannouncement_by_thefile ([MarshalAs(UnmanagedType.LPStr)] string search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_by_thefile ([MarshalAs(UnmanagedType.LPStr)] string search_for, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_thename (IntPtr obj, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wannouncement_thename (IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wannouncement_by_thename ([MarshalAs(UnmanagedType.LPStr)] string search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_by_thename ([MarshalAs(UnmanagedType.LPStr)] string search_for, out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wannouncement_thetype (IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wannouncement_thetype (IntPtr obj, int data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wannouncement_by_thetype (int search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wannouncement_by_thetype (int search_for, out Int32 sz);

		#endregion

		#region Constructors

		/// <summary>
		/// Assigning these fields in the static constructor means they are set before any
		/// Wannouncement instance is created or any of its static methods runs, so the base code
		/// can call native functions without knowing this type.
		/// </summary>
		static Wannouncement ()
		{
			_construct = construct_Wannouncement;
			_construct_by_ID = construct_Wannouncement_by_ID;
			_get_all = SOLLAVEX.Configuration.Interop.Wannouncement.get_Wannouncement_all;
			_release_ptr_array = ReleaseArray_Wannouncement;
			_destruct = destruct_Wannouncement;
			_get_ID = SOLLAVEX.Configuration.Interop.Wannouncement.get_Wannouncement_ID;
			_save_batch = SOLLAVEX.Configuration.Interop.Wannouncement.save_batch_Wannouncement;
			_delete_batch = SOLLAVEX.Configuration.Interop.Wannouncement.delete_batch_Wannouncement;
			_refresh = SOLLAVEX.Configuration.Interop.Wannouncement.refresh_Wannouncement;
			_reload = SOLLAVEX.Configuration.Interop.Wannouncement.reload_Wannouncement;
			_get_id_from_batch = SOLLAVEX.Configuration.Interop.Wannouncement.get_id_from_batch_Wannouncement;
			_reload_from_batch = SOLLAVEX.Configuration.Interop.Wannouncement.reload_Wannouncement_from_batch;
			_reload_batch = SOLLAVEX.Configuration.Interop.Wannouncement.reload_batch_Wannouncement;
		}

		/// <summary>
		/// Both instance constructors call InitLazyReaders only after the base constructor has run,
		/// so any reader closure created there sees the pointer the base has stored.
		/// </summary>
		public Wannouncement () : base ()
		{
			InitLazyReaders ();
		}

		internal Wannouncement (IntPtr nativeObjPtr) : base (nativeObjPtr)
		{
			InitLazyReaders ();
		}

		/// <summary>
		/// Chains to the pointer constructor with whatever construct_Wannouncement returns; unlike
		/// the create_by_ methods, there is no IntPtr.Zero check on this path.
		/// </summary>
		public Wannouncement (ParamListHolder original_data) : this (construct_Wannouncement (original_data))
		{
		}

		#endregion

		#region Access Routines

		public string thefile {
			get {
				// The native getter returns a buffer pointer and its length in sz, and fromUTF8
				// decodes that length into a managed string.
				var p = get_Wannouncement_thefile (this.Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8 (p, sz);
			}
			set {
				// The UTF-8 copy lives only for the using block, so it is disposed as soon as the
				// native setter returns.
				using (var v = new ParamListHolder.NativeUTF8String (value)) {
					set_Wannouncement_thefile (this.Ptr, v.UTF8Value);
				}
			}
		}
		public static Wannouncement create_by_thefile(string data)
		{
			IntPtr ret = construct_Wannouncement_by_thefile (data);
			// A zero pointer from native code means no match, which is turned into null rather
			// than a wrapper around an empty pointer.
			if (ret == IntPtr.Zero)
				return null;
			return new Wannouncement(ret);
		}
		public static Wannouncement[] get_by_thefile(string data)
		{
			// The anonymous delegate captures data and runs the native search only when
			// CreateFromIntPtrArray invokes it, passing back the element count through its out
			// parameter.
			return CreateFromIntPtrArray (delegate(out int sz) {
					return get_Wannouncement_by_thefile(data, out sz);
				});
		}

		public string thename {
			get {
				var p = get_Wannouncement_thename (this.Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8 (p, sz);
			}
			set {
				using (var v = new ParamListHolder.NativeUTF8String (value)) {
					set_Wannouncement_thename (this.Ptr, v.UTF8Value);
				}
			}
		}
		public static Wannouncement create_by_thename(string data)
		{
			IntPtr ret = construct_Wannouncement_by_thename (data);
			if (ret == IntPtr.Zero)
				return null;
			return new Wannouncement(ret);
		}
		public static Wannouncement[] get_by_thename(string data)
		{
			return CreateFromIntPtrArray (delegate(out int sz) {
					return get_Wannouncement_by_thename(data, out sz);
				});
		}

		/// <summary>
		/// The integer is passed straight through in both directions with no range check or
		/// conversion.
		/// </summary>
		public int thetype {
			get {
				return get_Wannouncement_thetype (this.Ptr);
			}
			set {
				 set_Wannouncement_thetype (this.Ptr, value);
			}
		}
		public static Wannouncement create_by_thetype(int data)
		{
			IntPtr ret = construct_Wannouncement_by_thetype (data);
			if (ret == IntPtr.Zero)
				return null;
			return new Wannouncement(ret);
		}
		public static Wannouncement[] get_by_thetype(int data)
		{
			return CreateFromIntPtrArray (delegate(out int sz) {
					return get_Wannouncement_by_thetype(data, out sz);
				});
		}

		/// <summary>
		/// Wannouncement has no object-reference fields, so there is no lazy reader to create here.
		/// </summary>
		private void InitLazyReaders ()
		{
		}

		#endregion
	}
}
