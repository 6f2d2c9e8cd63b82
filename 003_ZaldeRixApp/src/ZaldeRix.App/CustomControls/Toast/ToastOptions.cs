namespace ZaldeRix.App.CustomControls.Toast
{
    /// <summary>
    /// Which animation a toast plays when it appears and disappears.
    /// </summary>
    public enum ToastAnimation
    {
        /// <summary>
        /// default(ToastAnimation) is Fade, the zero member, not the Default member listed last.
        /// </summary>
        Fade,
        SlideDown,
        SlideUp,
        SlideLeft,
        SlideRight,
        SlideInOffscreen,
        Default
    }

    /// <summary>
    /// Vertical position of a toast.
    /// </summary>
    public enum VerticalPosition
    {
        /// <summary>
        /// An unset value is Top, the zero member.
        /// </summary>
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// Horizontal position of a toast.
    /// </summary>
    public enum HorizontalPosition
    {
        /// <summary>
        /// An unset value is Left, the zero member.
        /// </summary>
        Left,
        Center,
        Right
    }

    /// <summary>
    /// The kind of a toast, which picks its colours (<see cref="ToastStyleConfig.GetStyle"/>).
    /// </summary>
    public enum ToastType
    {
        Success,
        Danger,
        Warning,
        Info,
        Primary,
        Secondary,
        Dark,
        Light
    }
}
