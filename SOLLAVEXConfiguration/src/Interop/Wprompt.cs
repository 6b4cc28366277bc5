/*
 * Wraps two kinds of native records, Wprompt and Wqueue2managerdn, from the tcxpscom_native
 * library as .NET objects. Each class's static constructor passes its cdecl entry points to the
 * WbaseT<T> base as delegates, so the base's generic operations call that class's native
 * functions. An instance holds a native pointer, Ptr. String fields go straight to native getters
 * and setters on every access. References to other records go through LazyEx wrappers built in
 * InitLazyReaders, which save and reset walk under the recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
/// <summary>
/// Exposes a native record with three UTF-8 string columns (file, promptcode, transcription) and
/// one reference to a Wpromptlang record, plus static lookups by each of them.
/// </summary>
class Wprompt : WbaseT<Wprompt> {
	/// <summary>
	/// Lazily resolved reference to the linked Wpromptlang. It is created by InitLazyReaders in
	/// every constructor path, so it is never null once construction finishes.
	/// </summary>
	private LazyEx<Wpromptlang> _fkidpromptlang;
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wprompt(ParamListHolder original_data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wprompt_by_ID(Int32 ID);
	/// <summary>
	/// Returns a native array of object pointers and writes its element count to sz. It is handed
	/// to the base as _get_all, together with the matching release function below.
	/// </summary>
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_all(out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void ReleaseArray_Wprompt(IntPtr add);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void destruct_Wprompt(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern Int32 get_Wprompt_ID(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool save_batch_Wprompt(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool delete_batch_Wprompt(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool refresh_Wprompt(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_Wprompt(IntPtr obj, Int32 ID);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_batch_Wprompt(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern Int32 get_id_from_batch_Wprompt(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_Wprompt_from_batch(IntPtr obj, IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_fkidpromptlang(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wprompt_fkidpromptlang(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_by_fkidpromptlang(Int32 ID, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_file(IntPtr obj, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wprompt_file(IntPtr obj, IntPtr data);
	/// <summary>
	/// The search text is passed through default P/Invoke string marshalling (ANSI unless a CharSet
	/// is given). The property setters instead convert explicitly to UTF-8 through
	/// NativeUTF8String.
	/// </summary>
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wprompt_by_file(string search_for);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_by_file(string search_for, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_promptcode(IntPtr obj, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wprompt_promptcode(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wprompt_by_promptcode(string search_for);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_by_promptcode(string search_for, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_transcription(IntPtr obj, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wprompt_transcription(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wprompt_by_transcription(string search_for);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wprompt_by_transcription(string search_for, out Int32 sz);
	/// <summary>
	/// Each closed generic type WbaseT&lt;Wprompt&gt; has its own copies of the base's static
	/// delegate fields. Assigning them here binds the base's construct, fetch, save, delete and
	/// reload logic to the Wprompt native functions without affecting other record types.
	/// </summary>
	static Wprompt()
	{
		_construct = construct_Wprompt;
		_construct_by_ID = construct_Wprompt_by_ID;
		_get_all = get_Wprompt_all;
		_release_ptr_array = ReleaseArray_Wprompt;
		_destruct = destruct_Wprompt;
		_get_ID = get_Wprompt_ID;
		_save_batch = save_batch_Wprompt;
		_delete_batch = delete_batch_Wprompt;
		_refresh = refresh_Wprompt;
		_reload = reload_Wprompt;
		_get_id_from_batch = get_id_from_batch_Wprompt;
		_reload_from_batch = reload_Wprompt_from_batch;
		_reload_batch = reload_batch_Wprompt;
	}
	public Wprompt() : base()
	{
		InitLazyReaders();
	}
	/// <summary>
	/// Wraps a pointer already produced by the native side. The create_by_* methods and the lazy
	/// readers of other classes build instances through this constructor.
	/// </summary>
	internal Wprompt(IntPtr nativeObjPtr) : base(nativeObjPtr)
	{
		InitLazyReaders();
	}
	/// <summary>
	/// Chains to the pointer constructor with whatever construct_Wprompt returns. Unlike
	/// create_by_file, it does not check that result for IntPtr.Zero.
	/// </summary>
	public Wprompt(ParamListHolder original_data) : this(construct_Wprompt(original_data))
	{
	}
	/// <summary>
	/// Reading or assigning goes through the LazyEx wrapper. The native pointer is only fetched, or
	/// written, when the wrapper calls the delegates set up in InitLazyReaders.
	/// </summary>
	public Wpromptlang fkidpromptlang {
		get {
			return this._fkidpromptlang.Value;
		}
		set {
			this._fkidpromptlang.Value = value;
		}
	}
	/// <summary>
	/// The lookup reads data.ID inside the delegate, so it needs a non-null Wpromptlang.
	/// CreateFromIntPtrArray receives the native pointer array and its size from the delegate's out
	/// parameter.
	/// </summary>
	public static Wprompt[] get_by_fkidpromptlang(Wpromptlang data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wprompt_by_fkidpromptlang(data.ID, out sz); } );
	}
	public String file {
		get {
			// The native getter returns a pointer to UTF-8 bytes and writes their length to my_sz.
			// fromUTF8 decodes exactly that many bytes, so the text need not end in a zero byte.
			Int32 my_sz;
			return (ParamListHolder.NativeUTF8String.fromUTF8(get_Wprompt_file(Ptr, out my_sz), my_sz));
		}
		set {
			// The UTF-8 copy lives only for the duration of the using block. It is disposed right
			// after set_Wprompt_file returns.
			using (var p = new ParamListHolder.NativeUTF8String(value)) {
				set_Wprompt_file(Ptr, p.UTF8Value);
			}
		}
	}
	public static Wprompt create_by_file(String data)
	{
		IntPtr res = construct_Wprompt_by_file(data);
		// A zero pointer from the native constructor means no record was produced, and it maps to
		// null rather than an instance wrapping IntPtr.Zero.
		if (res == IntPtr.Zero) return null;
		return new Wprompt(res);
	}
	/// <summary>
	/// Returns every record whose file column matches. CreateFromIntPtrArray turns the native
	/// pointer array into Wprompt instances.
	/// </summary>
	public static Wprompt[] get_by_file(String data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wprompt_by_file(data, out sz); } );
	}
	public String promptcode {
		get {
			Int32 my_sz;
			return (ParamListHolder.NativeUTF8String.fromUTF8(get_Wprompt_promptcode(Ptr, out my_sz), my_sz));
		}
		set {
			using (var p = new ParamListHolder.NativeUTF8String(value)) {
				set_Wprompt_promptcode(Ptr, p.UTF8Value);
			}
		}
	}
	public static Wprompt create_by_promptcode(String data)
	{
		IntPtr res = construct_Wprompt_by_promptcode(data);
		if (res == IntPtr.Zero) return null;
		return new Wprompt(res);
	}
	public static Wprompt[] get_by_promptcode(String data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wprompt_by_promptcode(data, out sz); } );
	}
	public String transcription {
		get {
			Int32 my_sz;
			return (ParamListHolder.NativeUTF8String.fromUTF8(get_Wprompt_transcription(Ptr, out my_sz), my_sz));
		}
		set {
			using (var p = new ParamListHolder.NativeUTF8String(value)) {
				set_Wprompt_transcription(Ptr, p.UTF8Value);
			}
		}
	}
	public static Wprompt create_by_transcription(String data)
	{
		IntPtr res = construct_Wprompt_by_transcription(data);
		if (res == IntPtr.Zero) return null;
		return new Wprompt(res);
	}
	public static Wprompt[] get_by_transcription(String data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wprompt_by_transcription(data, out sz); } );
	}
	/// <summary>
	/// Both delegates capture this and read Ptr only when invoked, not when the wrapper is created.
	/// The reader maps a zero pointer to null; the writer maps null back to IntPtr.Zero, so
	/// clearing the reference is expressed by assigning null.
	/// </summary>
	private void InitLazyReaders()
	{
		_fkidpromptlang = new LazyEx<Wpromptlang>(delegate() { var p = get_Wprompt_fkidpromptlang(Ptr); return p == IntPtr.Zero ? null : new Wpromptlang(p); },
			delegate(Wpromptlang value) { set_Wprompt_fkidpromptlang(Ptr, value == null ? IntPtr.Zero : value.Ptr); });
	}
	public override void save()
	{
		// If a save on this same object is already running, a re-entrant call returns at once.
		if (recursion_protect)
			return;
		try {
			if (!recursion_protect) {
				recursion_protect = true;
				// Only the Wpromptlang reference is pushed through SaveNoReset here. The string
				// columns were already written to the native object by their setters.
				_fkidpromptlang.SaveNoReset();
			}
		} finally {
			// Clears the flag even if SaveNoReset throws, so later save or reset calls are not
			// silently skipped.
			recursion_protect = false;
		}
	}
	public override void reset()
	{
		if (recursion_protect)
			return;
		try {
			if (!recursion_protect) {
				recursion_protect = true;
				// Reset on the wrapper runs under the same flag as save, which makes a re-entrant
				// reset on this object a no-op.
				_fkidpromptlang.Reset();
			}
		} finally {
			recursion_protect = false;
		}
	}
}

/// <summary>
/// Same wrapper pattern for a record that only holds two references, one to a Wdn and one to a
/// Wqueue, with a static lookup by each.
/// </summary>
class Wqueue2managerdn : WbaseT<Wqueue2managerdn> {
	/// <summary>
	/// Both lazy fields are created together in InitLazyReaders, which every constructor reaches.
	/// </summary>
	private LazyEx<Wdn> _fkiddn;
	private LazyEx<Wqueue> _fkidqueue;
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wqueue2managerdn(ParamListHolder original_data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr construct_Wqueue2managerdn_by_ID(Int32 ID);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wqueue2managerdn_all(out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void ReleaseArray_Wqueue2managerdn(IntPtr add);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void destruct_Wqueue2managerdn(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern Int32 get_Wqueue2managerdn_ID(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool save_batch_Wqueue2managerdn(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool delete_batch_Wqueue2managerdn(IntPtr obj, IntPtr updateList);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool refresh_Wqueue2managerdn(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_Wqueue2managerdn(IntPtr obj, Int32 ID);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_batch_Wqueue2managerdn(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern Int32 get_id_from_batch_Wqueue2managerdn(IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool reload_Wqueue2managerdn_from_batch(IntPtr obj, IntPtr updateResult);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wqueue2managerdn_fkiddn(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wqueue2managerdn_fkiddn(IntPtr obj, IntPtr data);
	/// <summary>
	/// Takes the referenced record's ID and returns a pointer array with its length in sz, in the
	/// same shape as get_Wqueue2managerdn_all.
	/// </summary>
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wqueue2managerdn_by_fkiddn(Int32 ID, out Int32 sz);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wqueue2managerdn_fkidqueue(IntPtr obj);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern void set_Wqueue2managerdn_fkidqueue(IntPtr obj, IntPtr data);
	[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr get_Wqueue2managerdn_by_fkidqueue(Int32 ID, out Int32 sz);
	/// <summary>
	/// Binds the WbaseT&lt;Wqueue2managerdn&gt; static delegates to this class's native functions.
	/// These are separate from the ones set for Wprompt, because each closed generic base type has
	/// its own statics.
	/// </summary>
	static Wqueue2managerdn()
	{
		_construct = construct_Wqueue2managerdn;
		_construct_by_ID = construct_Wqueue2managerdn_by_ID;
		_get_all = get_Wqueue2managerdn_all;
		_release_ptr_array = ReleaseArray_Wqueue2managerdn;
		_destruct = destruct_Wqueue2managerdn;
		_get_ID = get_Wqueue2managerdn_ID;
		_save_batch = save_batch_Wqueue2managerdn;
		_delete_batch = delete_batch_Wqueue2managerdn;
		_refresh = refresh_Wqueue2managerdn;
		_reload = reload_Wqueue2managerdn;
		_get_id_from_batch = get_id_from_batch_Wqueue2managerdn;
		_reload_from_batch = reload_Wqueue2managerdn_from_batch;
		_reload_batch = reload_batch_Wqueue2managerdn;
	}
	public Wqueue2managerdn() : base()
	{
		InitLazyReaders();
	}
	internal Wqueue2managerdn(IntPtr nativeObjPtr) : base(nativeObjPtr)
	{
		InitLazyReaders();
	}
	/// <summary>
	/// As with Wprompt, the native constructor's result is wrapped without an IntPtr.Zero check.
	/// </summary>
	public Wqueue2managerdn(ParamListHolder original_data) : this(construct_Wqueue2managerdn(original_data))
	{
	}
	public Wdn fkiddn {
		get {
			return this._fkiddn.Value;
		}
		set {
			this._fkiddn.Value = value;
		}
	}
	/// <summary>
	/// Needs a non-null Wdn, since data.ID is read when the delegate runs inside
	/// CreateFromIntPtrArray.
	/// </summary>
	public static Wqueue2managerdn[] get_by_fkiddn(Wdn data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wqueue2managerdn_by_fkiddn(data.ID, out sz); } );
	}
	public Wqueue fkidqueue {
		get {
			return this._fkidqueue.Value;
		}
		set {
			this._fkidqueue.Value = value;
		}
	}
	public static Wqueue2managerdn[] get_by_fkidqueue(Wqueue data)
	{
		return CreateFromIntPtrArray(delegate(out Int32 sz) { return get_Wqueue2managerdn_by_fkidqueue(data.ID, out sz); } );
	}
	private void InitLazyReaders()
	{
		// The readers wrap non-zero native pointers in new Wdn and Wqueue instances. The writers
		// pass the assigned object's Ptr, or IntPtr.Zero for null.
		_fkiddn = new LazyEx<Wdn>(delegate() { var p = get_Wqueue2managerdn_fkiddn(Ptr); return p == IntPtr.Zero ? null : new Wdn(p); },
			delegate(Wdn value) { set_Wqueue2managerdn_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr); });
		_fkidqueue = new LazyEx<Wqueue>(delegate() { var p = get_Wqueue2managerdn_fkidqueue(Ptr); return p == IntPtr.Zero ? null : new Wqueue(p); },
			delegate(Wqueue value) { set_Wqueue2managerdn_fkidqueue(Ptr, value == null ? IntPtr.Zero : value.Ptr); });
	}
	public override void save()
	{
		if (recursion_protect)
			return;
		try {
			if (!recursion_protect) {
				recursion_protect = true;
				// The queue reference is saved before the dn reference. Reset below uses the same
				// order.
				_fkidqueue.SaveNoReset();
				_fkiddn.SaveNoReset();
			}
		} finally {
			// Runs even when a SaveNoReset call throws, so recursion_protect never stays set after
			// save leaves.
			recursion_protect = false;
		}
	}
	public override void reset()
	{
		if (recursion_protect)
			return;
		try {
			if (!recursion_protect) {
				recursion_protect = true;
				// Reset is skipped entirely while a save or reset on this object is still in
				// progress.
				_fkidqueue.Reset();
				_fkiddn.Reset();
			}
		} finally {
			recursion_protect = false;
		}
	}
}
}
