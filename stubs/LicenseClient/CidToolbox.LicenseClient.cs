// Stand-in for the maker's licence client, as Program imports it (CidToolbox.LicenseClient):
// the options, and the gate of RentelioToolbox.LicenseClient under this namespace.
using System;

namespace CidToolbox.LicenseClient
{
    /// <summary>
    /// How the program presents itself to the licence client.
    /// </summary>
    public class LicenseGateOptions
    {
        public string ProductCode { get; set; }

        public string Endpoint { get; set; }

        public string ProductName { get; set; }

        public int DaysOffline { get; set; }

        /// <summary>Switches of an unattended run (no licence UI is wanted then).</summary>
        public string[] UnattendedSwitches { get; set; }

        /// <summary>Translates the client's texts: (key, English fallback) → text.</summary>
        public Func<string, string, string> Translate { get; set; }
    }

    /// <summary>
    /// The one licence gate, <see cref="RentelioToolbox.LicenseClient.LicenseGate"/>.
    /// </summary>
    public class LicenseGate : RentelioToolbox.LicenseClient.LicenseGate
    {
        private LicenseGate()
        {
        }
    }
}
