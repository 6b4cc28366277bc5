/*
 * Wraps a native object handle from the tcxpscom_native library and plugs its native entry points
 * into the generic base WbaseT<Wgrp> through static delegate fields set once in the static
 * constructor. Three related arrays and one Wtenant reference are held in LazyEx wrappers that
 * every instance constructor builds through initLazyReaders; readers pull native pointers and
 * writers save each element before handing their pointers back. save, delete and reset walk these
 * wrappers under the recursion_protect flag, so a nested call on the same object while one is
 * running returns at once. String fields go through NativeUTF8String, and the static create_by_
 * and get_by_ lookups return null or arrays built by CreateFromIntPtrArray.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop {
	internal class Wgrp : WbaseT<Wgrp>{

		/// <summary>
		/// Every constructor must run initLazyReaders, because the list and fkidtenant properties
		/// dereference the LazyEx fields directly; without it the first access throws
		/// NullReferenceException.
		/// </summary>
		public Wgrp () {
			initLazyReaders();
		}

		/// <summary>
		/// Adopts an existing native pointer; the static lookup methods use this constructor only
		/// after checking that the pointer is not IntPtr.Zero.
		/// </summary>
		internal Wgrp (IntPtr nativeObjPtr) : base(nativeObjPtr) {
			initLazyReaders();
		}

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "construct_Wgrp")]
		private static extern IntPtr construct_Wgrp (ParamListHolder original_data);

		/// <summary>
		/// The pointer from construct_Wgrp goes straight into the pointer constructor, so lazy
		/// readers are set up here too; unlike create_by_name, this path does no IntPtr.Zero check.
		/// </summary>
		public Wgrp (ParamListHolder original_data) : this(construct_Wgrp(original_data)) {}

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "construct_Wgrp_by_ID")]
		private static extern IntPtr construct_Wgrp_by_ID (int ID);

		/// <summary>
		/// Returns a native array pointer with its element count in sz; it is handed to the base as
		/// _get_all, paired with ReleaseArray_Wgrp as _release_ptr_array.
		/// </summary>
		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_all")]
		private static extern IntPtr get_Wgrp_all (out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseArray_Wgrp")]
		private static extern void ReleaseArray_Wgrp (IntPtr add);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "destruct_Wgrp")]
		private static extern void destruct_Wgrp (IntPtr obj);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_ID")]
		private static extern int get_Wgrp_ID (IntPtr obj);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "save_batch_Wgrp")]
		private static extern bool save_batch_Wgrp (IntPtr obj, IntPtr updateList);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "delete_batch_Wgrp")]
		private static extern bool delete_batch_Wgrp (IntPtr obj, IntPtr updateList);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "refresh_Wgrp")]
		private static extern bool refresh_Wgrp (IntPtr obj);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "reload_Wgrp")]
		private static extern bool reload_Wgrp (IntPtr obj, int id);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "reload_batch_Wgrp")]
		private static extern bool reload_batch_Wgrp (IntPtr updateResult);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_id_from_batch_Wgrp")]
		private static extern int get_id_from_batch_Wgrp (IntPtr updateResult);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "reload_Wgrp_from_batch")]
		private static extern bool reload_Wgrp_from_batch (IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// Static fields of a generic type exist once per closed type, so these assignments
		/// configure only WbaseT&lt;Wgrp&gt;; C# runs this before the first Wgrp instance is
		/// created or any Wgrp static member is used.
		/// </summary>
		static Wgrp(){

			WbaseT<Wgrp>._construct = construct_Wgrp;
			WbaseT<Wgrp>._construct_by_ID = construct_Wgrp_by_ID;
			WbaseT<Wgrp>._get_all = get_Wgrp_all;
			WbaseT<Wgrp>._release_ptr_array = ReleaseArray_Wgrp;
			WbaseT<Wgrp>._destruct = destruct_Wgrp;
			WbaseT<Wgrp>._get_ID = get_Wgrp_ID;
			WbaseT<Wgrp>._save_batch = save_batch_Wgrp;
			WbaseT<Wgrp>._delete_batch = delete_batch_Wgrp;
			WbaseT<Wgrp>._refresh = refresh_Wgrp;
			WbaseT<Wgrp>._reload = reload_Wgrp;
			WbaseT<Wgrp>._get_id_from_batch = get_id_from_batch_Wgrp;
			WbaseT<Wgrp>._reload_from_batch = reload_Wgrp_from_batch;
			WbaseT<Wgrp>._reload_batch = reload_batch_Wgrp;
		}

		/// <summary>
		/// Each relation list comes as a getter returning a pointer plus count, a setter taking a
		/// pointer array plus count, and a release function for that element type.
		/// </summary>
		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_list_dngrp_fkidgrp")]
		private static extern IntPtr get_Wgrp_list_dngrp_fkidgrp (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_list_dngrp_fkidgrp")]
		private static extern void set_Wgrp_list_dngrp_fkidgrp (IntPtr obj, IntPtr[] data, int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseArray_Wdngrp")]
		private static extern void ReleaseArray_Wdngrp (IntPtr data);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_list_grpprop_fkidgrp")]
		private static extern IntPtr get_Wgrp_list_grpprop_fkidgrp (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_list_grpprop_fkidgrp")]
		private static extern void set_Wgrp_list_grpprop_fkidgrp (IntPtr obj, IntPtr[] data, int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseArray_Wgrpprop")]
		private static extern void ReleaseArray_Wgrpprop (IntPtr data);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_list_rule2grp_fkidgrp")]
		private static extern IntPtr get_Wgrp_list_rule2grp_fkidgrp (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_list_rule2grp_fkidgrp")]
		private static extern void set_Wgrp_list_rule2grp_fkidgrp (IntPtr obj, IntPtr[] data, int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ReleaseArray_Wrule2grp")]
		private static extern void ReleaseArray_Wrule2grp (IntPtr data);

		/// <summary>
		/// A zero pointer from this getter means no fkidtenant is set; the lazy reader maps it to
		/// null.
		/// </summary>
		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_fkidtenant")]
		private static extern IntPtr get_Wgrp_fkidtenant (IntPtr obj);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_fkidtenant")]
		private static extern void set_Wgrp_fkidtenant (IntPtr obj, IntPtr data);

		/// <summary>
		/// Looks up by the integer ID of a Wtenant rather than by a native pointer.
		/// </summary>
		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_by_fkidtenant")]
		private static extern IntPtr get_Wgrp_by_fkidtenant (int ID, out int sz);

		/// <summary>
		/// sz receives the byte length of the returned UTF-8 data, which fromUTF8 needs to decode
		/// it.
		/// </summary>
		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_name")]
		private static extern IntPtr get_Wgrp_name (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_name")]
		private static extern void set_Wgrp_name (IntPtr obj, IntPtr data);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "construct_Wgrp_by_name")]
		private static extern IntPtr construct_Wgrp_by_name (string search_for);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_by_name")]
		private static extern IntPtr get_Wgrp_by_name (string search_for, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_pv_managers_role")]
		private static extern IntPtr get_Wgrp_pv_managers_role (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_pv_managers_role")]
		private static extern void set_Wgrp_pv_managers_role (IntPtr obj, IntPtr data);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "construct_Wgrp_by_pv_managers_role")]
		private static extern IntPtr construct_Wgrp_by_pv_managers_role (string search_for);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_by_pv_managers_role")]
		private static extern IntPtr get_Wgrp_by_pv_managers_role (string search_for, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_pv_users_role")]
		private static extern IntPtr get_Wgrp_pv_users_role (IntPtr obj, out int sz);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "set_Wgrp_pv_users_role")]
		private static extern void set_Wgrp_pv_users_role (IntPtr obj, IntPtr data);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "construct_Wgrp_by_pv_users_role")]
		private static extern IntPtr construct_Wgrp_by_pv_users_role (string search_for);

		[DllImport ("tcxpscom_native", CallingConvention = CallingConvention.Cdecl, EntryPoint = "get_Wgrp_by_pv_users_role")]
		private static extern IntPtr get_Wgrp_by_pv_users_role (string search_for, out int sz);

		/// <summary>
		/// Caches the related array until reset; writes pass through the writer lambda built in
		/// initLazyReaders.
		/// </summary>
		private LazyEx<Wdngrp[]> _list_dngrp_fkidgrp;

		public Wdngrp[] list_dngrp_fkidgrp {
			get { return _list_dngrp_fkidgrp.Value; }
			set { _list_dngrp_fkidgrp.Value = value; }
		}

		private LazyEx<Wgrpprop[]> _list_grpprop_fkidgrp;

		public Wgrpprop[] list_grpprop_fkidgrp {
			get { return _list_grpprop_fkidgrp.Value; }
			set { _list_grpprop_fkidgrp.Value = value; }
		}

		private LazyEx<Wrule2grp[]> _list_rule2grp_fkidgrp;

		public Wrule2grp[] list_rule2grp_fkidgrp {
			get { return _list_rule2grp_fkidgrp.Value; }
			set { _list_rule2grp_fkidgrp.Value = value; }
		}

		private LazyEx<Wtenant> _fkidtenant;

		/// <summary>
		/// A single related object rather than an array, with null standing for a zero native
		/// pointer in both directions.
		/// </summary>
		public Wtenant fkidtenant {
			get { return _fkidtenant.Value; }
			set { _fkidtenant.Value = value; }
		}

		/// <summary>
		/// data is captured and data.ID is read only when CreateFromIntPtrArray invokes the lambda,
		/// so a null data throws at that point.
		/// </summary>
		public static Wgrp[] get_by_fkidtenant(Wtenant data){
			return CreateFromIntPtrArray((out int sz) => get_Wgrp_by_fkidtenant(data.ID, out sz));
		}

		private void initLazyReaders(){
			// The instance method get_list_dngrp_fkidgrp is passed as a method group; it binds Ptr
			// so its shape matches the out-int delegate CreateFromIntPtrArray expects.
			_list_dngrp_fkidgrp = new LazyEx<Wdngrp[]>(
				reader: () => {
					return Wdngrp.CreateFromIntPtrArray(get_list_dngrp_fkidgrp);
				},
				writer: (value) => {
					// Each element is saved before its pointer is sent, so pending lazy changes on
					// the elements are written first; a null value sends a null array with count
					// 0, while three items send three pointers with sz 3.
					if (value != null)
						foreach (var item in value)
							item.save();
					set_Wgrp_list_dngrp_fkidgrp(Ptr, value == null ? null : value.Select(x=>x.Ptr).ToArray(), value == null ? 0 : value.Length);
				}
			);
			_list_grpprop_fkidgrp = new LazyEx<Wgrpprop[]>(
				reader: () => {
					return Wgrpprop.CreateFromIntPtrArray(get_list_grpprop_fkidgrp);
				},
				writer: (value) => {
					// Same save-then-send order and null handling as the Wdngrp writer.
					if (value != null)
						foreach (var item in value)
							item.save();
					set_Wgrp_list_grpprop_fkidgrp(Ptr, value == null ? null : value.Select(x=>x.Ptr).ToArray(), value == null ? 0 : value.Length);
				}
			);
			_list_rule2grp_fkidgrp = new LazyEx<Wrule2grp[]>(
				reader: () => {
					return Wrule2grp.CreateFromIntPtrArray(get_list_rule2grp_fkidgrp);
				},
				writer: (value) => {
					// Same save-then-send order and null handling as the Wdngrp writer.
					if (value != null)
						foreach (var item in value)
							item.save();
					set_Wgrp_list_rule2grp_fkidgrp(Ptr, value == null ? null : value.Select(x=>x.Ptr).ToArray(), value == null ? 0 : value.Length);
				}
			);
			// Unlike the lists, the reader wraps the raw pointer directly in a new Wtenant instead
			// of going through CreateFromIntPtrArray.
			_fkidtenant = new LazyEx<Wtenant>(
				reader: () => {
					var p = get_Wgrp_fkidtenant(Ptr);
					return p == IntPtr.Zero ? null : new Wtenant(p);
				},
				writer: (value) => {set_Wgrp_fkidtenant(Ptr, value == null ? IntPtr.Zero : value.Ptr);}
			);
		}

		/// <summary>
		/// The early return lets a nested save on this object, reached while its elements are
		/// saved, stop instead of recursing.
		/// </summary>
		public override void save(){
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;

					// Runs SaveNoReset on fkidtenant first, then on the three lists in declaration
					// order.
					_fkidtenant.SaveNoReset();
					_list_dngrp_fkidgrp.SaveNoReset();
					_list_grpprop_fkidgrp.SaveNoReset();
					_list_rule2grp_fkidgrp.SaveNoReset();
				}
			} finally {
				// Clearing the flag in finally means an exception from any SaveNoReset does not
				// block every later save, delete or reset on this object.
				recursion_protect = false;
			}
		}

		/// <summary>
		/// Passes only the three list wrappers to deletelist; fkidtenant is not touched and
		/// base.delete is not called here.
		/// </summary>
		public override void delete() {
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					deletelist<Wdngrp>(_list_dngrp_fkidgrp);
					deletelist<Wgrpprop>(_list_grpprop_fkidgrp);
					deletelist<Wrule2grp>(_list_rule2grp_fkidgrp);
				}
			} finally {
				recursion_protect = false;
			}
		}

		/// <summary>
		/// Calls Reset on every LazyEx field under the same recursion guard as save.
		/// </summary>
		public override void reset () {
			if (recursion_protect)
				return;
			try {
				if (!recursion_protect) {
					recursion_protect = true;
					_fkidtenant.Reset();
					_list_dngrp_fkidgrp.Reset();
					_list_grpprop_fkidgrp.Reset();
					_list_rule2grp_fkidgrp.Reset();
				}
			} finally {
				recursion_protect = false;
			}
		}

		/// <summary>
		/// These wrappers supply Ptr to the native getters so they fit the out-int delegate shape
		/// used by CreateFromIntPtrArray.
		/// </summary>
		private IntPtr get_list_dngrp_fkidgrp (out int sz) {
			return get_Wgrp_list_dngrp_fkidgrp(Ptr, out sz);
		}

		private IntPtr get_list_grpprop_fkidgrp (out int sz) {
			return get_Wgrp_list_grpprop_fkidgrp(Ptr, out sz);
		}

		private IntPtr get_list_rule2grp_fkidgrp (out int sz) {
			return get_Wgrp_list_rule2grp_fkidgrp(Ptr, out sz);
		}

		public string name {
			get {
				int sz;
				// Decodes exactly sz bytes from the native pointer into a managed string.
				return ParamListHolder.NativeUTF8String.fromUTF8 (get_Wgrp_name(Ptr, out sz), sz);
			}
			set {
				// The encoded buffer lives only for the using block, that is, for the duration of
				// the native set call.
				using (var uid = new ParamListHolder.NativeUTF8String (value)) {
					set_Wgrp_name (Ptr , uid.UTF8Value);
				}
			}
		}

		/// <summary>
		/// Returns null when the native lookup yields IntPtr.Zero, otherwise wraps the pointer with
		/// lazy readers initialised.
		/// </summary>
		public static Wgrp create_by_name (string data) {
			var p = construct_Wgrp_by_name(data);
			return p == IntPtr.Zero ? null : new Wgrp(p);
		}

		/// <summary>
		/// Returns an array built from the native pointer array and count for every match on name.
		/// </summary>
		public static Wgrp[] get_by_name(string data) {
			return CreateFromIntPtrArray((out int sz) => get_Wgrp_by_name(data,out sz));
		}

		public string pv_managers_role {
			get {
				int sz;
				// Decoded the same way as name: a pointer plus a byte count in sz.
				return ParamListHolder.NativeUTF8String.fromUTF8 (get_Wgrp_pv_managers_role(Ptr, out sz), sz);
			}
			set {
				// Same scoped UTF-8 buffer as the name setter.
				using (var uid = new ParamListHolder.NativeUTF8String (value)) {
					set_Wgrp_pv_managers_role (Ptr , uid.UTF8Value);
				}
			}
		}

		public static Wgrp create_by_pv_managers_role (string data) {
			// Null on IntPtr.Zero, as in create_by_name.
			var p = construct_Wgrp_by_pv_managers_role(data);
			return p == IntPtr.Zero ? null : new Wgrp(p);
		}

		public static Wgrp[] get_by_pv_managers_role(string data) {
			// Array lookup keyed by pv_managers_role, built like get_by_name.
			return CreateFromIntPtrArray((out int sz) => get_Wgrp_by_pv_managers_role(data,out sz));
		}

		public string pv_users_role {
			get {
				int sz;
				// Decoded the same way as name.
				return ParamListHolder.NativeUTF8String.fromUTF8 (get_Wgrp_pv_users_role(Ptr, out sz), sz);
			}
			set {
				// Same scoped UTF-8 buffer as the name setter.
				using (var uid = new ParamListHolder.NativeUTF8String (value)) {
					set_Wgrp_pv_users_role (Ptr , uid.UTF8Value);
				}
			}
		}

		public static Wgrp create_by_pv_users_role (string data) {
			// Null on IntPtr.Zero, as in create_by_name.
			var p = construct_Wgrp_by_pv_users_role(data);
			return p == IntPtr.Zero ? null : new Wgrp(p);
		}

		public static Wgrp[] get_by_pv_users_role(string data) {
			// Array lookup keyed by pv_users_role, built like get_by_name.
			return CreateFromIntPtrArray((out int sz) => get_Wgrp_by_pv_users_role(data,out sz));
		}
	}

}
