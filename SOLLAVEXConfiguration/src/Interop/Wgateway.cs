using System;
using System.Linq;

namespace SOLLAVEX.Configuration.Interop
{
    /// <summary>
    /// Managed wrapper around one native gateway record. Every field read or write goes straight to
    /// the native object through Ptr, so nothing is cached here except the five linked lists. Those
    /// lists are loaded lazily, and only save, delete and reset act on them.
    /// </summary>
    class Wgateway : WbaseT<Wgateway>
    {
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway(ParamListHolder original_data);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_ID(Int32 ID);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_all(out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wgateway(IntPtr add); 

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void destruct_Wgateway(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_ID(IntPtr obj);

        /// <summary>
        /// Unicode applies only to string parameters. Both arguments here are raw pointers, so it
        /// has no effect on this call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool save_batch_Wgateway(IntPtr obj, IntPtr updateList);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool delete_batch_Wgateway(IntPtr obj, IntPtr updateList);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool refresh_Wgateway(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_Wgateway(IntPtr obj, Int32 id);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_batch_Wgateway(IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_id_from_batch_Wgateway(IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern bool reload_Wgateway_from_batch(IntPtr obj, IntPtr updateResult);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_list_codec2gateway_fkidgateway(IntPtr obj, out Int32 sz);

        /// <summary>
        /// Receives the full replacement set of links: a pointer array and its length. A null array
        /// with size 0 is passed when the list was set to null.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_list_codec2gateway_fkidgateway(IntPtr obj, IntPtr[] data, Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wcodec2gateway(IntPtr data);


        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_list_externalline_fkidgateway(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_list_externalline_fkidgateway(IntPtr obj, IntPtr[] data, Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wexternalline(IntPtr data);


        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_list_gatewaytplvalue_fkidgateway(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_list_gatewaytplvalue_fkidgateway(IntPtr obj, IntPtr[] data, Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wgatewaytplvalue(IntPtr data);


        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_list_gwpar2gateway_fkidgateway(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_list_gwpar2gateway_fkidgateway(IntPtr obj, IntPtr[] data, Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wgwpar2gateway(IntPtr data);


        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_list_provider_fkidgateway(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_list_provider_fkidgateway(IntPtr obj, IntPtr[] data, Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void ReleaseArray_Wprovider(IntPtr data);



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_callednumberin(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_callednumberin(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_callednumberin(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_callednumberin(Int32 search_for, out Int32 sz);

        /// <summary>
        /// Integer fields read and write the native object directly on each access, with no caching
        /// and no range check. Nothing reaches storage until the record itself is saved.
        /// </summary>
        public int callednumberin
        {
            get
            {
                return get_Wgateway_callednumberin(Ptr);
            }
            set
            {
                set_Wgateway_callednumberin(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when the native lookup yields IntPtr.Zero, that is when no gateway matches.
        /// Otherwise it returns the single record that the native side chose.
        /// </summary>
        public  static Wgateway create_by_callednumberin(Int32 data)
        {
            var obj = construct_Wgateway_by_callednumberin(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        /// <summary>
        /// Returns every gateway whose field equals the value. The native side returns a pointer
        /// array and a count, which CreateFromIntPtrArray turns into wrappers.
        /// </summary>
        public  static Wgateway[] get_by_callednumberin(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_callednumberin(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_calleridin(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_calleridin(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_calleridin(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_calleridin(Int32 search_for, out Int32 sz);

        public int calleridin
        {
            get
            {
                return get_Wgateway_calleridin(Ptr);
            }
            set
            {
                set_Wgateway_calleridin(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when the native lookup yields IntPtr.Zero.
        /// </summary>
        public  static Wgateway create_by_calleridin(Int32 data)
        {
            var obj = construct_Wgateway_by_calleridin(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        /// <summary>
        /// All matches, built from the native pointer array and its count.
        /// </summary>
        public  static Wgateway[] get_by_calleridin(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_calleridin(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_destnumberin(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_destnumberin(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_destnumberin(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_destnumberin(Int32 search_for, out Int32 sz);

        public int destnumberin
        {
            get
            {
                return get_Wgateway_destnumberin(Ptr);
            }
            set
            {
                set_Wgateway_destnumberin(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_destnumberin(Int32 data)
        {
            var obj = construct_Wgateway_by_destnumberin(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        /// <summary>
        /// All matches, built from the native pointer array and its count.
        /// </summary>
        public  static Wgateway[] get_by_destnumberin(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_destnumberin(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_destnumberin_reqlineuri(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_destnumberin_reqlineuri(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_destnumberin_reqlineuri(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_destnumberin_reqlineuri(Int32 search_for, out Int32 sz);

        public int destnumberin_reqlineuri
        {
            get
            {
                return get_Wgateway_destnumberin_reqlineuri(Ptr);
            }
            set
            {
                set_Wgateway_destnumberin_reqlineuri(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_destnumberin_reqlineuri(Int32 data)
        {
            var obj = construct_Wgateway_by_destnumberin_reqlineuri(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_destnumberin_reqlineuri(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_destnumberin_reqlineuri(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_destnumberin_rpid_called(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_destnumberin_rpid_called(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_destnumberin_rpid_called(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_destnumberin_rpid_called(Int32 search_for, out Int32 sz);

        public int destnumberin_rpid_called
        {
            get
            {
                return get_Wgateway_destnumberin_rpid_called(Ptr);
            }
            set
            {
                set_Wgateway_destnumberin_rpid_called(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_destnumberin_rpid_called(Int32 data)
        {
            var obj = construct_Wgateway_by_destnumberin_rpid_called(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_destnumberin_rpid_called(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_destnumberin_rpid_called(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_destnumberin_to(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_destnumberin_to(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_destnumberin_to(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_destnumberin_to(Int32 search_for, out Int32 sz);

        public int destnumberin_to
        {
            get
            {
                return get_Wgateway_destnumberin_to(Ptr);
            }
            set
            {
                set_Wgateway_destnumberin_to(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_destnumberin_to(Int32 data)
        {
            var obj = construct_Wgateway_by_destnumberin_to(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_destnumberin_to(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_destnumberin_to(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_gatewaytype(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_gatewaytype(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_gatewaytype(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_gatewaytype(Int32 search_for, out Int32 sz);

        public int gatewaytype
        {
            get
            {
                return get_Wgateway_gatewaytype(Ptr);
            }
            set
            {
                set_Wgateway_gatewaytype(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_gatewaytype(Int32 data)
        {
            var obj = construct_Wgateway_by_gatewaytype(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_gatewaytype(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_gatewaytype(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_host(IntPtr obj, out Int32 sz);

        /// <summary>
        /// Expects a pointer to a UTF-8 buffer owned by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_host(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_host(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_host(string search_for, out Int32 sz);

        /// <summary>
        /// The native getter returns a UTF-8 buffer and its length in bytes. fromUTF8 decodes
        /// exactly sz bytes, so the text does not depend on a terminator.
        /// </summary>
        public string host
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_host(Ptr, out sz);
                ;
                // sz is a byte count, not a character count. For example, a four-character name
                // with one two-byte character gives sz = 5.
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                // The UTF-8 copy lives only inside the using block and is released when the block
                // ends, after the native setter returns. The pointer is valid only for the
                // duration of that call.
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_host(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// The search string is marshalled by the runtime directly, not through NativeUTF8String as
        /// the setter does. Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_host(string data)
        {
            var obj = construct_Wgateway_by_host(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        /// <summary>
        /// All gateways whose host equals the value.
        /// </summary>
        public  static Wgateway[] get_by_host(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_host(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_invitewithreplace(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_invitewithreplace(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_invitewithreplace(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_invitewithreplace(Int32 search_for, out Int32 sz);

        public int invitewithreplace
        {
            get
            {
                return get_Wgateway_invitewithreplace(Ptr);
            }
            set
            {
                set_Wgateway_invitewithreplace(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_invitewithreplace(Int32 data)
        {
            var obj = construct_Wgateway_by_invitewithreplace(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_invitewithreplace(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_invitewithreplace(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_ipincontactreg(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_ipincontactreg(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_ipincontactreg(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_ipincontactreg(Int32 search_for, out Int32 sz);

        public int ipincontactreg
        {
            get
            {
                return get_Wgateway_ipincontactreg(Ptr);
            }
            set
            {
                set_Wgateway_ipincontactreg(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_ipincontactreg(Int32 data)
        {
            var obj = construct_Wgateway_by_ipincontactreg(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_ipincontactreg(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_ipincontactreg(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_isbindtoms(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_isbindtoms(IntPtr obj, Int32 data);
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_isbindtoms(Int32 search_for);
        
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_isbindtoms(Int32 search_for, out Int32 sz);
        
        public int isbindtoms
        {
			get
			{
				return get_Wgateway_isbindtoms(Ptr);
			}
			set
			{
				set_Wgateway_isbindtoms(Ptr, value);
			}
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_isbindtoms(Int32 data)
        {
            var obj = construct_Wgateway_by_isbindtoms(data);
			if (obj == IntPtr.Zero)
				return null;
			return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_isbindtoms(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_isbindtoms(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_isinternal(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_isinternal(IntPtr obj, Int32 data);
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_isinternal(Int32 search_for);
        
		[System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_isinternal(Int32 search_for, out Int32 sz);
        
        public int isinternal
        {
			get
			{
				return get_Wgateway_isinternal(Ptr);
			}
			set
			{
				set_Wgateway_isinternal(Ptr, value);
			}
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_isinternal(Int32 data)
        {
            var obj = construct_Wgateway_by_isinternal(data);
			if (obj == IntPtr.Zero)
				return null;
			return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_isinternal(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_isinternal(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_issupportlineselection(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_issupportlineselection(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_issupportlineselection(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_issupportlineselection(Int32 search_for, out Int32 sz);

        public int issupportlineselection
        {
            get
            {
                return get_Wgateway_issupportlineselection(Ptr);
            }
            set
            {
                set_Wgateway_issupportlineselection(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_issupportlineselection(Int32 data)
        {
            var obj = construct_Wgateway_by_issupportlineselection(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_issupportlineselection(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_issupportlineselection(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_issupportreinvite(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_issupportreinvite(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_issupportreinvite(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_issupportreinvite(Int32 search_for, out Int32 sz);

        public int issupportreinvite
        {
            get
            {
                return get_Wgateway_issupportreinvite(Ptr);
            }
            set
            {
                set_Wgateway_issupportreinvite(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_issupportreinvite(Int32 data)
        {
            var obj = construct_Wgateway_by_issupportreinvite(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_issupportreinvite(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_issupportreinvite(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_issupportreplaces(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_issupportreplaces(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_issupportreplaces(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_issupportreplaces(Int32 search_for, out Int32 sz);

        public int issupportreplaces
        {
            get
            {
                return get_Wgateway_issupportreplaces(Ptr);
            }
            set
            {
                set_Wgateway_issupportreplaces(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_issupportreplaces(Int32 data)
        {
            var obj = construct_Wgateway_by_issupportreplaces(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_issupportreplaces(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_issupportreplaces(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_lineidin(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_lineidin(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_lineidin(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_lineidin(Int32 search_for, out Int32 sz);

        public int lineidin
        {
            get
            {
                return get_Wgateway_lineidin(Ptr);
            }
            set
            {
                set_Wgateway_lineidin(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_lineidin(Int32 data)
        {
            var obj = construct_Wgateway_by_lineidin(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_lineidin(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_lineidin(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_linetype(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_linetype(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_linetype(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_linetype(Int32 search_for, out Int32 sz);

        public int linetype
        {
            get
            {
                return get_Wgateway_linetype(Ptr);
            }
            set
            {
                set_Wgateway_linetype(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_linetype(Int32 data)
        {
            var obj = construct_Wgateway_by_linetype(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_linetype(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_linetype(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_mathstrategy(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_mathstrategy(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_mathstrategy(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_mathstrategy(Int32 search_for, out Int32 sz);

        public int mathstrategy
        {
            get
            {
                return get_Wgateway_mathstrategy(Ptr);
            }
            set
            {
                set_Wgateway_mathstrategy(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_mathstrategy(Int32 data)
        {
            var obj = construct_Wgateway_by_mathstrategy(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_mathstrategy(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_mathstrategy(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_maxlines(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_maxlines(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_maxlines(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_maxlines(Int32 search_for, out Int32 sz);

        public int maxlines
        {
            get
            {
                return get_Wgateway_maxlines(Ptr);
            }
            set
            {
                set_Wgateway_maxlines(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_maxlines(Int32 data)
        {
            var obj = construct_Wgateway_by_maxlines(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_maxlines(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_maxlines(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_model(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_model(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_model(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_model(string search_for, out Int32 sz);

        /// <summary>
        /// Same as host: reads a length-prefixed UTF-8 buffer, and writes through a buffer released
        /// after the call.
        /// </summary>
        public string model
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_model(Ptr, out sz);
                ;
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_model(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_model(string data)
        {
            var obj = construct_Wgateway_by_model(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_model(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_model(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_name(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_name(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_name(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_name(string search_for, out Int32 sz);

        /// <summary>
        /// Same as host: reads a length-prefixed UTF-8 buffer, and writes through a buffer released
        /// after the call.
        /// </summary>
        public string name
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_name(Ptr, out sz);
                ;
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_name(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches. Use get_by_name when more than one gateway may share
        /// a name.
        /// </summary>
        public  static Wgateway create_by_name(string data)
        {
            var obj = construct_Wgateway_by_name(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_name(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_name(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_outcid(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_outcid(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_outcid(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_outcid(string search_for, out Int32 sz);

        /// <summary>
        /// Same as host: reads a length-prefixed UTF-8 buffer, and writes through a buffer released
        /// after the call.
        /// </summary>
        public string outcid
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_outcid(Ptr, out sz);
                ;
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_outcid(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_outcid(string data)
        {
            var obj = construct_Wgateway_by_outcid(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_outcid(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_outcid(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_port(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_port(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_port(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_port(Int32 search_for, out Int32 sz);

        /// <summary>
        /// Passed to native as a plain Int32 with no check here, so any value, including 0 or a
        /// negative number, is sent unchanged.
        /// </summary>
        public int port
        {
            get
            {
                return get_Wgateway_port(Ptr);
            }
            set
            {
                set_Wgateway_port(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_port(Int32 data)
        {
            var obj = construct_Wgateway_by_port(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_port(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_port(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_requireauthfor(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_requireauthfor(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_requireauthfor(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_requireauthfor(Int32 search_for, out Int32 sz);

        public int requireauthfor
        {
            get
            {
                return get_Wgateway_requireauthfor(Ptr);
            }
            set
            {
                set_Wgateway_requireauthfor(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_requireauthfor(Int32 data)
        {
            var obj = construct_Wgateway_by_requireauthfor(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_requireauthfor(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_requireauthfor(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_specregip(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_specregip(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_specregip(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_specregip(string search_for, out Int32 sz);

        /// <summary>
        /// Same as host: reads a length-prefixed UTF-8 buffer, and writes through a buffer released
        /// after the call.
        /// </summary>
        public string specregip
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_specregip(Ptr, out sz);
                ;
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_specregip(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_specregip(string data)
        {
            var obj = construct_Wgateway_by_specregip(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_specregip(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_specregip(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_toneset(IntPtr obj, out Int32 sz);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_toneset(IntPtr obj, IntPtr data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_toneset(string search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_toneset(string search_for, out Int32 sz);

        /// <summary>
        /// Same as host: reads a length-prefixed UTF-8 buffer, and writes through a buffer released
        /// after the call.
        /// </summary>
        public string toneset
        {
            get
            {
                Int32 sz = 0;
                IntPtr ptr_output = get_Wgateway_toneset(Ptr, out sz);
                ;
                return ParamListHolder.NativeUTF8String.fromUTF8(ptr_output, sz);
            }
            set
            {
                using(var v = new ParamListHolder.NativeUTF8String(value))
                    set_Wgateway_toneset(Ptr, v.UTF8Value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_toneset(string data)
        {
            var obj = construct_Wgateway_by_toneset(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_toneset(string data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_toneset(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_use_srtp(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_use_srtp(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_use_srtp(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_use_srtp(Int32 search_for, out Int32 sz);

        public int use_srtp
        {
            get
            {
                return get_Wgateway_use_srtp(Ptr);
            }
            set
            {
                set_Wgateway_use_srtp(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_use_srtp(Int32 data)
        {
            var obj = construct_Wgateway_by_use_srtp(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_use_srtp(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_use_srtp(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_usecontactfield(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_usecontactfield(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_usecontactfield(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_usecontactfield(Int32 search_for, out Int32 sz);

        public int usecontactfield
        {
            get
            {
                return get_Wgateway_usecontactfield(Ptr);
            }
            set
            {
                set_Wgateway_usecontactfield(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_usecontactfield(Int32 data)
        {
            var obj = construct_Wgateway_by_usecontactfield(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_usecontactfield(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_usecontactfield(data,out sz));
        }



        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern Int32 get_Wgateway_useipincontact(IntPtr obj);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void set_Wgateway_useipincontact(IntPtr obj, Int32 data);
        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr construct_Wgateway_by_useipincontact(Int32 search_for);

        [System.Runtime.InteropServices.DllImport("tcxpscom_native", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr get_Wgateway_by_useipincontact(Int32 search_for, out Int32 sz);

        public int useipincontact
        {
            get
            {
                return get_Wgateway_useipincontact(Ptr);
            }
            set
            {
                set_Wgateway_useipincontact(Ptr, value);
            }
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public  static Wgateway create_by_useipincontact(Int32 data)
        {
            var obj = construct_Wgateway_by_useipincontact(data);
            if (obj == IntPtr.Zero)
                return null;
            return new Wgateway(obj);
        }
        public  static Wgateway[] get_by_useipincontact(Int32 data)
        {
            return CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_by_useipincontact(data,out sz));
        }


        /// <summary>
        /// Holds the codec links of this gateway. It stays unloaded until it is first read.
        /// </summary>
        private LazyEx<Wcodec2gateway[]> _list_codec2gateway_fkidgateway;

        private LazyEx<Wexternalline[]> _list_externalline_fkidgateway;

        private LazyEx<Wgatewaytplvalue[]> _list_gatewaytplvalue_fkidgateway;

        private LazyEx<Wgwpar2gateway[]> _list_gwpar2gateway_fkidgateway;

        private LazyEx<Wprovider[]> _list_provider_fkidgateway;

        /// <summary>
        /// The base class calls the native library through these delegates. They must be assigned
        /// before any WbaseT&lt;Wgateway&gt; member that uses them runs. A static constructor
        /// guarantees that for the first use of this type.
        /// </summary>
        static Wgateway()
        {
            _construct = new __construct(construct_Wgateway);
            _construct_by_ID = new __construct_by_ID(construct_Wgateway_by_ID);
            _get_all = new __get_array(get_Wgateway_all);
            _release_ptr_array = new __release_ptr_array(ReleaseArray_Wgateway);
            _destruct = new __destruct(destruct_Wgateway);
            _get_ID = new __get_ID(get_Wgateway_ID);
            _save_batch = new __save_batch(save_batch_Wgateway);
            _delete_batch = new __delete_batch(delete_batch_Wgateway);
            _refresh = new __refresh(refresh_Wgateway);
            _reload = new __reload(reload_Wgateway);
            _get_id_from_batch = new __get_id_from_batch(get_id_from_batch_Wgateway);
            _reload_from_batch = new __reload_from_batch(reload_Wgateway_from_batch);
            _reload_batch = new __reload_batch(reload_batch_Wgateway);
        }
        /// <summary>
        /// A gateway built without a native pointer still needs its lazy readers. Without them,
        /// reading any linked list would dereference a null LazyEx.
        /// </summary>
        public Wgateway()
        {
            InitLazyReaders();
        }
        /// <summary>
        /// Wraps a native object that has already been constructed; the base stores the pointer as
        /// Ptr. This is the path every create_by_ factory and list loader takes, so it must also
        /// set up the lazy readers.
        /// </summary>
        internal Wgateway(IntPtr nativeObjPtr) : base(nativeObjPtr)
        {
            InitLazyReaders();
        }
        /// <summary>
        /// The native constructor may return IntPtr.Zero. That value is passed on to the pointer
        /// constructor unchecked, unlike the create_by_ factories, which return null for it.
        /// </summary>
        public Wgateway(ParamListHolder original_data) : this(construct_Wgateway(original_data))
        {
            
        }

        /// <summary>
        /// Reading loads the codec links from native on first access. Assigning stores the array in
        /// the LazyEx; the native link is only written when the list is saved.
        /// </summary>
        public Wcodec2gateway[] list_codec2gateway_fkidgateway
        {
            get
            {
                return _list_codec2gateway_fkidgateway.Value;
            }
            set
            {
                _list_codec2gateway_fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Reading loads on first access. An assigned array is written only when the list is saved.
        /// </summary>
        public Wexternalline[] list_externalline_fkidgateway
        {
            get
            {
                return _list_externalline_fkidgateway.Value;
            }
            set
            {
                _list_externalline_fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Reading loads on first access. An assigned array is written only when the list is saved.
        /// </summary>
        public Wgatewaytplvalue[] list_gatewaytplvalue_fkidgateway
        {
            get
            {
                return _list_gatewaytplvalue_fkidgateway.Value;
            }
            set
            {
                _list_gatewaytplvalue_fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Reading loads on first access. An assigned array is written only when the list is saved.
        /// </summary>
        public Wgwpar2gateway[] list_gwpar2gateway_fkidgateway
        {
            get
            {
                return _list_gwpar2gateway_fkidgateway.Value;
            }
            set
            {
                _list_gwpar2gateway_fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Reading loads on first access. An assigned array is written only when the list is saved.
        /// </summary>
        public Wprovider[] list_provider_fkidgateway
        {
            get
            {
                return _list_provider_fkidgateway.Value;
            }
            set
            {
                _list_provider_fkidgateway.Value = value;
            }
        }

        /// <summary>
        /// Each LazyEx pairs a loader with a writer. The loader asks the native side for the linked
        /// array, using this gateway's current Ptr, only when the list is first read. The writer
        /// runs when the list is saved.
        /// </summary>
        void InitLazyReaders()
        {
            // The writer saves every child before handing the pointer array to the native setter,
            // so each child is written out before the link is set. A null list is passed as a null
            // array with length 0, not as an empty managed array. The setter receives only
            // pointers: e.g. three codec links become an IntPtr[3] built from their Ptr values.
            _list_codec2gateway_fkidgateway = new LazyEx<Wcodec2gateway[]>(() => WbaseT<Wcodec2gateway>.CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_list_codec2gateway_fkidgateway(Ptr, out sz)), (value) => {if (value != null) foreach (var v in value) v.save(); set_Wgateway_list_codec2gateway_fkidgateway(Ptr, value==null?null:value.Select(x => x.Ptr).ToArray(), value==null?0:value.Length);});
            // Same load and write pattern as the codec links: children are saved first, then their
            // pointers are set on the gateway. A null value means a null array with size 0.
            _list_externalline_fkidgateway = new LazyEx<Wexternalline[]>(() => WbaseT<Wexternalline>.CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_list_externalline_fkidgateway(Ptr, out sz)), (value) => {if (value != null) foreach (var v in value) v.save(); set_Wgateway_list_externalline_fkidgateway(Ptr, value==null?null:value.Select(x => x.Ptr).ToArray(), value==null?0:value.Length);});
            // Same load and write pattern: template values are saved one by one before their
            // pointer array is passed to the native setter.
            _list_gatewaytplvalue_fkidgateway = new LazyEx<Wgatewaytplvalue[]>(() => WbaseT<Wgatewaytplvalue>.CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_list_gatewaytplvalue_fkidgateway(Ptr, out sz)), (value) => {if (value != null) foreach (var v in value) v.save(); set_Wgateway_list_gatewaytplvalue_fkidgateway(Ptr, value==null?null:value.Select(x => x.Ptr).ToArray(), value==null?0:value.Length);});
            // Same load and write pattern: parameter links are saved before their pointers are
            // set. A null value sends size 0.
            _list_gwpar2gateway_fkidgateway = new LazyEx<Wgwpar2gateway[]>(() => WbaseT<Wgwpar2gateway>.CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_list_gwpar2gateway_fkidgateway(Ptr, out sz)), (value) => {if (value != null) foreach (var v in value) v.save(); set_Wgateway_list_gwpar2gateway_fkidgateway(Ptr, value==null?null:value.Select(x => x.Ptr).ToArray(), value==null?0:value.Length);});
            // Same load and write pattern: providers are saved before their pointers are set. A
            // null value sends size 0.
            _list_provider_fkidgateway = new LazyEx<Wprovider[]>(() => WbaseT<Wprovider>.CreateFromIntPtrArray((out Int32 sz) => get_Wgateway_list_provider_fkidgateway(Ptr, out sz)), (value) => {if (value != null) foreach (var v in value) v.save(); set_Wgateway_list_provider_fkidgateway(Ptr, value==null?null:value.Select(x => x.Ptr).ToArray(), value==null?0:value.Length);});
        }

        /// <summary>
        /// Writes the five linked lists through their writers in a fixed order. The codec links
        /// come first and the providers last. Fields set through the scalar and string properties
        /// go straight to native memory when assigned, not here.
        /// </summary>
        public override void save()
        {
            if (recursion_protect)
                return;
            try
            {
                // Children saved below may lead back into save on this gateway. While the flag is
                // set, such a nested call returns at once instead of saving the lists again.
                recursion_protect = true;
                // SaveNoReset writes the list but keeps the loaded value, so the list is not
                // fetched from native again after a save.
                _list_codec2gateway_fkidgateway.SaveNoReset();
                _list_externalline_fkidgateway.SaveNoReset();
                _list_gatewaytplvalue_fkidgateway.SaveNoReset();
                _list_gwpar2gateway_fkidgateway.SaveNoReset();
                _list_provider_fkidgateway.SaveNoReset();
            }
            finally
            {
                // Runs on every exit, including any exception from a child save, so the flag
                // never stays set after this call.
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Deletes the linked lists through deletelist in the same fixed order as save. The same
        /// re-entry guard keeps a child's delete from starting this one again.
        /// </summary>
        public override void delete()
        {
            if (recursion_protect)
                return;
            try
            {
                // While the flag is set, a nested delete reached through a child returns without
                // touching the lists.
                recursion_protect = true;
                deletelist(_list_codec2gateway_fkidgateway);
                deletelist(_list_externalline_fkidgateway);
                deletelist(_list_gatewaytplvalue_fkidgateway);
                deletelist(_list_gwpar2gateway_fkidgateway);
                deletelist(_list_provider_fkidgateway);
            }
            finally
            {
                // Cleared on every exit, including exceptions from deletelist, so a failed delete
                // does not block later calls.
                recursion_protect = false;
            }
        }
        /// <summary>
        /// Drops the loaded values of the five linked lists, so the next read fetches them from
        /// native again. Unsaved list assignments are discarded.
        /// </summary>
        public override void reset()
        {
            if (recursion_protect)
                return;
            try
            {
                // While the flag is set, a nested reset returns at once.
                recursion_protect = true;
                _list_codec2gateway_fkidgateway.Reset();
                _list_externalline_fkidgateway.Reset();
                _list_gatewaytplvalue_fkidgateway.Reset();
                _list_gwpar2gateway_fkidgateway.Reset();
                _list_provider_fkidgateway.Reset();
            }
            finally
            {
                // Cleared on every exit so a later reset can run.
                recursion_protect = false;
            }
        }
    }
}
