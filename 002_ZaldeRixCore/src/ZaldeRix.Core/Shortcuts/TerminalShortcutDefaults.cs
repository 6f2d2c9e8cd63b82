/*
 * Builds one fixed table of default combinations when the static Defaults field is initialized,
 * parsing one stored-format string per action with ShortcutKey.TryParse. All and For both read
 * that single table; an action never added has no default, and For then returns null.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Shortcuts
{
    /// <summary>
    /// The established in-terminal combinations, one per enhanced action.
    /// </summary>
    public static class TerminalShortcutDefaults
    {
        public static IReadOnlyDictionary<EnhancedTerminalAction, ShortcutKey> All
        {
            get { return Defaults; }
        }

        /// <summary>Default combination of an action, or null if the action has none.</summary>
        public static ShortcutKey? For(EnhancedTerminalAction action)
        {
            ShortcutKey key;
            if (!Defaults.TryGetValue(action, out key))
                return null;
            return key;
        }

        private static Dictionary<EnhancedTerminalAction, ShortcutKey> Build()
        {
            Dictionary<EnhancedTerminalAction, ShortcutKey> map = new Dictionary<EnhancedTerminalAction, ShortcutKey>();
            AddDefault(map, EnhancedTerminalAction.Send, cv.dk.cH());
            AddDefault(map, EnhancedTerminalAction.AttachFile, cv.dk.ch());
            AddDefault(map, EnhancedTerminalAction.AttachLatestFile, cv.dk.cI());
            AddDefault(map, EnhancedTerminalAction.Screenshot, cv.dk.ci());
            AddDefault(map, EnhancedTerminalAction.Restart, cv.dk.cJ());
            AddDefault(map, EnhancedTerminalAction.CustomCommand, cv.dk.cj());
            return map;
        }

        private static void AddDefault(Dictionary<EnhancedTerminalAction, ShortcutKey> map, EnhancedTerminalAction action, string text)
        {
            ShortcutKey key;
            // A default that fails to parse throws here; since this runs during static
            // initialization, it surfaces as a TypeInitializationException on first use of the
            // class.
            if (!ShortcutKey.TryParse(text, out key))
                throw new InvalidOperationException(cv.dk.cK() + text);
            // Defaults are only parsed, not passed through Validate, and indexer assignment lets a
            // repeated action keep its last value.
            map[action] = key;
        }

        private static readonly Dictionary<EnhancedTerminalAction, ShortcutKey> Defaults = Build();
    }
}
