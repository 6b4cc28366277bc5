/*
 * Two classes wrap records kept by the native library tcxpscom_native, each exposing them as
 * managed objects that read and write every column straight through the native pointer Ptr rather
 * than caching it. Each class declares its cdecl entry points, and its static constructor binds
 * the shared lifecycle operations (construct, fetch all, release, destruct, ID, batch save and
 * delete, refresh, reload) to slots inherited from WbaseT. Static create_by_ lookups return one
 * wrapper or null, while get_by_ lookups hand a native array call to CreateFromIntPtrArray.
 * Wgwpar2parvalue also holds two linked objects in LazyEx holders that its constructors build
 * through InitLazyReaders, and its save and reset forward to those holders under a
 * recursion_protect guard.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Wraps one native record with a description string and three integer columns; it has no
    /// linked objects, so save and reset come unchanged from the base.
    /// </summary>
    internal class Wrulecondition : WbaseT<Wrulecondition>
    {
        #region Interop area 
        /// <summary>
        /// Every import uses Cdecl, so the caller pops the arguments; the native exports must be
        /// built with the same convention or the stack is corrupted on return.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition_by_ID(int ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wrulecondition(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wrulecondition(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecondition_ID(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wrulecondition(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wrulecondition(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wrulecondition(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulecondition(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wrulecondition(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wrulecondition(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wrulecondition_from_batch(IntPtr obj, IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_description(IntPtr obj, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecondition_description(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition_by_description([MarshalAs(UnmanagedType.LPStr)]string search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_by_description([MarshalAs(UnmanagedType.LPStr)]string search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecondition_extensionrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecondition_extensionrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition_by_extensionrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_by_extensionrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecondition_inboundrules(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecondition_inboundrules(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition_by_inboundrules(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_by_inboundrules(int search_for, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wrulecondition_priority(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wrulecondition_priority(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wrulecondition_by_priority(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wrulecondition_by_priority(int search_for, out int sz);
        
        /// <summary>
        /// Runs once per type before its first instance or static member use; each assignment binds
        /// one generic base operation to this type's native export, and the order of the
        /// assignments does not matter.
        /// </summary>
        static Wrulecondition()
        {
            _construct = construct_Wrulecondition;
            _construct_by_ID = construct_Wrulecondition_by_ID;
            _get_all = get_Wrulecondition_all;
            _release_ptr_array = ReleaseArray_Wrulecondition;
            _destruct = destruct_Wrulecondition;
            _get_ID = get_Wrulecondition_ID;
            _save_batch = save_batch_Wrulecondition;
            _delete_batch = delete_batch_Wrulecondition;
            _refresh = refresh_Wrulecondition;
            _reload = reload_Wrulecondition;
            _get_id_from_batch = get_id_from_batch_Wrulecondition;
            _reload_from_batch = reload_Wrulecondition_from_batch;
            _reload_batch = reload_batch_Wrulecondition;
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Adds nothing beyond the implicit base constructor except the lazy readers, which this
        /// class leaves empty.
        /// </summary>
        public Wrulecondition()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps a pointer the native side already returned, such as one from
        /// construct_Wrulecondition or a create_by_ lookup.
        /// </summary>
        internal Wrulecondition(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        
        /// <summary>
        /// Chains to the pointer constructor, so InitLazyReaders runs exactly once for this path
        /// too.
        /// </summary>
        public Wrulecondition(ParamListHolder original_data) : this(construct_Wrulecondition(original_data)){}
        
        #endregion

        #region Fields
        /// <summary>
        /// Nothing is cached: every get crosses into native code and decodes a fresh string, and
        /// every set writes through at once.
        /// </summary>
        public string description 
        {
            get 
            {
                
                // Receives the byte length that fromUTF8 uses to bound the decode.
                int sz;
                return ParamListHolder.NativeUTF8String.fromUTF8(get_Wrulecondition_description(Ptr, out sz), sz);
            }
            set 
            {
                // The UTF-8 buffer is released when the using block ends, so the pointer from
                // data.UTF8Value is valid only during the native set call.
                using(ParamListHolder.NativeUTF8String data = new ParamListHolder.NativeUTF8String(value))
                {
                    set_Wrulecondition_description(Ptr, data.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Asks the native side for a single record matching the text; a zero pointer means no
        /// match and is turned into null, so callers must check the result.
        /// </summary>
        public static Wrulecondition create_by_description(string data)
        {
            IntPtr obj = construct_Wrulecondition_by_description(data);
            if(obj==IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wrulecondition(obj);
            }
        }

        /// <summary>
        /// The lambda captures data and lets CreateFromIntPtrArray supply the out size, so the base
        /// decides how the returned pointer array is turned into wrappers and released.
        /// </summary>
        public static Wrulecondition[] get_by_description(string data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wrulecondition_by_description(data, out sz));
        }
        
        /// <summary>
        /// Plain pass-through to native storage; no range check is made on either side of this
        /// property.
        /// </summary>
        public int extensionrules 
        {
            get 
            {
                
                return get_Wrulecondition_extensionrules(Ptr);
            }
            set 
            {
                
                set_Wrulecondition_extensionrules(Ptr, value);
            }
        }

        /// <summary>
        /// Same null-on-zero rule as create_by_description, here keyed by the integer column.
        /// </summary>
        public static Wrulecondition create_by_extensionrules(int data)
        {
            IntPtr obj = construct_Wrulecondition_by_extensionrules(data);
            if(obj==IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wrulecondition(obj);
            }
        }

        /// <summary>
        /// Returns every record whose column equals data, built through the shared array helper.
        /// </summary>
        public static Wrulecondition[] get_by_extensionrules(int data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wrulecondition_by_extensionrules(data, out sz));
        }
        
        /// <summary>
        /// Read and written directly on the native record on each access.
        /// </summary>
        public int inboundrules 
        {
            get 
            {
                
                return get_Wrulecondition_inboundrules(Ptr);
            }
            set 
            {
                
                set_Wrulecondition_inboundrules(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when the native lookup yields a zero pointer.
        /// </summary>
        public static Wrulecondition create_by_inboundrules(int data)
        {
            IntPtr obj = construct_Wrulecondition_by_inboundrules(data);
            if(obj==IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wrulecondition(obj);
            }
        }

        /// <summary>
        /// Multi-match lookup by value, routed through CreateFromIntPtrArray like the other get_by_
        /// methods.
        /// </summary>
        public static Wrulecondition[] get_by_inboundrules(int data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wrulecondition_by_inboundrules(data, out sz));
        }
        
        /// <summary>
        /// Direct native read and write; the value is not checked against any range here.
        /// </summary>
        public int priority 
        {
            get 
            {
                
                return get_Wrulecondition_priority(Ptr);
            }
            set 
            {
                
                set_Wrulecondition_priority(Ptr, value);
            }
        }

        /// <summary>
        /// Single-record lookup by value; a zero pointer becomes null.
        /// </summary>
        public static Wrulecondition create_by_priority(int data)
        {
            IntPtr obj = construct_Wrulecondition_by_priority(data);
            if(obj==IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wrulecondition(obj);
            }
        }

        /// <summary>
        /// Array lookup by value through the shared helper.
        /// </summary>
        public static Wrulecondition[] get_by_priority(int data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wrulecondition_by_priority(data, out sz));
        }
        
        #endregion


        #region Navigation properties holders

        #endregion
        

        #region Navigation properties

        #endregion
        
        #region  Navigation property setters
        #endregion

        #region Other

        /// <summary>
        /// Empty because this class has no link holders, yet both constructors still call it.
        /// </summary>
        private void InitLazyReaders()
        {
        }
        #endregion
    }

    /// <summary>
    /// Wraps a native record that joins a Wgwpar to a Wgwparvalue and carries an integer linktype;
    /// the two links are exposed as wrapper objects held lazily.
    /// </summary>
    internal class Wgwpar2parvalue : WbaseT<Wgwpar2parvalue>
    {
        #region Interop area 
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgwpar2parvalue(ParamListHolder original_data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgwpar2parvalue_by_ID(int ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wgwpar2parvalue(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wgwpar2parvalue(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wgwpar2parvalue_ID(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wgwpar2parvalue(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wgwpar2parvalue(IntPtr obj, IntPtr updateList);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wgwpar2parvalue(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wgwpar2parvalue(IntPtr obj, int id);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wgwpar2parvalue(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wgwpar2parvalue(IntPtr updateResult);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wgwpar2parvalue_from_batch(IntPtr obj, IntPtr updateResult);
        /// <summary>
        /// Returns the linked object's native pointer, not its ID; zero means no link is set.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_fkidgwpar(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wgwpar2parvalue_fkidgwpar(IntPtr obj, IntPtr data);
        /// <summary>
        /// Unlike the getter above, this lookup takes the linked record's integer ID.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_by_fkidgwpar(int ID, out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_fkidgwparvalue(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wgwpar2parvalue_fkidgwparvalue(IntPtr obj, IntPtr data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_by_fkidgwparvalue(int ID, out int sz);
        /// <summary>
        /// Plain integer column with no validation on this side.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wgwpar2parvalue_linktype(IntPtr obj);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wgwpar2parvalue_linktype(IntPtr obj, int data);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgwpar2parvalue_by_linktype(int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgwpar2parvalue_by_linktype(int search_for, out int sz);
        
        /// <summary>
        /// Binds the inherited operation slots for this type exactly as Wrulecondition does, once,
        /// before first use.
        /// </summary>
        static Wgwpar2parvalue()
        {
            _construct = construct_Wgwpar2parvalue;
            _construct_by_ID = construct_Wgwpar2parvalue_by_ID;
            _get_all = get_Wgwpar2parvalue_all;
            _release_ptr_array = ReleaseArray_Wgwpar2parvalue;
            _destruct = destruct_Wgwpar2parvalue;
            _get_ID = get_Wgwpar2parvalue_ID;
            _save_batch = save_batch_Wgwpar2parvalue;
            _delete_batch = delete_batch_Wgwpar2parvalue;
            _refresh = refresh_Wgwpar2parvalue;
            _reload = reload_Wgwpar2parvalue;
            _get_id_from_batch = get_id_from_batch_Wgwpar2parvalue;
            _reload_from_batch = reload_Wgwpar2parvalue_from_batch;
            _reload_batch = reload_batch_Wgwpar2parvalue;
        }
        #endregion
        
        #region Constructors
        public Wgwpar2parvalue()
        {
            InitLazyReaders();
        }

        internal Wgwpar2parvalue(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        
        public Wgwpar2parvalue(ParamListHolder original_data) : this(construct_Wgwpar2parvalue(original_data)){}
        
        #endregion

        #region Fields
        
        #endregion


        #region Navigation properties holders

        /// <summary>
        /// Holds the linked Wgwpar; its reader and writer are set up in InitLazyReaders, so it is
        /// null until a constructor has run.
        /// </summary>
        private LazyEx<Wgwpar> _fkidgwpar;

        private LazyEx<Wgwparvalue> _fkidgwparvalue;

        #endregion
        

        #region Navigation properties

        /// <summary>
        /// Reads and writes go through the LazyEx holder rather than straight to native code; the
        /// holder's writer delegate clears the native link when null is assigned.
        /// </summary>
        public Wgwpar fkidgwpar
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

        /// <summary>
        /// data.ID is read only when CreateFromIntPtrArray invokes the lambda, so passing null
        /// fails at that point with a NullReferenceException.
        /// </summary>
        public static Wgwpar2parvalue[] get_by_fkidgwpar(Wgwpar data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wgwpar2parvalue_by_fkidgwpar(data.ID, out sz));
        }

        /// <summary>
        /// Same lazy pattern as fkidgwpar, backed by _fkidgwparvalue.
        /// </summary>
        public Wgwparvalue fkidgwparvalue
        {
            get
            {
                return _fkidgwparvalue.Value;
            }
            set
            {
                _fkidgwparvalue.Value = value;
            }
        }

        /// <summary>
        /// data must be non-null, since its ID is read inside the lambda.
        /// </summary>
        public static Wgwpar2parvalue[] get_by_fkidgwparvalue(Wgwparvalue data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wgwpar2parvalue_by_fkidgwparvalue(data.ID, out sz));
        }
        
        /// <summary>
        /// Direct native read and write with no caching, unlike the two link properties.
        /// </summary>
        public int linktype 
        {
            get 
            {
                
                return get_Wgwpar2parvalue_linktype(Ptr);
            }
            set 
            {
                
                set_Wgwpar2parvalue_linktype(Ptr, value);
            }
        }

        /// <summary>
        /// Single-record lookup by linktype; a zero pointer becomes null.
        /// </summary>
        public static Wgwpar2parvalue create_by_linktype(int data)
        {
            IntPtr obj = construct_Wgwpar2parvalue_by_linktype(data);
            if(obj==IntPtr.Zero)
            {
                return null;
            }
            else
            {
                return new Wgwpar2parvalue(obj);
            }
        }

        /// <summary>
        /// Returns all records with the given linktype through the shared array helper.
        /// </summary>
        public static Wgwpar2parvalue[] get_by_linktype(int data)
        {
            return CreateFromIntPtrArray((out int sz)=>get_Wgwpar2parvalue_by_linktype(data, out sz));
        }
        #endregion
        
        #region  Navigation property setters
        #endregion

        #region Other

        /// <summary>
        /// Both readers and writers capture this and read Ptr when they run, not when they are
        /// built, so they always act on the current native record.
        /// </summary>
        private void InitLazyReaders()
        {
            // The reader makes a new Wgwpar wrapper around the returned pointer or yields null for
            // zero; the writer sends IntPtr.Zero for null, so assigning null clears the link in
            // native storage.
            _fkidgwpar = new LazyEx<Wgwpar>(() => 
            {
                IntPtr ptr = get_Wgwpar2parvalue_fkidgwpar(Ptr);
                if(ptr == IntPtr.Zero)
                {
                    return null;
                }
                else
                {
                    return new Wgwpar(ptr);
                }
            },
                                                              value => set_Wgwpar2parvalue_fkidgwpar(Ptr, (value == null)?IntPtr.Zero:value.Ptr));
            // Mirrors the _fkidgwpar holder for the Wgwparvalue link, with the same null-to-zero
            // mapping in both directions.
            _fkidgwparvalue = new LazyEx<Wgwparvalue>(() => 
            {
                IntPtr ptr = get_Wgwpar2parvalue_fkidgwparvalue(Ptr);
                if(ptr == IntPtr.Zero)
                {
                    return null;
                }
                else
                {
                    return new Wgwparvalue(ptr);
                }
            },
                                                                     value => set_Wgwpar2parvalue_fkidgwparvalue(Ptr, (value == null)?IntPtr.Zero:value.Ptr));
        }

        /// <summary>
        /// Forwards the save to the two link holders only; this override does not call base.save.
        /// </summary>
        public override void save()
        {
            // Records whether this call set the flag, so only the call that set it clears it in
            // finally, even if SaveNoReset throws.
            bool entered = false;
            try
            {
                // A nested call on this same object while a save is in progress finds the flag set
                // and returns without doing anything, which stops link cycles from looping.
                if (!recursion_protect)
                {
                    recursion_protect = entered = true;
                    // The Wgwparvalue link is saved before the Wgwpar link; SaveNoReset keeps the
                    // holders' loaded values rather than dropping them.
                    _fkidgwparvalue.SaveNoReset();
                    _fkidgwpar.SaveNoReset();
                }
            }
            finally
            {
                if (entered) recursion_protect = false;
            }
        }

        /// <summary>
        /// Uses the same guard as save, so a nested reset on this object during a reset returns at
        /// once.
        /// </summary>
        public override void reset()
        {
            // The flag is cleared in finally only if this call set it, so a throwing Reset cannot
            // leave the object locked.
            bool entered = false;
            try
            {
                if (!recursion_protect)
                {
                    recursion_protect = entered = true;
                    // Resets the holders in the same order save uses, Wgwparvalue before Wgwpar;
                    // the native record itself is not touched here.
                    _fkidgwparvalue.Reset();
                    _fkidgwpar.Reset();
                }
            }
            finally
            {
                if (entered) recursion_protect = false;
            }
        }
        #endregion
    }
}
