using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Shortcuts
{
    /// <summary>
    /// Turns the saved list of <see cref="ShortcutBinding"/> rows into one effective,
    /// legal combination per enhanced action.
    /// </summary>
    public static class TerminalShortcutResolver
    {
        /// <summary>
        /// Every enhanced action gets a value: its default, replaced by the
        /// combination saved for it. An empty saved combination disables the action; a saved
        /// binding that is malformed or fails validation is ignored and the default kept. A
        /// combination already taken by an action applied before it leaves the later action
        /// without one; the first action keeps its key.
        /// </summary>
        public static Dictionary<EnhancedTerminalAction, ShortcutKey?> Resolve(IEnumerable<ShortcutBinding> saved)
        {
            Dictionary<EnhancedTerminalAction, string> savedByName = new Dictionary<EnhancedTerminalAction, string>();
            if (saved != null)
            {
                string[] names = Enum.GetNames(typeof(EnhancedTerminalAction));
                foreach (ShortcutBinding binding in saved)
                {
                    // The exact-name check keeps Enum.Parse from accepting numeric strings or
                    // comma lists as action names.
                    if (binding == null || string.IsNullOrEmpty(binding.Action) || Array.IndexOf(names, binding.Action) < 0)
                        continue;
                    EnhancedTerminalAction parsedAction = (EnhancedTerminalAction)Enum.Parse(typeof(EnhancedTerminalAction), binding.Action);
                    // A later row for the same action overwrites an earlier one. Null Keys is kept
                    // as empty, which means disabled.
                    savedByName[parsedAction] = binding.Keys ?? string.Empty;
                }
            }
            Dictionary<EnhancedTerminalAction, ShortcutKey?> result = new Dictionary<EnhancedTerminalAction, ShortcutKey?>();
            HashSet<ShortcutKey> taken = new HashSet<ShortcutKey>();
            // Actions are visited in ascending enum value order. That order decides which action
            // keeps a contested key.
            foreach (EnhancedTerminalAction action in Enum.GetValues(typeof(EnhancedTerminalAction)))
            {
                ShortcutKey? current = TerminalShortcutDefaults.For(action);
                string raw;
                if (savedByName.TryGetValue(action, out raw))
                {
                    // Whitespace-only text also disables the action.
                    if (raw.Trim().Length == 0)
                        current = null;
                    else
                    {
                        ShortcutKey parsed;
                        // Unparsable or invalid saved text keeps the default instead of disabling
                        // the action.
                        if (ShortcutKey.TryParse(raw, out parsed) && parsed.Validate() == ShortcutProblem.None)
                            current = parsed;
                    }
                }
                // Defaults take part too: a default that collides with an earlier action's key is
                // dropped, leaving that action unbound.
                if (current.HasValue && !taken.Add(current.Value))
                    current = null;
                result[action] = current;
            }
            return result;
        }

        /// <summary>The other action already using the combination, or null when free.</summary>
        public static EnhancedTerminalAction? FindConflict(IDictionary<EnhancedTerminalAction, ShortcutKey?> map, EnhancedTerminalAction action, ShortcutKey key)
        {
            foreach (KeyValuePair<EnhancedTerminalAction, ShortcutKey?> other in map)
            {
                // Disabled actions never conflict. The action itself is skipped, so giving it back
                // its own key is not a conflict.
                if (other.Key == action || other.Value == null) continue;
                if (other.Value.Value.Equals(key)) return other.Key;
            }
            return null;
        }

        /// <summary>
        /// The rows to write back: one per action whose value differs from its default,
        /// which covers both a changed combination and a disabled action. An action with
        /// no entry is resolved as its default; actions at their default aren't written.
        /// </summary>
        public static List<ShortcutBinding> ToBindings(IDictionary<EnhancedTerminalAction, ShortcutKey?> map)
        {
            List<ShortcutBinding> bindings = new List<ShortcutBinding>();
            foreach (EnhancedTerminalAction action in Enum.GetValues(typeof(EnhancedTerminalAction)))
            {
                ShortcutKey? current;
                // A missing entry counts as the default and so is not written.
                if (!map.TryGetValue(action, out current)) current = TerminalShortcutDefaults.For(action);
                ShortcutKey? dflt = TerminalShortcutDefaults.For(action);
                // Unchanged when both are null, or both are set and equal.
                if (current.HasValue == dflt.HasValue && (!current.HasValue || current.Value.Equals(dflt.Value))) continue;
                // A disabled action is written as empty Keys, which Resolve reads back as
                // disabled.
                bindings.Add(new ShortcutBinding { Action = action.ToString(), Keys = current.HasValue ? current.Value.ToString() : string.Empty });
            }
            return bindings;
        }
    }
}
