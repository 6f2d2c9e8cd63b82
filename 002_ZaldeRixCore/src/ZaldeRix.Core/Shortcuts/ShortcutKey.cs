using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ZaldeRix.Core.Shortcuts
{
    /// <summary>
    /// Value type for a keyboard combination such as Ctrl+Shift+S.
    /// </summary>
    public readonly struct ShortcutKey : IEquatable<ShortcutKey>
    {
        private readonly bool ctrl;

        private readonly bool alt;

        private readonly bool shift;

        /// <summary>
        /// Null only in default(ShortcutKey). Both factories always store a normalized name.
        /// </summary>
        private readonly string key;

        private ShortcutKey(bool ctrl, bool alt, bool shift, string key)
        {
            this.ctrl = ctrl;
            this.alt = alt;
            this.shift = shift;
            this.key = key;
        }

        public bool Ctrl
        {
            get { return ctrl; }
        }

        public bool Alt
        {
            get { return alt; }
        }

        public bool Shift
        {
            get { return shift; }
        }

        /// <summary>
        /// Canonical key name: "A" to "Z", "0" to "9", "F1" to "F12", or a named key. Null when
        /// the value holds no key at all (a modifier by itself is not a key).
        /// </summary>
        public string KeyName
        {
            get { return key; }
        }

        /// <summary>Plain letter or digit.</summary>
        public bool IsLetterOrDigit
        {
            // Length 1 means letter or digit because the one-character branch of NormalizeKey
            // accepts only A–Z and 0–9.
            get { return KeyName != null && KeyName.Length == 1; }
        }

        /// <summary>
        /// Normalizes user input: letters to upper case, digits kept, and the F1 to F12
        /// spellings accepted in any case ("f4" or "F4"). Names are culture-invariant
        /// ASCII, so a Turkish regional setting cannot break the "F" comparison.
        /// </summary>
        private static string NormalizeKey(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            string trimmed = text.Trim();
            if (trimmed.Length == 1)
            {
                // Upper-casing first and then checking ASCII ranges accepts "a" as "A" but rejects
                // non-ASCII letters such as 'é'.
                char character = char.ToUpperInvariant(trimmed[0]);
                if ((character >= 'A' && character <= 'Z') || (character >= '0' && character <= '9'))
                    return character.ToString();
                return null;
            }
            // Invariant lower-casing makes the named-key and 'f' comparisons ignore case under any
            // culture.
            string name = trimmed.ToLowerInvariant();
            if (name == cv.dk.CY() || name == cv.dk.Cy() || name == cv.dk.CZ())
                return cv.dk.Cz();
            // Length 3 at most allows "f" plus one or two digits. NumberStyles.None rejects signs
            // and spaces, and the round-trip check rejects leading zeros: "f01" fails, "f1"
            // becomes "F1".
            if (name[0] == 'f' && name.Length <= 3)
            {
                string number = name.Substring(1);
                int value;
                if (int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out value)
                    && value >= 1 && value <= 12
                    && number == value.ToString(CultureInfo.InvariantCulture))
                    return cv.dk.cA() + value.ToString(CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Builds a combination from its parts; returns false when keyName is not a
        /// recognised key. Validity (a required modifier, a system reservation) is a separate
        /// question, reported by <see cref="Validate"/> rather than by failing here.
        /// </summary>
        public static bool TryCreate(bool ctrl, bool alt, bool shift, string keyName, out ShortcutKey key)
        {
            key = default(ShortcutKey);
            string normalized = NormalizeKey(keyName);
            if (normalized == null)
                return false;
            key = new ShortcutKey(ctrl, alt, shift, normalized);
            return true;
        }

        /// <summary>
        /// Parses the stored format, for example "Ctrl+Shift+S": modifiers and exactly one
        /// key joined by '+'. Order and spelling of the modifiers are free.
        /// </summary>
        public static bool TryParse(string text, out ShortcutKey key)
        {
            key = default(ShortcutKey);
            if (string.IsNullOrWhiteSpace(text))
                return false;
            bool ctrl = false;
            bool alt = false;
            bool shift = false;
            string normalized = null;
            // Tokens are trimmed and compared lower-cased, so spacing and case around '+' do not
            // matter.
            foreach (string token in text.Split('+'))
            {
                string trimmed = token.Trim();
                // An empty token rejects the whole text: a doubled, leading or trailing '+'. As a
                // result '+' itself can never be the key.
                if (trimmed.Length == 0)
                    return false;
                string word = trimmed.ToLowerInvariant();
                if (word == cv.dk.CS() || word == cv.dk.aU())
                {
                    // A repeated modifier is rejected rather than ignored.
                    if (ctrl)
                        return false;
                    ctrl = true;
                    continue;
                }
                if (word == cv.dk.Cs())
                {
                    if (alt)
                        return false;
                    alt = true;
                    continue;
                }
                if (word == cv.dk.CT())
                {
                    if (shift)
                        return false;
                    shift = true;
                    continue;
                }
                // A second non-modifier token is rejected; exactly one key is allowed.
                if (normalized != null)
                    return false;
                normalized = NormalizeKey(trimmed);
                if (normalized == null)
                    return false;
            }
            // Modifiers alone do not make a combination.
            if (normalized == null)
                return false;
            key = new ShortcutKey(ctrl, alt, shift, normalized);
            return true;
        }

        /// <summary>
        /// Says whether the combination is legal at all and why not. Character checks come
        /// before reservation checks.
        /// </summary>
        public ShortcutProblem Validate()
        {
            if (KeyName == null)
                return ShortcutProblem.NeedsModifier;
            // Shift does not count here, since Shift with a letter or digit still types a
            // character.
            if (IsLetterOrDigit && !Ctrl && !Alt)
                return ShortcutProblem.NeedsModifier;
            // Checked after NeedsModifier, so Ctrl+Alt with a letter or digit reports
            // AltGrCharacters whether or not Shift is held.
            if (Ctrl && Alt && IsLetterOrDigit)
                return ShortcutProblem.AltGrCharacters;
            // Applies only when Alt is the sole modifier.
            if (Alt && !Ctrl && !Shift && KeyName == cv.dk.Ct())
                return ShortcutProblem.SystemKey;
            // Only plain Ctrl. With Alt or Shift added, these keys are not reported.
            if (Ctrl && !Alt && !Shift)
            {
                string name = KeyName;
                if (name == cv.dk.CU() || name == cv.dk.Cu() || name == cv.dk.CV() || name == cv.dk.Cv() || name == cv.dk.CW())
                    return ShortcutProblem.ReservedByEditing;
            }
            return ShortcutProblem.None;
        }

        /// <summary>
        /// Holds key names only, compared ordinally and case-sensitively, so entries must be in
        /// normalized form. The modifiers are checked in the method below.
        /// </summary>
        private static readonly HashSet<string> ReservedByClaudeCode = new HashSet<string>
        {
            cv.dk.ca(),
            cv.dk.cB(),
            cv.dk.cb(),
            cv.dk.cC(),
            cv.dk.cA(),
            cv.dk.cc(),
            cv.dk.cD(),
            cv.dk.cd(),
            cv.dk.Bs(),
            cv.dk.cE(),
            cv.dk.ce(),
            cv.dk.cF(),
            cv.dk.cf(),
            cv.dk.cG(),
            cv.dk.cg()
        };

        /// <summary>
        /// True when Claude Code itself uses the combination, so binding it would contend
        /// with the terminal. Only plain Ctrl+key counts.
        /// </summary>
        public bool UsedByClaudeCode()
        {
            // Validate does not call this, so a listed combination still validates as None.
            // Callers must ask separately.
            return Ctrl && !Alt && !Shift && KeyName != null && ReservedByClaudeCode.Contains(KeyName);
        }

        /// <summary>Stored format, round-trips through <see cref="TryParse"/>: "Ctrl+Shift+S".</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            if (Ctrl)
                text.Append(cv.dk.Cw());
            if (Alt)
                text.Append(cv.dk.CX());
            if (Shift)
                text.Append(cv.dk.Cx());
            // Modifiers are written in a fixed order however they were typed, so equal values
            // always give the same text.
            return text.Append(KeyName).ToString();
        }

        public bool Equals(ShortcutKey other)
        {
            return Ctrl == other.Ctrl && Alt == other.Alt && Shift == other.Shift
                && string.Equals(KeyName, other.KeyName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is ShortcutKey && Equals((ShortcutKey)obj);
        }

        public override int GetHashCode()
        {
            // Modifier bits 1, 2 and 4 times 397, xor the name hash; Ctrl+Shift gives 5 × 397 =
            // 1985 before the xor. String hashes can differ between processes, so this value must
            // not be stored.
            return (((Ctrl ? 1 : 0) | (Alt ? 2 : 0) | (Shift ? 4 : 0)) * 397) ^ (KeyName == null ? 0 : KeyName.GetHashCode());
        }

        public static bool operator ==(ShortcutKey left, ShortcutKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ShortcutKey left, ShortcutKey right)
        {
            return !left.Equals(right);
        }
    }
}
