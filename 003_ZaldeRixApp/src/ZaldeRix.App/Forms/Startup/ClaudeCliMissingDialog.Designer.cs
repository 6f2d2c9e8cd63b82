namespace ZaldeRix.App.Forms.Startup {
    partial class ClaudeCliMissingDialog {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.XtraScrollableControl scrollContent;
        private DevExpress.XtraEditors.PanelControl panelButtons;

        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblIntro;

        private DevExpress.XtraEditors.LabelControl lblStep1Num;
        private DevExpress.XtraEditors.LabelControl lblStep1Title;
        private DevExpress.XtraEditors.LabelControl lblPsHelp;
        private DevExpress.XtraEditors.MemoEdit txtPs;
        private DevExpress.XtraEditors.SimpleButton btnCopyPs;
        private DevExpress.XtraEditors.LabelControl lblWingetHelp;
        private DevExpress.XtraEditors.MemoEdit txtWinget;
        private DevExpress.XtraEditors.SimpleButton btnCopyWinget;
        private DevExpress.XtraEditors.LabelControl lblNpmHelp;
        private DevExpress.XtraEditors.MemoEdit txtNpm;
        private DevExpress.XtraEditors.SimpleButton btnCopyNpm;

        private DevExpress.XtraEditors.LabelControl lblStep2Num;
        private DevExpress.XtraEditors.LabelControl lblStep2Title;
        private DevExpress.XtraEditors.MemoEdit txtVersion;
        private DevExpress.XtraEditors.SimpleButton btnCopyVersion;
        private DevExpress.XtraEditors.LabelControl lblNotFound;
        private DevExpress.XtraEditors.LabelControl lblLocPs;
        private DevExpress.XtraEditors.MemoEdit txtLocPs;
        private DevExpress.XtraEditors.SimpleButton btnCopyLocPs;
        private DevExpress.XtraEditors.LabelControl lblLocNpm;
        private DevExpress.XtraEditors.MemoEdit txtLocNpm;
        private DevExpress.XtraEditors.SimpleButton btnCopyLocNpm;
        private DevExpress.XtraEditors.LabelControl lblLocNote;
        private DevExpress.XtraEditors.LabelControl lblPathIntro;
        private DevExpress.XtraEditors.LabelControl lblOptA;
        private DevExpress.XtraEditors.LabelControl lblOptB;
        private DevExpress.XtraEditors.MemoEdit txtPathCmd;
        private DevExpress.XtraEditors.SimpleButton btnCopyPathCmd;
        private DevExpress.XtraEditors.LabelControl lblAfter;

        private DevExpress.XtraEditors.LabelControl lblStep3Num;
        private DevExpress.XtraEditors.LabelControl lblStep3Title;
        private DevExpress.XtraEditors.LabelControl linkHelp;

        private DevExpress.XtraEditors.SimpleButton btnOpenPage;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private System.Windows.Forms.Timer timerCopied;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            this.scrollContent = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelButtons = new DevExpress.XtraEditors.PanelControl();

            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblIntro = new DevExpress.XtraEditors.LabelControl();

            this.lblStep1Num = new DevExpress.XtraEditors.LabelControl();
            this.lblStep1Title = new DevExpress.XtraEditors.LabelControl();
            this.lblPsHelp = new DevExpress.XtraEditors.LabelControl();
            this.txtPs = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyPs = new DevExpress.XtraEditors.SimpleButton();
            this.lblWingetHelp = new DevExpress.XtraEditors.LabelControl();
            this.txtWinget = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyWinget = new DevExpress.XtraEditors.SimpleButton();
            this.lblNpmHelp = new DevExpress.XtraEditors.LabelControl();
            this.txtNpm = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyNpm = new DevExpress.XtraEditors.SimpleButton();

            this.lblStep2Num = new DevExpress.XtraEditors.LabelControl();
            this.lblStep2Title = new DevExpress.XtraEditors.LabelControl();
            this.txtVersion = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyVersion = new DevExpress.XtraEditors.SimpleButton();
            this.lblNotFound = new DevExpress.XtraEditors.LabelControl();
            this.lblLocPs = new DevExpress.XtraEditors.LabelControl();
            this.txtLocPs = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyLocPs = new DevExpress.XtraEditors.SimpleButton();
            this.lblLocNpm = new DevExpress.XtraEditors.LabelControl();
            this.txtLocNpm = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyLocNpm = new DevExpress.XtraEditors.SimpleButton();
            this.lblLocNote = new DevExpress.XtraEditors.LabelControl();
            this.lblPathIntro = new DevExpress.XtraEditors.LabelControl();
            this.lblOptA = new DevExpress.XtraEditors.LabelControl();
            this.lblOptB = new DevExpress.XtraEditors.LabelControl();
            this.txtPathCmd = new DevExpress.XtraEditors.MemoEdit();
            this.btnCopyPathCmd = new DevExpress.XtraEditors.SimpleButton();
            this.lblAfter = new DevExpress.XtraEditors.LabelControl();

            this.lblStep3Num = new DevExpress.XtraEditors.LabelControl();
            this.lblStep3Title = new DevExpress.XtraEditors.LabelControl();
            this.linkHelp = new DevExpress.XtraEditors.LabelControl();

            this.btnOpenPage = new DevExpress.XtraEditors.SimpleButton();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.timerCopied = new System.Windows.Forms.Timer(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.txtPs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWinget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNpm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocPs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocNpm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathCmd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.scrollContent.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // Heading.
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle.Location = new System.Drawing.Point(16, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(668, 26);
            this.lblTitle.Text = "Claude Code CLI not found";

            this.lblIntro.Appearance.Options.UseTextOptions = true;
            this.lblIntro.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblIntro.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblIntro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblIntro.Location = new System.Drawing.Point(16, 42);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(668, 34);
            this.lblIntro.Text = "ZaldeRix needs the Claude Code CLI (not Claude Desktop — a different product), and it could not be found on your PATH.";

            // Step 1.
            this.lblStep1Num.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStep1Num.Appearance.Options.UseFont = true;
            this.lblStep1Num.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
            this.lblStep1Num.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblStep1Num.Appearance.Options.UseBackColor = true;
            this.lblStep1Num.Appearance.Options.UseForeColor = true;
            this.lblStep1Num.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblStep1Num.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblStep1Num.Appearance.Options.UseTextOptions = true;
            this.lblStep1Num.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep1Num.Location = new System.Drawing.Point(16, 86);
            this.lblStep1Num.Name = "lblStep1Num";
            this.lblStep1Num.Size = new System.Drawing.Size(22, 22);
            this.lblStep1Num.Text = "1";

            this.lblStep1Title.Appearance.Options.UseTextOptions = true;
            this.lblStep1Title.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblStep1Title.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStep1Title.AllowHtmlString = true;
            this.lblStep1Title.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep1Title.Location = new System.Drawing.Point(48, 88);
            this.lblStep1Title.Name = "lblStep1Title";
            this.lblStep1Title.Size = new System.Drawing.Size(624, 20);
            this.lblStep1Title.Text = "<b>Install it</b> — pick one:";

            this.lblPsHelp.Appearance.Options.UseTextOptions = true;
            this.lblPsHelp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblPsHelp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPsHelp.AllowHtmlString = true;
            this.lblPsHelp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPsHelp.Location = new System.Drawing.Point(48, 116);
            this.lblPsHelp.Name = "lblPsHelp";
            this.lblPsHelp.Size = new System.Drawing.Size(624, 32);
            this.lblPsHelp.Text = "<b>PowerShell</b> — any Windows edition, no admin rights needed";

            this.txtPs.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPs.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPs.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPs.Properties.Appearance.Options.UseBackColor = true;
            this.txtPs.Properties.Appearance.Options.UseForeColor = true;
            this.txtPs.Properties.Appearance.Options.UseFont = true;
            this.txtPs.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPs.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPs.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPs.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtPs.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtPs.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtPs.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPs.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPs.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPs.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtPs.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtPs.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtPs.Location = new System.Drawing.Point(48, 150);
            this.txtPs.Name = "txtPs";
            this.txtPs.Properties.ReadOnly = true;
            this.txtPs.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPs.Properties.WordWrap = true;
            this.txtPs.Size = new System.Drawing.Size(540, 26);
            this.txtPs.Tag = "NoLoc";
            this.txtPs.Text = "irm https://claude.ai/install.ps1 | iex";

            this.btnCopyPs.Location = new System.Drawing.Point(594, 150);
            this.btnCopyPs.Name = "btnCopyPs";
            this.btnCopyPs.Size = new System.Drawing.Size(70, 26);
            this.btnCopyPs.Text = "Copy";
            this.btnCopyPs.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblWingetHelp.Appearance.Options.UseTextOptions = true;
            this.lblWingetHelp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblWingetHelp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWingetHelp.AllowHtmlString = true;
            this.lblWingetHelp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWingetHelp.Location = new System.Drawing.Point(48, 184);
            this.lblWingetHelp.Name = "lblWingetHelp";
            this.lblWingetHelp.Size = new System.Drawing.Size(624, 32);
            this.lblWingetHelp.Text = "<b>winget</b> — Windows 10/11 only, not Windows Server 2022";

            this.txtWinget.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtWinget.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtWinget.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtWinget.Properties.Appearance.Options.UseBackColor = true;
            this.txtWinget.Properties.Appearance.Options.UseForeColor = true;
            this.txtWinget.Properties.Appearance.Options.UseFont = true;
            this.txtWinget.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtWinget.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtWinget.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtWinget.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtWinget.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtWinget.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtWinget.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtWinget.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtWinget.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtWinget.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtWinget.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtWinget.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtWinget.Location = new System.Drawing.Point(48, 218);
            this.txtWinget.Name = "txtWinget";
            this.txtWinget.Properties.ReadOnly = true;
            this.txtWinget.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtWinget.Properties.WordWrap = true;
            this.txtWinget.Size = new System.Drawing.Size(540, 26);
            this.txtWinget.Tag = "NoLoc";
            this.txtWinget.Text = "winget install Anthropic.ClaudeCode";

            this.btnCopyWinget.Location = new System.Drawing.Point(594, 218);
            this.btnCopyWinget.Name = "btnCopyWinget";
            this.btnCopyWinget.Size = new System.Drawing.Size(70, 26);
            this.btnCopyWinget.Text = "Copy";
            this.btnCopyWinget.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblNpmHelp.Appearance.Options.UseTextOptions = true;
            this.lblNpmHelp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNpmHelp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNpmHelp.AllowHtmlString = true;
            this.lblNpmHelp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNpmHelp.Location = new System.Drawing.Point(48, 252);
            this.lblNpmHelp.Name = "lblNpmHelp";
            this.lblNpmHelp.Size = new System.Drawing.Size(624, 32);
            this.lblNpmHelp.Text = "<b>npm</b> — needs Node.js 22 or later already installed";

            this.txtNpm.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtNpm.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtNpm.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtNpm.Properties.Appearance.Options.UseBackColor = true;
            this.txtNpm.Properties.Appearance.Options.UseForeColor = true;
            this.txtNpm.Properties.Appearance.Options.UseFont = true;
            this.txtNpm.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtNpm.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtNpm.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtNpm.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtNpm.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtNpm.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtNpm.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtNpm.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtNpm.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtNpm.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtNpm.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtNpm.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtNpm.Location = new System.Drawing.Point(48, 286);
            this.txtNpm.Name = "txtNpm";
            this.txtNpm.Properties.ReadOnly = true;
            this.txtNpm.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtNpm.Properties.WordWrap = true;
            this.txtNpm.Size = new System.Drawing.Size(540, 26);
            this.txtNpm.Tag = "NoLoc";
            this.txtNpm.Text = "npm install -g @anthropic-ai/claude-code";

            this.btnCopyNpm.Location = new System.Drawing.Point(594, 286);
            this.btnCopyNpm.Name = "btnCopyNpm";
            this.btnCopyNpm.Size = new System.Drawing.Size(70, 26);
            this.btnCopyNpm.Text = "Copy";
            this.btnCopyNpm.Click += new System.EventHandler(this.btnCopy_Click);

            // Step 2.
            this.lblStep2Num.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStep2Num.Appearance.Options.UseFont = true;
            this.lblStep2Num.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
            this.lblStep2Num.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblStep2Num.Appearance.Options.UseBackColor = true;
            this.lblStep2Num.Appearance.Options.UseForeColor = true;
            this.lblStep2Num.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblStep2Num.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblStep2Num.Appearance.Options.UseTextOptions = true;
            this.lblStep2Num.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep2Num.Location = new System.Drawing.Point(16, 328);
            this.lblStep2Num.Name = "lblStep2Num";
            this.lblStep2Num.Size = new System.Drawing.Size(22, 22);
            this.lblStep2Num.Text = "2";

            this.lblStep2Title.Appearance.Options.UseTextOptions = true;
            this.lblStep2Title.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblStep2Title.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStep2Title.AllowHtmlString = true;
            this.lblStep2Title.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep2Title.Location = new System.Drawing.Point(48, 330);
            this.lblStep2Title.Name = "lblStep2Title";
            this.lblStep2Title.Size = new System.Drawing.Size(624, 32);
            this.lblStep2Title.Text = "<b>Check it worked</b> — open a brand-new terminal window and run:";

            this.txtVersion.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtVersion.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtVersion.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtVersion.Properties.Appearance.Options.UseBackColor = true;
            this.txtVersion.Properties.Appearance.Options.UseForeColor = true;
            this.txtVersion.Properties.Appearance.Options.UseFont = true;
            this.txtVersion.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtVersion.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtVersion.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtVersion.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtVersion.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtVersion.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtVersion.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtVersion.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtVersion.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtVersion.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtVersion.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtVersion.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtVersion.Location = new System.Drawing.Point(48, 364);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Properties.ReadOnly = true;
            this.txtVersion.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtVersion.Properties.WordWrap = true;
            this.txtVersion.Size = new System.Drawing.Size(540, 26);
            this.txtVersion.Tag = "NoLoc";
            this.txtVersion.Text = "claude --version";

            this.btnCopyVersion.Location = new System.Drawing.Point(594, 364);
            this.btnCopyVersion.Name = "btnCopyVersion";
            this.btnCopyVersion.Size = new System.Drawing.Size(70, 26);
            this.btnCopyVersion.Text = "Copy";
            this.btnCopyVersion.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblNotFound.Appearance.Options.UseTextOptions = true;
            this.lblNotFound.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNotFound.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotFound.AllowHtmlString = true;
            this.lblNotFound.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotFound.Location = new System.Drawing.Point(48, 398);
            this.lblNotFound.Name = "lblNotFound";
            this.lblNotFound.Size = new System.Drawing.Size(624, 32);
            this.lblNotFound.Text = "<b>It says “not found”?</b> First check that the program is where the installer puts it:";

            this.lblLocPs.Appearance.Options.UseTextOptions = true;
            this.lblLocPs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLocPs.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLocPs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLocPs.Location = new System.Drawing.Point(48, 434);
            this.lblLocPs.Name = "lblLocPs";
            this.lblLocPs.Size = new System.Drawing.Size(624, 18);
            this.lblLocPs.Text = "PowerShell install (usually C:\\Users\\<you>\\.local\\bin):";

            this.txtLocPs.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocPs.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocPs.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocPs.Properties.Appearance.Options.UseBackColor = true;
            this.txtLocPs.Properties.Appearance.Options.UseForeColor = true;
            this.txtLocPs.Properties.Appearance.Options.UseFont = true;
            this.txtLocPs.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocPs.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocPs.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocPs.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtLocPs.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtLocPs.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtLocPs.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocPs.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocPs.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocPs.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtLocPs.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtLocPs.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtLocPs.Location = new System.Drawing.Point(48, 454);
            this.txtLocPs.Name = "txtLocPs";
            this.txtLocPs.Properties.ReadOnly = true;
            this.txtLocPs.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtLocPs.Properties.WordWrap = true;
            this.txtLocPs.Size = new System.Drawing.Size(540, 26);
            this.txtLocPs.Tag = "NoLoc";
            this.txtLocPs.Text = "%USERPROFILE%\\.local\\bin\\claude.exe";

            this.btnCopyLocPs.Location = new System.Drawing.Point(594, 454);
            this.btnCopyLocPs.Name = "btnCopyLocPs";
            this.btnCopyLocPs.Size = new System.Drawing.Size(70, 26);
            this.btnCopyLocPs.Text = "Copy";
            this.btnCopyLocPs.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblLocNpm.Appearance.Options.UseTextOptions = true;
            this.lblLocNpm.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLocNpm.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLocNpm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLocNpm.Location = new System.Drawing.Point(48, 488);
            this.lblLocNpm.Name = "lblLocNpm";
            this.lblLocNpm.Size = new System.Drawing.Size(624, 18);
            this.lblLocNpm.Text = "npm install:";

            this.txtLocNpm.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocNpm.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocNpm.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocNpm.Properties.Appearance.Options.UseBackColor = true;
            this.txtLocNpm.Properties.Appearance.Options.UseForeColor = true;
            this.txtLocNpm.Properties.Appearance.Options.UseFont = true;
            this.txtLocNpm.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocNpm.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocNpm.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocNpm.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtLocNpm.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtLocNpm.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtLocNpm.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtLocNpm.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtLocNpm.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtLocNpm.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtLocNpm.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtLocNpm.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtLocNpm.Location = new System.Drawing.Point(48, 508);
            this.txtLocNpm.Name = "txtLocNpm";
            this.txtLocNpm.Properties.ReadOnly = true;
            this.txtLocNpm.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtLocNpm.Properties.WordWrap = true;
            this.txtLocNpm.Size = new System.Drawing.Size(540, 26);
            this.txtLocNpm.Tag = "NoLoc";
            this.txtLocNpm.Text = "%APPDATA%\\npm";

            this.btnCopyLocNpm.Location = new System.Drawing.Point(594, 508);
            this.btnCopyLocNpm.Name = "btnCopyLocNpm";
            this.btnCopyLocNpm.Size = new System.Drawing.Size(70, 26);
            this.btnCopyLocNpm.Text = "Copy";
            this.btnCopyLocNpm.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblLocNote.Appearance.Options.UseTextOptions = true;
            this.lblLocNote.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLocNote.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLocNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLocNote.Location = new System.Drawing.Point(48, 540);
            this.lblLocNote.Name = "lblLocNote";
            this.lblLocNote.Size = new System.Drawing.Size(624, 32);
            this.lblLocNote.Text = "winget adds itself to PATH. Tip: paste a folder into File Explorer's address bar and look for claude.exe.";

            this.lblPathIntro.Appearance.Options.UseTextOptions = true;
            this.lblPathIntro.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblPathIntro.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPathIntro.AllowHtmlString = true;
            this.lblPathIntro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPathIntro.Location = new System.Drawing.Point(48, 578);
            this.lblPathIntro.Name = "lblPathIntro";
            this.lblPathIntro.Size = new System.Drawing.Size(624, 32);
            this.lblPathIntro.Text = "If it's there but the command still isn't found, that folder is missing from your user PATH. Fix it with <b>one</b> of these two options:";

            this.lblOptA.Appearance.Options.UseTextOptions = true;
            this.lblOptA.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblOptA.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOptA.AllowHtmlString = true;
            this.lblOptA.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOptA.Location = new System.Drawing.Point(48, 614);
            this.lblOptA.Name = "lblOptA";
            this.lblOptA.Size = new System.Drawing.Size(624, 52);
            this.lblOptA.Text = "<b>Option A — Windows settings</b> (no commands)<br>Start menu › type “Edit environment variables for your account” › select <b>Path</b> › Edit › New › paste the folder (e.g. %USERPROFILE%\\.local\\bin) › OK.";

            this.lblOptB.Appearance.Options.UseTextOptions = true;
            this.lblOptB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblOptB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOptB.AllowHtmlString = true;
            this.lblOptB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOptB.Location = new System.Drawing.Point(48, 672);
            this.lblOptB.Name = "lblOptB";
            this.lblOptB.Size = new System.Drawing.Size(624, 34);
            this.lblOptB.Text = "<b>Option B — one PowerShell command</b> (regular PowerShell window, no admin needed; adds the PowerShell-install folder)";

            this.txtPathCmd.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPathCmd.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPathCmd.Properties.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPathCmd.Properties.Appearance.Options.UseBackColor = true;
            this.txtPathCmd.Properties.Appearance.Options.UseForeColor = true;
            this.txtPathCmd.Properties.Appearance.Options.UseFont = true;
            this.txtPathCmd.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPathCmd.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPathCmd.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPathCmd.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtPathCmd.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.txtPathCmd.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtPathCmd.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtPathCmd.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.txtPathCmd.Properties.AppearanceFocused.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtPathCmd.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.txtPathCmd.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.txtPathCmd.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtPathCmd.Location = new System.Drawing.Point(48, 708);
            this.txtPathCmd.Name = "txtPathCmd";
            this.txtPathCmd.Properties.ReadOnly = true;
            this.txtPathCmd.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPathCmd.Properties.WordWrap = true;
            this.txtPathCmd.Size = new System.Drawing.Size(540, 64);
            this.txtPathCmd.Tag = "NoLoc";
            this.txtPathCmd.Text = "[Environment]::SetEnvironmentVariable(\"PATH\", [Environment]::GetEnvironmentVariable(\"PATH\",\"User\") + \";$env:USERPROFILE\\.local\\bin\", \"User\")";

            this.btnCopyPathCmd.Location = new System.Drawing.Point(594, 708);
            this.btnCopyPathCmd.Name = "btnCopyPathCmd";
            this.btnCopyPathCmd.Size = new System.Drawing.Size(70, 26);
            this.btnCopyPathCmd.Text = "Copy";
            this.btnCopyPathCmd.Click += new System.EventHandler(this.btnCopy_Click);

            this.lblAfter.Appearance.Options.UseTextOptions = true;
            this.lblAfter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblAfter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAfter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAfter.Location = new System.Drawing.Point(48, 780);
            this.lblAfter.Name = "lblAfter";
            this.lblAfter.Size = new System.Drawing.Size(624, 32);
            this.lblAfter.Text = "Either way, close and reopen the terminal afterward, then run claude --version again.";

            // Step 3.
            this.lblStep3Num.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStep3Num.Appearance.Options.UseFont = true;
            this.lblStep3Num.Appearance.BackColor = System.Drawing.Color.RoyalBlue;
            this.lblStep3Num.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblStep3Num.Appearance.Options.UseBackColor = true;
            this.lblStep3Num.Appearance.Options.UseForeColor = true;
            this.lblStep3Num.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblStep3Num.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblStep3Num.Appearance.Options.UseTextOptions = true;
            this.lblStep3Num.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep3Num.Location = new System.Drawing.Point(16, 822);
            this.lblStep3Num.Name = "lblStep3Num";
            this.lblStep3Num.Size = new System.Drawing.Size(22, 22);
            this.lblStep3Num.Text = "3";

            this.lblStep3Title.Appearance.Options.UseTextOptions = true;
            this.lblStep3Title.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblStep3Title.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStep3Title.AllowHtmlString = true;
            this.lblStep3Title.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStep3Title.Location = new System.Drawing.Point(48, 824);
            this.lblStep3Title.Name = "lblStep3Title";
            this.lblStep3Title.Size = new System.Drawing.Size(624, 20);
            this.lblStep3Title.Text = "<b>Restart ZaldeRix</b> — more help:";

            this.linkHelp.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline);
            this.linkHelp.Appearance.Options.UseFont = true;
            this.linkHelp.Appearance.ForeColor = System.Drawing.Color.RoyalBlue;
            this.linkHelp.Appearance.Options.UseForeColor = true;
            this.linkHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkHelp.Appearance.Options.UseTextOptions = true;
            this.linkHelp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.linkHelp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.linkHelp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.linkHelp.Location = new System.Drawing.Point(48, 846);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(400, 18);
            this.linkHelp.Text = "https://claude.com/product/claude-code";
            this.linkHelp.Click += new System.EventHandler(this.linkHelp_Click);

            this.btnOpenPage.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOpenPage.Location = new System.Drawing.Point(318, 11);
            this.btnOpenPage.Name = "btnOpenPage";
            this.btnOpenPage.Size = new System.Drawing.Size(250, 28);
            this.btnOpenPage.Text = "Open Claude Code page";

            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnExit.Location = new System.Drawing.Point(578, 11);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(110, 28);
            this.btnExit.Text = "Exit";

            this.scrollContent.Controls.Add(this.lblTitle);
            this.scrollContent.Controls.Add(this.lblIntro);
            this.scrollContent.Controls.Add(this.lblStep1Num);
            this.scrollContent.Controls.Add(this.lblStep1Title);
            this.scrollContent.Controls.Add(this.lblPsHelp);
            this.scrollContent.Controls.Add(this.txtPs);
            this.scrollContent.Controls.Add(this.btnCopyPs);
            this.scrollContent.Controls.Add(this.lblWingetHelp);
            this.scrollContent.Controls.Add(this.txtWinget);
            this.scrollContent.Controls.Add(this.btnCopyWinget);
            this.scrollContent.Controls.Add(this.lblNpmHelp);
            this.scrollContent.Controls.Add(this.txtNpm);
            this.scrollContent.Controls.Add(this.btnCopyNpm);
            this.scrollContent.Controls.Add(this.lblStep2Num);
            this.scrollContent.Controls.Add(this.lblStep2Title);
            this.scrollContent.Controls.Add(this.txtVersion);
            this.scrollContent.Controls.Add(this.btnCopyVersion);
            this.scrollContent.Controls.Add(this.lblNotFound);
            this.scrollContent.Controls.Add(this.lblLocPs);
            this.scrollContent.Controls.Add(this.txtLocPs);
            this.scrollContent.Controls.Add(this.btnCopyLocPs);
            this.scrollContent.Controls.Add(this.lblLocNpm);
            this.scrollContent.Controls.Add(this.txtLocNpm);
            this.scrollContent.Controls.Add(this.btnCopyLocNpm);
            this.scrollContent.Controls.Add(this.lblLocNote);
            this.scrollContent.Controls.Add(this.lblPathIntro);
            this.scrollContent.Controls.Add(this.lblOptA);
            this.scrollContent.Controls.Add(this.lblOptB);
            this.scrollContent.Controls.Add(this.txtPathCmd);
            this.scrollContent.Controls.Add(this.btnCopyPathCmd);
            this.scrollContent.Controls.Add(this.lblAfter);
            this.scrollContent.Controls.Add(this.lblStep3Num);
            this.scrollContent.Controls.Add(this.lblStep3Title);
            this.scrollContent.Controls.Add(this.linkHelp);
            this.scrollContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollContent.Location = new System.Drawing.Point(0, 0);
            this.scrollContent.Name = "scrollContent";
            this.scrollContent.Size = new System.Drawing.Size(700, 600);
            this.scrollContent.TabIndex = 0;

            this.panelButtons.Controls.Add(this.btnExit);
            this.panelButtons.Controls.Add(this.btnOpenPage);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 600);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(700, 50);
            this.panelButtons.TabIndex = 1;

            this.timerCopied.Interval = 1500;
            this.timerCopied.Tick += new System.EventHandler(this.timerCopied_Tick);

            this.AcceptButton = this.btnOpenPage;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(700, 650);
            this.Controls.Add(this.scrollContent);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClaudeCliMissingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZaldeRix — Claude Code CLI Required";

            ((System.ComponentModel.ISupportInitialize)(this.txtPs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWinget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNpm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocPs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLocNpm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPathCmd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.scrollContent.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
