/*
 * Lets the user pick one keyboard shortcut per terminal action in a modal dialog, editing a
 * private copy of the caller's map that Result hands back. The constructor links each action value
 * to its designer row of label, read-only caption box, warning mark and reset button by control
 * name. It then tags the box and the button with the action name, so the shared handlers can map
 * any sender back to its action. Key presses in a box flow through PreviewKeyDown, then KeyDown
 * (or KeyUp for Print Screen), into TryAssignFromKeys. That method rejects Windows-key,
 * unsupported, invalid or conflicting combinations with a status message, and otherwise calls
 * Assign, which writes the map, redraws the row and clears the status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZaldeRix.App.Forms.EnhancedTerminal;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Shortcuts;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.Settings
{
    public class ShortcutsDialog : XtraForm
    {
        // Windows-key state, which Control.ModifierKeys does not report.
        [DllImport("user32.dll")]
        private static extern short GetKeyState(int virtualKey);
        /// <summary>
        /// Win32 virtual-key codes of the left and right Windows keys, polled by WindowsKeyHeld.
        /// </summary>
        private const int VK_LWIN = 0x5B;
        private const int VK_RWIN = 0x5C;

        /// <summary>
        /// Working copy keyed by action; a null value means the action has no shortcut, and an
        /// action missing from the map shows the same way.
        /// </summary>
        private readonly Dictionary<EnhancedTerminalAction, ShortcutKey?> _map;

        /// <summary>The chosen shortcuts after the dialog is confirmed. Actions without a shortcut map
        /// to null.</summary>
        public Dictionary<EnhancedTerminalAction, ShortcutKey?> Result
        {
            // Returns a fresh copy, so later edits by the caller cannot reach the dialog's state.
            get { return new Dictionary<EnhancedTerminalAction, ShortcutKey?>(_map); }
        }

        /// <summary>Whether the shortcuts also apply while the terminal pane has focus.</summary>
        public bool InTerminalPane
        {
            // Read straight from the checkbox, so it reflects the state at the moment of reading,
            // not a stored snapshot.
            get { return chkInTerminalPane.Checked; }
        }

        /// <summary>One editable row: the label, the caption box showing the current combination,
        /// the warning mark and the reset button. All four are named controls of the designer, so
        /// the row links them once by iterating the action names.</summary>
        private sealed class Row
        {
            public EnhancedTerminalAction Action;
            public LabelControl Name;
            public TextEdit Box;
            public LabelControl Warn;
            public SimpleButton Reset;
        }

        /// <summary>
        /// Holds one row per enum value, in enum order; RowOf and NameOf search it.
        /// </summary>
        private readonly List<Row> _rows = new List<Row>();

        public ShortcutsDialog(IDictionary<EnhancedTerminalAction, ShortcutKey?> current, bool inTerminalPane)
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            // Copied so edits stay inside the dialog; after Cancel the caller's dictionary is
            // untouched.
            _map = new Dictionary<EnhancedTerminalAction, ShortcutKey?>(current);

            foreach (EnhancedTerminalAction action in Enum.GetValues(typeof(EnhancedTerminalAction)))
            {
                string key = action.ToString();
                // Each action needs four controls named from its enum name, e.g. Send gives
                // lblSend, txtSend, warnSend and btnResetSend; if one is missing, the [0] index
                // throws here in the constructor.
                Row row = new Row
                {
                    Action = action,
                    Name = (LabelControl)Controls.Find("lbl" + key, true)[0],
                    Box = (TextEdit)Controls.Find("txt" + key, true)[0],
                    Warn = (LabelControl)Controls.Find("warn" + key, true)[0],
                    Reset = (SimpleButton)Controls.Find("btnReset" + key, true)[0]
                };
                // Replaces the designer's Tag only after LocalizeControl has run, so the localizer
                // still saw the designer value; from here on ActionOf parses this name.
                row.Box.Tag = key;
                row.Reset.Tag = key;
                // The mark starts hidden in the designer; RefreshRow alone decides its visibility.
                row.Warn.Text = "⚠";
                row.Warn.ToolTip = Localizer2.Translate("ShortcutsDialog.tip.ClaudeKey", "Claude Code also uses this key in its prompt. While the terminal has focus, this shortcut overrides it (see the checkbox below).");
                _rows.Add(row);
            }

            chkInTerminalPane.Checked = inTerminalPane;
            lblStatus.Text = string.Empty;
            // Fills every caption and warning mark from the copied map.
            RefreshAll();
        }

        private void txtShortcut_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The editor takes over Tab, Esc, Return and the cursor keys, so no KeyDown arrives
            // for them. Shift+Tab stays plain Tab and keeps moving the focus.
            if (e.KeyCode == Keys.Tab && !e.Control && !e.Alt)
                return;
            e.IsInputKey = true;                   // deliver every other key as a normal KeyDown
        }

        private void txtShortcut_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyCode is the bare key; the modifier state is read separately from e.Control, e.Alt
            // and e.Shift.
            Keys key = e.KeyCode;
            if (key == Keys.Tab && !e.Control && !e.Alt)
                return;              // the dialog's own navigation, not a shortcut for the action

            // Handled and SuppressKeyPress together keep the keystroke from reaching the editor or
            // raising KeyPress, so the caption changes only through RefreshRow.
            e.Handled = true;
            e.SuppressKeyPress = true;

            if (key == Keys.ControlKey || key == Keys.ShiftKey || key == Keys.Menu
                || key == Keys.LControlKey || key == Keys.RControlKey
                || key == Keys.LShiftKey || key == Keys.RShiftKey
                || key == Keys.LMenu || key == Keys.RMenu
                || key == Keys.LWin || key == Keys.RWin)
                return;                // wait for the key that goes with it

            if (key == Keys.Snapshot)
                return;                // the key arrives in KeyUp, which carries the modifier state

            EnhancedTerminalAction action = ActionOf(sender);
            // Only an unmodified Backspace, Delete or Esc acts as a command; with Ctrl, Alt or
            // Shift the key goes on to validation like any other combination.
            bool noModifier = !e.Control && !e.Alt && !e.Shift;
            if (noModifier && (key == Keys.Back || key == Keys.Delete))
            {
                Assign(action, null);                  // remove the shortcut
                return;
            }
            if (noModifier && key == Keys.Escape)
            {
                RefreshRow(RowOf(action));             // cancel, putting the row back as it was
                ShowStatus(string.Empty);
                return;
            }

            // KeyData carries the key plus modifier flags, e.g. Ctrl+Shift+K arrives as K |
            // Control | Shift.
            TryAssignFromKeys(action, e.KeyData);
        }

        private void txtShortcut_KeyUp(object sender, KeyEventArgs e)
        {
            // Print Screen gets no KeyDown from Windows; only KeyUp knows which modifiers were
            // held.
            if (e.KeyCode != Keys.Snapshot)
                return;
            e.Handled = true;
            // Masks the modifiers down to Shift, Control and Alt, so Ctrl+Print Screen becomes
            // Snapshot | Control.
            TryAssignFromKeys(ActionOf(sender), Keys.Snapshot | (e.KeyData & (Keys.Shift | Keys.Control | Keys.Alt)));
        }

        /// <summary>The per-row reset. Checked like typed input: the default itself can collide after
        /// another action has been reassigned.</summary>
        private void btnResetRow_Click(object sender, EventArgs e)
        {
            EnhancedTerminalAction action = ActionOf(sender);
            // A null default means the action ships without a shortcut, and the row is simply
            // cleared.
            ShortcutKey? def = TerminalShortcutDefaults.For(action);
            if (def == null)
            {
                Assign(action, null);
                return;
            }
            // A non-null result names the action already holding this combination; its visible
            // label is put into the message through NameOf.
            EnhancedTerminalAction? conflict = TerminalShortcutResolver.FindConflict(_map, action, def.Value);
            if (conflict != null)
            {
                ShowStatus(Localizer2.Translate("ShortcutsDialog.err.Conflict", "{0} is already used by '{1}'. Pick another combination.", def.Value, NameOf(conflict.Value)));
                return;
            }
            Assign(action, def);
        }

        private void btnResetAll_Click(object sender, EventArgs e)
        {
            // All defaults are written at once with no per-row conflict check, then every row is
            // redrawn.
            foreach (EnhancedTerminalAction action in Enum.GetValues(typeof(EnhancedTerminalAction)))
                _map[action] = TerminalShortcutDefaults.For(action);
            RefreshAll();
            ShowStatus(string.Empty);
        }

        private void TryAssignFromKeys(EnhancedTerminalAction action, Keys keyData)
        {
            // Checked first because KeyData has no Windows-key flag, so Win+K would otherwise
            // arrive looking like a plain K.
            if (WindowsKeyHeld())
            {
                ShowStatus(Localizer2.Translate("ShortcutsDialog.err.WinKey", "Key combinations with the Windows key are reserved by Windows."));
                return;
            }

            ShortcutKey combo;
            // Turns the raw key data into a ShortcutKey; keys the converter cannot represent end
            // here with a message.
            if (!ShortcutKeyConverter.TryFromKeys(keyData, out combo))
            {
                ShowStatus(Localizer2.Translate("ShortcutsDialog.err.KeyNotAllowed", "That key can't be used as a shortcut. Use a letter, digit, F1–F12 or Print Screen, usually with Ctrl, Alt or Shift."));
                return;
            }

            // Any Validate result not listed below falls out of the switch and continues to the
            // conflict check.
            switch (combo.Validate())
            {
                case ShortcutProblem.NeedsModifier:
                    ShowStatus(Localizer2.Translate("ShortcutsDialog.err.NeedsModifier", "Letters and digits need Ctrl or Alt, otherwise you couldn't type them."));
                    return;
                case ShortcutProblem.Reserved:
                    ShowStatus(Localizer2.Translate("ShortcutsDialog.err.Reserved", "{0} is used for editing text (copy, paste, undo) and can't be reassigned.", combo));
                    return;
                case ShortcutProblem.SystemReserved:
                    ShowStatus(Localizer2.Translate("ShortcutsDialog.err.System", "{0} is reserved by Windows.", combo));
                    return;
                case ShortcutProblem.AltGr:
                    ShowStatus(Localizer2.Translate("ShortcutsDialog.err.AltGr", "Ctrl+Alt with a letter or digit is how many keyboards type special characters (AltGr), so it can't be used."));
                    return;
            }

            // Conflicts are checked against the working map, so a combination freed earlier in
            // this session can be taken by another row.
            EnhancedTerminalAction? conflict = TerminalShortcutResolver.FindConflict(_map, action, combo);
            if (conflict != null)
            {
                ShowStatus(Localizer2.Translate("ShortcutsDialog.err.Conflict", "{0} is already used by '{1}'. Pick another combination.", combo, NameOf(conflict.Value)));
                return;
            }
            Assign(action, combo);
        }

        /// <summary>
        /// Single write path for a row's shortcut; a null key removes it. Clearing the status also
        /// removes any earlier error.
        /// </summary>
        private void Assign(EnhancedTerminalAction action, ShortcutKey? key)
        {
            _map[action] = key;
            RefreshRow(RowOf(action));
            ShowStatus(string.Empty);
        }

        /// <summary>Refreshes every caption box and warning mark.</summary>
        private void RefreshAll()
        {
            foreach (Row row in _rows)
                RefreshRow(row);
        }

        private void RefreshRow(Row row)
        {
            ShortcutKey? key;
            // TryGetValue leaves key null for an action absent from the map, which shows as
            // "(none)".
            _map.TryGetValue(row.Action, out key);

            if (key != null)
            {
                // The same ToString form fills {0} in the status messages, so captions and errors
                // read alike.
                row.Box.Text = key.Value.ToString();
                // Turns the gray override back off, so a row set after showing "(none)" returns to
                // the normal text color.
                row.Box.Properties.Appearance.Options.UseForeColor = false;
            }
            else
            {
                row.Box.Text = Localizer2.Translate("ShortcutsDialog.none", "(none)");
                row.Box.Properties.Appearance.ForeColor = SystemColors.GrayText;
                row.Box.Properties.Appearance.Options.UseForeColor = true;
            }

            // Warning for shortcuts Claude Code also uses: it takes its attention while the
            // terminal has focus unless the shortcuts are allowed to win there.
            row.Warn.Visible = key != null && key.Value.UsedByClaudeCode();
        }

        private void ShowStatus(string text)
        {
            lblStatus.Text = text;
        }

        private static EnhancedTerminalAction ActionOf(object control)
        {
            // Works for both caption boxes and reset buttons, since the constructor gave each the
            // action name as Tag.
            return (EnhancedTerminalAction)Enum.Parse(typeof(EnhancedTerminalAction), (string)((Control)control).Tag);
        }

        private Row RowOf(EnhancedTerminalAction action)
        {
            // Linear search over the rows; because _rows holds one row per enum value, a match is
            // always found.
            return _rows.Find(delegate(Row r) { return r.Action == action; });
        }

        private string NameOf(EnhancedTerminalAction action)
        {
            // Uses the label's current text, i.e. the name the user sees in the dialog.
            return RowOf(action).Name.Text;
        }

        private static bool WindowsKeyHeld()
        {
            // The platform check limits the user32 call to Windows NT, and anywhere else the
            // result is false; bit 0x8000 of GetKeyState is set while the key is down.
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                && ((GetKeyState(VK_LWIN) & 0x8000) != 0 || (GetKeyState(VK_RWIN) & 0x8000) != 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private IContainer components;
        private LabelControl lblIntro;
        private LabelControl lblColButton;
        private LabelControl lblColShortcut;
        private LabelControl lblStatus;
        private LabelControl lblFixedNote;
        private LabelControl lblPaneHint;
        /// <summary>
        /// The row controls follow the naming pattern lbl/txt/warn/btnReset plus the action name,
        /// which the constructor's lookup relies on.
        /// </summary>
        private LabelControl lblSend;
        private TextEdit txtSend;
        private LabelControl warnSend;
        private SimpleButton btnResetSend;
        private LabelControl lblAttachFile;
        private TextEdit txtAttachFile;
        private LabelControl warnAttachFile;
        private SimpleButton btnResetAttachFile;
        private LabelControl lblAttachLatestFile;
        private TextEdit txtAttachLatestFile;
        private LabelControl warnAttachLatestFile;
        private SimpleButton btnResetAttachLatestFile;
        private LabelControl lblScreenshot;
        private TextEdit txtScreenshot;
        private LabelControl warnScreenshot;
        private SimpleButton btnResetScreenshot;
        private LabelControl lblRestart;
        private TextEdit txtRestart;
        private LabelControl warnRestart;
        private SimpleButton btnResetRestart;
        private LabelControl lblSetAgent;
        private TextEdit txtSetAgent;
        private LabelControl warnSetAgent;
        private SimpleButton btnResetSetAgent;
        private LabelControl lblSkipPermissions;
        private TextEdit txtSkipPermissions;
        private LabelControl warnSkipPermissions;
        private SimpleButton btnResetSkipPermissions;
        private LabelControl lblCustomCommand;
        private TextEdit txtCustomCommand;
        private LabelControl warnCustomCommand;
        private SimpleButton btnResetCustomCommand;
        private LabelControl lblSchedulePrompt;
        private TextEdit txtSchedulePrompt;
        private LabelControl warnSchedulePrompt;
        private SimpleButton btnResetSchedulePrompt;
        private CheckEdit chkInTerminalPane;
        private SimpleButton btnResetAll;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        /// <summary>
        /// Lays out one row every 34 pixels from y=60 and wires all caption boxes to the three
        /// shared key handlers and all row buttons to btnResetRow_Click. OK and Cancel close the
        /// dialog through their DialogResult. ActiveControl is btnOk, so no caption box has focus,
        /// and none captures a key, until the user clicks one.
        /// </summary>
        private void InitializeComponent()
        {
            lblIntro = new LabelControl();
            lblColButton = new LabelControl();
            lblColShortcut = new LabelControl();
            lblStatus = new LabelControl();
            lblFixedNote = new LabelControl();
            lblPaneHint = new LabelControl();
            lblSend = new LabelControl();
            txtSend = new TextEdit();
            warnSend = new LabelControl();
            btnResetSend = new SimpleButton();
            lblAttachFile = new LabelControl();
            txtAttachFile = new TextEdit();
            warnAttachFile = new LabelControl();
            btnResetAttachFile = new SimpleButton();
            lblAttachLatestFile = new LabelControl();
            txtAttachLatestFile = new TextEdit();
            warnAttachLatestFile = new LabelControl();
            btnResetAttachLatestFile = new SimpleButton();
            lblScreenshot = new LabelControl();
            txtScreenshot = new TextEdit();
            warnScreenshot = new LabelControl();
            btnResetScreenshot = new SimpleButton();
            lblRestart = new LabelControl();
            txtRestart = new TextEdit();
            warnRestart = new LabelControl();
            btnResetRestart = new SimpleButton();
            lblSetAgent = new LabelControl();
            txtSetAgent = new TextEdit();
            warnSetAgent = new LabelControl();
            btnResetSetAgent = new SimpleButton();
            lblSkipPermissions = new LabelControl();
            txtSkipPermissions = new TextEdit();
            warnSkipPermissions = new LabelControl();
            btnResetSkipPermissions = new SimpleButton();
            lblCustomCommand = new LabelControl();
            txtCustomCommand = new TextEdit();
            warnCustomCommand = new LabelControl();
            btnResetCustomCommand = new SimpleButton();
            lblSchedulePrompt = new LabelControl();
            txtSchedulePrompt = new TextEdit();
            warnSchedulePrompt = new LabelControl();
            btnResetSchedulePrompt = new SimpleButton();
            chkInTerminalPane = new CheckEdit();
            btnResetAll = new SimpleButton();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            ((ISupportInitialize)txtSend.Properties).BeginInit();
            ((ISupportInitialize)txtAttachFile.Properties).BeginInit();
            ((ISupportInitialize)txtAttachLatestFile.Properties).BeginInit();
            ((ISupportInitialize)txtScreenshot.Properties).BeginInit();
            ((ISupportInitialize)txtRestart.Properties).BeginInit();
            ((ISupportInitialize)txtSetAgent.Properties).BeginInit();
            ((ISupportInitialize)txtSkipPermissions.Properties).BeginInit();
            ((ISupportInitialize)txtCustomCommand.Properties).BeginInit();
            ((ISupportInitialize)txtSchedulePrompt.Properties).BeginInit();
            ((ISupportInitialize)chkInTerminalPane.Properties).BeginInit();
            SuspendLayout();
            //
            // lblIntro
            //
            lblIntro.Appearance.Options.UseTextOptions = true;
            lblIntro.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblIntro.AutoSizeMode = LabelAutoSizeMode.None;
            lblIntro.Location = new Point(16, 10);
            lblIntro.Name = "lblIntro";
            lblIntro.Size = new Size(528, 22);
            lblIntro.TabIndex = 0;
            lblIntro.Text = "Click a box, then press the key combination you want. Backspace clears it; Esc cancels.";
            //
            // lblColButton
            //
            lblColButton.Appearance.Options.UseTextOptions = true;
            lblColButton.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblColButton.AutoSizeMode = LabelAutoSizeMode.None;
            lblColButton.Location = new Point(16, 36);
            lblColButton.Name = "lblColButton";
            lblColButton.Size = new Size(214, 18);
            lblColButton.TabIndex = 1;
            lblColButton.Text = "Button";
            //
            // lblColShortcut
            //
            lblColShortcut.Appearance.Options.UseTextOptions = true;
            lblColShortcut.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblColShortcut.AutoSizeMode = LabelAutoSizeMode.None;
            lblColShortcut.Location = new Point(236, 36);
            lblColShortcut.Name = "lblColShortcut";
            lblColShortcut.Size = new Size(170, 18);
            lblColShortcut.TabIndex = 2;
            lblColShortcut.Text = "Shortcut";
            //
            // lblSend
            //
            lblSend.Appearance.Options.UseTextOptions = true;
            lblSend.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSend.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblSend.AutoSizeMode = LabelAutoSizeMode.None;
            lblSend.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblSend.ImageOptions.SvgImage = ImageResources.ResourceIcon02();
            lblSend.ImageOptions.SvgImageSize = new Size(18, 18);
            lblSend.Location = new Point(16, 60);
            lblSend.Name = "lblSend";
            lblSend.Size = new Size(200, 24);
            lblSend.TabIndex = 3;
            lblSend.Text = "Send";
            //
            // txtSend
            //
            txtSend.Location = new Point(236, 58);
            txtSend.Name = "txtSend";
            txtSend.Properties.ReadOnly = true;
            txtSend.Size = new Size(170, 24);
            txtSend.TabIndex = 4;
            txtSend.Tag = "NoLoc";
            txtSend.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtSend.KeyDown += txtShortcut_KeyDown;
            txtSend.KeyUp += txtShortcut_KeyUp;
            //
            // warnSend
            //
            warnSend.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnSend.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnSend.Appearance.Options.UseFont = true;
            warnSend.Appearance.Options.UseForeColor = true;
            warnSend.Appearance.Options.UseTextOptions = true;
            warnSend.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnSend.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnSend.AutoSizeMode = LabelAutoSizeMode.None;
            warnSend.Location = new Point(412, 57);
            warnSend.Name = "warnSend";
            warnSend.Size = new Size(26, 26);
            warnSend.TabIndex = 5;
            warnSend.Visible = false;
            //
            // btnResetSend
            //
            btnResetSend.Location = new Point(440, 58);
            btnResetSend.Name = "btnResetSend";
            btnResetSend.Size = new Size(104, 24);
            btnResetSend.TabIndex = 6;
            btnResetSend.Text = "Reset";
            btnResetSend.Click += btnResetRow_Click;
            //
            // lblAttachFile
            //
            lblAttachFile.Appearance.Options.UseTextOptions = true;
            lblAttachFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAttachFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAttachFile.AutoSizeMode = LabelAutoSizeMode.None;
            lblAttachFile.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblAttachFile.ImageOptions.SvgImage = ImageResources.ResourceIcon09();
            lblAttachFile.ImageOptions.SvgImageSize = new Size(18, 18);
            lblAttachFile.Location = new Point(16, 94);
            lblAttachFile.Name = "lblAttachFile";
            lblAttachFile.Size = new Size(200, 24);
            lblAttachFile.TabIndex = 7;
            lblAttachFile.Text = "Attach File";
            //
            // txtAttachFile
            //
            txtAttachFile.Location = new Point(236, 92);
            txtAttachFile.Name = "txtAttachFile";
            txtAttachFile.Properties.ReadOnly = true;
            txtAttachFile.Size = new Size(170, 24);
            txtAttachFile.TabIndex = 8;
            txtAttachFile.Tag = "NoLoc";
            txtAttachFile.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtAttachFile.KeyDown += txtShortcut_KeyDown;
            txtAttachFile.KeyUp += txtShortcut_KeyUp;
            //
            // warnAttachFile
            //
            warnAttachFile.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnAttachFile.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnAttachFile.Appearance.Options.UseFont = true;
            warnAttachFile.Appearance.Options.UseForeColor = true;
            warnAttachFile.Appearance.Options.UseTextOptions = true;
            warnAttachFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnAttachFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnAttachFile.AutoSizeMode = LabelAutoSizeMode.None;
            warnAttachFile.Location = new Point(412, 91);
            warnAttachFile.Name = "warnAttachFile";
            warnAttachFile.Size = new Size(26, 26);
            warnAttachFile.TabIndex = 9;
            warnAttachFile.Visible = false;
            //
            // btnResetAttachFile
            //
            btnResetAttachFile.Location = new Point(440, 92);
            btnResetAttachFile.Name = "btnResetAttachFile";
            btnResetAttachFile.Size = new Size(104, 24);
            btnResetAttachFile.TabIndex = 10;
            btnResetAttachFile.Text = "Reset";
            btnResetAttachFile.Click += btnResetRow_Click;
            //
            // lblAttachLatestFile
            //
            lblAttachLatestFile.Appearance.Options.UseTextOptions = true;
            lblAttachLatestFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAttachLatestFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAttachLatestFile.AutoSizeMode = LabelAutoSizeMode.None;
            lblAttachLatestFile.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblAttachLatestFile.ImageOptions.SvgImage = ImageResources.ResourceIcon45();
            lblAttachLatestFile.ImageOptions.SvgImageSize = new Size(18, 18);
            lblAttachLatestFile.Location = new Point(16, 128);
            lblAttachLatestFile.Name = "lblAttachLatestFile";
            lblAttachLatestFile.Size = new Size(200, 24);
            lblAttachLatestFile.TabIndex = 11;
            lblAttachLatestFile.Text = "Attach Latest File";
            //
            // txtAttachLatestFile
            //
            txtAttachLatestFile.Location = new Point(236, 126);
            txtAttachLatestFile.Name = "txtAttachLatestFile";
            txtAttachLatestFile.Properties.ReadOnly = true;
            txtAttachLatestFile.Size = new Size(170, 24);
            txtAttachLatestFile.TabIndex = 12;
            txtAttachLatestFile.Tag = "NoLoc";
            txtAttachLatestFile.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtAttachLatestFile.KeyDown += txtShortcut_KeyDown;
            txtAttachLatestFile.KeyUp += txtShortcut_KeyUp;
            //
            // warnAttachLatestFile
            //
            warnAttachLatestFile.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnAttachLatestFile.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnAttachLatestFile.Appearance.Options.UseFont = true;
            warnAttachLatestFile.Appearance.Options.UseForeColor = true;
            warnAttachLatestFile.Appearance.Options.UseTextOptions = true;
            warnAttachLatestFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnAttachLatestFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnAttachLatestFile.AutoSizeMode = LabelAutoSizeMode.None;
            warnAttachLatestFile.Location = new Point(412, 125);
            warnAttachLatestFile.Name = "warnAttachLatestFile";
            warnAttachLatestFile.Size = new Size(26, 26);
            warnAttachLatestFile.TabIndex = 13;
            warnAttachLatestFile.Visible = false;
            //
            // btnResetAttachLatestFile
            //
            btnResetAttachLatestFile.Location = new Point(440, 126);
            btnResetAttachLatestFile.Name = "btnResetAttachLatestFile";
            btnResetAttachLatestFile.Size = new Size(104, 24);
            btnResetAttachLatestFile.TabIndex = 14;
            btnResetAttachLatestFile.Text = "Reset";
            btnResetAttachLatestFile.Click += btnResetRow_Click;
            //
            // lblScreenshot
            //
            lblScreenshot.Appearance.Options.UseTextOptions = true;
            lblScreenshot.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblScreenshot.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblScreenshot.AutoSizeMode = LabelAutoSizeMode.None;
            lblScreenshot.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblScreenshot.ImageOptions.SvgImage = ImageResources.ResourceIcon18();
            lblScreenshot.ImageOptions.SvgImageSize = new Size(18, 18);
            lblScreenshot.Location = new Point(16, 162);
            lblScreenshot.Name = "lblScreenshot";
            lblScreenshot.Size = new Size(200, 24);
            lblScreenshot.TabIndex = 15;
            lblScreenshot.Text = "Attach Screenshot";
            //
            // txtScreenshot
            //
            txtScreenshot.Location = new Point(236, 160);
            txtScreenshot.Name = "txtScreenshot";
            txtScreenshot.Properties.ReadOnly = true;
            txtScreenshot.Size = new Size(170, 24);
            txtScreenshot.TabIndex = 16;
            txtScreenshot.Tag = "NoLoc";
            txtScreenshot.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtScreenshot.KeyDown += txtShortcut_KeyDown;
            txtScreenshot.KeyUp += txtShortcut_KeyUp;
            //
            // warnScreenshot
            //
            warnScreenshot.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnScreenshot.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnScreenshot.Appearance.Options.UseFont = true;
            warnScreenshot.Appearance.Options.UseForeColor = true;
            warnScreenshot.Appearance.Options.UseTextOptions = true;
            warnScreenshot.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnScreenshot.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnScreenshot.AutoSizeMode = LabelAutoSizeMode.None;
            warnScreenshot.Location = new Point(412, 159);
            warnScreenshot.Name = "warnScreenshot";
            warnScreenshot.Size = new Size(26, 26);
            warnScreenshot.TabIndex = 17;
            warnScreenshot.Visible = false;
            //
            // btnResetScreenshot
            //
            btnResetScreenshot.Location = new Point(440, 160);
            btnResetScreenshot.Name = "btnResetScreenshot";
            btnResetScreenshot.Size = new Size(104, 24);
            btnResetScreenshot.TabIndex = 18;
            btnResetScreenshot.Text = "Reset";
            btnResetScreenshot.Click += btnResetRow_Click;
            //
            // lblRestart
            //
            lblRestart.Appearance.Options.UseTextOptions = true;
            lblRestart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblRestart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblRestart.AutoSizeMode = LabelAutoSizeMode.None;
            lblRestart.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblRestart.ImageOptions.SvgImage = ImageResources.ResourceIcon08();
            lblRestart.ImageOptions.SvgImageSize = new Size(18, 18);
            lblRestart.Location = new Point(16, 196);
            lblRestart.Name = "lblRestart";
            lblRestart.Size = new Size(200, 24);
            lblRestart.TabIndex = 19;
            lblRestart.Text = "Restart Agent";
            //
            // txtRestart
            //
            txtRestart.Location = new Point(236, 194);
            txtRestart.Name = "txtRestart";
            txtRestart.Properties.ReadOnly = true;
            txtRestart.Size = new Size(170, 24);
            txtRestart.TabIndex = 20;
            txtRestart.Tag = "NoLoc";
            txtRestart.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtRestart.KeyDown += txtShortcut_KeyDown;
            txtRestart.KeyUp += txtShortcut_KeyUp;
            //
            // warnRestart
            //
            warnRestart.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnRestart.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnRestart.Appearance.Options.UseFont = true;
            warnRestart.Appearance.Options.UseForeColor = true;
            warnRestart.Appearance.Options.UseTextOptions = true;
            warnRestart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnRestart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnRestart.AutoSizeMode = LabelAutoSizeMode.None;
            warnRestart.Location = new Point(412, 193);
            warnRestart.Name = "warnRestart";
            warnRestart.Size = new Size(26, 26);
            warnRestart.TabIndex = 21;
            warnRestart.Visible = false;
            //
            // btnResetRestart
            //
            btnResetRestart.Location = new Point(440, 194);
            btnResetRestart.Name = "btnResetRestart";
            btnResetRestart.Size = new Size(104, 24);
            btnResetRestart.TabIndex = 22;
            btnResetRestart.Text = "Reset";
            btnResetRestart.Click += btnResetRow_Click;
            //
            // lblSetAgent
            //
            lblSetAgent.Appearance.Options.UseTextOptions = true;
            lblSetAgent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSetAgent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblSetAgent.AutoSizeMode = LabelAutoSizeMode.None;
            lblSetAgent.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblSetAgent.ImageOptions.SvgImage = ImageResources.ResourceIcon27();
            lblSetAgent.ImageOptions.SvgImageSize = new Size(18, 18);
            lblSetAgent.Location = new Point(16, 230);
            lblSetAgent.Name = "lblSetAgent";
            lblSetAgent.Size = new Size(200, 24);
            lblSetAgent.TabIndex = 23;
            lblSetAgent.Text = "Set Agent";
            //
            // txtSetAgent
            //
            txtSetAgent.Location = new Point(236, 228);
            txtSetAgent.Name = "txtSetAgent";
            txtSetAgent.Properties.ReadOnly = true;
            txtSetAgent.Size = new Size(170, 24);
            txtSetAgent.TabIndex = 24;
            txtSetAgent.Tag = "NoLoc";
            txtSetAgent.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtSetAgent.KeyDown += txtShortcut_KeyDown;
            txtSetAgent.KeyUp += txtShortcut_KeyUp;
            //
            // warnSetAgent
            //
            warnSetAgent.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnSetAgent.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnSetAgent.Appearance.Options.UseFont = true;
            warnSetAgent.Appearance.Options.UseForeColor = true;
            warnSetAgent.Appearance.Options.UseTextOptions = true;
            warnSetAgent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnSetAgent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnSetAgent.AutoSizeMode = LabelAutoSizeMode.None;
            warnSetAgent.Location = new Point(412, 227);
            warnSetAgent.Name = "warnSetAgent";
            warnSetAgent.Size = new Size(26, 26);
            warnSetAgent.TabIndex = 25;
            warnSetAgent.Visible = false;
            //
            // btnResetSetAgent
            //
            btnResetSetAgent.Location = new Point(440, 228);
            btnResetSetAgent.Name = "btnResetSetAgent";
            btnResetSetAgent.Size = new Size(104, 24);
            btnResetSetAgent.TabIndex = 26;
            btnResetSetAgent.Text = "Reset";
            btnResetSetAgent.Click += btnResetRow_Click;
            //
            // lblSkipPermissions
            //
            lblSkipPermissions.Appearance.Options.UseTextOptions = true;
            lblSkipPermissions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSkipPermissions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblSkipPermissions.AutoSizeMode = LabelAutoSizeMode.None;
            lblSkipPermissions.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblSkipPermissions.ImageOptions.SvgImage = ImageResources.ResourceIcon49();
            lblSkipPermissions.ImageOptions.SvgImageSize = new Size(18, 18);
            lblSkipPermissions.Location = new Point(16, 264);
            lblSkipPermissions.Name = "lblSkipPermissions";
            lblSkipPermissions.Size = new Size(200, 24);
            lblSkipPermissions.TabIndex = 27;
            lblSkipPermissions.Text = "Skip Permissions";
            //
            // txtSkipPermissions
            //
            txtSkipPermissions.Location = new Point(236, 262);
            txtSkipPermissions.Name = "txtSkipPermissions";
            txtSkipPermissions.Properties.ReadOnly = true;
            txtSkipPermissions.Size = new Size(170, 24);
            txtSkipPermissions.TabIndex = 28;
            txtSkipPermissions.Tag = "NoLoc";
            txtSkipPermissions.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtSkipPermissions.KeyDown += txtShortcut_KeyDown;
            txtSkipPermissions.KeyUp += txtShortcut_KeyUp;
            //
            // warnSkipPermissions
            //
            warnSkipPermissions.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnSkipPermissions.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnSkipPermissions.Appearance.Options.UseFont = true;
            warnSkipPermissions.Appearance.Options.UseForeColor = true;
            warnSkipPermissions.Appearance.Options.UseTextOptions = true;
            warnSkipPermissions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnSkipPermissions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnSkipPermissions.AutoSizeMode = LabelAutoSizeMode.None;
            warnSkipPermissions.Location = new Point(412, 261);
            warnSkipPermissions.Name = "warnSkipPermissions";
            warnSkipPermissions.Size = new Size(26, 26);
            warnSkipPermissions.TabIndex = 29;
            warnSkipPermissions.Visible = false;
            //
            // btnResetSkipPermissions
            //
            btnResetSkipPermissions.Location = new Point(440, 262);
            btnResetSkipPermissions.Name = "btnResetSkipPermissions";
            btnResetSkipPermissions.Size = new Size(104, 24);
            btnResetSkipPermissions.TabIndex = 30;
            btnResetSkipPermissions.Text = "Reset";
            btnResetSkipPermissions.Click += btnResetRow_Click;
            //
            // lblCustomCommand
            //
            lblCustomCommand.Appearance.Options.UseTextOptions = true;
            lblCustomCommand.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCustomCommand.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCustomCommand.AutoSizeMode = LabelAutoSizeMode.None;
            lblCustomCommand.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblCustomCommand.ImageOptions.SvgImage = ImageResources.ResourceIcon71();
            lblCustomCommand.ImageOptions.SvgImageSize = new Size(18, 18);
            lblCustomCommand.Location = new Point(16, 298);
            lblCustomCommand.Name = "lblCustomCommand";
            lblCustomCommand.Size = new Size(200, 24);
            lblCustomCommand.TabIndex = 31;
            lblCustomCommand.Text = "Custom Command";
            //
            // txtCustomCommand
            //
            txtCustomCommand.Location = new Point(236, 296);
            txtCustomCommand.Name = "txtCustomCommand";
            txtCustomCommand.Properties.ReadOnly = true;
            txtCustomCommand.Size = new Size(170, 24);
            txtCustomCommand.TabIndex = 32;
            txtCustomCommand.Tag = "NoLoc";
            txtCustomCommand.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtCustomCommand.KeyDown += txtShortcut_KeyDown;
            txtCustomCommand.KeyUp += txtShortcut_KeyUp;
            //
            // warnCustomCommand
            //
            warnCustomCommand.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnCustomCommand.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnCustomCommand.Appearance.Options.UseFont = true;
            warnCustomCommand.Appearance.Options.UseForeColor = true;
            warnCustomCommand.Appearance.Options.UseTextOptions = true;
            warnCustomCommand.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnCustomCommand.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnCustomCommand.AutoSizeMode = LabelAutoSizeMode.None;
            warnCustomCommand.Location = new Point(412, 295);
            warnCustomCommand.Name = "warnCustomCommand";
            warnCustomCommand.Size = new Size(26, 26);
            warnCustomCommand.TabIndex = 33;
            warnCustomCommand.Visible = false;
            //
            // btnResetCustomCommand
            //
            btnResetCustomCommand.Location = new Point(440, 296);
            btnResetCustomCommand.Name = "btnResetCustomCommand";
            btnResetCustomCommand.Size = new Size(104, 24);
            btnResetCustomCommand.TabIndex = 34;
            btnResetCustomCommand.Text = "Reset";
            btnResetCustomCommand.Click += btnResetRow_Click;
            //
            // lblSchedulePrompt
            //
            lblSchedulePrompt.Appearance.Options.UseTextOptions = true;
            lblSchedulePrompt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSchedulePrompt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblSchedulePrompt.AutoSizeMode = LabelAutoSizeMode.None;
            lblSchedulePrompt.ImageOptions.Alignment = ContentAlignment.MiddleRight;
            lblSchedulePrompt.ImageOptions.SvgImage = ImageResources.ResourceIcon51();
            lblSchedulePrompt.ImageOptions.SvgImageSize = new Size(18, 18);
            lblSchedulePrompt.Location = new Point(16, 332);
            lblSchedulePrompt.Name = "lblSchedulePrompt";
            lblSchedulePrompt.Size = new Size(200, 24);
            lblSchedulePrompt.TabIndex = 35;
            lblSchedulePrompt.Text = "Schedule Prompt";
            //
            // txtSchedulePrompt
            //
            txtSchedulePrompt.Location = new Point(236, 330);
            txtSchedulePrompt.Name = "txtSchedulePrompt";
            txtSchedulePrompt.Properties.ReadOnly = true;
            txtSchedulePrompt.Size = new Size(170, 24);
            txtSchedulePrompt.TabIndex = 36;
            txtSchedulePrompt.Tag = "NoLoc";
            txtSchedulePrompt.PreviewKeyDown += txtShortcut_PreviewKeyDown;
            txtSchedulePrompt.KeyDown += txtShortcut_KeyDown;
            txtSchedulePrompt.KeyUp += txtShortcut_KeyUp;
            //
            // warnSchedulePrompt
            //
            warnSchedulePrompt.Appearance.Font = new Font("Segoe UI Symbol", 13F, FontStyle.Bold);
            warnSchedulePrompt.Appearance.ForeColor = Color.FromArgb(230, 140, 0);
            warnSchedulePrompt.Appearance.Options.UseFont = true;
            warnSchedulePrompt.Appearance.Options.UseForeColor = true;
            warnSchedulePrompt.Appearance.Options.UseTextOptions = true;
            warnSchedulePrompt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            warnSchedulePrompt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            warnSchedulePrompt.AutoSizeMode = LabelAutoSizeMode.None;
            warnSchedulePrompt.Location = new Point(412, 329);
            warnSchedulePrompt.Name = "warnSchedulePrompt";
            warnSchedulePrompt.Size = new Size(26, 26);
            warnSchedulePrompt.TabIndex = 37;
            warnSchedulePrompt.Visible = false;
            //
            // btnResetSchedulePrompt
            //
            btnResetSchedulePrompt.Location = new Point(440, 330);
            btnResetSchedulePrompt.Name = "btnResetSchedulePrompt";
            btnResetSchedulePrompt.Size = new Size(104, 24);
            btnResetSchedulePrompt.TabIndex = 38;
            btnResetSchedulePrompt.Text = "Reset";
            btnResetSchedulePrompt.Click += btnResetRow_Click;
            //
            // lblStatus
            //
            lblStatus.Appearance.ForeColor = Color.FromArgb(200, 60, 50);
            lblStatus.Appearance.Options.UseForeColor = true;
            lblStatus.Appearance.Options.UseTextOptions = true;
            lblStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblStatus.AutoSizeMode = LabelAutoSizeMode.None;
            lblStatus.Location = new Point(16, 370);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(528, 40);
            lblStatus.TabIndex = 39;
            lblStatus.Text = "";
            //
            // lblFixedNote
            //
            lblFixedNote.Appearance.Options.UseTextOptions = true;
            lblFixedNote.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblFixedNote.AutoSizeMode = LabelAutoSizeMode.None;
            lblFixedNote.Location = new Point(16, 414);
            lblFixedNote.Name = "lblFixedNote";
            lblFixedNote.Size = new Size(528, 20);
            lblFixedNote.TabIndex = 40;
            lblFixedNote.Text = "Fixed (not configurable): Ctrl+Up / Ctrl+Down recall earlier prompts.";
            //
            // chkInTerminalPane
            //
            chkInTerminalPane.Location = new Point(16, 442);
            chkInTerminalPane.Name = "chkInTerminalPane";
            chkInTerminalPane.Properties.Caption = "Shortcuts also work while the terminal pane has focus";
            chkInTerminalPane.Size = new Size(528, 22);
            chkInTerminalPane.TabIndex = 41;
            //
            // lblPaneHint
            //
            lblPaneHint.Appearance.Options.UseTextOptions = true;
            lblPaneHint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblPaneHint.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPaneHint.AutoSizeMode = LabelAutoSizeMode.None;
            lblPaneHint.Location = new Point(36, 464);
            lblPaneHint.Name = "lblPaneHint";
            lblPaneHint.Size = new Size(508, 34);
            lblPaneHint.TabIndex = 42;
            lblPaneHint.Text = "Claude Code uses Ctrl+L / R / T itself; with this on, your shortcuts win while the terminal has focus.";
            //
            // btnResetAll
            //
            btnResetAll.Location = new Point(16, 512);
            btnResetAll.Name = "btnResetAll";
            btnResetAll.Size = new Size(180, 26);
            btnResetAll.TabIndex = 43;
            btnResetAll.Text = "Reset all to defaults";
            btnResetAll.Click += btnResetAll_Click;
            //
            // btnOk
            //
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(364, 512);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(85, 26);
            btnOk.TabIndex = 44;
            btnOk.Text = "OK";
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(459, 512);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 26);
            btnCancel.TabIndex = 45;
            btnCancel.Text = "Cancel";
            //
            // ShortcutsDialog
            //
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(560, 554);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(btnResetAll);
            Controls.Add(lblPaneHint);
            Controls.Add(chkInTerminalPane);
            Controls.Add(lblFixedNote);
            Controls.Add(lblStatus);
            Controls.Add(lblColShortcut);
            Controls.Add(lblColButton);
            Controls.Add(lblIntro);
            Controls.Add(btnResetSchedulePrompt);
            Controls.Add(warnSchedulePrompt);
            Controls.Add(txtSchedulePrompt);
            Controls.Add(lblSchedulePrompt);
            Controls.Add(btnResetCustomCommand);
            Controls.Add(warnCustomCommand);
            Controls.Add(txtCustomCommand);
            Controls.Add(lblCustomCommand);
            Controls.Add(btnResetSkipPermissions);
            Controls.Add(warnSkipPermissions);
            Controls.Add(txtSkipPermissions);
            Controls.Add(lblSkipPermissions);
            Controls.Add(btnResetSetAgent);
            Controls.Add(warnSetAgent);
            Controls.Add(txtSetAgent);
            Controls.Add(lblSetAgent);
            Controls.Add(btnResetRestart);
            Controls.Add(warnRestart);
            Controls.Add(txtRestart);
            Controls.Add(lblRestart);
            Controls.Add(btnResetScreenshot);
            Controls.Add(warnScreenshot);
            Controls.Add(txtScreenshot);
            Controls.Add(lblScreenshot);
            Controls.Add(btnResetAttachLatestFile);
            Controls.Add(warnAttachLatestFile);
            Controls.Add(txtAttachLatestFile);
            Controls.Add(lblAttachLatestFile);
            Controls.Add(btnResetAttachFile);
            Controls.Add(warnAttachFile);
            Controls.Add(txtAttachFile);
            Controls.Add(lblAttachFile);
            Controls.Add(btnResetSend);
            Controls.Add(warnSend);
            Controls.Add(txtSend);
            Controls.Add(lblSend);
            ActiveControl = btnOk;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShortcutsDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Enhanced Terminal shortcuts";
            ((ISupportInitialize)txtSend.Properties).EndInit();
            ((ISupportInitialize)txtAttachFile.Properties).EndInit();
            ((ISupportInitialize)txtAttachLatestFile.Properties).EndInit();
            ((ISupportInitialize)txtScreenshot.Properties).EndInit();
            ((ISupportInitialize)txtRestart.Properties).EndInit();
            ((ISupportInitialize)txtSetAgent.Properties).EndInit();
            ((ISupportInitialize)txtSkipPermissions.Properties).EndInit();
            ((ISupportInitialize)txtCustomCommand.Properties).EndInit();
            ((ISupportInitialize)txtSchedulePrompt.Properties).EndInit();
            ((ISupportInitialize)chkInTerminalPane.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
