/*
 * Wraps one native record of the audiofeed table, reached through the tcxpscom_native library, as
 * a managed object. The static constructor gives the generic base type the native create, load,
 * save, delete and reload entry points. The instance members read and write each column straight
 * on the native object through Ptr. The static seek methods look rows up by one column value. A
 * lazily loaded list of related Waudiofeedcontent records is written back, item by item, when it
 * is assigned or when save runs, and a shared recursion_protect flag keeps save, delete and reset
 * from looping through related objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Class binding 'Waudiofeed' database table
    /// </summary>
    class Waudiofeed:WbaseT<Waudiofeed> 
	{//table name:audiofeed
		#region Imports
        #region create/destroy
        /// <summary>
        /// Builds a new native record from the values in a ParamListHolder and returns its handle;
        /// the public ParamListHolder constructor below wraps the result.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Waudiofeed(ParamListHolder original_data);
        
        /// <summary>
        /// Loads the row with the given ID into a new native object and returns its handle; the
        /// static constructor passes it to the base type as _construct_by_ID.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr construct_Waudiofeed_by_ID(Int32 ID);
        
		/// <summary>
		/// Returns a pointer to a native array of record handles and writes the element count to
		/// sz; ReleaseArray_Waudiofeed is the matching call the base type gets to free such an
		/// array.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr get_Waudiofeed_all(out Int32 sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Waudiofeed(IntPtr add);

		

		/// <summary>
		/// Frees the native object behind a handle; the static constructor passes it to the base
		/// type as _destruct.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void destruct_Waudiofeed(IntPtr obj);


		#endregion //create/destroy
		
		#region Waudiofeed_ID Property
         /// <summary>
         /// Reads the primary key of the native record; the base type receives it as _get_ID.
         /// </summary>
         [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
         private static extern Int32 get_Waudiofeed_ID(IntPtr obj);
		#endregion //Waudiofeed_ID Property
		
		#region save_delete_refresh_reload 
		/// <summary>
		/// Batch save and delete both take the record handle plus a second native list pointer, and
		/// each reports success as a Boolean.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean save_batch_Waudiofeed(IntPtr obj, IntPtr updateList);
        
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean delete_batch_Waudiofeed(IntPtr obj, IntPtr updateList);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean refresh_Waudiofeed(IntPtr obj);

        /// <summary>
        /// Reloads the native object in place from the row with the given id.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_Waudiofeed(IntPtr obj, Int32 id);

        /// <summary>
        /// These three calls work on a native batch result: reload every record in it, read the id
        /// it holds, or copy it into one existing object.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_batch_Waudiofeed(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_id_from_batch_Waudiofeed(IntPtr updateResult);

        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean reload_Waudiofeed_from_batch(IntPtr obj, IntPtr updateResult);
		#endregion //save_delete_refresh_reload
		
		#region Waudiofeed_list_audiofeedcontent_fkidaudiofeed relation property
		/// <summary>
		/// Returns the related audiofeedcontent handles as a native array, with the count written
		/// to sz; InitLazyReaders feeds this to
		/// WbaseT&lt;Waudiofeedcontent&gt;.CreateFromIntPtrArray.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Waudiofeed_list_audiofeedcontent_fkidaudiofeed(IntPtr obj,out int sz);

		/// <summary>
		/// Replaces the related list on the native side with the given handles; sz must match the
		/// array length, and InitLazyReaders passes null with 0 when the list is null.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_list_audiofeedcontent_fkidaudiofeed(IntPtr obj,IntPtr[] data, int sz);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Waudiofeedcontent(IntPtr data);

		#endregion //Waudiofeed_list_audiofeedcontent_fkidaudiofeed relation property
		
		#region Waudiofeed_autogain Property
        /// <summary>
        /// Each Int32 column has this getter and setter pair, always called on the handle of an
        /// existing object.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_autogain(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_autogain(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_autogain Property
		
		#region autogain seek
		/// <summary>
		/// Each seek has two forms: construct_by returns one matching record or IntPtr.Zero, get_by
		/// returns an array of handles with its count in sz.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_autogain(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_autogain(Int32 search_for,out Int32 sz);
		#endregion //autogain seek
		
		#region Waudiofeed_feedtype Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_feedtype(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_feedtype(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_feedtype Property
		
		#region feedtype seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_feedtype(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_feedtype(Int32 search_for,out Int32 sz);
		#endregion //feedtype seek
		
		#region Waudiofeed_maxannouncementpause Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_maxannouncementpause(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_maxannouncementpause(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_maxannouncementpause Property
		
		#region maxannouncementpause seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_maxannouncementpause(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_maxannouncementpause(Int32 search_for,out Int32 sz);
		#endregion //maxannouncementpause seek
		
		#region Waudiofeed_maxvolume Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_maxvolume(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_maxvolume(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_maxvolume Property
		
		#region maxvolume seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_maxvolume(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_maxvolume(Int32 search_for,out Int32 sz);
		#endregion //maxvolume seek
		
		#region Waudiofeed_minannouncementpause Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_minannouncementpause(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_minannouncementpause(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_minannouncementpause Property
		
		#region minannouncementpause seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_minannouncementpause(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_minannouncementpause(Int32 search_for,out Int32 sz);
		#endregion //minannouncementpause seek
		
		#region Waudiofeed_nonstop Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_nonstop(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_nonstop(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_nonstop Property
		
		#region nonstop seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_nonstop(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_nonstop(Int32 search_for,out Int32 sz);
		#endregion //nonstop seek
		
		#region Waudiofeed_pipename Property
        /// <summary>
        /// String columns come back as a pointer to UTF-8 bytes plus their length in sz, not as a
        /// marshalled managed string.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Waudiofeed_pipename(IntPtr obj,out int sz);
            
        /// <summary>
        /// The setter takes a pointer to a UTF-8 buffer, which the pipename property builds with
        /// NativeUTF8String.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_pipename(IntPtr obj, System.IntPtr data);
		#endregion //Waudiofeed_pipename Property
		
		#region pipename seek
		/// <summary>
		/// The search text is a managed String marshalled by the default P/Invoke rules, not
		/// through NativeUTF8String as the property setters do.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_pipename(String search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_pipename(String search_for,out Int32 sz);
		#endregion //pipename seek
		
		#region Waudiofeed_playannouncements Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 get_Waudiofeed_playannouncements(IntPtr obj);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_playannouncements(IntPtr obj,Int32 data);
		#endregion //Waudiofeed_playannouncements Property
		
		#region playannouncements seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_playannouncements(Int32 search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_playannouncements(Int32 search_for,out Int32 sz);
		#endregion //playannouncements seek
		
		#region Waudiofeed_thename Property
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr get_Waudiofeed_thename(IntPtr obj,out int sz);
            
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
        private static extern void set_Waudiofeed_thename(IntPtr obj, System.IntPtr data);
		#endregion //Waudiofeed_thename Property
		
		#region thename seek
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr construct_Waudiofeed_by_thename(String search_for);

		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr get_Waudiofeed_by_thename(String search_for,out Int32 sz);
		#endregion //thename seek
				
        
        #endregion //Imports
        
		#region Lazy Readers
		/// <summary>
		/// Holds the related Waudiofeedcontent array; InitLazyReaders creates it for each instance
		/// with a reader and a writer lambda.
		/// </summary>
		private LazyEx<Waudiofeedcontent[]> _list_audiofeedcontent_fkidaudiofeed;
		#endregion //Lazy Readers
        
        #region Public
        

        #region create/destroy
        /// <summary>
        /// Runs once per closed type and gives the inherited static slots their native entry
        /// points, so base-class loading, saving, deleting and reloading call the audiofeed
        /// functions.
        /// </summary>
        static Waudiofeed()
        {
			_construct = construct_Waudiofeed;
            _construct_by_ID = construct_Waudiofeed_by_ID;
			_get_all = get_Waudiofeed_all;
			_release_ptr_array = ReleaseArray_Waudiofeed;
            _destruct = destruct_Waudiofeed;
            _get_ID = get_Waudiofeed_ID;
            _save_batch = save_batch_Waudiofeed;
            _delete_batch = delete_batch_Waudiofeed;
            _refresh = refresh_Waudiofeed;
            _reload = reload_Waudiofeed;
            _get_id_from_batch = get_id_from_batch_Waudiofeed;
            _reload_from_batch = reload_Waudiofeed_from_batch;
            _reload_batch = reload_batch_Waudiofeed;
			
			
        }

        /// <summary>
        /// Calls no native constructor here; it only sets up the lazy relation, as every instance
        /// constructor must before the relation is used.
        /// </summary>
        public Waudiofeed()
		{
			InitLazyReaders();
		}

        /// <summary>
        /// Wraps a handle the native side has already created; the seek methods and the
        /// ParamListHolder constructor come through here.
        /// </summary>
        internal Waudiofeed(IntPtr nativeObjPtr)
            : base(nativeObjPtr)
        {
			InitLazyReaders();
		}

        /// <summary>
        /// Creates the native record first, then chains to the handle constructor, so the lazy
        /// relation is set up after Ptr exists; the returned handle is not checked before use.
        /// </summary>
        public Waudiofeed(ParamListHolder original_data)
            : this(construct_Waudiofeed(original_data))
        {
        }
		#endregion //create/destroy

		#region Waudiofeed_list_audiofeedcontent_fkidaudiofeed relation property

		/// <summary>
		/// Reading goes through LazyEx.Value, which uses the reader lambda from InitLazyReaders;
		/// assigning goes through the writer lambda, which saves the items and pushes their handles
		/// to the native record.
		/// </summary>
		public Waudiofeedcontent[] list_audiofeedcontent_fkidaudiofeed
		{
			get {return _list_audiofeedcontent_fkidaudiofeed.Value;}
			set {_list_audiofeedcontent_fkidaudiofeed.Value=value;}
		}
		#endregion //Waudiofeed_list_audiofeedcontent_fkidaudiofeed relation property



		#region Waudiofeed_autogain Property
        /// <summary>
        /// Every read and write goes straight to the native object, with no managed cache, so the
        /// value is whatever the native record holds at the moment of the call.
        /// </summary>
        public Int32 autogain
        {
            get
            {
                return get_Waudiofeed_autogain(Ptr);
            }
            set
            {
                set_Waudiofeed_autogain(Ptr, value);
            }
        }
		#endregion //Waudiofeed_autogain Property

		#region autogain seek
		/// <summary>
		/// A native result of IntPtr.Zero means no record was found, and the method returns null
		/// instead of wrapping an empty handle.
		/// </summary>
		public static Waudiofeed create_by_autogain(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_autogain(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		/// <summary>
		/// The lambda adapts the two-argument native search to the out-count shape that
		/// CreateFromIntPtrArray expects, capturing data so that only the count is passed as a
		/// parameter.
		/// </summary>
		public static Waudiofeed[] get_by_autogain(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_autogain(data,out dummy_data));
		}
		#endregion //autogain seek

		#region Waudiofeed_feedtype Property
        public Int32 feedtype
        {
            get
            {
                return get_Waudiofeed_feedtype(Ptr);
            }
            set
            {
                set_Waudiofeed_feedtype(Ptr, value);
            }
        }
		#endregion //Waudiofeed_feedtype Property

		#region feedtype seek
		/// <summary>
		/// Same as create_by_autogain: null when the native search returns IntPtr.Zero.
		/// </summary>
		public static Waudiofeed create_by_feedtype(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_feedtype(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_feedtype(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_feedtype(data,out dummy_data));
		}
		#endregion //feedtype seek

		#region Waudiofeed_maxannouncementpause Property
        public Int32 maxannouncementpause
        {
            get
            {
                return get_Waudiofeed_maxannouncementpause(Ptr);
            }
            set
            {
                set_Waudiofeed_maxannouncementpause(Ptr, value);
            }
        }
		#endregion //Waudiofeed_maxannouncementpause Property

		#region maxannouncementpause seek
		/// <summary>
		/// Same null-on-IntPtr.Zero rule as the other create_by methods.
		/// </summary>
		public static Waudiofeed create_by_maxannouncementpause(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_maxannouncementpause(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_maxannouncementpause(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_maxannouncementpause(data,out dummy_data));
		}
		#endregion //maxannouncementpause seek

		#region Waudiofeed_maxvolume Property
        public Int32 maxvolume
        {
            get
            {
                return get_Waudiofeed_maxvolume(Ptr);
            }
            set
            {
                set_Waudiofeed_maxvolume(Ptr, value);
            }
        }
		#endregion //Waudiofeed_maxvolume Property

		#region maxvolume seek
		public static Waudiofeed create_by_maxvolume(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_maxvolume(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		/// <summary>
		/// Returns every match as an array built from the native handle list.
		/// </summary>
		public static Waudiofeed[] get_by_maxvolume(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_maxvolume(data,out dummy_data));
		}
		#endregion //maxvolume seek

		#region Waudiofeed_minannouncementpause Property
        public Int32 minannouncementpause
        {
            get
            {
                return get_Waudiofeed_minannouncementpause(Ptr);
            }
            set
            {
                set_Waudiofeed_minannouncementpause(Ptr, value);
            }
        }
		#endregion //Waudiofeed_minannouncementpause Property

		#region minannouncementpause seek
		public static Waudiofeed create_by_minannouncementpause(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_minannouncementpause(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_minannouncementpause(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_minannouncementpause(data,out dummy_data));
		}
		#endregion //minannouncementpause seek

		#region Waudiofeed_nonstop Property
        public Int32 nonstop
        {
            get
            {
                return get_Waudiofeed_nonstop(Ptr);
            }
            set
            {
                set_Waudiofeed_nonstop(Ptr, value);
            }
        }
		#endregion //Waudiofeed_nonstop Property

		#region nonstop seek
		/// <summary>
		/// Returns null when the native search finds no row.
		/// </summary>
		public static Waudiofeed create_by_nonstop(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_nonstop(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_nonstop(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_nonstop(data,out dummy_data));
		}
		#endregion //nonstop seek

		#region Waudiofeed_pipename Property
		public string pipename
		{
			get 
			{
				int sz;
				// The native side gives the byte length in sz, and fromUTF8 decodes exactly that
				// many bytes from the returned pointer.
				return ParamListHolder.NativeUTF8String.fromUTF8(get_Waudiofeed_pipename(Ptr,out sz),sz);
			}
			set
			{
				// The UTF-8 buffer is disposed when the using block ends, so it stays alive only
				// for the native set call.
				using (ParamListHolder.NativeUTF8String utf8String=new ParamListHolder.NativeUTF8String(value))
				{
					set_Waudiofeed_pipename(Ptr, utf8String.UTF8Value);
				}
			}
		}
		#endregion //Waudiofeed_pipename Property

		#region pipename seek
		/// <summary>
		/// The String goes to the native search as it stands; a null result handle gives null.
		/// </summary>
		public static Waudiofeed create_by_pipename(String data)
		{
			IntPtr iptr=construct_Waudiofeed_by_pipename(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_pipename(String data)
		{
			// Same adapter lambda as the Int32 seeks, but with a String key.
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_pipename(data,out dummy_data));
		}
		#endregion //pipename seek

		#region Waudiofeed_playannouncements Property
        public Int32 playannouncements
        {
            get
            {
                return get_Waudiofeed_playannouncements(Ptr);
            }
            set
            {
                set_Waudiofeed_playannouncements(Ptr, value);
            }
        }
		#endregion //Waudiofeed_playannouncements Property

		#region playannouncements seek
		public static Waudiofeed create_by_playannouncements(Int32 data)
		{
			IntPtr iptr=construct_Waudiofeed_by_playannouncements(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_playannouncements(Int32 data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_playannouncements(data,out dummy_data));
		}
		#endregion //playannouncements seek

		#region Waudiofeed_thename Property
		/// <summary>
		/// Works like pipename: read as pointer plus byte length, written through a disposable
		/// UTF-8 buffer.
		/// </summary>
		public string thename
		{
			get 
			{
				int sz;
				return ParamListHolder.NativeUTF8String.fromUTF8(get_Waudiofeed_thename(Ptr,out sz),sz);
			}
			set
			{
				using (ParamListHolder.NativeUTF8String utf8String=new ParamListHolder.NativeUTF8String(value))
				{
					set_Waudiofeed_thename(Ptr, utf8String.UTF8Value);
				}
			}
		}
		#endregion //Waudiofeed_thename Property

		#region thename seek
		/// <summary>
		/// Returns null when no row matches the given name.
		/// </summary>
		public static Waudiofeed create_by_thename(String data)
		{
			IntPtr iptr=construct_Waudiofeed_by_thename(data);
			if (iptr!=IntPtr.Zero)
				return new Waudiofeed(iptr);
			else
				return null;
		}
		public static Waudiofeed[] get_by_thename(String data)
		{
			return CreateFromIntPtrArray((out Int32 dummy_data)=> get_Waudiofeed_by_thename(data,out dummy_data));
		}
		#endregion //thename seek




		#region Lazy Readers relations_properties

		/// <summary>
		/// Initializes all relation properties Lazy/Reload mechanism
		/// </summary>
		private void InitLazyReaders()
		{
			// The reader builds the managed Waudiofeedcontent wrappers from the native handle
			// array of this record, using the current Ptr when it is invoked.
			_list_audiofeedcontent_fkidaudiofeed= new LazyEx<Waudiofeedcontent[]>(
				()=>WbaseT<Waudiofeedcontent>.CreateFromIntPtrArray((out int x)=>get_Waudiofeed_list_audiofeedcontent_fkidaudiofeed(Ptr,out x))
			,value=>
			{
				// Each item is saved before its handle is passed, so the native list only points
				// at records that have been stored. With three items, three save calls run, then
				// one set call with three handles and sz 3.
				if (value!=null)
					foreach (Waudiofeedcontent item in value)
						item.save();
				// A null list sends a null array with count 0; an empty array sends an empty
				// handle array, also with count 0.
				set_Waudiofeed_list_audiofeedcontent_fkidaudiofeed(Ptr, (value!=null)?value.Select(x=>x.Ptr).ToArray():null,value!=null?value.Length:0);
			}
			);
		}

		/// <summary>
		/// Saves all relations
		/// </summary>
		public override void save()
		{
			// setHere records whether this call set the flag, so only the outermost save clears it
			// in the finally block.
			bool setHere=false;
			try
			{
				// If A.save saves a content item whose save calls back into A.save, the nested
				// call sees the flag set and does nothing, which stops the cycle.
				if (!recursion_protect)
				{
					recursion_protect=true;
					setHere=true;
					
					// Writes the cached relation back without resetting it, so later reads use the
					// same list.
					_list_audiofeedcontent_fkidaudiofeed.SaveNoReset();

				}
			}
			finally
			{
				// The finally block always clears the flag, even when a related save throws, so
				// later calls to save, delete or reset are not silently skipped. A nested call
				// that found the flag already set leaves it for the outer call to clear.
				if (setHere)
					recursion_protect=false;
			}
		}
		/// <summary>
		/// Basically deletes (erases) all Lazy/PreLoaders recursively
		/// </summary>
		public override void delete()
		{
			// A nested delete reached through a relation returns here before the try, so the
			// finally below only runs for the call that set the flag.
			if (recursion_protect)
				return;
			try
			{
				// After the early return this test always passes on a single thread, so the flag
				// is set and the relation deleted.
				if (!recursion_protect)
				{
					recursion_protect=true;
					
					// Hands the lazy relation to the base type's deletelist, so related records
					// are handled through the same guard.
					deletelist(_list_audiofeedcontent_fkidaudiofeed);
				}
			}
			finally
			{
				// Clearing the flag here means a later delete or save on this object can run
				// again, even if the delete above threw.
				recursion_protect=false;
			}
		}
		/// <summary>
		/// Resets (destroys all related TParent objects) all Lazy/PreLoaders recursively
		/// </summary>
		public override void reset()//recursively remove all relations
		{
			// As in delete, a re-entrant reset returns at once so the recursive walk through
			// relations ends.
			if (recursion_protect)
				return;
			try
			{
				if (!recursion_protect)
				{
					recursion_protect=true;
					
					// Drops the cached list, so the next read of
					// list_audiofeedcontent_fkidaudiofeed runs the reader lambda against the
					// native record again.
					_list_audiofeedcontent_fkidaudiofeed.Reset();

				}
			}
			finally
			{
				// Runs only for the call that set the flag, since a nested call returned before
				// the try.
				recursion_protect=false;
			}
		}
		#endregion //Lazy Readers relations_properties

		#endregion //Public

    }
}
