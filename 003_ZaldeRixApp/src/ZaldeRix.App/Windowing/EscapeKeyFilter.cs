using System;
using System.Windows.Forms;

namespace ZaldeRix.App.Windowing
{
    /// <summary>
    /// Message filter that reports Esc key presses while one of the application's forms is
    /// active and swallows them.
    /// </summary>
    internal sealed class EscapeKeyFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 0x1B;

        private readonly Action _onEscape;

        public EscapeKeyFilter(Action onEscape)
        {
            _onEscape = onEscape;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Only Esc key-down messages are considered. Every other message passes through
            // untouched.
            if (m.Msg != WM_KEYDOWN || (int)m.WParam != VK_ESCAPE)
                return false;
            // While none of the application's forms is active, Esc is not consumed.
            if (Form.ActiveForm == null)
                return false;
            _onEscape();
            // Returning true swallows the key, so the focused control never sees this Esc.
            return true;
        }
    }
}
