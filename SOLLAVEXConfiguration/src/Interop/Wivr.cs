/*
 * Wraps a native record object in a managed class. Each int and string field is forwarded to a
 * getter/setter pair exported by the native library, and static lookups build one Wivr or an array
 * of them from a field value. The static constructor hands the generic base class this type's
 * native entry points for construction, ID, batch save/delete and reload. Two Wdn links and a
 * Wivrmenuitem list are read through LazyEx wrappers created in every instance constructor. The
 * shown save, delete and reset act on those wrappers, under a per-instance recursion flag that
 * makes repeat calls on the same instance return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

// warning CS1591: Missing XML comment for publicly visible type or member
#pragma warning disable 1591

namespace  SOLLAVEX.Configuration.Interop 
{
	/// <summary>
	/// Using itself as WbaseT's type argument is what lets the unqualified CreateFromIntPtrArray
	/// calls below return Wivr[]; the wrapped native object is reached through Ptr.
	/// </summary>
	class Wivr : WbaseT<Wivr>
	{
		/// <summary>
		/// Lazy Wivrmenuitem list read through get_Wivr_list_ivrmenuitem_fkidivr; it stays null
		/// until an instance constructor runs InitLazyReaders.
		/// </summary>
		LazyEx<Wivrmenuitem[]> _list_ivrmenuitem_fkidivr;
		#region Class methods
		/// <summary>
		/// The pointer this returns goes straight to the internal IntPtr constructor when the
		/// public ParamListHolder constructor is used.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr(ParamListHolder original_data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_ID(int ID);

		/// <summary>
		/// Returns a native array of object pointers and writes its element count to sz; the static
		/// constructor stores it and ReleaseArray_Wivr in the base class's delegate fields.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_all(out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wivr(IntPtr add);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void destruct_Wivr(IntPtr obj);

		/// <summary>
		/// Runs once per type, before any Wivr member is used, and assigns the Wivr-specific
		/// exports to the base class's delegate fields so that generic base-class operations reach
		/// this type's native functions.
		/// </summary>
		static Wivr() {
			_construct = new __construct(construct_Wivr);
			_construct_by_ID = new __construct_by_ID(construct_Wivr_by_ID);
			_get_all = new __get_array(get_Wivr_all);
			_release_ptr_array = new __release_ptr_array(ReleaseArray_Wivr);
			_destruct = new __destruct(destruct_Wivr);
			_get_ID = new __get_ID(get_Wivr_ID);
			_save_batch = new __save_batch(save_batch_Wivr);
			_delete_batch = new __delete_batch(delete_batch_Wivr);
			_refresh = new __refresh(refresh_Wivr);
			_reload = new __reload(reload_Wivr);
			_get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Wivr);
			_reload_from_batch = new __reload_from_batch(reload_Wivr_from_batch);
			_reload_batch = new __reload_batch(reload_batch_Wivr);
		}

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern int get_Wivr_ID(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool save_batch_Wivr(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool delete_batch_Wivr(IntPtr obj, IntPtr updateList);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool refresh_Wivr(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool reload_Wivr(IntPtr obj, int id);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool reload_batch_Wivr(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern int get_id_from_batch_Wivr(IntPtr updateResult);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern bool reload_Wivr_from_batch(IntPtr obj, IntPtr updateResult);


		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_list_ivrmenuitem_fkidivr(IntPtr obj, out int sz);

		/// <summary>
		/// The marshaller sends the managed IntPtr array as a native array of pointer-sized values
		/// and takes its length from the parameter at zero-based index 2, which is sz.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_list_ivrmenuitem_fkidivr(IntPtr obj, [MarshalAs(UnmanagedType.LPArray, ArraySubType= UnmanagedType.SysInt, SizeParamIndex=2)] IntPtr[] data, int sz);
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void ReleaseArray_Wivrmenuitem(IntPtr data);
		/// <summary>
		/// Lazy link to a Wdn read through get_Wivr_fkforwardtodn; a zero native pointer reads as
		/// null and a null value is written as a zero pointer.
		/// </summary>
		LazyEx<Wdn> _fkforwardtodn;

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_fkforwardtodn(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_fkforwardtodn(IntPtr obj, IntPtr data);


		/// <summary>
		/// Lookup keyed by a Wdn ID rather than a pointer; the result count comes back through sz.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_fkforwardtodn(int ID, out int sz);
		LazyEx<Wdn> _fkiddn;

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_fkiddn(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_fkiddn(IntPtr obj, IntPtr data);


		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_fkiddn(int ID, out int sz);
		/// <summary>
		/// String getters return a pointer plus a length in sz; the properties below pass both to
		/// NativeUTF8String.fromUTF8.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_description(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_description(IntPtr obj, IntPtr data);

		/// <summary>
		/// Search strings use the runtime's default string marshalling, while the setters pass a
		/// pointer to a NativeUTF8String buffer instead.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_description(string search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_description(string search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_fwdtooutsidenumber(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_fwdtooutsidenumber(IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_fwdtooutsidenumber(string search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_fwdtooutsidenumber(string search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_name(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_name(IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_name(string search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_name(string search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_prompt(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_prompt(IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_prompt(string search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_prompt(string search_for, out int sz);

		/// <summary>
		/// Integer fields cross the boundary as plain int values, both for property access and for
		/// lookups.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern int get_Wivr_timeout(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_timeout(IntPtr obj, int data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_timeout(int search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_timeout(int search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern int get_Wivr_timeoutaction(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_timeoutaction(IntPtr obj, int data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_timeoutaction(int search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_timeoutaction(int search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_updated(IntPtr obj, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_updated(IntPtr obj, IntPtr data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_updated(string search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_updated(string search_for, out int sz);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern int get_Wivr_usemsexch(IntPtr obj);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern void set_Wivr_usemsexch(IntPtr obj, int data);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr construct_Wivr_by_usemsexch(int search_for);

		[DllImport("tcxpscom_native", CallingConvention=CallingConvention.Cdecl)]
		static extern IntPtr get_Wivr_by_usemsexch(int search_for, out int sz);

		#endregion

		/// <summary>
		/// Create new object
		/// </summary>
		public Wivr() {
			// The lazy wrappers must exist before any relation property is touched. They capture
			// this and read Ptr only when invoked, so they use the native object the instance
			// wraps at that moment.
			InitLazyReaders();
		}

		/// <summary>
		/// Create new object from the pointer to C++ object
		/// </summary>
		internal Wivr(IntPtr nativeObjPtr)
			: base(nativeObjPtr) {
			// Same setup for an existing native pointer; the ParamListHolder constructor chains
			// here, so every instance runs InitLazyReaders once.
			InitLazyReaders();
		}

		/// <summary>
		/// Construct C# class from the typed array.
		/// </summary>
		public Wivr(ParamListHolder original_data)
			: this(construct_Wivr(original_data)) {
		}

		#region List fields

		/// <summary>
		/// List accessor by fkidivr
		/// </summary>
		public Wivrmenuitem[] list_ivrmenuitem_fkidivr {
			// Reads go through the LazyEx reader set up in InitLazyReaders, which builds
			// Wivrmenuitem wrappers from the native pointer list.
			get { return _list_ivrmenuitem_fkidivr.Value; }
			// Assignment goes to the LazyEx wrapper, whose writer saves each item and then hands
			// their native pointers to the setter.
			set { _list_ivrmenuitem_fkidivr.Value = value; }
		}


		#endregion
		#region Getters

		/// <summary>
		/// Getter/Setter for field fkforwardtodn
		/// </summary>
		public Wdn fkforwardtodn {
			// The reader returns null for a zero native pointer, otherwise a new Wdn wrapping it.
			get { return _fkforwardtodn.Value; }
			// Assigning null reaches native code as IntPtr.Zero.
			set { _fkforwardtodn.Value = value; }
		}
		#endregion
		#region Array getters
		/// <summary>
		/// data must not be null: its ID is read inside the lambda, so a null Wdn throws
		/// NullReferenceException when the lambda runs.
		/// </summary>
		public static Wivr[] get_by_fkforwardtodn(Wdn data)
		{
			// The lambda adapts the native lookup to the out-int signature that
			// CreateFromIntPtrArray takes, turning the pointer array and its count into Wivr
			// objects.
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_fkforwardtodn(data.ID, out sz));
		}
		#endregion

		#region Getters

		/// <summary>
		/// Getter/Setter for field fkiddn
		/// </summary>
		public Wdn fkiddn {
			get { return _fkiddn.Value; }
			set { _fkiddn.Value = value; }
		}
		#endregion
		#region Array getters
		/// <summary>
		/// Same pattern as get_by_fkforwardtodn, but keyed on the fkiddn link, with the same
		/// non-null requirement on data.
		/// </summary>
		public static Wivr[] get_by_fkiddn(Wdn data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_fkiddn(data.ID, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field description
		/// </summary>
		public string description {
			get {
				int len;
				// The native getter supplies a pointer and its length through len; fromUTF8
				// decodes exactly that span, so no terminator is relied on.
				return  ParamListHolder.NativeUTF8String.fromUTF8(get_Wivr_description(Ptr, out len), len);
			}
			
			set {
				// The temporary UTF-8 buffer is disposed when the using block ends, so the pointer
				// given to the setter is valid only for the duration of the call.
				using (var tmp_utf8 = new ParamListHolder.NativeUTF8String(value)) {
				set_Wivr_description(Ptr, tmp_utf8.UTF8Value);
				}
			}
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_description(string data)
		{
			// A zero pointer from the native lookup returns null instead of building a wrapper
			// around a null pointer.
			var _res = construct_Wivr_by_description(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		/// <summary>
		/// Returns an array built from the native pointer list and its count, where
		/// create_by_description yields a single object or null.
		/// </summary>
		public static Wivr[] get_by_description(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_description(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field fwdtooutsidenumber
		/// </summary>
		public string fwdtooutsidenumber {
			get {
				int len;
				// Same pointer-plus-length decoding as description.
				return  ParamListHolder.NativeUTF8String.fromUTF8(get_Wivr_fwdtooutsidenumber(Ptr, out len), len);
			}
			
			set {
				using (var tmp_utf8 = new ParamListHolder.NativeUTF8String(value)) {
				set_Wivr_fwdtooutsidenumber(Ptr, tmp_utf8.UTF8Value);
				}
			}
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_fwdtooutsidenumber(string data)
		{
			// Same null-on-zero rule as create_by_description.
			var _res = construct_Wivr_by_fwdtooutsidenumber(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_fwdtooutsidenumber(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_fwdtooutsidenumber(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field name
		/// </summary>
		public string name {
			get {
				int len;
				// Same decoding pattern; the value is fetched from native code on every read.
				return  ParamListHolder.NativeUTF8String.fromUTF8(get_Wivr_name(Ptr, out len), len);
			}
			
			set {
				using (var tmp_utf8 = new ParamListHolder.NativeUTF8String(value)) {
				// The buffer lives only for this call, as in the description setter.
				set_Wivr_name(Ptr, tmp_utf8.UTF8Value);
				}
			}
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_name(string data)
		{
			var _res = construct_Wivr_by_name(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_name(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_name(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field prompt
		/// </summary>
		public string prompt {
			get {
				int len;
				// Same pointer-plus-length decoding as the other string fields.
				return  ParamListHolder.NativeUTF8String.fromUTF8(get_Wivr_prompt(Ptr, out len), len);
			}
			
			set {
				using (var tmp_utf8 = new ParamListHolder.NativeUTF8String(value)) {
				set_Wivr_prompt(Ptr, tmp_utf8.UTF8Value);
				}
			}
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_prompt(string data)
		{
			var _res = construct_Wivr_by_prompt(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_prompt(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_prompt(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field timeout
		/// </summary>
		public int timeout {
			// Read and written directly on the native object at each access, with no LazyEx
			// wrapper in between.
			get { return get_Wivr_timeout(Ptr); }
			set { set_Wivr_timeout(Ptr, value); }
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_timeout(int data)
		{
			// A zero pointer for the given value, for example 30, gives null rather than a Wivr.
			var _res = construct_Wivr_by_timeout(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_timeout(int data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_timeout(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field timeoutaction
		/// </summary>
		public int timeoutaction {
			// Plain int passthrough with no range check, so any int reaches the native setter
			// unchanged.
			get { return get_Wivr_timeoutaction(Ptr); }
			set { set_Wivr_timeoutaction(Ptr, value); }
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_timeoutaction(int data)
		{
			var _res = construct_Wivr_by_timeoutaction(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_timeoutaction(int data)
		{
			// Every object matching the given int is returned through the shared pointer-array
			// conversion.
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_timeoutaction(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field updated
		/// </summary>
		public string updated {
			get {
				int len;
				// The updated value is exchanged as a string and is not parsed into a date here.
				return  ParamListHolder.NativeUTF8String.fromUTF8(get_Wivr_updated(Ptr, out len), len);
			}
			
			set {
				using (var tmp_utf8 = new ParamListHolder.NativeUTF8String(value)) {
				set_Wivr_updated(Ptr, tmp_utf8.UTF8Value);
				}
			}
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_updated(string data)
		{
			var _res = construct_Wivr_by_updated(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_updated(string data)
		{
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_updated(data, out sz));
		}
		#endregion

		#region Getters/Setters

		/// <summary>
		/// Getter/Setter for field usemsexch
		/// </summary>
		public int usemsexch {
			// Plain int passthrough, like timeout.
			get { return get_Wivr_usemsexch(Ptr); }
			set { set_Wivr_usemsexch(Ptr, value); }
		}
		#endregion
		#region Constructors methods
		public static Wivr create_by_usemsexch(int data)
		{
			var _res = construct_Wivr_by_usemsexch(data);
			if (_res == IntPtr.Zero)
				return null;
			return new Wivr(_res);
		}
		#endregion

		#region Array getters
		public static Wivr[] get_by_usemsexch(int data)
		{
			// Same array conversion as the other get_by methods.
			return CreateFromIntPtrArray((out int sz) => get_Wivr_by_usemsexch(data, out sz));
		}
		#endregion
		#region LazyReaders

		/// <summary>
		/// Each wrapper pairs a reader lambda, which builds managed objects from native pointers,
		/// with a writer lambda, which pushes managed values back. Both read Ptr when called.
		/// </summary>
		void InitLazyReaders()
		{
			// The list reader calls CreateFromIntPtrArray through WbaseT<Wivrmenuitem>, so the
			// pointers become Wivrmenuitem objects and not Wivr.
			_list_ivrmenuitem_fkidivr = new LazyEx<Wivrmenuitem[]>(() => WbaseT<Wivrmenuitem>.CreateFromIntPtrArray((out int sz) => get_Wivr_list_ivrmenuitem_fkidivr(Ptr, out sz)),
				value => {
				// Items are saved before the native list is replaced with their pointers, so each
				// item's own save runs first; a null list skips this step.
				if (value != null)
					foreach (var item in value)
					item.save();
				// Example: a two-item array sends two pointers with sz 2, while null sends a null
				// array with sz 0.
				set_Wivr_list_ivrmenuitem_fkidivr(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
				});
			// Each run of this reader makes a new Wdn around the returned pointer, or returns null
			// for IntPtr.Zero.
			_fkforwardtodn = new LazyEx<Wdn>(() => {
				IntPtr _tmp = get_Wivr_fkforwardtodn(Ptr);
				if (_tmp == IntPtr.Zero)
					return null;
				else
					return new Wdn(_tmp);
			},
					value => set_Wivr_fkforwardtodn(Ptr, value == null ? IntPtr.Zero : value.Ptr));
			// Same reader and writer shape as fkforwardtodn, using the fkiddn exports.
			_fkiddn = new LazyEx<Wdn>(() => {
				IntPtr _tmp = get_Wivr_fkiddn(Ptr);
				if (_tmp == IntPtr.Zero)
					return null;
				else
					return new Wdn(_tmp);
			},
					value => set_Wivr_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr));
		}
		#endregion

		/// <summary>
		/// The flag is set before the nested saves, so any save that reaches this same instance
		/// again returns at once. The finally block clears the flag even if a nested save throws,
		/// so later saves are not skipped.
		/// </summary>
		public override void save()
		{
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					// SaveNoReset is invoked on fkiddn, then fkforwardtodn, then the menu-item
					// list, whose writer saves every item before sending the pointers.
					_fkiddn.SaveNoReset();
					_fkforwardtodn.SaveNoReset();
					_list_ivrmenuitem_fkidivr.SaveNoReset();
				}
			}
			finally { recursion_protect = false; }
		}

		/// <summary>
		/// Uses the same recursion guard as save; only the menu-item list is handed to deletelist,
		/// and the two Wdn links are not touched.
		/// </summary>
		public override void delete()
		{
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					deletelist(_list_ivrmenuitem_fkidivr);
				}
			}
			finally { recursion_protect = false; }
		}

		/// <summary>
		/// The recursion flag is shared with save and delete, so a reset that reaches this instance
		/// while one of them is running returns without resetting anything.
		/// </summary>
		public override void reset()
		{
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					// All three wrappers are reset under the guard, in the same order that save
					// uses.
					_fkiddn.Reset();
					_fkforwardtodn.Reset();
					_list_ivrmenuitem_fkidivr.Reset();
				}
			} finally { recursion_protect = false; }
		}

	}
}
