/*
 * Checks, through two user32 calls, whether the window currently in the foreground belongs to the
 * running process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZaldeRix.App.CustomControls
{
    /// <summary>
    /// 判断当前进程是否持有前台窗口焦点的小工具。
    /// </summary>
    public static class AppFocusHelper
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// 当前前台窗口是否属于本进程。
        /// </summary>
        public static bool AppOwnsForegroundWindow()
        {
            IntPtr hWnd = GetForegroundWindow();
            // When there is no foreground window, the process is treated as not owning it.
            if (hWnd == IntPtr.Zero) return false;

            GetWindowThreadProcessId(hWnd, out uint pid);
            // The thread id returned by GetWindowThreadProcessId is ignored; only the process id
            // written to pid is compared with this process's id.
            return pid == (uint)Process.GetCurrentProcess().Id;
        }
    }
}
