/*
 * Wraps a native tenant record from the tcxpscom_native library through P/Invoke. The static
 * constructor hands the native entry points to static delegates inherited from WbaseT<Wtenant>,
 * which drive construction, loading, batch save and delete, and reload. The name is fetched from
 * or written to native code on every access. The linked calendar is held in a LazyEx that every
 * constructor builds. The batch hooks push calendar changes before a tenant upsert and delete the
 * calendar after the tenant is deleted.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wtenant : WbaseT<Wtenant>, ICalendarRef
	{
		/// <summary>
		/// A static constructor runs once, before the first instance or static member is used, so
		/// the delegates are set before any base-class operation needs them.
		/// </summary>
		static Wtenant()
		{
			_construct = construct_Wtenant;
			_construct_by_ID = construct_Wtenant_by_ID;
			_get_all = get_Wtenant_all;
			_release_ptr_array = ReleaseArray_Wtenant;
			_destruct = destruct_Wtenant;
			_get_ID = get_Wtenant_ID;
			_save_batch = save_batch_Wtenant;
			_delete_batch = delete_batch_Wtenant;
			_refresh = refresh_Wtenant;
			_reload = reload_Wtenant;
			_get_id_from_batch = get_id_from_batch_Wtenant;
			_reload_from_batch = reload_Wtenant_from_batch;
			_reload_batch = reload_batch_Wtenant;
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr construct_Wtenant(ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr construct_Wtenant_by_ID(int ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wtenant_all(out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wtenant(System.IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void destruct_Wtenant(System.IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_Wtenant_ID(System.IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool save_batch_Wtenant(System.IntPtr obj, System.IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool delete_batch_Wtenant(System.IntPtr obj, System.IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool refresh_Wtenant(System.IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wtenant(System.IntPtr obj, int id);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_batch_Wtenant(System.IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_id_from_batch_Wtenant(System.IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wtenant_from_batch(System.IntPtr obj, System.IntPtr updateResult);

		/// <summary>
		/// Every constructor ends in InitLazyReaders, so _fkidcalendar is never null when the
		/// properties or batch hooks use it.
		/// </summary>
		public Wtenant() => InitLazyReaders();
		internal Wtenant(System.IntPtr nativeObjPtr):base(nativeObjPtr) => InitLazyReaders();

		/// <summary>
		/// Constructs natively first, then chains to the pointer constructor, which wraps the
		/// result and runs InitLazyReaders.
		/// </summary>
		public Wtenant(ParamListHolder original_data):this(construct_Wtenant(original_data))
		{}


		/// <summary>
		/// Holds the calendar wrapper, fetched from native code on first read; setting it goes
		/// through the LazyEx setter built in InitLazyReaders.
		/// </summary>
		private LazyEx<Wcalendar> _fkidcalendar;
		public Wcalendar fkidcalendar {
			get {
				return _fkidcalendar.Value;
			} set {
				_fkidcalendar.Value = value;
			}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wtenant_fkidcalendar(System.IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wtenant_fkidcalendar(System.IntPtr obj, System.IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wtenant_by_fkidcalendar(int ID, out int sz);

		/// <summary>
		/// data must not be null, because the lambda reads data.ID when CreateFromIntPtrArray
		/// invokes it.
		/// </summary>
		public static Wtenant[] get_by_fkidcalendar(Wcalendar data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wtenant_by_fkidcalendar(data.ID, out sz));
		}


		/// <summary>
		/// Not cached: each get asks native code for a pointer and byte count and decodes sz bytes
		/// as UTF-8. The setter's UTF-8 buffer is disposed as soon as set_Wtenant_name returns.
		/// </summary>
		public string name {
			get {
				int sz; 
				return ParamListHolder.NativeUTF8String.fromUTF8(get_Wtenant_name(Ptr, out sz), sz);
			} set { using (ParamListHolder.NativeUTF8String native = new ParamListHolder.NativeUTF8String(value)) set_Wtenant_name(Ptr, native.UTF8Value); }
		}
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wtenant_name(System.IntPtr obj, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wtenant_name(System.IntPtr obj, System.IntPtr data);

		/// <summary>
		/// The search string is marshalled with LPStr, not through the UTF-8 helper that the name
		/// property uses.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr construct_Wtenant_by_name([MarshalAs (UnmanagedType.LPStr) ]string search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wtenant_by_name([MarshalAs (UnmanagedType.LPStr)] string search_for, out int sz);

		public static Wtenant create_by_name(string data)
		{
			var ptr = construct_Wtenant_by_name(data);
			// A zero pointer from the native lookup gives null instead of a wrapper around an
			// empty handle.
			return ptr == default(IntPtr) ? null : new Wtenant(ptr);
		}

		public static Wtenant[] get_by_name(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wtenant_by_name(data, out sz));
		}

		internal override void before_batch_upsert(PhoneSystem.WBatchUpdater update)
		{
			// The calendar is applied only if it was set or loaded; a calendar that was never
			// touched is skipped, and a null one is skipped by ?. .
			if (_fkidcalendar.IsValueChanged || _fkidcalendar.IsValueCreated)
				_fkidcalendar.Value?.apply_changes(update);
		}

		internal override void after_batch_delete(PhoneSystem.WBatchUpdater update)
		{
			// Reading Value here can trigger the native calendar fetch if it was never loaded.
			update.Delete(_fkidcalendar.Value);
		}

		private void InitLazyReaders()
		{
			_fkidcalendar = new LazyEx<Wcalendar>(()=>
			{
				var ptr = get_Wtenant_fkidcalendar(Ptr);
				return (ptr == default(IntPtr) ? null : new Wcalendar(ptr));
			},(value)=> set_Wtenant_fkidcalendar(Ptr, value == null ? System.IntPtr.Zero : value.Ptr));
		}

		public override void save()
		{
			// recursion_protect makes a re-entrant call during the calendar save return at once.
			// The finally block clears the flag even if SaveNoReset throws, so later saves still
			// run.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					_fkidcalendar.SaveNoReset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}

		public override void reset()
		{
			// Uses the same re-entry guard and flag clearing as save, around resetting the lazy
			// calendar.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					_fkidcalendar.Reset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}
	}
}
