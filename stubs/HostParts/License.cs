// Stand-in for the host's licence client, which is not here. Without the licence server no
// licence can be loaded: LoadLicense always refuses, and the response names no product, so
// every edition check stays off.
using System;
using SOLLAVEX.Configuration;

namespace SOLLAVEXLicenseWrapper
{
    public class LicenseResponse
    {
        public string ProductCode { get { return null; } }
    }

    public class License : IDisposable
    {
        public License(PhoneSystem phoneSystem) { }

        public LicenseResponse Response { get; } = new LicenseResponse();
        public string LastError { get; private set; }

        public bool LoadLicense()
        {
            LastError = "No licence server: the licence is refused";
            return false;
        }

        public void Dispose() { }
    }
}
