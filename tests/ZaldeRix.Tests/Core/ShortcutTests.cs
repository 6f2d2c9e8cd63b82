/*
 * Tests keyboard shortcut handling from text to storage. It covers how ShortcutKey parses text and
 * writes its stored form, how Validate classifies a key, the fixed defaults for terminal actions,
 * and how TerminalShortcutResolver turns saved ShortcutBinding records into a per-action map and
 * writes back only what differs. Parse asserts success, so any later assertion can rely on getting
 * a real key.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Shortcuts;

namespace ZaldeRix.Tests.Core
{
    public class ShortcutTests
    {
        /// <summary>
        /// Fails the test with the input text as the message when parsing fails, so callers never
        /// receive an unset key.
        /// </summary>
        private static ShortcutKey Parse(string text)
        {
            Assert.True(ShortcutKey.TryParse(text, out ShortcutKey key), text);
            return key;
        }

        [Fact]
        public void ParsesAnySpellingAndWritesTheStoredForm()
        {
            // Spacing, letter case, modifier order and aliases such as control or PrtSc all end up
            // in one written form, and two spellings of the same key compare equal.
            Assert.Equal("Ctrl+Shift+S", Parse(" shift + control + s ").ToString());
            Assert.Equal("Alt+F12", Parse("ALT+f12").ToString());
            Assert.Equal("Ctrl+PrintScreen", Parse("Ctrl+PrtSc").ToString());
            Assert.Equal(Parse("Ctrl+7"), Parse("control+7"));

            // Each of these is rejected: empty text, a trailing plus, a repeated modifier, two
            // main keys, F13, a zero-padded F01, Enter, and a modifier with no key.
            foreach (string bad in new[] { "", "Ctrl+", "Ctrl+Ctrl+A", "Ctrl+A+B", "Ctrl+F13", "Ctrl+F01", "Ctrl+Enter", "Shift" })
                Assert.False(ShortcutKey.TryParse(bad, out _), bad);
            // TryCreate applies the same key rules as parsing: one modifier flag with Tab as the
            // key is refused.
            Assert.False(ShortcutKey.TryCreate(true, false, false, "Tab", out _));
        }

        [Theory]
        [InlineData("S", ShortcutProblem.NeedsModifier)]
        [InlineData("Shift+S", ShortcutProblem.NeedsModifier)]
        [InlineData("Ctrl+Alt+S", ShortcutProblem.AltGr)]
        [InlineData("Alt+F4", ShortcutProblem.SystemReserved)]
        [InlineData("Ctrl+V", ShortcutProblem.Reserved)]
        [InlineData("F5", ShortcutProblem.None)]
        [InlineData("Ctrl+Shift+V", ShortcutProblem.None)]
        public void ValidationNamesTheProblem(string text, ShortcutProblem expected)
        {
            // Parsing accepts every case here, including problem keys, because legality is judged
            // separately by Validate.
            Assert.Equal(expected, Parse(text).Validate());
        }

        [Fact]
        public void DefaultsAreLegalDistinctAndClearOfClaudeCode()
        {
            IReadOnlyDictionary<EnhancedTerminalAction, ShortcutKey> defaults = TerminalShortcutDefaults.All;

            // Six entries that are all distinct and all valid, so the default set never conflicts
            // with itself.
            Assert.Equal(6, defaults.Count);
            Assert.Equal(6, defaults.Values.Distinct().Count());
            Assert.All(defaults.Values, k => Assert.Equal(ShortcutProblem.None, k.Validate()));
            Assert.All(defaults.Values, k => Assert.False(k.UsedByClaudeCode()));
            // Ctrl+L is flagged but Ctrl+Shift+L is not, so the check matches the exact modifier
            // set and not only the letter.
            Assert.True(Parse("Ctrl+L").UsedByClaudeCode());
            Assert.False(Parse("Ctrl+Shift+L").UsedByClaudeCode());
            Assert.Null(TerminalShortcutDefaults.For(EnhancedTerminalAction.SetAgent));
        }

        [Fact]
        public void ResolverAppliesSavedBindingsAndSettlesConflicts()
        {
            // Send's default key is reused below so that Screenshot collides with it.
            ShortcutKey send = TerminalShortcutDefaults.All[EnhancedTerminalAction.Send];
            var saved = new List<ShortcutBinding>
            {
                new ShortcutBinding { Action = "Restart", Keys = "" },
                new ShortcutBinding { Action = "AttachFile", Keys = "Ctrl+C" },
                new ShortcutBinding { Action = "SetAgent", Keys = "F7" },
                new ShortcutBinding { Action = "SkipPermissions", Keys = "F7" },
                new ShortcutBinding { Action = "Screenshot", Keys = send.ToString() },
                new ShortcutBinding { Action = "NoSuchAction", Keys = "F8" },
            };

            // Outcomes traced in the asserts below: an empty Keys unbinds Restart (null, not the
            // default), and AttachFile with Ctrl+C keeps its default. SetAgent and SkipPermissions
            // both ask for F7; SetAgent gets it and SkipPermissions gets null. Screenshot, asking
            // for Send's key, gets null. The unknown action name is ignored.
            Dictionary<EnhancedTerminalAction, ShortcutKey?> map = TerminalShortcutResolver.Resolve(saved);

            Assert.Null(map[EnhancedTerminalAction.Restart]);
            Assert.Equal(TerminalShortcutDefaults.For(EnhancedTerminalAction.AttachFile), map[EnhancedTerminalAction.AttachFile]);
            Assert.Equal(Parse("F7"), map[EnhancedTerminalAction.SetAgent]);
            Assert.Null(map[EnhancedTerminalAction.SkipPermissions]);
            Assert.Null(map[EnhancedTerminalAction.Screenshot]);
            // FindConflict returns the action already holding the key, and null when the only
            // holder is the action being asked about.
            Assert.Equal(EnhancedTerminalAction.Send, TerminalShortcutResolver.FindConflict(map, EnhancedTerminalAction.Restart, send));
            Assert.Null(TerminalShortcutResolver.FindConflict(map, EnhancedTerminalAction.Send, send));

            List<ShortcutBinding> written = TerminalShortcutResolver.ToBindings(map);
            // Only actions that differ from their default are written, in this order. An unbound
            // action is written with empty Keys, and resolving null yields pure defaults, so
            // nothing is written.
            Assert.Equal(new[] { "Screenshot", "Restart", "SetAgent" }, written.Select(b => b.Action));
            Assert.Equal("", written[1].Keys);
            Assert.Empty(TerminalShortcutResolver.ToBindings(TerminalShortcutResolver.Resolve(null)));
        }
    }
}
