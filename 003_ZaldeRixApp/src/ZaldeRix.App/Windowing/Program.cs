/*
 * Runs the desktop application's startup and holds process-wide state that other code reads
 * through static accessors. Main installs exception logging, then loads settings from the per-user
 * data folder. It then either forwards its arguments to an already running instance and exits, or
 * continues through localization, a self-check, skinning and the license gate before showing the
 * main window. Settings, the current project and a lazily created browser environment are shared
 * through static fields. SetCurrentProject and SaveSettings update these fields and raise
 * ProjectChanged and SettingsSaved.
 */
using ZaldeRix.App.Forms;
using ZaldeRix.App.Scheduling;
using ZaldeRix.App.Startup;
using ZaldeRix.Core.Models;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using CidToolbox.LicenseClient;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using Localization;
using Microsoft.Web.WebView2.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZidUtilities.CommonCode;

namespace ZaldeRix.App.Windowing
{
    internal static class Program
    {
        private const int MaxRecentProjects = 10;

        /// <summary>
        /// Replaced in place by SaveSettings, and mutated by AddToRecentProjects before it is
        /// saved.
        /// </summary>
        private static AppSettings currentSettings;
        private static Project currentProject;
        /// <summary>
        /// Cached creation task shared by every caller of GetWebViewEnvironmentAsync. It is cleared
        /// after a failure so that a later call can retry.
        /// </summary>
        private static Task<CoreWebView2Environment> webViewEnvironmentTask;

        public static bool IsInitialized = false;
        private static readonly object WebViewLock = new object();
        /// <summary>
        /// Temp-folder log file that both LogError and InitializeLocalization append to.
        /// </summary>
        private static readonly string ErrorLogPath = Path.Combine(Path.GetTempPath(), StringTable.GetString28());

        public static event EventHandler ProjectChanged;

        public static event EventHandler SettingsSaved;

        private static string dataFolder;

        public static string DataFolder() => dataFolder;

        public static string SettingsFilePath { get; private set; }

        public static AppSettings CurrentSettings() => currentSettings;

        public static Project CurrentProject() => currentProject;

        public static void AddProjectChanged(EventHandler handler) => ProjectChanged += handler;

        public static void RemoveProjectChanged(EventHandler handler) => ProjectChanged -= handler;

        [STAThread]
        private static void Main(string[] args)
        {
            MainForm mainForm = null;
            // The handlers are attached before any other work, so failures while resolving paths
            // or reading settings are still logged.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += OnThreadException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;

            // Paths must exist before LoadSettings, and settings must be loaded before the
            // single-instance check reads SingleInstanceEnabled.
            InitializePaths();
            LoadSettings();

            SingleInstanceCoordinator coordinator = new SingleInstanceCoordinator();
            // If the joined arguments are blank, a fixed placeholder string is forwarded instead,
            // so the primary instance still receives a message.
            string launchArgument = string.Join(StringTable.GetString2(), args);
            if (CurrentSettings().SingleInstanceEnabled && !coordinator.TryBecomePrimary())
            {
                coordinator.ForwardToPrimaryAndExit(string.IsNullOrWhiteSpace(launchArgument) ? StringTable.GetString3() : launchArgument);
                return;
            }

            // Localization runs only after the single-instance decision, so a secondary process
            // exits without loading language files.
            InitializeLocalization();

            StartupCheckResult checkResult = new StartupSelfCheck().RunAll();
            if (!checkResult.Succeeded)
            {
                MessageBox.Show(checkResult.FailureMessage, Localizer2.Get(StringTable.GetString4(), StringTable.GetString5()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DevExpress.UserSkins.BonusSkins.Register();
            SkinManager.EnableFormSkins();
            ApplySkin();

            LicenseGateOptions licenseOptions = new LicenseGateOptions();
            licenseOptions.ProductCode = StringTable.GetString6();
            licenseOptions.Endpoint = StringTable.GetString7();
            licenseOptions.ProductName = StringTable.GetString8();
            licenseOptions.DaysOffline = 30;
            licenseOptions.UnattendedSwitches = new string[] { StringTable.GetString9() };
            licenseOptions.Translate = TranslateLicenseText;
            LicenseGate.Configure(licenseOptions);
            if (!LicenseGate.Passes(args))
            {
                return;
            }

            // Auto-test mode needs the switch followed by a project path. The project is matched
            // case-insensitively by Path, and the form closes itself 30000 ms after being shown.
            // When no project matches, it simply closes.
            int autoTestIndex = Array.IndexOf(args, StringTable.GetString10());
            if (autoTestIndex >= 0 && autoTestIndex + 1 < args.Length)
            {
                string projectPath = args[autoTestIndex + 1];
                ProjectRepository repository = new ProjectRepository(SqliteConnectionFactory.CreateDefault());
                Project matchedProject = repository.GetAll().FirstOrDefault(p => string.Equals(p.Path, projectPath, StringComparison.OrdinalIgnoreCase));
                MainForm testForm = new MainForm();
                testForm.Shown += async (sender, e) =>
                {
                    if (matchedProject != null)
                    {
                        testForm.AutoTestEnhancedTerminal(matchedProject);
                    }
                    await Task.Delay(30000);
                    testForm.Close();
                };
                Application.Run(testForm);
                return;
            }

            mainForm = new MainForm();
            if (CurrentSettings().SingleInstanceEnabled)
            {
                // Forwarded launches are queued onto the form's UI thread with BeginInvoke rather
                // than handled on the caller's thread.
                coordinator.StartPipeServer(forwarded => mainForm.BeginInvoke(new Action(() => mainForm.HandleForwardedLaunch(forwarded))));
            }

            // This is the same switch the license gate was told to treat as unattended. The token
            // that follows it is parsed as the schedule entry's Guid once the form is shown.
            int scheduleIndex = Array.IndexOf(args, StringTable.GetString9());
            if (scheduleIndex >= 0 && scheduleIndex + 1 < args.Length)
            {
                string scheduleId = args[scheduleIndex + 1];
                mainForm.Shown += (sender, e) => mainForm.RunScheduledEntryThenMaybeExit(Guid.Parse(scheduleId), true);
            }

            Application.Run(mainForm);
        }

        private static string TranslateLicenseText(string key, string fallback)
        {
            // For two keys, the caller's fallback is replaced with this method's own text. Every
            // other key keeps the fallback it was given, and the result comes from the localizer
            // lookup.
            if (key == StringTable.GetString11())
            {
                fallback = StringTable.GetString13();
            }
            else if (key == StringTable.GetString12())
            {
                fallback = StringTable.GetString14();
            }
            return Localizer2.Get(key, fallback);
        }

        public static void SetCurrentProject(Project project)
        {
            // The recent list is updated and saved before listeners are notified, so handlers of
            // ProjectChanged see the saved settings.
            currentProject = project;
            AddToRecentProjects(project);
            ProjectChanged?.Invoke(null, EventArgs.Empty);
        }

        public static async Task<CoreWebView2Environment> GetWebViewEnvironmentAsync()
        {
            Task<CoreWebView2Environment> environmentTask;
            // The lock makes sure that concurrent first calls all share one CreateAsync task
            // instead of starting several.
            lock (WebViewLock)
            {
                if (webViewEnvironmentTask == null)
                {
                    string userDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.GetString6(), StringTable.GetString421());
                    webViewEnvironmentTask = CoreWebView2Environment.CreateAsync(null, userDataFolder, null);
                }
                environmentTask = webViewEnvironmentTask;
            }

            try
            {
                return await environmentTask;
            }
            catch
            {
                lock (WebViewLock)
                {
                    // The cache is cleared only if it still holds the task that failed, so a newer
                    // retry started by another caller is not discarded. All callers awaiting the
                    // failed task receive the rethrown exception.
                    if (webViewEnvironmentTask == environmentTask)
                    {
                        webViewEnvironmentTask = null;
                    }
                }
                throw;
            }
        }

        public static void SaveSettings(AppSettings settings)
        {
            // The in-memory copy is replaced before the write. If serialization throws, the new
            // settings stay current but SettingsSaved is not raised.
            currentSettings = settings;
            Extensions.SerializeToXmlFile(settings, SettingsFilePath, StringTable.GetString15(), 1);
            SettingsSaved?.Invoke(null, EventArgs.Empty);
        }

        private static void AddToRecentProjects(Project project)
        {
            if (project == null)
            {
                return;
            }

            AppSettings settings = CurrentSettings();
            // This moves the project to the front. For example, with ten ids and a new project K,
            // inserting K gives eleven ids and RemoveRange(10, 1) drops the oldest. Re-opening an
            // existing project keeps the count at ten.
            settings.RecentProjectIds.RemoveAll(id => id == project.Id);
            settings.RecentProjectIds.Insert(0, project.Id);
            if (settings.RecentProjectIds.Count > MaxRecentProjects)
            {
                settings.RecentProjectIds.RemoveRange(MaxRecentProjects, settings.RecentProjectIds.Count - MaxRecentProjects);
            }
            SaveSettings(settings);
        }

        private static void InitializePaths()
        {
            // Settings live in the roaming application-data folder, which is created on first run.
            dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString6());
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }
            SettingsFilePath = Path.Combine(dataFolder, StringTable.GetString16());
        }

        private static void LoadSettings()
        {
            // This uses the same format argument as SaveSettings. If no file exists, the defaults
            // are written immediately so the file exists from then on.
            if (File.Exists(SettingsFilePath))
            {
                currentSettings = (AppSettings)Extensions.DeserializeFromXmlFile(SettingsFilePath, 1);
                return;
            }

            currentSettings = new AppSettings();
            SaveSettings(currentSettings);
        }

        private static void ApplySkin()
        {
            // Without a stored style the default skin is kept. A palette is applied only together
            // with a style.
            if (string.IsNullOrEmpty(CurrentSettings().Style))
            {
                return;
            }

            if (!string.IsNullOrEmpty(CurrentSettings().Palette))
            {
                UserLookAndFeel.Default.SetSkinStyle(CurrentSettings().Style, CurrentSettings().Palette);
                return;
            }

            UserLookAndFeel.Default.SetSkinStyle(CurrentSettings().Style);
        }

        private static void InitializeLocalization()
        {
            try
            {
                string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                // The language folder is resolved from the data folder and this assembly's file
                // version.
                Localizer2.Load(VersionInfo.ResolveLanguageFolder(dataFolder, fileVersion), CurrentSettings().Language);
                CultureSetup.ApplyCulture(CurrentSettings().Language);
            }
            catch (Exception ex)
            {
                // A failure here is only appended to the temp log, and startup continues with
                // whatever culture is already in effect.
                try
                {
                    File.AppendAllText(ErrorLogPath, DateTime.Now.ToString() + StringTable.GetString17() + ex?.ToString() + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Records whether the runtime is terminating the process because of this exception.
            LogError(StringTable.GetString18() + e.IsTerminating.ToString() + StringTable.GetString19(), e.ExceptionObject as Exception);
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Because of CatchException mode, UI-thread exceptions arrive here, and the
            // application keeps running after the message box.
            LogError(StringTable.GetString20(), e.Exception);
            XtraMessageBox.Show(e.Exception.Message, Localizer2.Get(StringTable.GetString21(), StringTable.GetString22()), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogError(StringTable.GetString23(), e.Exception);
            // Marks the exception as observed after logging, so the runtime does not treat it as
            // unhandled.
            e.SetObserved();
        }

        private static void LogError(string context, Exception ex)
        {
            try
            {
                // Each entry holds a formatted timestamp, the context, the exception text or a
                // placeholder for null, and an 80-dash separator. Write errors are swallowed so
                // logging never throws out of an exception handler.
                File.AppendAllText(ErrorLogPath,
                    DateTime.Now.ToString(StringTable.GetString24()) + StringTable.GetString25() + context + StringTable.GetString26() + Environment.NewLine +
                    (ex != null ? ex.ToString() : StringTable.GetString27()) + Environment.NewLine +
                    new string('-', 80) + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
