/*
 * Wraps one native queue record from the tcxpscom_native library as a managed object, with every
 * read and write going through Cdecl P/Invoke calls on the native pointer held in the inherited
 * Ptr. The static constructor binds the generic native operations (construct, load all, destruct,
 * ID, batch save/delete, refresh, reload) to the WbaseT<Wqueue> hooks. The class itself adds
 * per-field accessors, single-object create_by_ lookups and multi-object get_by_ queries. Scalar
 * and string fields go to native memory on every access, while the two foreign-key references and
 * the two reverse-reference lists sit in LazyEx caches built by InitLazyReaders. save, delete and
 * reset act only on those cached members, guarded by the shared recursion_protect flag.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
// ReSharper disable InconsistentNaming
namespace SOLLAVEX.Configuration.Interop
{
	/// <summary>
	/// The base is closed over this same type, so the CreateFromIntPtrArray called unqualified in
	/// the get_by_ methods is the Wqueue version and yields Wqueue[]; static fields of a generic
	/// base are separate per closed type, so the hooks set below do not clash with other
	/// WbaseT&lt;T&gt; wrappers.
	/// </summary>
	internal class Wqueue: WbaseT<Wqueue>
        {
            #region DllImports
            /// <summary>
            /// Every import here names the same library and the Cdecl convention; entry points are
            /// resolved on first call, so a missing export surfaces as EntryPointNotFoundException
            /// at that call, not when the type loads.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue(ParamListHolder original_data);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_ID(System.Int32 ID);
            /// <summary>
            /// Returns a native array of object pointers and writes its element count to sz; the
            /// static constructor registers ReleaseArray_Wqueue next to it as _release_ptr_array.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_all(out System.Int32 sz);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void ReleaseArray_Wqueue(System.IntPtr add);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void destruct_Wqueue(System.IntPtr obj);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Int32 get_Wqueue_ID(System.IntPtr obj);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean save_batch_Wqueue(System.IntPtr obj,System.IntPtr updateList);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean delete_batch_Wqueue(System.IntPtr obj,System.IntPtr updateList);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean refresh_Wqueue(System.IntPtr obj);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean reload_Wqueue(System.IntPtr obj,System.Int32 id);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean reload_batch_Wqueue (System.IntPtr updateResult);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Int32 get_id_from_batch_Wqueue (System.IntPtr updateResult);
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.Boolean reload_Wqueue_from_batch (System.IntPtr obj, System.IntPtr updateResult);
            #endregion
            /// <summary>
            /// Runs once before the type is first used and fills the inherited static delegate
            /// slots; each method group conversion only compiles if the extern signature matches
            /// the delegate type of its slot, so changing a native signature means changing the
            /// slot type too.
            /// </summary>
            static Wqueue()
            {
                _construct = construct_Wqueue;
                _construct_by_ID = construct_Wqueue_by_ID;
                _get_all = get_Wqueue_all;
                _release_ptr_array = ReleaseArray_Wqueue;
                _destruct = destruct_Wqueue;
                _get_ID = get_Wqueue_ID;
                _save_batch = save_batch_Wqueue;
                _delete_batch = delete_batch_Wqueue;
                _refresh = refresh_Wqueue;
                _reload = reload_Wqueue;
                _get_id_from_batch = get_id_from_batch_Wqueue;
                _reload_from_batch = reload_Wqueue_from_batch;
                _reload_batch = reload_batch_Wqueue;
            }
            /// <summary>
            /// Creates no native object itself; it only builds the lazy members, so Ptr is whatever
            /// the base default constructor leaves it as.
            /// </summary>
            public Wqueue()
            {
                InitLazyReaders();
            }
            /// <summary>
            /// Wraps an existing native pointer and is what every create_by_ method calls after its
            /// zero check. The lazy members must be built in each constructor, because every
            /// reference and list property dereferences its LazyEx field and would throw
            /// NullReferenceException if it were still null.
            /// </summary>
            internal Wqueue(System.IntPtr nativeObjPtr): base(nativeObjPtr) 
            {
                InitLazyReaders();
            }
            /// <summary>
            /// Asks native code to build a new record from the parameter list and chains to the
            /// pointer constructor, so InitLazyReaders still runs once; the pointer returned by
            /// construct_Wqueue is handed on as it comes back.
            /// </summary>
            public Wqueue(ParamListHolder original_data): this(construct_Wqueue(original_data)) 
                
            {
              
            }



        #region Getters/Setters
            #region ReverseRef data members

            /// <summary>
            /// Cache for the reverse-reference list of Wqueue2dn records; InitLazyReaders gives it
            /// a reader that loads the array from native code and a writer that pushes the array
            /// back.
            /// </summary>
            private LazyEx<Wqueue2dn[]> _list_queue2dn_fkidqueue;
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_list_queue2dn_fkidqueue(System.IntPtr obj, out System.Int32 sz);
            /// <summary>
            /// Unlike the scalar properties, reads and writes here go to the LazyEx cache, not
            /// straight to native memory.
            /// </summary>
            public Wqueue2dn[] list_queue2dn_fkidqueue
            {
                get { return _list_queue2dn_fkidqueue.Value; }
                set { _list_queue2dn_fkidqueue.Value = value; }
            }
        
            /// <summary>
            /// Takes an array of element pointers plus its length; the writer in InitLazyReaders
            /// passes a null array with length 0 when the list is set to null.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_list_queue2dn_fkidqueue(System.IntPtr obj, System.IntPtr[] data, System.Int32 sz);
        
        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void ReleaseArray_Wqueue2dn(System.IntPtr data);
            
            /// <summary>
            /// Adapter with the (out Int32) shape the array loader expects, binding this instance's
            /// Ptr so the static import can serve as the per-instance lazy reader.
            /// </summary>
            private System.IntPtr read_list_queue2dn_fkidqueue(out System.Int32 sz)
            {
                return get_Wqueue_list_queue2dn_fkidqueue(this.Ptr, out sz);
            }
            /// <summary>
            /// Second reverse-reference cache, built the same way as the Wqueue2dn one but for
            /// Wqueue2managerdn records.
            /// </summary>
            private LazyEx<Wqueue2managerdn[]> _list_queue2managerdn_fkidqueue;
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_list_queue2managerdn_fkidqueue(System.IntPtr obj, out System.Int32 sz);
            public Wqueue2managerdn[] list_queue2managerdn_fkidqueue
            {
                get { return _list_queue2managerdn_fkidqueue.Value; }
                set { _list_queue2managerdn_fkidqueue.Value = value; }
            }
        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_list_queue2managerdn_fkidqueue(System.IntPtr obj, System.IntPtr[] data, System.Int32 sz);
        
        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void ReleaseArray_Wqueue2managerdn(System.IntPtr data);
            
            /// <summary>
            /// Same adapter pattern as read_list_queue2dn_fkidqueue, for the manager list.
            /// </summary>
            private System.IntPtr read_list_queue2managerdn_fkidqueue(out System.Int32 sz)
            {
                return get_Wqueue_list_queue2managerdn_fkidqueue(this.Ptr, out sz);
            }
            #endregion
            #region member properties
            #region FK member fields

            /// <summary>
            /// Cache for the referenced Wdn record; its reader maps a zero native pointer to null.
            /// </summary>
            private LazyEx<Wdn> _fkiddn;
        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_fkiddn(System.IntPtr obj);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_fkiddn(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// Goes through the cache, so an assigned Wdn reaches native code only through the
            /// LazyEx writer set up in InitLazyReaders.
            /// </summary>
            public Wdn fkiddn
            {
                get { return _fkiddn.Value; }
                set { _fkiddn.Value = value; }
            }
        
            #region multiple object load
            /// <summary>
            /// Searches by the referenced record's numeric ID rather than by a pointer, and returns
            /// a pointer array with its count in sz.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_fkiddn(System.Int32 ID, out System.Int32 sz);
            /// <summary>
            /// The anonymous method captures data and reads data.ID only when CreateFromIntPtrArray
            /// invokes it, so a null argument fails there with NullReferenceException; an anonymous
            /// method with an explicit out parameter is used to match the loader's delegate shape.
            /// </summary>
            public static Wqueue[] get_by_fkiddn(Wdn data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_fkiddn(data.ID, out sz);
                    }
                );
            }
            #endregion
            /// <summary>
            /// Second Wdn reference, cached and loaded the same way as _fkiddn.
            /// </summary>
            private LazyEx<Wdn> _fknoanswerdn;
        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_fknoanswerdn(System.IntPtr obj);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_fknoanswerdn(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// Null means no linked record; the writer turns null into IntPtr.Zero for the native
            /// setter.
            /// </summary>
            public Wdn fknoanswerdn
            {
                get { return _fknoanswerdn.Value; }
                set { _fknoanswerdn.Value = value; }
            }
        
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_fknoanswerdn(System.Int32 ID, out System.Int32 sz);
            /// <summary>
            /// Same ID-based query as get_by_fkiddn, against the fknoanswerdn reference, with the
            /// same null-argument behavior.
            /// </summary>
            public static Wqueue[] get_by_fknoanswerdn(Wdn data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_fknoanswerdn(data.ID, out sz);
                    }
                );
            }
            #endregion
            #endregion
            
            /// <summary>
            /// String getters return a pointer to UTF-8 bytes plus the byte count in sz, rather
            /// than a terminated string.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_cidprefix(System.IntPtr obj, out System.Int32 sz);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_cidprefix(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// Unlike the references, string fields are not cached: each get decodes a fresh string
            /// from native memory and each set sends a fresh UTF-8 copy.
            /// </summary>
            public System.String cidprefix
            {
                get
                { 
                    System.Int32 sz;
                    // The byte count from the native getter is passed with the pointer so the
                    // decoder knows how many bytes belong to the value.
                    return ParamListHolder.NativeUTF8String.fromUTF8(get_Wqueue_cidprefix(Ptr, out sz),sz);
                    
                }
                set
                {
                    // The using block disposes the UTF-8 copy as soon as the native setter
                    // returns, also when it throws, so the buffer exists only for the duration of
                    // that call.
                    using (var utf8string = new ParamListHolder.NativeUTF8String(value)) 
                    {
                        set_Wqueue_cidprefix(Ptr, utf8string.UTF8Value);
                    }
                }
            }
            #region object create
            /// <summary>
            /// The search string uses default DllImport string marshaling, since no CharSet is
            /// given, not the NativeUTF8String helper that the setter uses.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_cidprefix(System.String search_for);

            /// <summary>
            /// Returns one wrapped record, or null when native code returns IntPtr.Zero; a zero
            /// pointer is never wrapped, so callers must check for null.
            /// </summary>
            public static Wqueue create_by_cidprefix(System.String data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_cidprefix(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_cidprefix(System.String search_for, out System.Int32 sz);
            /// <summary>
            /// Returns every record whose cidprefix matches, built by the inherited array loader
            /// from the native pointer array and count.
            /// </summary>
            public static Wqueue[] get_by_cidprefix(System.String data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_cidprefix(data, out sz);
                    }
                );
            }
            #endregion
            /// <summary>
            /// Integer fields pass a plain Int32 each way with no conversion.
            /// </summary>
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_enableintro(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_enableintro(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Read and written straight through to native memory on every access, with no cache,
            /// so each get or set costs one native call.
            /// </summary>
            public System.Int32 enableintro
            {
                get
                {
                    return get_Wqueue_enableintro(Ptr);
                }
                set
                {
                    set_Wqueue_enableintro(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_enableintro(System.Int32 search_for);

            /// <summary>
            /// Same zero-pointer-to-null rule as create_by_cidprefix, keyed on an integer value.
            /// </summary>
            public static Wqueue create_by_enableintro(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_enableintro(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_enableintro(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Returns all records with the given enableintro value.
            /// </summary>
            public static Wqueue[] get_by_enableintro(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_enableintro(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_enablesm(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_enablesm(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Same uncached pass-through pattern as enableintro.
            /// </summary>
            public System.Int32 enablesm
            {
                get
                {
                    return get_Wqueue_enablesm(Ptr);
                }
                set
                {
                    set_Wqueue_enablesm(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_enablesm(System.Int32 search_for);

            /// <summary>
            /// Returns null when no native object comes back for the value.
            /// </summary>
            public static Wqueue create_by_enablesm(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_enablesm(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_enablesm(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on enablesm, same loader path as the other get_by_ methods.
            /// </summary>
            public static Wqueue[] get_by_enablesm(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_enablesm(data, out sz);
                    }
                );
            }
            #endregion
            
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_introfile(System.IntPtr obj, out System.Int32 sz);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_introfile(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// Same UTF-8 get and set scheme as cidprefix: decoded per read, copied and disposed
            /// per write.
            /// </summary>
            public System.String introfile
            {
                get
                { 
                    System.Int32 sz;
                    return ParamListHolder.NativeUTF8String.fromUTF8(get_Wqueue_introfile(Ptr, out sz),sz);
                    
                }
                set
                {
                    using (var utf8string = new ParamListHolder.NativeUTF8String(value)) 
                    {
                        set_Wqueue_introfile(Ptr, utf8string.UTF8Value);
                    }
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_introfile(System.String search_for);

            /// <summary>
            /// Null when native code finds no match; otherwise wraps the returned pointer.
            /// </summary>
            public static Wqueue create_by_introfile(System.String data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_introfile(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_introfile(System.String search_for, out System.Int32 sz);
            /// <summary>
            /// Loads every record with a matching introfile.
            /// </summary>
            public static Wqueue[] get_by_introfile(System.String data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_introfile(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_mastertimeout(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_mastertimeout(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Uncached Int32 pass-through like enableintro.
            /// </summary>
            public System.Int32 mastertimeout
            {
                get
                {
                    return get_Wqueue_mastertimeout(Ptr);
                }
                set
                {
                    set_Wqueue_mastertimeout(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_mastertimeout(System.Int32 search_for);

            /// <summary>
            /// Null on a zero native result; otherwise a new wrapper, so two calls give two
            /// separate managed objects.
            /// </summary>
            public static Wqueue create_by_mastertimeout(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_mastertimeout(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_mastertimeout(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on mastertimeout.
            /// </summary>
            public static Wqueue[] get_by_mastertimeout(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_mastertimeout(data, out sz);
                    }
                );
            }
            #endregion
            
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_name(System.IntPtr obj, out System.Int32 sz);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_name(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// UTF-8 string field handled like cidprefix.
            /// </summary>
            public System.String name
            {
                get
                { 
                    System.Int32 sz;
                    return ParamListHolder.NativeUTF8String.fromUTF8(get_Wqueue_name(Ptr, out sz),sz);
                    
                }
                set
                {
                    using (var utf8string = new ParamListHolder.NativeUTF8String(value)) 
                    {
                        set_Wqueue_name(Ptr, utf8string.UTF8Value);
                    }
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_name(System.String search_for);

            /// <summary>
            /// Returns a wrapped record or null; the search string is marshaled by default rules,
            /// not the UTF-8 helper.
            /// </summary>
            public static Wqueue create_by_name(System.String data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_name(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_name(System.String search_for, out System.Int32 sz);
            /// <summary>
            /// Returns all records whose name matches.
            /// </summary>
            public static Wqueue[] get_by_name(System.String data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_name(data, out sz);
                    }
                );
            }
            #endregion
            
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_noanswertoout(System.IntPtr obj, out System.Int32 sz);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_noanswertoout(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// Same per-access UTF-8 string scheme as the other string fields.
            /// </summary>
            public System.String noanswertoout
            {
                get
                { 
                    System.Int32 sz;
                    return ParamListHolder.NativeUTF8String.fromUTF8(get_Wqueue_noanswertoout(Ptr, out sz),sz);
                    
                }
                set
                {
                    using (var utf8string = new ParamListHolder.NativeUTF8String(value)) 
                    {
                        set_Wqueue_noanswertoout(Ptr, utf8string.UTF8Value);
                    }
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_noanswertoout(System.String search_for);

            /// <summary>
            /// Null when nothing matches.
            /// </summary>
            public static Wqueue create_by_noanswertoout(System.String data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_noanswertoout(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_noanswertoout(System.String search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on noanswertoout.
            /// </summary>
            public static Wqueue[] get_by_noanswertoout(System.String data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_noanswertoout(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_noanswertype(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_noanswertype(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Uncached Int32 field, each access a native call.
            /// </summary>
            public System.Int32 noanswertype
            {
                get
                {
                    return get_Wqueue_noanswertype(Ptr);
                }
                set
                {
                    set_Wqueue_noanswertype(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_noanswertype(System.Int32 search_for);

            /// <summary>
            /// Null on IntPtr.Zero, otherwise a fresh wrapper.
            /// </summary>
            public static Wqueue create_by_noanswertype(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_noanswertype(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_noanswertype(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on noanswertype.
            /// </summary>
            public static Wqueue[] get_by_noanswertype(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_noanswertype(data, out sz);
                    }
                );
            }
            #endregion
            
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_onholdfile(System.IntPtr obj, out System.Int32 sz);        
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern void set_Wqueue_onholdfile(System.IntPtr obj, System.IntPtr data);   
            /// <summary>
            /// UTF-8 string field with a disposable native copy per set.
            /// </summary>
            public System.String onholdfile
            {
                get
                { 
                    System.Int32 sz;
                    return ParamListHolder.NativeUTF8String.fromUTF8(get_Wqueue_onholdfile(Ptr, out sz),sz);
                    
                }
                set
                {
                    using (var utf8string = new ParamListHolder.NativeUTF8String(value)) 
                    {
                        set_Wqueue_onholdfile(Ptr, utf8string.UTF8Value);
                    }
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_onholdfile(System.String search_for);

            /// <summary>
            /// Null when native code returns no object.
            /// </summary>
            public static Wqueue create_by_onholdfile(System.String data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_onholdfile(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_onholdfile(System.String search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on onholdfile.
            /// </summary>
            public static Wqueue[] get_by_onholdfile(System.String data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_onholdfile(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_pollingstrategy(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_pollingstrategy(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Uncached Int32 pass-through.
            /// </summary>
            public System.Int32 pollingstrategy
            {
                get
                {
                    return get_Wqueue_pollingstrategy(Ptr);
                }
                set
                {
                    set_Wqueue_pollingstrategy(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_pollingstrategy(System.Int32 search_for);

            /// <summary>
            /// Null on a zero pointer, otherwise a wrapper.
            /// </summary>
            public static Wqueue create_by_pollingstrategy(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_pollingstrategy(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_pollingstrategy(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on pollingstrategy.
            /// </summary>
            public static Wqueue[] get_by_pollingstrategy(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_pollingstrategy(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_ringtime(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_ringtime(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Uncached Int32 pass-through.
            /// </summary>
            public System.Int32 ringtime
            {
                get
                {
                    return get_Wqueue_ringtime(Ptr);
                }
                set
                {
                    set_Wqueue_ringtime(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_ringtime(System.Int32 search_for);

            /// <summary>
            /// Null on a zero pointer, otherwise a wrapper.
            /// </summary>
            public static Wqueue create_by_ringtime(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_ringtime(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_ringtime(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on ringtime.
            /// </summary>
            public static Wqueue[] get_by_ringtime(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_ringtime(data, out sz);
                    }
                );
            }
            #endregion
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] 
            private static extern System.Int32 get_Wqueue_smtimeout(System.IntPtr obj);

            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]             
            private static extern void set_Wqueue_smtimeout(System.IntPtr obj, System.Int32 data);

            /// <summary>
            /// Uncached Int32 pass-through, the last scalar field.
            /// </summary>
            public System.Int32 smtimeout
            {
                get
                {
                    return get_Wqueue_smtimeout(Ptr);
                }
                set
                {
                    set_Wqueue_smtimeout(Ptr, value);
                }
            }
            #region object create
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr construct_Wqueue_by_smtimeout(System.Int32 search_for);

            /// <summary>
            /// Null on a zero pointer, otherwise a wrapper.
            /// </summary>
            public static Wqueue create_by_smtimeout(System.Int32 data)
            {
                System.IntPtr nativeObjPtr = construct_Wqueue_by_smtimeout(data);
                if (nativeObjPtr == System.IntPtr.Zero) return null;
                return new Wqueue(nativeObjPtr);
            }
            #endregion
            #region multiple object load
            [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
            private static extern System.IntPtr get_Wqueue_by_smtimeout(System.Int32 search_for, out System.Int32 sz);
            /// <summary>
            /// Multi-record query on smtimeout.
            /// </summary>
            public static Wqueue[] get_by_smtimeout(System.Int32 data)
            {
                
                return CreateFromIntPtrArray(delegate(out System.Int32 sz)
                    {
                        return get_Wqueue_by_smtimeout(data, out sz);
                    }
                );
            }
            #endregion
            #endregion
            
            #endregion
            #region Functions
            /// <summary>
            /// Builds the four LazyEx caches, each pairing a reader with a writer lambda; both
            /// capture this, so they use Ptr as it is when they run, not when they were built. Has
            /// to run before any reference or list property is touched.
            /// </summary>
            void InitLazyReaders()
            {
                // The reader names WbaseT<Wqueue2dn>.CreateFromIntPtrArray explicitly, because the
                // unqualified name inside this class would resolve to the Wqueue version and build
                // the wrong element type.
                _list_queue2dn_fkidqueue =
                    new LazyEx<Wqueue2dn[]>(() => WbaseT<Wqueue2dn>.CreateFromIntPtrArray(read_list_queue2dn_fkidqueue),
                        value =>
                        {    if (value != null)
                             {
                                 // Each element is saved before its pointer is handed over, so
                                 // edits made on the child wrappers are pushed first. A null
                                 // element throws NullReferenceException here, after the elements
                                 // before it were already saved and before any native set happens.
                                 foreach (var v in value)
                                     v.save();
                             }
                             // For an array of three records, this sends a three-element pointer
                             // array with size 3; for null it sends a null array with size 0.
                             set_Wqueue_list_queue2dn_fkidqueue(Ptr, value!=null?value.Select(x => x.Ptr).ToArray():null, value!=null?value.Length:0);
                        });
                // Same reader and writer shape as the Wqueue2dn list, using the manager list's
                // import and loader.
                _list_queue2managerdn_fkidqueue =
                    new LazyEx<Wqueue2managerdn[]>(() => WbaseT<Wqueue2managerdn>.CreateFromIntPtrArray(read_list_queue2managerdn_fkidqueue),
                        value =>
                        {    if (value != null)
                             {
                                 // Elements are saved one by one before their pointers are sent,
                                 // as in the Wqueue2dn writer.
                                 foreach (var v in value)
                                     v.save();
                             }
                             set_Wqueue_list_queue2managerdn_fkidqueue(Ptr, value!=null?value.Select(x => x.Ptr).ToArray():null, value!=null?value.Length:0);
                        });
                // A zero pointer reads as null; otherwise a new Wdn wrapper is made on each load.
                // The writer sends IntPtr.Zero for null to clear the link, and unlike the list
                // writers it does not save the referenced Wdn first.
                _fkiddn = new LazyEx<Wdn>(() =>
                {
                    var ptr = get_Wqueue_fkiddn(Ptr);
                    return ptr == IntPtr.Zero ? null : new Wdn(ptr);
                }, value => set_Wqueue_fkiddn(Ptr, value == null ? IntPtr.Zero : value.Ptr));
                // Same reference pattern as _fkiddn, for the fknoanswerdn link.
                _fknoanswerdn = new LazyEx<Wdn>(() =>
                {
                    var ptr = get_Wqueue_fknoanswerdn(Ptr);
                    return ptr == IntPtr.Zero ? null : new Wdn(ptr);
                }, value => set_Wqueue_fknoanswerdn(Ptr, value == null ? IntPtr.Zero : value.Ptr));
            }
            /// <summary>
            /// Pushes the cached members to native code: first the two Wdn references, then the two
            /// reverse lists. The flag is checked before the try, so a nested call that returns
            /// early never reaches the finally and cannot clear the flag the outer call still owns.
            /// </summary>
            public override void save()
            {
                if (recursion_protect)
                    return;
                try
                {
                    if (!recursion_protect)
                    {
                        // Set before any child work because the list writers call save on each
                        // child; if a child leads back to this queue's save, that call returns at
                        // once, so a cycle stops after one pass.
                        recursion_protect = true;
                        _fknoanswerdn.SaveNoReset();
                        _fkiddn.SaveNoReset();
                        _list_queue2dn_fkidqueue.SaveNoReset();
                        _list_queue2managerdn_fkidqueue.SaveNoReset();
                    }
                }
                finally
                {
                    // Cleared even when a native call or a child save throws, so one failure does
                    // not leave this object ignoring every later save, delete or reset.
                    recursion_protect = false;
                }
            }
            /// <summary>
            /// Passes only the two reverse-reference lists to the inherited deletelist helper; the
            /// Wdn references are not touched, and the same re-entry guard as save applies.
            /// </summary>
            public override void delete()
            {
                if (recursion_protect)
                    return;
                try
                {
                    if (!recursion_protect)
                    {
                        recursion_protect = true;
                        deletelist(_list_queue2dn_fkidqueue);
                        deletelist(_list_queue2managerdn_fkidqueue);
                    }
                }
                finally
                {
                    recursion_protect = false;
                }
            }
            /// <summary>
            /// Calls Reset on all four caches in the same order as save, under the same guard;
            /// scalar and string fields have no cache, so nothing is reset for them.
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
                        _fknoanswerdn.Reset();
                        _fkiddn.Reset();
                        _list_queue2dn_fkidqueue.Reset();
                        _list_queue2managerdn_fkidqueue.Reset();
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
