/*
 * Wraps a native record that links a group to an outbound rule, and reaches it through C entry
 * points in tcxpscom_native. The static constructor passes the generic entry points (construct,
 * load all, release, destruct, batch save and delete, reload) to the WbaseT base as delegates. The
 * two foreign-key references are read and written through lazy wrappers, which all three instance
 * constructors create. save and reset visit both references under the recursion_protect flag, so a
 * nested call on the same object returns without doing work.
 */
namespace SOLLAVEX.Configuration.Interop
{
  using System;
  using System.Runtime.InteropServices;
  class Wrule2grp : WbaseT<Wrule2grp>
  {

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wrule2grp(ParamListHolder original_data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wrule2grp_by_ID(int ID);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wrule2grp_all(out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void ReleaseArray_Wrule2grp(IntPtr add);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void destruct_Wrule2grp(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wrule2grp_ID(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool save_batch_Wrule2grp(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool delete_batch_Wrule2grp(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool refresh_Wrule2grp(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_Wrule2grp(IntPtr obj, int id);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_batch_Wrule2grp(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_id_from_batch_Wrule2grp(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_Wrule2grp_from_batch(IntPtr obj, IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wrule2grp_fkidgrp(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wrule2grp_fkidgrp(IntPtr obj, IntPtr data);

    /// <summary>
    /// The lookup takes the referenced group's ID, not a pointer, and returns its matches as a
    /// pointer array with a count, in the same form as get_Wrule2grp_all.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wrule2grp_by_fkidgrp(int ID, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wrule2grp_fkidoutboundrule(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wrule2grp_fkidoutboundrule(IntPtr obj, IntPtr data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wrule2grp_by_fkidoutboundrule(int ID, out int sz);


    /// <summary>
    /// Runs once, before the type is first used, so the base's delegate slots are bound before any
    /// instance or static lookup calls them.
    /// </summary>
    static Wrule2grp()
    {
      _construct             = new __construct            (construct_Wrule2grp             );
      _construct_by_ID       = new __construct_by_ID      (construct_Wrule2grp_by_ID       );
      _get_all               = new __get_array            (get_Wrule2grp_all               );
      _release_ptr_array     = new __release_ptr_array    (ReleaseArray_Wrule2grp          );
      _destruct              = new __destruct             (destruct_Wrule2grp              );
      _get_ID                = new __get_ID               (get_Wrule2grp_ID                );
      _save_batch            = new __save_batch           (save_batch_Wrule2grp            );
      _delete_batch          = new __delete_batch         (delete_batch_Wrule2grp          );
      _refresh               = new __refresh              (refresh_Wrule2grp               );
      _reload                = new __reload               (reload_Wrule2grp                );
      _get_id_from_batch     = new __get_id_from_batch    (get_id_from_batch_Wrule2grp     );
      _reload_from_batch     = new __reload_from_batch    (reload_Wrule2grp_from_batch     );
      _reload_batch          = new __reload_batch         (reload_batch_Wrule2grp          );
    }

    /// <summary>
    /// No native pointer is passed to the base here, but the lazy readers are still created, so the
    /// properties never meet a null LazyEx.
    /// </summary>
    public Wrule2grp() { InitLazyReaders(); }
    internal Wrule2grp(IntPtr nativeObjPtr): base(nativeObjPtr) { InitLazyReaders(); }
    /// <summary>
    /// Builds the native object from the parameter list first, then wraps the returned pointer
    /// through the internal constructor.
    /// </summary>
    public Wrule2grp(ParamListHolder original_data): this(construct_Wrule2grp(original_data)) { }

    LazyEx<Wgrp>                   _fkidgrp;
    public Wgrp                    fkidgrp       { get { return _fkidgrp.Value; } set { _fkidgrp.Value = value; } }
    /// <summary>
    /// data.ID is read before the native call, so a null argument throws NullReferenceException;
    /// the lambda passes the count from native code on to CreateFromIntPtrArray.
    /// </summary>
    public static Wrule2grp[]      get_by_fkidgrp(Wgrp         data) { return CreateFromIntPtrArray((out int sz) => get_Wrule2grp_by_fkidgrp      (data.ID, out sz)); }
    LazyEx<Woutboundrule>          _fkidoutboundrule;
    public Woutboundrule           fkidoutboundrule { get { return _fkidoutboundrule.Value; } set { _fkidoutboundrule.Value = value; } }
    public static Wrule2grp[]      get_by_fkidoutboundrule(Woutboundrule  data) { return CreateFromIntPtrArray((out int sz) => get_Wrule2grp_by_fkidoutboundrule(data.ID, out sz)); }


    void InitLazyReaders()
    {
        // The getter maps a zero native pointer to null and otherwise wraps it in a new Wgrp; the
        // setter maps null back to IntPtr.Zero. Both read Ptr when they run, not when the reader
        // is built.
        _fkidgrp                    = new LazyEx<Wgrp>                   (() => { IntPtr objPtr = get_Wrule2grp_fkidgrp(Ptr);             return (objPtr != IntPtr.Zero) ? new Wgrp(objPtr) : default(Wgrp);                        }, (value) => set_Wrule2grp_fkidgrp(Ptr, value == null ? IntPtr.Zero : value.Ptr           ));
        _fkidoutboundrule           = new LazyEx<Woutboundrule>          (() => { IntPtr objPtr = get_Wrule2grp_fkidoutboundrule(Ptr);    return (objPtr != IntPtr.Zero) ? new Woutboundrule(objPtr) : default(Woutboundrule);      }, (value) => set_Wrule2grp_fkidoutboundrule(Ptr, value == null ? IntPtr.Zero : value.Ptr  ));
    }

    /// <summary>
    /// Only the two referenced objects are saved, through SaveNoReset, with the outbound rule first
    /// and the group second.
    /// </summary>
    public override void save()
    {
      bool entered = false;
      try
      {
        if(!recursion_protect)
        {
          recursion_protect = true;
          // entered marks that this call set the flag, so a nested call that found it already set
          // does not clear it in its finally block and leave the outer save unguarded.
          entered = true;
          _fkidoutboundrule.SaveNoReset();
          _fkidgrp.SaveNoReset();
        }
      }
      finally
      {
        if(entered) recursion_protect = false;
      }
    }

    public override void reset()
    {
      // A re-entrant call returns here, before the try block, so the unconditional clear in
      // finally only undoes a flag that this call set.
      if (recursion_protect)
        return;
      try
      {
        if(!recursion_protect)
        {
          recursion_protect = true;
          // Resets the references in the same order that save uses.
          _fkidoutboundrule.Reset();
          _fkidgrp.Reset();
        }
      }
      finally
      {
        recursion_protect = false;
      }
    }

  }

}
