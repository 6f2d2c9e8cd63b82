// Stand-in for the maker's licence client, as SettingsDialog imports it (SolsaTor.LicenseClient):
// the gate of RentelioToolbox.LicenseClient under this namespace.
namespace SolsaTor.LicenseClient
{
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
