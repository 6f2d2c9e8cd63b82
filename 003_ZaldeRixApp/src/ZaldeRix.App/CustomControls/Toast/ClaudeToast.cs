/*
 * Builds and shows toast notifications, and holds the settings that shape them. ToastStyleConfig
 * maps each ToastType to a fixed color palette. ClaudeToaster keeps process-wide defaults, and
 * most of its helpers go through Show into Build. Build swaps each "not supplied" marker argument
 * for the current default before Show calls ShowToast on the parent. ToastBuilder collects options
 * in its own fields and calls the same Build, then sets the richer properties and handlers before
 * showing. The older ShowToast helper skips the defaults entirely. ToastLinkClickedEventArgs
 * carries a link target and a Handled flag between the toast and a link handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZaldeRix.App.CustomControls.Toast
{
    /// <summary>
    /// Event args for <see cref="ClaudeToast.LinkClicked"/>. The toast raises
    /// this event with the raw target. Set <see cref="Handled"/> to true if you
    /// handled the click yourself.
    /// </summary>
    public class ToastLinkClickedEventArgs : EventArgs
    {
        private readonly string _target;
        private bool _handled;

        /// <summary>
        /// Stores the target exactly as given, null included; Handled starts false and is the only
        /// part a handler can change.
        /// </summary>
        public ToastLinkClickedEventArgs(string target)
        {
            _target = target;
        }

        /// <summary>The raw link target — typically a URL, or whatever text you wired up.</summary>
        public string Target { get { return _target; } }

        /// <summary>
        /// Set to true if you handled the click yourself (navigated, showed a
        /// dialog, etc.).
        /// </summary>
        public bool Handled { get { return _handled; } set { _handled = value; } }
    }
    /// <summary>
    /// Style configuration for each toast type.
    /// Colors follow bootstrap alert palette with a lighter, more airy feel.
    /// </summary>
    public class ToastStyleConfig
    {
        /// <summary>
        /// Echoes the requested type, so code holding only the config can tell which palette it
        /// received, including for the fallback case.
        /// </summary>
        public ToastType Type { get; set; }
        public Color BackgroundColor { get; set; }
        public Color TitleColor { get; set; }
        public Color TextColor { get; set; }
        public Color AccentColor { get; set; }
        /// <summary>
        /// Border colors reuse the accent hue at alpha 60 of 255, about 24 percent opacity, so the
        /// outline is a faint tint; the fallback uses black at alpha 40.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// Returns a new instance on every call, so a caller can change its colors without
        /// affecting other toasts or later calls.
        /// </summary>
        public static ToastStyleConfig GetStyle(ToastType type)
        {
            switch (type)
            {
                case ToastType.Success:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 252, 255, 252),
                        TitleColor = Color.FromArgb(255, 30, 70, 32),
                        TextColor = Color.FromArgb(255, 60, 100, 62),
                        AccentColor = Color.FromArgb(255, 34, 154, 72),
                        BorderColor = Color.FromArgb(60, 34, 154, 72),
                    };

                case ToastType.Danger:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 255, 252, 252),
                        TitleColor = Color.FromArgb(255, 120, 27, 27),
                        TextColor = Color.FromArgb(255, 150, 60, 60),
                        AccentColor = Color.FromArgb(255, 220, 53, 69),
                        BorderColor = Color.FromArgb(60, 220, 53, 69),
                    };

                case ToastType.Warning:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 255, 253, 250),
                        TitleColor = Color.FromArgb(255, 133, 100, 4),
                        TextColor = Color.FromArgb(255, 160, 120, 30),
                        AccentColor = Color.FromArgb(255, 255, 193, 7),
                        BorderColor = Color.FromArgb(60, 255, 193, 7),
                    };

                case ToastType.Info:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 250, 253, 255),
                        TitleColor = Color.FromArgb(255, 12, 84, 96),
                        TextColor = Color.FromArgb(255, 40, 110, 120),
                        AccentColor = Color.FromArgb(255, 23, 162, 184),
                        BorderColor = Color.FromArgb(60, 23, 162, 184),
                    };

                case ToastType.Primary:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 250, 252, 255),
                        TitleColor = Color.FromArgb(255, 0, 60, 120),
                        TextColor = Color.FromArgb(255, 40, 90, 140),
                        AccentColor = Color.FromArgb(255, 0, 123, 255),
                        BorderColor = Color.FromArgb(60, 0, 123, 255),
                    };

                case ToastType.Secondary:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 252, 252, 252),
                        TitleColor = Color.FromArgb(255, 60, 60, 60),
                        TextColor = Color.FromArgb(255, 100, 100, 100),
                        AccentColor = Color.FromArgb(255, 108, 117, 125),
                        BorderColor = Color.FromArgb(60, 108, 117, 125),
                    };

                // Dark inverts the scheme: a dark background with near-white title and light gray
                // text, and a black-based border instead of an accent tint.
                case ToastType.Dark:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 52, 58, 64),
                        TitleColor = Color.FromArgb(255, 248, 249, 250),
                        TextColor = Color.FromArgb(255, 200, 200, 200),
                        AccentColor = Color.FromArgb(255, 173, 181, 189),
                        BorderColor = Color.FromArgb(60, 0, 0, 0),
                    };

                case ToastType.Light:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 255, 253, 230),
                        TitleColor = Color.FromArgb(255, 110, 95, 10),
                        TextColor = Color.FromArgb(255, 140, 125, 60),
                        AccentColor = Color.FromArgb(255, 255, 215, 90),
                        BorderColor = Color.FromArgb(60, 255, 215, 90),
                    };

                // Any other value, including an undefined cast, gets a neutral white and gray
                // palette instead of an exception.
                default:
                    return new ToastStyleConfig
                    {
                        Type = type,
                        BackgroundColor = Color.FromArgb(255, 255, 255, 255),
                        TitleColor = Color.FromArgb(255, 50, 50, 50),
                        TextColor = Color.FromArgb(255, 100, 100, 100),
                        AccentColor = Color.FromArgb(255, 150, 150, 150),
                        BorderColor = Color.FromArgb(40, 0, 0, 0),
                    };
            }
        }
    }

    /// <summary>
    /// Static facade for creating and displaying ClaudeToast notifications.
    /// </summary>
    public static class ClaudeToaster
    {
        /// <summary>
        /// These statics are shared by every toast made through Build, Show, the helpers and
        /// ToastBuilder; changing one affects only toasts built afterwards.
        /// </summary>
        private static int _defaultDuration = 3000;
        /// <summary>Default display duration in ms. Default: 3000.</summary>
        public static int DefaultDuration
        {
            get { return _defaultDuration; }
            set { _defaultDuration = value; }
        }

        private static VerticalPosition _defaultVerticalPosition = VerticalPosition.Top;
        /// <summary>Default vertical position. Default: Top.</summary>
        public static VerticalPosition DefaultVerticalPosition
        {
            get { return _defaultVerticalPosition; }
            set { _defaultVerticalPosition = value; }
        }

        /// <summary>
        /// Casts of -1 act as "not supplied" markers for the position parameters, since an enum
        /// parameter cannot default to null; Build replaces them with the current defaults.
        /// </summary>
        private const HorizontalPosition UnsetHorizontalPosition = (HorizontalPosition)(-1);
        private const VerticalPosition UnsetVerticalPosition = (VerticalPosition)(-1);

        private static HorizontalPosition _defaultHorizontalPosition = HorizontalPosition.Center;
        /// <summary>Default horizontal position. Default: Center.</summary>
        public static HorizontalPosition DefaultHorizontalPosition
        {
            get { return _defaultHorizontalPosition; }
            set { _defaultHorizontalPosition = value; }
        }

        private static bool _defaultReferenceParent = true;
        /// <summary>Default ReferenceParentForPosition. Default: true.</summary>
        public static bool DefaultReferenceParent
        {
            get { return _defaultReferenceParent; }
            set { _defaultReferenceParent = value; }
        }

        /// <summary>
        /// Starts as ToastAnimation.Default itself, so unless a caller sets it, Build hands Default
        /// on to the toast unchanged.
        /// </summary>
        private static ToastAnimation _defaultAnimation = ToastAnimation.Default;
        /// <summary>Default entrance animation. Default: Default.</summary>
        public static ToastAnimation DefaultAnimation
        {
            get { return _defaultAnimation; }
            set { _defaultAnimation = value; }
        }

        private static bool _defaultShowProgressBar = true;
        /// <summary>Default progress bar visibility. Default: true.</summary>
        public static bool DefaultShowProgressBar
        {
            get { return _defaultShowProgressBar; }
            set { _defaultShowProgressBar = value; }
        }

        /// <summary>
        /// Show a ClaudeToast notification — can be placed at any position.
        /// </summary>
        public static void ShowToast(Form parent, string title, string message, ToastType toastType = ToastType.Info,
            HorizontalPosition hP = HorizontalPosition.Left, VerticalPosition vP = VerticalPosition.Top,
            int duration = 0, bool posReferenceIsParent = false, ToastAnimation animation = ToastAnimation.Fade)
        {
            // This path does not read the configurable defaults: omitted arguments mean Left, Top,
            // duration 0, positioning not relative to the parent, and Fade. A null parent shows
            // nothing and returns without error.
            if (parent == null) return;

            // The progress bar is tied to the duration here: duration 0 gives no bar, while 4000
            // gives one.
            var toast = new ClaudeToast
            {
                Title = title,
                Description = message,
                Kind = toastType,
                PosH = hP,
                PosV = vP,
                Duration = duration,
                ReferenceParentForPosition = posReferenceIsParent,
                ShowProgressBar = (duration > 0),
                Animation = animation,
            };

            toast.ShowToast(parent);
        }

        /// <summary>
        /// Configure a toast without showing it. Returns an unshown instance —
        /// caller shows it with toast.ShowToast(parent).
        /// </summary>
        public static ClaudeToast Build(string title, string description, ToastType type = ToastType.Info,
            HorizontalPosition horizontalPosition = UnsetHorizontalPosition,
            VerticalPosition verticalPosition = UnsetVerticalPosition,
            int duration = -1,
            bool? referenceParent = null,
            bool? showProgressBar = null,
            ToastAnimation animation = ToastAnimation.Default,
            bool isQuestion = false,
            bool defaultResult = false)
        {
            // Each position left at its -1 marker falls back to the current default; for example,
            // with untouched defaults, Build("Saved", "") yields Center horizontally and Top
            // vertically.
            var toast = new ClaudeToast
            {
                Title = title,
                Description = description,
                Kind = type,
                PosH = horizontalPosition == UnsetHorizontalPosition ? DefaultHorizontalPosition : horizontalPosition,
                PosV = verticalPosition == UnsetVerticalPosition ? DefaultVerticalPosition : verticalPosition,
            };

            // Only a negative duration means "use the default", so 0 stays an explicit value: -1
            // becomes DefaultDuration (3000 unless changed), while 0 is kept as 0.
            toast.Duration = duration >= 0 ? duration : DefaultDuration;
            // A null flag takes the default, but an explicit false is kept, which is why these
            // parameters are nullable rather than plain bool.
            toast.ReferenceParentForPosition = referenceParent ?? DefaultReferenceParent;
            toast.ShowProgressBar = showProgressBar ?? DefaultShowProgressBar;
            // ToastAnimation.Default doubles as the marker here, so passing it explicitly also
            // means "use DefaultAnimation".
            toast.Animation = animation == ToastAnimation.Default ? DefaultAnimation : animation;
            // The question settings have no shared defaults and are copied as given.
            toast.IsQuestion = isQuestion;
            toast.DefaultResult = defaultResult;

            // The toast is returned unshown; nothing appears until the caller calls
            // ShowToast(parent).
            return toast;
        }

        /// <summary>
        /// Show a toast and return the instance, so the caller can hook events
        /// (OnAccept / OnClose) or close it manually.
        /// </summary>
        public static ClaudeToast Show(Form parent, string title, string description, ToastType type = ToastType.Info,
            HorizontalPosition horizontalPosition = UnsetHorizontalPosition,
            VerticalPosition verticalPosition = UnsetVerticalPosition,
            int duration = -1,
            bool? referenceParent = null,
            bool? showProgressBar = null,
            ToastAnimation animation = ToastAnimation.Default,
            bool isQuestion = false,
            bool defaultResult = false)
        {
            // A null parent yields null rather than a toast, so callers of this method and of
            // every helper below must check the result before hooking events.
            if (parent == null) return null;
            var toast = Build(title, description, type, horizontalPosition, verticalPosition,
                duration, referenceParent, showProgressBar, animation, isQuestion, defaultResult);
            // Build has set every property before ShowToast runs, so the toast is fully configured
            // when it is displayed.
            toast.ShowToast(parent);
            return toast;
        }

        /// <summary>
        /// Yes/No convenience — shows an inline question toast and returns the instance.
        /// </summary>
        public static ClaudeToast Question(Form parent, string title, string description,
            bool defaultResult = false, ToastType type = ToastType.Info,
            HorizontalPosition horizontalPosition = HorizontalPosition.Center,
            VerticalPosition verticalPosition = VerticalPosition.Top,
            int duration = -1, bool? referenceParent = null,
            ToastAnimation animation = ToastAnimation.Default)
        {
            // Forces isQuestion and passes null for the progress bar so it follows the default;
            // the positions default to Center and Top here, not to the configurable defaults.
            return Show(parent, title, description, type, horizontalPosition, verticalPosition,
                duration, referenceParent, null, animation, isQuestion: true, defaultResult: defaultResult);
        }

        public static ClaudeToast Success(Form parent, string title, string description = "", int duration = -1)
        {
            // The typed helpers differ only in ToastType and pass the duration through; placement,
            // progress bar and animation come from the defaults, and the description falls back to
            // an empty string.
            return Show(parent, title, description, ToastType.Success, duration: duration);
        }

        public static ClaudeToast Error(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Danger, duration: duration);
        }

        public static ClaudeToast Warning(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Warning, duration: duration);
        }

        public static ClaudeToast Info(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Info, duration: duration);
        }

        public static ClaudeToast Primary(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Primary, duration: duration);
        }

        public static ClaudeToast Secondary(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Secondary, duration: duration);
        }

        public static ClaudeToast Dark(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Dark, duration: duration);
        }

        public static ClaudeToast Light(Form parent, string title, string description = "", int duration = -1)
        {
            return Show(parent, title, description, ToastType.Light, duration: duration);
        }

        public static ClaudeToast ShowTop(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            // The placement helpers fix both axes and leave everything else to the defaults; for
            // example, ShowTopRight always uses Right and Top, whatever DefaultHorizontalPosition
            // holds.
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Center, verticalPosition: VerticalPosition.Top, duration: duration);
        }

        public static ClaudeToast ShowBottom(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Center, verticalPosition: VerticalPosition.Bottom, duration: duration);
        }

        public static ClaudeToast ShowTopRight(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Right, verticalPosition: VerticalPosition.Top, duration: duration);
        }

        public static ClaudeToast ShowTopLeft(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Left, verticalPosition: VerticalPosition.Top, duration: duration);
        }

        public static ClaudeToast ShowBottomRight(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Right, verticalPosition: VerticalPosition.Bottom, duration: duration);
        }

        public static ClaudeToast ShowBottomLeft(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Left, verticalPosition: VerticalPosition.Bottom, duration: duration);
        }

        public static ClaudeToast ShowCenter(Form parent, string title, string description, ToastType type = ToastType.Info, int duration = -1)
        {
            return Show(parent, title, description, type, horizontalPosition: HorizontalPosition.Center, verticalPosition: VerticalPosition.Center, duration: duration);
        }

        /// <summary>
        /// Fluent builder — for the richer toasts (icons, subtitle, footer, persistent, links).
        /// </summary>
        public static ToastBuilder Create(Form parent)
        {
            // Each call returns a new builder bound to this parent; nothing is shown until the
            // builder's Show is called.
            return new ToastBuilder(parent);
        }
    }

    /// <summary>
    /// Fluent builder for toasts with icons, subtitle, meta row, badge, footer action,
    /// persistence or clickable links. Simple toasts stay on
    /// <see cref="ClaudeToaster"/>; this is for toasts that need more structure.
    /// </summary>
    public class ToastBuilder
    {
        private readonly Form _parent;
        private string _title = "";
        private string _description = "";
        private ToastType _type = ToastType.Info;
        /// <summary>
        /// Positions are copied from the defaults when the builder is created, so a default changed
        /// afterwards does not reach this builder, and Build never receives the -1 markers from
        /// here.
        /// </summary>
        private HorizontalPosition _horizontalPosition = ClaudeToaster.DefaultHorizontalPosition;
        private VerticalPosition _verticalPosition = ClaudeToaster.DefaultVerticalPosition;
        /// <summary>
        /// -1, the null flags and ToastAnimation.Default are Build's "use default" markers, passed
        /// through unchanged if the matching method is never called.
        /// </summary>
        private int _duration = -1;
        private bool? _referenceParent;
        private bool? _showProgressBar;
        private ToastAnimation _animation = ToastAnimation.Default;
        private bool _isQuestion;
        private bool _defaultResult;
        private Image _icon;
        private string _subtitle;
        private string _meta;
        private string _badge;
        private string _footerText;
        /// <summary>
        /// Footer text and its click handler are set together by one method, and the handler is
        /// hooked to FooterActionClicked only when it is non-null.
        /// </summary>
        private EventHandler _footerClick;
        private bool _persistent;
        private bool _detectLinks;
        private EventHandler<ToastLinkClickedEventArgs> _linkClicked;
        /// <summary>
        /// Every setter overwrites its field, so the last call wins; calling OnClose twice keeps
        /// only the second handler.
        /// </summary>
        private EventHandler _onClose;

        internal ToastBuilder(Form parent) { _parent = parent; }

        public ToastBuilder WithTitle(string title) { _title = title; return this; }
        public ToastBuilder WithDescription(string description) { _description = description; return this; }
        public ToastBuilder WithType(ToastType type) { _type = type; return this; }
        public ToastBuilder AsSuccess() { return WithType(ToastType.Success); }
        public ToastBuilder AsError() { return WithType(ToastType.Danger); }
        public ToastBuilder AsWarning() { return WithType(ToastType.Warning); }
        public ToastBuilder AsInfo() { return WithType(ToastType.Info); }
        public ToastBuilder AtHorizontal(HorizontalPosition position) { _horizontalPosition = position; return this; }
        public ToastBuilder AtVertical(VerticalPosition position) { _verticalPosition = position; return this; }
        /// <summary>
        /// The compound placement methods set both axes, so AtTop resets the horizontal position to
        /// Center even after an earlier AtHorizontal call.
        /// </summary>
        public ToastBuilder AtTop() { return AtVertical(VerticalPosition.Top).AtHorizontal(HorizontalPosition.Center); }
        public ToastBuilder AtBottom() { return AtVertical(VerticalPosition.Bottom).AtHorizontal(HorizontalPosition.Center); }
        public ToastBuilder AtTopRight() { return AtVertical(VerticalPosition.Top).AtHorizontal(HorizontalPosition.Right); }
        public ToastBuilder AtTopLeft() { return AtVertical(VerticalPosition.Top).AtHorizontal(HorizontalPosition.Left); }
        public ToastBuilder AtCenter() { return AtVertical(VerticalPosition.Center).AtHorizontal(HorizontalPosition.Center); }
        public ToastBuilder WithDuration(int milliseconds) { _duration = milliseconds; return this; }
        /// <summary>
        /// Short, Medium and Long mean 2000, 3000 and 5000 ms; Medium matches the initial
        /// DefaultDuration but stays 3000 if that default is changed.
        /// </summary>
        public ToastBuilder Short() { return WithDuration(2000); }
        public ToastBuilder Medium() { return WithDuration(3000); }
        public ToastBuilder Long() { return WithDuration(5000); }
        public ToastBuilder RelativeToParent(bool value = true) { _referenceParent = value; return this; }
        public ToastBuilder WithProgressBar(bool show = true) { _showProgressBar = show; return this; }
        public ToastBuilder WithoutProgressBar() { return WithProgressBar(false); }
        public ToastBuilder WithAnimation(ToastAnimation animation) { _animation = animation; return this; }
        /// <summary>
        /// Sets both question fields at once; there is no way to turn question mode off again on
        /// the same builder.
        /// </summary>
        public ToastBuilder AsQuestion(bool defaultResult = false) { _isQuestion = true; _defaultResult = defaultResult; return this; }
        public ToastBuilder WithIcon(Image icon) { _icon = icon; return this; }
        public ToastBuilder WithSubtitle(string subtitle) { _subtitle = subtitle; return this; }
        public ToastBuilder WithMeta(string metaText) { _meta = metaText; return this; }
        public ToastBuilder WithBadge(string badgeText) { _badge = badgeText; return this; }
        /// <summary>Footer link — for a secondary action such as "Undo".</summary>
        public ToastBuilder WithFooterAction(string text, EventHandler onClick) { _footerText = text; _footerClick = onClick; return this; }
        /// <summary>Marks the toast as persistent.</summary>
        public ToastBuilder AsPersistent() { _persistent = true; return this; }
        /// <summary>Description text expands into clickable hyperlinks. Supply onClick to handle clicks.</summary>
        public ToastBuilder WithLinks(EventHandler<ToastLinkClickedEventArgs> onClick = null) { _detectLinks = true; _linkClicked = onClick; return this; }
        /// <summary>
        /// Replaces any close handler given earlier instead of adding another one.
        /// </summary>
        public ToastBuilder OnClose(EventHandler handler) { _onClose = handler; return this; }

        /// <summary>
        /// Every call builds and shows a new toast, so calling Show twice displays two toasts, both
        /// subscribed to the same handlers.
        /// </summary>
        public ClaudeToast Show()
        {
            // Build resolves all markers against the current defaults first; the richer properties
            // are applied on top of its result.
            var toast = ClaudeToaster.Build(_title, _description, _type, _horizontalPosition, _verticalPosition,
                _duration, _referenceParent, _showProgressBar, _animation, _isQuestion, _defaultResult);
            // These fields are copied even when never set, so an unused icon, subtitle, meta,
            // badge or footer text reaches the toast as null.
            toast.IconImage = _icon;
            toast.Subtitle = _subtitle;
            toast.MetaText = _meta;
            toast.BadgeText = _badge;
            toast.FooterActionText = _footerText;
            toast.Persistent = _persistent;
            toast.DetectLinks = _detectLinks;
            // Handlers are attached only when supplied, and before ShowToast, so they are already
            // subscribed when the toast is displayed.
            if (_linkClicked != null) toast.LinkClicked += _linkClicked;
            if (_onClose != null) toast.OnClose += _onClose;
            if (_footerClick != null) toast.FooterActionClicked += _footerClick;
            toast.ShowToast(_parent);
            return toast;
        }
    }
}
