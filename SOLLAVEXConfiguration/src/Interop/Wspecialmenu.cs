/*
 * Wraps a record from the tcxpscom_native library as a managed object whose related Wdn, fkiddn,
 * is read and written through native calls only when accessed. The static constructor gives each
 * native entry point to the generic base WbaseT as a delegate. Each instance holds a native
 * pointer, Ptr, and a lazy wrapper for fkiddn built by InitLazyReaders. The save and reset methods
 * act on that wrapper, guarded by the shared recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wspecialmenu : WbaseT<Wspecialmenu>
	{
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wspecialmenu(
							ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wspecialmenu_by_ID(Int32 ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wspecialmenu_all(out Int32 sz);

		
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wspecialmenu(IntPtr add);
		
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void destruct_Wspecialmenu(IntPtr obj);
		
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern Int32 get_Wspecialmenu_ID(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool save_batch_Wspecialmenu(IntPtr obj, IntPtr updateList);
	
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool delete_batch_Wspecialmenu(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool refresh_Wspecialmenu(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wspecialmenu(IntPtr obj, Int32 id);
	
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_batch_Wspecialmenu(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern Int32 get_id_from_batch_Wspecialmenu(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wspecialmenu_from_batch(IntPtr obj, IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wspecialmenu_fkiddn(IntPtr obj);
		
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wspecialmenu_fkiddn(IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wspecialmenu_by_fkiddn(Int32 ID, out Int32 sz);

		/// <summary>
		/// The base's delegate fields are assigned without an instance, so they live on the closed
		/// type WbaseT&lt;Wspecialmenu&gt;. This type's entry points therefore stay apart from
		/// those of other wrappers built on the same base.
		/// </summary>
		static Wspecialmenu()
		{
			_construct = construct_Wspecialmenu;
			_construct_by_ID = construct_Wspecialmenu_by_ID;
			_get_all = get_Wspecialmenu_all;
			_release_ptr_array = ReleaseArray_Wspecialmenu;
			_destruct = destruct_Wspecialmenu;
			_get_ID = get_Wspecialmenu_ID;
			_save_batch = save_batch_Wspecialmenu;
			_delete_batch = delete_batch_Wspecialmenu;
			_refresh = refresh_Wspecialmenu;
			_reload = reload_Wspecialmenu;
			_get_id_from_batch = get_id_from_batch_Wspecialmenu;
			_reload_from_batch = reload_Wspecialmenu_from_batch;
			_reload_batch = reload_batch_Wspecialmenu;
		}
		
		/// <summary>
		/// Every constructor must run InitLazyReaders, otherwise _fkiddn stays null and any use of
		/// fkiddn throws NullReferenceException.
		/// </summary>
		public Wspecialmenu(): base()
		{
			InitLazyReaders();			
		}
	
		internal Wspecialmenu(IntPtr nativeObjPtr): base(nativeObjPtr)
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Chains to the pointer constructor, so the native object built from original_data becomes
		/// Ptr before the lazy reader is set up.
		/// </summary>
		public Wspecialmenu (ParamListHolder original_data)
			: this(construct_Wspecialmenu(original_data))
		{
		}

		#region *** Properties ***
				
		
		private LazyEx<Wdn> _fkiddn;
		public Wdn fkiddn
		{
			get{ return _fkiddn.Value; }
			set{ _fkiddn.Value = value; }
		}
				
		#endregion
		
		
		
		#region *** Static Readers Functions ***
		
		/// <summary>
		/// The native lookup receives data.ID and reports the element count through sz to
		/// CreateFromIntPtrArray. A null data throws when data.ID is read.
		/// </summary>
		public static Wspecialmenu[] get_by_fkiddn(Wdn data)
		{
			return CreateFromIntPtrArray((out Int32 sz) => get_Wspecialmenu_by_fkiddn (data.ID, out sz));
		}
		
		#endregion		
		
		private void InitLazyReaders()
		{
			_fkiddn = new LazyEx<Wdn>(()=>
			{
				// A zero pointer from native code becomes null rather than a Wdn around an empty
				// pointer; the setter below mirrors this by sending IntPtr.Zero for null.
				var obj_ptr = get_Wspecialmenu_fkiddn(Ptr);
				
				return obj_ptr != IntPtr.Zero ? new Wdn(obj_ptr) : null;
			},
			(value)=>
			{
				set_Wspecialmenu_fkiddn(Ptr, value!= null ? value.Ptr : IntPtr.Zero );
			});
		}				
		
		
		public override void save()
		{
			// A call made while the flag is already set on this object returns at once, so a cycle
			// back into save ends here.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
				
					_fkiddn.SaveNoReset();				
				}
			}
			finally
			{
				// Clearing the flag in finally keeps later save or reset calls working even if
				// SaveNoReset throws.
				recursion_protect = false;
			}			
		}		
				
		
		public override void reset()
		{
			// Uses the same flag as save, so a reset started during a save on this object is
			// skipped.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					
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
