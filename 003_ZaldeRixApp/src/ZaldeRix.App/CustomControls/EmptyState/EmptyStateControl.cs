/*
 * Shows a centered placeholder with an icon, a title, a message and an optional action button,
 * either for a list with nothing in it yet or for a filter that matched nothing. Callers set the
 * text and icon properties and then call SetState. The setters only store values, so the labels
 * change only when SetState runs. Clicks on the inner button are raised again as ActionClick, with
 * this control as the sender. Background and message colors follow the global DevExpress skin and
 * are reapplied whenever the default look and feel changes while the control has a window handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using Localization;

namespace ZaldeRix.App.CustomControls.EmptyState
{

    public class EmptyStateControl : DevExpress.XtraEditors.XtraUserControl
    {
        private EmptyStateKind _state = EmptyStateKind.Hidden;
        private SvgImage _icon;
        private string _title;
        private string _message;
        private string _actionText;
        private string _noMatchesTitle;
        private string _noMatchesMessage;
        /// <summary>
        /// Backing delegate for ActionClick. Handlers are kept here, not on the button, so their
        /// sender is this control rather than btnAction.
        /// </summary>
        private EventHandler _actionClick;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel layoutPanel;
        private SvgImageBox lblIcon;
        private LabelControl lblTitle;
        private LabelControl lblMessage;
        private SimpleButton btnAction;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgImage Icon { get => _icon; set => _icon = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Title { get => _title; set => _title = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Message { get => _message; set => _message = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ActionText { get => _actionText; set => _actionText = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NoMatchesTitle { get => _noMatchesTitle; set => _noMatchesTitle = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NoMatchesMessage { get => _noMatchesMessage; set => _noMatchesMessage = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EmptyStateKind State => _state;

        public event EventHandler ActionClick
        {
            add { _actionClick = (EventHandler)Delegate.Combine(_actionClick, value); }
            remove { _actionClick = (EventHandler)Delegate.Remove(_actionClick, value); }
        }

        public EmptyStateControl()
        {
            InitializeComponent();
            // Applies colors once at construction. The DesignMode check inside keeps the
            // designer's defaults.
            ApplyThemeColors();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplyThemeColors();
            // Colors are reapplied here because the skin may have changed before the handle
            // existed. The subscription is to a static event, which would keep this control
            // referenced, so OnHandleDestroyed removes it.
            UserLookAndFeel.Default.StyleChanged += UserLookAndFeel_Default_StyleChanged;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            UserLookAndFeel.Default.StyleChanged -= UserLookAndFeel_Default_StyleChanged;
            base.OnHandleDestroyed(e);
        }

        private void UserLookAndFeel_Default_StyleChanged(object sender, EventArgs e)
        {
            ApplyThemeColors();
        }

        private void BtnAction_Click(object sender, EventArgs e)
        {
            _actionClick?.Invoke(this, EventArgs.Empty);
        }

        private void BtnAction_FocusChanged(object sender, EventArgs e)
        {
            // Forces a repaint so BtnAction_Paint draws or clears the focus rectangle as soon as
            // focus moves.
            btnAction.Invalidate();
        }

        // Draws a visible focus rectangle while the button has focus.
        private void BtnAction_Paint(object sender, PaintEventArgs e)
        {
            if (!btnAction.Focused)
            {
                return;
            }
            using (Pen focusPen = new Pen(Color.White, 2))
            {
                // Inset by 3 pixels: on the 200x28 button this gives a rectangle at 3,3 of size
                // 193x21, and the 2-pixel pen stays inside the button's edges.
                e.Graphics.DrawRectangle(focusPen, 3, 3, btnAction.Width - 7, btnAction.Height - 7);
            }
        }

        /// <summary>
        /// Hidden only hides the control. NothingYet shows Title and Message, and shows the button
        /// only when ActionText is non-empty. Any other kind shows NoMatchesTitle and
        /// NoMatchesMessage and hides the button. Null texts become empty strings, and BringToFront
        /// lifts the panel above overlapping siblings.
        /// </summary>
        public void SetState(EmptyStateKind kind)
        {
            _state = kind;
            if (kind == EmptyStateKind.Hidden)
            {
                this.Visible = false;
                return;
            }

            bool nothingYet = kind == EmptyStateKind.NothingYet;
            // The same icon is used for every visible kind.
            lblIcon.SvgImage = Icon;
            lblTitle.Text = (nothingYet ? Title : NoMatchesTitle) ?? string.Empty;
            lblMessage.Text = (nothingYet ? Message : NoMatchesMessage) ?? string.Empty;
            btnAction.Text = ActionText ?? string.Empty;
            btnAction.Visible = nothingYet && !string.IsNullOrEmpty(ActionText);
            this.Visible = true;
            this.BringToFront();
        }

        private void ApplyThemeColors()
        {
            if (DesignMode)
            {
                return;
            }
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            this.BackColor = skin.Colors.GetColor(CommonColors.Window);
            // Only the message label is recolored; the title keeps its default color.
            lblMessage.Appearance.ForeColor = skin.Colors.GetColor(CommonColors.DisabledText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Six rows: the two 50% rows at top and bottom stay empty and share the spare height,
        /// which centers the icon, title, message and button vertically. The fixed 76 and 70 pixel
        /// rows hold the icon and the message.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutPanel = new TableLayoutPanel();
            this.lblIcon = new SvgImageBox();
            this.lblTitle = new LabelControl();
            this.lblMessage = new LabelControl();
            this.btnAction = new SimpleButton();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.BackColor = Color.Transparent;
            this.layoutPanel.ColumnCount = 1;
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.lblIcon, 0, 1);
            this.layoutPanel.Controls.Add(this.lblTitle, 0, 2);
            this.layoutPanel.Controls.Add(this.lblMessage, 0, 3);
            this.layoutPanel.Controls.Add(this.btnAction, 0, 4);
            this.layoutPanel.Dock = DockStyle.Fill;
            this.layoutPanel.Location = new Point(0, 0);
            this.layoutPanel.Name = StringTable.GetString269();
            this.layoutPanel.RowCount = 6;
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 76F));
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.layoutPanel.Size = new Size(420, 320);
            this.layoutPanel.TabIndex = 0;
            // 
            // lblIcon
            // 
            this.lblIcon.Anchor = AnchorStyles.None;
            this.lblIcon.Location = new Point(178, 123);
            this.lblIcon.Margin = new Padding(3, 3, 3, 9);
            this.lblIcon.Name = StringTable.GetString270();
            this.lblIcon.Size = new Size(64, 64);
            this.lblIcon.SizeMode = SvgImageSizeMode.Squeeze;
            this.lblIcon.TabIndex = 0;
            this.lblIcon.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = AnchorStyles.None;
            this.lblTitle.Appearance.Font = new Font(StringTable.GetString248(), 13F, FontStyle.Bold);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Location = new Point(188, 199);
            this.lblTitle.Margin = new Padding(3, 0, 3, 6);
            this.lblTitle.Name = StringTable.GetString271();
            this.lblTitle.Size = new Size(44, 23);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = StringTable.GetString272();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.None;
            this.lblMessage.Appearance.Options.UseTextOptions = true;
            this.lblMessage.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblMessage.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.lblMessage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblMessage.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblMessage.Location = new Point(30, 231);
            this.lblMessage.Margin = new Padding(3, 3, 3, 3);
            this.lblMessage.Name = StringTable.GetString273();
            this.lblMessage.Size = new Size(360, 64);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = StringTable.GetString274();
            // 
            // btnAction
            // 
            this.btnAction.Anchor = AnchorStyles.None;
            this.btnAction.Appearance.BackColor = Color.FromArgb(58, 109, 240);
            this.btnAction.Appearance.ForeColor = Color.White;
            this.btnAction.Appearance.Options.UseBackColor = true;
            this.btnAction.Appearance.Options.UseForeColor = true;
            this.btnAction.Location = new Point(110, 301);
            this.btnAction.Name = StringTable.GetString275();
            this.btnAction.Size = new Size(200, 28);
            this.btnAction.TabIndex = 3;
            this.btnAction.Text = StringTable.GetString276();
            this.btnAction.Click += new EventHandler(this.BtnAction_Click);
            this.btnAction.GotFocus += new EventHandler(this.BtnAction_FocusChanged);
            this.btnAction.LostFocus += new EventHandler(this.BtnAction_FocusChanged);
            this.btnAction.Paint += new PaintEventHandler(this.BtnAction_Paint);
            // 
            // EmptyStateControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = StringTable.GetString277();
            this.Size = new Size(420, 320);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
