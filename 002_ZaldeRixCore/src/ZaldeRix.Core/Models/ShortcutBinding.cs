using System;

namespace ZaldeRix.Core.Models
{
    /// <summary>One saved terminal-row binding: an action name and its key combination.</summary>
    public class ShortcutBinding
    {
        /// <summary>
        /// Must match an EnhancedTerminalAction name exactly, case included. The resolver ignores
        /// unknown or empty names.
        /// </summary>
        public string Action
        {
            get;
            set;
        }

        /// <summary>
        /// Combination in <see cref="ZaldeRix.Core.Shortcuts.ShortcutKey"/> text form,
        /// e.g. "Ctrl+Shift+S"; empty means the action is disabled.
        /// </summary>
        public string Keys
        {
            get;
            set;
        }
    }
}
