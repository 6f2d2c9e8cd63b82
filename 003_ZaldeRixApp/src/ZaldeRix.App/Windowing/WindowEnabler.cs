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
            // user32 exists only on Windows; elsewhere nothing disables a native window behind WinForms' back.
            if (form == null || form.IsDisposed || !form.IsHandleCreated || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            // Handle is read only after the IsHandleCreated check, because reading it otherwise
            // creates the handle. EnableWindow is called only when the window is actually
            // disabled.
            if (!IsWindowEnabled(form.Handle))
                EnableWindow(form.Handle, true);
        }
    }
}
