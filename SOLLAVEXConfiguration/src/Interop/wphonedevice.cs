/*
 * Wraps an object from the tcxpscom_native library as a managed object, binding each of its
 * columns to a set of P/Invoke entry points. The static constructor hands this type's lifecycle
 * and batch functions to the generic base, which then calls them for Wphonedevice without naming
 * them. For every column, a property reads and writes the current native object through Ptr, a
 * create_by_ function returns one wrapper or null, and a get_by_ function returns an array built
 * by CreateFromIntPtrArray. Integer columns cross as plain ints; string columns go through
 * ParamListHolder.NativeUTF8String when read and written.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wphonedevice : WbaseT<Wphonedevice>
	{
		/// <summary>
		/// Fills the base's static delegate slots with this type's native functions; because static
		/// fields of a generic base are separate for each closed type, this sets only the slots of
		/// WbaseT&lt;Wphonedevice&gt;. The runtime runs it before the first Wphonedevice is created
		/// or any static member of Wphonedevice is used, but a read of those base fields that
		/// touches neither would not trigger it.
		/// </summary>
		static Wphonedevice() 
		{
			_construct = construct_Wphonedevice;
			_construct_by_ID = construct_Wphonedevice_by_ID;
			_get_all = get_Wphonedevice_all;
			_release_ptr_array = ReleaseArray_Wphonedevice; 
			_destruct = destruct_Wphonedevice;
			_get_ID = get_Wphonedevice_ID;
			_save_batch = save_batch_Wphonedevice;
			_delete_batch = delete_batch_Wphonedevice;
			_refresh = refresh_Wphonedevice;
			_reload = reload_Wphonedevice;
			_get_id_from_batch = get_id_from_batch_Wphonedevice;
			_reload_from_batch = reload_Wphonedevice_from_batch;
			_reload_batch = reload_batch_Wphonedevice;
		}
		
		/// <summary>
		/// Every import targets the same native library with the Cdecl convention; each entry name
		/// is resolved only on its first call, so a misspelt export fails then and not at load.
		/// </summary>
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice(ParamListHolder original_data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_ID(int ID); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_all(out int sz);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Wphonedevice(IntPtr add);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void destruct_Wphonedevice(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wphonedevice_ID(IntPtr obj);
		/// <summary>
		/// These bool results use the default marshalling of a 4-byte native BOOL, so the native
		/// function must return a 32-bit value.
		/// </summary>
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool save_batch_Wphonedevice(IntPtr obj, IntPtr updateList);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool delete_batch_Wphonedevice(IntPtr obj, IntPtr updateList);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool refresh_Wphonedevice(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wphonedevice(IntPtr obj, int id);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_batch_Wphonedevice(IntPtr updateResult);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_id_from_batch_Wphonedevice(IntPtr updateResult);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wphonedevice_from_batch(IntPtr obj, IntPtr updateResult);
				
		/// <summary>
		/// Passes no native pointer to the base and creates no native object itself.
		/// </summary>
		public Wphonedevice()
		{
			InitLazyReaders();
		}
		
		/// <summary>
		/// Wraps a pointer already returned by native code; every create_by_ function uses this
		/// only after ruling out IntPtr.Zero.
		/// </summary>
		internal Wphonedevice(IntPtr nativeObjPtr) : base(nativeObjPtr)
		{
			InitLazyReaders();
		}
		
		/// <summary>
		/// Builds the native object from original_data and wraps it; unlike the create_by_
		/// functions it does not check for IntPtr.Zero, so it yields a wrapper even when native
		/// construction returns a zero pointer.
		/// </summary>
		public Wphonedevice(ParamListHolder original_data) : this(construct_Wphonedevice(original_data)) {}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wphonedevice_canblanksdp(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_canblanksdp(IntPtr obj, int data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_canblanksdp(int search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_canblanksdp(int search_for, out int sz); 

		/// <summary>
		/// Both accessors go straight to the native object through Ptr with no managed cache, so
		/// each read is a fresh native call and a set is seen only through native state.
		/// </summary>
		public int canblanksdp {
			get { return get_Wphonedevice_canblanksdp(Ptr); }
			set { set_Wphonedevice_canblanksdp(Ptr, value); }
		}
		
		/// <summary>
		/// Asks native code for one object matching data; a zero pointer becomes null instead of a
		/// wrapper over IntPtr.Zero, so callers must check the result.
		/// </summary>
		public static Wphonedevice create_by_canblanksdp(int data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_canblanksdp(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// The lambda binds data so the search fits the __get_array shape of a function taking only
		/// the out count; CreateFromIntPtrArray turns its result into the array returned here.
		/// </summary>
		public static Wphonedevice[] get_by_canblanksdp(int data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_canblanksdp(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wphonedevice_canrecvonly(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_canrecvonly(IntPtr obj, int data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_canrecvonly(int search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_canrecvonly(int search_for, out int sz); 

		/// <summary>
		/// Same pattern as canblanksdp: every get and set is a native call on Ptr.
		/// </summary>
		public int canrecvonly {
			get { return get_Wphonedevice_canrecvonly(Ptr); }
			set { set_Wphonedevice_canrecvonly(Ptr, value); }
		}
		
		/// <summary>
		/// Returns null rather than a wrapper when native code gives back IntPtr.Zero.
		/// </summary>
		public static Wphonedevice create_by_canrecvonly(int data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_canrecvonly(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// data is captured by the lambda, so each call builds its own delegate for that value.
		/// </summary>
		public static Wphonedevice[] get_by_canrecvonly(int data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_canrecvonly(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wphonedevice_canreinvite(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_canreinvite(IntPtr obj, int data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_canreinvite(int search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_canreinvite(int search_for, out int sz); 

		/// <summary>
		/// The flag crosses as a plain int with no range check here, so any int value reaches
		/// native code unchanged.
		/// </summary>
		public int canreinvite {
			get { return get_Wphonedevice_canreinvite(Ptr); }
			set { set_Wphonedevice_canreinvite(Ptr, value); }
		}
		
		/// <summary>
		/// A zero pointer maps to null; any other pointer is wrapped by the new object.
		/// </summary>
		public static Wphonedevice create_by_canreinvite(int data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_canreinvite(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// Built the same way as get_by_canblanksdp, with data captured for the delegate.
		/// </summary>
		public static Wphonedevice[] get_by_canreinvite(int data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_canreinvite(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wphonedevice_canreplaces(IntPtr obj);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_canreplaces(IntPtr obj, int data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_canreplaces(int search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_canreplaces(int search_for, out int sz); 

		/// <summary>
		/// Neither accessor touches managed state; only the native object behind Ptr changes.
		/// </summary>
		public int canreplaces {
			get { return get_Wphonedevice_canreplaces(Ptr); }
			set { set_Wphonedevice_canreplaces(Ptr, value); }
		}
		
		/// <summary>
		/// Returns null when the native lookup gives back a zero pointer.
		/// </summary>
		public static Wphonedevice create_by_canreplaces(int data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_canreplaces(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// Captures data in the lambda and lets CreateFromIntPtrArray build the result array.
		/// </summary>
		public static Wphonedevice[] get_by_canreplaces(int data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_canreplaces(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		/// <summary>
		/// String getters return a native pointer plus a length in sz; both are handed together to
		/// fromUTF8 to build the managed string.
		/// </summary>
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_manufacturer(IntPtr obj, out int sz);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_manufacturer(IntPtr obj, IntPtr data);
		/// <summary>
		/// The search functions take string directly, so their text is marshalled with the default
		/// DllImport character set rather than through NativeUTF8String as the setter is.
		/// </summary>
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_manufacturer(string search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_manufacturer(string search_for, out int sz); 

		public string manufacturer {
			get { 
int resultSize;
// resultSize is filled by the native call, which runs before fromUTF8 reads it, so the pointer and
// its length always come from the same call.
return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonedevice_manufacturer(Ptr, out resultSize), resultSize); 
}
			set {
// The UTF-8 copy lives only inside the using block; its Dispose runs as soon as
// set_Wphonedevice_manufacturer returns, so the pointer is handed over only for that call.
using (var UTF8_value = new ParamListHolder.NativeUTF8String(value))
{
set_Wphonedevice_manufacturer(Ptr, UTF8_value.UTF8Value);
}
}
		}
		
		/// <summary>
		/// The managed string goes to the native lookup as is; a zero pointer comes back as null.
		/// </summary>
		public static Wphonedevice create_by_manufacturer(string data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_manufacturer(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// Returns whatever CreateFromIntPtrArray builds from the native search for this text.
		/// </summary>
		public static Wphonedevice[] get_by_manufacturer(string data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_manufacturer(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_model(IntPtr obj, out int sz);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_model(IntPtr obj, IntPtr data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_model(string search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_model(string search_for, out int sz); 

		public string model {
			get { 
int resultSize;
// Same read path as manufacturer: pointer and length from one native call, decoded by fromUTF8.
return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonedevice_model(Ptr, out resultSize), resultSize); 
}
			set {
// The converted buffer is disposed right after the native setter returns.
using (var UTF8_value = new ParamListHolder.NativeUTF8String(value))
{
set_Wphonedevice_model(Ptr, UTF8_value.UTF8Value);
}
}
		}
		
		/// <summary>
		/// A zero pointer from the native lookup becomes null.
		/// </summary>
		public static Wphonedevice create_by_model(string data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_model(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// data is captured for the __get_array delegate passed to CreateFromIntPtrArray.
		/// </summary>
		public static Wphonedevice[] get_by_model(string data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_model(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_revision(IntPtr obj, out int sz);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_revision(IntPtr obj, IntPtr data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_revision(string search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_revision(string search_for, out int sz); 

		public string revision {
			get { 
int resultSize;
// Pointer and length come from the same native call and are decoded together.
return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonedevice_revision(Ptr, out resultSize), resultSize); 
}
			set {
// The UTF-8 buffer exists only for the duration of set_Wphonedevice_revision.
using (var UTF8_value = new ParamListHolder.NativeUTF8String(value))
{
set_Wphonedevice_revision(Ptr, UTF8_value.UTF8Value);
}
}
		}
		
		/// <summary>
		/// Returns null instead of wrapping IntPtr.Zero.
		/// </summary>
		public static Wphonedevice create_by_revision(string data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_revision(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// Search text is marshalled by the default DllImport rules, as for the other string
		/// lookups.
		/// </summary>
		public static Wphonedevice[] get_by_revision(string data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_revision(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_useragentidentifier(IntPtr obj, out int sz);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wphonedevice_useragentidentifier(IntPtr obj, IntPtr data);
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wphonedevice_by_useragentidentifier(string search_for); 
		[DllImport(@"tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wphonedevice_by_useragentidentifier(string search_for, out int sz); 

		public string useragentidentifier {
			get { 
int resultSize;
// Decoded from the pointer and byte count that the native getter returns together.
return ParamListHolder.NativeUTF8String.fromUTF8(get_Wphonedevice_useragentidentifier(Ptr, out resultSize), resultSize); 
}
			set {
// Converted to a native UTF-8 buffer that is disposed once the setter call returns.
using (var UTF8_value = new ParamListHolder.NativeUTF8String(value))
{
set_Wphonedevice_useragentidentifier(Ptr, UTF8_value.UTF8Value);
}
}
		}
		
		/// <summary>
		/// A zero pointer from native code yields null, so callers must check before use.
		/// </summary>
		public static Wphonedevice create_by_useragentidentifier(string data) 
		{
			IntPtr new_data = construct_Wphonedevice_by_useragentidentifier(data); 
			if(new_data == IntPtr.Zero)
				return null; 
			else
				return new Wphonedevice(new_data); 
		}
		
		/// <summary>
		/// Like every get_by_ function, the lambda binds data and CreateFromIntPtrArray builds the
		/// returned array.
		/// </summary>
		public static Wphonedevice[] get_by_useragentidentifier(string data)
		{
			__get_array arrFunc = ( out int sz ) => get_Wphonedevice_by_useragentidentifier(data, out sz);
			return CreateFromIntPtrArray(arrFunc);
		}
		
		private void InitLazyReaders()
		{		
		}		
	}
}
