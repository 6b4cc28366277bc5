/*
 * Wraps one native conference-place extension record from the tcxpscom_native library. The static
 * constructor hands this type's native entry points to the generic base, so the base's shared
 * create, load, save, delete and reload logic reaches this record's native functions. The linked
 * Wdn and the child Wconferenceplaceproperties array sit in lazy holders: each is read through its
 * native getter on first access and written back through its native setter. The isgateway value
 * skips caching and goes to the native object on every access. The save, delete and reset methods
 * walk the two links under the recursion_protect flag, so a chain of linked objects that leads
 * back here stops instead of looping.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration.Exceptions;


namespace SOLLAVEX.Configuration.Interop
{
	internal class Wconferenceplaceextension : WbaseT<Wconferenceplaceextension>
	{
		/// <summary>
		/// Static fields of a generic type are separate for each closed type, so these assignments
		/// configure only WbaseT&lt;Wconferenceplaceextension&gt;. They run once, before the type
		/// is first used.
		/// </summary>
		static Wconferenceplaceextension()
		{
			_construct = construct_Wconferenceplaceextension;
			_construct_by_ID = construct_Wconferenceplaceextension_by_ID;
			_get_all = get_Wconferenceplaceextension_all;
			_release_ptr_array = ReleaseArray_Wconferenceplaceextension;
			_destruct = destruct_Wconferenceplaceextension;
			_get_ID = get_Wconferenceplaceextension_ID;
			_save_batch = save_batch_Wconferenceplaceextension;
			_delete_batch = delete_batch_Wconferenceplaceextension;
			_refresh = refresh_Wconferenceplaceextension;
			_reload = reload_Wconferenceplaceextension;
			_get_id_from_batch = get_id_from_batch_Wconferenceplaceextension;
			_reload_from_batch = reload_Wconferenceplaceextension_from_batch;
			_reload_batch = reload_batch_Wconferenceplaceextension;
		}

		/// <summary>
		/// Every import uses Cdecl and must match the native export name exactly, or the call fails
		/// with EntryPointNotFoundException on first use.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wconferenceplaceextension(ParamListHolder original_data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wconferenceplaceextension_by_ID(Int32 ID);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wconferenceplaceextension_all(out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wconferenceplaceextension(IntPtr add);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void destruct_Wconferenceplaceextension(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern Int32 get_Wconferenceplaceextension_ID(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool save_batch_Wconferenceplaceextension(IntPtr obj, IntPtr updateList);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool delete_batch_Wconferenceplaceextension(IntPtr obj, IntPtr updateList);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool refresh_Wconferenceplaceextension(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wconferenceplaceextension(IntPtr obj, Int32 id);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_batch_Wconferenceplaceextension(IntPtr updateResult);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern Int32 get_id_from_batch_Wconferenceplaceextension(IntPtr updateResult);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wconferenceplaceextension_from_batch(IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// The getter returns a native pointer array and writes its element count to sz. The setter
		/// takes a managed pointer array plus its length.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wconferenceplaceextension_list_conferenceplaceproperties_fkidconferenceplaceextension(IntPtr obj, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wconferenceplaceextension_list_conferenceplaceproperties_fkidconferenceplaceextension(IntPtr obj, IntPtr[] data, int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wconferenceplaceproperties(IntPtr data);
		/// <summary>
		/// Created per instance in InitLazyReaders, so every constructor must call that method
		/// before the property is touched.
		/// </summary>
		LazyEx<Wconferenceplaceproperties[]> _list_conferenceplaceproperties_fkidconferenceplaceextension;

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wconferenceplaceextension_fkiddn(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wconferenceplaceextension_fkiddn(IntPtr obj, IntPtr data);
		LazyEx<Wdn> _fkiddn;

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wconferenceplaceextension_by_fkiddn(Int32 ID, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.Int32 get_Wconferenceplaceextension_isgateway(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wconferenceplaceextension_isgateway(IntPtr obj, System.Int32 data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr construct_Wconferenceplaceextension_by_isgateway(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern System.IntPtr get_Wconferenceplaceextension_by_isgateway(Int32 search_for, out int sz);

		public Wconferenceplaceextension()
		{
			// No native pointer is passed here. The holders read Ptr when they run rather than
			// when they are built, so they see any pointer set later.
			InitLazyReaders();
		}

		internal Wconferenceplaceextension(IntPtr nativeObjPtr)
			: base(nativeObjPtr)
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Builds the native object from the parameter list and then chains to the pointer
		/// constructor, which sets up the lazy holders.
		/// </summary>
		public Wconferenceplaceextension(ParamListHolder original_data)
			: this(construct_Wconferenceplaceextension(original_data))
		{
		}

		public Wconferenceplaceproperties[] list_conferenceplaceproperties_fkidconferenceplaceextension
		{
			get
			{
				return _list_conferenceplaceproperties_fkidconferenceplaceextension.Value;
			} 
			set
			{
				 _list_conferenceplaceproperties_fkidconferenceplaceextension.Value = value;
			}
		}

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

		public static Wconferenceplaceextension[] get_by_fkiddn(Wdn data)
		{
			// Searches by the Wdn's ID, so a null argument throws NullReferenceException before
			// any native call.
			return CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceextension_by_fkiddn(data.ID, out sz));
		}

		public System.Int32 isgateway
		{
			get
			{
				// Read and written directly on every access with no caching, so reset leaves it
				// untouched.
				return get_Wconferenceplaceextension_isgateway(Ptr);
			} 
			set
			{
				set_Wconferenceplaceextension_isgateway(Ptr, value);
			}
		}

		public static Wconferenceplaceextension create_by_isgateway(Int32 data)
		{
			var nativeObj = construct_Wconferenceplaceextension_by_isgateway(data);
			// A zero pointer from the native lookup means no match, and the method returns null
			// instead of an empty wrapper.
			return nativeObj != IntPtr.Zero ? new Wconferenceplaceextension(nativeObj) : null;
		}

		public static Wconferenceplaceextension[] get_by_isgateway(Int32 data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceextension_by_isgateway(data, out sz));
		}

		private void InitLazyReaders()
		{
			// The getter wraps each returned pointer. The setter saves every child first, so each
			// has its native state before its pointer is passed. A null list is sent as a null
			// array with count 0.
			_list_conferenceplaceproperties_fkidconferenceplaceextension = new LazyEx<Wconferenceplaceproperties[]>(()=>
				WbaseT<Wconferenceplaceproperties>.CreateFromIntPtrArray((out int sz) => get_Wconferenceplaceextension_list_conferenceplaceproperties_fkidconferenceplaceextension(Ptr, out sz)),
				value=> 
				{
					if (value != null)
						foreach (var objectToSave in value)
							objectToSave.save();
					set_Wconferenceplaceextension_list_conferenceplaceproperties_fkidconferenceplaceextension(Ptr, value != null?value.Select(x=>x.Ptr).ToArray():null, value != null?value.Length:0);
				}
			);
			_fkiddn = new LazyEx<Wdn>(()=>
			{
				var resPtr = get_Wconferenceplaceextension_fkiddn(Ptr);
				// A zero native pointer becomes null, and the setter maps null back to
				// IntPtr.Zero.
				return resPtr != IntPtr.Zero ? new Wdn(resPtr) : null;
			},
				value=> 
				{
					set_Wconferenceplaceextension_fkiddn(Ptr, value == null?IntPtr.Zero:value.Ptr);
				}
			);
		}

		public override void save()
		{
			// Returns at once when the flag is set, for example when a linked object's save comes
			// back to this one.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					// Writes the Wdn link first, then the child list. The finally block clears the
					// flag even if one of these throws.
					_fkiddn.SaveNoReset();
					_list_conferenceplaceproperties_fkidconferenceplaceextension.SaveNoReset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}

		public override void delete()
		{
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					// Only the child list is passed to deletelist here. The Wdn link is not
					// touched.
					deletelist(_list_conferenceplaceproperties_fkidconferenceplaceextension);
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}

		public override void reset()
		{
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					// Drops both cached values, so the next access reads them again from the
					// native object.
					_fkiddn.Reset();
					_list_conferenceplaceproperties_fkidconferenceplaceextension.Reset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}
	}
}
