using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wusers : WbaseT<Wusers>
	{
#pragma warning disable 1591

		#if __IOS__ || __TVOS__
		const string __DllName = "__Internal";
        #else
        const string __DllName = "tcxpscom_native";
		#endif
		#region dll imports for wrapper handling
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers(ParamListHolder original_data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_ID(int ID);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_all(out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Wusers(IntPtr add);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void destruct_Wusers(IntPtr obj);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_Wusers_ID(IntPtr obj);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool save_batch_Wusers(IntPtr obj, IntPtr updateList);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool delete_batch_Wusers(IntPtr obj, IntPtr updateList);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool refresh_Wusers(IntPtr obj);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wusers(IntPtr obj, int id);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_batch_Wusers(IntPtr updateResult);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern int get_id_from_batch_Wusers(IntPtr updateResult);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool reload_Wusers_from_batch(IntPtr obj, IntPtr updateResult);
		#endregion

		#region dll imports for sub objects and arrays
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_list_voicemail_fkiduser(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_list_voicemail_fkiduser(IntPtr obj, IntPtr[] data, int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Wvoicemail(IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_fkidextension(IntPtr obj);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_fkidextension(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_fkidextension(int ID, out int sz);
		#endregion

		#region dll imports for properties
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_firstname(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_firstname(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_firstname(string search_for);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_firstname(string search_for, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_fwduser(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_fwduser(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_fwduser(string search_for);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_fwduser(string search_for, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_lastname(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_lastname(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_lastname(string search_for);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_lastname(string search_for, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_selfidprompt(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_selfidprompt(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_selfidprompt(string search_for);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_selfidprompt(string search_for, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_sipid(IntPtr obj, out int sz);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern void set_Wusers_sipid(IntPtr obj, IntPtr data);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wusers_by_sipid(string search_for);
		[DllImport(__DllName, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr get_Wusers_by_sipid(string search_for, out int sz);
		#endregion

		private LazyEx<Wvoicemail[]>	_list_voicemail_fkiduser;
		private LazyEx<Wextension>	_fkidextension;

		static Wusers()
		{
			_construct = construct_Wusers;
			_construct_by_ID = construct_Wusers_by_ID;
			_get_all = get_Wusers_all;
			_release_ptr_array = ReleaseArray_Wusers;
			_destruct = destruct_Wusers;
			_get_ID = get_Wusers_ID;
			_save_batch = save_batch_Wusers;
			_delete_batch = delete_batch_Wusers;
			_refresh = refresh_Wusers;
			_reload = reload_Wusers;
			_get_id_from_batch = get_id_from_batch_Wusers;
			_reload_from_batch = reload_Wusers_from_batch;
			_reload_batch = reload_batch_Wusers;
		}
		public Wusers() : base()
		{
			InitLazyReaders();
		}
		internal Wusers(IntPtr nativeObjPtr) : base(nativeObjPtr) 
		{
				InitLazyReaders();
		}
		public Wusers(ParamListHolder original_data) : this(construct_Wusers(original_data)) { }

		public Wvoicemail[] list_voicemail_fkiduser { 
			get => _list_voicemail_fkiduser.Value;
		set => _list_voicemail_fkiduser.Value = value;
	}
		public Wextension fkidextension { 
			get => _fkidextension.Value;
		set => _fkidextension.Value = value;
	}
		public static Wusers[] get_by_fkidextension(Wextension data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_fkidextension(data.ID, out sz));
		public string firstname { 
			get => ParamListHolder.NativeUTF8String.fromUTF8(get_Wusers_firstname(Ptr, out var sz), sz);
			set { using (var tempUTF8 = new ParamListHolder.NativeUTF8String(value)) set_Wusers_firstname(Ptr, tempUTF8.UTF8Value); }
		}
		public static Wusers create_by_firstname(string data) { var tmp = construct_Wusers_by_firstname(data); return tmp != IntPtr.Zero ? new Wusers(tmp) : (Wusers)null; }
		public static Wusers[] get_by_firstname(string data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_firstname(data, out sz));
		public string fwduser { 
			get => ParamListHolder.NativeUTF8String.fromUTF8(get_Wusers_fwduser(Ptr, out var sz), sz);
			set { using (var tempUTF8 = new ParamListHolder.NativeUTF8String(value)) set_Wusers_fwduser(Ptr, tempUTF8.UTF8Value); }
		}
		public static Wusers create_by_fwduser(string data) { var tmp = construct_Wusers_by_fwduser(data); return tmp != IntPtr.Zero ? new Wusers(tmp) : (Wusers)null; }
		public static Wusers[] get_by_fwduser(string data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_fwduser(data, out sz));
		public string lastname { 
			get => ParamListHolder.NativeUTF8String.fromUTF8(get_Wusers_lastname(Ptr, out var sz), sz);
			set { using (var tempUTF8 = new ParamListHolder.NativeUTF8String(value)) set_Wusers_lastname(Ptr, tempUTF8.UTF8Value); }
		}
		public static Wusers create_by_lastname(string data) { var tmp = construct_Wusers_by_lastname(data); return tmp != IntPtr.Zero ? new Wusers(tmp) : (Wusers)null; }
		public static Wusers[] get_by_lastname(string data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_lastname(data, out sz));
		public string selfidprompt { 
			get => ParamListHolder.NativeUTF8String.fromUTF8(get_Wusers_selfidprompt(Ptr, out var sz), sz);
			set { using (var tempUTF8 = new ParamListHolder.NativeUTF8String(value)) set_Wusers_selfidprompt(Ptr, tempUTF8.UTF8Value); }
		}
		public static Wusers create_by_selfidprompt(string data) { var tmp = construct_Wusers_by_selfidprompt(data); return tmp != IntPtr.Zero ? new Wusers(tmp) : (Wusers)null; }
		public static Wusers[] get_by_selfidprompt(string data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_selfidprompt(data, out sz));
		public string sipid { 
			get => ParamListHolder.NativeUTF8String.fromUTF8(get_Wusers_sipid(Ptr, out var sz), sz);
			set { using (var tempUTF8 = new ParamListHolder.NativeUTF8String(value)) set_Wusers_sipid(Ptr, tempUTF8.UTF8Value); }
		}
		public static Wusers create_by_sipid(string data) { var tmp = construct_Wusers_by_sipid(data); return tmp != IntPtr.Zero ? new Wusers(tmp) : (Wusers)null; }
		public static Wusers[] get_by_sipid(string data) => CreateFromIntPtrArray((out int sz) => get_Wusers_by_sipid(data, out sz));
		private void InitLazyReaders() {
			_list_voicemail_fkiduser = new LazyEx<Wvoicemail[]>(
			() => WbaseT<Wvoicemail>.CreateFromIntPtrArray((out int sz) => get_Wusers_list_voicemail_fkiduser(Ptr, out sz)),
			(value) => { 
			if(value != null)
			{
				foreach(var x in value)
				{
					x.save();
				}					}
					set_Wusers_list_voicemail_fkiduser(Ptr, value?.Select(x => x.Ptr).ToArray(), value?.Length ?? 0); 
					});
			_fkidextension = new LazyEx<Wextension>(
			() => { var tmp = get_Wusers_fkidextension(Ptr); return tmp != IntPtr.Zero ? new Wextension(tmp) : (Wextension)null; },
			(value) => { 
				set_Wusers_fkidextension(Ptr, value == null ? IntPtr.Zero : value.Ptr); 
					});

		}
		public override void save()
		{
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect = true;
					_fkidextension.SaveNoReset();
_list_voicemail_fkiduser.SaveNoReset();
				}
			}
			finally
			{
				recursion_protect=false;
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
					deletelist(_list_voicemail_fkiduser);
}
			}
			finally
			{
				recursion_protect=false;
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
					_fkidextension.Reset();
_list_voicemail_fkiduser.Reset();
				}
			}
			finally
			{
				recursion_protect=false;
			}
		}
#pragma warning restore 1591
	}
}
