/*
 * Wraps a record owned by the tcxpscom_native library. Each instance holds a native pointer, Ptr,
 * from the base class, and every property reads or writes the native object through a Cdecl
 * P/Invoke call rather than keeping a managed copy. The static constructor gives WbaseT<Wholiday>
 * the generic lifecycle entry points: construct, load all, destruct, batch save and delete,
 * refresh and reload. This class adds typed accessors for dtday, dtmonth, dtyear and dtseconds,
 * their end_ counterparts, name, prompt and a tenant link, each with a create_by_ lookup returning
 * one record or null and a get_by_ lookup returning an array. Only the tenant link is cached, in a
 * LazyEx built by InitLazyReaders, and save and reset act on that cache under the
 * recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
  class Wholiday : WbaseT<Wholiday>
  {
    /// <summary>
    /// Each closed generic type has its own static fields, so these assignments fill the slots of
    /// WbaseT&lt;Wholiday&gt; only and leave other WbaseT&lt;T&gt; instantiations alone. This
    /// constructor runs before the first Wholiday instance is created or any Wholiday static member
    /// is used.
    /// </summary>
    static Wholiday()
    {
      WbaseT<Wholiday>._construct = construct_Wholiday;
      WbaseT<Wholiday>._construct_by_ID = construct_Wholiday_by_ID;
      WbaseT<Wholiday>._get_all = get_Wholiday_all;
      WbaseT<Wholiday>._release_ptr_array = ReleaseArray_Wholiday;
      WbaseT<Wholiday>._destruct = destruct_Wholiday;
      WbaseT<Wholiday>._get_ID = get_Wholiday_ID;
      WbaseT<Wholiday>._save_batch = save_batch_Wholiday;
      WbaseT<Wholiday>._delete_batch = delete_batch_Wholiday;
      WbaseT<Wholiday>._refresh = refresh_Wholiday;
      WbaseT<Wholiday>._reload = reload_Wholiday;
      WbaseT<Wholiday>._get_id_from_batch = get_id_from_batch_Wholiday;
      WbaseT<Wholiday>._reload_from_batch = reload_Wholiday_from_batch;
      WbaseT<Wholiday>._reload_batch = reload_batch_Wholiday;
    }
    /// <summary>
    /// InitLazyReaders runs after the base constructor. Without it _fkidtenant stays null, and
    /// fkidtenant, save and reset would fail on it.
    /// </summary>
    public Wholiday()
    {
      InitLazyReaders();
    }

    /// <summary>
    /// Wraps a pointer that already exists. The create_by_ factories call this only after filtering
    /// out IntPtr.Zero.
    /// </summary>
    internal Wholiday(IntPtr nativeObjPtr)
      : base(nativeObjPtr)
    {
      InitLazyReaders();
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday(ParamListHolder original_data);
    /// <summary>
    /// The native record is built from original_data first, and the pointer it returns is then
    /// wrapped through the IntPtr constructor above.
    /// </summary>
    public Wholiday(ParamListHolder original_data) : this(construct_Wholiday(original_data)) { }

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_ID(int ID);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_all(out int sz);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void ReleaseArray_Wholiday(IntPtr add);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void destruct_Wholiday(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_ID(IntPtr obj);
    /// <summary>
    /// Read from the native object on every access; the managed side caches nothing.
    /// </summary>
    public int ID { get { return get_Wholiday_ID(Ptr);} }

    /// <summary>
    /// These bool results use the default P/Invoke marshaling, a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool save_batch_Wholiday(IntPtr obj, IntPtr updateList);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool delete_batch_Wholiday(IntPtr obj, IntPtr updateList);
    
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool refresh_Wholiday(IntPtr obj);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_Wholiday(IntPtr obj, int id);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_batch_Wholiday(IntPtr updateResult);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_id_from_batch_Wholiday(IntPtr updateResult);

      [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static bool reload_Wholiday_from_batch(IntPtr obj, IntPtr updateResult);

    /// <summary>
    /// Cache for the tenant link. It is assigned only in InitLazyReaders, so it is null until a
    /// constructor has run that method.
    /// </summary>
    LazyEx<Wtenant> _fkidtenant;
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wholiday_fkidtenant(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern void set_Wholiday_fkidtenant(IntPtr obj, IntPtr data);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr get_Wholiday_by_fkidtenant(int ID, out int sz);
    
    /// <summary>
    /// Get and set go through the LazyEx, whose reader and writer delegates (see InitLazyReaders)
    /// convert between a Wtenant and a native pointer. save and reset act on this same cache.
    /// </summary>
    public Wtenant fkidtenant
    {
      get
      {
        return _fkidtenant.Value;
      }
      set
      {
        _fkidtenant.Value = value;
      }
    }
    /// <summary>
    /// data.ID is read inside the lambda, so a null data fails only once the lambda runs. The
    /// native side reports the element count through out_sz for CreateFromIntPtrArray.
    /// </summary>
    public static Wholiday[] get_by_fkidtenant(Wtenant data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_fkidtenant(data.ID, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_dtday(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_dtday(IntPtr obj, int data);
    /// <summary>
    /// Unlike fkidtenant, the int fields pass straight through to the native object on every get
    /// and set. The same holds for dtmonth, dtseconds, dtyear and the end_ fields below.
    /// </summary>
    public int dtday { get { return get_Wholiday_dtday(Ptr); } set { set_Wholiday_dtday(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_dtday(int search_for);
    /// <summary>
    /// A zero pointer from the native lookup becomes null, so a failed lookup never yields a
    /// wrapper around no object. Every create_by_ factory in this class follows this pattern.
    /// </summary>
    public static Wholiday create_by_dtday(int data)
    {
      IntPtr ptr = construct_Wholiday_by_dtday(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_dtday(int search_for, out int sz);
    /// <summary>
    /// Returns all matches as an array that CreateFromIntPtrArray builds from the native pointer
    /// array and the count written to out_sz.
    /// </summary>
    public static Wholiday[] get_by_dtday(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_dtday(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_dtmonth(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_dtmonth(IntPtr obj, int data);
    public int dtmonth { get { return get_Wholiday_dtmonth(Ptr); } set { set_Wholiday_dtmonth(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_dtmonth(int search_for);
    public static Wholiday create_by_dtmonth(int data)
    {
      IntPtr ptr = construct_Wholiday_by_dtmonth(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_dtmonth(int search_for, out int sz);
    public static Wholiday[] get_by_dtmonth(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_dtmonth(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_dtseconds(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_dtseconds(IntPtr obj, int data);
    /// <summary>
    /// The value is passed through as a plain int; the managed side does no unit conversion.
    /// </summary>
    public int dtseconds { get { return get_Wholiday_dtseconds(Ptr); } set { set_Wholiday_dtseconds(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_dtseconds(int search_for);
    public static Wholiday create_by_dtseconds(int data)
    {
      IntPtr ptr = construct_Wholiday_by_dtseconds(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_dtseconds(int search_for, out int sz);
    public static Wholiday[] get_by_dtseconds(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_dtseconds(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_dtyear(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_dtyear(IntPtr obj, int data);
    public int dtyear { get { return get_Wholiday_dtyear(Ptr); } set { set_Wholiday_dtyear(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_dtyear(int search_for);
    public static Wholiday create_by_dtyear(int data)
    {
      IntPtr ptr = construct_Wholiday_by_dtyear(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_dtyear(int search_for, out int sz);
    public static Wholiday[] get_by_dtyear(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_dtyear(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_end_dtday(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_end_dtday(IntPtr obj, int data);
    /// <summary>
    /// The end_ group mirrors dtday, dtmonth, dtseconds and dtyear, with its own native getters,
    /// setters and lookups.
    /// </summary>
    public int end_dtday { get { return get_Wholiday_end_dtday(Ptr); } set { set_Wholiday_end_dtday(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_end_dtday(int search_for);
    public static Wholiday create_by_end_dtday(int data)
    {
      IntPtr ptr = construct_Wholiday_by_end_dtday(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_end_dtday(int search_for, out int sz);
    public static Wholiday[] get_by_end_dtday(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_end_dtday(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_end_dtmonth(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_end_dtmonth(IntPtr obj, int data);
    public int end_dtmonth { get { return get_Wholiday_end_dtmonth(Ptr); } set { set_Wholiday_end_dtmonth(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_end_dtmonth(int search_for);
    public static Wholiday create_by_end_dtmonth(int data)
    {
      IntPtr ptr = construct_Wholiday_by_end_dtmonth(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_end_dtmonth(int search_for, out int sz);
    public static Wholiday[] get_by_end_dtmonth(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_end_dtmonth(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_end_dtseconds(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_end_dtseconds(IntPtr obj, int data);
    public int end_dtseconds { get { return get_Wholiday_end_dtseconds(Ptr); } set { set_Wholiday_end_dtseconds(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_end_dtseconds(int search_for);
    public static Wholiday create_by_end_dtseconds(int data)
    {
      IntPtr ptr = construct_Wholiday_by_end_dtseconds(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_end_dtseconds(int search_for, out int sz);
    public static Wholiday[] get_by_end_dtseconds(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_end_dtseconds(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static int get_Wholiday_end_dtyear(IntPtr obj);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_end_dtyear(IntPtr obj, int data);
    public int end_dtyear { get { return get_Wholiday_end_dtyear(Ptr); } set { set_Wholiday_end_dtyear(Ptr, value); } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_end_dtyear(int search_for);
    public static Wholiday create_by_end_dtyear(int data)
    {
      IntPtr ptr = construct_Wholiday_by_end_dtyear(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_end_dtyear(int search_for, out int sz);
    public static Wholiday[] get_by_end_dtyear(int data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_end_dtyear(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_name(IntPtr obj, out int sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_name(IntPtr obj, IntPtr data);
    /// <summary>
    /// The getter turns the native UTF-8 buffer and its byte length sz into a managed string. The
    /// setter copies value into a NativeUTF8String and passes its UTF8Value. The using block
    /// disposes that buffer as soon as set_Wholiday_name returns, so the pointer is valid only for
    /// the duration of the call.
    /// </summary>
    public string name { get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wholiday_name(Ptr, out sz), sz); } set { using (var _async1 = new ParamListHolder.NativeUTF8String(value)) { set_Wholiday_name(Ptr, _async1.UTF8Value); } } }

    /// <summary>
    /// search_for uses the default DllImport string marshaling, since no CharSet is given, rather
    /// than the NativeUTF8String buffer the name setter uses.
    /// </summary>
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_name(String search_for);
    public static Wholiday create_by_name(String data)
    {
      IntPtr ptr = construct_Wholiday_by_name(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_name(String search_for, out int sz);
    public static Wholiday[] get_by_name(String data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_name(data, out out_sz)); }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_prompt(IntPtr obj, out int sz);
    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static void set_Wholiday_prompt(IntPtr obj, IntPtr data);
    /// <summary>
    /// Same conversion as name: sz bounds the UTF-8 read, and the temporary buffer lives only
    /// inside the using block.
    /// </summary>
    public string prompt { get { int sz; return ParamListHolder.NativeUTF8String.fromUTF8(get_Wholiday_prompt(Ptr, out sz), sz); } set { using (var _async1 = new ParamListHolder.NativeUTF8String(value)) { set_Wholiday_prompt(Ptr, _async1.UTF8Value); } } }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr construct_Wholiday_by_prompt(String search_for);
    public static Wholiday create_by_prompt(String data)
    {
      IntPtr ptr = construct_Wholiday_by_prompt(data);
      return ptr == IntPtr.Zero ? null : new Wholiday(ptr);
    }

    [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr get_Wholiday_by_prompt(String search_for, out int sz);
    public static Wholiday[] get_by_prompt(String data) { return CreateFromIntPtrArray((out int out_sz) =>  get_Wholiday_by_prompt(data, out out_sz)); }

    /// <summary>
    /// Both instance constructors call this. The delegates capture this and read Ptr only when
    /// invoked, so the reader and writer use the wrapper's pointer at that moment, not at
    /// construction.
    /// </summary>
    void InitLazyReaders()
    {
_fkidtenant = new LazyEx<Wtenant>(() => 
          {
            IntPtr ptr = get_Wholiday_fkidtenant(Ptr);
            // A zero tenant pointer maps to a null Wtenant, and the writer below maps null back to
            // IntPtr.Zero, so clearing the link round-trips.
            return ptr == IntPtr.Zero ? null : new Wtenant(ptr);
          },
          value => 
            set_Wholiday_fkidtenant(Ptr, value == null ? IntPtr.Zero : value.Ptr)
        );
    }
    /// <summary>
    /// Saves only the cached tenant link, because the scalar and string setters write to the native
    /// object directly. The early return sits before the try, so a nested call leaves the outer
    /// call's flag untouched.
    /// </summary>
    public override void save()
    {
        if (recursion_protect)
            return;
        try
        {

      if (recursion_protect == false)
      {
        // Set before SaveNoReset so that any call back into save or reset on this object during it
        // returns at the guard above.
        recursion_protect = true;
        _fkidtenant.SaveNoReset(); 
      }

        }
        finally
        {
            // Cleared in finally, so an exception from SaveNoReset does not leave the object
            // refusing every later save and reset.
            recursion_protect = false;
        }
    }

    /// <summary>
    /// Same guard pattern as save, but the tenant cache is discarded through Reset instead of
    /// saved. Because save and reset share recursion_protect, a reset reached during a save on the
    /// same object returns at once.
    /// </summary>
    public override void reset()
    {
        if (recursion_protect)
            return;
        try
        {

      if (recursion_protect == false)
      {
        recursion_protect = true;
        _fkidtenant.Reset();
      }

        }
        finally
        {
            // Cleared in finally for the same reason as in save: an exception from Reset must not
            // leave the flag set.
            recursion_protect = false;
        }
    }
  }
}
