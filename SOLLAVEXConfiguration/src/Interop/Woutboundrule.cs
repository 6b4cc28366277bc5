/*
 * Wraps one native outbound-rule record from the tcxpscom_native library as a managed object. It
 * binds the shared lifecycle slots of the generic base to this type's native entry points, and
 * exposes scalar fields that read and write straight through to native code. Related records
 * (three child lists and a tenant) are loaded and written through LazyEx holders. save, delete and
 * reset walk those holders under a recursion guard. Static create_by_* and get_by_* helpers look
 * up one record or all records that match a single field value.
 */
namespace SOLLAVEX.Configuration.Interop {
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;
	internal class Woutboundrule : WbaseT<Woutboundrule> {
		#region DllImport ObjMgmnt
		// nint construct_Woutboundrule( ParamListHolder original_data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule( ParamListHolder original_data );
		// nint construct_Woutboundrule_by_ID( int ID );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_ID( int ID );

		// nint get_Woutboundrule_all(out int sz);
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_all( out int sz );

		// void ReleaseArray_Woutboundrule(nint add);
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void ReleaseArray_Woutboundrule( nint add );

		// void destruct_Woutboundrule( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void destruct_Woutboundrule( nint obj );
		// int get_Woutboundrule_ID( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		int get_Woutboundrule_ID( nint obj );

		// bool save_batch_Woutboundrule( nint obj, nint updateList );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool save_batch_Woutboundrule( nint obj, nint updateList );

		// bool delete_batch_Woutboundrule( nint obj, nint updateList );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool delete_batch_Woutboundrule( nint obj, nint updateList );

		// bool refresh_Woutboundrule( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool refresh_Woutboundrule( nint obj );

		// bool reload_Woutboundrule( nint obj, int id );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool reload_Woutboundrule( nint obj, int id );
		/// <summary>
		/// Batch entry point that takes only a native update-result handle; the static constructor
		/// binds it to the base class's reload-batch slot.
		/// </summary>
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool reload_batch_Woutboundrule( nint updateResult );
		/// <summary>
		/// Reads the record ID out of a native update-result handle; bound to the base class's
		/// get-id-from-batch slot.
		/// </summary>
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		int get_id_from_batch_Woutboundrule( nint updateResult );
		/// <summary>
		/// Reloads an existing native object from an update-result handle; bound to the base
		/// class's reload-from-batch slot.
		/// </summary>
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		bool reload_Woutboundrule_from_batch( nint obj, nint updateResult );

		#endregion // DllImport ObjMgmnt
		#region DllImport extra

		// nint get_Woutboundrule_list_dnrange2rule_fkidoutboundrule( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_list_dnrange2rule_fkidoutboundrule( nint obj, out int sz );
		// void set_Woutboundrule_list_dnrange2rule_fkidoutboundrule( nint obj, nint[] data, int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_list_dnrange2rule_fkidoutboundrule( nint obj, nint[] data, int sz );
		// void ReleaseArray_Wdnrange2rule( nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void ReleaseArray_Wdnrange2rule( nint data );

		// nint get_Woutboundrule_list_outboundroute_fkidoutboundrule( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_list_outboundroute_fkidoutboundrule( nint obj, out int sz );
		// void set_Woutboundrule_list_outboundroute_fkidoutboundrule( nint obj, nint[] data, int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_list_outboundroute_fkidoutboundrule( nint obj, nint[] data, int sz );
		// void ReleaseArray_Woutboundroute( nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void ReleaseArray_Woutboundroute( nint data );

		// nint get_Woutboundrule_list_rule2grp_fkidoutboundrule( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_list_rule2grp_fkidoutboundrule( nint obj, out int sz );
		// void set_Woutboundrule_list_rule2grp_fkidoutboundrule( nint obj, nint[] data, int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_list_rule2grp_fkidoutboundrule( nint obj, nint[] data, int sz );
		// void ReleaseArray_Wrule2grp( nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void ReleaseArray_Wrule2grp( nint data );

		// nint get_Woutboundrule_fkidtenant( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_fkidtenant( nint obj );
		// void set_Woutboundrule_fkidtenant( nint obj, nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_fkidtenant( nint obj, nint data );
		// nint get_Woutboundrule_by_fkidtenant( int ID, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_fkidtenant( int ID, out int sz );

		// int get_Woutboundrule_calltype( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		int get_Woutboundrule_calltype( nint obj );
		// void set_Woutboundrule_calltype( nint obj, int data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_calltype( nint obj, int data );

		// nint construct_Woutboundrule_by_calltype( int search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_calltype( int search_for );
		// nint get_Woutboundrule_by_calltype( int search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_calltype( int search_for, out int sz );

		// nint get_Woutboundrule_masknumbers( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_masknumbers( nint obj, out int sz );
		// void set_Woutboundrule_masknumbers( nint obj, nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_masknumbers( nint obj, nint data );

		// nint construct_Woutboundrule_by_masknumbers( string search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_masknumbers( string search_for );
		// nint get_Woutboundrule_by_masknumbers( string search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_masknumbers( string search_for, out int sz );

		// nint get_Woutboundrule_masktransform( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_masktransform( nint obj, out int sz );
		// void set_Woutboundrule_masktransform( nint obj, nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_masktransform( nint obj, nint data );

		// nint construct_Woutboundrule_by_masktransform( string search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_masktransform( string search_for );
		// nint get_Woutboundrule_by_masktransform( string search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_masktransform( string search_for, out int sz );

		// nint get_Woutboundrule_name( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_name( nint obj, out int sz );
		// void set_Woutboundrule_name( nint obj, nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_name( nint obj, nint data );

		// nint construct_Woutboundrule_by_name( string search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_name( string search_for );
		// nint get_Woutboundrule_by_name( string search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_name( string search_for, out int sz );

		// nint get_Woutboundrule_numlength( nint obj, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_numlength( nint obj, out int sz );
		// void set_Woutboundrule_numlength( nint obj, nint data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_numlength( nint obj, nint data );

		// nint construct_Woutboundrule_by_numlength( string search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_numlength( string search_for );
		// nint get_Woutboundrule_by_numlength( string search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_numlength( string search_for, out int sz );

		// int get_Woutboundrule_priority( nint obj );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		int get_Woutboundrule_priority( nint obj );
		// void set_Woutboundrule_priority( nint obj, int data );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		void set_Woutboundrule_priority( nint obj, int data );

		// nint construct_Woutboundrule_by_priority( int search_for );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint construct_Woutboundrule_by_priority( int search_for );
		// nint get_Woutboundrule_by_priority( int search_for, out int sz );
		[DllImport("tcxpscom_native",CallingConvention=CallingConvention.Cdecl)] 
		private static extern
		nint get_Woutboundrule_by_priority( int search_for, out int sz );

		#endregion // DllImport extra
		/// <summary>
		/// Holder for the child dnrange2rule records. Its reader and writer delegates are set in
		/// InitLazyReaders, so every constructor must call that method before the property is
		/// touched.
		/// </summary>
		LazyEx<Wdnrange2rule[]> _list_dnrange2rule_fkidoutboundrule;
		/// <summary>
		/// Holder for the child outbound routes, wired up in InitLazyReaders the same way as the
		/// other list holders.
		/// </summary>
		LazyEx<Woutboundroute[]> _list_outboundroute_fkidoutboundrule;
		/// <summary>
		/// Holder for the child rule2grp records, wired up in InitLazyReaders the same way as the
		/// other list holders.
		/// </summary>
		LazyEx<Wrule2grp[]> _list_rule2grp_fkidoutboundrule;
		/// <summary>
		/// Holder for the single tenant this rule points to. A zero native pointer maps to null,
		/// both when reading and when writing.
		/// </summary>
		LazyEx<Wtenant> _fkidtenant;
		
		/// <summary>
		/// Runs once, before the type is first used. It fills the generic base's delegate slots
		/// with this class's native functions, so shared code in WbaseT&lt;Woutboundrule&gt; can
		/// construct, fetch, save, delete and reload rules without knowing their entry points.
		/// </summary>
		static Woutboundrule() {
			_construct = new __construct(construct_Woutboundrule);
			_construct_by_ID = new __construct_by_ID(construct_Woutboundrule_by_ID);
			_get_all = new __get_array(get_Woutboundrule_all);
			_release_ptr_array = new __release_ptr_array(ReleaseArray_Woutboundrule);
			_destruct = new __destruct(destruct_Woutboundrule);
			_get_ID = new __get_ID(get_Woutboundrule_ID);
			_save_batch = new __save_batch(save_batch_Woutboundrule);
			_delete_batch = new __delete_batch(delete_batch_Woutboundrule);
			_refresh = new __refresh(refresh_Woutboundrule);
			_reload = new __reload(reload_Woutboundrule);
			_get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Woutboundrule);
			_reload_from_batch = new __reload_from_batch(reload_Woutboundrule_from_batch);
			_reload_batch = new __reload_batch(reload_batch_Woutboundrule);
		}

		/// <summary>
		/// Builds the managed object and sets up the lazy holders. The native object comes from
		/// whatever the base parameterless constructor provides.
		/// </summary>
		public Woutboundrule() { InitLazyReaders(); }

		/// <summary>
		/// Wraps a native object pointer that already exists, such as one returned by a lookup. Ptr
		/// is then used by every getter and setter below.
		/// </summary>
		internal Woutboundrule(IntPtr nativeObjPtr) : base(nativeObjPtr) { InitLazyReaders(); }

		// nint construct_Woutboundrule( ParamListHolder original_data );
		public Woutboundrule(ParamListHolder original_data) : this(construct_Woutboundrule(original_data)) { }
		#region Properties

		/// <summary>
		/// Reading goes through the holder, which calls the native list getter through
		/// list_dnrange2rule_fkidoutboundrule_b. Assigning a value hands it to the holder. The
		/// writer delegate in InitLazyReaders saves each element and then sends the pointers to
		/// native code.
		/// </summary>
		public Wdnrange2rule[] list_dnrange2rule_fkidoutboundrule {
			get { 
				return _list_dnrange2rule_fkidoutboundrule.Value;
			}
			set { 
				_list_dnrange2rule_fkidoutboundrule.Value = value;
			}
		}
		/// <summary>
		/// Bridges the holder's reader to the native list getter, adding this object's Ptr; sz
		/// receives the element count.
		/// </summary>
		IntPtr list_dnrange2rule_fkidoutboundrule_b(out int sz) { return get_Woutboundrule_list_dnrange2rule_fkidoutboundrule( Ptr, out sz ); }
		/// <summary>
		/// Child outbound routes, read and written through the holder in the same way as the
		/// dnrange2rule list.
		/// </summary>
		public Woutboundroute[] list_outboundroute_fkidoutboundrule {
			get { 
				return _list_outboundroute_fkidoutboundrule.Value;
			}
			set { 
				_list_outboundroute_fkidoutboundrule.Value = value;
			}
		}
		/// <summary>
		/// Bridges the outbound-route holder's reader to the native getter for this object's Ptr.
		/// </summary>
		IntPtr list_outboundroute_fkidoutboundrule_b(out int sz) { return get_Woutboundrule_list_outboundroute_fkidoutboundrule( Ptr, out sz ); }
		/// <summary>
		/// Child rule2grp records, read and written through the holder in the same way as the other
		/// lists.
		/// </summary>
		public Wrule2grp[] list_rule2grp_fkidoutboundrule {
			get { 
				return _list_rule2grp_fkidoutboundrule.Value;
			}
			set { 
				_list_rule2grp_fkidoutboundrule.Value = value;
			}
		}
		/// <summary>
		/// Bridges the rule2grp holder's reader to the native getter for this object's Ptr.
		/// </summary>
		IntPtr list_rule2grp_fkidoutboundrule_b(out int sz) { return get_Woutboundrule_list_rule2grp_fkidoutboundrule( Ptr, out sz ); }

		/// <summary>
		/// Tenant reference kept in a holder. Assigning null is allowed and is sent to native code
		/// as a zero pointer by the writer delegate.
		/// </summary>
		public Wtenant fkidtenant {
			get { 
				return _fkidtenant.Value;
			}
			set { 
				_fkidtenant.Value = value;
			}
		}
		/// <summary>
		/// Finds all rules for a tenant by passing the tenant's ID to native code. data must be
		/// non-null, because data.ID is read right away. CreateFromIntPtrArray turns the returned
		/// pointer and count into wrappers.
		/// </summary>
		public static Woutboundrule[] get_by_fkidtenant( Wtenant data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_fkidtenant( data.ID, out sz_ ); }); }

		/// <summary>
		/// Unlike the related records, this value is not cached here: each get and set crosses into
		/// native code at once.
		/// </summary>
		public int calltype {
			get { return get_Woutboundrule_calltype( Ptr ); }
			set { set_Woutboundrule_calltype( Ptr, value ); }
		}
		/// <summary>
		/// Asks native code for one rule matching calltype. A zero pointer, meaning no match, gives
		/// null instead of an object wrapping a null pointer.
		/// </summary>
		public static Woutboundrule create_by_calltype( int data ) {
			var ptr=construct_Woutboundrule_by_calltype( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// Returns every rule with this calltype; the native call reports the count through sz_.
		/// </summary>
		public static Woutboundrule[] get_by_calltype( int data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_calltype( data, out sz_ ); }); }

		/// <summary>
		/// Native code returns a UTF-8 buffer pointer and its byte length, and fromUTF8 decodes
		/// exactly that many bytes.
		/// </summary>
		public string masknumbers {
			get {
				int sz;
				var sb = get_Woutboundrule_masknumbers( Ptr, out sz );
				return ParamListHolder.NativeUTF8String.fromUTF8(sb,sz);
			}
			// The managed string is copied into a native UTF-8 buffer that lives only for the
			// native call. The using block disposes it right after set_Woutboundrule_masknumbers
			// returns.
			set {
				using(var native_value = new ParamListHolder.NativeUTF8String(value))
					set_Woutboundrule_masknumbers( Ptr, native_value.UTF8Value );
			}
		}
		/// <summary>
		/// Single-match lookup by masknumbers. The string goes to native code through default
		/// P/Invoke marshalling, and a zero pointer gives null.
		/// </summary>
		public static Woutboundrule create_by_masknumbers( string data ) {
			var ptr=construct_Woutboundrule_by_masknumbers( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// All rules whose masknumbers equals data, wrapped through CreateFromIntPtrArray.
		/// </summary>
		public static Woutboundrule[] get_by_masknumbers( string data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_masknumbers( data, out sz_ ); }); }

		/// <summary>
		/// Same UTF-8 length-and-pointer read as masknumbers.
		/// </summary>
		public string masktransform {
			get {
				int sz;
				var sb = get_Woutboundrule_masktransform( Ptr, out sz );
				return ParamListHolder.NativeUTF8String.fromUTF8(sb,sz);
			}
			// Same scoped native-buffer write as masknumbers. The buffer is released once the call
			// returns.
			set {
				using(var native_value = new ParamListHolder.NativeUTF8String(value))
					set_Woutboundrule_masktransform( Ptr, native_value.UTF8Value );
			}
		}
		/// <summary>
		/// Single-match lookup by masktransform; no match gives null.
		/// </summary>
		public static Woutboundrule create_by_masktransform( string data ) {
			var ptr=construct_Woutboundrule_by_masktransform( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// All rules matching masktransform.
		/// </summary>
		public static Woutboundrule[] get_by_masktransform( string data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_masktransform( data, out sz_ ); }); }

		/// <summary>
		/// Same UTF-8 read path as the other string fields.
		/// </summary>
		public string name {
			get {
				int sz;
				var sb = get_Woutboundrule_name( Ptr, out sz );
				return ParamListHolder.NativeUTF8String.fromUTF8(sb,sz);
			}
			// Same scoped native-buffer write as the other string fields.
			set {
				using(var native_value = new ParamListHolder.NativeUTF8String(value))
					set_Woutboundrule_name( Ptr, native_value.UTF8Value );
			}
		}
		/// <summary>
		/// Single-match lookup by name; a zero pointer gives null.
		/// </summary>
		public static Woutboundrule create_by_name( string data ) {
			var ptr=construct_Woutboundrule_by_name( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// All rules with this name.
		/// </summary>
		public static Woutboundrule[] get_by_name( string data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_name( data, out sz_ ); }); }

		/// <summary>
		/// Stored and passed as a string, not a number, using the same UTF-8 read path as the other
		/// string fields.
		/// </summary>
		public string numlength {
			get {
				int sz;
				var sb = get_Woutboundrule_numlength( Ptr, out sz );
				return ParamListHolder.NativeUTF8String.fromUTF8(sb,sz);
			}
			// Same scoped native-buffer write as the other string fields.
			set {
				using(var native_value = new ParamListHolder.NativeUTF8String(value))
					set_Woutboundrule_numlength( Ptr, native_value.UTF8Value );
			}
		}
		/// <summary>
		/// Single-match lookup by numlength, which is searched as a string; a zero pointer gives
		/// null.
		/// </summary>
		public static Woutboundrule create_by_numlength( string data ) {
			var ptr=construct_Woutboundrule_by_numlength( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// All rules whose numlength matches the string data.
		/// </summary>
		public static Woutboundrule[] get_by_numlength( string data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_numlength( data, out sz_ ); }); }

		/// <summary>
		/// Plain integer read and written straight through to the native object on each access,
		/// like calltype.
		/// </summary>
		public int priority {
			get { return get_Woutboundrule_priority( Ptr ); }
			set { set_Woutboundrule_priority( Ptr, value ); }
		}
		/// <summary>
		/// Single-match lookup by priority; a zero pointer gives null.
		/// </summary>
		public static Woutboundrule create_by_priority( int data ) {
			var ptr=construct_Woutboundrule_by_priority( data );
			return (ptr==IntPtr.Zero) ? null : new Woutboundrule( ptr );
		}
		/// <summary>
		/// All rules with the given priority.
		/// </summary>
		public static Woutboundrule[] get_by_priority( int data ) { return CreateFromIntPtrArray(delegate(out int sz_) { return get_Woutboundrule_by_priority( data, out sz_ ); }); }
		#endregion // Properties

		/// <summary>
		/// Sets up a reader and writer delegate for each of the four holders. Every constructor
		/// calls it. Each delegate reads Ptr when it runs, not when it is created, so it always
		/// acts on this object's current native pointer.
		/// </summary>
		void InitLazyReaders() {
			_list_dnrange2rule_fkidoutboundrule = new LazyEx<Wdnrange2rule[]>(
				delegate() { return WbaseT<Wdnrange2rule>.CreateFromIntPtrArray(delegate(out int sz_) { return list_dnrange2rule_fkidoutboundrule_b( out sz_ ); }); }
				, delegate(Wdnrange2rule[] value) { 
					// Before the native list is replaced, each element gets its own save, so any
					// related records it holds are written first. With three routes, for example,
					// three saves run, and then a 3-element pointer array with sz 3 is passed.
					if(value!=null)
						foreach(Wdnrange2rule n in value)
							n.save();
					// A null value is sent as a null array with size 0. Otherwise the managed
					// wrappers are mapped to their native pointers in the same order.
					set_Woutboundrule_list_dnrange2rule_fkidoutboundrule( Ptr, value!=null ? (from x in value select  x.Ptr).ToArray() : null, value!=null ? value.Length : 0 ); 
        		});
			_list_outboundroute_fkidoutboundrule = new LazyEx<Woutboundroute[]>(
				delegate() { return WbaseT<Woutboundroute>.CreateFromIntPtrArray(delegate(out int sz_) { return list_outboundroute_fkidoutboundrule_b( out sz_ ); }); }
				, delegate(Woutboundroute[] value) { 
					// Same rule as the dnrange2rule writer: each route is saved before its pointer
					// is handed over.
					if(value!=null)
						foreach(Woutboundroute n in value)
							n.save();
					// Null becomes a null array with size 0; otherwise the route pointers are
					// passed in list order.
					set_Woutboundrule_list_outboundroute_fkidoutboundrule( Ptr, value!=null ? (from x in value select  x.Ptr).ToArray() : null, value!=null ? value.Length : 0 ); 
        		});
			_list_rule2grp_fkidoutboundrule = new LazyEx<Wrule2grp[]>(
				delegate() { return WbaseT<Wrule2grp>.CreateFromIntPtrArray(delegate(out int sz_) { return list_rule2grp_fkidoutboundrule_b( out sz_ ); }); }
				, delegate(Wrule2grp[] value) { 
					// Same rule as the other list writers: each element is saved first.
					if(value!=null)
						foreach(Wrule2grp n in value)
							n.save();
					// Null becomes a null array with size 0; otherwise the rule2grp pointers are
					// passed in list order.
					set_Woutboundrule_list_rule2grp_fkidoutboundrule( Ptr, value!=null ? (from x in value select  x.Ptr).ToArray() : null, value!=null ? value.Length : 0 ); 
        		});
			_fkidtenant = new LazyEx<Wtenant>(
				delegate() { 
					// The native getter returns the tenant's object pointer, not an ID. Zero means
					// no tenant and maps to null.
					var ptr = get_Woutboundrule_fkidtenant( Ptr );
					return (ptr==IntPtr.Zero) ? null : new Wtenant( ptr );
				}
				, delegate(Wtenant value) { 
					// A null tenant is written as a zero pointer, which clears the reference on
					// the native side.
					set_Woutboundrule_fkidtenant( Ptr, value==null ? IntPtr.Zero : value.Ptr ); 
        		});
		}

		/// <summary>
		/// Writes only the related records held in the four holders. Scalar and string fields have
		/// already been written by their setters, so they need no step here.
		/// </summary>
		public override void save() {
			// recursion_protect stops re-entry: if saving a child leads back into this rule's
			// save, the inner call returns at once instead of looping.
			if (recursion_protect)
				return;
			try {
				recursion_protect = true;
				// The tenant holder is saved before the three child lists.
				_fkidtenant.SaveNoReset();
				_list_dnrange2rule_fkidoutboundrule.SaveNoReset();
				_list_outboundroute_fkidoutboundrule.SaveNoReset();
				_list_rule2grp_fkidoutboundrule.SaveNoReset();
			} finally {
			    // The guard is cleared in finally, so an exception thrown by a child save cannot
			    // leave this object unable to save later.
			    recursion_protect = false;
			}
		}

		/// <summary>
		/// Runs deletelist on the three child-list holders only. The tenant is a referenced record,
		/// not a child, so it is left alone.
		/// </summary>
		public override void delete() {
			if (recursion_protect)
				return;
			// Uses the same re-entry guard as save, cleared in finally so a failed delete still
			// leaves later calls possible.
			try {
				recursion_protect = true;
				deletelist(_list_dnrange2rule_fkidoutboundrule);
				deletelist(_list_outboundroute_fkidoutboundrule);
				deletelist(_list_rule2grp_fkidoutboundrule);
			} finally {
			    recursion_protect = false;
			}
		}

		/// <summary>
		/// Calls Reset on the tenant holder and all three list holders, under the same recursion
		/// guard as save and delete.
		/// </summary>
		public override void reset() {
			if (recursion_protect)
				return;
			// The guard is released in finally even if one Reset throws. Holders after the failing
			// one are then not reset.
			try {
				recursion_protect = true;
				_fkidtenant.Reset();
				_list_dnrange2rule_fkidoutboundrule.Reset();
				_list_outboundroute_fkidoutboundrule.Reset();
				_list_rule2grp_fkidoutboundrule.Reset();
			} finally {
			    recursion_protect = false;
			}
		}
	}
}
