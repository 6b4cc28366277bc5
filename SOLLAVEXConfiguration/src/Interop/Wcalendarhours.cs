/*
 * Wraps one native calendar-hours record from the tcxpscom_native library as a managed object. The
 * static constructor assigns this type's native entry points to inherited delegate fields so that
 * shared code can invoke them for this record type. The string properties and joindow read and
 * write the native object on every access. The fkidcalendar reference goes through a LazyEx built
 * in InitLazyReaders; save() and reset() act on it. Static create_by_* and get_by_* helpers look
 * records up by a field value.
 */
using System;
using System.Runtime.InteropServices;
using System.Numerics;

namespace SOLLAVEX.Configuration.Interop
{
internal class Wcalendarhours : WbaseT<Wcalendarhours>
{

	// Native DLL imports
	
	// Constructors
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours(ParamListHolder original_data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours_by_ID(int ID);
	
	// Array getting
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_all(out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   ReleaseArray_Wcalendarhours(IntPtr add);
	
	// Destructor
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern void   destruct_Wcalendarhours(IntPtr obj);
	
	// ID property
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern Int32 get_Wcalendarhours_ID(IntPtr obj);
	
	// Standard batch operation wrappers
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool save_batch_Wcalendarhours(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool delete_batch_Wcalendarhours(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool refresh_Wcalendarhours(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_Wcalendarhours(IntPtr obj, int id);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_batch_Wcalendarhours(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern int get_id_from_batch_Wcalendarhours(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_Wcalendarhours_from_batch(IntPtr obj, IntPtr updateResult);
	
	// Property accessors and maybe some helper functions
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_fkidcalendar(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wcalendarhours_fkidcalendar(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_by_fkidcalendar(int ID, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_endtime(IntPtr obj, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wcalendarhours_endtime(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours_by_endtime(string search_for);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_by_endtime(string search_for, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern Int32  get_Wcalendarhours_joindow(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wcalendarhours_joindow(IntPtr obj, Int32 data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours_by_joindow(int search_for);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_by_joindow(int search_for, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_joindt(IntPtr obj, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wcalendarhours_joindt(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours_by_joindt(string search_for);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_by_joindt(string search_for, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_starttime(IntPtr obj, out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wcalendarhours_starttime(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wcalendarhours_by_starttime(string search_for);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wcalendarhours_by_starttime(string search_for, out int sz);

	
	/// <summary>
	/// Runs once, before the first instance is created or any static member of this class is used,
	/// so the delegates are set before any instance exists.
	/// </summary>
	static Wcalendarhours()
	{
		// Constructors
		_construct = construct_Wcalendarhours;
		_construct_by_ID = construct_Wcalendarhours_by_ID;
		
		// Array getting
		_get_all = get_Wcalendarhours_all;
		_release_ptr_array = ReleaseArray_Wcalendarhours;
		
		// Destructor
		_destruct = destruct_Wcalendarhours;
		
		// ID property
		_get_ID = get_Wcalendarhours_ID;
		
		// Standard batch operation wrappers
		_save_batch = save_batch_Wcalendarhours;
		_delete_batch = delete_batch_Wcalendarhours;
		_refresh = refresh_Wcalendarhours;
		_reload = reload_Wcalendarhours;
		_get_id_from_batch = get_id_from_batch_Wcalendarhours;
		_reload_from_batch = reload_Wcalendarhours_from_batch;
		_reload_batch = reload_batch_Wcalendarhours;
	}
	
	/// <summary>
	/// Every constructor must call InitLazyReaders; without it _fkidcalendar stays null, and
	/// fkidcalendar, save() and reset() would throw NullReferenceException.
	/// </summary>
	public Wcalendarhours() : base()
	{
		InitLazyReaders();
	}
	
	// native object constructor to be used if some internal methods
	// constructs this class
	internal Wcalendarhours(IntPtr nativeObjPtr) : base(nativeObjPtr)
	{
		InitLazyReaders();
	}

	/// <summary>
	/// Chains through the IntPtr constructor, so InitLazyReaders runs there and is not repeated
	/// here.
	/// </summary>
	public Wcalendarhours(ParamListHolder original_data) : this(construct_Wcalendarhours(original_data))
	{
	}

	LazyEx<Wcalendar> _fkidcalendar;
	public Wcalendar fkidcalendar
	{
		get 
		{ 
			// Reads and writes go through the LazyEx from InitLazyReaders rather than straight to
			// native code, unlike the other properties of this class.
			return _fkidcalendar.Value;
		}
		set
		{ 
			_fkidcalendar.Value = value;
		}
	}
	
	/// <summary>
	/// Matches on data.ID, not on the calendar's native pointer; a null data throws
	/// NullReferenceException when ID is read.
	/// </summary>
	public static Wcalendarhours[] get_by_fkidcalendar( Wcalendar data )
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wcalendarhours_by_fkidcalendar(data.ID, out sz);
		});
	}
	
	public String endtime
	{
		get 
		{ 
			int res_len;
			// Arguments are evaluated left to right, so the native call fills res_len before its
			// value is passed to fromUTF8 as the length.
			return ParamListHolder.NativeUTF8String.fromUTF8(
				get_Wcalendarhours_endtime(Ptr, out res_len), res_len);
		}
		set
		{ 
			// The UTF-8 buffer is disposed as soon as set_Wcalendarhours_endtime returns, at the
			// end of the using block.
			using ( ParamListHolder.NativeUTF8String utf8_value = new ParamListHolder.NativeUTF8String(value) )
			{
				set_Wcalendarhours_endtime(Ptr, utf8_value.UTF8Value);
			}
		}
	}
	
	public static Wcalendarhours create_by_endtime(String data)
	{
		IntPtr obj = construct_Wcalendarhours_by_endtime(data);
		// A zero pointer from the native lookup becomes null instead of a wrapper around
		// IntPtr.Zero.
		if(obj == IntPtr.Zero) return null;
		return new Wcalendarhours(obj);
	}

	/// <summary>
	/// The lambda defers the native call to CreateFromIntPtrArray, which provides the out parameter
	/// sz and turns the returned pointer and count into an array.
	/// </summary>
	public static Wcalendarhours[] get_by_endtime(String data)
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wcalendarhours_by_endtime(data, out sz);
		});
	}
	
	public Int32 joindow
	{
		get 
		{ 
			// No caching: each read is a native call, and save() and reset() never touch this
			// value.
			return get_Wcalendarhours_joindow(Ptr);
		}
		set
		{ 
			set_Wcalendarhours_joindow(Ptr, value);
		}
	}
	
	public static Wcalendarhours create_by_joindow(int data)
	{
		IntPtr obj = construct_Wcalendarhours_by_joindow(data);
		if(obj == IntPtr.Zero) return null;
		return new Wcalendarhours(obj);
	}

	public static Wcalendarhours[] get_by_joindow(int data)
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wcalendarhours_by_joindow(data, out sz);
		});
	}
	
	public String joindt
	{
		get 
		{ 
			int res_len;
			// Same pointer-and-length decoding as endtime.
			return ParamListHolder.NativeUTF8String.fromUTF8(
				get_Wcalendarhours_joindt(Ptr, out res_len), res_len);
		}
		set
		{ 
			// Same short-lived UTF-8 buffer as the endtime setter.
			using ( ParamListHolder.NativeUTF8String utf8_value = new ParamListHolder.NativeUTF8String(value) )
			{
				set_Wcalendarhours_joindt(Ptr, utf8_value.UTF8Value);
			}
		}
	}
	
	public static Wcalendarhours create_by_joindt(String data)
	{
		IntPtr obj = construct_Wcalendarhours_by_joindt(data);
		// Null on a zero native pointer, as in create_by_endtime.
		if(obj == IntPtr.Zero) return null;
		return new Wcalendarhours(obj);
	}

	public static Wcalendarhours[] get_by_joindt(String data)
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wcalendarhours_by_joindt(data, out sz);
		});
	}
	
	public String starttime
	{
		get 
		{ 
			int res_len;
			// Same pointer-and-length decoding as endtime.
			return ParamListHolder.NativeUTF8String.fromUTF8(
				get_Wcalendarhours_starttime(Ptr, out res_len), res_len);
		}
		set
		{ 
			// Same short-lived UTF-8 buffer as the endtime setter.
			using ( ParamListHolder.NativeUTF8String utf8_value = new ParamListHolder.NativeUTF8String(value) )
			{
				set_Wcalendarhours_starttime(Ptr, utf8_value.UTF8Value);
			}
		}
	}
	
	public static Wcalendarhours create_by_starttime(String data)
	{
		IntPtr obj = construct_Wcalendarhours_by_starttime(data);
		if(obj == IntPtr.Zero) return null;
		return new Wcalendarhours(obj);
	}

	public static Wcalendarhours[] get_by_starttime(String data)
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wcalendarhours_by_starttime(data, out sz);
		});
	}
	
	
	private void InitLazyReaders()
	{
		// The reader returns null for a zero native pointer and otherwise wraps the pointer in a
		// new Wcalendar each time it is invoked.
		_fkidcalendar = new LazyEx<Wcalendar>(() => 
		{
			IntPtr nativeValue = get_Wcalendarhours_fkidcalendar(Ptr); 
			if(nativeValue == IntPtr.Zero) return null;
			
			return new Wcalendar(nativeValue);
		}, 
		(Wcalendar value) => 
		{
			// The writer maps a null calendar to IntPtr.Zero, so clearing the reference sends a
			// zero pointer to the native setter.
			set_Wcalendarhours_fkidcalendar(Ptr, value == null ? IntPtr.Zero : value.Ptr);
		});

	}
	
	public override void save()
	{
		// If a save on this same object is already in progress, this call returns at once instead
		// of re-entering.
		if (recursion_protect)
			return;
		try
		{
			if(!recursion_protect)
			{
				recursion_protect = true;
				
				// Save non-array properties first
				_fkidcalendar.SaveNoReset();
				
			}
		}
		finally
		{
			// Cleared in finally so that an exception from SaveNoReset does not leave the object
			// blocked from later save() or reset() calls.
			recursion_protect = false;
		}
	}
	
	public override void reset()
	{
		// Shares the recursion_protect flag with save(), so a reset begun during a save of this
		// object returns at once, and the reverse.
		if (recursion_protect)
			return;
		try
		{
			if(!recursion_protect)
			{
				recursion_protect = true;				
				// Reset non-array properties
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
