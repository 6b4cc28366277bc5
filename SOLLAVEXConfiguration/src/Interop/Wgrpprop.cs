/*
 * Wraps one native Wgrpprop record from tcxpscom_native, exposing the text fields grppropdesc,
 * grppropname and grppropvalue, the integer grpproptype and a link to a Wgrp record. The text and
 * integer fields read and write the native object through Ptr on every access. The Wgrp link is
 * held in a LazyEx that InitLazyReaders sets up in every constructor. The type initializer
 * registers the native construct, lookup, release, save, delete and reload functions with the
 * WbaseT base. Each non-link field has a create_by_ helper, which returns one match or null, and a
 * get_by_ helper, which returns an array; the link has only get_by_fkidgrp. save and reset act
 * only on the link holder and ignore nested calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Resources;
using System.Resources;

namespace SOLLAVEX.Configuration.Interop {
  class Wgrpprop : WbaseT<Wgrpprop> {
    /// <summary>
    /// Holds the Wgrp link; every constructor runs InitLazyReaders, so the field is set before
    /// fkidgrp, save or reset can touch it.
    /// </summary>
    private LazyEx<Wgrp> _fkidgrp;
    internal Wgrpprop(IntPtr nativeObjPtr) : base(nativeObjPtr) { InitLazyReaders(); }
    /// <summary>
    /// Builds a new native record from original_data and chains to the pointer constructor, which
    /// wraps the returned pointer and sets up the lazy link.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop(ParamListHolder original_data);    public Wgrpprop(ParamListHolder original_data) : this(construct_Wgrpprop(original_data)) {}

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop_by_ID(int ID);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_all(out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void ReleaseArray_Wgrpprop(IntPtr add);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void destruct_Wgrpprop(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static int get_Wgrpprop_ID(IntPtr obj);

    /// <summary>
    /// Runs before any member of the class is first used, so every native entry point is stored in
    /// the inherited members before a constructor or static helper runs.
    /// </summary>
    static Wgrpprop() {
      _construct = construct_Wgrpprop;
      _construct_by_ID = construct_Wgrpprop_by_ID;
      _get_all = get_Wgrpprop_all;
      _release_ptr_array = ReleaseArray_Wgrpprop;
      _destruct = destruct_Wgrpprop;
      _get_ID = get_Wgrpprop_ID;
      _save_batch = save_batch_Wgrpprop;
      _delete_batch = delete_batch_Wgrpprop;
      _refresh = refresh_Wgrpprop;
      _reload = reload_Wgrpprop;
      _get_id_from_batch = get_id_from_batch_Wgrpprop;
      _reload_from_batch = reload_Wgrpprop_from_batch;
      _reload_batch = reload_batch_Wgrpprop;
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool save_batch_Wgrpprop(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool delete_batch_Wgrpprop(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool refresh_Wgrpprop(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_Wgrpprop(IntPtr obj, int id);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_batch_Wgrpprop(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static int get_id_from_batch_Wgrpprop(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static bool reload_Wgrpprop_from_batch(IntPtr obj, IntPtr updateResult);

    /// <summary>
    /// Unlike the other two constructors, this one passes no native pointer to the base, but it
    /// still sets up the lazy link holder.
    /// </summary>
    public Wgrpprop() { InitLazyReaders(); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_fkidgrp(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wgrpprop_fkidgrp(IntPtr obj, IntPtr data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_by_fkidgrp(int ID, out int sz);

    /// <summary>
    /// Reads and writes go through the LazyEx holder, not directly to native code, and save and
    /// reset act on that holder.
    /// </summary>
    public Wgrp fkidgrp {
      get { return _fkidgrp.Value; }
      set { _fkidgrp.Value = value;}
    }
    
    /// <summary>
    /// Finds all records whose link matches the given group by its ID; data is dereferenced inside
    /// the lambda, so a null group fails when the lambda runs.
    /// </summary>
    public static Wgrpprop[] get_by_fkidgrp(Wgrp data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wgrpprop_by_fkidgrp(data.ID, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_grppropdesc(IntPtr obj, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wgrpprop_grppropdesc(IntPtr obj, IntPtr data);

    /// <summary>
    /// The native getter supplies a pointer and a byte count for fromUTF8; the setter's
    /// NativeUTF8String is disposed by the using block right after the native call returns.
    /// </summary>
    public string grppropdesc {
      get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8( get_Wgrpprop_grppropdesc(Ptr, out sz), sz); }
      set { using(var v = new ParamListHolder.NativeUTF8String(value)) set_Wgrpprop_grppropdesc(Ptr, v.UTF8Value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop_by_grppropdesc(string search_for);

    /// <summary>
    /// A zero pointer from the native lookup means no record was built, and null is returned;
    /// otherwise the pointer is wrapped in a new object.
    /// </summary>
    public static Wgrpprop create_by_grppropdesc(string data) {      IntPtr ptr = construct_Wgrpprop_by_grppropdesc(data);      return ptr == IntPtr.Zero ? null : new Wgrpprop(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_by_grppropdesc(string search_for, out int sz);

    public static Wgrpprop[] get_by_grppropdesc(string data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wgrpprop_by_grppropdesc(data, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_grppropname(IntPtr obj, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wgrpprop_grppropname(IntPtr obj, IntPtr data);

    /// <summary>
    /// Same UTF-8 read and write path as grppropdesc, using the grppropname native accessors.
    /// </summary>
    public string grppropname {
      get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8( get_Wgrpprop_grppropname(Ptr, out sz), sz); }
      set { using(var v = new ParamListHolder.NativeUTF8String(value)) set_Wgrpprop_grppropname(Ptr, v.UTF8Value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop_by_grppropname(string search_for);

    public static Wgrpprop create_by_grppropname(string data) {      IntPtr ptr = construct_Wgrpprop_by_grppropname(data);      return ptr == IntPtr.Zero ? null : new Wgrpprop(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_by_grppropname(string search_for, out int sz);

    public static Wgrpprop[] get_by_grppropname(string data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wgrpprop_by_grppropname(data, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static int get_Wgrpprop_grpproptype(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wgrpprop_grpproptype(IntPtr obj, int data);

    /// <summary>
    /// A plain int needs no string marshaling, so reads and writes are direct native calls with no
    /// buffer to dispose.
    /// </summary>
    public int grpproptype {
      get { return get_Wgrpprop_grpproptype(Ptr); }
      set { set_Wgrpprop_grpproptype(Ptr, value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop_by_grpproptype(int search_for);

    /// <summary>
    /// Returns null on a zero pointer, like the text-field lookups, and passes the int unchanged as
    /// the search key.
    /// </summary>
    public static Wgrpprop create_by_grpproptype(int data) {      IntPtr ptr = construct_Wgrpprop_by_grpproptype(data);      return ptr == IntPtr.Zero ? null : new Wgrpprop(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_by_grpproptype(int search_for, out int sz);

    /// <summary>
    /// Returns every record whose type equals data, built by CreateFromIntPtrArray from the native
    /// pointer array and its count sz.
    /// </summary>
    public static Wgrpprop[] get_by_grpproptype(int data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wgrpprop_by_grpproptype(data, out sz); });    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_grppropvalue(IntPtr obj, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static void set_Wgrpprop_grppropvalue(IntPtr obj, IntPtr data);

    /// <summary>
    /// Same UTF-8 read and write path as grppropdesc; the create_by_ and get_by_ helpers below
    /// search on this value.
    /// </summary>
    public string grppropvalue {
      get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8( get_Wgrpprop_grppropvalue(Ptr, out sz), sz); }
      set { using(var v = new ParamListHolder.NativeUTF8String(value)) set_Wgrpprop_grppropvalue(Ptr, v.UTF8Value); }
    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr construct_Wgrpprop_by_grppropvalue(string search_for);

    public static Wgrpprop create_by_grppropvalue(string data) {      IntPtr ptr = construct_Wgrpprop_by_grppropvalue(data);      return ptr == IntPtr.Zero ? null : new Wgrpprop(ptr);    }
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    private extern static IntPtr get_Wgrpprop_by_grppropvalue(string search_for, out int sz);

    public static Wgrpprop[] get_by_grppropvalue(string data) {      return CreateFromIntPtrArray((out int sz) => { return get_Wgrpprop_by_grppropvalue(data, out sz); });    }
    
    /// <summary>
    /// The reader maps a zero native pointer to null and otherwise wraps it in a new Wgrp; the
    /// writer sends IntPtr.Zero for null so the link can be cleared.
    /// </summary>
    private void InitLazyReaders() {
      _fkidgrp = new LazyEx<Wgrp>(() => {
        IntPtr ptr = get_Wgrpprop_fkidgrp(Ptr);
        return ptr == IntPtr.Zero ? null : new Wgrp(ptr);
      }, (value) => { set_Wgrpprop_fkidgrp(Ptr, value == null ? IntPtr.Zero : value.Ptr); });
    }

    /// <summary>
    /// recursion_protect makes a nested save on this object return at once, and the finally clears
    /// it even when SaveNoReset throws, so later saves still run.
    /// </summary>
    public override void save() { if(recursion_protect) return; try{ recursion_protect =true;      _fkidgrp.SaveNoReset();  } finally { recursion_protect = false; } }

    /// <summary>
    /// Guarded like save and resets only the lazy link; the text and int fields are fetched from
    /// native code on every access, so nothing is held here for them.
    /// </summary>
    public override void reset() { if(recursion_protect) return; try{ recursion_protect =true;      _fkidgrp.Reset();  } finally { recursion_protect = false; } }
  }
}
