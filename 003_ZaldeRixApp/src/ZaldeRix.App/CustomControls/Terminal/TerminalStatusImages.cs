using System;
using System.Drawing;
using System.IO;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.App.CustomControls.Terminal
{
    /// <summary>
    /// The animated badges of a terminal tab: one GIF per status, shipped in the program's
    /// Resources/TerminalStatus folder.
    /// </summary>
    public static class TerminalStatusImages
    {
        /// <summary>
        /// The GIF for <paramref name="status"/>, or null when none ships. The badge is drawn on
        /// <paramref name="background"/>; the GIFs are transparent, so one serves every colour.
        /// </summary>
        public static string ResolveAssetPath(TerminalStatus status, Color background)
        {
            // By value: the status names that are aliases (Online, Waiting...) share their value's file.
            string name;
            switch (status)
            {
                case TerminalStatus.Idle: name = "Idle"; break;
                case TerminalStatus.Working: name = "Working"; break;
                case TerminalStatus.WaitingForUser: name = "WaitingForUser"; break;
                case TerminalStatus.BackgroundActive: name = "BackgroundActive"; break;
                case TerminalStatus.Error: name = "Error"; break;
                case TerminalStatus.Completed: name = "Completed"; break;
                default: return null;
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "TerminalStatus", name + ".gif");
            return File.Exists(path) ? path : null;
        }
    }
}
