/*
 * Wraps one native configuration record, reached through a pointer held in Ptr, as a managed
 * object whose properties and lookups each call into the tcxpscom_native library. The static
 * constructor hands the record-level native entry points (construct, fetch all, destroy, batch
 * save and delete, reload) to shared delegate slots, so generic code can drive this type without
 * naming its imports. Integer and string properties go to the native object on every access. The
 * two linked records, fkidgateway and fkidgwpar, go through LazyEx wrappers that InitLazyReaders
 * builds in each constructor. save and reset act only on those two wrappers, guarded by the
 * recursion_protect flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
   /// <summary>
   /// Each instance is bound to one native object through Ptr. The static create_by_ and get_by_
   /// members look records up by a single column value and wrap whatever native pointers come back.
   /// </summary>
   class Wprovider : WbaseT<Wprovider>
   {
       #region DLL import

       /// <summary>
       /// Every import uses the cdecl convention and the same native library. Text getters return
       /// an IntPtr and report the byte count through an out parameter, which the string properties
       /// pass on to the UTF-8 decoder.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider(ParamListHolder original_data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_ID(int ID);

       /// <summary>
       /// Returns a native array of object pointers and reports its element count in sz. Every
       /// get_Wprovider_by_ import below has the same shape, and this class reaches them through a
       /// __get_array delegate.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_all(out Int32 sz);

       /// <summary>
       /// Takes the array pointer returned by a fetch-all style call and is stored in the release
       /// slot by the static constructor.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void ReleaseArray_Wprovider(IntPtr add);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void destruct_Wprovider(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern int get_Wprovider_ID(IntPtr obj);

       /// <summary>
       /// The bool result uses default return marshaling, which reads a four-byte integer from the
       /// native side; the same holds for every bool-returning import here.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool save_batch_Wprovider(IntPtr obj, IntPtr updateList);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool delete_batch_Wprovider(IntPtr obj, IntPtr updateList);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool refresh_Wprovider(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool reload_Wprovider(IntPtr obj, int id);

       /// <summary>
       /// reload_Wprovider takes an object and an id, while this import and
       /// reload_Wprovider_from_batch take a batch result pointer; get_id_from_batch_Wprovider
       /// reads an id from that same kind of result.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool reload_batch_Wprovider(IntPtr updateResult);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern int get_id_from_batch_Wprovider(IntPtr updateResult);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern bool reload_Wprovider_from_batch(IntPtr obj, IntPtr updateResult);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_fkidgateway(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_fkidgateway(IntPtr obj, IntPtr data);

       /// <summary>
       /// Looks providers up by the integer ID of the linked gateway rather than by a pointer to
       /// it, so the caller must pass that record's ID.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_fkidgateway(int ID, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_fkidgwpar(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_fkidgwpar(IntPtr obj, IntPtr data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_fkidgwpar(int ID, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_authid(IntPtr obj, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_authid(IntPtr obj, IntPtr data);

       /// <summary>
       /// The search imports take a managed string and leave its conversion to the default
       /// marshaler, unlike the set_ imports, which receive a pointer to a buffer already encoded
       /// as UTF-8.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_authid(string search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_authid(string search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_authpswd(IntPtr obj, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_authpswd(IntPtr obj, IntPtr data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_authpswd(string search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_authpswd(string search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_codec(IntPtr obj, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_codec(IntPtr obj, IntPtr data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_codec(string search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_codec(string search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_registrarhost(IntPtr obj, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_registrarhost(IntPtr obj, IntPtr data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_registrarhost(string search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_registrarhost(string search_for, out Int32 sz);

       /// <summary>
       /// Integer columns cross the boundary by value as Int32, with no buffer or length out
       /// parameter.
       /// </summary>
       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern Int32 get_Wprovider_registrarport(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_registrarport(IntPtr obj, Int32 data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_registrarport(int search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_registrarport(int search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_stunhost(IntPtr obj, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_stunhost(IntPtr obj, IntPtr data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_stunhost(string search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_stunhost(string search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern Int32 get_Wprovider_stunport(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_stunport(IntPtr obj, Int32 data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_stunport(int search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_stunport(int search_for, out Int32 sz);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern Int32 get_Wprovider_timebetweenreg(IntPtr obj);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern void set_Wprovider_timebetweenreg(IntPtr obj, Int32 data);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr construct_Wprovider_by_timebetweenreg(int search_for);

       [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
       static extern IntPtr get_Wprovider_by_timebetweenreg(int search_for, out Int32 sz);

       #endregion DLL import

       /// <summary>
       /// Runs once, before the type is first used, and fills the delegate slots that the shared
       /// base code calls, so that code can construct, enumerate, destroy, reload and batch-save
       /// records of this type.
       /// </summary>
       static Wprovider()
       {
           _construct             = construct_Wprovider; 
           _construct_by_ID       = construct_Wprovider_by_ID; 
           _get_all               = get_Wprovider_all;
           _release_ptr_array     = ReleaseArray_Wprovider; 
           _destruct              = destruct_Wprovider; 
           _get_ID                = get_Wprovider_ID; 
           _save_batch            = save_batch_Wprovider; 
           _delete_batch          = delete_batch_Wprovider; 
           _refresh               = refresh_Wprovider; 
           _reload                = reload_Wprovider; 
           _get_id_from_batch     = get_id_from_batch_Wprovider; 
           _reload_from_batch     = reload_Wprovider_from_batch; 
           _reload_batch          = reload_batch_Wprovider; 
       }
 
       /// <summary>
       /// Leaves native object creation to the parameterless base constructor. InitLazyReaders must
       /// still run here; without it _fkidgateway and _fkidgwpar stay null, and the first use of
       /// either link throws NullReferenceException.
       /// </summary>
       public Wprovider() :
           base()
       {
           InitLazyReaders();
       }

       /// <summary>
       /// Adopts a pointer that already refers to a native object, as returned by the native
       /// lookups. The create_by_ methods reach this only after ruling out IntPtr.Zero.
       /// </summary>
       internal Wprovider(IntPtr nativeObjPtr) :
           base(nativeObjPtr)
       {
           InitLazyReaders();
       }

       /// <summary>
       /// Builds the native object from the parameter list, then chains through the IntPtr
       /// constructor, so InitLazyReaders runs exactly once on this path as well.
       /// </summary>
       public Wprovider(ParamListHolder original_data) :
           this(construct_Wprovider(original_data))
       {
       }
 
       #region Field fkidgateway

       /// <summary>
       /// Holds the loader and writer for the linked gateway record. Both lambdas read Ptr when
       /// they run, not when the wrapper is built.
       /// </summary>
       LazyEx<SOLLAVEX.Configuration.Interop.Wgateway> _fkidgateway;

       /// <summary>
       /// Reads and writes pass through the LazyEx wrapper instead of going straight to native
       /// code. A native link of IntPtr.Zero loads as null, and when the wrapper writes null, the
       /// native setter receives IntPtr.Zero.
       /// </summary>
       public SOLLAVEX.Configuration.Interop.Wgateway fkidgateway
       {
           get
           {
               return _fkidgateway.Value;
           }
           set
           {
               _fkidgateway.Value = value;
           }
       }

       #region Parent accessor

       /// <summary>
       /// Finds every provider linked to the given gateway. data.ID is read inside the delegate, so
       /// a null argument fails only once the delegate runs, not at this call.
       /// </summary>
       public static Wprovider[] get_by_fkidgateway(SOLLAVEX.Configuration.Interop.Wgateway data)
       {          
            __get_array __get_array_fkidgateway = (out Int32 sz) => { return get_Wprovider_by_fkidgateway(data.ID, out sz); };
            // The lambda fits the __get_array delegate signature, so CreateFromIntPtrArray gets
            // the pointer array and the count from a single call.
            return CreateFromIntPtrArray(__get_array_fkidgateway);
       }

       #endregion Parent accessor

       #endregion Field fkidgateway

       #region Field fkidgwpar

       /// <summary>
       /// Uses the same lazy link pattern as _fkidgateway, here for the linked Wgwpar record.
       /// </summary>
       LazyEx<SOLLAVEX.Configuration.Interop.Wgwpar> _fkidgwpar;

       public SOLLAVEX.Configuration.Interop.Wgwpar fkidgwpar
       {
           get
           {
               return _fkidgwpar.Value;
           }
           set
           {
               _fkidgwpar.Value = value;
           }
       }

       #region Parent accessor

       /// <summary>
       /// Looks providers up by the ID of the given Wgwpar record, using the same deferred delegate
       /// pattern as get_by_fkidgateway.
       /// </summary>
       public static Wprovider[] get_by_fkidgwpar(SOLLAVEX.Configuration.Interop.Wgwpar data)
       {          
            __get_array __get_array_fkidgwpar = (out Int32 sz) => { return get_Wprovider_by_fkidgwpar(data.ID, out sz); };
            return CreateFromIntPtrArray(__get_array_fkidgwpar);
       }

       #endregion Parent accessor

       #endregion Field fkidgwpar

       #region Field authid

       /// <summary>
       /// Nothing is cached on the managed side, so two reads can differ if the native object
       /// changes between them.
       /// </summary>
       public string authid
       {
           get
           {
               Int32 len;
               // The native getter returns a pointer and a byte length, and fromUTF8 decodes
               // exactly that many bytes.
               return ParamListHolder.NativeUTF8String.fromUTF8(get_Wprovider_authid(Ptr, out len), len);
           }
           set
           {
               // The temporary UTF-8 buffer lives only for the using block, so it is disposed as
               // soon as the native setter returns. The authpswd, codec, registrarhost and
               // stunhost setters follow the same pattern.
               using (ParamListHolder.NativeUTF8String tmp = new ParamListHolder.NativeUTF8String(value))
                   set_Wprovider_authid(Ptr, tmp.UTF8Value);
           }
       }

       #region Special constructor for authid

       /// <summary>
       /// Returns null when the native lookup yields IntPtr.Zero. Otherwise it wraps the pointer
       /// through the internal constructor, which also sets up the lazy links.
       /// </summary>
       public static Wprovider create_by_authid(string data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_authid(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       /// <summary>
       /// Returns every matching record as an array built from the native pointer list. The search
       /// string reaches native code through default marshaling inside the delegate.
       /// </summary>
       public static Wprovider[] get_by_authid(string data)
       {          
            __get_array __get_array_authid = (out Int32 sz) => { return get_Wprovider_by_authid(data, out sz); };
            return CreateFromIntPtrArray(__get_array_authid);
       }

       #endregion Special constructor for authid

       #endregion Field authid

       #region Field authpswd

       /// <summary>
       /// Uses the same pointer-plus-length read and scoped UTF-8 write as authid.
       /// </summary>
       public string authpswd
       {
           get
           {
               Int32 len;
               return ParamListHolder.NativeUTF8String.fromUTF8(get_Wprovider_authpswd(Ptr, out len), len);
           }
           set
           {
               using (ParamListHolder.NativeUTF8String tmp = new ParamListHolder.NativeUTF8String(value))
                   set_Wprovider_authpswd(Ptr, tmp.UTF8Value);
           }
       }

       #region Special constructor for authpswd

       /// <summary>
       /// Returns null on IntPtr.Zero, like create_by_authid.
       /// </summary>
       public static Wprovider create_by_authpswd(string data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_authpswd(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       public static Wprovider[] get_by_authpswd(string data)
       {          
            __get_array __get_array_authpswd = (out Int32 sz) => { return get_Wprovider_by_authpswd(data, out sz); };
            return CreateFromIntPtrArray(__get_array_authpswd);
       }

       #endregion Special constructor for authpswd

       #endregion Field authpswd

       #region Field codec

       /// <summary>
       /// Uses the same string round trip as authid; each access is its own native call.
       /// </summary>
       public string codec
       {
           get
           {
               Int32 len;
               return ParamListHolder.NativeUTF8String.fromUTF8(get_Wprovider_codec(Ptr, out len), len);
           }
           set
           {
               using (ParamListHolder.NativeUTF8String tmp = new ParamListHolder.NativeUTF8String(value))
                   set_Wprovider_codec(Ptr, tmp.UTF8Value);
           }
       }

       #region Special constructor for codec

       /// <summary>
       /// Returns null when no native object is produced for this codec value.
       /// </summary>
       public static Wprovider create_by_codec(string data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_codec(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       public static Wprovider[] get_by_codec(string data)
       {          
            __get_array __get_array_codec = (out Int32 sz) => { return get_Wprovider_by_codec(data, out sz); };
            return CreateFromIntPtrArray(__get_array_codec);
       }

       #endregion Special constructor for codec

       #endregion Field codec

       #region Field registrarhost

       /// <summary>
       /// Uses the same string round trip as authid.
       /// </summary>
       public string registrarhost
       {
           get
           {
               Int32 len;
               return ParamListHolder.NativeUTF8String.fromUTF8(get_Wprovider_registrarhost(Ptr, out len), len);
           }
           set
           {
               using (ParamListHolder.NativeUTF8String tmp = new ParamListHolder.NativeUTF8String(value))
                   set_Wprovider_registrarhost(Ptr, tmp.UTF8Value);
           }
       }

       #region Special constructor for registrarhost

       public static Wprovider create_by_registrarhost(string data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_registrarhost(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       /// <summary>
       /// Collects all records whose registrarhost matches, through the shared pointer-array path.
       /// </summary>
       public static Wprovider[] get_by_registrarhost(string data)
       {          
            __get_array __get_array_registrarhost = (out Int32 sz) => { return get_Wprovider_by_registrarhost(data, out sz); };
            return CreateFromIntPtrArray(__get_array_registrarhost);
       }

       #endregion Special constructor for registrarhost

       #endregion Field registrarhost

       #region Field registrarport

       /// <summary>
       /// Reads and writes the native value directly on each access, with no conversion or range
       /// check on the managed side.
       /// </summary>
       public Int32 registrarport
       {
           get
           {
               return get_Wprovider_registrarport(Ptr);
           }
           set
           {
               set_Wprovider_registrarport(Ptr, value);
           }
       }

       #region Special constructor for registrarport

       /// <summary>
       /// For example, create_by_registrarport(100) returns null if the native side yields
       /// IntPtr.Zero, and a new wrapper around the returned pointer otherwise.
       /// </summary>
       public static Wprovider create_by_registrarport(int data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_registrarport(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       /// <summary>
       /// Uses the integer form of the lookup; the search value is passed by value, with no string
       /// marshaling.
       /// </summary>
       public static Wprovider[] get_by_registrarport(int data)
       {          
            __get_array __get_array_registrarport = (out Int32 sz) => { return get_Wprovider_by_registrarport(data, out sz); };
            return CreateFromIntPtrArray(__get_array_registrarport);
       }

       #endregion Special constructor for registrarport

       #endregion Field registrarport

       #region Field stunhost

       /// <summary>
       /// Uses the same string round trip as authid.
       /// </summary>
       public string stunhost
       {
           get
           {
               Int32 len;
               return ParamListHolder.NativeUTF8String.fromUTF8(get_Wprovider_stunhost(Ptr, out len), len);
           }
           set
           {
               using (ParamListHolder.NativeUTF8String tmp = new ParamListHolder.NativeUTF8String(value))
                   set_Wprovider_stunhost(Ptr, tmp.UTF8Value);
           }
       }

       #region Special constructor for stunhost

       public static Wprovider create_by_stunhost(string data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_stunhost(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       public static Wprovider[] get_by_stunhost(string data)
       {          
            __get_array __get_array_stunhost = (out Int32 sz) => { return get_Wprovider_by_stunhost(data, out sz); };
            return CreateFromIntPtrArray(__get_array_stunhost);
       }

       #endregion Special constructor for stunhost

       #endregion Field stunhost

       #region Field stunport

       /// <summary>
       /// Passes the Int32 straight through in both directions, as registrarport does.
       /// </summary>
       public Int32 stunport
       {
           get
           {
               return get_Wprovider_stunport(Ptr);
           }
           set
           {
               set_Wprovider_stunport(Ptr, value);
           }
       }

       #region Special constructor for stunport

       /// <summary>
       /// Returns null on IntPtr.Zero, like the other create_by_ methods.
       /// </summary>
       public static Wprovider create_by_stunport(int data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_stunport(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       public static Wprovider[] get_by_stunport(int data)
       {          
            __get_array __get_array_stunport = (out Int32 sz) => { return get_Wprovider_by_stunport(data, out sz); };
            return CreateFromIntPtrArray(__get_array_stunport);
       }

       #endregion Special constructor for stunport

       #endregion Field stunport

       #region Field timebetweenreg

       /// <summary>
       /// Passes the Int32 straight through; no unit or bound is applied here.
       /// </summary>
       public Int32 timebetweenreg
       {
           get
           {
               return get_Wprovider_timebetweenreg(Ptr);
           }
           set
           {
               set_Wprovider_timebetweenreg(Ptr, value);
           }
       }

       #region Special constructor for timebetweenreg

       public static Wprovider create_by_timebetweenreg(int data)
       {
            IntPtr _tmp_construct = construct_Wprovider_by_timebetweenreg(data);
            return ((_tmp_construct == IntPtr.Zero) ? null : new Wprovider(_tmp_construct));
       }

       /// <summary>
       /// Returns all records with the given timebetweenreg value through CreateFromIntPtrArray.
       /// </summary>
       public static Wprovider[] get_by_timebetweenreg(int data)
       {          
            __get_array __get_array_timebetweenreg = (out Int32 sz) => { return get_Wprovider_by_timebetweenreg(data, out sz); };
            return CreateFromIntPtrArray(__get_array_timebetweenreg);
       }

       #endregion Special constructor for timebetweenreg

       #endregion Field timebetweenreg

       #region For lazy loading of fields and save

       /// <summary>
       /// Must run once per instance before either link is touched. Each getter lambda builds a new
       /// Wgateway or Wgwpar wrapper around the pointer it reads.
       /// </summary>
       void InitLazyReaders()
       {
            // The writer maps a null Wgateway to IntPtr.Zero and otherwise hands over that
            // object's own Ptr, so the native link refers to the same native object the managed
            // wrapper holds.
            _fkidgateway = new LazyEx<SOLLAVEX.Configuration.Interop.Wgateway>(() => {IntPtr tmp_ptr = get_Wprovider_fkidgateway(Ptr);return ((tmp_ptr == IntPtr.Zero) ? null : new SOLLAVEX.Configuration.Interop.Wgateway(tmp_ptr));}, (SOLLAVEX.Configuration.Interop.Wgateway value) => {set_Wprovider_fkidgateway(Ptr, value == null ? IntPtr.Zero : value.Ptr);});
            // Mirrors the gateway line for Wgwpar, with the same null-to-IntPtr.Zero mapping.
            _fkidgwpar = new LazyEx<SOLLAVEX.Configuration.Interop.Wgwpar>(() => {IntPtr tmp_ptr = get_Wprovider_fkidgwpar(Ptr);return ((tmp_ptr == IntPtr.Zero) ? null : new SOLLAVEX.Configuration.Interop.Wgwpar(tmp_ptr));}, (SOLLAVEX.Configuration.Interop.Wgwpar value) => {set_Wprovider_fkidgwpar(Ptr, value == null ? IntPtr.Zero : value.Ptr);});
       }

       /// <summary>
       /// Pushes only the two lazy links back to native code. The integer and string setters have
       /// already written through, so they need no step here.
       /// </summary>
       public override void save()
       {
            // entered records whether this call set the flag, so only the call that raised
            // recursion_protect clears it.
            bool entered = false;
            try
            {
                // Trace: if save is reentered while the flag is true, the inner call skips both
                // links and leaves entered false, so its finally does not clear the flag that the
                // outer call still holds.
                if (!recursion_protect)
                {
                    recursion_protect = true;
                    entered = true;
                    // fkidgwpar is saved before fkidgateway. If the first call throws, the second
                    // is skipped, and the finally block still clears the flag.
                    _fkidgwpar.SaveNoReset();
                    _fkidgateway.SaveNoReset();
                }
            }
            finally
            {
                if (entered)
                    recursion_protect = false;
            }
       }

       /// <summary>
       /// Calls Reset on both lazy links. It returns at once while recursion_protect is set, so a
       /// reset reached during a save or another reset does nothing.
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
                    _fkidgwpar.Reset();
                    _fkidgateway.Reset();
                }
            }
            finally
            {
                // This line is reached only when the early return did not fire, so this call is
                // the one that set the flag.
                recursion_protect = false;
            }
       }

       #endregion For lazy loading of fields and save
   }
}
