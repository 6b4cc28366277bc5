/*
 * Wraps one native record from the tcxpscom_native library, exposing the UTF-8 text fields fromdn
 * and todn and a link to a Woutboundrule record. The text fields read and write the native object
 * through Ptr on every access. The link instead goes through a LazyEx holder that InitLazyReaders
 * sets up in every constructor. The type initializer passes the native construct, lookup, release,
 * save, delete and reload functions to the WbaseT base, and static create_by_ and get_by_ helpers
 * search the native side by field value. save and reset touch only the link holder and ignore
 * nested calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Resources;
using System.Resources;

namespace SOLLAVEX.Configuration.Interop {
  class Wdnrange2rule : WbaseT<Wdnrange2rule> {
    /// <summary>
    /// Holds the Woutboundrule link; every constructor runs InitLazyReaders, so the field is set
    /// before fkidoutboundrule, save or reset can use it.
    /// </summary>
    private LazyEx<Woutboundrule> _fkidoutboundrule;
    internal Wdnrange2rule(IntPtr nativeObjPtr) : base(nativeObjPtr) { InitLazyReaders(); }
    /// <summary>
    /// The public constructor asks the native side to build a new record from original_data, then
    /// chains to the pointer constructor, so InitLazyReaders runs exactly once either way.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wdnrange2rule(ParamListHolder original_data);    public Wdnrange2rule(ParamListHolder original_data) : this(construct_Wdnrange2rule(original_data)) {}

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wdnrange2rule_by_ID(int ID);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_all(out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void ReleaseArray_Wdnrange2rule(IntPtr add);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void destruct_Wdnrange2rule(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static int get_Wdnrange2rule_ID(IntPtr obj);

    /// <summary>
    /// Runs before any member of the class is first used and stores each native entry point in the
    /// inherited members, so they are in place before any constructor or static helper here runs.
    /// </summary>
    static Wdnrange2rule() {
      _construct = construct_Wdnrange2rule;
      _construct_by_ID = construct_Wdnrange2rule_by_ID;
      _get_all = get_Wdnrange2rule_all;
      _release_ptr_array = ReleaseArray_Wdnrange2rule;
      _destruct = destruct_Wdnrange2rule;
      _get_ID = get_Wdnrange2rule_ID;
      _save_batch = save_batch_Wdnrange2rule;
      _delete_batch = delete_batch_Wdnrange2rule;
      _refresh = refresh_Wdnrange2rule;
      _reload = reload_Wdnrange2rule;
      _get_id_from_batch = get_id_from_batch_Wdnrange2rule;
      _reload_from_batch = reload_Wdnrange2rule_from_batch;
      _reload_batch = reload_batch_Wdnrange2rule;
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool save_batch_Wdnrange2rule(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool delete_batch_Wdnrange2rule(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool refresh_Wdnrange2rule(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_Wdnrange2rule(IntPtr obj, int id);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_batch_Wdnrange2rule(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static int get_id_from_batch_Wdnrange2rule(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_Wdnrange2rule_from_batch(IntPtr obj, IntPtr updateResult);

    public Wdnrange2rule() { InitLazyReaders(); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_fkidoutboundrule(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wdnrange2rule_fkidoutboundrule(IntPtr obj, IntPtr data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_by_fkidoutboundrule(int ID, out int sz);

    /// <summary>
    /// Reads and writes go through the LazyEx holder rather than straight to native code, so save
    /// and reset act on this value.
    /// </summary>
    public Woutboundrule fkidoutboundrule {
      get { return _fkidoutboundrule.Value; }
      set { _fkidoutboundrule.Value = value;}
    }
    
    /// <summary>
    /// Finds all records linked to the given Woutboundrule by its ID; data.ID is read inside the
    /// lambda, so a null argument throws when the lambda is invoked rather than at this call.
    /// </summary>
    public static Wdnrange2rule[] get_by_fkidoutboundrule(Woutboundrule data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wdnrange2rule_by_fkidoutboundrule(data.ID, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_fromdn(IntPtr obj, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wdnrange2rule_fromdn(IntPtr obj, IntPtr data);

    /// <summary>
    /// The native getter returns a pointer and a byte count, and fromUTF8 decodes both; the setter
    /// wraps the value in a NativeUTF8String that the using block disposes as soon as the native
    /// setter returns.
    /// </summary>
    public string fromdn {
      get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8( get_Wdnrange2rule_fromdn(Ptr, out sz), sz); }
      set { using(var v = new ParamListHolder.NativeUTF8String(value)) set_Wdnrange2rule_fromdn(Ptr, v.UTF8Value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wdnrange2rule_by_fromdn(string search_for);

    /// <summary>
    /// Returns null instead of a wrapper when the native lookup yields a zero pointer, so callers
    /// must check the result.
    /// </summary>
    public static Wdnrange2rule create_by_fromdn(string data) {      IntPtr ptr = construct_Wdnrange2rule_by_fromdn(data);      return ptr == IntPtr.Zero ? null : new Wdnrange2rule(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_by_fromdn(string search_for, out int sz);

    public static Wdnrange2rule[] get_by_fromdn(string data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wdnrange2rule_by_fromdn(data, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_todn(IntPtr obj, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wdnrange2rule_todn(IntPtr obj, IntPtr data);

    /// <summary>
    /// Same read and write path as fromdn, using the todn native accessors.
    /// </summary>
    public string todn {
      get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8( get_Wdnrange2rule_todn(Ptr, out sz), sz); }
      set { using(var v = new ParamListHolder.NativeUTF8String(value)) set_Wdnrange2rule_todn(Ptr, v.UTF8Value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wdnrange2rule_by_todn(string search_for);

    public static Wdnrange2rule create_by_todn(string data) {      IntPtr ptr = construct_Wdnrange2rule_by_todn(data);      return ptr == IntPtr.Zero ? null : new Wdnrange2rule(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wdnrange2rule_by_todn(string search_for, out int sz);

    public static Wdnrange2rule[] get_by_todn(string data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wdnrange2rule_by_todn(data, out sz); });    }
    
    /// <summary>
    /// The reader maps a zero native pointer to null and otherwise wraps it in a new Woutboundrule;
    /// the writer does the reverse, sending IntPtr.Zero for null so the link can be cleared.
    /// </summary>
    private void InitLazyReaders() {
      _fkidoutboundrule = new LazyEx<Woutboundrule>(() => {
        IntPtr ptr = get_Wdnrange2rule_fkidoutboundrule(Ptr);
        return ptr == IntPtr.Zero ? null : new Woutboundrule(ptr);
      }, (value) => { set_Wdnrange2rule_fkidoutboundrule(Ptr, value == null ? IntPtr.Zero : value.Ptr); });
    }

    /// <summary>
    /// recursion_protect makes a nested save on this object return at once, and the finally clears
    /// it even if SaveNoReset throws, so a failed save does not block later ones.
    /// </summary>
    public override void save() { if(recursion_protect) return; try{ recursion_protect =true;      _fkidoutboundrule.SaveNoReset();  } finally { recursion_protect = false; } }

    /// <summary>
    /// Guarded like save; only the lazy link is reset, since fromdn and todn are fetched from
    /// native code on each access and hold nothing here.
    /// </summary>
    public override void reset() { if(recursion_protect) return; try{ recursion_protect =true;      _fkidoutboundrule.Reset();  } finally { recursion_protect = false; } }
  }
}
