/*
 * Wraps one native park-extension record from the tcxpscom_native library, in the same shape as
 * the other interop wrappers. The static constructor assigns this type's native entry points to
 * inherited delegate fields for shared code to invoke. The single property, fkiddn, is a reference
 * to a Wdn held in a LazyEx built by InitLazyReaders. save() calls SaveNoReset on it and reset()
 * calls Reset, both guarded by recursion_protect. get_by_fkiddn lists the records that point at a
 * given Wdn.
 */
using System;
using System.Runtime.InteropServices;
using System.Numerics;

namespace SOLLAVEX.Configuration.Interop
{
internal class Wparkextension : WbaseT<Wparkextension>
{

	// Native DLL imports
	
	// Constructors
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wparkextension(ParamListHolder original_data);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr construct_Wparkextension_by_ID(int ID);
	
	// Array getting
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wparkextension_all(out int sz);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   ReleaseArray_Wparkextension(IntPtr add);
	
	// Destructor
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern void   destruct_Wparkextension(IntPtr obj);
	
	// ID property
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern Int32 get_Wparkextension_ID(IntPtr obj);
	
	// Standard batch operation wrappers
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool save_batch_Wparkextension(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool delete_batch_Wparkextension(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool refresh_Wparkextension(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_Wparkextension(IntPtr obj, int id);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_batch_Wparkextension(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern int get_id_from_batch_Wparkextension(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	static extern bool reload_Wparkextension_from_batch(IntPtr obj, IntPtr updateResult);
	
	// Property accessors and maybe some helper functions
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wparkextension_fkiddn(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern void   set_Wparkextension_fkiddn(IntPtr obj, IntPtr data);
	/// <summary>
	/// Looks records up by the Wdn's integer ID and reports a count through sz for
	/// CreateFromIntPtrArray.
	/// </summary>
	[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
	static extern IntPtr get_Wparkextension_by_fkiddn(int ID, out int sz);

	/// <summary>
	/// Runs once, before the first instance is created or any static member is used, so every
	/// delegate is assigned first.
	/// </summary>
	static Wparkextension()
	{
		// Constructors
		_construct = construct_Wparkextension;
		_construct_by_ID = construct_Wparkextension_by_ID;
		
		// Array getting
		_get_all = get_Wparkextension_all;
		_release_ptr_array = ReleaseArray_Wparkextension;
		
		// Destructor
		_destruct = destruct_Wparkextension;
		
		// ID property
		_get_ID = get_Wparkextension_ID;
		
		// Standard batch operation wrappers
		_save_batch = save_batch_Wparkextension;
		_delete_batch = delete_batch_Wparkextension;
		_refresh = refresh_Wparkextension;
		_reload = reload_Wparkextension;
		_get_id_from_batch = get_id_from_batch_Wparkextension;
		_reload_from_batch = reload_Wparkextension_from_batch;
		_reload_batch = reload_batch_Wparkextension;
	}
	
	/// <summary>
	/// InitLazyReaders must run in each constructor; otherwise _fkiddn stays null and fkiddn,
	/// save() and reset() throw NullReferenceException.
	/// </summary>
	public Wparkextension() : base()
	{
		InitLazyReaders();
	}
	
	// native object constructor to be used if some internal methods
	// constructs this class
	internal Wparkextension(IntPtr nativeObjPtr) : base(nativeObjPtr)
	{
		InitLazyReaders();
	}

	/// <summary>
	/// Chains through the IntPtr constructor, which runs InitLazyReaders.
	/// </summary>
	public Wparkextension(ParamListHolder original_data) : this(construct_Wparkextension(original_data))
	{
	}

	LazyEx<Wdn> _fkiddn;
	public Wdn fkiddn
	{
		get 
		{ 
			return _fkiddn.Value;
		}
		set
		{ 
			_fkiddn.Value = value;
		}
	}
	
	/// <summary>
	/// Uses data.ID, so a null data throws NullReferenceException before any native call is made.
	/// </summary>
	public static Wparkextension[] get_by_fkiddn( Wdn data )
	{
		return CreateFromIntPtrArray((out int sz) =>
		{
			return get_Wparkextension_by_fkiddn(data.ID, out sz);
		});
	}
	
	
	private void InitLazyReaders()
	{
		// The reader returns null for a zero native pointer and otherwise wraps the pointer in a
		// new Wdn each time it is invoked.
		_fkiddn = new LazyEx<Wdn>(() => 
		{
			IntPtr nativeValue = get_Wparkextension_fkiddn(Ptr); 
			if(nativeValue == IntPtr.Zero) return null;
			
			return new Wdn(nativeValue);
		}, 
		(Wdn value) => 
		{
			// A null Wdn is sent to native code as IntPtr.Zero.
			set_Wparkextension_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr);
		});

	}
	
	public override void save()
	{
		// Returns at once if a save or reset of this object is already running, which stops
		// re-entry.
		if (recursion_protect)
			return;
		try
		{
			if(!recursion_protect)
			{
				recursion_protect = true;
				
				// Save non-array properties first
				_fkiddn.SaveNoReset();
				
			}
		}
		finally
		{
			// The finally block clears the flag even when SaveNoReset throws, so later calls are
			// not skipped.
			recursion_protect = false;
		}
	}
	
	public override void reset()
	{
		// Uses the same recursion_protect flag as save(), so neither method can re-enter the other
		// on this object.
		if (recursion_protect)
			return;
		try
		{
			if(!recursion_protect)
			{
				recursion_protect = true;				
				// Reset non-array properties
				_fkiddn.Reset();
				
			}

		}
		finally
		{
			recursion_protect = false;
		}
	}

}
}
