/*
 * Gives managed access to a native record that pairs a variable name with a value and links to a
 * Wgateway, with every field access going through tcxpscom_native. Its static constructor fills
 * the inherited delegate slots with this type's native exports for construction, destruction, ID
 * lookup, batch save and delete, and reload. Lookup helpers return one wrapped record, or null for
 * a zero pointer, or an array built by CreateFromIntPtrArray. The gateway link is held lazily and
 * is the only field that save and reset act on.
 */
using System;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wgatewaytplvalue: WbaseT<Wgatewaytplvalue>
	{
		/// <summary>
		/// Binds each inherited delegate slot to the matching Wgatewaytplvalue export. A new native
		/// type would need all thirteen assignments, because none of them is declared in this
		/// class.
		/// </summary>
		static Wgatewaytplvalue()
		{
			_construct = new __construct(construct_Wgatewaytplvalue);
			_construct_by_ID = new __construct_by_ID(construct_Wgatewaytplvalue_by_ID);
			_get_all = new __get_array(get_Wgatewaytplvalue_all);
			_release_ptr_array = new __release_ptr_array(ReleaseArray_Wgatewaytplvalue);
			_destruct = new __destruct(destruct_Wgatewaytplvalue);
			_get_ID = new __get_ID(get_Wgatewaytplvalue_ID);
			_save_batch = new __save_batch(save_batch_Wgatewaytplvalue);
			_delete_batch = new __delete_batch(delete_batch_Wgatewaytplvalue);
			_refresh = new __refresh(refresh_Wgatewaytplvalue);
			_reload = new __reload(reload_Wgatewaytplvalue);
			_get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Wgatewaytplvalue);
			_reload_from_batch = new __reload_from_batch(reload_Wgatewaytplvalue_from_batch);
			_reload_batch = new __reload_batch(reload_batch_Wgatewaytplvalue);
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wgatewaytplvalue( ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wgatewaytplvalue_by_ID( int ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_all(out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wgatewaytplvalue(IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void destruct_Wgatewaytplvalue(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_Wgatewaytplvalue_ID(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool save_batch_Wgatewaytplvalue(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool delete_batch_Wgatewaytplvalue(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool refresh_Wgatewaytplvalue(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wgatewaytplvalue(IntPtr obj, int id);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_batch_Wgatewaytplvalue(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_id_from_batch_Wgatewaytplvalue(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wgatewaytplvalue_from_batch(IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// Both instance constructors call InitLazyReaders, because the fkidgateway property and
		/// save and reset dereference _fkidgateway without checking it for null.
		/// </summary>
		public Wgatewaytplvalue(): base()
		{
			InitLazyReaders();
		}

		internal Wgatewaytplvalue(IntPtr nativeObjPtr): base(nativeObjPtr)
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Creates the native object first and hands its pointer to the pointer constructor, so the
		/// lazy link is set up once on this path as well.
		/// </summary>
		public Wgatewaytplvalue( ParamListHolder original_data)
			: this(construct_Wgatewaytplvalue(original_data))
		{
		}

		/// <summary>
		/// Holds the lazily read gateway link. Its reader and writer come from InitLazyReaders.
		/// </summary>
		LazyEx<Wgateway> _fkidgateway;
		public Wgateway fkidgateway
		{
			get { return _fkidgateway.Value;}
			set {_fkidgateway.Value = value;}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_fkidgateway(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wgatewaytplvalue_fkidgateway(IntPtr obj, IntPtr data);

		/// <summary>
		/// Queries the native side by the gateway's ID, and CreateFromIntPtrArray turns the
		/// returned pointer and the count in sz into wrappers. Passing null throws when the
		/// delegate reads data.ID.
		/// </summary>
		public static Wgatewaytplvalue[] get_by_fkidgateway( Wgateway data)
		{
			return Wgatewaytplvalue.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wgatewaytplvalue_by_fkidgateway(data.ID, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_by_fkidgateway( int ID, out int sz);

		public string varname
		{
			// Decodes the returned UTF-8 bytes using the length reported through sz.
			get
			{  int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wgatewaytplvalue_varname(Ptr, out sz), sz);}
			// The NativeUTF8String buffer lives only for the duration of the set call and is
			// disposed when the using block exits.
			set
			{ using(ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value))
			{ set_Wgatewaytplvalue_varname(Ptr, str.UTF8Value); }}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_varname(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wgatewaytplvalue_varname(IntPtr obj, IntPtr data);

		/// <summary>
		/// A zero pointer from the native lookup gives null, and any other pointer gets a new
		/// wrapper.
		/// </summary>
		public static Wgatewaytplvalue create_by_varname( string data)
		{
			IntPtr ptr = construct_Wgatewaytplvalue_by_varname(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wgatewaytplvalue res = new Wgatewaytplvalue(ptr);
			return res;
		}

		/// <summary>
		/// The search string uses default P/Invoke marshaling, unlike the setters, which encode
		/// UTF-8 explicitly.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wgatewaytplvalue_by_varname( string search_for);

		/// <summary>
		/// Returns every record whose varname matches, using the same delegate-and-count pattern as
		/// get_by_fkidgateway.
		/// </summary>
		public static Wgatewaytplvalue[] get_by_varname( string data)
		{
			return Wgatewaytplvalue.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wgatewaytplvalue_by_varname(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_by_varname( string search_for, out int sz);

		public string varvalue
		{
			get
			{  int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wgatewaytplvalue_varvalue(Ptr, out sz), sz);}
			set
			{ using(ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value))
			{ set_Wgatewaytplvalue_varvalue(Ptr, str.UTF8Value); }}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_varvalue(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wgatewaytplvalue_varvalue(IntPtr obj, IntPtr data);

		/// <summary>
		/// Looks up by varvalue and returns null on a zero pointer, as create_by_varname does.
		/// </summary>
		public static Wgatewaytplvalue create_by_varvalue( string data)
		{
			IntPtr ptr = construct_Wgatewaytplvalue_by_varvalue(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wgatewaytplvalue res = new Wgatewaytplvalue(ptr);
			return res;
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wgatewaytplvalue_by_varvalue( string search_for);

		public static Wgatewaytplvalue[] get_by_varvalue( string data)
		{
			return Wgatewaytplvalue.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wgatewaytplvalue_by_varvalue(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wgatewaytplvalue_by_varvalue( string search_for, out int sz);

		/// <summary>
		/// Reading gives null when the native link pointer is zero and otherwise a fresh Wgateway.
		/// Writing null sends IntPtr.Zero, and any other object sends its own Ptr.
		/// </summary>
		void InitLazyReaders()
		{
			_fkidgateway = new LazyEx<Wgateway>(
				delegate()
				{ IntPtr res = get_Wgatewaytplvalue_fkidgateway(Ptr);
				if(res == IntPtr.Zero)
				return null;
				return new Wgateway(res);
				},
				(Wgateway value) =>
				{ set_Wgatewaytplvalue_fkidgateway(Ptr, value == null ? IntPtr.Zero : ((Wgateway)value).Ptr); } );
		}

		/// <summary>
		/// The varname and varvalue setters already wrote through to the native object, so only the
		/// lazy gateway link remains to be saved. A call made while recursion_protect is set
		/// returns without action.
		/// </summary>
		public override void save()
		{
			if (recursion_protect)
				return;
			// The finally always clears recursion_protect, including when SaveNoReset throws, so
			// later save or reset calls still work.
			try
			{  if (!recursion_protect)
			{  recursion_protect = true;
			_fkidgateway.SaveNoReset(); } }
			finally
			{ recursion_protect = false; }
		}

		/// <summary>
		/// Shares recursion_protect with save, so while either of the two is running, a nested call
		/// to the other does nothing.
		/// </summary>
		public override void reset()
		{
			if (recursion_protect)
				return;
			try
			{  if (!recursion_protect)
			{  recursion_protect = true;
			_fkidgateway.Reset(); } }
			finally
			{ recursion_protect = false; }
		}
	}
}
