/*
 * Wraps one native extension record from the tcxpscom_native library in a managed object and
 * exposes its columns and links as properties. The static constructor gives the generic base
 * WbaseT<Wextension> this type's native lifecycle entry points. Every constructor then builds nine
 * LazyEx holders, each of which reads linked records or child lists from native code and writes
 * them back through native setters. Int and string columns skip those holders and call native code
 * on each get and set. The save, delete and reset overrides walk the holders in fixed orders under
 * the recursion_protect flag, and two batch hooks forward an updater to child records.
 */
using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
/// <summary>
/// Deriving from WbaseT&lt;Wextension&gt; gives this class its own copy of the base's static
/// delegate fields, because each closed generic type keeps separate statics. The static constructor
/// below fills that copy, so other W types that share the base cannot overwrite these entry points.
/// </summary>
internal class Wextension : WbaseT<Wextension>
{
        /// <summary>
        /// Each import binds by entry-point name with Cdecl. A name that does not match a native
        /// export fails at the first call with EntryPointNotFoundException, not at build time.
        /// construct_Wextension builds a native record from a ParamListHolder and returns its
        /// pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension(SOLLAVEX.Configuration.Interop.ParamListHolder original_data);

        /// <summary>
        /// Takes an int ID and returns a record pointer. It is handed to the base as
        /// _construct_by_ID.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_ID(int ID);

        /// <summary>
        /// Returns an array pointer and writes its length into sz, because a bare pointer carries
        /// no length. It is handed to the base as _get_all, with ReleaseArray_Wextension as the
        /// matching _release_ptr_array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_all(out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wextension(System.IntPtr add);

        /// <summary>
        /// destruct_Wextension and get_Wextension_ID both work on an existing native pointer. They
        /// become the base's _destruct and _get_ID.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void destruct_Wextension(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_ID(System.IntPtr obj);

        /// <summary>
        /// These bool results use the default P/Invoke marshalling, a 4-byte Win32 BOOL, so the
        /// native return value must be int-sized. A one-byte native bool would need
        /// MarshalAs(UnmanagedType.I1) instead.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool save_batch_Wextension(System.IntPtr obj, System.IntPtr updateList);

        /// <summary>
        /// Batch delete takes the record pointer plus the updateList pointer that the base
        /// supplies. It has the same shape as save_batch_Wextension above.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool delete_batch_Wextension(System.IntPtr obj, System.IntPtr updateList);

        /// <summary>
        /// refresh_Wextension needs only the record pointer. reload_Wextension also takes an int
        /// id, and it is handed to the base as _reload.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool refresh_Wextension(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool reload_Wextension(System.IntPtr obj, int id);

        /// <summary>
        /// The three batch-result imports work on an updateResult pointer. reload_batch_Wextension
        /// takes only that result, get_id_from_batch_Wextension extracts an int from it, and
        /// reload_Wextension_from_batch applies it to a given record pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool reload_batch_Wextension(System.IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_id_from_batch_Wextension(System.IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern bool reload_Wextension_from_batch(System.IntPtr obj, System.IntPtr updateResult);

        /// <summary>
        /// Runs before this extension is upserted in a batch. For the
        /// _list_fwdprofile_fkidextension and _list_extdevice_fkidextension holders, it passes the
        /// same WBatchUpdater to each element's apply_changes. The extensionforward and users lists
        /// and the five single links are not visited here.
        /// </summary>
        internal override void before_batch_upsert(PhoneSystem.WBatchUpdater update)
        {
            // Either flag is enough. A holder whose IsValueCreated is true but whose
            // IsValueChanged is false still has apply_changes called on every element. A holder
            // with both flags false is skipped, so its Value is never read here.
            if (_list_fwdprofile_fkidextension.IsValueChanged || _list_fwdprofile_fkidextension.IsValueCreated)
            {
                // Elements are visited in array order, and each receives the same updater
                // instance. Any changes the elements queue therefore land in one batch together
                // with this record's own changes.
                foreach(var v in _list_fwdprofile_fkidextension.Value) 
                {
                    v.apply_changes( update );
                }
            }
            // Same rule for the device list. With IsValueChanged true and a two-element Value,
            // apply_changes runs twice, once per element, with the first element first.
            if (_list_extdevice_fkidextension.IsValueChanged || _list_extdevice_fkidextension.IsValueCreated)
            {
                foreach(var v in _list_extdevice_fkidextension.Value) 
                {
                    v.apply_changes( update );
                }
            }
        }

        /// <summary>
        /// Runs before this record is deleted in a batch. It forwards before_batch_delete, with the
        /// same updater, to each entry of the forwarding-profile list. Only that one list is
        /// visited.
        /// </summary>
        internal override void before_batch_delete(PhoneSystem.WBatchUpdater wBatchUpdater)
        {
            // This iterates Original, not Value. An array assigned through
            // list_fwdprofile_fkidextension but not yet written does not decide which children get
            // the hook.
            foreach (var v in _list_fwdprofile_fkidextension.Original)
            {
                v.before_batch_delete( wBatchUpdater );
            }
        }
        /// <summary>
        /// All four child lists use one pattern. The get_ import writes a count to sz and returns
        /// an array pointer. The set_ import takes an array of element pointers with its length,
        /// and a ReleaseArray_ import is named after the element type.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_list_extdevice_fkidextension(System.IntPtr obj, out int sz);

        /// <summary>
        /// The managed IntPtr[] is marshalled as a native pointer array for the length of the call
        /// only. sz must equal its length, and the writers in InitLazyReaders pass null with sz 0
        /// when the list is null.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_list_extdevice_fkidextension(System.IntPtr obj, System.IntPtr[] data, int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wextdevice(System.IntPtr data);
        /// <summary>
        /// Same get/set/release trio for the Wextensionforward children. The list is read through
        /// list_extensionforward_fkidextension.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_list_extensionforward_fkidextension(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_list_extensionforward_fkidextension(System.IntPtr obj, System.IntPtr[] data, int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wextensionforward(System.IntPtr data);
        /// <summary>
        /// Same trio for the Wfwdprofile children. It backs the list used by both batch hooks.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_list_fwdprofile_fkidextension(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_list_fwdprofile_fkidextension(System.IntPtr obj, System.IntPtr[] data, int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wfwdprofile(System.IntPtr data);
        /// <summary>
        /// Same trio for the Wusers children. It is the last list that save(), delete() and reset()
        /// process.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_list_users_fkidextension(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_list_users_fkidextension(System.IntPtr obj, System.IntPtr[] data, int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseArray_Wusers(System.IntPtr data);
        /// <summary>
        /// Single-link imports. get_ returns a native pointer, where zero means no linked record.
        /// set_ takes a pointer, and the lazy writers pass IntPtr.Zero to clear the link.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_currentprofile(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_currentprofile(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// Reverse lookup: takes the linked record's int ID and returns an array of extension
        /// pointers with its length in sz.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_currentprofile(int ID, out int sz);
        /// <summary>
        /// The currentprofileoverride link uses the same get/set/reverse-lookup trio as
        /// currentprofile.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_currentprofileoverride(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_currentprofileoverride(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_currentprofileoverride(int ID, out int sz);
        /// <summary>
        /// The fallbackprofile link uses the same trio. Its target type is again Wfwdprofile.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_fallbackprofile(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_fallbackprofile(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_fallbackprofile(int ID, out int sz);
        /// <summary>
        /// The fkiddn link points to a Wdn, unlike the other four single links, which all point to
        /// a Wfwdprofile.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_fkiddn(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_fkiddn(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_fkiddn(int ID, out int sz);
        /// <summary>
        /// The overrideprofile link uses the same trio. It is the first holder that save() and
        /// reset() visit.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_overrideprofile(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_overrideprofile(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_overrideprofile(int ID, out int sz);
        /// <summary>
        /// Each int column has four imports. get_ and set_ move the int. construct_Wextension_by_
        /// looks up one record by value, and the C# side treats a zero result as no record.
        /// get_Wextension_by_ returns an array pointer with its length in sz.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_accconfig(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_accconfig(System.IntPtr obj, int data);

        /// <summary>
        /// Single-record lookup by accconfig. It is called only from create_by_accconfig.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_accconfig(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_accconfig(int search_for, out int sz);
        /// <summary>
        /// Int column accstatus, with the same four-import shape as accconfig.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_accstatus(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_accstatus(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_accstatus(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_accstatus(int search_for, out int sz);
        /// <summary>
        /// String getters return a pointer and write a length into sz. The property decodes both
        /// with NativeUTF8String.fromUTF8. The string setter takes a raw pointer that the property
        /// fills from a NativeUTF8String holder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_authid(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_authid(System.IntPtr obj, System.IntPtr data);

        /// <summary>
        /// String lookups marshal search_for as LPStr, which the runtime converts with its ANSI
        /// rules (the system code page on Windows). The property setters go through
        /// NativeUTF8String instead. Text outside ASCII can therefore be encoded differently on the
        /// two paths.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_authid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_authid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// authpswd uses the same string shape as authid: a getter with a length, a setter taking a
        /// UTF-8 pointer, and two LPStr lookups.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_authpswd(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_authpswd(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_authpswd([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_authpswd([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// busydetection uses the int shape. The following int columns up to noanswtimeout repeat
        /// the same four imports.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_busydetection(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_busydetection(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_busydetection(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_busydetection(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_castatus(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_castatus(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_castatus(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_castatus(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_enabled(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_enabled(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_enabled(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_enabled(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_hidepresence(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_hidepresence(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_hidepresence(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_hidepresence(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_isbindtoms(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_isbindtoms(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_isbindtoms(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_isbindtoms(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_isinternal(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_isinternal(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_isinternal(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_isinternal(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_issupportreinvite(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_issupportreinvite(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_issupportreinvite(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_issupportreinvite(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_issupportreplaces(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_issupportreplaces(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_issupportreplaces(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_issupportreplaces(int search_for, out int sz);
        /// <summary>
        /// noanswtimeout is an int column like the others. No unit or range is enforced on this
        /// side.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_noanswtimeout(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_noanswtimeout(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_noanswtimeout(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_noanswtimeout(int search_for, out int sz);
        /// <summary>
        /// outcid is a string column with the same four imports as authid.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_outcid(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_outcid(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_outcid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_outcid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// overrideexpiresat also travels as a string in both directions. This class does not parse
        /// it into a date or time type.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_overrideexpiresat(System.IntPtr obj, out int sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_overrideexpiresat(System.IntPtr obj, System.IntPtr data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_overrideexpiresat([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_overrideexpiresat([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string search_for, out int sz);
        /// <summary>
        /// qstatus, recrdin, recrdout and use_srtp finish the int columns with the same four-import
        /// shape.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_qstatus(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_qstatus(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_qstatus(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_qstatus(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_recrdin(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_recrdin(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_recrdin(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_recrdin(int search_for, out int sz);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_recrdout(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_recrdout(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_recrdout(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_recrdout(int search_for, out int sz);
        /// <summary>
        /// use_srtp is the last int column; its imports match accconfig's.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int get_Wextension_use_srtp(System.IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void set_Wextension_use_srtp(System.IntPtr obj, int data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr construct_Wextension_by_use_srtp(int search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern System.IntPtr get_Wextension_by_use_srtp(int search_for, out int sz);

        /// <summary>
        /// Holders for the four child lists. InitLazyReaders creates them, so they are null until a
        /// constructor has called it, and any property access before then throws
        /// NullReferenceException.
        /// </summary>
        private LazyEx<Wextdevice[]> _list_extdevice_fkidextension;
        private LazyEx<Wextensionforward[]> _list_extensionforward_fkidextension;
        private LazyEx<Wfwdprofile[]> _list_fwdprofile_fkidextension;
        private LazyEx<Wusers[]> _list_users_fkidextension;
        /// <summary>
        /// Holders for the five single links. A null Value stands for a native zero pointer, both
        /// when reading and when writing.
        /// </summary>
        private LazyEx<Wfwdprofile> _currentprofile;
        private LazyEx<Wfwdprofile> _currentprofileoverride;
        private LazyEx<Wfwdprofile> _fallbackprofile;
        private LazyEx<Wdn> _fkiddn;
        private LazyEx<Wfwdprofile> _overrideprofile;
        /// <summary>
        /// Runs once, before the first instance is created or any static member declared in
        /// Wextension is used. It points the base's per-type delegates at this type's native
        /// functions. Static members inherited from WbaseT&lt;Wextension&gt; belong to the base
        /// type, so touching only those does not by itself run this constructor.
        /// </summary>
        static Wextension()
        {
            // Each assignment is a method-group conversion. The import's signature must match the
            // base's delegate type for that field, or this line fails to compile.
            _construct = construct_Wextension;
            _construct_by_ID = construct_Wextension_by_ID;
            _get_all = get_Wextension_all;
            _release_ptr_array = ReleaseArray_Wextension;
            _destruct = destruct_Wextension;
            _get_ID = get_Wextension_ID;
            _save_batch = save_batch_Wextension;
            _delete_batch = delete_batch_Wextension;
            _refresh = refresh_Wextension;
            _reload = reload_Wextension;
            // The three batch-result delegates are assigned last. They pair with _save_batch and
            // _delete_batch for batch updates.
            _get_id_from_batch = get_id_from_batch_Wextension;
            _reload_from_batch = reload_Wextension_from_batch;
            _reload_batch = reload_batch_Wextension;
        }

        /// <summary>
        /// Calls the base's parameterless constructor, then builds the lazy holders. Any native
        /// object backing Ptr in this case comes from the base.
        /// </summary>
        public Wextension() : base()
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Wraps an existing native pointer. It is used by the create_by_ helpers and the
        /// ParamListHolder constructor. It is internal, so code outside the assembly cannot build a
        /// wrapper from a raw pointer this way.
        /// </summary>
        internal Wextension(System.IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }

        /// <summary>
        /// Chains to the pointer constructor, so InitLazyReaders runs exactly once. The native
        /// record is built from original_data before the base sees it. A zero pointer from
        /// construct_Wextension goes straight to the base, whereas the create_by_ helpers turn zero
        /// into null.
        /// </summary>
        public Wextension(SOLLAVEX.Configuration.Interop.ParamListHolder original_data) : this(construct_Wextension(original_data))
        {
        }
    
        /// <summary>
        /// Unlike the int and string properties, this property goes through a LazyEx holder instead
        /// of calling native code directly. The reader and writer it uses are built in
        /// InitLazyReaders.
        /// </summary>
        public Wextdevice[] list_extdevice_fkidextension {
            get {
                return _list_extdevice_fkidextension.Value;
            }
            set {
                _list_extdevice_fkidextension.Value = value;
            }
        }
        /// <summary>
        /// Backed by _list_extensionforward_fkidextension. Neither batch hook visits this list, but
        /// save(), delete() and reset() do.
        /// </summary>
        public Wextensionforward[] list_extensionforward_fkidextension {
            get {
                return _list_extensionforward_fkidextension.Value;
            }
            set {
                _list_extensionforward_fkidextension.Value = value;
            }
        }
        /// <summary>
        /// Backed by _list_fwdprofile_fkidextension. It is the only list used by both
        /// before_batch_upsert and before_batch_delete.
        /// </summary>
        public Wfwdprofile[] list_fwdprofile_fkidextension {
            get {
                return _list_fwdprofile_fkidextension.Value;
            }
            set {
                _list_fwdprofile_fkidextension.Value = value;
            }
        }
        /// <summary>
        /// Backed by _list_users_fkidextension. Assigning null leads its writer to send a null
        /// array with length 0.
        /// </summary>
        public Wusers[] list_users_fkidextension {
            get {
                return _list_users_fkidextension.Value;
            }
            set {
                _list_users_fkidextension.Value = value;
            }
        }

        /// <summary>
        /// A single link to a Wfwdprofile. A getter result of null means the native link pointer
        /// was zero.
        /// </summary>
        public Wfwdprofile currentprofile {
            get {
                return _currentprofile.Value;
            }
            set {
                _currentprofile.Value = value;
            }
        }
        /// <summary>
        /// Finds the extensions whose currentprofile is the given record by passing data.ID to
        /// native code. data must be non-null. The lambda adapts the two-argument import to the
        /// __get_array shape that CreateFromIntPtrArray accepts.
        /// </summary>
        public static Wextension[] get_by_currentprofile(Wfwdprofile data)
        {
            // The lambda captures data, so data.ID is read when CreateFromIntPtrArray invokes
            // wrap, not when wrap is created.
            __get_array wrap = (out int sz) => get_Wextension_by_currentprofile( data.ID, out sz );
            return CreateFromIntPtrArray(wrap);
        }
        /// <summary>
        /// Same holder pattern as currentprofile, for the override link.
        /// </summary>
        public Wfwdprofile currentprofileoverride {
            get {
                return _currentprofileoverride.Value;
            }
            set {
                _currentprofileoverride.Value = value;
            }
        }
        /// <summary>
        /// Reverse lookup by the override profile's ID. The same non-null rule for data applies.
        /// </summary>
        public static Wextension[] get_by_currentprofileoverride(Wfwdprofile data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_currentprofileoverride( data.ID, out sz );
            return CreateFromIntPtrArray(wrap);
        }
        /// <summary>
        /// The fallback link, held in its own LazyEx, so reading it does not affect the other
        /// profile links.
        /// </summary>
        public Wfwdprofile fallbackprofile {
            get {
                return _fallbackprofile.Value;
            }
            set {
                _fallbackprofile.Value = value;
            }
        }
        /// <summary>
        /// Reverse lookup on fallbackprofile through data.ID.
        /// </summary>
        public static Wextension[] get_by_fallbackprofile(Wfwdprofile data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_fallbackprofile( data.ID, out sz );
            return CreateFromIntPtrArray(wrap);
        }
        /// <summary>
        /// The only single link whose target is a Wdn. Its reader wraps a nonzero pointer in a new
        /// Wdn.
        /// </summary>
        public Wdn fkiddn {
            get {
                return _fkiddn.Value;
            }
            set {
                _fkiddn.Value = value;
            }
        }
        /// <summary>
        /// Takes a Wdn rather than a Wfwdprofile. Only its ID crosses into native code.
        /// </summary>
        public static Wextension[] get_by_fkiddn(Wdn data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_fkiddn( data.ID, out sz );
            return CreateFromIntPtrArray(wrap);
        }
        /// <summary>
        /// The override link. save() and reset() process its holder first.
        /// </summary>
        public Wfwdprofile overrideprofile {
            get {
                return _overrideprofile.Value;
            }
            set {
                _overrideprofile.Value = value;
            }
        }
        /// <summary>
        /// Reverse lookup on overrideprofile. The result array comes from CreateFromIntPtrArray.
        /// </summary>
        public static Wextension[] get_by_overrideprofile(Wfwdprofile data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_overrideprofile( data.ID, out sz );
            return CreateFromIntPtrArray(wrap);
        }
        /// <summary>
        /// Read from the native object on every get and written immediately on every set through
        /// Ptr. Nothing is cached, so save() and reset() never touch this value.
        /// </summary>
        public int accconfig { 
            get { 
                return get_Wextension_accconfig(this.Ptr);
            }
            set { 
                set_Wextension_accconfig(this.Ptr, value);
            }
        }

        /// <summary>
        /// Returns the single match as a new wrapper, or null when native code returns IntPtr.Zero.
        /// For example, create_by_accconfig(5) with a zero result gives null, and any other pointer
        /// gives a Wextension built by the internal constructor.
        /// </summary>
        public static Wextension create_by_accconfig(int data)
        {
            var dobjPtr = construct_Wextension_by_accconfig(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        /// <summary>
        /// Unlike create_by_accconfig, which yields at most one wrapper, this returns the array
        /// that CreateFromIntPtrArray builds from every pointer the native side reports.
        /// </summary>
        public static Wextension[] get_by_accconfig(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_accconfig( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Another uncached int. Two gets in a row make two native calls, so a caller that needs
        /// one consistent value should read it once into a local.
        /// </summary>
        public int accstatus { 
            get { 
                return get_Wextension_accstatus(this.Ptr);
            }
            set { 
                set_Wextension_accstatus(this.Ptr, value);
            }
        }

        /// <summary>
        /// Same zero-to-null rule as create_by_accconfig, keyed on accstatus.
        /// </summary>
        public static Wextension create_by_accstatus(int data)
        {
            var dobjPtr = construct_Wextension_by_accstatus(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_accstatus(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_accstatus( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// The getter decodes the native buffer using the length written to str_size. The setter
        /// converts value into a native UTF-8 holder, and the using block disposes it once
        /// set_Wextension_authid returns. The native setter therefore has to copy the bytes rather
        /// than keep the pointer.
        /// </summary>
        public string authid { 
            get {
                int str_size;
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wextension_authid(this.Ptr, out str_size), str_size);
            }
            set { 
                using(var str_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value)) { 
                    set_Wextension_authid(this.Ptr, str_holder.UTF8Value);
                }
            }
        }

        /// <summary>
        /// The search string is marshalled by the runtime as LPStr, not through NativeUTF8String. A
        /// null result gives null.
        /// </summary>
        public static Wextension create_by_authid(string data)
        {
            var dobjPtr = construct_Wextension_by_authid(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        /// <summary>
        /// The array lookup marshals data as LPStr in the same way as create_by_authid.
        /// </summary>
        public static Wextension[] get_by_authid(string data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_authid( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Same getter and setter flow as authid. The holder is disposed right after
        /// set_Wextension_authpswd returns.
        /// </summary>
        public string authpswd { 
            get {
                int str_size;
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wextension_authpswd(this.Ptr, out str_size), str_size);
            }
            set { 
                using(var str_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value)) { 
                    set_Wextension_authpswd(this.Ptr, str_holder.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Single-record lookup by authpswd, with the zero-to-null rule.
        /// </summary>
        public static Wextension create_by_authpswd(string data)
        {
            var dobjPtr = construct_Wextension_by_authpswd(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_authpswd(string data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_authpswd( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Int column with no conversion: whatever int native code returns is passed through, and
        /// any int set is sent unchanged.
        /// </summary>
        public int busydetection { 
            get { 
                return get_Wextension_busydetection(this.Ptr);
            }
            set { 
                set_Wextension_busydetection(this.Ptr, value);
            }
        }

        public static Wextension create_by_busydetection(int data)
        {
            var dobjPtr = construct_Wextension_by_busydetection(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_busydetection(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_busydetection( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Same uncached int pattern as busydetection. No range check happens on this side.
        /// </summary>
        public int castatus { 
            get { 
                return get_Wextension_castatus(this.Ptr);
            }
            set { 
                set_Wextension_castatus(this.Ptr, value);
            }
        }

        public static Wextension create_by_castatus(int data)
        {
            var dobjPtr = construct_Wextension_by_castatus(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_castatus(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_castatus( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// enabled is exposed as an int, not a bool. Values other than 0 and 1 pass through
        /// unchanged in both directions.
        /// </summary>
        public int enabled { 
            get { 
                return get_Wextension_enabled(this.Ptr);
            }
            set { 
                set_Wextension_enabled(this.Ptr, value);
            }
        }

        public static Wextension create_by_enabled(int data)
        {
            var dobjPtr = construct_Wextension_by_enabled(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_enabled(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_enabled( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int. A set takes effect on the native object at once, independent of save().
        /// </summary>
        public int hidepresence { 
            get { 
                return get_Wextension_hidepresence(this.Ptr);
            }
            set { 
                set_Wextension_hidepresence(this.Ptr, value);
            }
        }

        public static Wextension create_by_hidepresence(int data)
        {
            var dobjPtr = construct_Wextension_by_hidepresence(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_hidepresence(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_hidepresence( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Same pattern. Setting it has no effect on any LazyEx holder, so a later reset() does not
        /// undo it.
        /// </summary>
        public int isbindtoms { 
            get { 
                return get_Wextension_isbindtoms(this.Ptr);
            }
            set { 
                set_Wextension_isbindtoms(this.Ptr, value);
            }
        }

        public static Wextension create_by_isbindtoms(int data)
        {
            var dobjPtr = construct_Wextension_by_isbindtoms(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_isbindtoms(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_isbindtoms( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int, with the same create_by_ and get_by_ helpers below.
        /// </summary>
        public int isinternal { 
            get { 
                return get_Wextension_isinternal(this.Ptr);
            }
            set { 
                set_Wextension_isinternal(this.Ptr, value);
            }
        }

        public static Wextension create_by_isinternal(int data)
        {
            var dobjPtr = construct_Wextension_by_isinternal(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_isinternal(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_isinternal( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int. Like enabled, it is exposed as an int and passed through unchanged.
        /// </summary>
        public int issupportreinvite { 
            get { 
                return get_Wextension_issupportreinvite(this.Ptr);
            }
            set { 
                set_Wextension_issupportreinvite(this.Ptr, value);
            }
        }

        public static Wextension create_by_issupportreinvite(int data)
        {
            var dobjPtr = construct_Wextension_by_issupportreinvite(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_issupportreinvite(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_issupportreinvite( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Same shape as issupportreinvite. Each access is one native call.
        /// </summary>
        public int issupportreplaces { 
            get { 
                return get_Wextension_issupportreplaces(this.Ptr);
            }
            set { 
                set_Wextension_issupportreplaces(this.Ptr, value);
            }
        }

        public static Wextension create_by_issupportreplaces(int data)
        {
            var dobjPtr = construct_Wextension_by_issupportreplaces(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_issupportreplaces(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_issupportreplaces( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Int column passed through unchanged. No unit or range is checked here.
        /// </summary>
        public int noanswtimeout { 
            get { 
                return get_Wextension_noanswtimeout(this.Ptr);
            }
            set { 
                set_Wextension_noanswtimeout(this.Ptr, value);
            }
        }

        public static Wextension create_by_noanswtimeout(int data)
        {
            var dobjPtr = construct_Wextension_by_noanswtimeout(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_noanswtimeout(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_noanswtimeout( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// String column with the same UTF-8 holder flow as authid. Its lookups below use LPStr
        /// marshalling.
        /// </summary>
        public string outcid { 
            get {
                int str_size;
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wextension_outcid(this.Ptr, out str_size), str_size);
            }
            set { 
                using(var str_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value)) { 
                    set_Wextension_outcid(this.Ptr, str_holder.UTF8Value);
                }
            }
        }

        public static Wextension create_by_outcid(string data)
        {
            var dobjPtr = construct_Wextension_by_outcid(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_outcid(string data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_outcid( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Kept as a string in both directions. Any date format is whatever native code stores.
        /// </summary>
        public string overrideexpiresat { 
            get {
                int str_size;
                return SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String.fromUTF8(get_Wextension_overrideexpiresat(this.Ptr, out str_size), str_size);
            }
            set { 
                using(var str_holder = new SOLLAVEX.Configuration.Interop.ParamListHolder.NativeUTF8String(value)) { 
                    set_Wextension_overrideexpiresat(this.Ptr, str_holder.UTF8Value);
                }
            }
        }

        /// <summary>
        /// Single-record lookup by the exact string passed in. No formatting is applied to data
        /// first.
        /// </summary>
        public static Wextension create_by_overrideexpiresat(string data)
        {
            var dobjPtr = construct_Wextension_by_overrideexpiresat(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_overrideexpiresat(string data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_overrideexpiresat( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int, written straight through Ptr.
        /// </summary>
        public int qstatus { 
            get { 
                return get_Wextension_qstatus(this.Ptr);
            }
            set { 
                set_Wextension_qstatus(this.Ptr, value);
            }
        }

        public static Wextension create_by_qstatus(int data)
        {
            var dobjPtr = construct_Wextension_by_qstatus(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_qstatus(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_qstatus( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int. recrdout below follows the same pattern.
        /// </summary>
        public int recrdin { 
            get { 
                return get_Wextension_recrdin(this.Ptr);
            }
            set { 
                set_Wextension_recrdin(this.Ptr, value);
            }
        }

        public static Wextension create_by_recrdin(int data)
        {
            var dobjPtr = construct_Wextension_by_recrdin(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_recrdin(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_recrdin( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Uncached int, with the usual create_by_ and get_by_ helpers.
        /// </summary>
        public int recrdout { 
            get { 
                return get_Wextension_recrdout(this.Ptr);
            }
            set { 
                set_Wextension_recrdout(this.Ptr, value);
            }
        }

        public static Wextension create_by_recrdout(int data)
        {
            var dobjPtr = construct_Wextension_by_recrdout(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        public static Wextension[] get_by_recrdout(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_recrdout( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Last int column. Like the others, it is not covered by save() or reset().
        /// </summary>
        public int use_srtp { 
            get { 
                return get_Wextension_use_srtp(this.Ptr);
            }
            set { 
                set_Wextension_use_srtp(this.Ptr, value);
            }
        }

        /// <summary>
        /// Zero-to-null rule as in create_by_accconfig.
        /// </summary>
        public static Wextension create_by_use_srtp(int data)
        {
            var dobjPtr = construct_Wextension_by_use_srtp(data);
            return dobjPtr != System.IntPtr.Zero ? new Wextension(dobjPtr) : null;
        }
        /// <summary>
        /// Final array lookup; data is captured by the wrapper lambda.
        /// </summary>
        public static Wextension[] get_by_use_srtp(int data)
        {
            __get_array wrap = (out int sz) => get_Wextension_by_use_srtp( data, out sz );
            return CreateFromIntPtrArray(wrap);
        }

        /// <summary>
        /// Builds each holder from a reader that fetches through this.Ptr and a writer that pushes
        /// a value back. The lambdas capture this and read Ptr when they run, not when they are
        /// built.
        /// </summary>
        private void InitLazyReaders()
        {
            // List writer. It saves every element first, then sends their pointers. For example, a
            // three-element array triggers three save() calls in order and then one native set
            // with three pointers and sz 3. A null value skips the saves and sends null with sz 0.
            _list_extdevice_fkidextension = new LazyEx<Wextdevice[]>(
                () => WbaseT<Wextdevice>.CreateFromIntPtrArray((out int sz) => get_Wextension_list_extdevice_fkidextension(this.Ptr, out sz)),
                value => { if( value != null ) { foreach(var v in value) { v.save(); } } set_Wextension_list_extdevice_fkidextension(this.Ptr, value != null ? value.Select( x => x.Ptr ).ToArray() : null,  value != null ? value.Length : 0); }
            );
            // Same reader and writer shape, for the Wextensionforward children.
            _list_extensionforward_fkidextension = new LazyEx<Wextensionforward[]>(
                () => WbaseT<Wextensionforward>.CreateFromIntPtrArray((out int sz) => get_Wextension_list_extensionforward_fkidextension(this.Ptr, out sz)),
                value => { if( value != null ) { foreach(var v in value) { v.save(); } } set_Wextension_list_extensionforward_fkidextension(this.Ptr, value != null ? value.Select( x => x.Ptr ).ToArray() : null,  value != null ? value.Length : 0); }
            );
            // Same shape, for the Wfwdprofile children. This is the list that the batch hooks
            // walk.
            _list_fwdprofile_fkidextension = new LazyEx<Wfwdprofile[]>(
                () => WbaseT<Wfwdprofile>.CreateFromIntPtrArray((out int sz) => get_Wextension_list_fwdprofile_fkidextension(this.Ptr, out sz)),
                value => { if( value != null ) { foreach(var v in value) { v.save(); } } set_Wextension_list_fwdprofile_fkidextension(this.Ptr, value != null ? value.Select( x => x.Ptr ).ToArray() : null,  value != null ? value.Length : 0); }
            );
            // Same shape, for the Wusers children.
            _list_users_fkidextension = new LazyEx<Wusers[]>(
                () => WbaseT<Wusers>.CreateFromIntPtrArray((out int sz) => get_Wextension_list_users_fkidextension(this.Ptr, out sz)),
                value => { if( value != null ) { foreach(var v in value) { v.save(); } } set_Wextension_list_users_fkidextension(this.Ptr, value != null ? value.Select( x => x.Ptr ).ToArray() : null,  value != null ? value.Length : 0); }
            );
            // Single-link reader: each run wraps a nonzero pointer in a new Wfwdprofile and
            // returns null for zero. The writer sends value.Ptr, or IntPtr.Zero for null, and does
            // not save the linked record first, unlike the list writers.
            _currentprofile = new LazyEx<Wfwdprofile> (
                () => { var ptr = get_Wextension_currentprofile(this.Ptr); return ptr != System.IntPtr.Zero ? new Wfwdprofile(ptr) : null; },
                value => set_Wextension_currentprofile(this.Ptr, value != null ? value.Ptr : System.IntPtr.Zero)
            );
            _currentprofileoverride = new LazyEx<Wfwdprofile> (
                () => { var ptr = get_Wextension_currentprofileoverride(this.Ptr); return ptr != System.IntPtr.Zero ? new Wfwdprofile(ptr) : null; },
                value => set_Wextension_currentprofileoverride(this.Ptr, value != null ? value.Ptr : System.IntPtr.Zero)
            );
            _fallbackprofile = new LazyEx<Wfwdprofile> (
                () => { var ptr = get_Wextension_fallbackprofile(this.Ptr); return ptr != System.IntPtr.Zero ? new Wfwdprofile(ptr) : null; },
                value => set_Wextension_fallbackprofile(this.Ptr, value != null ? value.Ptr : System.IntPtr.Zero)
            );
            // Same single-link shape, except the reader wraps the pointer in a Wdn.
            _fkiddn = new LazyEx<Wdn> (
                () => { var ptr = get_Wextension_fkiddn(this.Ptr); return ptr != System.IntPtr.Zero ? new Wdn(ptr) : null; },
                value => set_Wextension_fkiddn(this.Ptr, value != null ? value.Ptr : System.IntPtr.Zero)
            );
            _overrideprofile = new LazyEx<Wfwdprofile> (
                () => { var ptr = get_Wextension_overrideprofile(this.Ptr); return ptr != System.IntPtr.Zero ? new Wfwdprofile(ptr) : null; },
                value => set_Wextension_overrideprofile(this.Ptr, value != null ? value.Ptr : System.IntPtr.Zero)
            );
        }

        /// <summary>
        /// Writes the cached links back through each holder's SaveNoReset: the five single links
        /// first, then the four lists. The list writers call save() on child records, and the flag
        /// stops a cycle if any of those calls reaches this object again.
        /// </summary>
        public override void save()
        {
            // A nested call made while the flag is set does nothing and returns normally, so the
            // caller cannot tell it was skipped.
            if (recursion_protect)
                return;
            try {
                // The flag is set before any holder runs, so a re-entrant save(), delete() or
                // reset() on this object returns at once.
                recursion_protect = true;
                _overrideprofile.SaveNoReset();
                _fkiddn.SaveNoReset();
                _fallbackprofile.SaveNoReset();
                _currentprofileoverride.SaveNoReset();
                _currentprofile.SaveNoReset();
                // The lists are written after the single links. Each list writer saves its
                // elements before sending their pointers.
                _list_extdevice_fkidextension.SaveNoReset();
                _list_extensionforward_fkidextension.SaveNoReset();
                _list_fwdprofile_fkidextension.SaveNoReset();
                _list_users_fkidextension.SaveNoReset();
            } finally {
                // finally clears the flag even when a SaveNoReset throws. Without it, this object
                // would silently ignore every later save(), delete() and reset() call, since all
                // three check the same flag.
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Runs deletelist on the four child-list holders only. The five single links are not
        /// passed to it.
        /// </summary>
        public override void delete()
        {
            if (recursion_protect)
                return;
            try {
                recursion_protect = true;
                // The lists are processed in the same order as in save(), under the same recursion
                // guard.
                deletelist(_list_extdevice_fkidextension);
                deletelist(_list_extensionforward_fkidextension);
                deletelist(_list_fwdprofile_fkidextension);
                deletelist(_list_users_fkidextension);
            } finally {
                recursion_protect = false;
            }
        }

        /// <summary>
        /// Calls Reset on the same nine holders, in the same order as save(), under the same guard.
        /// Int and string properties have no cache here and are unaffected.
        /// </summary>
        public override void reset()
        {
            if (recursion_protect)
                return;
            try {
                recursion_protect = true;
                // The single links are reset first, then the lists, matching the order in save().
                _overrideprofile.Reset();
                _fkiddn.Reset();
                _fallbackprofile.Reset();
                _currentprofileoverride.Reset();
                _currentprofile.Reset();
                _list_extdevice_fkidextension.Reset();
                _list_extensionforward_fkidextension.Reset();
                _list_fwdprofile_fkidextension.Reset();
                _list_users_fkidextension.Reset();
            } finally {
                recursion_protect = false;
            }
        }

    }
}
