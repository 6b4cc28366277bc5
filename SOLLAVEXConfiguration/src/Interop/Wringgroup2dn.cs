/*
 * Wraps one native Wringgroup2dn record from tcxpscom_native, exposing an integer priority and two
 * object references, fkiddn to a Wdn and fkidringgroup to a Wringgroup. A static constructor fills
 * the base class's static delegate fields with this type's exports. The two references live in
 * LazyEx wrappers set up by InitLazyReaders, where a zero handle maps to null in both directions.
 * Static finders return matching records by priority or by a referenced object's ID, and save and
 * reset walk both references under one recursion guard.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
  internal class Wringgroup2dn: WbaseT<Wringgroup2dn>
  {
  #region Native static
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wringgroup2dn([In]ParamListHolder original_data);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wringgroup2dn_by_ID(Int32 ID);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_all(out Int32 sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void ReleaseArray_Wringgroup2dn(IntPtr add);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void destruct_Wringgroup2dn(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_Wringgroup2dn_ID(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool save_batch_Wringgroup2dn(IntPtr obj, IntPtr updateList);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool delete_batch_Wringgroup2dn(IntPtr obj, IntPtr updateList);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool refresh_Wringgroup2dn(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_Wringgroup2dn(IntPtr obj, Int32 id);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_batch_Wringgroup2dn(IntPtr updateResult);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_id_from_batch_Wringgroup2dn(IntPtr updateResult);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern bool reload_Wringgroup2dn_from_batch(IntPtr obj, IntPtr updateResult);
  #endregion
  #region Privates
    /// <summary>
    /// Fills the static delegate fields of WbaseT&lt;Wringgroup2dn&gt;, which are kept apart from
    /// those of every other WbaseT type argument.
    /// </summary>
    static Wringgroup2dn()
    {
      _construct = construct_Wringgroup2dn;
      _construct_by_ID = construct_Wringgroup2dn_by_ID;
      _get_all = get_Wringgroup2dn_all;
      _release_ptr_array = ReleaseArray_Wringgroup2dn;
      _destruct = destruct_Wringgroup2dn;
      _get_ID = get_Wringgroup2dn_ID;
      _save_batch = save_batch_Wringgroup2dn;
      _delete_batch = delete_batch_Wringgroup2dn;
      _refresh = refresh_Wringgroup2dn;
      _reload = reload_Wringgroup2dn;
      _get_id_from_batch = get_id_from_batch_Wringgroup2dn;
      _reload_from_batch = reload_Wringgroup2dn_from_batch;
      _reload_batch = reload_batch_Wringgroup2dn;
    }
  #endregion
  #region Refs native
  #endregion

  #region ctors
    /// <summary>
    /// Every constructor must run InitLazyReaders, or reading fkiddn or fkidringgroup dereferences
    /// an unset LazyEx field.
    /// </summary>
    public Wringgroup2dn() => InitLazyReaders();
    internal Wringgroup2dn(IntPtr nativeObjPtr): base(nativeObjPtr) => InitLazyReaders();
    /// <summary>
    /// Chains through the IntPtr constructor, so InitLazyReaders runs exactly once.
    /// </summary>
    public Wringgroup2dn([In] ParamListHolder original_data) : this(construct_Wringgroup2dn(original_data)) { }
  #endregion
  #region Navigation properties
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_fkiddn(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wringgroup2dn_fkiddn(IntPtr obj, IntPtr data);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_by_fkiddn(Int32 ID, out Int32 sz);

    private LazyEx<Wdn> _fkiddn;
    public Wdn fkiddn { get { return _fkiddn.Value; } set { _fkiddn.Value = value; } }
    /// <summary>
    /// Searches by the referenced Wdn's ID, so data must be non-null; data.ID is read when
    /// CreateFromIntPtrArray invokes the lambda.
    /// </summary>
    public static Wringgroup2dn[]  get_by_fkiddn(Wdn data) { return CreateFromIntPtrArray((out int sz) => get_Wringgroup2dn_by_fkiddn(data.ID, out sz)); }
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_fkidringgroup(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wringgroup2dn_fkidringgroup(IntPtr obj, IntPtr data);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_by_fkidringgroup(Int32 ID, out Int32 sz);

    private LazyEx<Wringgroup> _fkidringgroup;
    public Wringgroup fkidringgroup { get { return _fkidringgroup.Value; } set { _fkidringgroup.Value = value; } }
    /// <summary>
    /// Same lookup keyed by the Wringgroup's ID, with the same non-null requirement.
    /// </summary>
    public static Wringgroup2dn[]  get_by_fkidringgroup(Wringgroup data) { return CreateFromIntPtrArray((out int sz) => get_Wringgroup2dn_by_fkidringgroup(data.ID, out sz)); }
  #endregion

  #region Scalar properties
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern Int32 get_Wringgroup2dn_priority(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wringgroup2dn_priority(IntPtr obj, Int32 data);
    public Int32 priority
    {
      // Read and written straight through to native code on each access, with no managed cache.
      get { return get_Wringgroup2dn_priority(Ptr); }
      set { set_Wringgroup2dn_priority(Ptr, value); }
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr construct_Wringgroup2dn_by_priority(Int32 search_for);
    public static Wringgroup2dn create_by_priority(Int32 data)
    {
      // A zero handle is returned as null rather than wrapped.
      IntPtr pv = construct_Wringgroup2dn_by_priority(data);
      if (pv == System.IntPtr.Zero) return null;
      return new Wringgroup2dn(pv);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wringgroup2dn_by_priority(Int32 search_for, out Int32 sz);
    public static Wringgroup2dn[] get_by_priority(Int32 data) { return CreateFromIntPtrArray((out int sz) => get_Wringgroup2dn_by_priority(data, out sz)); }

  #endregion


    void InitLazyReaders()
    {
      // The reader maps IntPtr.Zero to null and wraps any other handle in a new Wdn. The writer
      // sends IntPtr.Zero for null, so assigning null and having no reference look the same to
      // native code.
      _fkiddn = new LazyEx<Wdn>(
                () => { IntPtr pv = get_Wringgroup2dn_fkiddn(Ptr); return pv == IntPtr.Zero ? null : new Wdn(pv);},
                value => set_Wringgroup2dn_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr));//lazy reader init
      // Same zero-to-null mapping, for the Wringgroup reference.
      _fkidringgroup = new LazyEx<Wringgroup>(
                () => { IntPtr pv = get_Wringgroup2dn_fkidringgroup(Ptr); return pv == IntPtr.Zero ? null : new Wringgroup(pv);},
                value => set_Wringgroup2dn_fkidringgroup(Ptr, value == null ? IntPtr.Zero : value.Ptr));//lazy reader init
    }

  #region Save, delete, reset
    public override void save()
    {
      if (recursion_protect)
        return;
      try
      {
        if (!recursion_protect)
        {
          recursion_protect = true;
          // The ring group reference is saved before the DN reference. Both run while
          // recursion_protect is set, so if either leads back here the nested save returns at
          // once.
          _fkidringgroup.SaveNoReset();
          _fkiddn.SaveNoReset();
        }
      }
      finally
      {
        // Cleared in finally so a failed save does not block later save or reset calls on this
        // object.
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
          // Resets both cached references in the same order that save uses.
          _fkidringgroup.Reset();
          _fkiddn.Reset();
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
