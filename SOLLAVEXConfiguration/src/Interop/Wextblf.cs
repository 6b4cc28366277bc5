/*
 * Wraps one native record reached through the tcxpscom_native library. It exposes two linked
 * records and an integer field as properties, and offers static lookups that return arrays of
 * wrappers. The static constructor hands the native create, fetch, release, destroy, ID, batch and
 * reload entry points to the generic base, so base operations for this type call these exports.
 * Every instance constructor builds two lazy link holders, which read and write links through
 * native getters and setters on Ptr. save and reset walk both holders under a reentrancy flag.
 */
namespace SOLLAVEX.Configuration.Interop 
{ 
  using System; 
  using System.Runtime.InteropServices; 
  using System.Security; 

  using CallingConventions = System.Runtime.InteropServices.CallingConvention; 

  internal class Wextblf : WbaseT<Wextblf>
  {
    private LazyEx<Wdn> _fkiddn;
    private LazyEx<Wextdevice> _fkidextdevice;

    /// <summary>
    /// Runs once, before the first Wextblf instance is created or a Wextblf static member is
    /// touched. WbaseT&lt;Wextblf&gt; is a distinct closed generic type with its own static fields,
    /// so these assignments do not overwrite the slots that Wrule2line fills.
    /// </summary>
    static Wextblf()
    {
      WbaseT<Wextblf>._construct = construct_Wextblf;
      WbaseT<Wextblf>._construct_by_ID = construct_Wextblf_by_ID;
      WbaseT<Wextblf>._get_all = get_Wextblf_all;
      WbaseT<Wextblf>._release_ptr_array = ReleaseArray_Wextblf;
      WbaseT<Wextblf>._destruct = destruct_Wextblf;
      WbaseT<Wextblf>._get_ID = get_Wextblf_ID;
      WbaseT<Wextblf>._save_batch = save_batch_Wextblf;
      WbaseT<Wextblf>._delete_batch = delete_batch_Wextblf;
      WbaseT<Wextblf>._refresh = refresh_Wextblf;
      WbaseT<Wextblf>._reload = reload_Wextblf;
      WbaseT<Wextblf>._get_id_from_batch = get_id_from_batch_Wextblf;
      WbaseT<Wextblf>._reload_from_batch = reload_Wextblf_from_batch;
      WbaseT<Wextblf>._reload_batch = reload_batch_Wextblf;
    } // Wextblf() 

    // NOTE: The following native methods are to be provided by the native library

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wextblf(ParamListHolder original_data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wextblf_by_ID(int ID);

    /// <summary>
    /// Returns a native pointer array and passes its element count back in sz. The matching
    /// ReleaseArray export is registered as the base's release slot for such arrays.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_all(out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void ReleaseArray_Wextblf(IntPtr add);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void destruct_Wextblf(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_Wextblf_ID(IntPtr obj);

    /// <summary>
    /// A bool return uses default P/Invoke marshalling, which reads a 4-byte native BOOL.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool save_batch_Wextblf(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool delete_batch_Wextblf(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool refresh_Wextblf(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_Wextblf(IntPtr obj, int id);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_batch_Wextblf(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_id_from_batch_Wextblf(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_Wextblf_from_batch(
                IntPtr obj,
                IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_fkiddn(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wextblf_fkiddn(
                IntPtr obj,
                IntPtr data);

    /// <summary>
    /// Looks up records by the ID of a linked Wdn record. Like the other get_*_by exports, it
    /// yields a pointer array plus its count in sz.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_by_fkiddn(int ID, out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_fkidextdevice(
                IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wextblf_fkidextdevice(
                IntPtr obj,
                IntPtr data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_by_fkidextdevice(
                int ID,
                out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_Wextblf_number(
                IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wextblf_number(
                IntPtr obj,
                int data);

    /// <summary>
    /// A zero result is possible here; create_by_number turns it into null.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wextblf_by_number(
        int search_for);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wextblf_by_number(
        int search_for,
        out int sz);

    /// <summary>
    /// Both this constructor and the pointer constructor build the lazy holders. Without that, the
    /// link properties would dereference null fields.
    /// </summary>
    public Wextblf()
    {
      InitLazyReaders();
    } // Wextblf() 

    internal Wextblf(IntPtr nativeObjPtr) : base(nativeObjPtr)
    {
      InitLazyReaders();
    } // Wextblf() 

    /// <summary>
    /// Chains through the pointer constructor, so the holders are built there, once.
    /// </summary>
    public Wextblf(
            ParamListHolder original_data) : this(construct_Wextblf(original_data))
    {
    } // Wextblf() 

    public Wdn fkiddn
    {
      get
      {
        return _fkiddn.Value;
      }
      set
      {
        _fkiddn.Value = value;
      }
    } // fkiddn 

    /// <summary>
    /// data.ID is read inside the delegate. A null data therefore throws NullReferenceException
    /// only when the delegate runs, not at the call.
    /// </summary>
    public static Wextblf[] get_by_fkiddn(Wdn data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wextblf_by_fkiddn(data.ID, out ssz);
                  });
    } // get_by_fkiddn 

    public Wextdevice fkidextdevice
    {
      get
      {
        return _fkidextdevice.Value;
      }
      set
      {
        _fkidextdevice.Value = value;
      }
    } // fkidextdevice 

    public static Wextblf[] get_by_fkidextdevice(Wextdevice data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wextblf_by_fkidextdevice(data.ID, out ssz);
                  });
    } // get_by_fkidextdevice 

    /// <summary>
    /// Unlike the link properties, number goes straight to native on every get and set, with no
    /// holder. save and reset have nothing to do for it.
    /// </summary>
    public int number
    {
      get
      {
        return get_Wextblf_number(Ptr);
      }
      set
      {
        set_Wextblf_number(Ptr, value);
      }
    } // number 

    /// <summary>
    /// A zero pointer maps to null, so callers must null-check the result rather than expect a
    /// wrapper around an empty handle.
    /// </summary>
    public static Wextblf create_by_number(int data)
    {
      IntPtr ptr = construct_Wextblf_by_number(data);

      return ptr != IntPtr.Zero ? new Wextblf(ptr) : null;
    }

    public static Wextblf[] get_by_number(int data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wextblf_by_number(data, out ssz);
                  });
    } // get_by_number 

    /// <summary>
    /// Each holder gets a reader and a writer. The reader wraps a non-zero native pointer in a new
    /// wrapper, and zero becomes null. The writer passes the assigned object's Ptr, or IntPtr.Zero
    /// for null, to the native setter. Both delegates capture this instance and read Ptr when they
    /// run, not when they are built.
    /// </summary>
    private void InitLazyReaders()
    {
      _fkiddn = new LazyEx<Wdn>(delegate()
                  {
                    IntPtr ptr = get_Wextblf_fkiddn(Ptr);

                    return ptr != IntPtr.Zero ? new Wdn(ptr) : null;
                  },
                  delegate(Wdn value)
                  {
                    set_Wextblf_fkiddn(Ptr,
                                         value == null ? IntPtr.Zero : value.Ptr);
                  });

      _fkidextdevice = new LazyEx<Wextdevice>(delegate()
                  {
                    IntPtr ptr = get_Wextblf_fkidextdevice(Ptr);

                    return ptr != IntPtr.Zero ? new Wextdevice(ptr) : null;
                  },
                  delegate(Wextdevice value)
                  {
                    set_Wextblf_fkidextdevice(Ptr,
                                                value == null
                                                  ? IntPtr.Zero
                                                  : value.Ptr);
                  });
    } // InitLazyReaders() 

    /// <summary>
    /// While the flag is set, a nested save that reaches this object returns at once instead of
    /// recursing. finally clears the flag even if a holder throws, so a failed save does not block
    /// later ones. The device link is saved before the dn link.
    /// </summary>
    public override void save()
    {
      if (recursion_protect)
        return;
      try
      {
        if (!recursion_protect)
        {
          recursion_protect = true;
          _fkidextdevice.SaveNoReset();
          _fkiddn.SaveNoReset();
        }
      }
      finally
      {
        recursion_protect = false;
      }
    } // save() 

    /// <summary>
    /// Uses the same guard as save and resets both holders in the same order. The flag is cleared
    /// in finally, so an exception in Reset does not leave later resets blocked.
    /// </summary>
    public override void reset()
    {
      if (recursion_protect)
        return;
      try
      {
      if (!recursion_protect)
      {
        recursion_protect = true;
        _fkidextdevice.Reset();
        _fkiddn.Reset();
      }
      }
      finally
      {
        recursion_protect = false;
      }
    } // reset() 
  } // Wextblf 
} // SOLLAVEX.Configuration.Interop 
