// Stand-in for the maker's licence client (RentelioToolbox.LicenseClient, as MainForm imports
// it). It always refuses: no key, setting, switch or date passes it. This namespace holds the
// one implementation; CidToolbox.LicenseClient and SolsaTor.LicenseClient derive from it.
using System;
using System.Windows.Forms;
using CidToolbox.LicenseClient;

namespace RentelioToolbox.LicenseClient
{
    /// <summary>
    /// What a licence notice is about.
    /// </summary>
    public enum LicenseNoticeKind
    {
        /// <summary>The licence ends soon.</summary>
        ExpiringSoon,

        /// <summary>The licence has ended or is missing.</summary>
        Expired,
    }

    /// <summary>
    /// A notice from the licence monitor; a handler that shows it sets <see cref="Handled"/>.
    /// </summary>
    public class LicenseNoticeEventArgs : EventArgs
    {
        public LicenseNoticeEventArgs(string title, string text, LicenseNoticeKind kind)
        {
            Title = title;
            Text = text;
            Kind = kind;
        }

        public string Title { get; }

        public string Text { get; }

        public LicenseNoticeKind Kind { get; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// The licence gate. This copy is never licensed: <see cref="Passes"/> always returns false.
    /// Its members are static; the class can be derived only so that the other namespaces that
    /// import the client offer the same gate under their own name.
    /// </summary>
    public class LicenseGate
    {
        private static LicenseGateOptions options = new LicenseGateOptions();
        private static string statusText = string.Empty;

        protected LicenseGate()
        {
        }

        /// <summary>Raised when <see cref="StatusText"/> changes.</summary>
        public static event EventHandler StatusChanged;

        /// <summary>Notices of the licence monitor (this stand-in raises none).</summary>
        public static event EventHandler<LicenseNoticeEventArgs> NoticeRaised;

        /// <summary>
        /// The licence state for a status bar: empty until a check has run, then the refusal.
        /// Never null.
        /// </summary>
        public static string StatusText
        {
            get { return statusText; }
        }

        public static void Configure(LicenseGateOptions gateOptions)
        {
            options = gateOptions ?? new LicenseGateOptions();
        }

        /// <summary>
        /// False, always, whatever <paramref name="args"/> hold; says why on standard error
        /// without any window.
        /// </summary>
        public static bool Passes(string[] args)
        {
            SetChecked();
            Console.Error.WriteLine(Translate("LicenseClient.Refused",
                ProductName() + ": this copy is not licensed; the licence client refuses to start it."));
            return false;
        }

        /// <summary>
        /// Runs the check once for <paramref name="form"/>'s session: the status becomes the
        /// refusal. No notice follows, since there is no licence to expire.
        /// </summary>
        public static void StartMonitor(Form form)
        {
            SetChecked();
        }

        /// <summary>Says, in a message box, that this copy is unlicensed.</summary>
        public static void ShowManageDialog(IWin32Window owner)
        {
            SetChecked();
            MessageBox.Show(owner,
                Translate("LicenseClient.Manage.Text",
                    "This copy of " + ProductName() + " is not licensed, and no key can license it: this licence client is a stand-in that always refuses."),
                Translate("LicenseClient.Manage.Title", "Licence"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        private static void SetChecked()
        {
            string text = Translate("LicenseClient.Status.Unlicensed", "Unlicensed");
            if (text == statusText)
            {
                return;
            }
            statusText = text;
            StatusChanged?.Invoke(null, EventArgs.Empty);
        }

        private static string ProductName()
        {
            return string.IsNullOrEmpty(options.ProductName) ? "This program" : options.ProductName;
        }

        private static string Translate(string key, string fallback)
        {
            string text = options.Translate != null ? options.Translate(key, fallback) : fallback;
            return text ?? fallback;
        }
    }
}
