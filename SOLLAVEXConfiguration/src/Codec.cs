/*
 * Wraps a native codec record, exposing its name, RFC name, sampling rate and visibility as
 * read/write properties, and lists the gateways linked to it through codec-to-gateway link
 * records. Save and Delete each run inside a PhoneSystem.WBatchUpdater batch and reset the root's
 * codecs while that batch is still open. BuildWcodec2Gateway produces the link records that tie
 * this codec to a gateway with a priority.
 */
using System;
using System.Linq;
using SOLLAVEX.Configuration.Interop;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace SOLLAVEX.Configuration
{
    public class Codec:
        IDisposable
    {
        SOLLAVEX.Configuration.Interop.Wcodec _myObj;
        internal Codec(SOLLAVEX.Configuration.Interop.Wcodec myObj)
        {
            _myObj = myObj;
        }

        internal static Codec CreateNew()
        {
            return new Codec(new Wcodec(null));
        }

        public bool Refresh()
        {
            return _myObj.refresh();
        }

        /// <summary>
        /// Inside the save batch, the codec and all codec-to-gateway links are reloaded from the
        /// batch before ResetCodecs runs, and all three steps finish before the batch is disposed.
        /// </summary>
        public void Save()
        {
            using (var br = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
            {
                br.ReloadFromBatch(_myObj);
                br.ReloadAllInBatch<Wcodec2gateway>();
                PhoneSystem.Root.ResetCodecs();
            }
        }

        public void Delete()
        {
            using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
            {
                PhoneSystem.Root.ResetCodecs();
            }
        }

        public override string ToString()
        {
            // Gives, for example, "Name: RFCName 8000" for a codec whose sampling rate is 8000.
            return string.Format("{0}: {1} {2}", Name, RFCName, SamplingRate.ToString());
        }

        void System.IDisposable.Dispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        /// <summary>
        /// Builds a new array on every read by passing each link's gateway record to
        /// Gateway.BuildEntity.
        /// </summary>
        public Gateway[] Gateways { get { return _myObj.list_codec2gateway_fkidcodec.Select(x => Gateway.BuildEntity(x.fkidgateway)).ToArray(); } }
        public int SamplingRate { get { return _myObj.samplingrate; } set { _myObj.samplingrate = value; } }
        public string RFCName { get { return _myObj.codecrfcname; } set { _myObj.codecrfcname = value; } }
        public string Name { get { return _myObj.codecname; } set { _myObj.codecname = value; } }
        public int Visibility { get { return _myObj.visibility; } set { _myObj.visibility = value; } }

        /// <summary>
        /// Uses the caller's current priority and then increments it through the ref, so calls that
        /// share one counter starting at 0 get priorities 0, 1, 2 and so on.
        /// </summary>
        internal Wcodec2gateway BuildWcodec2Gateway(Wgateway gw, ref int priority)
        {
            return new Wcodec2gateway(null)
            {
                fkidcodec = _myObj,
                fkidgateway = gw,
                priority = priority++
            };
        }
    }
}
