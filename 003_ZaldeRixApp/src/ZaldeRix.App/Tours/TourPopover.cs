/*
 * Shows one step of a guided tour as a borderless popup card that never takes focus and has an
 * arrow pointing at its target. Present fills the labels and buttons from a TourPopoverContent,
 * records which optional rows are shown, and stacks the visible rows in LayoutCard to compute
 * CardSize. Present does not move or resize the window. PlaceAt then takes the card rectangle, the
 * side for the arrow and the arrow offset, grows the window by ArrowSize on every side, and
 * rebuilds the window region and border path to that arrowed outline. Button and link clicks are
 * passed on as events with no further handling.
 */
using Localization;
using ZaldeRix.Core.Tours;
using ZaldeRix.App.Windowing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace ZaldeRix.App.Tours
{

public sealed class TourPopover : Form, ITourWindow
{


 /// <summary>
 /// Depth of the arrow and the margin PlaceAt adds on each side of the card; UpdateShape removes it
 /// from both sides (the 20 there) and LayoutCard removes the top one from the stacked height.
 /// </summary>
 public const int ArrowSize = 10;


 public const int CardWidth = 300;


 private static readonly Color BorderColor = Color.FromArgb(150, 150, 150);


 private static readonly Color ActiveDotColor = Color.FromArgb(240, 160, 32);


 private const int CardBottomPadding = 14;


 private const int ArrowHalfWidth = 8;


 private const int MaxDots = 12;


 private const int DotSpacing = 12;


 private const int DotSize = 7;


 private const int WsExToolWindow = 128;


 private const int WsExNoActivate = 134217728;


 private const int WmMouseActivate = 33;


 private const int MaNoActivate = 3;


 private const uint SwpNoSize = 1u;


 private const uint SwpNoMove = 2u;


 private const uint SwpNoActivate = 16u;


 /// <summary>
 /// Captured in the constructor after localization: the localized step text, used as a composite
 /// format taking step and count, and the localized Next caption, restored when content gives no
 /// NextText.
 /// </summary>
 private string stepFormat, defaultNextText;


 /// <summary>
 /// Set by Present and read by LayoutCard to decide which optional rows take vertical space.
 /// </summary>
 private bool showModeRow, showProgressRow, showButtonRow;


 /// <summary>
 /// Drive the dots painter: dots with index below stepNumber are highlighted, out of at most
 /// MaxDots.
 /// </summary>
 private int stepNumber, stepCount;


 private Size cardSize;


 private PopoverSide side;


 /// <summary>
 /// Distance from the card's left edge (arrow on top or bottom) or top edge (arrow on left or
 /// right) to the arrow centre; BuildOutline clamps it.
 /// </summary>
 private int arrowOffset;


 /// <summary>
 /// Border outline drawn by OnPaint; it is null until the first PlaceAt and is replaced and
 /// disposed on each reshape.
 /// </summary>
 private GraphicsPath borderPath;

 /// <summary>
 /// Localization must run before stepFormat and defaultNextText are captured, so the captured
 /// values are the translated ones.
 /// </summary>
 public TourPopover()
 {
  InitializeComponent();
  ControlLocalizer.LocalizeControl(this);
  stepFormat = stepLabel.Text;
  defaultNextText = nextButton.Text;
 }


 public Size CardSize
 {
  get { return cardSize; }
 }


 protected override bool ShowWithoutActivation
 {
  get { return true; }
 }


 /// <summary>
 /// Together with ShowWithoutActivation, WS_EX_NOACTIVATE makes showing the popup leave focus in
 /// the current window, and WS_EX_TOOLWINDOW keeps the popup out of the taskbar and Alt+Tab.
 /// </summary>
 protected override CreateParams CreateParams
 {
  get
  {
   CreateParams createParams = base.CreateParams;
   createParams.ExStyle |= WsExNoActivate | WsExToolWindow;
   return createParams;
  }
 }

 public event EventHandler NextClicked;

 public event EventHandler BackClicked;

 public event EventHandler SkipClicked;

 public event EventHandler ExitClicked;

 public event EventHandler<string> LinkClicked;


 private void OnNextClick(object sender, EventArgs args)
 {
  Raise(NextClicked);
 }


 private void OnBackClick(object sender, EventArgs args)
 {
  Raise(BackClicked);
 }


 private void OnExitClick(object sender, EventArgs args)
 {
  Raise(ExitClicked);
 }


 private void OnSkipClick(object sender, EventArgs args)
 {
  Raise(SkipClicked);
 }


 /// <summary>
 /// Passes on the link value of the hyperlink clicked in the HTML body text; nothing in this class
 /// interprets it.
 /// </summary>
 private void OnBodyHyperlinkClick(object sender, HyperlinkClickEventArgs args)
 {
  EventHandler<string> handler;
  handler = LinkClicked;
  if (handler != null)
  {
   handler(this, args.Link);
  }
 }


 /// <summary>
 /// Draws one 7px dot per step, 12px apart, for up to 12 steps; for step 3 of 5, dots 0 to 2 use
 /// the active color and dots 3 and 4 stay gray.
 /// </summary>
 private void OnDotsPanelPaint(object sender, PaintEventArgs args)
 {
  args.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
  int count;
  count = Math.Min(stepCount, 12);
  for (int index = 0; index < count; index++)
  {
   using (SolidBrush brush = new SolidBrush(
    index < stepNumber ? ActiveDotColor : Color.FromArgb(205, 205, 205)))
   {
    args.Graphics.FillEllipse(brush, index * 12, 2, 7, 7);
   }
  }
 }

 /// <summary>
 /// Answers WM_MOUSEACTIVATE with MA_NOACTIVATE, so clicking the popup's buttons does not activate
 /// it or take focus from the window underneath.
 /// </summary>
 protected override void WndProc(ref Message m)
 {
  if (m.Msg == 0x0021)
  {
   m.Result = (IntPtr)3;
   return;
  }
  base.WndProc(ref m);
 }

 /// <summary>
 /// The border is painted only once PlaceAt has built borderPath; the window region clips the rest
 /// to the same outline.
 /// </summary>
 protected override void OnPaint(PaintEventArgs e)
 {
  base.OnPaint(e);
  if (borderPath == null)
  {
   return;
  }
  e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
  using (Pen pen = new Pen(BorderColor, 1.5f))
  {
   e.Graphics.DrawPath(pen, borderPath);
  }
 }


 public void Present(TourPopoverContent content)
 {
  stepNumber = content.StepNumber;
  stepCount = content.StepCount;
  titleLabel.Text = content.Title ?? string.Empty;
  bodyLabel.Text = content.Body ?? string.Empty;
  ApplyMode(content.Mode);
  bool hasSteps;
  // Both step fields must be positive to show the step text; a zero in either hides it.
  hasSteps = content.StepNumber > 0 && content.StepCount > 0;
  stepLabel.Visible = hasSteps;
  stepLabel.Text = hasSteps
   ? FormatStep(content.StepNumber, content.StepCount)
   : string.Empty;
  // Dots need 2 to 12 steps, so a 15-step tour shows only the text; the panel width still tracks
  // min(count, 12) * 12, e.g. 60px for 5 steps.
  dotsPanel.Visible = hasSteps && content.StepCount >= 2
   && !(content.StepCount > 12);
  dotsPanel.Size = new Size(
   Math.Min(content.StepCount, 12) * 12, 11);
  dotsPanel.Invalidate();
  skipLabel.Visible = content.ShowSkip;
  // The progress row takes space when either the step text or the skip link is shown.
  showProgressRow = hasSteps || content.ShowSkip;
  exitButton.Visible = content.ShowExit;
  backButton.Visible = content.ShowBack;
  nextButton.Visible = content.ShowNext;
  showButtonRow = content.ShowExit || content.ShowBack || content.ShowNext;
  nextButton.Text = content.NextText ?? defaultNextText;
  // Only CardSize changes here; the window keeps its old bounds and shape until PlaceAt is called.
  LayoutCard();
 }

 /// <summary>
 /// On Windows, SetWindowPos with HWND_TOP and the no-size, no-move and no-activate flags raises
 /// the popup without taking focus; other platforms use BringToFront. Nothing happens before the
 /// handle exists or while the popup is hidden.
 /// </summary>
 public void RaiseToTop()
 {
  if (IsHandleCreated && Visible && Environment.OSVersion.Platform != PlatformID.Win32NT)
  {
   BringToFront();
  }
  else if (IsHandleCreated && Visible)
  {
   SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0,
    0x0001 | 0x0002 | 0x0010);
  }
 }

 /// <summary>
 /// cardBounds excludes the arrow, and inflating it by ArrowSize on all sides leaves room for the
 /// arrow on any side: a 300x126 card becomes a 320x146 window. UpdateShape then works from the new
 /// ClientSize.
 /// </summary>
 public void PlaceAt(Rectangle cardBounds, PopoverSide side,
  int arrowOffset)
 {
  this.side = side;
  this.arrowOffset = arrowOffset;
  Bounds = Rectangle.Inflate(cardBounds, ArrowSize, ArrowSize);
  UpdateShape();
 }

 [DllImport("user32.dll",
  EntryPoint = "SetWindowPos")]
 private static extern bool SetWindowPos(IntPtr p0, IntPtr p1, int p2, int p3,
  int p4, int p5, uint p6);

 private void Raise(EventHandler handler)
 {
  if (handler != null)
  {
   handler(this, EventArgs.Empty);
  }
 }


 /// <summary>
 /// None hides the mode row; Simulated and RealArea each set a shared prefix plus a translated
 /// label and their own text color.
 /// </summary>
 private void ApplyMode(TourSpotlightMode mode)
 {
  showModeRow = mode != TourSpotlightMode.None;
  modeLabel.Visible = showModeRow;
  if (mode == TourSpotlightMode.Simulated)
  {
   modeLabel.Text = StringTable.GetString478()
    + Localizer2.Translate(StringTable.GetString479(), StringTable.GetString480());
   modeLabel.Appearance.ForeColor = Color.FromArgb(179, 107, 0);
   return;
  }
  if (mode == TourSpotlightMode.RealArea)
  {
   modeLabel.Text = StringTable.GetString478()
    + Localizer2.Translate(StringTable.GetString481(), StringTable.GetString482());
   modeLabel.Appearance.ForeColor = Color.FromArgb(79, 111, 148);
  }
 }


 /// <summary>
 /// If the localized text is not a valid composite format, step and count are joined with a
 /// string-table separator instead.
 /// </summary>
 private string FormatStep(int step, int count)
 {
  try
  {
   return string.Format(stepFormat, step, count);
  }
  catch (FormatException)
  {
   return step + StringTable.GetString483() + count;
  }
 }


 /// <summary>
 /// Stacks the rows top-down in window coordinates, where the card starts ArrowSize in. Title and
 /// body size themselves vertically, so their heights match the text Present just set. Example: no
 /// mode row, title 19, body 15, both lower rows shown: top goes 22, 45, 70, 90, 96, 136, giving
 /// CardSize 300x126, and after PlaceAt the card spans y 10 to 136.
 /// </summary>
 private void LayoutCard()
 {
  int left, width;
  left = 24;
  width = 272;
  int top;
  top = 22;

  if (showModeRow)
  {
   modeLabel.Width = width;
   modeLabel.Location = new Point(left, top);
   top += modeLabel.Height + 2;
  }

  titleLabel.Width = width;
  titleLabel.Location = new Point(left, top);
  top += titleLabel.Height + 4;

  bodyLabel.Width = width;
  bodyLabel.Location = new Point(left, top);
  top += bodyLabel.Height + ArrowSize;

  if (showProgressRow)
  {
   stepLabel.Location = new Point(left, top + 1);
   dotsPanel.Location = new Point(left + stepLabel.Width + 4, top + 3);
   skipLabel.Location = new Point(left + width - skipLabel.Width, top + 1);
   top += 20;
  }

  if (showButtonRow)
  {
   top += 6;
   exitButton.Location = new Point(left, top);
   // Next is right-aligned to the content edge and Back sits 6px to its left, both computed from
   // the buttons' current widths.
   nextButton.Location = new Point(left + width - nextButton.Width, top);
   backButton.Location = new Point(nextButton.Left - backButton.Width - 6, top);
   top += exitButton.Height + 14;
  }
  else
  {
   top += 4;
  }

  // Subtracting ArrowSize removes the top arrow margin that the starting offset included; PlaceAt
  // adds the margins back around the card.
  cardSize = new Size(CardWidth, top - ArrowSize);
 }


 /// <summary>
 /// The window region comes from the outline at inset 0 and the border from inset 1, so the 1.5px
 /// stroke lies inside the clipped area instead of being cut at its edge. The old border path is
 /// disposed only after the new one is installed.
 /// </summary>
 private void UpdateShape()
 {
  Rectangle bounds;
  bounds = new Rectangle(ArrowSize, ArrowSize,
   ClientSize.Width - 20, ClientSize.Height - 20);

  GraphicsPath regionPath;
  regionPath = new GraphicsPath();
  regionPath.AddPolygon(BuildOutline(bounds, 0));

  GraphicsPath outline;
  outline = new GraphicsPath();
  outline.AddPolygon(BuildOutline(bounds, 1));

  GraphicsPath oldPath;
  oldPath = borderPath;
  borderPath = outline;
  Region = new Region(regionPath);
  regionPath.Dispose();
  if (oldPath != null)
  {
   oldPath.Dispose();
  }
  Invalidate();
 }


 /// <summary>
 /// Walks the card clockwise from the top-left corner and inserts a three-point arrow into one
 /// edge: Below puts it on the top edge, Left on the right edge, Above on the bottom edge and Right
 /// on the left edge. The arrow centre is kept half+2 from each corner; for a width of 300 and an
 /// offset of 5, the centre is left+10 and the base runs from left+2 to left+18.
 /// </summary>
 private Point[] BuildOutline(Rectangle bounds, int inset)
 {
  int half;
  half = 8;
  int left, top, right, bottom, depth;
  left = bounds.Left + inset;
  top = bounds.Top + inset;
  right = bounds.Right - inset;
  bottom = bounds.Bottom - inset;
  depth = ArrowSize - inset;

  System.Collections.Generic.List<Point> points;
  points = new System.Collections.Generic.List<Point>();
  points.Add(new Point(left, top));
  if (side == PopoverSide.Below)
  {
   int topX;
   topX = bounds.Left + Clamp(arrowOffset, half + 2, bounds.Width - half - 2);
   points.Add(new Point(topX - half, top));
   points.Add(new Point(topX, top - depth));
   points.Add(new Point(topX + half, top));
  }

  points.Add(new Point(right, top));
  if (side == PopoverSide.Left)
  {
   int rightY;
   rightY = bounds.Top + Clamp(arrowOffset, half + 2, bounds.Height - half - 2);
   points.Add(new Point(right, rightY - half));
   points.Add(new Point(right + depth, rightY));
   points.Add(new Point(right, rightY + half));
  }

  points.Add(new Point(right, bottom));
  if (side == PopoverSide.Above)
  {
   int bottomX;
   bottomX = bounds.Left + Clamp(arrowOffset, half + 2, bounds.Width - half - 2);
   points.Add(new Point(bottomX + half, bottom));
   points.Add(new Point(bottomX, bottom + depth));
   points.Add(new Point(bottomX - half, bottom));
  }

  points.Add(new Point(left, bottom));
  if (side == PopoverSide.Right)
  {
   int leftY;
   leftY = bounds.Top + Clamp(arrowOffset, half + 2, bounds.Height - half - 2);
   points.Add(new Point(left, leftY + half));
   points.Add(new Point(left - depth, leftY));
   points.Add(new Point(left, leftY - half));
  }

  return points.ToArray();
 }


 /// <summary>
 /// When the range is empty, as for a card edge shorter than 20px, min is returned.
 /// </summary>
 private static int Clamp(int value, int min, int max)
 {
  if (max < min)
  {
   return min;
  }
  return Math.Max(min, Math.Min(max, value));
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
 /// Builds the child controls at placeholder positions; LayoutCard later overwrites their locations
 /// and widths, and PlaceAt replaces the initial 320x172 client size.
 /// </summary>
 private void InitializeComponent()
 {
  titleLabel = new LabelControl();
  modeLabel = new LabelControl();
  bodyLabel = new LabelControl();
  stepLabel = new LabelControl();
  dotsPanel = new Panel();
  skipLabel = new LabelControl();
  backButton = new SimpleButton();
  nextButton = new SimpleButton();
  exitButton = new SimpleButton();
  SuspendLayout();
  titleLabel.Appearance.Font = new Font(StringTable.GetString248(), 10.5f,
   FontStyle.Bold);
  titleLabel.Appearance.ForeColor = Color.FromArgb(32, 32, 32);
  titleLabel.Appearance.Options.UseFont = true;
  titleLabel.Appearance.Options.UseForeColor = true;
  titleLabel.Appearance.Options.UseTextOptions = true;
  titleLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
  titleLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
  titleLabel.Location = new Point(24, 22);
  titleLabel.Name = StringTable.GetString271();
  titleLabel.Size = new Size(272, 19);
  titleLabel.TabIndex = 0;
  titleLabel.Tag = StringTable.GetString368();
  titleLabel.Text = StringTable.GetString100();
  modeLabel.Appearance.Font = new Font(StringTable.GetString248(), 8f, FontStyle.Bold);
  modeLabel.Appearance.Options.UseFont = true;
  modeLabel.Appearance.Options.UseForeColor = true;
  modeLabel.AutoSizeMode = LabelAutoSizeMode.None;
  modeLabel.Location = new Point(24, 8);
  modeLabel.Name = StringTable.GetString484();
  modeLabel.Size = new Size(272, 14);
  modeLabel.TabIndex = 8;
  modeLabel.Tag = StringTable.GetString368();
  modeLabel.Text = StringTable.GetString100();
  modeLabel.Visible = false;
  bodyLabel.AllowHtmlString = true;
  bodyLabel.Appearance.Font = new Font(StringTable.GetString248(), 9f);
  bodyLabel.Appearance.ForeColor = Color.FromArgb(64, 64, 64);
  bodyLabel.Appearance.Options.UseFont = true;
  bodyLabel.Appearance.Options.UseForeColor = true;
  bodyLabel.Appearance.Options.UseTextOptions = true;
  bodyLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
  bodyLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
  bodyLabel.Location = new Point(24, 48);
  bodyLabel.Name = StringTable.GetString485();
  bodyLabel.Size = new Size(272, 15);
  bodyLabel.TabIndex = 1;
  bodyLabel.Tag = StringTable.GetString368();
  bodyLabel.Text = StringTable.GetString100();
  bodyLabel.HyperlinkClick += OnBodyHyperlinkClick;
  stepLabel.Appearance.Font = new Font(StringTable.GetString248(), 8.25f);
  stepLabel.Appearance.ForeColor = Color.FromArgb(110, 110, 110);
  stepLabel.Appearance.Options.UseFont = true;
  stepLabel.Appearance.Options.UseForeColor = true;
  stepLabel.AutoSizeMode = LabelAutoSizeMode.None;
  stepLabel.Location = new Point(24, 100);
  stepLabel.Name = StringTable.GetString486();
  stepLabel.Size = new Size(58, 15);
  stepLabel.TabIndex = 2;
  stepLabel.Text = StringTable.GetString487();
  dotsPanel.BackColor = Color.White;
  dotsPanel.Location = new Point(88, 102);
  dotsPanel.Name = StringTable.GetString488();
  dotsPanel.Size = new Size(100, 11);
  dotsPanel.TabIndex = 3;
  dotsPanel.Paint += OnDotsPanelPaint;
  skipLabel.Appearance.Font = new Font(StringTable.GetString248(), 8.25f);
  skipLabel.Appearance.ForeColor = Color.FromArgb(11, 107, 203);
  skipLabel.Appearance.Options.UseFont = true;
  skipLabel.Appearance.Options.UseForeColor = true;
  skipLabel.Appearance.Options.UseTextOptions = true;
  skipLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
  skipLabel.AutoSizeMode = LabelAutoSizeMode.None;
  skipLabel.Cursor = Cursors.Hand;
  skipLabel.Location = new Point(226, 100);
  skipLabel.Name = StringTable.GetString489();
  skipLabel.Size = new Size(70, 15);
  skipLabel.TabIndex = 4;
  skipLabel.Text = StringTable.GetString490();
  skipLabel.Click += OnSkipClick;
  backButton.Location = new Point(150, 126);
  backButton.Name = StringTable.GetString491();
  backButton.Size = new Size(70, 26);
  backButton.TabIndex = 6;
  backButton.Text = StringTable.GetString492();
  backButton.Click += OnBackClick;
  nextButton.Location = new Point(212, 126);
  nextButton.Name = StringTable.GetString493();
  nextButton.Size = new Size(84, 26);
  nextButton.TabIndex = 7;
  nextButton.Text = StringTable.GetString494();
  nextButton.Click += OnNextClick;
  exitButton.Location = new Point(24, 126);
  exitButton.Name = StringTable.GetString495();
  exitButton.Size = new Size(70, 26);
  exitButton.TabIndex = 5;
  exitButton.Text = StringTable.GetString496();
  exitButton.Click += OnExitClick;
  AutoScaleMode = AutoScaleMode.None;
  BackColor = Color.White;
  ClientSize = new Size(320, 172);
  Controls.Add(exitButton);
  Controls.Add(nextButton);
  Controls.Add(backButton);
  Controls.Add(skipLabel);
  Controls.Add(dotsPanel);
  Controls.Add(stepLabel);
  Controls.Add(bodyLabel);
  Controls.Add(titleLabel);
  Controls.Add(modeLabel);
  FormBorderStyle = FormBorderStyle.None;
  Name = StringTable.GetString497();
  ShowInTaskbar = false;
  StartPosition = FormStartPosition.Manual;
  Text = StringTable.GetString100();
  ResumeLayout(false);
 }


 private IContainer components;


 private LabelControl titleLabel, modeLabel, bodyLabel, stepLabel;


 private Panel dotsPanel;


 private LabelControl skipLabel;


 private SimpleButton nextButton, exitButton, backButton;
}

}
