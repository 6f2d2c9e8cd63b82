/*
 * Hosts an agent session, started with the claude command in the bound project's folder, inside a
 * terminal control, and surrounds it with a toolbar, a compose buffer and key shortcuts that all
 * lead into Run. Every outgoing prompt goes through SendPrompt, which may move long text into a
 * temp file, sends it, then has RecordPrompt store it in the prompt history and touch the
 * TerminalSession row. Bind has to run first: it registers with the main window's state registry,
 * inserts the session row, resolves shortcuts and starts the process, and EndSession later undoes
 * the registry part and marks the row inactive. Status changes arrive from the registry, are moved
 * onto the UI thread and drive the alert toasts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using ZaldeRix.App.CustomControls.ScreenCapture;
using ZaldeRix.App.CustomControls.Terminal;
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Scheduling;
using ZaldeRix.Core.Shortcuts;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.App.Forms.EnhancedTerminal
{
    /// <summary>
    /// The Enhanced Terminal: Claude Code running in the bound project's folder inside an
    /// <see cref="XtermTerminalControl"/>, with the actions of <see cref="EnhancedTerminalAction"/> on a
    /// toolbar and on the shortcuts of the settings. Its terminal is registered in the main window's
    /// <see cref="TerminalStateRegistry"/>, which the hooks of the session keep up to date; every prompt
    /// it sends is recorded in the project's prompt history, within its TerminalSession row.
    /// </summary>
    public class EnhancedTerminalDocument : UserControl, ITerminalHandle
    {
        /// <summary>
        /// The base command line; CommandLine appends the flag below when skip permissions is on,
        /// giving "claude --dangerously-skip-permissions".
        /// </summary>
        private const string ClaudeCommand = "claude";
        private const string SkipPermissionsFlag = " --dangerously-skip-permissions";
        /// <summary>
        /// Matches the @"path" references that Reference builds, capturing the path lazily so that
        /// two references on one line stay separate: in @"C:\a.png" @"C:\b.png", group 1 is first
        /// C:\a.png and then C:\b.png.
        /// </summary>
        private static readonly Regex FileReference = new Regex("@\"(.*?)\"", RegexOptions.Compiled);

        /// <summary>
        /// Key of this terminal in the shared registry and the id handed to the terminal control;
        /// it is distinct from SessionId, which names the database row.
        /// </summary>
        private readonly Guid _terminalId = Guid.NewGuid();
        private readonly SqliteConnectionFactory _connectionFactory = SqliteConnectionFactory.CreateDefault();
        /// <summary>
        /// Delays the waiting-for-user alert; OnStatusChanged starts it and stops it on every
        /// status change, so the alert only fires if the status stays waiting for the whole delay.
        /// </summary>
        private readonly Timer _waitingAlertTimer = new Timer();
        private Project _project;
        private string _caption;
        private bool _skipPermissions;
        /// <summary>
        /// Once set, no prompt history is written and the session row is no longer updated.
        /// </summary>
        private bool _projectDeleted;
        private TerminalStateRegistry _registry;
        /// <summary>
        /// Empty until Bind resolves the settings, so shortcuts do nothing before a project is
        /// bound.
        /// </summary>
        private Dictionary<EnhancedTerminalAction, ShortcutKey?> _shortcuts = new Dictionary<EnhancedTerminalAction, ShortcutKey?>();
        /// <summary>
        /// Local copy of the status, used by CurrentStatus and CurrentStatusSince when no registry
        /// is attached; OnStatusChanged also uses it to measure how long the previous status
        /// lasted.
        /// </summary>
        private TerminalStatus _lastStatus = TerminalStatus.Idle;
        private DateTime _statusSince = DateTime.UtcNow;

        private PanelControl pnlToolbar;
        private SimpleButton btnAttachFile;
        private SimpleButton btnAttachLatestFile;
        private SimpleButton btnScreenshot;
        private SimpleButton btnSetAgent;
        private SimpleButton btnCustomCommand;
        private SimpleButton btnSchedulePrompt;
        private CheckEdit chkSkipPermissions;
        private SimpleButton btnRestart;
        private XtermTerminalControl terminal;
        private PanelControl pnlBuffer;
        private MemoEdit txtBuffer;
        private SimpleButton btnSend;
        private ContextMenuStrip menuAgents;
        private ContextMenuStrip menuCommands;

        public EnhancedTerminalDocument()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            _waitingAlertTimer.Tick += (s, e) =>
            {
                // One-shot: the timer is stopped first, and the alert is shown only if the status
                // is still waiting when it fires.
                _waitingAlertTimer.Stop();
                if (_lastStatus == TerminalStatus.WaitingForUser)
                    ShowAlert(Localizer2.Translate("EnhancedTerminalDocument.alert.Waiting", "Claude is waiting for your answer"));
            };
        }

        /// <summary>Raised on the UI thread whenever the terminal's status changes.</summary>
        public event EventHandler<TerminalStatus> StatusChanged;

        public Guid? BoundProjectId => _project?.Id;

        Guid? ITerminalHandle.ProjectId => BoundProjectId;

        /// <summary>The TerminalSession row of this terminal: what an online scheduled entry names.</summary>
        public Guid? SessionId { get; private set; }

        public bool IsSessionAlive => terminal.IsSessionAlive;

        /// <summary>
        /// Prefers the registry's view of this terminal and falls back to the local fields when the
        /// terminal is not registered.
        /// </summary>
        public TerminalStatus CurrentStatus => _registry?.GetStatus(_terminalId) ?? _lastStatus;

        public DateTime CurrentStatusSince => _registry?.GetStatusSince(_terminalId) ?? _statusSince;

        /// <summary>The last reply of the agent, read from the transcript its hooks reported.</summary>
        public string LastReplyText
        {
            get
            {
                string reported = _registry?.GetLastReplyText(_terminalId);
                // The registry value is treated as a transcript path when a file by that name
                // exists, and its last assistant text is read from it; otherwise the value is
                // returned as reported, null included.
                return reported != null && File.Exists(reported) ? LastAssistantText(reported) : reported;
            }
        }

        public void BindToProject(Project project, string caption)
        {
            // The skip-permissions state comes from the settings' default, while the variant below
            // always forces it on.
            Bind(project, caption, Program.CurrentSettings().DefaultSkipPermissions);
        }

        public void BindToProjectWithSkipPermissions(Project project, string caption)
        {
            Bind(project, caption, true);
        }

        private void Bind(Project project, string caption, bool skipPermissions)
        {
            // _skipPermissions is set before the checkbox so that the CheckedChanged fired by this
            // assignment sees equal values and returns without starting a second session.
            _project = project;
            _caption = caption;
            _skipPermissions = skipPermissions;
            chkSkipPermissions.Checked = skipPermissions;

            // Without an open main window the terminal runs unregistered: no registry, no pipe
            // name, and status comes only from the local fields.
            MainForm main = MainWindow();
            _registry = main?.TerminalStateRegistry;
            if (_registry != null)
            {
                _registry.Register(_terminalId, caption);
                _registry.StatusChanged += Registry_StatusChanged;
                // Id and pipe name are given to the terminal before StartSession below, so the
                // session starts with them already set.
                terminal.TerminalId = _terminalId;
                terminal.PipeName = _registry.PipeName;
            }

            // Each Bind creates a fresh session id and inserts its row as active; prompts and
            // online scheduled entries refer to this id.
            SessionId = Guid.NewGuid();
            new TerminalSessionRepository(_connectionFactory).Insert(new TerminalSession
            {
                Id = SessionId.Value,
                ProjectId = project.Id,
                Label = caption,
                CreatedAt = DateTime.UtcNow,
                LastActiveAt = DateTime.UtcNow,
                IsActive = true,
                SkipPermissions = skipPermissions
            });

            AppSettings settings = Program.CurrentSettings();
            _shortcuts = TerminalShortcutResolver.Resolve(settings.TerminalShortcuts);
            // When enabled, the bound combinations are also handed to the terminal pane as
            // strings; it reports them back through ShortcutPressed, where ShortcutKey.TryParse
            // turns them into keys again.
            if (settings.TerminalShortcutsInTerminalPane)
                terminal.SetTerminalShortcuts(_shortcuts.Values.Where(k => k.HasValue).Select(k => k.Value.ToString()));
            terminal.StartSession(CommandLine(), WorkingDirectory());
        }

        private static MainForm MainWindow()
        {
            return Application.OpenForms.OfType<MainForm>().FirstOrDefault();
        }

        private string CommandLine()
        {
            return ClaudeCommand + (_skipPermissions ? SkipPermissionsFlag : string.Empty);
        }

        private string WorkingDirectory()
        {
            // Falls back to the user profile folder when the project has no path or the folder no
            // longer exists.
            return !string.IsNullOrEmpty(_project?.Path) && Directory.Exists(_project.Path)
                ? _project.Path
                : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        }

        /// <summary>Ends the agent session; the terminal leaves the registry and its row turns inactive.</summary>
        public void ShutdownSession()
        {
            // Unlike Kill, this also takes the terminal out of the registry and marks its row
            // inactive.
            terminal.KillSession();
            EndSession();
        }

        private void EndSession()
        {
            // _registry is cleared after unregistering, so a later call, such as Dispose after
            // ShutdownSession, skips this block and only marks the row inactive again.
            if (_registry != null)
            {
                _registry.StatusChanged -= Registry_StatusChanged;
                _registry.Unregister(_terminalId);
                _registry = null;
            }
            MarkSessionInactive();
        }

        private void MarkSessionInactive()
        {
            if (SessionId.HasValue && !_projectDeleted)
                new TerminalSessionRepository(_connectionFactory).UpdateActivity(SessionId.Value, DateTime.UtcNow, false);
        }

        /// <summary>The bound project was deleted: nothing more is recorded for it.</summary>
        public void MarkProjectDeleted()
        {
            _projectDeleted = true;
        }

        /// <summary>Sends a prompt for a scheduled run; safe off the UI thread.</summary>
        public void Send(string prompt)
        {
            // BeginInvoke is asynchronous when called from another thread, so this can return
            // before the prompt is sent; SendPrompt's checks still apply when it runs, and the
            // prompt is recorded with the Scheduled source.
            OnUiThread(() => SendPrompt(prompt, PromptSource.Scheduled));
        }

        public void Kill()
        {
            OnUiThread(() => terminal.KillSession());
        }

        private void OnUiThread(Action action)
        {
            // Needs the control's window handle; calls already on the UI thread run at once.
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// Sends <paramref name="text"/> to the agent and records it. Text longer than the settings'
        /// threshold goes as a reference to a file that holds it.
        /// </summary>
        private void SendPrompt(string text, PromptSource source)
        {
            // Blank text or a dead session is dropped silently: nothing is sent or recorded.
            if (string.IsNullOrWhiteSpace(text) || !terminal.IsSessionAlive)
                return;
            AppSettings settings = Program.CurrentSettings();
            // With a threshold of 4000, a 4001-character prompt is written to a .md file under the
            // temp folder and only its @"path" reference is typed into the terminal.
            if (text.Length > settings.BufferToFileThresholdChars)
            {
                string folder = Path.Combine(Path.GetTempPath(), "ZaldeRix", "Prompts");
                Directory.CreateDirectory(folder);
                // A second-resolution timestamp plus six hex characters of a new Guid keep names
                // apart when several prompts spill within the same second.
                string file = Path.Combine(folder, "prompt-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".md");
                File.WriteAllText(file, text);
                text = Reference(file);
            }
            // The text is sent before it is recorded, so the agent always gets the original paths,
            // while the history may store rewritten copies.
            terminal.SendText(text);
            RecordPrompt(text, source, settings);
        }

        private static string Reference(string path)
        {
            return "@\"" + path + "\"";
        }

        private void RecordPrompt(string text, PromptSource source, AppSettings settings)
        {
            // Prompts sent before Bind or after the project was deleted reach the terminal but
            // leave no history.
            if (_projectDeleted || _project == null)
                return;
            var entry = new PromptHistoryEntry
            {
                Id = Guid.NewGuid(),
                ProjectId = _project.Id,
                TerminalSessionId = SessionId,
                PromptText = text,
                Source = source,
                SentAt = DateTime.UtcNow
            };
            // In copy mode the stored text points at the copies, so the history keeps working if
            // the source files are deleted; a spilled prompt file is copied this way too.
            if (settings.PromptHistoryFileCopyMode == PromptHistoryFileCopyMode.ReferenceAndCopy)
                entry.PromptText = CopyReferencedFiles(text, entry.Id);
            new PromptHistoryRepository(_connectionFactory).Insert(entry);
            // A recorded prompt also marks the session row active again with a fresh activity
            // time.
            if (SessionId.HasValue)
                new TerminalSessionRepository(_connectionFactory).UpdateActivity(SessionId.Value, DateTime.UtcNow, true);
            // Announces the stored entry, with any rewritten paths, to other listeners.
            PromptHistoryEvents.RaisePromptRecorded(entry);
        }

        /// <summary>Copies each file the prompt refers to into PromptHistoryFiles/&lt;entry id&gt; and points the references there.</summary>
        private static string CopyReferencedFiles(string text, Guid entryId)
        {
            // One folder per history entry, created only when at least one referenced file exists,
            // so same-named files from different prompts do not collide.
            string folder = Path.Combine(Program.DataFolder(), "PromptHistoryFiles", entryId.ToString());
            return FileReference.Replace(text, match =>
            {
                string source = match.Groups[1].Value;
                // References to missing files are left exactly as they were written.
                if (!File.Exists(source))
                    return match.Value;
                Directory.CreateDirectory(folder);
                string copy = Path.Combine(folder, Path.GetFileName(source));
                // The copy keeps the file name and overwrites within the entry folder, so two
                // references to different files with the same name end up as a single copy.
                File.Copy(source, copy, true);
                return Reference(copy);
            });
        }

        private void SendReferences(IEnumerable<string> paths, PromptSource source)
        {
            // Each path becomes one reference and they are separated by spaces, e.g. two files
            // give @"a.png" @"b.png"; an empty sequence sends nothing.
            string references = string.Join(" ", paths.Select(Reference));
            if (references.Length > 0)
                SendPrompt(references, source);
        }

        /// <summary>Runs one of the enhanced actions, as its toolbar button or shortcut asks.</summary>
        private void Run(EnhancedTerminalAction action)
        {
            // Toolbar clicks, the Send button, CustomControl shortcuts and the terminal pane's
            // shortcuts all arrive here.
            switch (action)
            {
                case EnhancedTerminalAction.Send:
                    string buffer = txtBuffer.Text;
                    // The buffer is cleared only when the prompt was sent, so text typed while the
                    // session is dead stays in place.
                    if (!string.IsNullOrWhiteSpace(buffer) && terminal.IsSessionAlive)
                    {
                        SendPrompt(buffer, PromptSource.Send);
                        txtBuffer.Text = string.Empty;
                    }
                    break;
                case EnhancedTerminalAction.AttachFile:
                    using (var dialog = new XtraOpenFileDialog { Filter = "All files|*.*" })
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            SendReferences(new[] { dialog.FileName }, PromptSource.AttachFile);
                    }
                    break;
                case EnhancedTerminalAction.AttachLatestFile:
                    AttachLatestFile();
                    break;
                case EnhancedTerminalAction.Screenshot:
                    TakeScreenshot();
                    break;
                case EnhancedTerminalAction.SetAgent:
                    ShowMenu(menuAgents, btnSetAgent, BuildAgentItems());
                    break;
                case EnhancedTerminalAction.CustomCommand:
                    ShowMenu(menuCommands, btnCustomCommand, BuildCommandItems());
                    break;
                case EnhancedTerminalAction.SchedulePrompt:
                    SchedulePrompt();
                    break;
                case EnhancedTerminalAction.SkipPermissions:
                    // Toggling the checkbox triggers its CheckedChanged handler, which restarts
                    // the session with the new command line.
                    chkSkipPermissions.Checked = !chkSkipPermissions.Checked;
                    break;
                case EnhancedTerminalAction.Restart:
                    terminal.RestartSession();
                    break;
            }
        }

        private void AttachLatestFile()
        {
            string folder = Program.CurrentSettings().WatchFolderPath;
            // Looks only at the top level of the watch folder and takes the file with the newest
            // last-write time.
            FileInfo latest = !string.IsNullOrEmpty(folder) && Directory.Exists(folder)
                ? new DirectoryInfo(folder).GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                : null;
            if (latest == null)
            {
                ClaudeToaster.Warning(FindForm(), Localizer2.Translate("EnhancedTerminalDocument.toast.NoLatestFile", "No file to attach"),
                    Localizer2.Translate("EnhancedTerminalDocument.toast.NoLatestFileBody", "The watch folder of the settings is not set, missing or empty."));
                return;
            }
            SendReferences(new[] { latest.FullName }, PromptSource.AttachLatestFile);
        }

        private void TakeScreenshot()
        {
            Form main = FindForm();
            // The form is hidden only when the setting asks for it and there is a form to hide.
            bool hide = Program.CurrentSettings().HideAppWhileCapturingScreenshot && main != null;
            if (hide)
                main.Hide();
            Bitmap picture;
            try
            {
                picture = ScreenRegionCaptureForm.CaptureRegion();
            }
            finally
            {
                // Runs in finally so the form comes back even if capturing throws.
                if (hide)
                    main.Show();
            }
            // No bitmap means nothing is saved or sent.
            if (picture == null)
                return;
            string folder = Path.Combine(Program.DataFolder(), "Screenshots");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "screenshot-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png");
            // The bitmap is disposed once the PNG is written; the file under the data folder's
            // Screenshots is what gets referenced.
            using (picture)
                picture.Save(file, ImageFormat.Png);
            SendReferences(new[] { file }, PromptSource.AttachFile);
        }

        private IEnumerable<ToolStripItem> BuildAgentItems()
        {
            List<AgentModelEntry> agents = Program.CurrentSettings().AgentModels;
            // The built-in defaults are used only when the settings list no agents; each item
            // sends its agent's command as an ordinary prompt.
            foreach (AgentModelEntry agent in agents.Count > 0 ? agents : AgentModelEntry.Defaults)
                yield return new ToolStripMenuItem(agent.Label, null, (s, e) => SendPrompt(agent.Command, PromptSource.SetAgent));
        }

        private IEnumerable<ToolStripItem> BuildCommandItems()
        {
            var commands = new List<ClaudeCommandFile>();
            // The project's own command folder comes first, then the folder from the settings, so
            // project commands are listed at the top.
            if (!string.IsNullOrEmpty(_project?.Path))
                commands.AddRange(ClaudeCommandParser.ParseDirectory(Path.Combine(_project.Path, ".claude", "commands")));
            commands.AddRange(ClaudeCommandParser.ParseDirectory(Program.CurrentSettings().CustomCommandsDirectoryPath));
            // A disabled placeholder keeps the menu from showing up empty.
            if (commands.Count == 0)
                yield return new ToolStripMenuItem(Localizer2.Translate("EnhancedTerminalDocument.menu.NoCommands", "(no custom commands)")) { Enabled = false };
            foreach (ClaudeCommandFile command in commands)
                yield return new ToolStripMenuItem(command.Name, null, (s, e) => RunCustomCommand(command)) { ToolTipText = command.Description };
        }

        /// <summary>Asks for the command's arguments, then sends the assembled command line.</summary>
        private void RunCustomCommand(ClaudeCommandFile command)
        {
            IReadOnlyList<string> hints = ClaudeCommandParser.SplitArgumentHint(command.ArgumentHint);
            var positional = new List<string>();
            // Asks once per positional argument: with MaxPositionalArg 2 and a single hint "file",
            // the prompts read "file" and then "$2".
            for (int i = 0; i < command.MaxPositionalArg; i++)
            {
                string value = XtraInputBox.Show(this, command.Syntax, i < hints.Count ? hints[i] : "$" + (i + 1), string.Empty);
                // Cancelling any prompt abandons the command, and nothing is sent.
                if (value == null)
                    return;
                positional.Add(value);
            }
            string arguments = null;
            if (command.UsesArgumentsPlaceholder)
            {
                // The free-form $ARGUMENTS value is asked for only when the command uses that
                // placeholder, labelled by its parameter description when there is one.
                arguments = XtraInputBox.Show(this, command.Syntax, command.ParameterDescription.Length > 0 ? command.ParameterDescription : "$ARGUMENTS", string.Empty);
                if (arguments == null)
                    return;
            }
            SendPrompt(ClaudeCommandParser.AssembleCommandLine(command, positional.ToArray(), arguments), PromptSource.CustomCommand);
        }

        private static void ShowMenu(ContextMenuStrip menu, Control under, IEnumerable<ToolStripItem> items)
        {
            // Items are rebuilt on every open, so changes to the settings or command files show up
            // without a restart; ToArray runs the lazy item builders here.
            menu.Items.Clear();
            menu.Items.AddRange(items.ToArray());
            // Opens at the bottom-left corner of the button.
            menu.Show(under, new Point(0, under.Height));
        }

        private void SchedulePrompt()
        {
            // Needs a bound project and a session row, since the entry is tied to this session
            // through OnlineTerminalSessionId.
            if (_project == null || !SessionId.HasValue)
                return;
            using (var dialog = new ScheduleOnlinePromptDialog(_project))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                dialog.BuildResult(out ScheduledPrompt entry, out List<ScheduledPromptStep> steps);
                // The dialog supplies the content, while ids, creation time, status and session
                // link are set here, and each step is pointed at its parent entry.
                entry.Id = Guid.NewGuid();
                entry.CreatedAt = DateTime.UtcNow;
                entry.Status = ScheduledEntryStatus.Scheduled;
                entry.OnlineTerminalSessionId = SessionId;
                foreach (ScheduledPromptStep step in steps)
                {
                    step.Id = Guid.NewGuid();
                    step.ScheduledPromptId = entry.Id;
                }
                new ScheduledPromptRepository(_connectionFactory).Insert(entry, steps);
            }
            // Asks the main window's scheduler to scan now so the new entry is picked up without
            // waiting for its next pass.
            MainWindow()?.AliveScheduler?.ScanNow();
        }

        private void chkSkipPermissions_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores changes before Bind and changes that match the current state, such as the
            // one Bind itself makes.
            if (_project == null || chkSkipPermissions.Checked == _skipPermissions)
                return;
            _skipPermissions = chkSkipPermissions.Checked;
            if (SessionId.HasValue && !_projectDeleted)
                new TerminalSessionRepository(_connectionFactory).UpdateSkipPermissions(SessionId.Value, _skipPermissions);
            // Starts the session again so the new command line, with or without the flag, takes
            // effect.
            terminal.StartSession(CommandLine(), WorkingDirectory());
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the key so the terminal and the other controls never see it.
            if (ShortcutKeyConverter.TryFromKeys(keyData, out ShortcutKey pressed) && RunShortcut(pressed))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool RunShortcut(ShortcutKey pressed)
        {
            // The first binding whose key matches wins, in dictionary enumeration order; unbound
            // actions have no value and are skipped.
            foreach (KeyValuePair<EnhancedTerminalAction, ShortcutKey?> binding in _shortcuts)
            {
                if (binding.Value.HasValue && binding.Value.Value.Equals(pressed))
                {
                    Run(binding.Key);
                    return true;
                }
            }
            return false;
        }

        private void terminal_ShortcutPressed(object sender, string combo)
        {
            // Combos that do not parse are ignored.
            if (ShortcutKey.TryParse(combo, out ShortcutKey pressed))
                RunShortcut(pressed);
        }

        private void terminal_MarkdownLinkClicked(object sender, string path)
        {
            MainForm main = MainWindow();
            if (main == null)
                return;
            // With a bound project the file is opened in that project's context.
            if (_project != null)
                main.OpenMarkdownFile(path, _project);
            else
                main.OpenMarkdownFile(path);
        }

        private void terminal_SessionExited(object sender, int exitCode)
        {
            // Only the row is marked inactive; the terminal stays registered, so the registry
            // still reports its status.
            MarkSessionInactive();
        }

        private void Registry_StatusChanged(object sender, TerminalStateChangedEventArgs e)
        {
            // The registry is shared by every terminal of the main window, so events for other
            // terminals are dropped here.
            if (e.TerminalId != _terminalId)
                return;
            // Registry events may come from another thread, and the handler touches controls and a
            // forms timer.
            OnUiThread(() => OnStatusChanged(e.Status));
        }

        /// <summary>Follows the status: raises StatusChanged and the alerts the settings ask for.</summary>
        private void OnStatusChanged(TerminalStatus status)
        {
            AppSettings settings = Program.CurrentSettings();
            // Time spent in the previous status, measured before the fields are reset.
            TimeSpan spent = DateTime.UtcNow - _statusSince;
            TerminalStatus previous = _lastStatus;
            _lastStatus = status;
            _statusSince = DateTime.UtcNow;
            _waitingAlertTimer.Stop();
            // With a threshold of 10 seconds, Working for 12 seconds and then Idle shows "Task
            // completed", while Working for 5 seconds shows nothing; errors use the same gate.
            bool longEnough = spent.TotalSeconds >= settings.AlertThresholdSeconds;
            // Completion counts only as the step from Working to Idle, and the chain shows at most
            // one alert per change.
            if (status == TerminalStatus.Idle && previous == TerminalStatus.Working && settings.AlertOnTaskCompletion && longEnough)
                ShowAlert(Localizer2.Translate("EnhancedTerminalDocument.alert.Completed", "Task completed"));
            else if (status == TerminalStatus.Error && settings.AlertOnError && longEnough)
                ShowAlert(Localizer2.Translate("EnhancedTerminalDocument.alert.Error", "The terminal reached an error"));
            else if (status == TerminalStatus.WaitingForUser && settings.AlertOnWaitingForUser)
            {
                // Waiting alerts are delayed instead of gated: a threshold of 30 waits 30000 ms,
                // and 0 or less still waits 1000 ms.
                _waitingAlertTimer.Interval = Math.Max(1, settings.AlertThresholdSeconds) * 1000;
                _waitingAlertTimer.Start();
            }
            StatusChanged?.Invoke(this, status);
        }

        private void ShowAlert(string title)
        {
            Form main = FindForm();
            if (main == null)
                return;
            // A persistent toast at the bottom right of the screen, titled with the event and
            // described by the terminal's caption.
            ClaudeToaster.Create(main)
                .WithTitle(title)
                .WithDescription(_caption)
                .AtVertical(VerticalPosition.Bottom)
                .AtHorizontal(HorizontalPosition.Right)
                .RelativeToParent(false)
                .AsPersistent()
                .Show();
        }

        /// <summary>The text of the last assistant message of a Claude Code transcript (JSON lines).</summary>
        private static string LastAssistantText(string transcriptPath)
        {
            try
            {
                // Walks the JSON lines from the end, so the first assistant record found is the
                // latest one.
                foreach (string line in Enumerable.Reverse(File.ReadAllLines(transcriptPath)))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    JObject record = JObject.Parse(line);
                    if ((string)record["type"] != "assistant")
                        continue;
                    // Joins only the content parts of type text; a missing or non-array content
                    // gives an empty string.
                    return string.Concat(((record["message"]?["content"] as JArray) ?? new JArray())
                        .Where(part => (string)part["type"] == "text")
                        .Select(part => (string)part["text"]));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is Newtonsoft.Json.JsonException)
            {
            }
            // Returns null when no assistant record exists or when reading or parsing failed.
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing ends the session's registry entry and marks its row inactive, without
                // killing the process here.
                EndSession();
                _waitingAlertTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The seven toolbar buttons are placed 100 px apart from x = 4, which puts the checkbox at
        /// 708, and each one calls Run with its action, just as the shortcuts do. The terminal is
        /// added first so that the panels, added later, dock to the top and bottom first and the
        /// terminal fills the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlToolbar = new PanelControl();
            this.btnAttachFile = new SimpleButton();
            this.btnAttachLatestFile = new SimpleButton();
            this.btnScreenshot = new SimpleButton();
            this.btnSetAgent = new SimpleButton();
            this.btnCustomCommand = new SimpleButton();
            this.btnSchedulePrompt = new SimpleButton();
            this.chkSkipPermissions = new CheckEdit();
            this.btnRestart = new SimpleButton();
            this.terminal = new XtermTerminalControl();
            this.pnlBuffer = new PanelControl();
            this.txtBuffer = new MemoEdit();
            this.btnSend = new SimpleButton();
            this.menuAgents = new ContextMenuStrip();
            this.menuCommands = new ContextMenuStrip();
            ((System.ComponentModel.ISupportInitialize)(this.pnlToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSkipPermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBuffer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuffer.Properties)).BeginInit();
            this.pnlToolbar.SuspendLayout();
            this.pnlBuffer.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlToolbar
            //
            int x = 4;
            foreach (var (button, name, text, action) in new (SimpleButton, string, string, EnhancedTerminalAction)[]
            {
                (this.btnAttachFile, "btnAttachFile", "Attach File", EnhancedTerminalAction.AttachFile),
                (this.btnAttachLatestFile, "btnAttachLatestFile", "Attach Latest", EnhancedTerminalAction.AttachLatestFile),
                (this.btnScreenshot, "btnScreenshot", "Screenshot", EnhancedTerminalAction.Screenshot),
                (this.btnSetAgent, "btnSetAgent", "Agent ▾", EnhancedTerminalAction.SetAgent),
                (this.btnCustomCommand, "btnCustomCommand", "Commands ▾", EnhancedTerminalAction.CustomCommand),
                (this.btnSchedulePrompt, "btnSchedulePrompt", "Schedule...", EnhancedTerminalAction.SchedulePrompt),
                (this.btnRestart, "btnRestart", "Restart", EnhancedTerminalAction.Restart),
            })
            {
                button.Location = new Point(x, 4);
                button.Name = name;
                button.Size = new Size(96, 26);
                button.Text = text;
                button.Click += (s, e) => Run(action);
                this.pnlToolbar.Controls.Add(button);
                x += 100;
            }
            this.chkSkipPermissions.Location = new Point(x + 4, 8);
            this.chkSkipPermissions.Name = "chkSkipPermissions";
            this.chkSkipPermissions.Properties.Caption = "Skip permissions";
            this.chkSkipPermissions.Size = new Size(140, 20);
            this.chkSkipPermissions.CheckedChanged += new EventHandler(this.chkSkipPermissions_CheckedChanged);
            this.pnlToolbar.Controls.Add(this.chkSkipPermissions);
            this.pnlToolbar.Dock = DockStyle.Top;
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new Size(900, 34);
            //
            // terminal
            //
            this.terminal.Dock = DockStyle.Fill;
            this.terminal.Name = "terminal";
            this.terminal.SessionExited += new EventHandler<int>(this.terminal_SessionExited);
            this.terminal.MarkdownLinkClicked += new EventHandler<string>(this.terminal_MarkdownLinkClicked);
            this.terminal.FilesDropped += (s, paths) => SendReferences(paths, PromptSource.AttachFile);
            this.terminal.ShortcutPressed += new EventHandler<string>(this.terminal_ShortcutPressed);
            //
            // pnlBuffer
            //
            this.txtBuffer.Dock = DockStyle.Fill;
            this.txtBuffer.Name = "txtBuffer";
            this.txtBuffer.Properties.NullValuePrompt = "Compose a prompt here, then Send";
            this.btnSend.Dock = DockStyle.Right;
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(96, 70);
            this.btnSend.Text = "Send";
            this.btnSend.Click += (s, e) => Run(EnhancedTerminalAction.Send);
            this.pnlBuffer.Controls.Add(this.txtBuffer);
            this.pnlBuffer.Controls.Add(this.btnSend);
            this.pnlBuffer.Dock = DockStyle.Bottom;
            this.pnlBuffer.Name = "pnlBuffer";
            this.pnlBuffer.Size = new Size(900, 70);
            //
            // EnhancedTerminalDocument
            //
            this.Controls.Add(this.terminal);
            this.Controls.Add(this.pnlBuffer);
            this.Controls.Add(this.pnlToolbar);
            this.Name = "EnhancedTerminalDocument";
            this.Size = new Size(900, 600);
            ((System.ComponentModel.ISupportInitialize)(this.pnlToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSkipPermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBuffer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuffer.Properties)).EndInit();
            this.pnlToolbar.ResumeLayout(false);
            this.pnlBuffer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
