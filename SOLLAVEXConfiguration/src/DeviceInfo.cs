/*
 * Read-only view of a detected device record that returns its MAC, IP address, user agent,
 * parameters and detection time, and can delete that record through a delete batch.
 */
using System;
using SOLLAVEX.Configuration.Interop;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace SOLLAVEX.Configuration
{
    public class DeviceInfo : IDisposable
    {
        SOLLAVEX.Configuration.Interop.Wdevinfo _myObj;
        internal DeviceInfo(SOLLAVEX.Configuration.Interop.Wdevinfo myObj)
        {
            _myObj = myObj;
        }

        public override string ToString()
        {
            return string.Format("DeviceInfo: MAC={0} IP={1} UA={2} Param={3} Time={4}", MAC, NetworkAddress, UserAgent, Parameters, DetectedAt);
        }

        public void Delete()
        {
            // The empty using body only opens the delete batch and then disposes it, so nothing
            // else runs while the batch is open.
            using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj)) { }
        }

        void System.IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// Utility.StringToDateTime converts the stored timestamp string again on every read.
        /// </summary>
        public DateTime DetectedAt { get { return Utility.StringToDateTime(_myObj.devinfotimestamp); } }
        public string Parameters { get { return _myObj.deviceparameters; } }
        public string UserAgent { get { return _myObj.deviceuseragent; } }
        public string NetworkAddress { get { return _myObj.deviceip; } }
        public string MAC { get { return _myObj.devicemac; } }
    }
}
