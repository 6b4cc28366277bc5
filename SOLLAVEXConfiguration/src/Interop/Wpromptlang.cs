/*
 * Wraps one row of a native prompt-language table, reached through the tcxpscom_native library, as
 * a managed object whose handle Ptr comes from the WbaseT base. A static constructor gives the
 * base this type's native entry points, so its shared create, load, save and delete logic calls
 * the right functions. Each column property calls straight into native code on every get and set.
 * Static lookup helpers return one object or an array for a given column value. The related
 * Wprompt list sits in a LazyEx field, and save, delete and reset act on it under a flag that
 * blocks re-entry.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// tabel prompt languages
    /// </summary>
    internal class Wpromptlang : WbaseT<Wpromptlang>
    {
        
        #region dll_import
        /// <summary>
        /// Every DllImport below binds to this one library name. The runtime loads it on the first
        /// native call, so a missing library shows up then as DllNotFoundException and a missing
        /// export as EntryPointNotFoundException, not at startup.
        /// </summary>
        private const string dllname = "tcxpscom_native";

        /// <summary>
        /// Takes a parameter list and returns a native handle; the public ParamListHolder
        /// constructor passes that handle straight to the internal IntPtr constructor.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang(ParamListHolder original_data);		

        /// <summary>
        /// Looks a row up by its key; reached only through the base slot _construct_by_ID set in
        /// the static constructor.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_ID(int ID);

        /// <summary>
        /// returns pointer to the array of Wpromptlang
        /// set sz parameter with array size
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_all(out Int32 sz);
		
        /// <summary>
        /// Paired with get_Wpromptlang_all through the _release_ptr_array slot, so the array that
        /// call hands back is freed by the matching native function.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wpromptlang(IntPtr add);

        /// <summary>
        /// Registered as _destruct, so the base, not this class, decides when a native object is
        /// released.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern void destruct_Wpromptlang(IntPtr obj);
		
        /// <summary>
        /// Reads the key of the row behind a handle; reached as _get_ID.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wpromptlang_ID(IntPtr obj);
		
        /// <summary>
        /// Like every bool return in this block, this uses default P/Invoke marshaling: a four-byte
        /// integer in which any nonzero value reads as true.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool save_batch_Wpromptlang(IntPtr obj, IntPtr updateList);

        /// <summary>
        /// Same signature as save_batch: the object handle plus a native update list.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool delete_batch_Wpromptlang(IntPtr obj, IntPtr updateList);

        /// <summary>
        /// Takes only the handle; reached through the _refresh slot.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool refresh_Wpromptlang(IntPtr obj);

        /// <summary>
        /// Takes the handle and a key; reached through the _reload slot.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wpromptlang(IntPtr obj, Int32 id);
		
        /// <summary>
        /// Works on a batch result alone, with no object handle.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_batch_Wpromptlang(IntPtr updateResult);
		
        /// <summary>
        /// Pulls a key out of a batch result; reached as _get_id_from_batch.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_id_from_batch_Wpromptlang(IntPtr updateResult);
		
        /// <summary>
        /// Reloads one object from a batch result.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern bool reload_Wpromptlang_from_batch(IntPtr obj, IntPtr updateResult);
        /// <summary>
        /// Returns a native array of Wprompt handles linked to this language, with its length
        /// written to sz. The lazy loader in InitLazyReaders is its only caller here.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_list_prompt_fkidpromptlang(IntPtr obj, out Int32 sz);

        /// <summary>
        /// Receives the whole list at once as handles plus a count. The marshaler passes the
        /// IntPtr[] as a pointer to a contiguous block that is valid only for the length of the
        /// call.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern void set_Wpromptlang_list_prompt_fkidpromptlang(IntPtr obj, IntPtr[] data, Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wprompt(IntPtr data);

        #endregion


        
        /// <summary>
        /// The runtime runs this once, before the first Wpromptlang is created or a static member
        /// declared in Wpromptlang is used. Code that reaches static members of
        /// WbaseT&lt;Wpromptlang&gt; without touching Wpromptlang does not trigger it. The slots
        /// are static fields of the closed type WbaseT&lt;Wpromptlang&gt;, so they do not collide
        /// with the slots other wrapped tables fill in their own WbaseT&lt;T&gt;.
        /// </summary>
        static Wpromptlang()
        {
            // Each assignment turns a native method group into a delegate stored in the base. A
            // slot left unset here stays null for this type.
            _construct = construct_Wpromptlang;
            _construct_by_ID = construct_Wpromptlang_by_ID;
            // _get_all and _release_ptr_array belong together: the second frees what the first
            // returns.
            _get_all = get_Wpromptlang_all;
            _release_ptr_array = ReleaseArray_Wpromptlang;
            _destruct = destruct_Wpromptlang;
            _get_ID= get_Wpromptlang_ID;
            _save_batch = save_batch_Wpromptlang;
            _delete_batch = delete_batch_Wpromptlang;
            _refresh = refresh_Wpromptlang;
            _reload = reload_Wpromptlang;
            // These three batch slots let base code apply a batch result back to wrapped objects.
            _get_id_from_batch = get_id_from_batch_Wpromptlang;
            _reload_from_batch = reload_Wpromptlang_from_batch;
            _reload_batch = reload_batch_Wpromptlang;
        }
		
        /// <summary>
        /// Relies on the base parameterless constructor for the handle and adds only the lazy list
        /// wiring.
        /// </summary>
        public Wpromptlang()
        {
            // Every constructor path must reach InitLazyReaders. Without it,
            // list_prompt_fkidpromptlang dereferences a null field and throws
            // NullReferenceException.
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native handle. Used by the create_by_ lookups and by constructor
        /// chaining.
        /// </summary>
        internal Wpromptlang(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        
        /// <summary>
        /// Chains through the IntPtr constructor, so InitLazyReaders runs exactly once for this
        /// path.
        /// </summary>
        public Wpromptlang(
        ParamListHolder original_data
        )
        : this(construct_Wpromptlang(original_data))
        {
        }
        
		
        #region fields
        /// <summary>
        /// Created per instance in InitLazyReaders, not at its declaration, because a field
        /// initializer cannot refer to this and the loader must capture this object's Ptr.
        /// </summary>
        LazyEx<Wprompt[]> _list_prompt_fkidpromptlang;
		public Wprompt[] list_prompt_fkidpromptlang
        {
            get
            {
                // The read goes to the LazyEx, whose loader, defined in InitLazyReaders, fetches
                // and wraps the native prompt handles.
                return _list_prompt_fkidpromptlang.Value;
            }
            set
            {
                // The assigned array goes to the LazyEx. The writer delegate in InitLazyReaders is
                // the code that saves each prompt and pushes their handles to native code.
                _list_prompt_fkidpromptlang.Value = value;
            }
        }
        
        
        /// <summary>
        /// Prompt Language, culturecode, ex: en-us
        /// culturecode
        /// get Wpromptlang with construct_Wpromptlang_by_culturecode
        /// or get array with get_Wpromptlang_by_culturecode(culturecode, out sz)
        /// </summary>
        public string culturecode
        {
            get
            {
                Int32 sz;
                // fromUTF8 decodes sz bytes from the returned pointer, so the length comes from
                // native code and not from a terminator. For example, en-us comes back with sz 5.
                // Nothing is cached: every read is a new native call.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_culturecode(Ptr, out sz), sz);
            }
            set
            {
                // The wrapper holds value as UTF-8 reachable through UTF8Value. The using block
                // disposes it as soon as the native setter returns, so that pointer is meant to be
                // valid only during the call.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_culturecode(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_culturecode(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_culturecode(
            IntPtr obj, 
            IntPtr data);
        /// <summary>
        /// search_for is passed as a plain string with default marshaling, not through
        /// NativeUTF8String as in the setter.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_culturecode(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching culturecode
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, culturecode, ex: en-us'</param>
        public static Wpromptlang create_by_culturecode(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_culturecode(data);
            // A zero handle means no row matched. It becomes null instead of an exception, so
            // callers must check for null.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        /// <summary>
        /// Returns a native pointer array of matches, with the count written to sz.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_culturecode(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_culturecode(string data)
        {
            // The lambda defers the native call so CreateFromIntPtrArray decides when it runs.
            // Through the out parameter it gets both the array pointer and the count.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_culturecode(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, description, ex: 'English (US)'
        /// description
        /// get Wpromptlang with construct_Wpromptlang_by_description
        /// or get array with get_Wpromptlang_by_description(description, out sz)
        /// </summary>
        public string description
        {
            get
            {
                Int32 sz;
                // Same pattern as culturecode: the pointer and byte count from native code are
                // decoded as UTF-8 on each read.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_description(Ptr, out sz), sz);
            }
            set
            {
                // The UTF-8 buffer is released when the using block ends, right after the native
                // setter returns.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_description(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_description(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_description(
            IntPtr obj, 
            IntPtr data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_description(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching description
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, description, ex: 'English (US)''</param>
        public static Wpromptlang create_by_description(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_description(data);
            // A null result here means no row had this exact description.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_description(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_description(string data)
        {
            // Each handle in the returned array becomes its own Wpromptlang through
            // CreateFromIntPtrArray.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_description(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, folder, ex: en_us
        /// folder
        /// get Wpromptlang with construct_Wpromptlang_by_folder
        /// or get array with get_Wpromptlang_by_folder(folder, out sz)
        /// </summary>
        public string folder
        {
            get
            {
                Int32 sz;
                // Decodes the folder bytes by the length native code reports.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_folder(Ptr, out sz), sz);
            }
            set
            {
                // The value is converted to UTF-8 before the call, so the native side sees bytes,
                // not a .NET string.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_folder(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_folder(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_folder(
            IntPtr obj, 
            IntPtr data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_folder(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching folder
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, folder, ex: en_us'</param>
        public static Wpromptlang create_by_folder(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_folder(data);
            // No matching folder gives null, not an empty object.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_folder(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_folder(string data)
        {
            // Returns every row that shares this folder value.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_folder(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, Same as it is.
        /// An unknown value used as information only. Don't use this value for anything.
        /// langcode
        /// get Wpromptlang with construct_Wpromptlang_by_langcode
        /// or get array with get_Wpromptlang_by_langcode(langcode, out sz)
        /// </summary>
        public string langcode
        {
            get
            {
                Int32 sz;
                // Read-through like the other strings; no managed copy of langcode is kept between
                // reads.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_langcode(Ptr, out sz), sz);
            }
            set
            {
                // Disposal after the call scopes the UTF-8 buffer to this one setter call.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_langcode(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_langcode(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_langcode(
            IntPtr obj, 
            IntPtr data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_langcode(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching langcode
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, Same as it is.
        /// An unknown value used as information only. Don't use this value for anything.'</param>
        public static Wpromptlang create_by_langcode(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_langcode(data);
            // Zero handle from native code maps to null.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_langcode(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_langcode(string data)
        {
            // The lambda captures data, so the native search runs with it when
            // CreateFromIntPtrArray invokes the delegate.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_langcode(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, The prompt set, common or language. Not required field.
        /// promptsetname
        /// get Wpromptlang with construct_Wpromptlang_by_promptsetname
        /// or get array with get_Wpromptlang_by_promptsetname(promptsetname, out sz)
        /// </summary>
        public string promptsetname
        {
            get
            {
                Int32 sz;
                // Decoded from native UTF-8 on each read.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_promptsetname(Ptr, out sz), sz);
            }
            set
            {
                // Built and disposed around the one native call.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_promptsetname(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_promptsetname(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_promptsetname(
            IntPtr obj, 
            IntPtr data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_promptsetname(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching promptsetname
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, The prompt set, common or language. Not required field.'</param>
        public static Wpromptlang create_by_promptsetname(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_promptsetname(data);
            // No row with this promptsetname gives null.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_promptsetname(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_promptsetname(string data)
        {
            // Gives the full set of rows sharing this promptsetname.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_promptsetname(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, Promptset type No use for you. Not required field.
        /// promptsettype
        /// get Wpromptlang with construct_Wpromptlang_by_promptsettype
        /// or get array with get_Wpromptlang_by_promptsettype(promptsettype, out sz)
        /// </summary>
        public Int32 promptsettype
        {
            get
            {
                // Integer columns cross the boundary by value, with no string wrapper or length.
                return get_Wpromptlang_promptsettype(Ptr);
            }
            set
            {
                
                    // The value goes straight to native code; the managed side does no range
                    // check.
                    set_Wpromptlang_promptsettype(Ptr, value);
                
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wpromptlang_promptsettype(
            IntPtr obj);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_promptsettype(
            IntPtr obj, 
            Int32 data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_promptsettype(Int32 search_for);

        /// <summary>
        /// get Wpromptlang with the matching promptsettype
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, Promptset type No use for you. Not required field.'</param>
        public static Wpromptlang create_by_promptsettype(Int32 data)
        {
            // The lookup is by exact integer value; a zero handle gives null.
            IntPtr ptr_ = construct_Wpromptlang_by_promptsettype(data);
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_promptsettype(Int32 search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_promptsettype(Int32 data)
        {
            // The integer is captured by the lambda and passed as search_for.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_promptsettype(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, Use Alternative only for few languages.
        /// Also added then Prompty file folder is same as en_us.
        /// usealtnumber
        /// get Wpromptlang with construct_Wpromptlang_by_usealtnumber
        /// or get array with get_Wpromptlang_by_usealtnumber(usealtnumber, out sz)
        /// </summary>
        public Int32 usealtnumber
        {
            get
            {
                // Read by value from native code on every access.
                return get_Wpromptlang_usealtnumber(Ptr);
            }
            set
            {
                
                    // Written by value; nothing is cached on the managed side.
                    set_Wpromptlang_usealtnumber(Ptr, value);
                
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 get_Wpromptlang_usealtnumber(
            IntPtr obj);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_usealtnumber(
            IntPtr obj, 
            Int32 data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_usealtnumber(Int32 search_for);

        /// <summary>
        /// get Wpromptlang with the matching usealtnumber
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, Use Alternative only for few languages.
        /// Also added then Prompty file folder is same as en_us.'</param>
        public static Wpromptlang create_by_usealtnumber(Int32 data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_usealtnumber(data);
            // No row with this usealtnumber gives null.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_usealtnumber(Int32 search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_usealtnumber(Int32 data)
        {
            // Every row with this usealtnumber, wrapped one by one.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_usealtnumber(data, out sz); });
        }
        
        
        
        
        /// <summary>
        /// Prompt Language, version
        /// version
        /// get Wpromptlang with construct_Wpromptlang_by_version
        /// or get array with get_Wpromptlang_by_version(version, out sz)
        /// </summary>
        public string version
        {
            get
            {
                Int32 sz;
                // version is stored as a string column and decoded from UTF-8 with the reported
                // length.
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wpromptlang_version(Ptr, out sz), sz);
            }
            set
            {
                // The buffer lives only as long as the using block.
                using (ParamListHolder.NativeUTF8String arg = new ParamListHolder.NativeUTF8String(value))
                {
                        set_Wpromptlang_version(Ptr, arg.UTF8Value);
                }
            }
        }
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_version(
            IntPtr obj, 
            out Int32 sz);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern  void set_Wpromptlang_version(
            IntPtr obj, 
            IntPtr data);
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr construct_Wpromptlang_by_version(string search_for);

        /// <summary>
        /// get Wpromptlang with the matching version
        /// </summary>
        /// <param name="data">ex: 'Prompt Language, version'</param>
        public static Wpromptlang create_by_version(string data)
        {
            IntPtr ptr_ = construct_Wpromptlang_by_version(data);
            // No row with this version string gives null.
            if (ptr_ == IntPtr.Zero)
                return null;
            return new Wpromptlang(ptr_);
        }
        
        [DllImport(dllname, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr get_Wpromptlang_by_version(string search_for, out Int32 sz);
        /// <summary>
        /// returns array of Wpromptlang by data
        /// </summary>
        public static Wpromptlang[] get_by_version(string data)
        {
            // Returns every row carrying this version string.
            return CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_by_version(data, out sz); });
        }
        #endregion


        /// <summary>
        /// initiate LazyReader fields
        /// </summary>
        void InitLazyReaders()
        {

            // The loader reads Ptr when it runs, not when the LazyEx is built, so it uses whatever
            // handle the object holds at first access.
            _list_prompt_fkidpromptlang = new LazyEx<Wprompt[]>(() =>
            {
                // Goes through WbaseT<Wprompt> so each returned handle becomes a Wprompt and sz
                // gives how many.
                return WbaseT<Wprompt>.CreateFromIntPtrArray((out Int32 sz) => { return get_Wpromptlang_list_prompt_fkidpromptlang(Ptr, out sz); });
            }, (Wprompt[] value) =>
            {
                // Each prompt's own save runs first, in array order, before any handle is handed
                // to native code.
                if (value != null) foreach (Wprompt x in value) x.save();
                // A null list is sent as a null array with count 0. Otherwise the handles are
                // collected in order: three prompts give a three-pointer array and a count of 3.
                set_Wpromptlang_list_prompt_fkidpromptlang(Ptr, value != null ? value.Select(x => x.Ptr).ToArray() : null, value != null ? value.Length : 0);
            });
        }

        public override void save()
        {
            // This check sits before the try on purpose. A nested call returns here without
            // entering the try, so its finally cannot clear the flag that the outer call still
            // needs. If the check were inside the try, the nested finally would reset the flag too
            // early.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    // Set before any list work, so a call that loops back into save on this object
                    // sees it and returns.
                    recursion_protect = true;


                    // Writes the cached list through the LazyEx. This override does no other work
                    // and does not call base.save.
                    _list_prompt_fkidpromptlang.SaveNoReset();
                }
            }
            finally
            {
                // Runs even if a prompt's save throws, so the object is not left blocked for later
                // calls.
                recursion_protect = false;
            }
        }

        public override void delete()
        {
            // Same early return as in save, for the same reason: only the outermost call may clear
            // the flag.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;

                    // Passes the LazyEx field itself, not the array, to the base deletelist.
                    deletelist(_list_prompt_fkidpromptlang);
                }
            }
            finally
            {
                // Cleared on every exit, including when deletelist throws.
                recursion_protect = false;
            }
        }

        public override void reset()
        {
            // Re-entrant reset calls return here without touching the flag.
            if (recursion_protect)
                return;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = true;


                    // Hands the reset to the LazyEx; this method makes no native call of its own.
                    _list_prompt_fkidpromptlang.Reset();
                }
            }
            finally
            {
                // Runs on every exit path, so the next save, delete or reset is not blocked.
                recursion_protect = false;
            }
        }
        
    }
}
