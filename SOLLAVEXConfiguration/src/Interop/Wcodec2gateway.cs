/*
 * Wraps records held by the native library tcxpscom_native as managed objects: two link classes,
 * each tying together two other wrapped objects plus an integer priority. Each class's static
 * constructor hands the base class its native entry points for construction, lookup, batch save
 * and delete, refresh and reload. Instances reach their native object through Ptr. The two
 * foreign-key properties go through LazyEx holders whose reader wraps the returned native pointer
 * and whose writer sends back the related object's pointer. Static queries pass
 * CreateFromIntPtrArray a callback that returns a native pointer array and its count, while save
 * and reset forward to both holders under a recursion guard.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop {
    /// <summary>
    /// One native link record between a Wcodec and a Wgateway with a priority; the foreign keys are
    /// read and written through the two holders below, and priority goes straight to native code.
    /// </summary>
    class Wcodec2gateway : WbaseT<Wcodec2gateway> {
        /// <summary>
        /// Holder for the codec link; its reader and writer lambdas are set in both instance
        /// constructors, and save and reset forward to it.
        /// </summary>
        LazyEx<Wcodec> _fkidcodec;
        LazyEx<Wgateway> _fkidgateway;

        /// <summary>
        /// Every import uses the cdecl convention; the construct functions return a native object
        /// pointer, which the internal constructor wraps.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcodec2gateway( ParamListHolder original_data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcodec2gateway_by_ID( int ID );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_all( out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wcodec2gateway( IntPtr add );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wcodec2gateway( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wcodec2gateway_ID( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wcodec2gateway( IntPtr obj, IntPtr updateList );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wcodec2gateway( IntPtr obj, IntPtr updateList );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wcodec2gateway( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wcodec2gateway ( IntPtr obj, int id );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wcodec2gateway( IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wcodec2gateway( IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wcodec2gateway_from_batch( IntPtr obj, IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_fkidcodec( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wcodec2gateway_fkidcodec( IntPtr obj, IntPtr data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_by_fkidcodec( int ID, out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_fkidgateway( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wcodec2gateway_fkidgateway( IntPtr obj, IntPtr data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_by_fkidgateway( int ID, out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wcodec2gateway_priority( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wcodec2gateway_priority( IntPtr obj, int data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wcodec2gateway_by_priority( int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wcodec2gateway_by_priority( int search_for, out int sz );

        //fills construction delegates
        static Wcodec2gateway( ){
            // Runs before the first instance of this class is created or any of its static members
            // is used, so these delegates are in place before such code in this class reaches the
            // base class.
            _construct = construct_Wcodec2gateway;
            _construct_by_ID = construct_Wcodec2gateway_by_ID;
            _get_all = get_Wcodec2gateway_all;
            _release_ptr_array = ReleaseArray_Wcodec2gateway;
            _destruct = destruct_Wcodec2gateway;
            _get_ID = get_Wcodec2gateway_ID;
            _save_batch = save_batch_Wcodec2gateway;
            _delete_batch = delete_batch_Wcodec2gateway;
            _refresh = refresh_Wcodec2gateway;
            _reload = reload_Wcodec2gateway;
            _get_id_from_batch = get_id_from_batch_Wcodec2gateway;
            _reload_from_batch = reload_Wcodec2gateway_from_batch;
            _reload_batch = reload_batch_Wcodec2gateway;
        }
        /// <summary>
        /// The holders' lambdas read Ptr only when they are invoked, not here, so they act on
        /// whatever native pointer the object holds at that time.
        /// </summary>
        public Wcodec2gateway( ) {
            //init "fkidcodec" filed
            _fkidcodec = new LazyEx<Wcodec>(
                    ( ) => { //reader
                        // A zero pointer means no codec is linked and yields null; any other
                        // result is wrapped in a new Wcodec on each read.
                        IntPtr res = get_Wcodec2gateway_fkidcodec(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wcodec(res);
                    },
                    (value) => { //writer
                        // Assigning null clears the link by passing a zero pointer; otherwise the
                        // related wrapper's own native pointer is stored.
                        set_Wcodec2gateway_fkidcodec(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
            //init "fkidgateway" filed
            _fkidgateway = new LazyEx<Wgateway>(
                    ( ) => { //reader
                        // Same rule as the codec reader: zero yields null, anything else a new
                        // Wgateway wrapper.
                        IntPtr res = get_Wcodec2gateway_fkidgateway(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wgateway(res);
                    },
                    (value) => { //writer
                        set_Wcodec2gateway_fkidgateway(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
        }

        /// <summary>
        /// Wraps an existing native object; create_by_priority and the ParamListHolder constructor
        /// both end here, and the holders are built the same way as in the parameterless
        /// constructor.
        /// </summary>
        internal Wcodec2gateway(IntPtr nativeObjPtr) : base(nativeObjPtr) {
            //init "fkidcodec" filed
            _fkidcodec = new LazyEx<Wcodec>(
                    ( ) => { //reader
                        IntPtr res = get_Wcodec2gateway_fkidcodec(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wcodec(res);
                    },
                    (value) => { //writer
                        set_Wcodec2gateway_fkidcodec(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
            //init "fkidgateway" filed
            _fkidgateway = new LazyEx<Wgateway>(
                    ( ) => { //reader
                        IntPtr res = get_Wcodec2gateway_fkidgateway(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wgateway(res);
                    },
                    (value) => { //writer
                        set_Wcodec2gateway_fkidgateway(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
        }

        /// <summary>
        /// The pointer returned by the native construct call is handed straight to the internal
        /// constructor.
        /// </summary>
        public Wcodec2gateway(ParamListHolder original_data) : this (construct_Wcodec2gateway(original_data)) { }
        /// <summary>
        /// Both get and set go through the holder instead of calling native code directly, so save
        /// and reset, which act on the holder, take part.
        /// </summary>
        public Wcodec fkidcodec { 
            get { return _fkidcodec.Value; } 
            set { _fkidcodec.Value = value; }
        }

        /// <summary>
        /// The callback reads data.ID when it runs, so data must not be null; the result is
        /// whatever array CreateFromIntPtrArray builds from the native pointers.
        /// </summary>
        public static Wcodec2gateway[] get_by_fkidcodec(Wcodec data) {
                return CreateFromIntPtrArray((out int count) => get_Wcodec2gateway_by_fkidcodec(data.ID, out count)); 
        }

        public Wgateway fkidgateway { 
            get { return _fkidgateway.Value; } 
            set { _fkidgateway.Value = value; }
        }

        /// <summary>
        /// Same pattern as get_by_fkidcodec, keyed by the gateway's ID.
        /// </summary>
        public static Wcodec2gateway[] get_by_fkidgateway(Wgateway data) {
                return CreateFromIntPtrArray((out int count) => get_Wcodec2gateway_by_fkidgateway(data.ID, out count)); 
        }

        /// <summary>
        /// Unlike the foreign keys, each get and set calls native code immediately, with no holder
        /// involved, so save and reset do not touch priority.
        /// </summary>
        public int priority { 
            get {return get_Wcodec2gateway_priority(Ptr); } 
            set { set_Wcodec2gateway_priority(Ptr, value); }
        }

        /// <summary>
        /// For example, create_by_priority(3) returns null when the native lookup yields a zero
        /// pointer, and otherwise a new wrapper around that pointer.
        /// </summary>
        public static Wcodec2gateway create_by_priority(int data) {
            IntPtr add = construct_Wcodec2gateway_by_priority(data);
            if (add == IntPtr.Zero) {
                return null;
            } else {
                return new Wcodec2gateway(add);
            }
        }

        /// <summary>
        /// Returns every match for the priority, as opposed to create_by_priority, which returns a
        /// single object.
        /// </summary>
        public static Wcodec2gateway[] get_by_priority(int data) {
                return CreateFromIntPtrArray((out int count) => get_Wcodec2gateway_by_priority(data, out count)); }

        /// <summary>
        /// Forwards save to both foreign-key holders while recursion_protect is set on this object.
        /// </summary>
        public override void save() {
            // This check sits outside the try, so a nested call on the same object returns without
            // reaching the finally and cannot clear the flag the outer call still relies on.
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    // The gateway holder is saved before the codec holder.
                    _fkidgateway.SaveNoReset();
                    _fkidcodec.SaveNoReset();
                }
            } finally {
                // Clears the guard even when a holder throws, so a later save on this object is
                // not silently skipped.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Mirrors save, with the same guard, calling Reset on the two holders in the same order.
        /// </summary>
        public override void reset() {
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    _fkidgateway.Reset();
                    _fkidcodec.Reset();
                }
            } finally {
                recursion_protect = false;
            }
        }

    }
}

namespace SOLLAVEX.Configuration.Interop {
    /// <summary>
    /// Same wrapper pattern as Wcodec2gateway, here linking a Wextensionforward and a Wfwdprofile
    /// with a priority.
    /// </summary>
    class Wextensionrule2profile : WbaseT<Wextensionrule2profile> {
        /// <summary>
        /// Holder for the Wextensionforward link; save and reset forward to it after the profile
        /// holder.
        /// </summary>
        LazyEx<Wextensionforward> _fkidextensionforward;
        LazyEx<Wfwdprofile> _fkidfwdprofile;

        /// <summary>
        /// These imports mirror the Wcodec2gateway set one for one, bound to the
        /// Wextensionrule2profile native functions.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wextensionrule2profile( ParamListHolder original_data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wextensionrule2profile_by_ID( int ID );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_all( out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wextensionrule2profile( IntPtr add );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Wextensionrule2profile( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wextensionrule2profile_ID( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool save_batch_Wextensionrule2profile( IntPtr obj, IntPtr updateList );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool delete_batch_Wextensionrule2profile( IntPtr obj, IntPtr updateList );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool refresh_Wextensionrule2profile( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wextensionrule2profile ( IntPtr obj, int id );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wextensionrule2profile( IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_id_from_batch_Wextensionrule2profile( IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool reload_Wextensionrule2profile_from_batch( IntPtr obj, IntPtr updateResult );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_fkidextensionforward( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wextensionrule2profile_fkidextensionforward( IntPtr obj, IntPtr data );
        /// <summary>
        /// Looks up by the related Wextensionforward's integer ID.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_by_fkidextensionforward( int ID, out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_fkidfwdprofile( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wextensionrule2profile_fkidfwdprofile( IntPtr obj, IntPtr data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_by_fkidfwdprofile( int ID, out int sz );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern int get_Wextensionrule2profile_priority( IntPtr obj );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Wextensionrule2profile_priority( IntPtr obj, int data );
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wextensionrule2profile_by_priority( int search_for);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Wextensionrule2profile_by_priority( int search_for, out int sz );

        //fills construction delegates
        static Wextensionrule2profile( ){
            // Registers this class's own native entry points with the base class before the first
            // instance is created or any static member is used.
            _construct = construct_Wextensionrule2profile;
            _construct_by_ID = construct_Wextensionrule2profile_by_ID;
            _get_all = get_Wextensionrule2profile_all;
            _release_ptr_array = ReleaseArray_Wextensionrule2profile;
            _destruct = destruct_Wextensionrule2profile;
            _get_ID = get_Wextensionrule2profile_ID;
            _save_batch = save_batch_Wextensionrule2profile;
            _delete_batch = delete_batch_Wextensionrule2profile;
            _refresh = refresh_Wextensionrule2profile;
            _reload = reload_Wextensionrule2profile;
            _get_id_from_batch = get_id_from_batch_Wextensionrule2profile;
            _reload_from_batch = reload_Wextensionrule2profile_from_batch;
            _reload_batch = reload_batch_Wextensionrule2profile;
        }
        /// <summary>
        /// As in the other class, the lambdas read Ptr on each call, not when the holder is built.
        /// </summary>
        public Wextensionrule2profile( ) {
            //init "fkidextensionforward" filed
            _fkidextensionforward = new LazyEx<Wextensionforward>(
                    ( ) => { //reader
                        // A zero pointer yields null; anything else is wrapped in a new
                        // Wextensionforward each time the reader runs.
                        IntPtr res = get_Wextensionrule2profile_fkidextensionforward(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wextensionforward(res);
                    },
                    (value) => { //writer
                        // Null clears the link by sending a zero pointer.
                        set_Wextensionrule2profile_fkidextensionforward(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
            //init "fkidfwdprofile" filed
            _fkidfwdprofile = new LazyEx<Wfwdprofile>(
                    ( ) => { //reader
                        // Zero yields null; otherwise a new Wfwdprofile wraps the returned
                        // pointer.
                        IntPtr res = get_Wextensionrule2profile_fkidfwdprofile(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wfwdprofile(res);
                    },
                    (value) => { //writer
                        set_Wextensionrule2profile_fkidfwdprofile(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
        }

        /// <summary>
        /// Wraps an already existing native object and builds the same two holders as the
        /// parameterless constructor.
        /// </summary>
        internal Wextensionrule2profile(IntPtr nativeObjPtr) : base(nativeObjPtr) {
            //init "fkidextensionforward" filed
            _fkidextensionforward = new LazyEx<Wextensionforward>(
                    ( ) => { //reader
                        IntPtr res = get_Wextensionrule2profile_fkidextensionforward(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wextensionforward(res);
                    },
                    (value) => { //writer
                        set_Wextensionrule2profile_fkidextensionforward(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
            //init "fkidfwdprofile" filed
            _fkidfwdprofile = new LazyEx<Wfwdprofile>(
                    ( ) => { //reader
                        IntPtr res = get_Wextensionrule2profile_fkidfwdprofile(Ptr);
                        if (res == IntPtr.Zero)
                            return null;
                        else
                            return new Wfwdprofile(res);
                    },
                    (value) => { //writer
                        set_Wextensionrule2profile_fkidfwdprofile(Ptr, (value == null) ? IntPtr.Zero : value.Ptr);
                    }
            );
        }

        /// <summary>
        /// The native construct result is chained straight into the internal constructor.
        /// </summary>
        public Wextensionrule2profile(ParamListHolder original_data) : this (construct_Wextensionrule2profile(original_data)) { }
        public Wextensionforward fkidextensionforward { 
            get { return _fkidextensionforward.Value; } 
            set { _fkidextensionforward.Value = value; }
        }

        /// <summary>
        /// data must not be null, because the callback dereferences it to read ID.
        /// </summary>
        public static Wextensionrule2profile[] get_by_fkidextensionforward(Wextensionforward data) {
                return CreateFromIntPtrArray((out int count) => get_Wextensionrule2profile_by_fkidextensionforward(data.ID, out count)); 
        }

        public Wfwdprofile fkidfwdprofile { 
            get { return _fkidfwdprofile.Value; } 
            set { _fkidfwdprofile.Value = value; }
        }

        /// <summary>
        /// Same as get_by_fkidextensionforward, keyed by the Wfwdprofile's ID.
        /// </summary>
        public static Wextensionrule2profile[] get_by_fkidfwdprofile(Wfwdprofile data) {
                return CreateFromIntPtrArray((out int count) => get_Wextensionrule2profile_by_fkidfwdprofile(data.ID, out count)); 
        }

        /// <summary>
        /// Read and written natively on every access, outside the save and reset path.
        /// </summary>
        public int priority { 
            get {return get_Wextensionrule2profile_priority(Ptr); } 
            set { set_Wextensionrule2profile_priority(Ptr, value); }
        }

        /// <summary>
        /// Returns null when no native object comes back for the given priority.
        /// </summary>
        public static Wextensionrule2profile create_by_priority(int data) {
            IntPtr add = construct_Wextensionrule2profile_by_priority(data);
            if (add == IntPtr.Zero) {
                return null;
            } else {
                return new Wextensionrule2profile(add);
            }
        }

        /// <summary>
        /// Returns all matches through CreateFromIntPtrArray.
        /// </summary>
        public static Wextensionrule2profile[] get_by_priority(int data) {
                return CreateFromIntPtrArray((out int count) => get_Wextensionrule2profile_by_priority(data, out count)); }

        /// <summary>
        /// Same guarded save as Wcodec2gateway, forwarding to the two holders.
        /// </summary>
        public override void save() {
            // A reentrant call on this object returns here, before the try, leaving the outer
            // call's flag intact.
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    // The profile holder is saved before the extension-forward holder.
                    _fkidfwdprofile.SaveNoReset();
                    _fkidextensionforward.SaveNoReset();
                }
            } finally {
                // Always clears the guard, so an exception from a holder does not block later
                // saves.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Mirrors save, with the same guard and holder order.
        /// </summary>
        public override void reset() {
            if (recursion_protect)
                return;
            try {
                if (!recursion_protect) {
                    recursion_protect = true;
                    _fkidfwdprofile.Reset();
                    _fkidextensionforward.Reset();
                }
            } finally {
                // Clears the guard whether or not a Reset call threw.
                recursion_protect = false;
            }
        }

    }
}
