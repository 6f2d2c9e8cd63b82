/*
 * Main application window: a tabbed document area and dock panels fill the client area, a side
 * menu opens the tools, caption-bar buttons pick the active project, and a status bar is tinted
 * with that project's color. The constructor wires handlers, subscribes to project-change and
 * license events, builds the project menus, opens Speed Dial, and starts the scheduler service and
 * terminal-state registry. Those two are disposed only when a close is not cancelled. Tool clicks
 * create documents or dock panels for Program.CurrentProject(), and project-scoped tools are
 * enabled only while a project is set. Closing a tab or the window asks for confirmation while an
 * agent session is alive.
 */
using ZaldeRix.App.Guides;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZaldeRix.App.Scheduling;
using ZaldeRix.App.Tours;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Helpers;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Core.Tours;
using ZaldeRix.Data;
using RentelioToolbox.LicenseClient;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms
{
    /// <summary>
    /// The ribbon is set to RibbonVisibility.Hidden in InitializeComponent. The project pickers,
    /// skin choosers, Settings and Speed Dial are caption-bar links of that ribbon, and the status
    /// texts live in its status bar.
    /// </summary>
    public class MainForm : RibbonForm
    {
        /// <summary>
        /// Delay added to DateTime.UtcNow when RunScheduledEntryThenMaybeExit queues its copy. A
        /// run requested at 10:00 UTC is queued for 10:02 UTC.
        /// </summary>
        private const int CryptToAliveDelayMinutes = 2;

        // Version is read at runtime from the executing assembly's file version.
        private static readonly string AppNameAndVersion =
            "ZaldeRix " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

        /// <summary>
        /// Localized title without a project. UpdateTitleBar appends ": " and the project name,
        /// e.g. "ZaldeRix: Alpha", or shows this alone when no project is active.
        /// </summary>
        private string _baseTitle;

        /// <summary>
        /// The app-wide scheduler service started once in the constructor.
        /// </summary>
        public Scheduling.AliveSchedulerService AliveScheduler => _aliveScheduler;

        /// <summary>
        /// The app-wide registry of terminal states, created once in the constructor.
        /// </summary>
        public CustomControls.Terminal.TerminalStateRegistry TerminalStateRegistry => _terminalStateRegistry;

        /// <summary>
        /// Buttons built by RefreshRecentProjectsMenu. They are remembered so the next refresh can
        /// remove them from ribbonControl1.Items before adding fresh ones; otherwise each refresh
        /// would leave the old buttons registered with the ribbon.
        /// </summary>
        private readonly List<BarButtonItem> _recentProjectItems = new List<BarButtonItem>();
        /// <summary>
        /// Cached by ApplyActiveProjectHighlight for ribbonStatusBar_Paint, so painting needs no
        /// project lookup. Back and fore are Color.Empty while the flag is false.
        /// </summary>
        private bool _statusBarColored;
        private Color _statusBarBack;
        private Color _statusBarFore;
        /// <summary>
        /// Created in InitializeTours on Shown, so it is null during the constructor. navFaq_Click
        /// returns early while it is null.
        /// </summary>
        private TourService _tourService;
        private Scheduling.AliveSchedulerService _aliveScheduler;
        private CustomControls.Terminal.TerminalStateRegistry _terminalStateRegistry;
        /// <summary>
        /// Window state to return to when leaving minimized. MainForm_Resize records every
        /// non-minimized state. It starts as Maximized, matching the WindowState set in
        /// InitializeComponent.
        /// </summary>
        private FormWindowState _lastNonMinimizedWindowState = FormWindowState.Maximized;

        /// <summary>
        /// Per project id, the ordinal the next terminal caption will use. Entries only grow and
        /// are never removed, so a closed tab's number is not handed out again during this run.
        /// </summary>
        private readonly Dictionary<Guid, int> _nextTerminalOrdinal = new Dictionary<Guid, int>();

        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControl1;
        private ApplicationMenu applicationMenu1;
        private BarButtonItem btnExit;
        private BarButtonItem btnFavoritesRecents;
        private PopupMenu popFavoritesRecents;
        private BarSubItem smFavoriteProjects;
        private BarSubItem smRecentProjects;
        private BarButtonItem btnProjectSelector;
        private PopupMenu popAllProjects;
        private SkinDropDownButtonItem skinDropDownButtonItem1;
        private SkinPaletteDropDownButtonItem skinPaletteDropDownButtonItem1;
        private BarButtonItem btnSettings;
        private BarButtonItem btnSpeedDial;
        private BarStaticItem txtActiveProject;
        private BarStaticItem txtSchedulerStatus;
        private System.Windows.Forms.Panel pnlProjectStripe;
        private BarAndDockingController barAndDockingController1;
        private RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private TabbedView tabbedView1;
        private DockManager dockManager1;
        private System.Windows.Forms.UserControl pnlClientArea;
        private AccordionControl accSideMenu;
        private System.Windows.Forms.Panel pnlSideMenu;
        private AccordionControl accBottomMenu;
        private AccordionControlElement navProjectManager;
        private AccordionControlElement navProjectExplorer;
        private AccordionControlElement navEnhancedTerminal;
        private AccordionControlElement navProjectNotes;
        private AccordionControlElement navPromptsHistoric;
        private AccordionControlElement navSearcher;
        private AccordionControlElement navMarkdownViewer;
        private AccordionControlElement navScheduledPrompts;
        private AccordionControlElement navTerminalMonitor;
        private AccordionControlElement navFaq;
        private System.Windows.Forms.Timer animator;
        private DevExpress.Utils.DefaultToolTipController tooltipController;

        /// <summary>
        /// Order matters here. Controls must exist before localization and event wiring, and the
        /// scheduler is started only after the menus, status text and Speed Dial are in place.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent so every control exists. The translated base title
            // replaces the "MainForm" text set by InitializeComponent.
            ControlLocalizer.LocalizeControl(this);
            _baseTitle = Localizer2.Translate("MainForm.title.Base", "ZaldeRix");
            Text = _baseTitle;

            // Every skin or palette change made through the caption-bar skin pickers, or
            // elsewhere, is persisted by OnStyleChanged.
            UserLookAndFeel.Default.StyleChanged += OnStyleChanged;
            Resize += MainForm_Resize;
            navProjectManager.Click += navProjectManager_Click;
            navProjectExplorer.Click += navProjectExplorer_Click;
            navProjectNotes.Click += navProjectNotes_Click;
            navEnhancedTerminal.Click += navEnhancedTerminal_Click;
            navPromptsHistoric.Click += navPromptsHistoric_Click;
            navSearcher.Click += navSearcher_Click;
            navMarkdownViewer.Click += navMarkdownViewer_Click;
            navScheduledPrompts.Click += navScheduledPrompts_Click;
            navTerminalMonitor.Click += navTerminalMonitor_Click;
            navFaq.Click += navFaq_Click;
            btnSpeedDial.ItemClick += (s, e) => OpenSpeedDial();
            btnSettings.ItemClick += (s, e) => OpenSettings();
            // Per-tab confirmation for closing terminals. MainForm_FormClosing makes the matching
            // check for the whole window.
            tabbedView1.DocumentClosing += tabbedView1_DocumentClosing;
            FormClosing += MainForm_FormClosing;

            // SuperTip type is needed so the supertips registered with SetSuperTip on dock panels
            // are shown. GetActiveObjectInfo supplies them when the pointer is over a panel.
            tooltipController.DefaultController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            dockManager1.ToolTipController = tooltipController.DefaultController;
            dockManager1.ToolTipController.GetActiveObjectInfo += dockManager1_ToolTipController_GetActiveObjectInfo;

            // Every change of the active project refreshes the status line, the recent-projects
            // menu and the title. The handler is registered through Program rather than on this
            // form.
            Program.AddProjectChanged((s, args) =>
            {
                UpdateActiveProjectStatus();
                RefreshRecentProjectsMenu();
                UpdateTitleBar();
            });
            // A license status change only rebuilds the status line. License notices are turned
            // into toasts by LicenseGate_NoticeRaised.
            LicenseGate.StatusChanged += (s, args) => UpdateActiveProjectStatus();
            LicenseGate.NoticeRaised += LicenseGate_NoticeRaised;

            // Builds the menus and status once up front, because the project-changed handler above
            // fires only on later changes.
            ReloadProjectSelectors();
            UpdateActiveProjectStatus();
            UpdateTitleBar();

            // Speed Dial is the first tab. Later calls, such as from btnSpeedDial, reuse that tab
            // through AddOrActivateDocument.
            OpenSpeedDial();

            // Both services receive this form. Poll messages from the scheduler become the caption
            // of the right-aligned txtSchedulerStatus item.
            _terminalStateRegistry = new CustomControls.Terminal.TerminalStateRegistry(this);
            _aliveScheduler = new Scheduling.AliveSchedulerService(this);
            _aliveScheduler.PollStatusChanged += (s, message) => txtSchedulerStatus.Caption = message;
            _aliveScheduler.Start();
            // Runs right after Start, once per launch of the window.
            _aliveScheduler.SweepOrphanedOneTimeCryptTasks();
            // This handler is attached after MainForm_FormClosing, so it runs after the
            // live-session prompt. It disposes the services only if nothing set Cancel, so
            // answering No keeps the scheduler and registry running.
            FormClosing += (s, e) =>
            {
                if (!e.Cancel)
                {
                    _aliveScheduler.Dispose();
                    _terminalStateRegistry.Dispose();
                }
            };
        }

        /// <summary>
        /// InitializeComponent sets Opacity to 0, and the animator raises it here. The status is
        /// refreshed again now that the window is visible, the license monitor starts, and tours
        /// are loaded, which makes Tours non-null from this point.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            animator.Start();
            UpdateActiveProjectStatus();
            LicenseGate.StartMonitor(this);
            InitializeTours();
        }

        /// <summary>
        /// The embedded tour catalog is loaded with default bindings. TourService calls
        /// RecordTourCompleted when a tour finishes, and it is disposed together with the form.
        /// </summary>
        private void InitializeTours()
        {
            var bindings = TourBindings.CreateDefault();
            var catalog = TourCatalogLoader.LoadEmbedded(bindings);

            _tourService = new TourService(catalog, this, RecordTourCompleted);
            Disposed += (s, e) => _tourService.Dispose();

            // For args "app.exe --start-tour intro", IndexOf returns 1 and 1 + 1 < 3, so "intro"
            // is started. A trailing "--start-tour" with no id is ignored. BeginInvoke defers the
            // start until the message loop picks it up, after Shown has returned.
            var args = Environment.GetCommandLineArgs();
            int tourArgIndex = Array.IndexOf(args, "--start-tour");
            if (tourArgIndex >= 0 && tourArgIndex + 1 < args.Length)
            {
                var tourId = args[tourArgIndex + 1];
                BeginInvoke(new Action(() => _tourService.Start(tourId)));
            }
        }

        /// <summary>
        /// Saves settings only when the id is new, so finishing the same tour twice writes nothing
        /// the second time.
        /// </summary>
        private void RecordTourCompleted(string tourId)
        {
            var settings = Program.CurrentSettings();
            if (settings.CompletedTours.Contains(tourId))
                return;
            settings.CompletedTours.Add(tourId);
            Program.SaveSettings(settings);
        }

        public TourService Tours => _tourService;

        private void LicenseGate_NoticeRaised(object sender, LicenseNoticeEventArgs e)
        {
            // Both kinds share a long toast at the top with the notice title and text.
            var toast = CustomControls.Toast.ClaudeToaster.Create(this).AtTop().Long()
                .WithTitle(e.Title).WithDescription(e.Text);
            // An expiring-soon notice is shown as an info toast with WithLinks(null). Every other
            // kind is shown as a warning. Handled is then set to true in either case.
            if (e.Kind == LicenseNoticeKind.ExpiringSoon)
                toast.AsInfo().WithLinks(null).Show();
            else
                toast.AsWarning().Show();
            e.Handled = true;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only tabs whose control is an EnhancedTerminalDocument with IsSessionAlive count.
            // With none, the window closes without a prompt.
            var liveTerminals = tabbedView1.Documents
                .Select(d => new { Document = d, Terminal = d.Control as Forms.EnhancedTerminal.EnhancedTerminalDocument })
                .Where(x => x.Terminal != null && x.Terminal.IsSessionAlive)
                .ToList();
            if (liveTerminals.Count == 0)
                return;

            // Each caption becomes a bullet line, e.g. "  • Alpha\n  • Alpha (2)", inserted at {0}
            // of the message.
            string list = string.Join("\n", liveTerminals.Select(x => "  • " + x.Document.Caption));
            // Button2 (No) is the default, so pressing Enter keeps the window open.
            var answer = XtraMessageBox.Show(this,
                Localizer2.Translate("MainForm.msg.LiveSessions.Body", "The following agent sessions are still running:\n\n{0}\n\nClose anyway?", list),
                Localizer2.Translate("MainForm.msg.LiveSessions.Title", "Live Agent Sessions"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (answer != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // On Yes, each live session is shut down before the close continues to the disposal
            // handler added in the constructor.
            foreach (var item in liveTerminals)
                item.Terminal.ShutdownSession();
        }

        /// <summary>
        /// Each repository gets its own instance over one connection factory, and the dialog
        /// receives all six.
        /// </summary>
        private void navProjectManager_Click(object sender, EventArgs e)
        {
            var factory = SqliteConnectionFactory.CreateDefault();
            var groupRepo = new Data.Repositories.GroupRepository(factory);
            var projectRepo = new Data.Repositories.ProjectRepository(factory);
            var noteRepo = new Data.Repositories.NoteRepository(factory);
            var promptRepo = new Data.Repositories.PromptHistoryRepository(factory);
            var terminalSessionRepo = new Data.Repositories.TerminalSessionRepository(factory);
            var scheduledPromptRepo = new Data.Repositories.ScheduledPromptRepository(factory);

            // Snapshot of id to name taken before the dialog. Names of deleted projects are read
            // from it afterwards, because the database no longer has them.
            var projectsBefore = projectRepo.GetAll().ToDictionary(p => p.Id, p => p.Name);
            using (var dialog = new ProjectManager.ProjectManagerDialog(groupRepo, projectRepo, noteRepo, promptRepo, terminalSessionRepo, scheduledPromptRepo))
            {
                dialog.ShowDialog(this);
                // The menus are rebuilt whether or not anything changed in the dialog.
                ReloadProjectSelectors();
            }

            // For example, before {A: "Alpha", B: "Beta", C: "Gamma"} and after {A, C},
            // deletedProjects is {B: "Beta"}. Renamed or added projects are not reported.
            var projectIdsAfter = new HashSet<Guid>(projectRepo.GetAll().Select(p => p.Id));
            var deletedProjects = projectsBefore
                .Where(kv => !projectIdsAfter.Contains(kv.Key))
                .ToDictionary(kv => kv.Key, kv => kv.Value);
            if (deletedProjects.Count > 0)
                HandleDeletedProjects(deletedProjects);
        }

        /// <summary>
        /// Cleans up every part of the window that still refers to the deleted projects: recents,
        /// Speed Dial, the active project, bound dock panels, and open terminals.
        /// </summary>
        private void HandleDeletedProjects(Dictionary<Guid, string> deletedProjects)
        {
            var deletedIds = new HashSet<Guid>(deletedProjects.Keys);

            var settings = Program.CurrentSettings();
            // Settings are saved only if at least one recent id was actually removed. The menu is
            // rebuilt either way.
            if (settings.RecentProjectIds.RemoveAll(id => deletedIds.Contains(id)) > 0)
                Program.SaveSettings(settings);
            RefreshRecentProjectsMenu();

            // Refreshes the first Speed Dial tab, if one is open.
            var speedDialDocument = tabbedView1.Documents
                .Select(d => d.Control as Forms.SpeedDial.SpeedDialDocument)
                .FirstOrDefault(d => d != null);
            speedDialDocument?.RefreshAll();

            // Clearing the active project fires the project-changed handlers, which disable the
            // project-scoped tools and reset the title.
            if (Program.CurrentProject() != null && deletedIds.Contains(Program.CurrentProject().Id))
                Program.SetCurrentProject(null);

            // The loop walks a copy, so closing panels inside it doesn't change the collection
            // being enumerated. Hidden panels are skipped.
            foreach (DockPanel panel in dockManager1.Panels.ToList())
            {
                if (panel.Visibility == DockVisibility.Hidden)
                    continue;
                // A notes panel is checked first, then a prompt-history panel. A panel holding
                // neither, such as Project Explorer, yields null and is left open.
                var boundProjectId =
                    panel.ControlContainer.Controls.OfType<ProjectNotes.ProjectNotesPanel>().FirstOrDefault()?.BoundProjectId
                    ?? panel.ControlContainer.Controls.OfType<PromptsHistoric.PromptsHistoricPanel>().FirstOrDefault()?.BoundProjectId;
                if (boundProjectId.HasValue && deletedIds.Contains(boundProjectId.Value))
                    panel.Close();
            }

            var liveTerminals = EnhancedTerminalDocuments
                .Where(d => d.BoundProjectId.HasValue && deletedIds.Contains(d.BoundProjectId.Value))
                .ToList();
            // Grouping yields one question per deleted project. For example, two terminals bound
            // to "Beta" give a single prompt with {1} = 2.
            var terminalsByProject = liveTerminals.GroupBy(d => d.BoundProjectId.Value);
            foreach (var group in terminalsByProject)
            {
                var terminals = group.ToList();
                string projectName = deletedProjects[group.Key];
                var answer = XtraMessageBox.Show(this,
                    Localizer2.Translate("MainForm.msg.ProjectDeleted.Body", "Project \"{0}\" was deleted, but {1} Enhanced Terminal(s) for it are still open.\r\n\r\nYes: close the terminal(s) (this ends the agent session).\r\nNo: keep them open (nothing will be recorded to history for them anymore).", projectName, terminals.Count),
                    Localizer2.Translate("MainForm.msg.ProjectDeleted.Title", "Project Deleted"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // The single answer applies to every terminal of that project. Yes shuts the
                // session down and closes its tab. No keeps the tab and calls MarkProjectDeleted.
                foreach (var terminal in terminals)
                {
                    if (answer == DialogResult.Yes)
                    {
                        terminal.ShutdownSession();
                        var document = tabbedView1.Documents.OfType<Document>().FirstOrDefault(d => d.Control == terminal);
                        if (document != null)
                            tabbedView1.Controller.Close(document);
                    }
                    else
                    {
                        terminal.MarkProjectDeleted();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without an active project. Unlike notes and history, no existing panel is
        /// reused, so each click docks another explorer panel on the left.
        /// </summary>
        private void navProjectExplorer_Click(object sender, EventArgs e)
        {
            var currentProject = Program.CurrentProject();
            if (currentProject == null)
                return;

            var panel = dockManager1.AddPanel(DockingStyle.Left);
            panel.Text = Localizer2.Translate("MainForm.panel.ProjectExplorer", "Project Explorer: {0}", currentProject.Name);
            panel.Width = 380;
            panel.ImageOptions.SvgImage = ImageResources.ResourceIcon28();
            panel.ImageOptions.SvgImageSize = new Size(16, 16);

            // The panel takes the project's color, with a text color from ColorContrastHelper for
            // readability.
            panel.Appearance.BackColor = currentProject.Color;
            panel.Appearance.ForeColor = ColorContrastHelper.GetContrastingTextColor(currentProject.Color);
            panel.Appearance.Options.UseBackColor = true;
            panel.Appearance.Options.UseForeColor = true;

            var projectExplorerPanel = new ProjectExplorer.ProjectExplorerPanel { Dock = DockStyle.Fill };
            // The handler captures currentProject, so Markdown opened from this panel stays bound
            // to the project the panel was opened for, even after the active project changes.
            projectExplorerPanel.OpenMarkdownRequested += filePath => OpenMarkdownFile(filePath, currentProject);
            panel.ControlContainer.Controls.Add(projectExplorerPanel);
            projectExplorerPanel.BindToProject(currentProject);
            // Registers the supertip that dockManager1_ToolTipController_GetActiveObjectInfo looks
            // up for this panel.
            tooltipController.SetSuperTip(panel, ProjectVisuals.BuildProjectTooltip(currentProject, BuildGroupPath(currentProject)));

            panel.Show();
            dockManager1.ActivePanel = panel;
            projectExplorerPanel.Focus();
        }

        /// <summary>
        /// Goes through OpenProjectNotes, which reuses an existing notes panel for the project.
        /// </summary>
        private void navProjectNotes_Click(object sender, EventArgs e)
        {
            var project = Program.CurrentProject();
            if (project == null)
                return;
            OpenProjectNotes(project);
        }

        /// <summary>
        /// Each click opens a new terminal tab with the next caption for the project, colors the
        /// tab, and binds the document to the project under that caption.
        /// </summary>
        private void navEnhancedTerminal_Click(object sender, EventArgs e)
        {
            var project = Program.CurrentProject();
            if (project == null)
                return;

            string caption = GenerateUniqueTerminalCaption(project);
            var document = new Forms.EnhancedTerminal.EnhancedTerminalDocument();

            var tab = (Document)tabbedView1.AddDocument(document, caption);
            ProjectVisuals.ApplyTabColor(tab, project, BuildGroupPath(project));
            document.BindToProject(project, caption);

            // The same color is the overlay's background and is passed to ResolveAssetPath, so the
            // animation is picked for that background.
            Color statusBadgeColor = Color.SteelBlue;
            var statusOverlay = new CustomControls.TabIconOverlayWindow
            {
                Owner = this,
                Position = CustomControls.AnimatedImagePosition.Top,
                Mode = CustomControls.AnimatedImageDisplayMode.Zoom,
                BackColor = statusBadgeColor,
            };
            statusOverlay.AttachToDocument(tabbedView1, documentManager1, tab);
            statusOverlay.Show();
            // Local function capturing the overlay. A status with no asset (null path) leaves the
            // previous image showing.
            void ShowStatus(TerminalStatus status)
            {
                var path = CustomControls.Terminal.TerminalStatusImages.ResolveAssetPath(status, statusBadgeColor);
                if (path != null)
                {
                    statusOverlay.SetGif(path);
                    statusOverlay.Animate();
                }
            }
            // Starts with the Idle image before any StatusChanged event has arrived.
            ShowStatus(TerminalStatus.Idle);
            document.StatusChanged += (s, status) => ShowStatus(status);
            // The overlay is its own window owned by the form, so it is detached and disposed
            // explicitly when the terminal document goes away.
            document.Disposed += (s, args) =>
            {
                statusOverlay.Detach();
                statusOverlay.Dispose();
            };

            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        private void navPromptsHistoric_Click(object sender, EventArgs e)
        {
            var project = Program.CurrentProject();
            if (project == null)
                return;
            OpenPromptsHistoric(project);
        }

        /// <summary>
        /// Not bound to a project and not reused, so each click adds another Searcher tab.
        /// </summary>
        private void navSearcher_Click(object sender, EventArgs e)
        {
            var document = new Forms.Searcher.SearcherDocument();
            string caption = Localizer2.Translate("MainForm.navSearcher.Text", "Searcher");
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon31();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Like Searcher, a new unbound tab on every click.
        /// </summary>
        private void navScheduledPrompts_Click(object sender, EventArgs e)
        {
            var document = new Forms.ScheduledPrompts.ScheduledPromptsDocument();
            string caption = Localizer2.Translate("MainForm.navScheduledPrompts.Text", "Scheduled Prompts");
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon51();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Returns while tours are not yet loaded, before Shown. Otherwise the FAQ tab is reused if
        /// present, and its caption and icon are reapplied.
        /// </summary>
        private void navFaq_Click(object sender, EventArgs e)
        {
            if (_tourService == null)
                return;

            // The tour callback returns false when no tour service exists. Otherwise it returns
            // whatever Start reports for that id.
            var tab = (Document)tabbedView1.AddOrActivateDocument(
                document => document.Control is Forms.Faq.FaqDocument,
                () => new Forms.Faq.FaqDocument(GetFaqService(),
                    id => _tourService != null && _tourService.Start(id),
                    ShowFaqMessage));
            tab.Caption = Localizer2.Translate("MainForm.navFaq.Text", "FAQ");
            tab.ImageOptions.SvgImage = navFaq.ImageOptions.SvgImage;
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            // RefreshAll runs on every open, so the completion state shown matches the settings at
            // that moment.
            tabbedView1.ActivateDocument(tab.Control);
            tab.Control.Focus();
            ((Forms.Faq.FaqDocument)tab.Control).RefreshAll();
        }

        /// <summary>
        /// Built lazily by GetFaqService and kept for the rest of the form's life.
        /// </summary>
        private Forms.Faq.FaqService _faqService;

        /// <summary>
        /// Only called from navFaq_Click after its null check, so _tourService is set when the
        /// catalog is read.
        /// </summary>
        private Forms.Faq.FaqService GetFaqService()
        {
            if (_faqService == null)
            {
                var catalog = _tourService.Catalog;
                // Guides are loaded for the ids of the tour definitions in the catalog.
                var guideCatalog = GuideCatalogLoader.LoadEmbedded(catalog.Definitions.Select(d => d.Id));
                // Completed tours are read through a delegate on each use, so tours saved by
                // RecordTourCompleted later are seen without rebuilding the service.
                _faqService = new Forms.Faq.FaqService(catalog, guideCatalog, () => Program.CurrentSettings().CompletedTours);
            }
            return _faqService;
        }

        /// <summary>
        /// Toast used by the FAQ document to report messages, titled with the localized "FAQ".
        /// </summary>
        private void ShowFaqMessage(string text)
        {
            CustomControls.Toast.ClaudeToaster.Create(this)
                .AtTop()
                .WithTitle(Localizer2.Translate("FaqDocument.title", "FAQ"))
                .WithDescription(text)
                .AsInfo()
                .Show();
        }

        /// <summary>
        /// A new monitor tab on each click, using the side-menu element's own icon.
        /// </summary>
        private void navTerminalMonitor_Click(object sender, EventArgs e)
        {
            var document = new Forms.TerminalMonitor.TerminalMonitorDocument();
            string caption = Localizer2.Translate("MainForm.navTerminalMonitor.Text", "Terminal Monitor");
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = navTerminalMonitor.ImageOptions.SvgImage;
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Speed Dial tabs stop their timers and close without a prompt. Other non-terminal tabs,
        /// and terminals whose session is no longer alive, close silently too.
        /// </summary>
        private void tabbedView1_DocumentClosing(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventArgs e)
        {
            if (e.Document.Control is Forms.SpeedDial.SpeedDialDocument speedDial)
            {
                speedDial.StopTimers();
                return;
            }
            if (!(e.Document.Control is Forms.EnhancedTerminal.EnhancedTerminalDocument terminal) || !terminal.IsSessionAlive)
                return;

            // Default button is No. Answering No sets Cancel, which keeps the tab and the session.
            // Answering Yes shuts the session down before the tab closes.
            var answer = XtraMessageBox.Show(this,
                Localizer2.Translate("MainForm.msg.CloseTerminal.Body", "This will end the agent session '{0}'. Close anyway?", e.Document.Caption),
                Localizer2.Translate("MainForm.msg.CloseTerminal.Title", "Close Terminal"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (answer != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            terminal.ShutdownSession();
        }

        /// <summary>
        /// Supplies tooltips only for dock panels that had a supertip registered through
        /// SetSuperTip. The info carries empty text because the supertip holds the content.
        /// </summary>
        private void dockManager1_ToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (!(e.SelectedControl is DockPanel panel))
                return;
            var superTip = tooltipController.GetSuperTip(panel);
            if (superTip == null)
                return;
            e.Info = new DevExpress.Utils.ToolTipControlInfo(panel, string.Empty) { SuperTip = superTip };
        }

        /// <summary>
        /// Opens an empty viewer captioned "Markdown Viewer".
        /// </summary>
        private void navMarkdownViewer_Click(object sender, EventArgs e)
        {
            OpenMarkdownFile(null);
        }

        /// <summary>
        /// Stores the current skin name and SVG palette name in settings and saves them on every
        /// style change.
        /// </summary>
        private void OnStyleChanged(object sender, EventArgs e)
        {
            var settings = Program.CurrentSettings();
            settings.Style = UserLookAndFeel.Default.SkinName;
            settings.Palette = UserLookAndFeel.Default.ActiveSvgPaletteName;
            Program.SaveSettings(settings);
        }

        private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opacity starts at 0 and rises by 0.2 per tick, so the window fades in over about five
        /// ticks, after which the timer stops.
        /// </summary>
        private void animator_Tick(object sender, EventArgs e)
        {
            Opacity += .2;
            if (Opacity >= 1)
            {
                animator.Stop();
            }
        }

        /// <summary>
        /// Every tooltip from the default controller gets a light yellow background.
        /// </summary>
        private void tooltipController_DefaultController_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            e.Appearance.BackColor = Color.LightYellow;
            e.Appearance.Options.UseBackColor = true;
        }

        /// <summary>
        /// Reuses a visible notes panel already bound to the project, selecting the note if an id
        /// is given. Otherwise it docks a new 420-wide panel on the right.
        /// </summary>
        public void OpenProjectNotes(Core.Models.Project project, Guid? selectNoteId = null)
        {
            if (TryFocusExistingDockPanel<ProjectNotes.ProjectNotesPanel>(project.Id, p => p.BoundProjectId, p =>
            {
                if (selectNoteId.HasValue)
                    p.SelectNoteById(selectNoteId.Value);
            }))
                return;

            var panel = dockManager1.AddPanel(DockingStyle.Right);
            panel.Text = Localizer2.Translate("MainForm.panel.ProjectNotes", "Project Notes: {0}", project.Name);
            panel.Width = 420;
            panel.ImageOptions.SvgImage = ImageResources.ResourceIcon14();
            panel.ImageOptions.SvgImageSize = new Size(16, 16);

            panel.Appearance.BackColor = project.Color;
            panel.Appearance.ForeColor = ColorContrastHelper.GetContrastingTextColor(project.Color);
            panel.Appearance.Options.UseBackColor = true;
            panel.Appearance.Options.UseForeColor = true;

            var notesPanel = new ProjectNotes.ProjectNotesPanel { Dock = DockStyle.Fill };
            panel.ControlContainer.Controls.Add(notesPanel);
            notesPanel.BindToProject(project);
            // Selection happens after BindToProject, on the panel that is now bound to the
            // project.
            if (selectNoteId.HasValue)
                notesPanel.SelectNoteById(selectNoteId.Value);
            tooltipController.SetSuperTip(panel, ProjectVisuals.BuildProjectTooltip(project, BuildGroupPath(project)));

            panel.Show();
            dockManager1.ActivePanel = panel;
            notesPanel.Focus();
        }

        /// <summary>
        /// Same steps as the side-menu terminal, minus the status overlay. It shares the caption
        /// counter, so captions continue the project's numbering.
        /// </summary>
        public void AutoTestEnhancedTerminal(Core.Models.Project project)
        {
            string caption = GenerateUniqueTerminalCaption(project);
            var document = new Forms.EnhancedTerminal.EnhancedTerminalDocument();
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon21();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            ProjectVisuals.ApplyTabColor(tab, project, BuildGroupPath(project));
            document.BindToProject(project, caption);
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Opens a new Enhanced Terminal for <paramref name="project"/> with permission
        /// prompts skipped, badges its tab with the live terminal status, and returns
        /// the document. The caption gets a " [scheduled]" suffix.
        /// </summary>
        public Forms.EnhancedTerminal.EnhancedTerminalDocument OpenScheduledTerminal(Core.Models.Project project)
        {
            // For a project whose third terminal this is, the caption becomes "Alpha (3)
            // [scheduled]".
            string caption = GenerateUniqueTerminalCaption(project) + " [scheduled]";
            var document = new Forms.EnhancedTerminal.EnhancedTerminalDocument();
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon21();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            ProjectVisuals.ApplyTabColor(tab, project, BuildGroupPath(project));
            document.BindToProjectWithSkipPermissions(project, caption);

            Color statusBadgeColor = Color.SteelBlue;
            var statusOverlay = new CustomControls.TabIconOverlayWindow
            {
                Owner = this,
                Position = CustomControls.AnimatedImagePosition.Top,
                Mode = CustomControls.AnimatedImageDisplayMode.Zoom,
                BackColor = statusBadgeColor,
            };
            statusOverlay.AttachToDocument(tabbedView1, documentManager1, tab);
            statusOverlay.Show();
            void ShowStatus(TerminalStatus status)
            {
                var path = CustomControls.Terminal.TerminalStatusImages.ResolveAssetPath(status, statusBadgeColor);
                if (path != null)
                {
                    statusOverlay.SetGif(path);
                    statusOverlay.Animate();
                }
            }
            ShowStatus(TerminalStatus.Idle);
            document.StatusChanged += (s, status) => ShowStatus(status);
            document.Disposed += (s, args) =>
            {
                statusOverlay.Detach();
                statusOverlay.Dispose();
            };
            // The document is activated but not focused. It is returned so the caller can drive
            // it.
            tabbedView1.ActivateDocument(document);
            return document;
        }

        /// <summary>
        /// Evaluated anew on each enumeration over the current tabs. Callers that close tabs while
        /// iterating, like HandleDeletedProjects, take a ToList first.
        /// </summary>
        public IEnumerable<Forms.EnhancedTerminal.EnhancedTerminalDocument> EnhancedTerminalDocuments =>
            tabbedView1.Documents.Select(d => d.Control as Forms.EnhancedTerminal.EnhancedTerminalDocument).Where(d => d != null);

        /// <summary>
        /// Null or disposed documents are ignored. A minimized window returns to its last
        /// non-minimized state before the tab is activated and focused.
        /// </summary>
        public void FocusTerminalDocument(Forms.EnhancedTerminal.EnhancedTerminalDocument document)
        {
            if (document == null || document.IsDisposed)
                return;
            if (WindowState == FormWindowState.Minimized)
                WindowState = _lastNonMinimizedWindowState;
            Activate();
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Records Normal or Maximized, so FocusTerminalDocument and HandleForwardedLaunch restore
        /// the state the user had.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
                _lastNonMinimizedWindowState = WindowState;
        }

        /// <summary>
        /// Handles a message forwarded from a second launch of the app: an empty
        /// message or "focus" restores and activates this window; a message holding
        /// "--run-scheduled &lt;guid&gt;" runs that scheduled entry.
        /// </summary>
        public void HandleForwardedLaunch(string message)
        {
            if (string.IsNullOrWhiteSpace(message) || message == "focus")
            {
                if (WindowState == FormWindowState.Minimized)
                    WindowState = _lastNonMinimizedWindowState;
                Activate();
                return;
            }

            // The message is split on single spaces. "x --run-scheduled <id>" gives runIndex 1,
            // and part 2 is parsed. A missing or unparsable id does nothing, and this branch
            // doesn't bring the window forward.
            var parts = message.Split(' ');
            int runIndex = Array.IndexOf(parts, "--run-scheduled");
            if (runIndex >= 0 && runIndex + 1 < parts.Length && Guid.TryParse(parts[runIndex + 1], out var id))
                RunScheduledEntryThenMaybeExit(id, exitWhenDone: false);
        }

        /// <summary>
        /// Queues a pending one-time copy of the given scheduled entry (with its steps)
        /// to run a couple of minutes from now. For a non-recurring entry, its Windows
        /// task is deleted and the entry is marked completed. If
        /// <paramref name="exitWhenDone"/>, the app exits once the copy's run completes.
        /// </summary>
        public void RunScheduledEntryThenMaybeExit(Guid entryId, bool exitWhenDone)
        {
            var factory = SqliteConnectionFactory.CreateDefault();
            var repo = new Data.Repositories.ScheduledPromptRepository(factory);
            // An unknown id ends the call. The app still exits if that was requested, so a launch
            // made only for this entry doesn't linger.
            var source = repo.GetById(entryId);
            if (source == null)
            {
                if (exitWhenDone)
                    Application.Exit();
                return;
            }
            var sourceSteps = repo.GetSteps(entryId);

            // The copy gets a fresh id, the Alive trigger, Pending status and a time
            // CryptToAliveDelayMinutes ahead. ParentPromptId links it to the source, and the
            // missed, stuck and auto-answer settings are carried over.
            var aliveEntry = new Core.Models.ScheduledPrompt
            {
                Id = Guid.NewGuid(),
                TriggerKind = Core.Models.ScheduledTriggerKind.Alive,
                Name = source.Name,
                Status = Core.Models.ScheduledEntryStatus.Pending,
                ScheduledAtUtc = DateTime.UtcNow.AddMinutes(CryptToAliveDelayMinutes),
                ParentPromptId = source.Id,
                MissedThresholdMinutes = source.MissedThresholdMinutes,
                StuckEnabled = source.StuckEnabled,
                StuckThresholdMinutes = source.StuckThresholdMinutes,
                StuckAction = source.StuckAction,
                StuckNudgePrompt = source.StuckNudgePrompt,
                AutoAnswerEnabled = source.AutoAnswerEnabled,
                CreatedAt = DateTime.UtcNow,
            };
            // Steps are copied with new ids pointing at the copy, keeping each step's order,
            // project, text and gate settings.
            var aliveSteps = sourceSteps.Select(step => new Core.Models.ScheduledPromptStep
            {
                Id = Guid.NewGuid(),
                ScheduledPromptId = aliveEntry.Id,
                StepOrder = step.StepOrder,
                ProjectId = step.ProjectId,
                PromptText = step.PromptText,
                GateStatus = step.GateStatus,
                GateDwellSeconds = step.GateDwellSeconds,
            }).ToList();
            repo.Insert(aliveEntry, aliveSteps);

            // Only a non-recurring source is retired. Any exception from deleting its Windows task
            // is ignored and the status is still set to Completed. A recurring source keeps its
            // task and status.
            if (source.RecurrenceKind == Core.Models.RecurrenceKind.None)
            {
                try { new Scheduling.WindowsTaskSchedulerGateway().Delete(source.Id); }
                catch { }
                repo.SetStatus(source.Id, Core.Models.ScheduledEntryStatus.Completed);
            }

            if (!exitWhenDone)
                return;
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            // Completions of other entries are ignored, and the handler removes itself before
            // exiting.
            EventHandler<Guid> onCompleted = null;
            onCompleted = (s, completedId) =>
            {
                if (completedId != aliveEntry.Id)
                    return;
                _aliveScheduler.EntryRunCompleted -= onCompleted;
                Application.Exit();
            };
            _aliveScheduler.EntryRunCompleted += onCompleted;
        }

        /// <summary>
        /// Mirrors OpenProjectNotes: it reuses a visible history panel bound to the project,
        /// selecting the entry if an id is given, or else docks a new 420-wide panel on the right.
        /// </summary>
        public void OpenPromptsHistoric(Core.Models.Project project, Guid? selectEntryId = null)
        {
            if (TryFocusExistingDockPanel<PromptsHistoric.PromptsHistoricPanel>(project.Id, p => p.BoundProjectId, p =>
            {
                if (selectEntryId.HasValue)
                    p.SelectEntryById(selectEntryId.Value);
            }))
                return;

            var panel = dockManager1.AddPanel(DockingStyle.Right);
            panel.Text = Localizer2.Translate("MainForm.panel.PromptHistory", "Prompt History: {0}", project.Name);
            panel.Width = 420;
            panel.ImageOptions.SvgImage = ImageResources.ResourceIcon04();
            panel.ImageOptions.SvgImageSize = new Size(16, 16);

            panel.Appearance.BackColor = project.Color;
            panel.Appearance.ForeColor = ColorContrastHelper.GetContrastingTextColor(project.Color);
            panel.Appearance.Options.UseBackColor = true;
            panel.Appearance.Options.UseForeColor = true;

            var promptsPanel = new PromptsHistoric.PromptsHistoricPanel { Dock = DockStyle.Fill };
            panel.ControlContainer.Controls.Add(promptsPanel);
            promptsPanel.BindToProject(project);
            if (selectEntryId.HasValue)
                promptsPanel.SelectEntryById(selectEntryId.Value);
            tooltipController.SetSuperTip(panel, ProjectVisuals.BuildProjectTooltip(project, BuildGroupPath(project)));

            panel.Show();
            dockManager1.ActivePanel = panel;
            promptsPanel.Focus();
        }

        /// <summary>
        /// The side menu's tools that have a click action, for the Speed Dial
        /// document's Quick Tools section.
        /// </summary>
        public IReadOnlyList<Forms.SpeedDial.QuickToolInfo> GetQuickTools()
        {
            // Keys are element Names. The side-menu elements not listed here, Scheduled Prompts
            // and Terminal Monitor, are left out. FAQ sits in accBottomMenu, which is not walked.
            var clickActions = new Dictionary<string, Action>
            {
                { "navProjectManager", () => navProjectManager_Click(null, EventArgs.Empty) },
                { "navProjectExplorer", () => navProjectExplorer_Click(null, EventArgs.Empty) },
                { "navProjectNotes", () => navProjectNotes_Click(null, EventArgs.Empty) },
                { "navEnhancedTerminal", () => navEnhancedTerminal_Click(null, EventArgs.Empty) },
                { "navPromptsHistoric", () => navPromptsHistoric_Click(null, EventArgs.Empty) },
                { "navSearcher", () => navSearcher_Click(null, EventArgs.Empty) },
                { "navMarkdownViewer", () => navMarkdownViewer_Click(null, EventArgs.Empty) },
            };

            var list = new List<Forms.SpeedDial.QuickToolInfo>();
            // The order follows accSideMenu.Elements. Project-scoped actions return without effect
            // when no project is active, since they call the click handlers with a null sender.
            foreach (AccordionControlElement el in accSideMenu.Elements)
            {
                if (clickActions.TryGetValue(el.Name, out var action))
                {
                    list.Add(new Forms.SpeedDial.QuickToolInfo
                    {
                        Name = el.Text,
                        Hint = el.Hint,
                        SvgImage = el.ImageOptions.SvgImage,
                        ClickAction = action,
                    });
                }
            }
            return list;
        }

        public void OpenMarkdownFile(string filePath)
        {
            // Each step is logged by DiagLog, so a stall can be located in the diagnostics file.
            DiagLog($"OpenMarkdownFile(string) entered, filePath=[{filePath}]");
            var document = new MarkdownViewer.MarkdownViewerDocument();
            if (filePath != null)
                document.LoadFile(filePath);
            DiagLog("OpenMarkdownFile(string): LoadFile call returned");
            // For "notes\readme.md" the caption is "readme.md". A null path gives the fixed
            // caption "Markdown Viewer".
            string caption = filePath != null ? Path.GetFileName(filePath) : "Markdown Viewer";
            var tab = tabbedView1.AddDocument(document, caption) as Document;
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon27();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            DiagLog("OpenMarkdownFile(string): AddDocument returned");
            tabbedView1.ActivateDocument(document);
            DiagLog("OpenMarkdownFile(string): ActivateDocument returned");
            document.Focus();
            DiagLog("OpenMarkdownFile(string): Focus returned, method exiting");
        }

        /// <summary>
        /// Opens an existing .md file in the running main window. Returns false if the
        /// path is empty, not a .md file, doesn't exist, or no main window is open.
        /// </summary>
        public static bool TryOpenInMarkdownViewer(string filePath)
        {
            // The extension test ignores case, so "README.MD" passes while ".markdown" files are
            // rejected. The file must also exist.
            if (string.IsNullOrEmpty(filePath)
                || !string.Equals(Path.GetExtension(filePath), ".md", StringComparison.OrdinalIgnoreCase)
                || !File.Exists(filePath))
                return false;
            // Opens the file in the first open MainForm and returns true.
            var mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            if (mainForm == null)
                return false;
            mainForm.OpenMarkdownFile(filePath);
            return true;
        }

        /// <summary>
        /// Logs nothing until Program reports it is initialized. Each line gets an HH:mm:ss.fff
        /// timestamp and is appended to a fixed file in the temp folder. Any exception from the
        /// write is ignored.
        /// </summary>
        private static void DiagLog(string message)
        {
            if (!Program.IsInitialized)
                return;
            try
            {
                string path = Path.Combine(Path.GetTempPath(), "ZaldeRix_TerminalDiagnostics.log");
                File.AppendAllText(path, $"{DateTime.Now:HH:mm:ss.fff} [MainForm] {message}{Environment.NewLine}");
            }
            catch { }
        }

        /// <summary>
        /// Binds the viewer to the project and colors its tab. The caption falls back to the
        /// project name when there is no file.
        /// </summary>
        public void OpenMarkdownFile(string filePath, Core.Models.Project project)
        {
            var document = new MarkdownViewer.MarkdownViewerDocument();
            if (filePath != null)
                document.LoadFile(filePath);
            document.BindToProject(project);
            string caption = filePath != null ? Path.GetFileName(filePath) : project.Name;
            var tab = (Document)tabbedView1.AddDocument(document, caption);
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon27();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            ProjectVisuals.ApplyTabColor(tab, project, BuildGroupPath(project));
            tabbedView1.ActivateDocument(document);
            document.Focus();
        }

        /// <summary>
        /// Numbering is keyed by project id, not name, for this run only. Two calls for "Alpha"
        /// trace as: no entry, ordinal 1, store 2, return "Alpha"; then ordinal 2, store 3, return
        /// "Alpha (2)".
        /// </summary>
        private string GenerateUniqueTerminalCaption(Core.Models.Project project)
        {
            int ordinal;
            if (!_nextTerminalOrdinal.TryGetValue(project.Id, out ordinal))
                ordinal = 1;
            _nextTerminalOrdinal[project.Id] = ordinal + 1;
            return ordinal == 1 ? project.Name : $"{project.Name} ({ordinal})";
        }

        /// <summary>
        /// Reuses the existing Speed Dial tab if there is one, reapplies its caption and icon, and
        /// refreshes its contents on every call.
        /// </summary>
        private void OpenSpeedDial()
        {
            var tab = (Document)tabbedView1.AddOrActivateDocument(
                d => d.Control is Forms.SpeedDial.SpeedDialDocument,
                () => new Forms.SpeedDial.SpeedDialDocument());
            tab.Caption = Localizer2.Translate("MainForm.btnSpeedDial.Caption", "Speed Dial");
            tab.ImageOptions.SvgImage = ImageResources.ResourceIcon71();
            tab.ImageOptions.SvgImageSize = new Size(16, 16);
            tabbedView1.ActivateDocument(tab.Control);
            tab.Control.Focus();
            ((Forms.SpeedDial.SpeedDialDocument)tab.Control).RefreshAll();
        }

        /// <summary>
        /// After the modal dialog closes, the status line and the recent-projects menu are rebuilt
        /// from the current settings.
        /// </summary>
        private void OpenSettings()
        {
            using (var form = new Forms.Settings.SettingsDialog())
                form.ShowDialog(this);
            UpdateActiveProjectStatus();
            RefreshRecentProjectsMenu();
        }

        /// <summary>
        /// Finds the first visible panel whose container holds a TPanel bound to projectId. A null
        /// bound id never matches. On a match, selectItem runs before the panel is shown, restored
        /// and focused, and the method returns true.
        /// </summary>
        private bool TryFocusExistingDockPanel<TPanel>(Guid projectId, Func<TPanel, Guid?> getBoundProjectId, Action<TPanel> selectItem)
            where TPanel : System.Windows.Forms.Control
        {
            foreach (DockPanel panel in dockManager1.Panels)
            {
                if (panel.Visibility == DockVisibility.Hidden)
                    continue;
                var typed = panel.ControlContainer.Controls.OfType<TPanel>().FirstOrDefault();
                if (typed == null || getBoundProjectId(typed) != projectId)
                    continue;
                selectItem(typed);
                panel.Show();
                panel.Restore();
                dockManager1.ActivePanel = panel;
                typed.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the all-projects, favorite-projects and recent-projects menus
        /// from the database.
        /// </summary>
        private void ReloadProjectSelectors()
        {
            var factory = SqliteConnectionFactory.CreateDefault();
            var groupRepo = new Data.Repositories.GroupRepository(factory);
            var projectRepo = new Data.Repositories.ProjectRepository(factory);

            // All projects: clear the popup, then rebuild it from the top-level groups
            popAllProjects.ClearLinks();

            // Only top-level groups, sorted by name, become root submenus. Their child groups are
            // added by AddProjectsForGroup.
            var topGroups = groupRepo.GetAll().Where(g => g.ParentGroupId == null).OrderBy(g => g.Name).ToList();
            foreach (var group in topGroups)
            {
                var groupItem = new BarSubItem { Caption = group.Name };
                AddProjectsForGroup(groupItem, group, groupRepo, projectRepo);
                // Every created item is also added to ribbonControl1.Items, as the ribbon requires
                // for items shown in its menus.
                ribbonControl1.Items.Add(groupItem);
                popAllProjects.AddItem(groupItem);
            }

            // Favorites: clear the submenu, then add every favorite project
            smFavoriteProjects.ClearLinks();

            foreach (var project in projectRepo.GetFavorites().OrderBy(p => p.Name))
            {
                var projBtn = new BarButtonItem { Caption = project.Name };
                // Each button captures its own project. Clicking it sets the current project,
                // which fires the project-changed handlers.
                projBtn.ItemClick += (s, e) => Program.SetCurrentProject(project);
                ribbonControl1.Items.Add(projBtn);
                smFavoriteProjects.AddItem(projBtn);
            }

            // Recents
            RefreshRecentProjectsMenu();
        }

        /// <summary>
        /// Removes the previous buttons from the ribbon and the submenu, then rebuilds from the
        /// settings' RecentProjectIds in stored order.
        /// </summary>
        private void RefreshRecentProjectsMenu()
        {
            foreach (var oldItem in _recentProjectItems)
                ribbonControl1.Items.Remove(oldItem);
            _recentProjectItems.Clear();
            smRecentProjects.ClearLinks();

            var projectRepo = new Data.Repositories.ProjectRepository(SqliteConnectionFactory.CreateDefault());

            foreach (var id in Program.CurrentSettings().RecentProjectIds)
            {
                var project = projectRepo.GetById(id);
                // Ids whose project no longer exists are skipped without changing the settings.
                if (project == null)
                    continue;
                var recentBtn = new BarButtonItem { Caption = project.Name };
                recentBtn.ItemClick += (s, e) => Program.SetCurrentProject(project);
                ribbonControl1.Items.Add(recentBtn);
                smRecentProjects.AddItem(recentBtn);
                _recentProjectItems.Add(recentBtn);
            }
        }

        /// <summary>
        /// Recursion depth equals group nesting. A group "Work" with child group "Clients" and
        /// project "Alpha" gives Work, then its submenu Clients, then the button Alpha, with each
        /// level sorted by name.
        /// </summary>
        private void AddProjectsForGroup(BarSubItem groupItem, Core.Models.Group group, Core.Repositories.IGroupRepository groupRepository, Core.Repositories.IProjectRepository projectRepository)
        {
            // Nested child groups first, recursively
            foreach (var childGroup in groupRepository.GetChildren(group.Id).OrderBy(g => g.Name))
            {
                var childItem = new BarSubItem { Caption = childGroup.Name };
                AddProjectsForGroup(childItem, childGroup, groupRepository, projectRepository);
                ribbonControl1.Items.Add(childItem);
                groupItem.AddItem(childItem);
            }

            // Then a button for each project of this group
            foreach (var project in projectRepository.GetByGroupId(group.Id).OrderBy(p => p.Name))
            {
                var projBtn = new BarButtonItem { Caption = project.Name };
                projBtn.ItemClick += (s, e) => Program.SetCurrentProject(project);
                ribbonControl1.Items.Add(projBtn);
                groupItem.AddItem(projBtn);
            }
        }

        /// <summary>
        /// Combines the version, the license text and the project into one status caption, then
        /// re-enables or disables the project tools and reapplies the color highlight.
        /// </summary>
        private void UpdateActiveProjectStatus()
        {
            string projectText = Program.CurrentProject() != null
                ? Localizer2.Translate("MainForm.status.ActiveProject", "Active Project: {0}", Program.CurrentProject().Name)
                : Localizer2.Translate("MainForm.txtActiveProject.Caption", "Active Project: (none)");
            string licenseText = LicenseGate.StatusText;
            // For example "ZaldeRix <version> | <license text> | Active Project: Alpha". The
            // license segment and its separator are left out when StatusText is empty.
            txtActiveProject.Caption = AppNameAndVersion
                + (licenseText.Length > 0 ? " | " + licenseText : string.Empty)
                + " | " + projectText;

            // The project-scoped tools are only usable with an active project.
            navProjectExplorer.Enabled = Program.CurrentProject() != null;
            navProjectNotes.Enabled = Program.CurrentProject() != null;
            navEnhancedTerminal.Enabled = Program.CurrentProject() != null;
            navPromptsHistoric.Enabled = Program.CurrentProject() != null;
            ApplyActiveProjectHighlight();
        }

        /// <summary>
        /// Tints the status bar items, the status bar itself, the Projects Selector
        /// button and the stripe under the ribbon with the active project's color,
        /// with a contrasting foreground. A transparent color or no active project
        /// clears the highlight.
        /// </summary>
        private void ApplyActiveProjectHighlight()
        {
            var project = Program.CurrentProject();
            // A color with alpha 0, such as Color.Empty or Color.Transparent, counts as no color.
            bool hasColor = project != null && project.Color.A > 0;
            Color backColor = hasColor ? project.Color : Color.Empty;
            Color foreColor = hasColor ? ColorContrastHelper.GetContrastingTextColor(project.Color) : Color.Empty;

            SetItemHighlight(txtActiveProject.Appearance, hasColor, backColor, foreColor);
            SetItemHighlight(txtActiveProject.ItemAppearance.Normal, hasColor, backColor, foreColor);
            SetItemHighlight(txtSchedulerStatus.Appearance, hasColor, backColor, foreColor);
            SetItemHighlight(txtSchedulerStatus.ItemAppearance.Normal, hasColor, backColor, foreColor);
            SetItemHighlight(btnProjectSelector.ItemAppearance.Normal, hasColor, backColor, foreColor);

            // Cached for ribbonStatusBar_Paint. Invalidate forces the bar to repaint with the new
            // values.
            _statusBarColored = hasColor;
            _statusBarBack = backColor;
            _statusBarFore = foreColor;
            ribbonStatusBar.Invalidate();

            // The 4-pixel stripe under the ribbon appears only while a color is active.
            pnlProjectStripe.BackColor = hasColor ? backColor : Color.Empty;
            pnlProjectStripe.Visible = hasColor;
        }

        /// <summary>
        /// When off, the colors are Empty and the Use flags are false, so the skin's default
        /// appearance applies again.
        /// </summary>
        private static void SetItemHighlight(DevExpress.Utils.AppearanceObject appearance, bool on, Color back, Color fore)
        {
            appearance.BackColor = back;
            appearance.ForeColor = fore;
            appearance.Options.UseBackColor = on;
            appearance.Options.UseForeColor = on;
        }

        // Fills the status bar around its item links with the active project's color
        // and, while the window is in its normal state, draws a size grip in the
        // bottom-right corner.
        private void ribbonStatusBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (!_statusBarColored)
                return;

            // The fill covers the whole bar minus each link's bounds, so the items keep their own
            // highlighted appearance. Links with zero width are skipped.
            using (var region = new Region(ribbonStatusBar.ClientRectangle))
            using (var brush = new SolidBrush(_statusBarBack))
            {
                foreach (BarItemLink link in ribbonStatusBar.ItemLinks)
                    if (link.Bounds.Width > 0)
                        region.Exclude(link.Bounds);
                e.Graphics.FillRegion(brush, region);
            }

            // Draws six 2x2 dots in three rows (1, 2 and 3 dots) at a 4-pixel pitch. The bottom
            // row sits at y = Bottom - 6 with x = Right - 6, -10 and -14, forming a triangle in
            // the bottom-right corner.
            if (WindowState == FormWindowState.Normal)
            {
                using (var brush = new SolidBrush(_statusBarFore))
                {
                    int right = ribbonStatusBar.ClientRectangle.Right - 4;
                    int bottom = ribbonStatusBar.ClientRectangle.Bottom - 4;
                    for (int row = 0; row < 3; row++)
                    {
                        for (int col = 0; col <= row; col++)
                        {
                            int x = right - (col * 4) - 2;
                            int y = bottom - ((2 - row) * 4) - 2;
                            e.Graphics.FillRectangle(brush, x, y, 2, 2);
                        }
                    }
                }
            }
        }

        private void UpdateTitleBar()
        {
            // Reads CurrentProject twice. With a project "Alpha" the title is "<base>: Alpha".
            Text = Program.CurrentProject() != null ? _baseTitle + ": " + Program.CurrentProject().Name : _baseTitle;
        }

        private void navFaq_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Computes a project's group path on demand.
        /// </summary>
        private static string BuildGroupPath(Core.Models.Project project)
        {
            // Each call creates its own connection factory and repositories. Only the group and
            // project repositories are supplied, the other four constructor arguments are null,
            // and the path is built from project.GroupId.
            var factory = SqliteConnectionFactory.CreateDefault();
            var service = new Core.ProjectManagement.ProjectManagerService(
                new Data.Repositories.GroupRepository(factory),
                new Data.Repositories.ProjectRepository(factory),
                null, null, null, null);
            return service.BuildGroupPath(project.GroupId);
        }

        /// <summary>
        /// The components container disposes what was created with it, such as the menus, managers,
        /// timer and tooltip controller. The scheduler and registry are disposed by the FormClosing
        /// handler in the constructor instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all controls. Opacity 0 prepares the fade-in, and the window starts maximized and
        /// centered. Controls are added with the fill area first and the ribbon last; WinForms
        /// docks the last-added control first. So the ribbon takes the top, the stripe goes below
        /// it, then the status bar at the bottom and the side menu at the left, and the client area
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem2 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem3 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem4 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem5 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem6 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem7 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem8 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem9 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.btnFavoritesRecents = new DevExpress.XtraBars.BarButtonItem();
            this.popFavoritesRecents = new DevExpress.XtraBars.PopupMenu(this.components);
            this.smFavoriteProjects = new DevExpress.XtraBars.BarSubItem();
            this.smRecentProjects = new DevExpress.XtraBars.BarSubItem();
            this.btnProjectSelector = new DevExpress.XtraBars.BarButtonItem();
            this.popAllProjects = new DevExpress.XtraBars.PopupMenu(this.components);
            this.skinDropDownButtonItem1 = new DevExpress.XtraBars.SkinDropDownButtonItem();
            this.skinPaletteDropDownButtonItem1 = new DevExpress.XtraBars.SkinPaletteDropDownButtonItem();
            this.btnSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnSpeedDial = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.txtActiveProject = new DevExpress.XtraBars.BarStaticItem();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.txtSchedulerStatus = new DevExpress.XtraBars.BarStaticItem();
            this.pnlProjectStripe = new System.Windows.Forms.Panel();
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.pnlClientArea = new System.Windows.Forms.UserControl();
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.accSideMenu = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.navProjectManager = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navProjectExplorer = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navEnhancedTerminal = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navProjectNotes = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navPromptsHistoric = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navSearcher = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navMarkdownViewer = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navScheduledPrompts = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navTerminalMonitor = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.pnlSideMenu = new System.Windows.Forms.Panel();
            this.accBottomMenu = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.navFaq = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.animator = new System.Windows.Forms.Timer(this.components);
            this.tooltipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popFavoritesRecents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popAllProjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accSideMenu)).BeginInit();
            this.pnlSideMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accBottomMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbonControl1.ApplicationButtonText = "File";
            this.ribbonControl1.CaptionBarItemLinks.Add(this.btnFavoritesRecents);
            this.ribbonControl1.CaptionBarItemLinks.Add(this.btnProjectSelector);
            this.ribbonControl1.CaptionBarItemLinks.Add(this.skinDropDownButtonItem1);
            this.ribbonControl1.CaptionBarItemLinks.Add(this.skinPaletteDropDownButtonItem1);
            this.ribbonControl1.CaptionBarItemLinks.Add(this.btnSettings);
            this.ribbonControl1.CaptionBarItemLinks.Add(this.btnSpeedDial);
            this.ribbonControl1.Controller = this.barAndDockingController1;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFavoritesRecents,
            this.btnProjectSelector,
            this.skinDropDownButtonItem1,
            this.skinPaletteDropDownButtonItem1,
            this.btnSettings,
            this.btnSpeedDial,
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.smFavoriteProjects,
            this.smRecentProjects,
            this.btnExit,
            this.txtActiveProject});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 15;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.Size = new System.Drawing.Size(1200, 32);
            this.ribbonControl1.StatusBar = this.ribbonStatusBar;
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.ItemLinks.Add(this.btnExit);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbonControl1;
            // 
            // btnExit
            // 
            this.btnExit.Caption = "Exit";
            this.btnExit.Id = 2;
            this.btnExit.Name = "btnExit";
            this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
            // 
            // btnFavoritesRecents
            // 
            this.btnFavoritesRecents.ActAsDropDown = true;
            this.btnFavoritesRecents.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnFavoritesRecents.Caption = "Favorite / Recent Projects";
            this.btnFavoritesRecents.DropDownControl = this.popFavoritesRecents;
            this.btnFavoritesRecents.Id = 8;
            this.btnFavoritesRecents.ImageOptions.SvgImage = ImageResources.ResourceIcon51();
            this.btnFavoritesRecents.Name = "btnFavoritesRecents";
            // 
            // popFavoritesRecents
            // 
            this.popFavoritesRecents.ItemLinks.Add(this.smFavoriteProjects);
            this.popFavoritesRecents.ItemLinks.Add(this.smRecentProjects);
            this.popFavoritesRecents.Name = "popFavoritesRecents";
            this.popFavoritesRecents.Ribbon = this.ribbonControl1;
            // 
            // smFavoriteProjects
            // 
            this.smFavoriteProjects.Caption = "Favorite Projects";
            this.smFavoriteProjects.Id = 9;
            this.smFavoriteProjects.ImageOptions.SvgImage = ImageResources.ResourceIcon07();
            this.smFavoriteProjects.Name = "smFavoriteProjects";
            // 
            // smRecentProjects
            // 
            this.smRecentProjects.Caption = "Recent Projects";
            this.smRecentProjects.Id = 10;
            this.smRecentProjects.ImageOptions.SvgImage = ImageResources.ResourceIcon10();
            this.smRecentProjects.Name = "smRecentProjects";
            // 
            // btnProjectSelector
            // 
            this.btnProjectSelector.ActAsDropDown = true;
            this.btnProjectSelector.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnProjectSelector.Caption = "All Projects";
            this.btnProjectSelector.DropDownControl = this.popAllProjects;
            this.btnProjectSelector.Id = 11;
            this.btnProjectSelector.ImageOptions.SvgImage = ImageResources.ResourceIcon17();
            this.btnProjectSelector.Name = "btnProjectSelector";
            // 
            // popAllProjects
            // 
            this.popAllProjects.Name = "popAllProjects";
            this.popAllProjects.Ribbon = this.ribbonControl1;
            // 
            // skinDropDownButtonItem1
            // 
            this.skinDropDownButtonItem1.Id = 3;
            this.skinDropDownButtonItem1.Name = "skinDropDownButtonItem1";
            // 
            // skinPaletteDropDownButtonItem1
            // 
            this.skinPaletteDropDownButtonItem1.Id = 4;
            this.skinPaletteDropDownButtonItem1.Name = "skinPaletteDropDownButtonItem1";
            // 
            // btnSettings
            // 
            this.btnSettings.Caption = "Settings";
            this.btnSettings.Id = 5;
            this.btnSettings.ImageOptions.SvgImage = ImageResources.ResourceIcon47();
            this.btnSettings.Name = "btnSettings";
            // 
            // btnSpeedDial
            // 
            this.btnSpeedDial.Caption = "Speed Dial";
            this.btnSpeedDial.Id = 6;
            this.btnSpeedDial.ImageOptions.SvgImage = ImageResources.ResourceIcon71();
            this.btnSpeedDial.Name = "btnSpeedDial";
            // 
            // txtActiveProject
            // 
            this.txtActiveProject.Caption = "Active Project: (none)";
            this.txtActiveProject.Id = 7;
            this.txtActiveProject.Name = "txtActiveProject";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.txtActiveProject);
            this.ribbonStatusBar.ItemLinks.Add(this.txtSchedulerStatus);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 738);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl1;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1200, 24);
            this.ribbonStatusBar.Paint += new System.Windows.Forms.PaintEventHandler(this.ribbonStatusBar_Paint);
            // 
            // txtSchedulerStatus
            // 
            this.txtSchedulerStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.txtSchedulerStatus.Caption = "Scheduled Prompts: not polled yet";
            this.txtSchedulerStatus.Id = 12;
            this.txtSchedulerStatus.Name = "txtSchedulerStatus";
            // 
            // pnlProjectStripe
            // 
            this.tooltipController.SetAllowHtmlText(this.pnlProjectStripe, DevExpress.Utils.DefaultBoolean.Default);
            this.pnlProjectStripe.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProjectStripe.Location = new System.Drawing.Point(0, 32);
            this.pnlProjectStripe.Name = "pnlProjectStripe";
            this.pnlProjectStripe.Size = new System.Drawing.Size(1200, 4);
            this.pnlProjectStripe.TabIndex = 4;
            this.pnlProjectStripe.Visible = false;
            // 
            // documentManager1
            // 
            this.documentManager1.BarAndDockingController = this.barAndDockingController1;
            this.documentManager1.ContainerControl = this.pnlClientArea;
            this.documentManager1.MenuManager = this.ribbonControl1;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
            // 
            // pnlClientArea
            // 
            this.tooltipController.SetAllowHtmlText(this.pnlClientArea, DevExpress.Utils.DefaultBoolean.Default);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(47, 36);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(1153, 702);
            this.pnlClientArea.TabIndex = 2;
            // 
            // dockManager1
            // 
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this.pnlClientArea;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // accSideMenu
            // 
            this.accSideMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accSideMenu.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.navProjectManager,
            this.navProjectExplorer,
            this.navEnhancedTerminal,
            this.navProjectNotes,
            this.navPromptsHistoric,
            this.navSearcher,
            this.navMarkdownViewer,
            this.navScheduledPrompts,
            this.navTerminalMonitor});
            this.accSideMenu.ExpandGroupOnHeaderClick = false;
            this.accSideMenu.ExpandItemOnHeaderClick = false;
            this.accSideMenu.Location = new System.Drawing.Point(0, 0);
            this.accSideMenu.Name = "accSideMenu";
            this.accSideMenu.OptionsMinimizing.AllowMinimizeMode = DevExpress.Utils.DefaultBoolean.False;
            this.accSideMenu.OptionsMinimizing.ElementHeight = 47;
            this.accSideMenu.OptionsMinimizing.State = DevExpress.XtraBars.Navigation.AccordionControlState.Normal;
            this.accSideMenu.Size = new System.Drawing.Size(47, 655);
            this.accSideMenu.TabIndex = 1;
            this.accSideMenu.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
            // 
            // navProjectManager
            // 
            this.navProjectManager.Hint = "Create, update, and organize Projects and Groups.";
            this.navProjectManager.ImageOptions.SvgImage = ImageResources.ResourceIcon40();
            this.navProjectManager.Name = "navProjectManager";
            this.navProjectManager.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem1.ImageOptions.SvgImage = ImageResources.ResourceIcon40();
            toolTipTitleItem1.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem1.Text = "Project Manager";
            toolTipItem1.Text = "Create/update/remove/group projects. Gatekeeper — nothing else works without an active project.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipSeparatorItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.navProjectManager.SuperTip = superToolTip1;
            this.navProjectManager.Text = "Project Manager";
            // 
            // navProjectExplorer
            // 
            this.navProjectExplorer.Hint = "Browse the active project's folder.";
            this.navProjectExplorer.ImageOptions.SvgImage = ImageResources.ResourceIcon28();
            this.navProjectExplorer.Name = "navProjectExplorer";
            this.navProjectExplorer.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem2.ImageOptions.SvgImage = ImageResources.ResourceIcon28();
            toolTipTitleItem2.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem2.Text = "Project Explorer";
            toolTipItem2.Text = "File explorer scoped to the active project's folder.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipSeparatorItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.navProjectExplorer.SuperTip = superToolTip2;
            this.navProjectExplorer.Text = "Project Explorer";
            // 
            // navEnhancedTerminal
            // 
            this.navEnhancedTerminal.Hint = "Run Claude Code in an embedded terminal scoped to the active project.";
            this.navEnhancedTerminal.ImageOptions.SvgImage = ImageResources.ResourceIcon21();
            this.navEnhancedTerminal.Name = "navEnhancedTerminal";
            this.navEnhancedTerminal.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem3.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("resource.SvgImage")));
            toolTipTitleItem3.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem3.Text = "Enhanced Terminal";
            toolTipItem3.Text = "Buffer, toolbar, and an embedded terminal running Claude Code in the project folder.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipSeparatorItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.navEnhancedTerminal.SuperTip = superToolTip3;
            this.navEnhancedTerminal.Text = "Enhanced Terminal";
            // 
            // navProjectNotes
            // 
            this.navProjectNotes.Hint = "Rich-text notes with tags and attachments, per project.";
            this.navProjectNotes.ImageOptions.SvgImage = ImageResources.ResourceIcon13();
            this.navProjectNotes.Name = "navProjectNotes";
            this.navProjectNotes.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem4.ImageOptions.SvgImage = ImageResources.ResourceIcon14();
            toolTipTitleItem4.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem4.Text = "Project Notes";
            toolTipItem4.Text = "List and rich text editor for per-project notes, tags, and attachments.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipSeparatorItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.navProjectNotes.SuperTip = superToolTip4;
            this.navProjectNotes.Text = "Project Notes";
            // 
            // navPromptsHistoric
            // 
            this.navPromptsHistoric.Hint = "Read-only log of everything sent to the terminal.";
            this.navPromptsHistoric.ImageOptions.SvgImage = ImageResources.ResourceIcon04();
            this.navPromptsHistoric.Name = "navPromptsHistoric";
            this.navPromptsHistoric.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem5.ImageOptions.SvgImage = ImageResources.ResourceIcon04();
            toolTipTitleItem5.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem5.Text = "Project Prompts Historic";
            toolTipItem5.Text = "Read-only card log of everything sent to the terminal, with a quick filter (keyword + date) and a detail panel on selection.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipSeparatorItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.navPromptsHistoric.SuperTip = superToolTip5;
            this.navPromptsHistoric.Text = "Prompts Historic";
            // 
            // navSearcher
            // 
            this.navSearcher.Hint = "Cross-project search across Notes and Prompt History.";
            this.navSearcher.ImageOptions.SvgImage = ImageResources.ResourceIcon31();
            this.navSearcher.Name = "navSearcher";
            this.navSearcher.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem6.ImageOptions.SvgImage = ImageResources.ResourceIcon31();
            toolTipTitleItem6.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem6.Text = "Searcher";
            toolTipItem6.Text = "Combined search across Notes and Prompt History: filters on top, results grid in the middle, type-aware detail panel at the bottom.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipSeparatorItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.navSearcher.SuperTip = superToolTip6;
            this.navSearcher.Text = "Searcher";
            // 
            // navMarkdownViewer
            // 
            this.navMarkdownViewer.Hint = "Read-only, formatted Markdown rendering.";
            this.navMarkdownViewer.ImageOptions.SvgImage = ImageResources.ResourceIcon27();
            this.navMarkdownViewer.Name = "navMarkdownViewer";
            this.navMarkdownViewer.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem7.ImageOptions.SvgImage = ImageResources.ResourceIcon27();
            toolTipTitleItem7.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem7.Text = "Markdown Viewer";
            toolTipItem7.Text = "Read-only, cleanly-formatted Markdown rendering with a top toolbar (Reload, Export to HTML/PDF, extensible).";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipSeparatorItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.navMarkdownViewer.SuperTip = superToolTip7;
            this.navMarkdownViewer.Text = "Markdown Viewer";
            // 
            // navScheduledPrompts
            // 
            this.navScheduledPrompts.Hint = "Schedule prompts and chains to be sent to Claude Code later.";
            this.navScheduledPrompts.ImageOptions.SvgImage = ImageResources.ResourceIcon51();
            this.navScheduledPrompts.Name = "navScheduledPrompts";
            this.navScheduledPrompts.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem8.ImageOptions.SvgImage = ImageResources.ResourceIcon51();
            toolTipTitleItem8.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem8.Text = "Scheduled Prompts";
            toolTipItem8.Text = "Schedule one-time or chained prompts (Online/Alive/From the Crypt) to be sent to Claude Code later, gated on live terminal status.";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipSeparatorItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.navScheduledPrompts.SuperTip = superToolTip8;
            this.navScheduledPrompts.Text = "Scheduled Prompts";
            // 
            // navTerminalMonitor
            // 
            this.navTerminalMonitor.Hint = "See every open terminal's live Claude Code status and history.";
            this.navTerminalMonitor.ImageOptions.SvgImage = ImageResources.ResourceIcon43();
            this.navTerminalMonitor.Name = "navTerminalMonitor";
            this.navTerminalMonitor.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            toolTipTitleItem9.ImageOptions.SvgImage = ImageResources.ResourceIcon43();
            toolTipTitleItem9.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipTitleItem9.Text = "Terminal Monitor";
            toolTipItem9.Text = "Live view of every open terminal's Claude Code status, time in status, time alive, and transition history.";
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipSeparatorItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.navTerminalMonitor.SuperTip = superToolTip9;
            this.navTerminalMonitor.Text = "Terminal Monitor";
            // 
            // pnlSideMenu
            // 
            this.tooltipController.SetAllowHtmlText(this.pnlSideMenu, DevExpress.Utils.DefaultBoolean.Default);
            this.pnlSideMenu.Controls.Add(this.accSideMenu);
            this.pnlSideMenu.Controls.Add(this.accBottomMenu);
            this.pnlSideMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSideMenu.Location = new System.Drawing.Point(0, 36);
            this.pnlSideMenu.Name = "pnlSideMenu";
            this.pnlSideMenu.Size = new System.Drawing.Size(47, 702);
            this.pnlSideMenu.TabIndex = 1;
            // 
            // accBottomMenu
            // 
            this.accBottomMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.accBottomMenu.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.navFaq});
            this.accBottomMenu.ExpandGroupOnHeaderClick = false;
            this.accBottomMenu.ExpandItemOnHeaderClick = false;
            this.accBottomMenu.Location = new System.Drawing.Point(0, 655);
            this.accBottomMenu.Name = "accBottomMenu";
            this.accBottomMenu.OptionsMinimizing.AllowMinimizeMode = DevExpress.Utils.DefaultBoolean.False;
            this.accBottomMenu.OptionsMinimizing.ElementHeight = 47;
            this.accBottomMenu.OptionsMinimizing.State = DevExpress.XtraBars.Navigation.AccordionControlState.Normal;
            this.accBottomMenu.Size = new System.Drawing.Size(47, 47);
            this.accBottomMenu.TabIndex = 0;
            this.accBottomMenu.ViewType = DevExpress.XtraBars.Navigation.AccordionControlViewType.HamburgerMenu;
            // 
            // navFaq
            // 
            this.navFaq.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.navFaq.Hint = "Guided tours and illustrated guides.";
            this.navFaq.ImageOptions.SvgImage = ImageResources.ResourceIcon06();
            this.navFaq.Name = "navFaq";
            this.navFaq.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.navFaq.Text = "FAQ";
            this.navFaq.Click += new System.EventHandler(this.navFaq_Click_1);
            // 
            // animator
            // 
            this.animator.Tick += new System.EventHandler(this.animator_Tick);
            // 
            // tooltipController
            // 
            this.tooltipController.DefaultController.AutoPopDelay = int.MaxValue;
            this.tooltipController.DefaultController.KeepWhileHovered = true;
            this.tooltipController.DefaultController.Rounded = true;
            this.tooltipController.DefaultController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.tooltipController_DefaultController_BeforeShow);
            // 
            // MainForm
            // 
            this.tooltipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 762);
            this.Controls.Add(this.pnlClientArea);
            this.Controls.Add(this.pnlSideMenu);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.pnlProjectStripe);
            this.Controls.Add(this.ribbonControl1);
            this.IconOptions.Image = ImageResources.ResourceIcon36();
            this.Name = "MainForm";
            this.Opacity = 0D;
            this.Ribbon = this.ribbonControl1;
            this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Hidden;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popFavoritesRecents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popAllProjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accSideMenu)).EndInit();
            this.pnlSideMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accBottomMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
