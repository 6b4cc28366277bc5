/*
 * Owns a native parameter-list holder handle, creating one through ParamListHolder unless given
 * one, and destroys it on Dispose or finalization.
 */
using System;
namespace SOLLAVEX.Configuration.Interop
{
    class ParamListHolderPtr:IDisposable
    {
        private IntPtr myHolderPtr = IntPtr.Zero;
        public ParamListHolderPtr() { myHolderPtr = ParamListHolder.construct_WParamListHolder(null); }
        /// <summary>
        /// The given handle is adopted, so disposing this wrapper destroys it.
        /// </summary>
        public ParamListHolderPtr(IntPtr wholder) { myHolderPtr = wholder; }
        public void Dispose()
        {
            if (myHolderPtr != IntPtr.Zero)
            {
                ParamListHolder.destruct_WParamListHolder(myHolderPtr);
                // Zeroing the handle makes later Dispose calls, including the finalizer's, do
                // nothing.
                myHolderPtr = IntPtr.Zero;
            }

        }

        public IntPtr NativePtr { get { return myHolderPtr; } }

        ~ParamListHolderPtr() { Dispose(); }
    }
}
