/*
 * Edits the app's settings in a tabbed modal dialog. The constructor builds the controls,
 * localizes them, attaches help tooltips, then copies the current settings into the controls and a
 * few working fields. While the dialog is open, only those controls and fields change, and
 * sub-dialogs can replace the shortcut draft. Save writes every value back onto the settings
 * object in one pass, persists it, and closes with OK. Cancel closes without touching the
 * settings, so the working copies are simply dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Shortcuts;
using static ZaldeRix.App.Windowing.Localizer2;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using SolsaTor.LicenseClient;

namespace ZaldeRix.App.Forms.Settings
{
    /// <summary>
    /// Tabbed Settings dialog.
    /// </summary>
    public class SettingsDialog : XtraForm
    {
        // Content-derived keys: string extraction only picks up literals, so the
        // declaration below is what makes these discoverable.
        // Must stay in sync with ExplorerColumnKeys/ExplorerColumnLabels.
        private static readonly string[] ExplorerColumnKeys =
            { "DateModified", "TypeName", "Size", "DateCreated", "Attributes", "Owner" };
        /// <summary>
        /// English fallback labels, kept parallel to ExplorerColumnKeys: the label for a key sits
        /// at the same index, so reordering one array without the other gives columns the wrong
        /// names.
        /// </summary>
        private static readonly string[] ExplorerColumnLabels =
            { "Date modified", "Type", "Size", "Date created", "Attributes", "Owner" };
        private static void DeclareColumnLabelKeys()
        {
            S("SettingsDialog.col.DateModified", "Date modified");
            S("SettingsDialog.col.TypeName", "Type");
            S("SettingsDialog.col.Size", "Size");
            S("SettingsDialog.col.DateCreated", "Date created");
            S("SettingsDialog.col.Attributes", "Attributes");
            S("SettingsDialog.col.Owner", "Owner");
        }

        // Localized display label for a column key, falling back to the raw key
        // if the key is unknown (e.g. an unexpected value in the user's settings).
        private static string ExplorerColumnLabelFor(string key)
        {
            // Example: "Size" is at index 2, so the result is S("SettingsDialog.col.Size",
            // "Size"). A key that is not in the array returns unchanged, so a stale saved column
            // still gets a readable row instead of throwing.
            var idx = Array.IndexOf(ExplorerColumnKeys, key);
            if (idx < 0) return key;
            return S("SettingsDialog.col." + key, ExplorerColumnLabels[idx]);
        }

        /// <summary>
        /// Holds copies of the agent entries, built in LoadFromSettings and bound as the grid's
        /// data source. Grid edits and the Add and Remove buttons change only these copies until
        /// Save copies the list into the settings.
        /// </summary>
        private BindingList<AgentModelEntry> _agentModels;
        // working copy of the user's toolbar keyboard shortcuts; only persisted
        // when the main Save button is clicked (Cancel discards it)
        private Dictionary<EnhancedTerminalAction, ShortcutKey?> _shortcutDraft;
        /// <summary>
        /// Draft of the terminal-pane flag from the shortcuts dialog; like _shortcutDraft, it is
        /// written to the settings only by Save.
        /// </summary>
        private bool _shortcutsInTerminalPane;

        private IContainer components;
        private TabPane tabPane1;
        private TabNavigationPage pageGeneral;
        private LabelControl lblLanguage;
        private ComboBoxEdit cboLanguage;
        private CheckEdit chkSingleInstance;
        private LabelControl helpSingleInstance;
        private LabelControl lblSingleInstance;
        private TabNavigationPage pageTerminal;
        private LabelControl lblAgentModels;
        private CheckEdit chkDefaultSkipPermissions;
        private LabelControl helpDefaultSkipPermissions;
        private LabelControl lblDefaultSkipPermissions;
        private CheckEdit chkEnableTerminalContextMenu;
        private LabelControl helpEnableTerminalContextMenu;
        private LabelControl lblEnableTerminalContextMenu;
        private CheckEdit chkHideAppWhileCapturing;
        private LabelControl helpHideAppWhileCapturing;
        private LabelControl lblHideAppWhileCapturing;
        private LabelControl lblShortcuts;
        private SimpleButton btnShortcuts;
        private LabelControl lblAlertOnTaskCompletion;
        private CheckEdit chkAlertOnTaskCompletion;
        private LabelControl helpAlertOnTaskCompletion;
        private LabelControl lblAlertThresholdSeconds;
        private SpinEdit spinAlertThresholdSeconds;
        private LabelControl helpAlertThresholdSeconds;
        private TabNavigationPage pageAlerts;
        private LabelControl lblAlertOnError;
        private CheckEdit chkAlertOnError;
        private LabelControl helpAlertOnError;
        private LabelControl lblAlertOnWaitingForUser;
        private CheckEdit chkAlertOnWaitingForUser;
        private LabelControl helpAlertOnWaitingForUser;
        private GridControl gridAgentModels;
        private GridView gridViewAgentModels;
        private GridColumn colAgentLabel;
        private GridColumn colAgentCommand;
        private SimpleButton btnAddAgentModel;
        private SimpleButton btnRemoveAgentModel;
        private LabelControl lblWatchFolder;
        private TextEdit txtWatchFolder;
        private SimpleButton btnBrowseWatchFolder;
        private LabelControl lblCustomCommandsPath;
        private TextEdit txtCustomCommandsPath;
        private SimpleButton btnBrowseCustomCommandsPath;
        private LabelControl lblBufferThreshold;
        private LabelControl helpBufferThreshold;
        private SpinEdit txtBufferThreshold;
        private LabelControl lblPromptCopyMode;
        private LabelControl helpPromptCopyMode;
        private ComboBoxEdit cboPromptCopyMode;
        private TabNavigationPage pageSpeedDial;
        private TabNavigationPage pageProjectExplorer;
        private LabelControl lblExplorerColumns;
        private CheckedListBoxControl chkListExplorerColumns;
        private SimpleButton btnMoveColumnUp;
        private SimpleButton btnMoveColumnDown;
        private LabelControl lblWeatherApiKey;
        private LabelControl helpWeatherApiKey;
        private TextEdit txtWeatherApiKey;
        private LabelControl lblWeatherLocation;
        private TextEdit txtWeatherLocation;
        private LabelControl lblUseMetric;
        private LabelControl helpUseMetric;
        private CheckEdit chkUseMetric;
        private TabNavigationPage pageDataManagement;
        private LabelControl lblLicense;
        private SimpleButton btnLicense;
        private LabelControl lblLicenseStatus;
        private SimpleButton btnManageRecentProjects;
        private SimpleButton btnManageTags;
        private SimpleButton btnManagePromptHistory;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;

        /// <summary>
        /// The order matters: the controls must exist before localization and tooltips touch them,
        /// and LoadFromSettings fills them last. It runs after localization, so the values it loads
        /// are not overwritten by localized defaults.
        /// </summary>
        public SettingsDialog()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            WireHelpTips();
            LoadFromSettings();
            ShowLicenseStatus();
        }

        /// <summary>
        /// The manage dialog can change the license state, so the status label is read again after
        /// it closes.
        /// </summary>
        private void btnLicense_Click(object sender, EventArgs e)
        {
            LicenseGate.ShowManageDialog(this);
            ShowLicenseStatus();
        }

        private void btnAddAgentModel_Click(object sender, EventArgs e)
        {
            // Adding to the BindingList shows the row in the bound grid at once; "New" and "/model
            // " are placeholders for the user to edit in place.
            _agentModels.Add(new AgentModelEntry { Label = "New", Command = "/model " });
        }

        private void btnRemoveAgentModel_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row is focused (for example, an empty grid), so
            // nothing is removed. The "as" cast also skips any row that is not an AgentModelEntry.
            var handle = gridViewAgentModels.FocusedRowHandle;
            if (handle < 0) return;
            var entry = gridViewAgentModels.GetRow(handle) as AgentModelEntry;
            if (entry != null) _agentModels.Remove(entry);
        }

        private void btnMoveColumnUp_Click(object sender, EventArgs e)
        {
            // -1 moves the selected column one place toward the top; MoveSelectedColumn ignores
            // the move if it would leave the list.
            MoveSelectedColumn(-1);
        }

        private void btnMoveColumnDown_Click(object sender, EventArgs e)
        {
            MoveSelectedColumn(1);
        }

        private void btnBrowseWatchFolder_Click(object sender, EventArgs e)
        {
            using (var dlg = new XtraFolderBrowserDialog())
            {
                // The current text is used as the start folder only when it names an existing
                // directory. If the dialog is cancelled, the text box keeps whatever it held.
                if (Directory.Exists(txtWatchFolder.Text)) dlg.SelectedPath = txtWatchFolder.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtWatchFolder.Text = dlg.SelectedPath;
                }
            }
        }

        private void btnBrowseCustomCommandsPath_Click(object sender, EventArgs e)
        {
            using (var dlg = new XtraFolderBrowserDialog())
            {
                // Same pattern as the watch folder: preselect only an existing directory, and
                // change the text only on OK.
                if (Directory.Exists(txtCustomCommandsPath.Text)) dlg.SelectedPath = txtCustomCommandsPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtCustomCommandsPath.Text = dlg.SelectedPath;
                }
            }
        }

        private void btnManageRecentProjects_Click(object sender, EventArgs e)
        {
            using (var dlg = new ManageRecentProjectsDialog())
            {
                // The result is ignored; nothing from this dialog flows into the values Save
                // writes.
                dlg.ShowDialog(this);
            }
        }

        private void btnManageTags_Click(object sender, EventArgs e)
        {
            using (var dlg = new ManageTagsDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        private void btnManagePromptHistory_Click(object sender, EventArgs e)
        {
            using (var dlg = new ManagePromptHistoryDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        private void btnShortcuts_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current draft, not the saved settings, so edits from an
            // earlier OK in this session are kept. A non-OK result leaves both drafts untouched.
            using (var dlg = new ShortcutsDialog(_shortcutDraft, _shortcutsInTerminalPane))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                _shortcutDraft = dlg.Result;
                _shortcutsInTerminalPane = dlg.InTerminalPane;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The settings object from Program is changed field by field and then saved. Fields
            // this dialog has no control for keep their current values.
            var settings = Program.CurrentSettings();

            // Captured before it is overwritten, so the restart notice appears only when the
            // language really changed.
            var previousLanguage = settings.Language;
            // Index 1 is the second combo item; any other index, including -1 for no selection,
            // stores "en".
            settings.Language = cboLanguage.SelectedIndex == 1 ? "es" : "en";

            settings.AgentModels = _agentModels.ToList();
            // Blank or whitespace-only path text is stored as null rather than as an empty string.
            settings.WatchFolderPath = string.IsNullOrWhiteSpace(txtWatchFolder.Text) ? null : txtWatchFolder.Text;
            settings.CustomCommandsDirectoryPath = string.IsNullOrWhiteSpace(txtCustomCommandsPath.Text) ? null : txtCustomCommandsPath.Text;
            // The cast truncates any fraction; the spin editor limits the value to 100..1,000,000.
            settings.BufferToFileThresholdChars = (int)txtBufferThreshold.Value;
            settings.PromptHistoryFileCopyMode = cboPromptCopyMode.SelectedIndex == 1
                ? PromptHistoryFileCopyMode.ReferenceAndCopy
                : PromptHistoryFileCopyMode.ReferenceOnly;
            settings.WeatherApiKey = string.IsNullOrWhiteSpace(txtWeatherApiKey.Text) ? null : txtWeatherApiKey.Text;
            // Removes all whitespace, so "40.7, -74.0" is stored as "40.7,-74.0".
            settings.WeatherLocation = string.IsNullOrWhiteSpace(txtWeatherLocation.Text) ? null : Regex.Replace(txtWeatherLocation.Text, @"\s+", string.Empty);
            settings.UseMetricSystem = chkUseMetric.Checked;
            settings.DefaultSkipPermissions = chkDefaultSkipPermissions.Checked;
            settings.EnableTerminalContextMenu = chkEnableTerminalContextMenu.Checked;
            settings.HideAppWhileCapturingScreenshot = chkHideAppWhileCapturing.Checked;
            // Turns the draft dictionary back into the stored binding form;
            // TerminalShortcutResolver.Resolve did the reverse on load.
            settings.TerminalShortcuts = TerminalShortcutResolver.ToBindings(_shortcutDraft);
            settings.TerminalShortcutsInTerminalPane = _shortcutsInTerminalPane;
            settings.AlertOnTaskCompletion = chkAlertOnTaskCompletion.Checked;
            settings.AlertOnError = chkAlertOnError.Checked;
            settings.AlertOnWaitingForUser = chkAlertOnWaitingForUser.Checked;
            // The spin editor keeps this between 1 and 3600; the cast drops any fraction.
            settings.AlertThresholdSeconds = (int)spinAlertThresholdSeconds.Value;
            settings.SingleInstanceEnabled = chkSingleInstance.Checked;

            // Collects the checked keys in their on-screen order, so the order set with Move Up
            // and Move Down is what gets saved. An unchecked column is left out entirely.
            var selectedColumns = new List<string>();
            foreach (CheckedListBoxItem item in chkListExplorerColumns.Items)
            {
                if (item.CheckState == CheckState.Checked) selectedColumns.Add((string)item.Value);
            }
            settings.FileExplorerColumns = selectedColumns;

            // The settings are persisted before the notice is shown, so the language change is
            // kept even if the message box fails.
            Program.SaveSettings(settings);

            // Only shown when the value actually changed.
            if (!string.Equals(previousLanguage, settings.Language, StringComparison.OrdinalIgnoreCase))
            {
                XtraMessageBox.Show(
                    this,
                    Localizer2.S("SettingsDialog.msg.LanguageRestart.Body",
                        "The language will change the next time the app starts. Please close and reopen the app to apply it."),
                    Localizer2.S("SettingsDialog.msg.LanguageRestart.Title", "Language changed"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            // btnSave has no DialogResult of its own, so the handler sets OK itself before
            // closing.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each help icon label gets a tooltip whose title and body come from S with English
        /// fallback text, so untranslated keys still show English.
        /// </summary>
        private void WireHelpTips()
        {
            helpBufferThreshold.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.BufferThreshold.Title", "Buffer-to-file threshold (chars)"),
                S("SettingsDialog.help.BufferThreshold.Body", "When a prompt's text is longer than this many characters, it is written to a temporary file and sent to Claude Code as an @\"path\" file reference instead of pasted inline. Lower this if the terminal feels sluggish on long prompts; raise it if you prefer prompts to stay inline."));
            helpPromptCopyMode.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.PromptCopyMode.Title", "Prompt History file copy mode"),
                S("SettingsDialog.help.PromptCopyMode.Body", "Reference Only keeps a pointer to the original file you attached. Reference and Copy also copies the file into the app's PromptHistoryFiles folder, so the entry still works even if the original file is later moved or deleted."));
            helpWeatherApiKey.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.WeatherApiKey.Title", "Weather API Key"),
                S("SettingsDialog.help.WeatherApiKey.Body", "A free API key from weatherapi.com, used by the Speed Dial weather widget to fetch current conditions and tomorrow's forecast. Leave blank to hide the weather widget."));
            helpUseMetric.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.UseMetric.Title", "Use Metric System"),
                S("SettingsDialog.help.UseMetric.Body", "Shows temperatures in Celsius and wind speed in kph when checked, or Fahrenheit and mph when unchecked."));
            helpDefaultSkipPermissions.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.DefaultSkipPermissions.Title", "Skip Permissions by default"),
                S("SettingsDialog.help.DefaultSkipPermissions.Body", "When checked, every new Enhanced Terminal launches Claude Code with --dangerously-skip-permissions, which bypasses Claude Code's permission prompts. This is dangerous — leave it off unless you understand the risk. You can still toggle it per terminal from the toolbar."));
            helpEnableTerminalContextMenu.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.EnableTerminalContextMenu.Title", "Enable terminal right-click menu"),
                S("SettingsDialog.help.EnableTerminalContextMenu.Body", "The Enhanced Terminal's right-click menu is off by default (it's the full stock browser context menu — Emoji, Undo, Inspect, etc. — which doesn't fit a terminal). Selecting text still copies it automatically, and Ctrl+V still pastes, either way. Check this only if you specifically want right-click access to Copy/Paste."));
            helpHideAppWhileCapturing.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.HideAppWhileCapturing.Title", "Hide app to take screenshots"),
                S("SettingsDialog.help.HideAppWhileCapturing.Body", "When checked (default), the whole app disappears while you drag out the screenshot region and comes back as soon as you let go, so the feature works on a single monitor and the app never shows up in the capture. Uncheck it to capture the app itself."));
            helpAlertOnTaskCompletion.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.AlertOnTaskCompletion.Title", "Alert on Task Completion"),
                S("SettingsDialog.help.AlertOnTaskCompletion.Body", "Shows a popup in the bottom-right corner of your screen whenever a Claude prompt or Scheduled Prompts run finishes — even if ZaldeRix is minimized, another window has focus, or you're watching something full-screen. It stays on screen until you dismiss it."));
            helpAlertOnError.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.AlertOnError.Title", "Alert on Error"),
                S("SettingsDialog.help.AlertOnError.Body", "Shows a popup in the bottom-right corner of your screen whenever a terminal hits an error — an API error ending a turn, or a failed tool call."));
            helpAlertOnWaitingForUser.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.AlertOnWaitingForUser.Title", "Alert on Waiting for Input"),
                S("SettingsDialog.help.AlertOnWaitingForUser.Body", "Shows a popup if Claude has been waiting on your answer to a question for at least the threshold below without you responding."));
            helpAlertThresholdSeconds.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.AlertThresholdSeconds.Title", "Alert threshold (seconds)"),
                S("SettingsDialog.help.AlertThresholdSeconds.Body", "Shared by all three alerts above. For Task Completion and Error, the task/turn must have taken at least this many seconds. For Waiting for Input, Claude must have been waiting at least this many seconds without an answer."));
            helpSingleInstance.SuperTip = BuildHelpTip(
                S("SettingsDialog.help.SingleInstance.Title", "Single instance"),
                S("SettingsDialog.help.SingleInstance.Body",
                    "When checked (recommended, default), only one copy of this app can run at a time — opening it again just brings the existing window to front instead of starting a second one.\n\nUnchecking this allows multiple copies to run at once, but they do not coordinate with each other. Each instance independently scans for due Scheduled Prompts on its own timer, so a prompt can end up firing from whichever instance happens to check first — not necessarily the one you expect — and can even fire twice, once from each instance. Claude Code hook events (Working/Idle/error status) are also routed to whichever instance's pipe Windows happens to deliver them to, which can misattribute a terminal's status to the wrong instance. \"From the Crypt\" scheduled prompts also can no longer be created at all with this off — Crypt structurally requires exactly one instance."));
        }

        /// <summary>
        /// The title item comes first and the body item second, so the tooltip shows a heading
        /// above its description.
        /// </summary>
        private static SuperToolTip BuildHelpTip(string title, string description)
        {
            return new SuperToolTip
            {
                Items =
                {
                    new ToolTipTitleItem { Text = title },
                    new ToolTipItem { Text = description }
                }
            };
        }

        private void ShowLicenseStatus()
        {
            // An empty status string means no license check has run yet, and a localized
            // placeholder is shown instead.
            var text = LicenseGate.StatusText;
            lblLicenseStatus.Text = text.Length > 0
                ? text
                : S("SettingsDialog.msg.LicenseNotChecked", "Not checked yet");
        }

        /// <summary>
        /// Fills every control and both shortcut drafts from the current settings; it is the only
        /// place the working fields are initialized, and the constructor calls it once.
        /// </summary>
        private void LoadFromSettings()
        {
            var settings = Program.CurrentSettings();

            // Only "es" (any case) selects Spanish at index 1; every other value, including null,
            // shows English.
            cboLanguage.SelectedIndex = string.Equals(settings.Language, "es", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            chkSingleInstance.Checked = settings.SingleInstanceEnabled;

            // A null or empty saved list falls back to AgentModelEntry.Defaults. Each entry is
            // then copied, so grid edits never change the saved objects or the defaults.
            IEnumerable<AgentModelEntry> models = (settings.AgentModels != null && settings.AgentModels.Count > 0)
                ? settings.AgentModels
                : (IEnumerable<AgentModelEntry>)AgentModelEntry.Defaults;
            _agentModels = new BindingList<AgentModelEntry>(
                models.Select(m => new AgentModelEntry { Label = m.Label, Command = m.Command }).ToList());
            gridAgentModels.DataSource = _agentModels;

            txtWatchFolder.Text = settings.WatchFolderPath ?? string.Empty;
            txtCustomCommandsPath.Text = settings.CustomCommandsDirectoryPath ?? string.Empty;
            // SpinEdit works with decimal values, so the saved int is converted before it is
            // assigned.
            txtBufferThreshold.EditValue = (decimal)settings.BufferToFileThresholdChars;
            cboPromptCopyMode.SelectedIndex = settings.PromptHistoryFileCopyMode == PromptHistoryFileCopyMode.ReferenceAndCopy ? 1 : 0;
            txtWeatherApiKey.Text = settings.WeatherApiKey ?? string.Empty;
            txtWeatherLocation.Text = settings.WeatherLocation ?? string.Empty;
            chkUseMetric.Checked = settings.UseMetricSystem;
            chkDefaultSkipPermissions.Checked = settings.DefaultSkipPermissions;
            chkEnableTerminalContextMenu.Checked = settings.EnableTerminalContextMenu;
            chkHideAppWhileCapturing.Checked = settings.HideAppWhileCapturingScreenshot;
            // Resolve returns the working dictionary that the shortcuts dialog edits and Save
            // turns back into bindings.
            _shortcutDraft = TerminalShortcutResolver.Resolve(settings.TerminalShortcuts);
            _shortcutsInTerminalPane = settings.TerminalShortcutsInTerminalPane;
            chkAlertOnTaskCompletion.Checked = settings.AlertOnTaskCompletion;
            chkAlertOnError.Checked = settings.AlertOnError;
            chkAlertOnWaitingForUser.Checked = settings.AlertOnWaitingForUser;
            spinAlertThresholdSeconds.EditValue = (decimal)settings.AlertThresholdSeconds;

            // Saved columns are listed first, checked and in saved order, and the other known keys
            // follow unchecked in ExplorerColumnKeys order. Example: ["Size","DateModified"] gives
            // Size and Date modified checked, then Type, Date created, Attributes and Owner
            // unchecked.
            var selected = settings.FileExplorerColumns ?? new List<string>();
            chkListExplorerColumns.Items.Clear();
            foreach (var key in selected)
            {
                // Saved keys are added as they are, so an unknown key gets its raw name as the
                // label, and a key saved twice appears twice.
                chkListExplorerColumns.Items.Add(key, ExplorerColumnLabelFor(key), CheckState.Checked, true);
            }
            foreach (var key in ExplorerColumnKeys)
            {
                if (!selected.Contains(key)) chkListExplorerColumns.Items.Add(key, ExplorerColumnLabelFor(key), CheckState.Unchecked, true);
            }
        }

        /// <summary>
        /// Moves the selected item one step, -1 up and +1 down, by rebuilding the item list.
        /// </summary>
        private void MoveSelectedColumn(int direction)
        {
            var index = chkListExplorerColumns.SelectedIndex;
            var target = index + direction;
            // Does nothing when nothing is selected or the item is already at the end it is moving
            // toward. For example, index 0 moving up gives target -1 and returns.
            if (index < 0 || target < 0 || target >= chkListExplorerColumns.Items.Count) return;

            // Snapshot into a plain list before clearing the control's items.
            var items = new List<CheckedListBoxItem>();
            // Clear would empty the control's collection, so the items are copied out first.
            foreach (CheckedListBoxItem existing in chkListExplorerColumns.Items) items.Add(existing);

            var item = items[index];
            items.RemoveAt(index);
            items.Insert(target, item);

            chkListExplorerColumns.Items.Clear();
            // Each item is re-added with its value, label and check state, so a column keeps its
            // checked state when moved.
            foreach (var moved in items) chkListExplorerColumns.Items.Add(moved.Value, moved.Description, moved.CheckState, true);
            // Reselects the moved item so repeated clicks keep moving the same column.
            chkListExplorerColumns.SelectedIndex = target;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the six tab pages and their controls. The combo items' order is part of the
        /// contract: "English"/"Spanish" and "Reference Only"/"Reference and Copy" at indexes 0/1
        /// are what LoadFromSettings and Save map to settings values. btnCancel carries
        /// DialogResult.Cancel, so it closes the dialog without running any handler. The spin
        /// minimum and maximum values set here are the ranges Save relies on when casting to int.
        /// </summary>
        private void InitializeComponent()
        {
            tabPane1 = new TabPane();
            pageGeneral = new TabNavigationPage();
            lblLicense = new LabelControl();
            btnLicense = new SimpleButton();
            lblLicenseStatus = new LabelControl();
            cboLanguage = new ComboBoxEdit();
            lblLanguage = new LabelControl();
            chkSingleInstance = new CheckEdit();
            helpSingleInstance = new LabelControl();
            lblSingleInstance = new LabelControl();
            pageTerminal = new TabNavigationPage();
            cboPromptCopyMode = new ComboBoxEdit();
            helpPromptCopyMode = new LabelControl();
            lblPromptCopyMode = new LabelControl();
            txtBufferThreshold = new SpinEdit();
            helpBufferThreshold = new LabelControl();
            lblBufferThreshold = new LabelControl();
            btnBrowseCustomCommandsPath = new SimpleButton();
            txtCustomCommandsPath = new TextEdit();
            lblCustomCommandsPath = new LabelControl();
            btnBrowseWatchFolder = new SimpleButton();
            txtWatchFolder = new TextEdit();
            lblWatchFolder = new LabelControl();
            btnRemoveAgentModel = new SimpleButton();
            btnAddAgentModel = new SimpleButton();
            gridAgentModels = new GridControl();
            gridViewAgentModels = new GridView();
            colAgentLabel = new GridColumn();
            colAgentCommand = new GridColumn();
            lblAgentModels = new LabelControl();
            chkDefaultSkipPermissions = new CheckEdit();
            helpDefaultSkipPermissions = new LabelControl();
            lblDefaultSkipPermissions = new LabelControl();
            chkEnableTerminalContextMenu = new CheckEdit();
            helpEnableTerminalContextMenu = new LabelControl();
            lblEnableTerminalContextMenu = new LabelControl();
            chkHideAppWhileCapturing = new CheckEdit();
            helpHideAppWhileCapturing = new LabelControl();
            lblHideAppWhileCapturing = new LabelControl();
            lblShortcuts = new LabelControl();
            btnShortcuts = new SimpleButton();
            lblAlertOnTaskCompletion = new LabelControl();
            chkAlertOnTaskCompletion = new CheckEdit();
            helpAlertOnTaskCompletion = new LabelControl();
            lblAlertThresholdSeconds = new LabelControl();
            spinAlertThresholdSeconds = new SpinEdit();
            helpAlertThresholdSeconds = new LabelControl();
            pageAlerts = new TabNavigationPage();
            lblAlertOnError = new LabelControl();
            chkAlertOnError = new CheckEdit();
            helpAlertOnError = new LabelControl();
            lblAlertOnWaitingForUser = new LabelControl();
            chkAlertOnWaitingForUser = new CheckEdit();
            helpAlertOnWaitingForUser = new LabelControl();
            pageSpeedDial = new TabNavigationPage();
            chkUseMetric = new CheckEdit();
            helpUseMetric = new LabelControl();
            lblUseMetric = new LabelControl();
            txtWeatherLocation = new TextEdit();
            lblWeatherLocation = new LabelControl();
            txtWeatherApiKey = new TextEdit();
            helpWeatherApiKey = new LabelControl();
            lblWeatherApiKey = new LabelControl();
            pageDataManagement = new TabNavigationPage();
            btnManagePromptHistory = new SimpleButton();
            btnManageTags = new SimpleButton();
            btnManageRecentProjects = new SimpleButton();
            pageProjectExplorer = new TabNavigationPage();
            lblExplorerColumns = new LabelControl();
            chkListExplorerColumns = new CheckedListBoxControl();
            btnMoveColumnUp = new SimpleButton();
            btnMoveColumnDown = new SimpleButton();
            btnCancel = new SimpleButton();
            btnSave = new SimpleButton();
            ((ISupportInitialize)tabPane1).BeginInit();
            tabPane1.SuspendLayout();
            pageGeneral.SuspendLayout();
            ((ISupportInitialize)cboLanguage.Properties).BeginInit();
            ((ISupportInitialize)chkSingleInstance.Properties).BeginInit();
            pageTerminal.SuspendLayout();
            ((ISupportInitialize)cboPromptCopyMode.Properties).BeginInit();
            ((ISupportInitialize)txtBufferThreshold.Properties).BeginInit();
            ((ISupportInitialize)txtCustomCommandsPath.Properties).BeginInit();
            ((ISupportInitialize)txtWatchFolder.Properties).BeginInit();
            ((ISupportInitialize)gridAgentModels).BeginInit();
            ((ISupportInitialize)gridViewAgentModels).BeginInit();
            ((ISupportInitialize)chkDefaultSkipPermissions.Properties).BeginInit();
            ((ISupportInitialize)chkEnableTerminalContextMenu.Properties).BeginInit();
            ((ISupportInitialize)chkHideAppWhileCapturing.Properties).BeginInit();
            ((ISupportInitialize)chkAlertOnTaskCompletion.Properties).BeginInit();
            ((ISupportInitialize)spinAlertThresholdSeconds.Properties).BeginInit();
            pageAlerts.SuspendLayout();
            ((ISupportInitialize)chkAlertOnError.Properties).BeginInit();
            ((ISupportInitialize)chkAlertOnWaitingForUser.Properties).BeginInit();
            pageSpeedDial.SuspendLayout();
            ((ISupportInitialize)chkUseMetric.Properties).BeginInit();
            ((ISupportInitialize)txtWeatherLocation.Properties).BeginInit();
            ((ISupportInitialize)txtWeatherApiKey.Properties).BeginInit();
            pageDataManagement.SuspendLayout();
            pageProjectExplorer.SuspendLayout();
            ((ISupportInitialize)chkListExplorerColumns).BeginInit();
            SuspendLayout();
            //
            // tabPane1
            //
            tabPane1.Controls.Add(pageGeneral);
            tabPane1.Controls.Add(pageTerminal);
            tabPane1.Controls.Add(pageAlerts);
            tabPane1.Controls.Add(pageSpeedDial);
            tabPane1.Controls.Add(pageDataManagement);
            tabPane1.Controls.Add(pageProjectExplorer);
            tabPane1.Dock = DockStyle.Top;
            tabPane1.Location = new Point(0, 0);
            tabPane1.Name = "tabPane1";
            tabPane1.Pages.AddRange(new NavigationPageBase[] { pageGeneral, pageTerminal, pageAlerts, pageSpeedDial, pageDataManagement, pageProjectExplorer });
            tabPane1.RegularSize = new Size(640, 430);
            tabPane1.SelectedPage = pageGeneral;
            tabPane1.Size = new Size(640, 460);
            tabPane1.TabIndex = 0;
            //
            // pageGeneral
            //
            pageGeneral.Caption = "General";
            pageGeneral.Controls.Add(lblLicenseStatus);
            pageGeneral.Controls.Add(btnLicense);
            pageGeneral.Controls.Add(lblLicense);
            pageGeneral.Controls.Add(cboLanguage);
            pageGeneral.Controls.Add(lblLanguage);
            pageGeneral.Controls.Add(chkSingleInstance);
            pageGeneral.Controls.Add(helpSingleInstance);
            pageGeneral.Controls.Add(lblSingleInstance);
            pageGeneral.Name = "pageGeneral";
            pageGeneral.Size = new Size(640, 397);
            //
            // lblLicense
            //
            lblLicense.Appearance.Options.UseTextOptions = true;
            lblLicense.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblLicense.AutoSizeMode = LabelAutoSizeMode.None;
            lblLicense.Location = new Point(20, 96);
            lblLicense.Name = "lblLicense";
            lblLicense.Size = new Size(220, 20);
            lblLicense.TabIndex = 5;
            lblLicense.Text = "License";
            //
            // btnLicense
            //
            btnLicense.Location = new Point(272, 91);
            btnLicense.Name = "btnLicense";
            btnLicense.Size = new Size(220, 30);
            btnLicense.TabIndex = 6;
            btnLicense.Text = "License…";
            btnLicense.Click += new EventHandler(btnLicense_Click);
            //
            // lblLicenseStatus
            //
            lblLicenseStatus.AutoSizeMode = LabelAutoSizeMode.None;
            lblLicenseStatus.Location = new Point(272, 126);
            lblLicenseStatus.Name = "lblLicenseStatus";
            lblLicenseStatus.Size = new Size(340, 18);
            lblLicenseStatus.TabIndex = 7;
            //
            // cboLanguage
            //
            cboLanguage.Location = new Point(272, 20);
            cboLanguage.Name = "cboLanguage";
            cboLanguage.Properties.Items.AddRange(new object[] { "English", "Spanish" });
            cboLanguage.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cboLanguage.Size = new Size(200, 20);
            cboLanguage.TabIndex = 0;
            //
            // lblLanguage
            //
            lblLanguage.Appearance.Options.UseTextOptions = true;
            lblLanguage.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblLanguage.AutoSizeMode = LabelAutoSizeMode.None;
            lblLanguage.Location = new Point(20, 20);
            lblLanguage.Name = "lblLanguage";
            lblLanguage.Size = new Size(220, 20);
            lblLanguage.TabIndex = 1;
            lblLanguage.Text = "Language";
            //
            // chkSingleInstance
            //
            chkSingleInstance.Location = new Point(272, 50);
            chkSingleInstance.Name = "chkSingleInstance";
            chkSingleInstance.Properties.Caption = "";
            chkSingleInstance.Size = new Size(20, 20);
            chkSingleInstance.TabIndex = 2;
            //
            // helpSingleInstance
            //
            helpSingleInstance.AutoSizeMode = LabelAutoSizeMode.None;
            helpSingleInstance.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpSingleInstance.Location = new Point(246, 52);
            helpSingleInstance.Name = "helpSingleInstance";
            helpSingleInstance.Size = new Size(16, 16);
            helpSingleInstance.TabIndex = 3;
            helpSingleInstance.Text = "";
            //
            // lblSingleInstance
            //
            lblSingleInstance.Appearance.Options.UseTextOptions = true;
            lblSingleInstance.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblSingleInstance.AutoSizeMode = LabelAutoSizeMode.None;
            lblSingleInstance.Location = new Point(20, 50);
            lblSingleInstance.Name = "lblSingleInstance";
            lblSingleInstance.Size = new Size(220, 20);
            lblSingleInstance.TabIndex = 4;
            lblSingleInstance.Text = "Single instance";
            //
            // pageTerminal
            //
            pageTerminal.Caption = "Terminal";
            pageTerminal.Controls.Add(btnShortcuts);
            pageTerminal.Controls.Add(lblShortcuts);
            pageTerminal.Controls.Add(chkHideAppWhileCapturing);
            pageTerminal.Controls.Add(helpHideAppWhileCapturing);
            pageTerminal.Controls.Add(lblHideAppWhileCapturing);
            pageTerminal.Controls.Add(chkDefaultSkipPermissions);
            pageTerminal.Controls.Add(helpDefaultSkipPermissions);
            pageTerminal.Controls.Add(lblDefaultSkipPermissions);
            pageTerminal.Controls.Add(chkEnableTerminalContextMenu);
            pageTerminal.Controls.Add(helpEnableTerminalContextMenu);
            pageTerminal.Controls.Add(lblEnableTerminalContextMenu);
            pageTerminal.Controls.Add(cboPromptCopyMode);
            pageTerminal.Controls.Add(helpPromptCopyMode);
            pageTerminal.Controls.Add(lblPromptCopyMode);
            pageTerminal.Controls.Add(txtBufferThreshold);
            pageTerminal.Controls.Add(helpBufferThreshold);
            pageTerminal.Controls.Add(lblBufferThreshold);
            pageTerminal.Controls.Add(btnBrowseCustomCommandsPath);
            pageTerminal.Controls.Add(txtCustomCommandsPath);
            pageTerminal.Controls.Add(lblCustomCommandsPath);
            pageTerminal.Controls.Add(btnBrowseWatchFolder);
            pageTerminal.Controls.Add(txtWatchFolder);
            pageTerminal.Controls.Add(lblWatchFolder);
            pageTerminal.Controls.Add(btnRemoveAgentModel);
            pageTerminal.Controls.Add(btnAddAgentModel);
            pageTerminal.Controls.Add(gridAgentModels);
            pageTerminal.Controls.Add(lblAgentModels);
            pageTerminal.Name = "pageTerminal";
            pageTerminal.Size = new Size(636, 426);
            //
            // chkDefaultSkipPermissions
            //
            chkDefaultSkipPermissions.Location = new Point(272, 298);
            chkDefaultSkipPermissions.Name = "chkDefaultSkipPermissions";
            chkDefaultSkipPermissions.Properties.Caption = "";
            chkDefaultSkipPermissions.Size = new Size(20, 20);
            chkDefaultSkipPermissions.TabIndex = 14;
            //
            // helpDefaultSkipPermissions
            //
            helpDefaultSkipPermissions.AutoSizeMode = LabelAutoSizeMode.None;
            helpDefaultSkipPermissions.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpDefaultSkipPermissions.Location = new Point(246, 300);
            helpDefaultSkipPermissions.Name = "helpDefaultSkipPermissions";
            helpDefaultSkipPermissions.Size = new Size(16, 16);
            helpDefaultSkipPermissions.TabIndex = 15;
            helpDefaultSkipPermissions.Text = "";
            //
            // lblDefaultSkipPermissions
            //
            lblDefaultSkipPermissions.Appearance.Options.UseTextOptions = true;
            lblDefaultSkipPermissions.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblDefaultSkipPermissions.AutoSizeMode = LabelAutoSizeMode.None;
            lblDefaultSkipPermissions.Location = new Point(20, 298);
            lblDefaultSkipPermissions.Name = "lblDefaultSkipPermissions";
            lblDefaultSkipPermissions.Size = new Size(220, 20);
            lblDefaultSkipPermissions.TabIndex = 16;
            lblDefaultSkipPermissions.Text = "Skip Permissions by default";
            //
            // chkEnableTerminalContextMenu
            //
            chkEnableTerminalContextMenu.Location = new Point(272, 328);
            chkEnableTerminalContextMenu.Name = "chkEnableTerminalContextMenu";
            chkEnableTerminalContextMenu.Properties.Caption = "";
            chkEnableTerminalContextMenu.Size = new Size(20, 20);
            chkEnableTerminalContextMenu.TabIndex = 17;
            //
            // helpEnableTerminalContextMenu
            //
            helpEnableTerminalContextMenu.AutoSizeMode = LabelAutoSizeMode.None;
            helpEnableTerminalContextMenu.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpEnableTerminalContextMenu.Location = new Point(246, 330);
            helpEnableTerminalContextMenu.Name = "helpEnableTerminalContextMenu";
            helpEnableTerminalContextMenu.Size = new Size(16, 16);
            helpEnableTerminalContextMenu.TabIndex = 18;
            helpEnableTerminalContextMenu.Text = "";
            //
            // lblEnableTerminalContextMenu
            //
            lblEnableTerminalContextMenu.Appearance.Options.UseTextOptions = true;
            lblEnableTerminalContextMenu.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblEnableTerminalContextMenu.AutoSizeMode = LabelAutoSizeMode.None;
            lblEnableTerminalContextMenu.Location = new Point(20, 328);
            lblEnableTerminalContextMenu.Name = "lblEnableTerminalContextMenu";
            lblEnableTerminalContextMenu.Size = new Size(220, 20);
            lblEnableTerminalContextMenu.TabIndex = 19;
            lblEnableTerminalContextMenu.Text = "Enable terminal right-click menu";
            //
            // chkHideAppWhileCapturing
            //
            chkHideAppWhileCapturing.Location = new Point(272, 358);
            chkHideAppWhileCapturing.Name = "chkHideAppWhileCapturing";
            chkHideAppWhileCapturing.Properties.Caption = "";
            chkHideAppWhileCapturing.Size = new Size(20, 20);
            chkHideAppWhileCapturing.TabIndex = 20;
            //
            // helpHideAppWhileCapturing
            //
            helpHideAppWhileCapturing.AutoSizeMode = LabelAutoSizeMode.None;
            helpHideAppWhileCapturing.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpHideAppWhileCapturing.Location = new Point(246, 360);
            helpHideAppWhileCapturing.Name = "helpHideAppWhileCapturing";
            helpHideAppWhileCapturing.Size = new Size(16, 16);
            helpHideAppWhileCapturing.TabIndex = 21;
            helpHideAppWhileCapturing.Text = "";
            //
            // lblHideAppWhileCapturing
            //
            lblHideAppWhileCapturing.Appearance.Options.UseTextOptions = true;
            lblHideAppWhileCapturing.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblHideAppWhileCapturing.AutoSizeMode = LabelAutoSizeMode.None;
            lblHideAppWhileCapturing.Location = new Point(20, 358);
            lblHideAppWhileCapturing.Name = "lblHideAppWhileCapturing";
            lblHideAppWhileCapturing.Size = new Size(220, 20);
            lblHideAppWhileCapturing.TabIndex = 22;
            lblHideAppWhileCapturing.Text = "Hide app to take screenshots";
            //
            // lblShortcuts
            //
            lblShortcuts.Appearance.Options.UseTextOptions = true;
            lblShortcuts.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblShortcuts.AutoSizeMode = LabelAutoSizeMode.None;
            lblShortcuts.Location = new Point(20, 388);
            lblShortcuts.Name = "lblShortcuts";
            lblShortcuts.Size = new Size(220, 20);
            lblShortcuts.TabIndex = 23;
            lblShortcuts.Text = "Toolbar keyboard shortcuts";
            //
            // btnShortcuts
            //
            btnShortcuts.Location = new Point(272, 386);
            btnShortcuts.Name = "btnShortcuts";
            btnShortcuts.Size = new Size(140, 24);
            btnShortcuts.TabIndex = 24;
            btnShortcuts.Text = "Shortcuts…";
            btnShortcuts.Click += new EventHandler(btnShortcuts_Click);
            //
            // pageAlerts
            //
            pageAlerts.Caption = "Alerts";
            pageAlerts.Controls.Add(chkAlertOnTaskCompletion);
            pageAlerts.Controls.Add(helpAlertOnTaskCompletion);
            pageAlerts.Controls.Add(lblAlertOnTaskCompletion);
            pageAlerts.Controls.Add(chkAlertOnError);
            pageAlerts.Controls.Add(helpAlertOnError);
            pageAlerts.Controls.Add(lblAlertOnError);
            pageAlerts.Controls.Add(chkAlertOnWaitingForUser);
            pageAlerts.Controls.Add(helpAlertOnWaitingForUser);
            pageAlerts.Controls.Add(lblAlertOnWaitingForUser);
            pageAlerts.Controls.Add(spinAlertThresholdSeconds);
            pageAlerts.Controls.Add(helpAlertThresholdSeconds);
            pageAlerts.Controls.Add(lblAlertThresholdSeconds);
            pageAlerts.Name = "pageAlerts";
            pageAlerts.Size = new Size(636, 396);
            //
            // lblAlertOnTaskCompletion
            //
            lblAlertOnTaskCompletion.Appearance.Options.UseTextOptions = true;
            lblAlertOnTaskCompletion.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblAlertOnTaskCompletion.AutoSizeMode = LabelAutoSizeMode.None;
            lblAlertOnTaskCompletion.Location = new Point(20, 20);
            lblAlertOnTaskCompletion.Name = "lblAlertOnTaskCompletion";
            lblAlertOnTaskCompletion.Size = new Size(220, 20);
            lblAlertOnTaskCompletion.TabIndex = 0;
            lblAlertOnTaskCompletion.Text = "Alert on Task Completion";
            //
            // chkAlertOnTaskCompletion
            //
            chkAlertOnTaskCompletion.Location = new Point(272, 20);
            chkAlertOnTaskCompletion.Name = "chkAlertOnTaskCompletion";
            chkAlertOnTaskCompletion.Properties.Caption = "";
            chkAlertOnTaskCompletion.Size = new Size(20, 20);
            chkAlertOnTaskCompletion.TabIndex = 1;
            //
            // helpAlertOnTaskCompletion
            //
            helpAlertOnTaskCompletion.AutoSizeMode = LabelAutoSizeMode.None;
            helpAlertOnTaskCompletion.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpAlertOnTaskCompletion.Location = new Point(246, 22);
            helpAlertOnTaskCompletion.Name = "helpAlertOnTaskCompletion";
            helpAlertOnTaskCompletion.Size = new Size(16, 16);
            helpAlertOnTaskCompletion.TabIndex = 2;
            helpAlertOnTaskCompletion.Text = "";
            //
            // lblAlertOnError
            //
            lblAlertOnError.Appearance.Options.UseTextOptions = true;
            lblAlertOnError.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblAlertOnError.AutoSizeMode = LabelAutoSizeMode.None;
            lblAlertOnError.Location = new Point(20, 50);
            lblAlertOnError.Name = "lblAlertOnError";
            lblAlertOnError.Size = new Size(220, 20);
            lblAlertOnError.TabIndex = 3;
            lblAlertOnError.Text = "Alert on Error";
            //
            // chkAlertOnError
            //
            chkAlertOnError.Location = new Point(272, 50);
            chkAlertOnError.Name = "chkAlertOnError";
            chkAlertOnError.Properties.Caption = "";
            chkAlertOnError.Size = new Size(20, 20);
            chkAlertOnError.TabIndex = 4;
            //
            // helpAlertOnError
            //
            helpAlertOnError.AutoSizeMode = LabelAutoSizeMode.None;
            helpAlertOnError.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpAlertOnError.Location = new Point(246, 52);
            helpAlertOnError.Name = "helpAlertOnError";
            helpAlertOnError.Size = new Size(16, 16);
            helpAlertOnError.TabIndex = 5;
            helpAlertOnError.Text = "";
            //
            // lblAlertOnWaitingForUser
            //
            lblAlertOnWaitingForUser.Appearance.Options.UseTextOptions = true;
            lblAlertOnWaitingForUser.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblAlertOnWaitingForUser.AutoSizeMode = LabelAutoSizeMode.None;
            lblAlertOnWaitingForUser.Location = new Point(20, 80);
            lblAlertOnWaitingForUser.Name = "lblAlertOnWaitingForUser";
            lblAlertOnWaitingForUser.Size = new Size(220, 20);
            lblAlertOnWaitingForUser.TabIndex = 6;
            lblAlertOnWaitingForUser.Text = "Alert on Waiting for Input";
            //
            // chkAlertOnWaitingForUser
            //
            chkAlertOnWaitingForUser.Location = new Point(272, 80);
            chkAlertOnWaitingForUser.Name = "chkAlertOnWaitingForUser";
            chkAlertOnWaitingForUser.Properties.Caption = "";
            chkAlertOnWaitingForUser.Size = new Size(20, 20);
            chkAlertOnWaitingForUser.TabIndex = 7;
            //
            // helpAlertOnWaitingForUser
            //
            helpAlertOnWaitingForUser.AutoSizeMode = LabelAutoSizeMode.None;
            helpAlertOnWaitingForUser.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpAlertOnWaitingForUser.Location = new Point(246, 82);
            helpAlertOnWaitingForUser.Name = "helpAlertOnWaitingForUser";
            helpAlertOnWaitingForUser.Size = new Size(16, 16);
            helpAlertOnWaitingForUser.TabIndex = 8;
            helpAlertOnWaitingForUser.Text = "";
            //
            // lblAlertThresholdSeconds
            //
            lblAlertThresholdSeconds.Appearance.Options.UseTextOptions = true;
            lblAlertThresholdSeconds.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblAlertThresholdSeconds.AutoSizeMode = LabelAutoSizeMode.None;
            lblAlertThresholdSeconds.Location = new Point(20, 146);
            lblAlertThresholdSeconds.Name = "lblAlertThresholdSeconds";
            lblAlertThresholdSeconds.Size = new Size(220, 20);
            lblAlertThresholdSeconds.TabIndex = 12;
            lblAlertThresholdSeconds.Text = "Threshold (sec)";
            //
            // spinAlertThresholdSeconds
            //
            spinAlertThresholdSeconds.EditValue = new decimal(new int[] { 30, 0, 0, 0 });
            spinAlertThresholdSeconds.Location = new Point(272, 146);
            spinAlertThresholdSeconds.Name = "spinAlertThresholdSeconds";
            spinAlertThresholdSeconds.Properties.MaxValue = new decimal(new int[] { 3600, 0, 0, 0 });
            spinAlertThresholdSeconds.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinAlertThresholdSeconds.Size = new Size(120, 20);
            spinAlertThresholdSeconds.TabIndex = 13;
            //
            // helpAlertThresholdSeconds
            //
            helpAlertThresholdSeconds.AutoSizeMode = LabelAutoSizeMode.None;
            helpAlertThresholdSeconds.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpAlertThresholdSeconds.Location = new Point(246, 148);
            helpAlertThresholdSeconds.Name = "helpAlertThresholdSeconds";
            helpAlertThresholdSeconds.Size = new Size(16, 16);
            helpAlertThresholdSeconds.TabIndex = 14;
            helpAlertThresholdSeconds.Text = "";
            //
            // cboPromptCopyMode
            //
            cboPromptCopyMode.Location = new Point(272, 268);
            cboPromptCopyMode.Name = "cboPromptCopyMode";
            cboPromptCopyMode.Properties.Items.AddRange(new object[] { "Reference Only", "Reference and Copy" });
            cboPromptCopyMode.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cboPromptCopyMode.Size = new Size(200, 20);
            cboPromptCopyMode.TabIndex = 9;
            //
            // helpPromptCopyMode
            //
            helpPromptCopyMode.AutoSizeMode = LabelAutoSizeMode.None;
            helpPromptCopyMode.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpPromptCopyMode.Location = new Point(246, 270);
            helpPromptCopyMode.Name = "helpPromptCopyMode";
            helpPromptCopyMode.Size = new Size(16, 16);
            helpPromptCopyMode.TabIndex = 10;
            helpPromptCopyMode.Text = "";
            //
            // lblPromptCopyMode
            //
            lblPromptCopyMode.Appearance.Options.UseTextOptions = true;
            lblPromptCopyMode.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblPromptCopyMode.AutoSizeMode = LabelAutoSizeMode.None;
            lblPromptCopyMode.Location = new Point(20, 268);
            lblPromptCopyMode.Name = "lblPromptCopyMode";
            lblPromptCopyMode.Size = new Size(220, 20);
            lblPromptCopyMode.TabIndex = 11;
            lblPromptCopyMode.Text = "Prompt History file copy mode";
            //
            // txtBufferThreshold
            //
            txtBufferThreshold.EditValue = new decimal(new int[] { 2000, 0, 0, 0 });
            txtBufferThreshold.Location = new Point(272, 238);
            txtBufferThreshold.Name = "txtBufferThreshold";
            txtBufferThreshold.Properties.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            txtBufferThreshold.Properties.MinValue = new decimal(new int[] { 100, 0, 0, 0 });
            txtBufferThreshold.Size = new Size(120, 20);
            txtBufferThreshold.TabIndex = 8;
            //
            // helpBufferThreshold
            //
            helpBufferThreshold.AutoSizeMode = LabelAutoSizeMode.None;
            helpBufferThreshold.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpBufferThreshold.Location = new Point(246, 240);
            helpBufferThreshold.Name = "helpBufferThreshold";
            helpBufferThreshold.Size = new Size(16, 16);
            helpBufferThreshold.TabIndex = 12;
            helpBufferThreshold.Text = "";
            //
            // lblBufferThreshold
            //
            lblBufferThreshold.Appearance.Options.UseTextOptions = true;
            lblBufferThreshold.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblBufferThreshold.AutoSizeMode = LabelAutoSizeMode.None;
            lblBufferThreshold.Location = new Point(20, 238);
            lblBufferThreshold.Name = "lblBufferThreshold";
            lblBufferThreshold.Size = new Size(220, 20);
            lblBufferThreshold.TabIndex = 13;
            lblBufferThreshold.Text = "Buffer-to-file threshold (chars)";
            //
            // btnBrowseCustomCommandsPath
            //
            btnBrowseCustomCommandsPath.Location = new Point(540, 208);
            btnBrowseCustomCommandsPath.Name = "btnBrowseCustomCommandsPath";
            btnBrowseCustomCommandsPath.Size = new Size(90, 20);
            btnBrowseCustomCommandsPath.TabIndex = 7;
            btnBrowseCustomCommandsPath.Text = "Browse…";
            btnBrowseCustomCommandsPath.Click += new EventHandler(btnBrowseCustomCommandsPath_Click);
            //
            // txtCustomCommandsPath
            //
            txtCustomCommandsPath.Location = new Point(272, 208);
            txtCustomCommandsPath.Name = "txtCustomCommandsPath";
            txtCustomCommandsPath.Properties.NullValuePrompt = "(Claude Code default)";
            txtCustomCommandsPath.Size = new Size(260, 20);
            txtCustomCommandsPath.TabIndex = 6;
            //
            // lblCustomCommandsPath
            //
            lblCustomCommandsPath.Appearance.Options.UseTextOptions = true;
            lblCustomCommandsPath.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblCustomCommandsPath.AutoSizeMode = LabelAutoSizeMode.None;
            lblCustomCommandsPath.Location = new Point(20, 208);
            lblCustomCommandsPath.Name = "lblCustomCommandsPath";
            lblCustomCommandsPath.Size = new Size(220, 20);
            lblCustomCommandsPath.TabIndex = 14;
            lblCustomCommandsPath.Text = "Custom Commands directory";
            //
            // btnBrowseWatchFolder
            //
            btnBrowseWatchFolder.Location = new Point(540, 178);
            btnBrowseWatchFolder.Name = "btnBrowseWatchFolder";
            btnBrowseWatchFolder.Size = new Size(90, 20);
            btnBrowseWatchFolder.TabIndex = 5;
            btnBrowseWatchFolder.Text = "Browse…";
            btnBrowseWatchFolder.Click += new EventHandler(btnBrowseWatchFolder_Click);
            //
            // txtWatchFolder
            //
            txtWatchFolder.Location = new Point(272, 178);
            txtWatchFolder.Name = "txtWatchFolder";
            txtWatchFolder.Size = new Size(260, 20);
            txtWatchFolder.TabIndex = 4;
            //
            // lblWatchFolder
            //
            lblWatchFolder.Appearance.Options.UseTextOptions = true;
            lblWatchFolder.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblWatchFolder.AutoSizeMode = LabelAutoSizeMode.None;
            lblWatchFolder.Location = new Point(20, 178);
            lblWatchFolder.Name = "lblWatchFolder";
            lblWatchFolder.Size = new Size(220, 20);
            lblWatchFolder.TabIndex = 15;
            lblWatchFolder.Text = "Attach Latest File watch folder";
            //
            // btnRemoveAgentModel
            //
            btnRemoveAgentModel.Location = new Point(101, 140);
            btnRemoveAgentModel.Name = "btnRemoveAgentModel";
            btnRemoveAgentModel.Size = new Size(75, 23);
            btnRemoveAgentModel.TabIndex = 3;
            btnRemoveAgentModel.Text = "Remove";
            btnRemoveAgentModel.Click += new EventHandler(btnRemoveAgentModel_Click);
            //
            // btnAddAgentModel
            //
            btnAddAgentModel.Location = new Point(20, 140);
            btnAddAgentModel.Name = "btnAddAgentModel";
            btnAddAgentModel.Size = new Size(75, 23);
            btnAddAgentModel.TabIndex = 2;
            btnAddAgentModel.Text = "+ Add";
            btnAddAgentModel.Click += new EventHandler(btnAddAgentModel_Click);
            //
            // gridAgentModels
            //
            gridAgentModels.Location = new Point(20, 34);
            gridAgentModels.MainView = gridViewAgentModels;
            gridAgentModels.Name = "gridAgentModels";
            gridAgentModels.Size = new Size(500, 100);
            gridAgentModels.TabIndex = 1;
            gridAgentModels.ViewCollection.AddRange(new BaseView[] { gridViewAgentModels });
            //
            // gridViewAgentModels
            //
            gridViewAgentModels.Columns.AddRange(new GridColumn[] { colAgentLabel, colAgentCommand });
            gridViewAgentModels.GridControl = gridAgentModels;
            gridViewAgentModels.Name = "gridViewAgentModels";
            gridViewAgentModels.OptionsView.ShowGroupPanel = false;
            //
            // colAgentLabel
            //
            colAgentLabel.Caption = "Label";
            colAgentLabel.FieldName = "Label";
            colAgentLabel.Name = "colAgentLabel";
            colAgentLabel.Visible = true;
            colAgentLabel.VisibleIndex = 0;
            colAgentLabel.Width = 150;
            //
            // colAgentCommand
            //
            colAgentCommand.Caption = "Command";
            colAgentCommand.FieldName = "Command";
            colAgentCommand.Name = "colAgentCommand";
            colAgentCommand.Visible = true;
            colAgentCommand.VisibleIndex = 1;
            colAgentCommand.Width = 250;
            //
            // lblAgentModels
            //
            lblAgentModels.Location = new Point(20, 14);
            lblAgentModels.Name = "lblAgentModels";
            lblAgentModels.Size = new Size(146, 13);
            lblAgentModels.TabIndex = 16;
            lblAgentModels.Text = "Set Agent Label/Command List";
            //
            // pageSpeedDial
            //
            pageSpeedDial.Caption = "Speed Dial";
            pageSpeedDial.Controls.Add(chkUseMetric);
            pageSpeedDial.Controls.Add(helpUseMetric);
            pageSpeedDial.Controls.Add(lblUseMetric);
            pageSpeedDial.Controls.Add(txtWeatherLocation);
            pageSpeedDial.Controls.Add(lblWeatherLocation);
            pageSpeedDial.Controls.Add(txtWeatherApiKey);
            pageSpeedDial.Controls.Add(helpWeatherApiKey);
            pageSpeedDial.Controls.Add(lblWeatherApiKey);
            pageSpeedDial.Name = "pageSpeedDial";
            pageSpeedDial.Size = new Size(636, 396);
            //
            // pageProjectExplorer
            //
            pageProjectExplorer.Caption = "Project Explorer";
            pageProjectExplorer.Controls.Add(lblExplorerColumns);
            pageProjectExplorer.Controls.Add(chkListExplorerColumns);
            pageProjectExplorer.Controls.Add(btnMoveColumnUp);
            pageProjectExplorer.Controls.Add(btnMoveColumnDown);
            pageProjectExplorer.Name = "pageProjectExplorer";
            pageProjectExplorer.Size = new Size(636, 396);
            //
            // lblExplorerColumns
            //
            lblExplorerColumns.Location = new Point(20, 20);
            lblExplorerColumns.Name = "lblExplorerColumns";
            lblExplorerColumns.Size = new Size(300, 26);
            lblExplorerColumns.TabIndex = 0;
            lblExplorerColumns.Text = "Name is always shown first. Choose which of these additional\r\ncolumns appear, and in what order, in the Details view:";
            //
            // chkListExplorerColumns
            //
            chkListExplorerColumns.Location = new Point(20, 56);
            chkListExplorerColumns.Name = "chkListExplorerColumns";
            chkListExplorerColumns.Size = new Size(300, 200);
            chkListExplorerColumns.TabIndex = 1;
            //
            // btnMoveColumnUp
            //
            btnMoveColumnUp.Location = new Point(340, 56);
            btnMoveColumnUp.Name = "btnMoveColumnUp";
            btnMoveColumnUp.Size = new Size(110, 28);
            btnMoveColumnUp.TabIndex = 2;
            btnMoveColumnUp.Text = "Move Up";
            btnMoveColumnUp.Click += new EventHandler(btnMoveColumnUp_Click);
            //
            // btnMoveColumnDown
            //
            btnMoveColumnDown.Location = new Point(340, 90);
            btnMoveColumnDown.Name = "btnMoveColumnDown";
            btnMoveColumnDown.Size = new Size(110, 28);
            btnMoveColumnDown.TabIndex = 3;
            btnMoveColumnDown.Text = "Move Down";
            btnMoveColumnDown.Click += new EventHandler(btnMoveColumnDown_Click);
            //
            // chkUseMetric
            //
            chkUseMetric.Location = new Point(272, 80);
            chkUseMetric.Name = "chkUseMetric";
            chkUseMetric.Properties.Caption = "";
            chkUseMetric.Size = new Size(20, 20);
            chkUseMetric.TabIndex = 2;
            //
            // helpUseMetric
            //
            helpUseMetric.AutoSizeMode = LabelAutoSizeMode.None;
            helpUseMetric.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpUseMetric.Location = new Point(246, 82);
            helpUseMetric.Name = "helpUseMetric";
            helpUseMetric.Size = new Size(16, 16);
            helpUseMetric.TabIndex = 3;
            helpUseMetric.Text = "";
            //
            // lblUseMetric
            //
            lblUseMetric.Appearance.Options.UseTextOptions = true;
            lblUseMetric.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblUseMetric.AutoSizeMode = LabelAutoSizeMode.None;
            lblUseMetric.Location = new Point(20, 80);
            lblUseMetric.Name = "lblUseMetric";
            lblUseMetric.Size = new Size(220, 20);
            lblUseMetric.TabIndex = 4;
            lblUseMetric.Text = "Use Metric System";
            //
            // txtWeatherLocation
            //
            txtWeatherLocation.Location = new Point(272, 50);
            txtWeatherLocation.Name = "txtWeatherLocation";
            txtWeatherLocation.Size = new Size(300, 20);
            txtWeatherLocation.TabIndex = 1;
            //
            // lblWeatherLocation
            //
            lblWeatherLocation.Appearance.Options.UseTextOptions = true;
            lblWeatherLocation.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblWeatherLocation.AutoSizeMode = LabelAutoSizeMode.None;
            lblWeatherLocation.Location = new Point(20, 50);
            lblWeatherLocation.Name = "lblWeatherLocation";
            lblWeatherLocation.Size = new Size(220, 20);
            lblWeatherLocation.TabIndex = 5;
            lblWeatherLocation.Text = "Location (lat,lon)";
            //
            // txtWeatherApiKey
            //
            txtWeatherApiKey.Location = new Point(272, 20);
            txtWeatherApiKey.Name = "txtWeatherApiKey";
            txtWeatherApiKey.Size = new Size(300, 20);
            txtWeatherApiKey.TabIndex = 0;
            //
            // helpWeatherApiKey
            //
            helpWeatherApiKey.AutoSizeMode = LabelAutoSizeMode.None;
            helpWeatherApiKey.ImageOptions.Image = ImageResources.ResourceIcon33();
            helpWeatherApiKey.Location = new Point(246, 22);
            helpWeatherApiKey.Name = "helpWeatherApiKey";
            helpWeatherApiKey.Size = new Size(16, 16);
            helpWeatherApiKey.TabIndex = 6;
            helpWeatherApiKey.Text = "";
            //
            // lblWeatherApiKey
            //
            lblWeatherApiKey.Appearance.Options.UseTextOptions = true;
            lblWeatherApiKey.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblWeatherApiKey.AutoSizeMode = LabelAutoSizeMode.None;
            lblWeatherApiKey.Location = new Point(20, 20);
            lblWeatherApiKey.Name = "lblWeatherApiKey";
            lblWeatherApiKey.Size = new Size(220, 20);
            lblWeatherApiKey.TabIndex = 7;
            lblWeatherApiKey.Text = "Weather API Key";
            //
            // pageDataManagement
            //
            pageDataManagement.Caption = "Data Management";
            pageDataManagement.Controls.Add(btnManagePromptHistory);
            pageDataManagement.Controls.Add(btnManageTags);
            pageDataManagement.Controls.Add(btnManageRecentProjects);
            pageDataManagement.Name = "pageDataManagement";
            pageDataManagement.Size = new Size(636, 396);
            //
            // btnManagePromptHistory
            //
            btnManagePromptHistory.Location = new Point(20, 96);
            btnManagePromptHistory.Name = "btnManagePromptHistory";
            btnManagePromptHistory.Size = new Size(220, 30);
            btnManagePromptHistory.TabIndex = 2;
            btnManagePromptHistory.Text = "Manage Prompt History…";
            btnManagePromptHistory.Click += new EventHandler(btnManagePromptHistory_Click);
            //
            // btnManageTags
            //
            btnManageTags.Location = new Point(20, 58);
            btnManageTags.Name = "btnManageTags";
            btnManageTags.Size = new Size(220, 30);
            btnManageTags.TabIndex = 1;
            btnManageTags.Text = "Manage Tags…";
            btnManageTags.Click += new EventHandler(btnManageTags_Click);
            //
            // btnManageRecentProjects
            //
            btnManageRecentProjects.Location = new Point(20, 20);
            btnManageRecentProjects.Name = "btnManageRecentProjects";
            btnManageRecentProjects.Size = new Size(220, 30);
            btnManageRecentProjects.TabIndex = 0;
            btnManageRecentProjects.Text = "Manage Recent Projects…";
            btnManageRecentProjects.Click += new EventHandler(btnManageRecentProjects_Click);
            //
            // btnCancel
            //
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(448, 470);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 26);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            //
            // btnSave
            //
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Location = new Point(539, 470);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(85, 26);
            btnSave.TabIndex = 2;
            btnSave.Text = "Save";
            btnSave.Click += new EventHandler(btnSave_Click);
            //
            // SettingsDialog
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 510);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            Controls.Add(tabPane1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            IconOptions.SvgImage = ImageResources.ResourceIcon47();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            ((ISupportInitialize)tabPane1).EndInit();
            tabPane1.ResumeLayout(false);
            pageGeneral.ResumeLayout(false);
            ((ISupportInitialize)cboLanguage.Properties).EndInit();
            ((ISupportInitialize)chkSingleInstance.Properties).EndInit();
            pageTerminal.ResumeLayout(false);
            pageTerminal.PerformLayout();
            pageAlerts.ResumeLayout(false);
            pageAlerts.PerformLayout();
            ((ISupportInitialize)chkAlertOnError.Properties).EndInit();
            ((ISupportInitialize)chkAlertOnWaitingForUser.Properties).EndInit();
            ((ISupportInitialize)cboPromptCopyMode.Properties).EndInit();
            ((ISupportInitialize)txtBufferThreshold.Properties).EndInit();
            ((ISupportInitialize)txtCustomCommandsPath.Properties).EndInit();
            ((ISupportInitialize)txtWatchFolder.Properties).EndInit();
            ((ISupportInitialize)gridAgentModels).EndInit();
            ((ISupportInitialize)gridViewAgentModels).EndInit();
            ((ISupportInitialize)chkDefaultSkipPermissions.Properties).EndInit();
            ((ISupportInitialize)chkEnableTerminalContextMenu.Properties).EndInit();
            ((ISupportInitialize)chkHideAppWhileCapturing.Properties).EndInit();
            ((ISupportInitialize)chkAlertOnTaskCompletion.Properties).EndInit();
            ((ISupportInitialize)spinAlertThresholdSeconds.Properties).EndInit();
            ((ISupportInitialize)chkListExplorerColumns).EndInit();
            pageProjectExplorer.ResumeLayout(false);
            pageSpeedDial.ResumeLayout(false);
            ((ISupportInitialize)chkUseMetric.Properties).EndInit();
            ((ISupportInitialize)txtWeatherLocation.Properties).EndInit();
            ((ISupportInitialize)txtWeatherApiKey.Properties).EndInit();
            pageDataManagement.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
