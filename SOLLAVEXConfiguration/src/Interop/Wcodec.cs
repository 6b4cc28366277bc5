/*
 * Wraps one native Wcodec record from tcxpscom_native in a managed object that reads and writes
 * its fields through P/Invoke calls on the handle held in Ptr. A static constructor fills the base
 * class's static delegate fields with this type's exported functions. Scalar properties call their
 * own native getter and setter on every access. The linked codec2gateway list is held in a LazyEx
 * that InitLazyReaders builds in each constructor, and save, delete and reset act on that list
 * under a recursion guard.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
  internal class Wcodec: WbaseT<Wcodec>
  {
  #region Native static
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec([In]ParamListHolder original_data);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec_by_ID(Int32 ID);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_all(out Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void ReleaseArray_Wcodec(IntPtr add);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void destruct_Wcodec(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_Wcodec_ID(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool save_batch_Wcodec(IntPtr obj, IntPtr updateList);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool delete_batch_Wcodec(IntPtr obj, IntPtr updateList);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool refresh_Wcodec(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_Wcodec(IntPtr obj, Int32 id);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_batch_Wcodec(IntPtr updateResult);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_id_from_batch_Wcodec(IntPtr updateResult);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_Wcodec_from_batch(IntPtr obj, IntPtr updateResult);
  #endregion
  #region Privates
    /// <summary>
    /// Fills the static delegate fields inherited from WbaseT&lt;Wcodec&gt;. Static fields of a
    /// generic type are separate for each type argument, so these assignments leave the fields seen
    /// by WbaseT&lt;Wringgroup2dn&gt; or any other wrapper untouched.
    /// </summary>
    static Wcodec()
    {
      _construct = construct_Wcodec;
      _construct_by_ID = construct_Wcodec_by_ID;
      _get_all = get_Wcodec_all;
      _release_ptr_array = ReleaseArray_Wcodec;
      _destruct = destruct_Wcodec;
      _get_ID = get_Wcodec_ID;
      _save_batch = save_batch_Wcodec;
      _delete_batch = delete_batch_Wcodec;
      _refresh = refresh_Wcodec;
      _reload = reload_Wcodec;
      _get_id_from_batch = get_id_from_batch_Wcodec;
      _reload_from_batch = reload_Wcodec_from_batch;
      _reload_batch = reload_batch_Wcodec;
    }
  #endregion
  #region Refs native
  #endregion

  #region ctors
    /// <summary>
    /// Every constructor must run InitLazyReaders. Otherwise the list property dereferences an
    /// unset _list_codec2gateway_fkidcodec and throws a NullReferenceException.
    /// </summary>
    public Wcodec() => InitLazyReaders();
    internal Wcodec(IntPtr nativeObjPtr): base(nativeObjPtr) => InitLazyReaders();
    /// <summary>
    /// Chains through the IntPtr constructor, so the native object built from original_data is
    /// wrapped and InitLazyReaders runs exactly once.
    /// </summary>
    public Wcodec([In] ParamListHolder original_data) : this(construct_Wcodec(original_data)) { }
  #endregion
  #region Navigation properties
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_list_codec2gateway_fkidcodec(IntPtr obj, out Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wcodec_list_codec2gateway_fkidcodec(IntPtr obj, IntPtr[] data, Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void ReleaseArray_Wcodec2gateway(IntPtr data);
    /// <summary>
    /// Returns the native array of linked codec2gateway handles for this codec, with the element
    /// count in sz; the lazy reader below calls it.
    /// </summary>
    IntPtr get_list_codec2gateway_fkidcodec_ptr(out Int32 sz) => get_Wcodec_list_codec2gateway_fkidcodec(Ptr, out sz);

    /// <summary>
    /// Built by InitLazyReaders with a reader that fetches the linked array from native code and a
    /// writer that pushes an assigned array back.
    /// </summary>
    private LazyEx<Wcodec2gateway[] > _list_codec2gateway_fkidcodec;
    public Wcodec2gateway[]  list_codec2gateway_fkidcodec { get { return _list_codec2gateway_fkidcodec.Value; } set { _list_codec2gateway_fkidcodec.Value = value; } }
  #endregion

  #region Scalar properties
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_codecname(IntPtr obj, out Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wcodec_codecname(IntPtr obj, IntPtr data);
    public String codecname
    {
      get
      {
        // The native getter returns a pointer to UTF-8 bytes plus their length in sz, and fromUTF8
        // turns that pair into a managed string.
        Int32 sz; IntPtr pv = get_Wcodec_codecname(Ptr, out sz);
        var v = ParamListHolder.NativeUTF8String.fromUTF8(pv, sz);
        return v;
      }
      set
      {
        unsafe
        {
          // The value is converted into a temporary native UTF-8 string whose UTF8Value pointer
          // goes to the setter; the using block disposes it as soon as the native call returns.
          using (var tmp = new ParamListHolder.NativeUTF8String(value))
          {
            set_Wcodec_codecname(Ptr, tmp.UTF8Value);
          }
        }
      }
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec_by_codecname(string search_for);
    public static Wcodec create_by_codecname(String data)
    {
      // A zero handle is reported as null instead of being wrapped in a Wcodec with no native
      // object behind it; any other handle becomes a new Wcodec.
      IntPtr pv = construct_Wcodec_by_codecname(data);
      if (pv == System.IntPtr.Zero) return null;
      return new Wcodec(pv);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_by_codecname(string search_for, out Int32 sz);
    /// <summary>
    /// The lambda captures data and forwards the size out-parameter, so CreateFromIntPtrArray can
    /// call the native search and receive both the handle array and its element count.
    /// </summary>
    public static Wcodec[] get_by_codecname(String data) { return CreateFromIntPtrArray((out int sz) => get_Wcodec_by_codecname(data, out sz)); }
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_codecrfcname(IntPtr obj, out Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wcodec_codecrfcname(IntPtr obj, IntPtr data);
    public String codecrfcname
    {
      get
      {
        Int32 sz; IntPtr pv = get_Wcodec_codecrfcname(Ptr, out sz);
        var v = ParamListHolder.NativeUTF8String.fromUTF8(pv, sz);
        return v;
      }
      set
      {
        unsafe
        {
          using (var tmp = new ParamListHolder.NativeUTF8String(value))
          {
            set_Wcodec_codecrfcname(Ptr, tmp.UTF8Value);
          }
        }
      }
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec_by_codecrfcname(string search_for);
    public static Wcodec create_by_codecrfcname(String data)
    {
      // Same zero-to-null rule as create_by_codecname.
      IntPtr pv = construct_Wcodec_by_codecrfcname(data);
      if (pv == System.IntPtr.Zero) return null;
      return new Wcodec(pv);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_by_codecrfcname(string search_for, out Int32 sz);
    public static Wcodec[] get_by_codecrfcname(String data) { return CreateFromIntPtrArray((out int sz) => get_Wcodec_by_codecrfcname(data, out sz)); }
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_Wcodec_samplingrate(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wcodec_samplingrate(IntPtr obj, Int32 data);
    public Int32 samplingrate
    {
      // Integer fields go straight to the native object on each read and write with no managed
      // cache, so reset has nothing to clear for them.
      get { return get_Wcodec_samplingrate(Ptr); }
      set { set_Wcodec_samplingrate(Ptr, value); }
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec_by_samplingrate(Int32 search_for);
    public static Wcodec create_by_samplingrate(Int32 data)
    {
      IntPtr pv = construct_Wcodec_by_samplingrate(data);
      if (pv == System.IntPtr.Zero) return null;
      return new Wcodec(pv);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_by_samplingrate(Int32 search_for, out Int32 sz);
    public static Wcodec[] get_by_samplingrate(Int32 data) { return CreateFromIntPtrArray((out int sz) => get_Wcodec_by_samplingrate(data, out sz)); }
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_Wcodec_visibility(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wcodec_visibility(IntPtr obj, Int32 data);
    public Int32 visibility
    {
      get { return get_Wcodec_visibility(Ptr); }
      set { set_Wcodec_visibility(Ptr, value); }
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wcodec_by_visibility(Int32 search_for);
    public static Wcodec create_by_visibility(Int32 data)
    {
      IntPtr pv = construct_Wcodec_by_visibility(data);
      if (pv == System.IntPtr.Zero) return null;
      return new Wcodec(pv);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wcodec_by_visibility(Int32 search_for, out Int32 sz);
    public static Wcodec[] get_by_visibility(Int32 data) { return CreateFromIntPtrArray((out int sz) => get_Wcodec_by_visibility(data, out sz)); }

  #endregion


    void InitLazyReaders()
    {
      // The reader goes through WbaseT<Wcodec2gateway> because the elements are of a different
      // wrapper type than this class's own type argument.
      _list_codec2gateway_fkidcodec = new LazyEx<Wcodec2gateway[]>(
                () => WbaseT<Wcodec2gateway>.CreateFromIntPtrArray((out int sz) => get_list_codec2gateway_fkidcodec_ptr(out sz)),
                value =>
                {
                  // Each assigned element is saved before its handle reaches native code. A
                  // three-element array gives three save calls, then one set call with three
                  // pointers and sz 3. Null skips the saves and sends a null array with sz 0.
                  if (value != null) foreach (var p in value) p.save();
                  set_Wcodec_list_codec2gateway_fkidcodec(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
                });//lazy reader init
    }

  #region Save, delete, reset
    public override void save()
    {
      // One recursion_protect flag guards save, delete and reset. If saving the list leads back to
      // this object while the flag is set, the nested call returns immediately instead of looping.
      if (recursion_protect)
        return;
      try
      {
        if (!recursion_protect)
        {
          recursion_protect = true;
          _list_codec2gateway_fkidcodec.SaveNoReset();
        }
      }
      finally
      {
        // Clearing the flag in finally means an exception while saving the list does not leave
        // this object refusing later save, delete or reset calls.
        recursion_protect = false;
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
          // Hands the lazy list wrapper itself, not its array, to deletelist.
          deletelist(_list_codec2gateway_fkidcodec);
        }
      }
      finally
      {
        recursion_protect = false;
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
          // The list is the only cached state on this object, so resetting it is all reset has to
          // do here.
          _list_codec2gateway_fkidcodec.Reset();
        }
      }
      finally
      {
        recursion_protect = false;
      }
    }
  #endregion

  }
}
