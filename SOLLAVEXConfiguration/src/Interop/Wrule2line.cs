/*
 * Wraps one native record that ties an external line to an outbound rule and carries an integer
 * priority. All data comes from the tcxpscom_native library. The static constructor gives the
 * generic base this type's native create, fetch, release, destroy, ID, batch and reload exports.
 * Each instance holds two lazy holders for its links, while priority is read and written directly.
 * Static lookups by either linked record or by priority return arrays built by the base from
 * native pointer lists. save and reset forward to both holders under a reentrancy flag.
 */
namespace SOLLAVEX.Configuration.Interop 
{ 
  using System; 
  using System.Runtime.InteropServices; 
  using System.Security; 

  using CallingConventions = System.Runtime.InteropServices.CallingConvention; 

  internal class Wrule2line : WbaseT<Wrule2line>
  {
    private LazyEx<Wexternalline> _fkidexternalline;
    private LazyEx<Woutboundrule> _fkidoutboundrule;

    /// <summary>
    /// Fills this closed generic base's own static slots. It runs before any Wrule2line instance or
    /// static member is used, and it does not affect the slots of other wrapper types.
    /// </summary>
    static Wrule2line()
    {
      WbaseT<Wrule2line>._construct = construct_Wrule2line;
      WbaseT<Wrule2line>._construct_by_ID = construct_Wrule2line_by_ID;
      WbaseT<Wrule2line>._get_all = get_Wrule2line_all;
      WbaseT<Wrule2line>._release_ptr_array = ReleaseArray_Wrule2line;
      WbaseT<Wrule2line>._destruct = destruct_Wrule2line;
      WbaseT<Wrule2line>._get_ID = get_Wrule2line_ID;
      WbaseT<Wrule2line>._save_batch = save_batch_Wrule2line;
      WbaseT<Wrule2line>._delete_batch = delete_batch_Wrule2line;
      WbaseT<Wrule2line>._refresh = refresh_Wrule2line;
      WbaseT<Wrule2line>._reload = reload_Wrule2line;
      WbaseT<Wrule2line>._get_id_from_batch = get_id_from_batch_Wrule2line;
      WbaseT<Wrule2line>._reload_from_batch = reload_Wrule2line_from_batch;
      WbaseT<Wrule2line>._reload_batch = reload_batch_Wrule2line;
    } // Wrule2line() 

    // NOTE: The following native methods are to be provided by the native library

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wrule2line(ParamListHolder original_data);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wrule2line_by_ID(int ID);

    /// <summary>
    /// The native array pointer comes back as the return value and its length in sz. The base later
    /// frees such arrays through the ReleaseArray slot registered above.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_all(out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void ReleaseArray_Wrule2line(IntPtr add);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void destruct_Wrule2line(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_Wrule2line_ID(IntPtr obj);

    /// <summary>
    /// The batch exports take this object's pointer and an update list pointer. Their bool result
    /// is marshalled from a 4-byte native BOOL.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool save_batch_Wrule2line(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool delete_batch_Wrule2line(IntPtr obj, IntPtr updateList);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool refresh_Wrule2line(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_Wrule2line(IntPtr obj, int id);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_batch_Wrule2line(IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_id_from_batch_Wrule2line(IntPtr updateResult);

    /// <summary>
    /// Reloads this object from an update result pointer. It is paired with get_id_from_batch,
    /// which reads an ID from the same kind of result.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern bool reload_Wrule2line_from_batch(
                IntPtr obj,
                IntPtr updateResult);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_fkidexternalline(IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wrule2line_fkidexternalline(
                IntPtr obj,
                IntPtr data);

    /// <summary>
    /// Finds records linked to the external line with the given ID and returns the pointer array
    /// plus its count.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_by_fkidexternalline(
                int ID,
                out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_fkidoutboundrule(
                IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wrule2line_fkidoutboundrule(
                IntPtr obj,
                IntPtr data);

    /// <summary>
    /// Finds records linked to the outbound rule with the given ID, with the same array and count
    /// contract.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_by_fkidoutboundrule(
                int ID,
                out int sz);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern int get_Wrule2line_priority(
                IntPtr obj);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern void set_Wrule2line_priority(
                IntPtr obj,
                int data);

    /// <summary>
    /// May return IntPtr.Zero; create_by_priority checks for that before wrapping.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr construct_Wrule2line_by_priority(
        int search_for);

    [DllImport("tcxpscom_native", CallingConvention = CallingConventions.Cdecl)]
    private static extern IntPtr get_Wrule2line_by_priority(
        int search_for,
        out int sz);

    /// <summary>
    /// Builds the lazy holders. Every constructor path reaches InitLazyReaders, so the link
    /// properties never meet a null holder.
    /// </summary>
    public Wrule2line()
    {
      InitLazyReaders();
    } // Wrule2line() 

    internal Wrule2line(IntPtr nativeObjPtr) : base(nativeObjPtr)
    {
      InitLazyReaders();
    } // Wrule2line() 

    /// <summary>
    /// Passes the native constructor's result to the pointer constructor, which builds the holders.
    /// </summary>
    public Wrule2line(
            ParamListHolder original_data) : this(construct_Wrule2line(original_data))
    {
    } // Wrule2line() 

    /// <summary>
    /// Get and set both go through the holder, so reads and writes of this link use the native
    /// getter and setter registered in InitLazyReaders.
    /// </summary>
    public Wexternalline fkidexternalline
    {
      get
      {
        return _fkidexternalline.Value;
      }
      set
      {
        _fkidexternalline.Value = value;
      }
    } // fkidexternalline 

    /// <summary>
    /// The linked line's ID is read when the delegate runs. A null data throws
    /// NullReferenceException at that point.
    /// </summary>
    public static Wrule2line[] get_by_fkidexternalline(Wexternalline data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wrule2line_by_fkidexternalline(data.ID, out ssz);
                  });
    } // get_by_fkidexternalline 

    public Woutboundrule fkidoutboundrule
    {
      get
      {
        return _fkidoutboundrule.Value;
      }
      set
      {
        _fkidoutboundrule.Value = value;
      }
    } // fkidoutboundrule 

    /// <summary>
    /// Same pattern as the external-line lookup, but keyed by the outbound rule's ID.
    /// </summary>
    public static Wrule2line[] get_by_fkidoutboundrule(Woutboundrule data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wrule2line_by_fkidoutboundrule(data.ID, out ssz);
                  });
    } // get_by_fkidoutboundrule 

    /// <summary>
    /// Not held in a lazy holder. Each access calls native directly, so a set takes effect
    /// immediately, and save and reset do not touch it.
    /// </summary>
    public int priority
    {
      get
      {
        return get_Wrule2line_priority(Ptr);
      }
      set
      {
        set_Wrule2line_priority(Ptr, value);
      }
    } // priority 

    /// <summary>
    /// Returns null when native yields a zero pointer. Callers must check for it before using the
    /// result.
    /// </summary>
    public static Wrule2line create_by_priority(int data)
    {
      IntPtr ptr = construct_Wrule2line_by_priority(data);

      return ptr != IntPtr.Zero ? new Wrule2line(ptr) : null;
    }

    public static Wrule2line[] get_by_priority(int data)
    {
      return CreateFromIntPtrArray(delegate(out int ssz)
                  {
                    return get_Wrule2line_by_priority(data, out ssz);
                  });
    } // get_by_priority 

    /// <summary>
    /// Each reader turns a zero native pointer into null and wraps any other pointer in a new
    /// wrapper object. Each writer sends IntPtr.Zero for a null value, or the value's Ptr
    /// otherwise. For example, assigning null to fkidexternalline calls the native setter with
    /// IntPtr.Zero. The delegates read this object's Ptr each time they run.
    /// </summary>
    private void InitLazyReaders()
    {
      _fkidexternalline = new LazyEx<Wexternalline>(delegate()
                  {
                    IntPtr ptr = get_Wrule2line_fkidexternalline(Ptr);

                    return ptr != IntPtr.Zero ? new Wexternalline(ptr) : null;
                  },
                  delegate(Wexternalline value)
                  {
                    set_Wrule2line_fkidexternalline(Ptr,
                                                   value == null ? IntPtr.Zero : value.Ptr);
                  });

      _fkidoutboundrule = new LazyEx<Woutboundrule>(delegate()
                  {
                    IntPtr ptr = get_Wrule2line_fkidoutboundrule(Ptr);

                    return ptr != IntPtr.Zero ? new Woutboundrule(ptr) : null;
                  },
                  delegate(Woutboundrule value)
                  {
                    set_Wrule2line_fkidoutboundrule(Ptr,
                                                  value == null ? IntPtr.Zero : value.Ptr);
                  });
    } // InitLazyReaders() 

    /// <summary>
    /// If saving a holder leads back into this object's save, the set flag makes that inner call
    /// return immediately instead of looping. The outbound-rule link is saved before the
    /// external-line link. finally clears the flag even on an exception, so the next save can
    /// proceed.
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
        _fkidoutboundrule.SaveNoReset();
        _fkidexternalline.SaveNoReset();
        }
      }
      finally
      {
        recursion_protect = false;
      }
    } // save() 

    /// <summary>
    /// Uses the same reentrancy guard and holder order as save. Each holder's Reset runs only when
    /// the flag was clear on entry.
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
        _fkidoutboundrule.Reset();
        _fkidexternalline.Reset();
      }
      }
      finally
      {
        recursion_protect = false;
      }
    } // reset() 
  } // Wrule2line 
} // SOLLAVEX.Configuration.Interop 
