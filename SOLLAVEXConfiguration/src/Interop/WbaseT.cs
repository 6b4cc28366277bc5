/*
 * Wraps one native object pointer per instance and sends lookup, lifetime, reload and batch calls
 * through static delegates. The delegate fields are static on the closed generic type, so each
 * derived T has its own set, which T's static constructor fills in. verify makes that constructor
 * run by creating a throwaway T before any static call uses the delegates. Instances are made
 * through Activator and then handed a pointer. The native object is destroyed once, either by
 * Dispose or by the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;
using System.Collections.Generic;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// The constraint T : WbaseT&lt;T&gt;, new() lets static helpers create and return the concrete
    /// derived type. Activator needs a public parameterless constructor on T.
    /// </summary>
    internal class WbaseT<T> : Wbase, IDisposable where T : WbaseT<T>, new()
    { // Delegates

        protected delegate IntPtr createarrayfunc(out int sz);
        protected delegate IntPtr __construct(ParamListHolder plh);

        protected delegate IntPtr __construct_by_ID(int ID);

        protected delegate void __release_ptr_array(IntPtr arr);

        protected delegate IntPtr __get_array(out int sz);

        protected delegate void __destruct(IntPtr obj);

        protected delegate bool __save_batch(IntPtr obj, IntPtr list);

        protected delegate bool __delete_batch(IntPtr obj, IntPtr list);

        protected delegate bool __refresh(IntPtr obj);

        protected delegate bool __reload(IntPtr obj, int id);

        protected delegate bool __reload_batch(IntPtr updateResult);

        protected delegate int __get_id_from_batch(IntPtr updateResult);

        protected delegate bool __reload_from_batch(IntPtr obj, IntPtr updateResult);

        protected delegate int __get_ID(IntPtr obj);

        protected static __construct _construct;
        protected static __construct_by_ID _construct_by_ID;
        protected static __get_array _get_all;
        protected static __release_ptr_array _release_ptr_array;
        protected static __destruct _destruct;
        protected static __save_batch _save_batch;
        protected static __delete_batch _delete_batch;
        protected static __refresh _refresh;
        protected static __reload _reload;
        protected static __reload_batch _reload_batch;
        protected static __get_id_from_batch _get_id_from_batch;
        protected static __reload_from_batch _reload_from_batch;

        protected static __get_ID _get_ID;

        /// <summary>
        /// Caches the native ID. Zero means not fetched yet, so an object whose native ID is 0 is
        /// queried again on every read.
        /// </summary>
        private int myID;
        /// <summary>
        /// Set by derived save, delete and reset while they walk child lists, so a re-entrant call
        /// on the same object returns at once.
        /// </summary>
        protected bool recursion_protect;

        static WbaseT()
        {
        }

        private static void verify()
        {
            //If one of the delegates is null, we need to manually initialize that class
            if (_construct == null)
            {
                // The instance is discarded. Constructing it triggers T's static constructor,
                // which assigns every delegate before the caller uses them.
                var temp = Activator.CreateInstance<T>();
            }

            return;
        }

        internal WbaseT()
        {
        }

        /// <summary>
        /// Passing a null ParamListHolder asks the native side for a fresh object with no source
        /// data.
        /// </summary>
        protected override IntPtr NewNative() { return _construct(null); }

        internal WbaseT(IntPtr nativeObj)
            : this()
        {
            Ptr = nativeObj;
        }

        internal WbaseT(ParamListHolder plh)
            : this(_construct(plh))
        {
        }

        internal static T[] All
        {
            get
            {
                verify();
                return CreateFromIntPtrArray(_get_all);
            }
        }

        public int ID
        {
            get
            {
                if (myID != 0) return myID;
                // Caches the result of the first native read. refresh, reload and
                // reload_from_batch clear the cache because they can change the identity.
                return (myID = _get_ID(Ptr));
            }
        }

        /// <summary>
        /// Turns a native array of object pointers into managed wrappers. Each wrapper takes one
        /// pointer, and the native array itself is released afterwards.
        /// </summary>
        protected static T[] CreateFromIntPtrArray(__get_array getArr)
        {
            verify();
            var sz = 0;
            var arr = getArr(out sz);

            // A null array returns an empty result without calling the release function, so
            // nothing is freed in this case.
            if (arr == IntPtr.Zero)
            {
                return new T[0];
            }

            var lst = new T[sz];
            var ofs = 0;
            // Pointers are read at fixed strides. With 8-byte pointers and sz = 3, the offsets are
            // 0, 8 and 16.
            var itemSize = Marshal.SizeOf(typeof(IntPtr));
            for (int i = 0; i < sz; i++)
            {
                var item = Marshal.ReadIntPtr(arr, ofs);
                lst[i] = Activator.CreateInstance<T>();
                (lst[i] as WbaseT<T>).Ptr = item;
                ofs += itemSize;
            }

            // Only the outer array is released. The item pointers now belong to the wrappers,
            // which destroy them on Dispose or finalization.
            _release_ptr_array(arr);
            return lst;
        }

        public static T create_by_ID(int data)
        {
            verify();
            var ptr = _construct_by_ID(data);
            if (ptr != IntPtr.Zero)
            {
                var res = Activator.CreateInstance<T>();
                (res as WbaseT<T>).Ptr = ptr;
                return res;
            }
            // A zero pointer from the native lookup means no match, so callers get null rather
            // than an empty wrapper.
            return null;
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
            if (this.Ptr != IntPtr.Zero)
            {
                // The pointer is zeroed after destruction, so a second Dispose does nothing. The
                // finalizer is already suppressed, so it will not destroy the object again.
                _destruct(Ptr);
                Ptr = IntPtr.Zero;
            }
        }

        ~WbaseT()
        {
            if (Ptr != IntPtr.Zero)
            {
                _destruct(Ptr);
            }
        }

        /// <summary>
        /// Clears the lazy list and calls delete on each item of its original contents. The final
        /// Save commits the now-null list.
        /// </summary>
        protected void deletelist<U>(LazyEx<U[]> arr) where U : WbaseT<U>, new()
        {
            arr.Value = null;
            foreach (var item in arr.Original)
            {
                (item as Wbase).delete();
            }
            arr.Save();
        }

        internal virtual void before_batch_upsert(PhoneSystem.WBatchUpdater update)
        {
            //nothing by default
        }

        internal virtual void after_batch_upsert(PhoneSystem.WBatchUpdater wBatchUpdater)
        {
            //nothing by default
        }

        internal virtual void before_batch_delete(PhoneSystem.WBatchUpdater wBatchUpdater)
        {
            //nothing by default
        }

        internal virtual void after_batch_delete(PhoneSystem.WBatchUpdater update)
        {
            //nothing by default
        }

        public override void save()
        {
            //nothing by default
        }

        public override void delete()
        {
            //nothing by default
        }

        public override void reset()
        {
            //nothing by default
        }

        public override void apply_changes(PhoneSystem.WBatchUpdater update)
        {
            // Queues this object on the batch under its concrete type, so the updater can use T's
            // own batch hooks.
            update.Upsert<T>(this);
        }

        public override void apply_delete(PhoneSystem.WBatchUpdater update)
        {
            update.Delete<T>(this);
        }

        public override bool save_batch(IntPtr list)
        {
            return _save_batch(Ptr, list);
        }

        public override bool delete_batch(IntPtr list)
        {
            return _delete_batch(Ptr, list);
        }

        public bool refresh()
        {
            // Clears the cached ID and lets the derived reset discard loaded child lists before
            // the native object is re-read.
            myID = 0;
            reset();
            return _refresh(Ptr);
        }

        public bool reload(int id)
        {
            myID = 0;
            reset();
            return _reload(Ptr, id);
        }

        public virtual Dictionary<string, string> GetAllStringValues()
        {
            // Reads the native object's fields as a name/value map through the parameter-list
            // helper.
            return ParamListHolder.GetAllStringValuesUpdateWrapper(Ptr);
        }

        public static bool reload_batch(IntPtr batchResult)
        {
            verify();
            return _reload_batch(batchResult);
        }

        public static int get_id_from_batch(IntPtr batchResult)
        {
            verify();
            return _get_id_from_batch(batchResult);
        }

        public bool reload_from_batch(IntPtr res)
        {
            myID = 0;
            reset();
            return _reload_from_batch(Ptr, res);
        }

        /// <summary>
        /// An object with no ID yet gets a new empty native object, not a copy of its fields. A
        /// stored object is re-read by ID, so unsaved changes are not carried over.
        /// </summary>
        public T clone()
        {
            if (ID == 0)
            {
                var res = Activator.CreateInstance<T>();
                (res as WbaseT<T>).Ptr = _construct(null);
                return res;
            }
            else
            {
                var ptr = _construct_by_ID(ID);
                if (ptr != IntPtr.Zero)
                {
                    var res = Activator.CreateInstance<T>();
                    (res as WbaseT<T>).Ptr = ptr;
                    return res;
                }
            }
            // Reached only when the native lookup by ID returns a zero pointer.
            return null;
        }
    }
}
