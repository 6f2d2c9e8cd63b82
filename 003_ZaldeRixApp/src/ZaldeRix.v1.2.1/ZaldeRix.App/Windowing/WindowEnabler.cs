using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZaldeRix.App.Windowing
{
    /// <summary>Re-enables a form's native window if something disabled it.</summary>
    internal static class WindowEnabler
    {
        [DllImport("user32.dll")]
        private static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr hWnd, bool enable);

        public static void EnsureEnabled(Form form)
        {
            if (form == null || form.IsDisposed || !form.IsHandleCreated)
                return;
            if (!IsWindowEnabled(form.Handle))
                EnableWindow(form.Handle, true);
        }
    }
}
