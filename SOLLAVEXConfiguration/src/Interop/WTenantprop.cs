/*
 * Exposes one native entity from the tcxpscom_native library as a managed object through P/Invoke.
 * The static constructor gives the base class WbaseT the native functions for construction,
 * lookup, batch save and delete, refresh and reload. Instance properties then read and write
 * single fields through the handle Ptr. String and int fields cross into native code on every
 * access, while the fkidtenant link is held in a LazyEx that builds a Wtenant wrapper when it is
 * read and sends writes back through a setter delegate. Static create_by_* methods return null for
 * a zero pointer, and get_by_* methods turn a native pointer array and its count into wrapper
 * arrays. save and reset act only on that link, guarded by recursion_protect.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAVEX.Configuration.Interop
{
    class Wtenantprop : WbaseT<Wtenantprop>
    {
		/// <summary>
		/// Holds the lazy Wtenant reference; it stays unset until InitLazyReaders runs, so every
		/// constructor must call that before fkidtenant is touched.
		/// </summary>
		private LazyEx<Wtenant> _fkidtenant;

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// All entry points use Cdecl, and those with an out int sz return a pointer together with
        /// a length. For strings that length goes to fromUTF8; for arrays it goes to
        /// CreateFromIntPtrArray.
        /// </summary>
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop(ParamListHolder original_data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop_by_ID(int ID);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_all(out int sz);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void ReleaseArray_Wtenantprop(IntPtr add);
        [DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void destruct_Wtenantprop(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern int get_Wtenantprop_ID(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool save_batch_Wtenantprop(IntPtr obj, IntPtr updateList);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool delete_batch_Wtenantprop(IntPtr obj, IntPtr updateList);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool refresh_Wtenantprop(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool reload_Wtenantprop(IntPtr obj, int id);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool reload_batch_Wtenantprop(IntPtr updateResult);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern int get_id_from_batch_Wtenantprop(IntPtr updateResult);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern bool reload_Wtenantprop_from_batch(IntPtr obj, IntPtr updateResult);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_fkidtenant(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void set_Wtenantprop_fkidtenant(IntPtr obj, IntPtr data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_by_fkidtenant(int ID, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_description(IntPtr obj, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void set_Wtenantprop_description(IntPtr obj, IntPtr data);
		/// <summary>
		/// The search string here uses default string marshaling, not the NativeUTF8String buffer
		/// that the property setters use.
		/// </summary>
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop_by_description(string search_for);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_by_description(string search_for, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_name(IntPtr obj, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void set_Wtenantprop_name(IntPtr obj, IntPtr data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop_by_name(string search_for);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_by_name(string search_for, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern int get_Wtenantprop_propertytype(IntPtr obj);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void set_Wtenantprop_propertytype(IntPtr obj, int data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop_by_propertytype(int search_for);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_by_propertytype(int search_for, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_value(IntPtr obj, out int sz);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern void set_Wtenantprop_value(IntPtr obj, IntPtr data);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr construct_Wtenantprop_by_value(string search_for);
		[DllImport("tcxpscom_native", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr get_Wtenantprop_by_value(string search_for, out int sz);
#pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// Runs once before the type is first used and fills the base class's delegate slots.
        /// Static fields of a generic base are separate for each type argument, so these
        /// assignments affect only WbaseT&lt;Wtenantprop&gt;.
        /// </summary>
        static Wtenantprop()
        {
            _construct = construct_Wtenantprop;
			_construct_by_ID = construct_Wtenantprop_by_ID;
            _get_all = get_Wtenantprop_all;
            _release_ptr_array = ReleaseArray_Wtenantprop;
            _destruct = destruct_Wtenantprop;
			_get_ID = get_Wtenantprop_ID;
			_save_batch = save_batch_Wtenantprop;
			_delete_batch = delete_batch_Wtenantprop;
			_refresh = refresh_Wtenantprop;
			_reload = reload_Wtenantprop;
			_get_id_from_batch = get_id_from_batch_Wtenantprop;
			_reload_from_batch = reload_Wtenantprop_from_batch;
			_reload_batch = reload_batch_Wtenantprop;
		}

        /// <summary>
        /// Uses the base default constructor, but still needs the lazy reader, or fkidtenant would
        /// dereference a null field.
        /// </summary>
        public Wtenantprop()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native object. It is used by the create_by_* methods and by the
        /// Wtenant-side lookups that return this type.
        /// </summary>
        internal Wtenantprop(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Builds the native object from the parameter list, then chains to the pointer constructor
        /// so the lazy reader is set up too.
        /// </summary>
        public Wtenantprop(ParamListHolder original_data) : this(construct_Wtenantprop(original_data))
        {
        }

		/// <summary>
		/// Reads return whatever LazyEx holds, building a Wtenant from the native link when needed.
		/// An assignment goes to LazyEx, whose write delegate in InitLazyReaders passes the new
		/// pointer to native code.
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
		/// Matches on data.ID, so passing null throws before any native call is made.
		/// </summary>
		public static Wtenantprop[] get_by_fkidtenant(Wtenant data)
		{
            return CreateFromIntPtrArray((out int sz) =>
                get_Wtenantprop_by_fkidtenant(data.ID, out sz)
            );
		}

		public string description
		{
			get
			{
				// Not cached: each read calls native code and decodes sz bytes of UTF-8 into a new
				// string.
				IntPtr result = get_Wtenantprop_description(Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8(result, sz);
			}
			set
			{
				// The UTF-8 buffer is disposed as soon as the native setter returns, so it exists
				// only for that single call.
				using (var param = new ParamListHolder.NativeUTF8String(value))
				set_Wtenantprop_description(Ptr, param.UTF8Value);
			}
		}

		public static Wtenantprop create_by_description(string data)
		{
			// A zero pointer from native code becomes null rather than a wrapper around a zero
			// handle.
			IntPtr ptr = construct_Wtenantprop_by_description(data);
			return (ptr == IntPtr.Zero) ? null : new Wtenantprop(ptr);
		}

		public static Wtenantprop[] get_by_description(string data)
		{
            // The lambda defers the native call so CreateFromIntPtrArray can run it, get back the
            // count sz and release the array through the registered release function.
            return CreateFromIntPtrArray((out int sz) =>
                get_Wtenantprop_by_description(data, out sz)
            );
		}

		public string name
		{
			get
			{
				IntPtr result = get_Wtenantprop_name(Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8(result, sz);
			}
			set
			{
				using (var param = new ParamListHolder.NativeUTF8String(value))
				set_Wtenantprop_name(Ptr, param.UTF8Value);
			}
		}

		public static Wtenantprop create_by_name(string data)
		{
			IntPtr ptr = construct_Wtenantprop_by_name(data);
			return (ptr == IntPtr.Zero) ? null : new Wtenantprop(ptr);
		}

		public static Wtenantprop[] get_by_name(string data)
		{
            return CreateFromIntPtrArray((out int sz) =>
                get_Wtenantprop_by_name(data, out sz)
            );
		}

		/// <summary>
		/// The int passes by value, so no buffer or disposal is needed, unlike the string fields.
		/// </summary>
		public int propertytype
		{
			get
			{
				return get_Wtenantprop_propertytype(Ptr);
			}
			set
			{
				set_Wtenantprop_propertytype(Ptr, value);
			}
		}

		public static Wtenantprop create_by_propertytype(int data)
		{
			IntPtr ptr = construct_Wtenantprop_by_propertytype(data);
			return (ptr == IntPtr.Zero) ? null : new Wtenantprop(ptr);
		}

		public static Wtenantprop[] get_by_propertytype(int data)
		{
            return CreateFromIntPtrArray((out int sz) =>
                get_Wtenantprop_by_propertytype(data, out sz)
            );
		}

		public string value
		{
			get
			{
				IntPtr result = get_Wtenantprop_value(Ptr, out int sz);
				return ParamListHolder.NativeUTF8String.fromUTF8(result, sz);
			}
			set
			{
				using (var param = new ParamListHolder.NativeUTF8String(value))
				set_Wtenantprop_value(Ptr, param.UTF8Value);
			}
		}

		public static Wtenantprop create_by_value(string data)
		{
			IntPtr ptr = construct_Wtenantprop_by_value(data);
			return (ptr == IntPtr.Zero) ? null : new Wtenantprop(ptr);
		}

		public static Wtenantprop[] get_by_value(string data)
		{
            return CreateFromIntPtrArray((out int sz) =>
                get_Wtenantprop_by_value(data, out sz)
            );
		}

        /// <summary>
        /// Both delegates read Ptr when they run, not when they are created, so they always use the
        /// current native handle.
        /// </summary>
        private void InitLazyReaders()
        {
			_fkidtenant = new LazyEx<Wtenant>(() =>
			{
				IntPtr obj = get_Wtenantprop_fkidtenant(Ptr);
				// A zero native link means no tenant is set, and it is reported as null.
				return (obj == IntPtr.Zero) ? null : new Wtenant(obj);
			}, value => 
			{
				// Assigning null clears the link by sending IntPtr.Zero.
				set_Wtenantprop_fkidtenant(Ptr, value == null ? IntPtr.Zero : value.Ptr);
			});
		}

        /// <summary>
        /// If the linked Wtenant saves back into this object during the call, the early return ends
        /// the cycle. The finally block clears the flag even when the save throws.
        /// </summary>
        public override void save()
        {
			if (recursion_protect)
				return;
			try
			{
				if ( ! recursion_protect)
				{
					recursion_protect = true;
					// Saving in this class consists only of the call on the fkidtenant link; the
					// other fields were already written to native code by their setters.
					_fkidtenant.SaveNoReset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
        }

        /// <summary>
        /// Uses the same guard as save, so a reset that loops back through linked objects stops at
        /// this one.
        /// </summary>
        public override void reset()
        {
			if (recursion_protect)
				return;
			try
			{
				if ( ! recursion_protect)
				{
					recursion_protect = true;
					// Passes the reset to the lazy fkidtenant holder. The scalar and string
					// properties hold no managed state, so they need no reset.
					_fkidtenant.Reset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
        }
	}
}
