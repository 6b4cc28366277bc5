/*
 * Wraps one native record type from tcxpscom_native as a managed object whose text and integer
 * fields are read and written through P/Invoke on the wrapped pointer Ptr at every access. The
 * static constructor stores this type's native lifecycle, ID, batch and reload exports in delegate
 * fields the class inherits rather than declares. Static create_by_* and get_by_* helpers run
 * native lookups and wrap the returned pointers. The fkiddn link to a Wdn is the one field held in
 * a LazyEx, and save and reset work on it under a shared re-entry flag.
 */
using System;
using System.Runtime.InteropServices;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wdnprop: WbaseT<Wdnprop>
	{
		/// <summary>
		/// Runs once before Wdnprop is first used. The delegate fields it fills are not declared in
		/// this class, so each must be pointed at this type's own export; a slot left unset keeps
		/// whatever value it had before.
		/// </summary>
		static Wdnprop()
		{
			_construct = new __construct(construct_Wdnprop);
			_construct_by_ID = new __construct_by_ID(construct_Wdnprop_by_ID);
			_get_all = new __get_array(get_Wdnprop_all);
			_release_ptr_array = new __release_ptr_array(ReleaseArray_Wdnprop);
			_destruct = new __destruct(destruct_Wdnprop);
			_get_ID = new __get_ID(get_Wdnprop_ID);
			_save_batch = new __save_batch(save_batch_Wdnprop);
			_delete_batch = new __delete_batch(delete_batch_Wdnprop);
			_refresh = new __refresh(refresh_Wdnprop);
			_reload = new __reload(reload_Wdnprop);
			_get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Wdnprop);
			_reload_from_batch = new __reload_from_batch(reload_Wdnprop_from_batch);
			_reload_batch = new __reload_batch(reload_batch_Wdnprop);
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop( ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop_by_ID( int ID);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_all(out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wdnprop(IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void destruct_Wdnprop(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_Wdnprop_ID(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool save_batch_Wdnprop(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool delete_batch_Wdnprop(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool refresh_Wdnprop(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wdnprop(IntPtr obj, int id);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_batch_Wdnprop(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_id_from_batch_Wdnprop(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern bool reload_Wdnprop_from_batch(IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// base() handles the pointer setup. InitLazyReaders must still run here so that _fkiddn is
		/// not null when fkiddn, save or reset touch it.
		/// </summary>
		public Wdnprop(): base()
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Wraps a pointer that a native call has already returned, as the create_by_* helpers do.
		/// </summary>
		internal Wdnprop(IntPtr nativeObjPtr): base(nativeObjPtr)
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Builds the native object from the parameter list, then chains to the pointer
		/// constructor, so InitLazyReaders runs exactly once on this path too.
		/// </summary>
		public Wdnprop( ParamListHolder original_data)
			: this(construct_Wdnprop(original_data))
		{
		}

		/// <summary>
		/// Backing store for fkiddn. Its read and write delegates are assigned in InitLazyReaders,
		/// not here.
		/// </summary>
		LazyEx<Wdn> _fkiddn;
		public Wdn fkiddn
		{
			get { return _fkiddn.Value;}
			set {_fkiddn.Value = value;}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_fkiddn(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wdnprop_fkiddn(IntPtr obj, IntPtr data);

		/// <summary>
		/// Passes the ID of the given Wdn to the native query. The delegate returns the array
		/// pointer and reports its length through sz for CreateFromIntPtrArray. A null data fails
		/// as soon as the delegate reads data.ID.
		/// </summary>
		public static Wdnprop[] get_by_fkiddn( Wdn data)
		{
			return Wdnprop.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wdnprop_by_fkiddn(data.ID, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_by_fkiddn( int ID, out int sz);

		public string description
		{
			// The native getter returns a pointer and, in sz, a length, and fromUTF8 decodes the
			// text using that pair.
			get
			{  int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdnprop_description(Ptr, out sz), sz);}
			// The text is encoded into a NativeUTF8String whose buffer exists only until the using
			// block ends, which is right after the native setter returns.
			set
			{ using(ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value))
			{ set_Wdnprop_description(Ptr, str.UTF8Value); }}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_description(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wdnprop_description(IntPtr obj, IntPtr data);

		/// <summary>
		/// Runs a native single-record lookup by description. A zero pointer is returned as null
		/// rather than wrapped in an object around an empty pointer.
		/// </summary>
		public static Wdnprop create_by_description( string data)
		{
			IntPtr ptr = construct_Wdnprop_by_description(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wdnprop res = new Wdnprop(ptr);
			return res;
		}

		/// <summary>
		/// The search text goes through the default P/Invoke string marshaling, not through the
		/// NativeUTF8String encoding that the property setters use.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop_by_description( string search_for);

		/// <summary>
		/// Follows the get_by_fkiddn pattern, but the key is the description text.
		/// </summary>
		public static Wdnprop[] get_by_description( string data)
		{
			return Wdnprop.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wdnprop_by_description(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_by_description( string search_for, out int sz);

		public string name
		{
			get
			{  int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdnprop_name(Ptr, out sz), sz);}
			set
			{ using(ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value))
			{ set_Wdnprop_name(Ptr, str.UTF8Value); }}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_name(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wdnprop_name(IntPtr obj, IntPtr data);

		/// <summary>
		/// Follows create_by_description: a zero pointer from the native lookup becomes null.
		/// </summary>
		public static Wdnprop create_by_name( string data)
		{
			IntPtr ptr = construct_Wdnprop_by_name(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wdnprop res = new Wdnprop(ptr);
			return res;
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop_by_name( string search_for);

		public static Wdnprop[] get_by_name( string data)
		{
			return Wdnprop.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wdnprop_by_name(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_by_name( string search_for, out int sz);

		/// <summary>
		/// An integer field, so there is no buffer or decoding step. Each get and set is one direct
		/// native call.
		/// </summary>
		public int propertytype
		{
			get
			{  return get_Wdnprop_propertytype(Ptr);}
			set
			{ set_Wdnprop_propertytype(Ptr, value); }
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern int get_Wdnprop_propertytype(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wdnprop_propertytype(IntPtr obj, int data);

		/// <summary>
		/// Looks up by an integer key. Apart from the key type it behaves like the string-keyed
		/// create_by_* helpers.
		/// </summary>
		public static Wdnprop create_by_propertytype( int data)
		{
			IntPtr ptr = construct_Wdnprop_by_propertytype(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wdnprop res = new Wdnprop(ptr);
			return res;
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop_by_propertytype( int search_for);

		public static Wdnprop[] get_by_propertytype( int data)
		{
			return Wdnprop.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wdnprop_by_propertytype(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_by_propertytype( int search_for, out int sz);

		/// <summary>
		/// In this setter, value is C#'s implicit setter parameter, not the property, so the
		/// assigned text is what gets encoded.
		/// </summary>
		public string value
		{
			get
			{  int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wdnprop_value(Ptr, out sz), sz);}
			set
			{ using(ParamListHolder.NativeUTF8String str = new ParamListHolder.NativeUTF8String(value))
			{ set_Wdnprop_value(Ptr, str.UTF8Value); }}
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_value(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern void set_Wdnprop_value(IntPtr obj, IntPtr data);

		public static Wdnprop create_by_value( string data)
		{
			IntPtr ptr = construct_Wdnprop_by_value(data);
			if(ptr == IntPtr.Zero)
				return null;
			Wdnprop res = new Wdnprop(ptr);
			return res;
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr construct_Wdnprop_by_value( string search_for);

		public static Wdnprop[] get_by_value( string data)
		{
			return Wdnprop.CreateFromIntPtrArray(delegate( out int sz)
			{ return get_Wdnprop_by_value(data, out sz);} );
		}

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr get_Wdnprop_by_value( string search_for, out int sz);

		/// <summary>
		/// Called from each instance constructor. Reading the link yields null for a zero native
		/// pointer and otherwise a fresh Wdn over it. Writing null passes IntPtr.Zero to the native
		/// setter.
		/// </summary>
		void InitLazyReaders()
		{
			_fkiddn = new LazyEx<Wdn>(
				delegate()
				{ IntPtr res = get_Wdnprop_fkiddn(Ptr);
				if(res == IntPtr.Zero)
				return null;
				return new Wdn(res);
				},
				(Wdn value) =>
				{ set_Wdnprop_fkiddn(Ptr, value == null ? IntPtr.Zero : ((Wdn)value).Ptr); } );
		}

		/// <summary>
		/// Only the fkiddn link is handled here, because the text and integer setters already
		/// pushed their values to the native object. If recursion_protect is already set, a
		/// re-entrant call returns at once.
		/// </summary>
		public override void save()
		{
			if (recursion_protect)
				return;
			// The finally clears the flag even if SaveNoReset throws, so a failed save does not
			// block every later save and reset.
			try
			{  if (!recursion_protect)
			{  recursion_protect = true;
			_fkiddn.SaveNoReset(); } }
			finally
			{ recursion_protect = false; }
		}

		/// <summary>
		/// Uses the same recursion_protect flag as save, so a reset reached while save is running
		/// is skipped, and the reverse holds as well.
		/// </summary>
		public override void reset()
		{
			if (recursion_protect)
				return;
			try
			{  if (!recursion_protect)
			{  recursion_protect = true;
			_fkiddn.Reset(); } }
			finally
			{ recursion_protect = false; }
		}
	}
}
