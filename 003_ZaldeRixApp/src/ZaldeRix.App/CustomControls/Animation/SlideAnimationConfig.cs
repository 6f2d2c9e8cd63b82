/*
 * Declares two text callback signatures, one also taking a decimal count, and four image
 * positions.
 */
namespace ZaldeRix.App.CustomControls
{
    public delegate void OnTextSecured(string Text);
    public delegate void OnTextWaitEnded(string Text, int Decimals);

    public enum AnimatedImagePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
