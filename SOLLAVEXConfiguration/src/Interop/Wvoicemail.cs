/*
 * Wraps one native voicemail record from the tcxpscom_native library in a managed object, and each
 * instance works through the native pointer Ptr it holds. The static constructor binds the shared
 * lifecycle slots (construct, fetch all, release, destroy, batch save and delete, refresh, reload)
 * to this record's native functions. Each column gets a property plus two static lookups: one
 * builds a single object and one returns an array through CreateFromIntPtrArray. Scalar and string
 * columns go straight to native code on every access. Only the fkiduser link is held in a LazyEx,
 * built by InitLazyReaders, which every instance constructor runs; save and reset act on that link
 * alone.
 */
using System;

namespace SOLLAVEX.Configuration.Interop
{
	#region ORIGINAL_TYPE_IMPLEMENTATION
	internal class Wvoicemail : WbaseT<Wvoicemail>
	{
		/// <summary>
		/// Runs once, before the first instance is created or any static member is used, and
		/// assigns each lifecycle slot by name to the matching voicemail entry point, so shared
		/// code calling through those slots reaches this record's native functions.
		/// </summary>
		static Wvoicemail()
		{
			_construct = construct_Wvoicemail;
			_construct_by_ID = construct_Wvoicemail_by_ID;
			_get_all = get_Wvoicemail_all;
			_release_ptr_array = ReleaseArray_Wvoicemail;
			_destruct = destruct_Wvoicemail;
			_get_ID = get_Wvoicemail_ID;
			_save_batch = save_batch_Wvoicemail;
			_delete_batch = delete_batch_Wvoicemail;
			_refresh = refresh_Wvoicemail;
			_reload = reload_Wvoicemail;
			_get_id_from_batch = get_id_from_batch_Wvoicemail;
			_reload_from_batch = reload_Wvoicemail_from_batch;
			_reload_batch = reload_batch_Wvoicemail;
		}

		/// <summary>
		/// Leaves the native pointer to the base class's parameterless constructor and only
		/// prepares the fkiduser link, which the fkiduser property, save and reset all dereference.
		/// </summary>
		public Wvoicemail()
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Wraps an existing native object, as the create_by lookups do after their zero check. The
		/// pointer reaches the base before InitLazyReaders runs, and the reader callbacks read Ptr
		/// only when invoked.
		/// </summary>
		internal Wvoicemail(IntPtr nativeObjPtr)
			: base(nativeObjPtr)
		{
			InitLazyReaders();
		}

		/// <summary>
		/// Builds a new native record from a parameter list and chains to the pointer constructor,
		/// so InitLazyReaders still runs; unlike the create_by methods, this path makes no zero
		/// check on the returned pointer.
		/// </summary>
		public Wvoicemail(ParamListHolder original_data)
			: this(construct_Wvoicemail(original_data))
		{}

		/// <summary>
		/// Every import here uses the Cdecl convention; the bool results below use default P/Invoke
		/// marshalling, a 4-byte Win32 BOOL.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail(ParamListHolder original_data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_ID(int ID);

		/// <summary>
		/// Returns a pointer and fills sz with an element count; the slot table pairs this with
		/// ReleaseArray_Wvoicemail as the release function for such results.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_all(out int sz);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void ReleaseArray_Wvoicemail(IntPtr add);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void destruct_Wvoicemail(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_ID(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool save_batch_Wvoicemail(IntPtr obj, IntPtr updateList);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool delete_batch_Wvoicemail(IntPtr obj, IntPtr updateList);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool refresh_Wvoicemail(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool reload_Wvoicemail(IntPtr obj, int id);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool reload_batch_Wvoicemail(IntPtr updateResult);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_id_from_batch_Wvoicemail(IntPtr updateResult);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern bool reload_Wvoicemail_from_batch(IntPtr obj, IntPtr updateResult);

		/// <summary>
		/// Link to a Wusers record, created by InitLazyReaders; it stays null until a constructor
		/// has run that method, so fkiduser, save and reset depend on it.
		/// </summary>
		private LazyEx<Wusers> _fkiduser;

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_fkiduser(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_fkiduser(IntPtr obj, IntPtr data);

		/// <summary>
		/// Searches by the user's integer ID rather than by a Wusers pointer, returning a pointer
		/// and a count in sz.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_fkiduser(int ID, out int sz);

		/// <summary>
		/// Both accessors go through the LazyEx, whose callbacks call the native getter and setter.
		/// Unlike the int and string columns, a value set here is forwarded by save through
		/// SaveNoReset.
		/// </summary>
		public Wusers fkiduser
		{
			get { return _fkiduser.Value; }
			set { _fkiduser.Value = value; }
		}

		/// <summary>
		/// data.ID is read inside the lambda, so a null user fails only when CreateFromIntPtrArray
		/// invokes it.
		/// </summary>
		public static Wvoicemail[] get_by_fkiduser(Wusers data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_fkiduser(data.ID, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_answafter(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_answafter(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_answafter(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_answafter(int search_for, out int sz);

		/// <summary>
		/// Every get and set crosses into native code through Ptr with no managed copy, so save and
		/// reset never touch this column.
		/// </summary>
		public int answafter
		{
			get { return get_Wvoicemail_answafter(Ptr); }
			set { set_Wvoicemail_answafter(Ptr, value); }
		}

		/// <summary>
		/// A zero pointer from the native lookup becomes null; any other pointer is wrapped through
		/// the internal pointer constructor.
		/// </summary>
		public static Wvoicemail create_by_answafter(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_answafter(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		/// <summary>
		/// The out-parameter lambda lets CreateFromIntPtrArray run the native search and receive
		/// its count in sz; data is captured once, by value.
		/// </summary>
		public static Wvoicemail[] get_by_answafter(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_answafter(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_email(IntPtr obj, out int sz);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_email(IntPtr obj, IntPtr data);

		/// <summary>
		/// Search strings use the default DllImport string marshalling, not the NativeUTF8String
		/// conversion that the email setter uses.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_email(string search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_email(string search_for, out int sz);

		public string email
		{
			get
			{
				// The native getter returns a pointer plus a length in sz, and fromUTF8 decodes
				// the string using both.
				int sz;
				return ParamListHolder.NativeUTF8String.fromUTF8(get_Wvoicemail_email(Ptr, out sz), sz);
			}
			
			set
			{
				// The UTF-8 holder exists only inside the using block, so its pointer is passed
				// while the holder is alive and the holder is disposed as soon as the native
				// setter returns.
				using (ParamListHolder.NativeUTF8String param = new ParamListHolder.NativeUTF8String(value))
				{
					set_Wvoicemail_email(Ptr, param.UTF8Value);
				}
			}
		}

		/// <summary>
		/// Same zero-pointer-to-null rule as create_by_answafter, with the search text marshalled
		/// by default.
		/// </summary>
		public static Wvoicemail create_by_email(string data)
		{
			IntPtr _res = construct_Wvoicemail_by_email(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		/// <summary>
		/// Returns the array built by CreateFromIntPtrArray from the native matches for this text.
		/// </summary>
		public static Wvoicemail[] get_by_email(string data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_email(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_emailopts(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_emailopts(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_emailopts(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_emailopts(int search_for, out int sz);

		public int emailopts
		{
			// Read fresh from native code on each access.
			get { return get_Wvoicemail_emailopts(Ptr); }
			set { set_Wvoicemail_emailopts(Ptr, value); }
		}

		/// <summary>
		/// Null when the native side returns a zero pointer, otherwise a new wrapper around it.
		/// </summary>
		public static Wvoicemail create_by_emailopts(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_emailopts(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		public static Wvoicemail[] get_by_emailopts(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_emailopts(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_enablevm(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_enablevm(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_enablevm(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_enablevm(int search_for, out int sz);

		public int enablevm
		{
			// Plain int passthrough; nothing is cached, so no save call is needed for it.
			get { return get_Wvoicemail_enablevm(Ptr); }
			set { set_Wvoicemail_enablevm(Ptr, value); }
		}

		/// <summary>
		/// Zero pointer maps to null, as in the other single-object lookups.
		/// </summary>
		public static Wvoicemail create_by_enablevm(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_enablevm(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		public static Wvoicemail[] get_by_enablevm(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_enablevm(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_pinnumber(IntPtr obj, out int sz);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_pinnumber(IntPtr obj, IntPtr data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_pinnumber(string search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_pinnumber(string search_for, out int sz);

		/// <summary>
		/// Same UTF-8 handling as email: the length from the native getter drives decoding, and the
		/// setter's buffer lives only for the call.
		/// </summary>
		public string pinnumber
		{
			get
			{
				int sz;
				return ParamListHolder.NativeUTF8String.fromUTF8(get_Wvoicemail_pinnumber(Ptr, out sz), sz);
			}
			
			set
			{
				using (ParamListHolder.NativeUTF8String param = new ParamListHolder.NativeUTF8String(value))
				{
					set_Wvoicemail_pinnumber(Ptr, param.UTF8Value);
				}
			}
		}

		/// <summary>
		/// Null on a zero pointer; the search string uses default marshalling.
		/// </summary>
		public static Wvoicemail create_by_pinnumber(string data)
		{
			IntPtr _res = construct_Wvoicemail_by_pinnumber(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		public static Wvoicemail[] get_by_pinnumber(string data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_pinnumber(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_playcid(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_playcid(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_playcid(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_playcid(int search_for, out int sz);

		/// <summary>
		/// Int passthrough to native code through Ptr.
		/// </summary>
		public int playcid
		{
			get { return get_Wvoicemail_playcid(Ptr); }
			set { set_Wvoicemail_playcid(Ptr, value); }
		}

		/// <summary>
		/// Zero pointer maps to null; any other pointer is wrapped.
		/// </summary>
		public static Wvoicemail create_by_playcid(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_playcid(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		public static Wvoicemail[] get_by_playcid(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_playcid(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_readmsgdt(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_readmsgdt(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_readmsgdt(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_readmsgdt(int search_for, out int sz);

		/// <summary>
		/// Int passthrough; neither save nor reset affects it.
		/// </summary>
		public int readmsgdt
		{
			get { return get_Wvoicemail_readmsgdt(Ptr); }
			set { set_Wvoicemail_readmsgdt(Ptr, value); }
		}

		/// <summary>
		/// Zero pointer maps to null; any other pointer is wrapped.
		/// </summary>
		public static Wvoicemail create_by_readmsgdt(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_readmsgdt(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		public static Wvoicemail[] get_by_readmsgdt(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_readmsgdt(data, out sz);  });
		}

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int get_Wvoicemail_use24hours(IntPtr obj);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern void set_Wvoicemail_use24hours(IntPtr obj, int data);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr construct_Wvoicemail_by_use24hours(int search_for);

		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern IntPtr get_Wvoicemail_by_use24hours(int search_for, out int sz);

		/// <summary>
		/// Int passthrough to native code through Ptr.
		/// </summary>
		public int use24hours
		{
			get { return get_Wvoicemail_use24hours(Ptr); }
			set { set_Wvoicemail_use24hours(Ptr, value); }
		}

		public static Wvoicemail create_by_use24hours(int data)
		{
			IntPtr _res = construct_Wvoicemail_by_use24hours(data);
			
			if (_res == IntPtr.Zero)
			{
				return null;
			}
			
			return new Wvoicemail(_res);
		}

		/// <summary>
		/// Array of wrappers from the native search, built through CreateFromIntPtrArray.
		/// </summary>
		public static Wvoicemail[] get_by_use24hours(int data)
		{
            return CreateFromIntPtrArray((out int sz) => { return get_Wvoicemail_by_use24hours(data, out sz);  });
		}

		/// <summary>
		/// Builds the reader and writer pair for fkiduser. The reader turns a zero native pointer
		/// into null and any other pointer into a new Wusers. The writer turns null into
		/// IntPtr.Zero and otherwise hands over the user's Ptr. Both read this object's Ptr when
		/// called, not when built.
		/// </summary>
		private void InitLazyReaders()
		{
			_fkiduser = new LazyEx<Wusers>
				(
					() =>
					{
						IntPtr _res = get_Wvoicemail_fkiduser(Ptr);
						
						if (_res == IntPtr.Zero)
						{
							return null;
						}
						
						return new Wusers(_res);
					},
					(value) => { set_Wvoicemail_fkiduser(Ptr, value == null ? IntPtr.Zero : value.Ptr); }
				);
		}

		/// <summary>
		/// Forwards the fkiduser link with SaveNoReset; the other columns are already written by
		/// their setters. The flag test sits before the try, so a call made while the flag is set
		/// returns without running the finally. The flag that the outer call set therefore stays in
		/// place until that call finishes.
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
					_fkiduser.SaveNoReset();
				}
			}
			finally
			{
				recursion_protect = false;
			}
		}

		/// <summary>
		/// Same guard as save, but it calls Reset on the fkiduser link; the int and string columns
		/// hold no managed state to reset.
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
					_fkiduser.Reset();
				}
			}
			finally
			{
				// Clearing the flag in finally means an exception from Reset does not leave later
				// save or reset calls returning early.
				recursion_protect = false;
			}
		}
	};
	#endregion
}
