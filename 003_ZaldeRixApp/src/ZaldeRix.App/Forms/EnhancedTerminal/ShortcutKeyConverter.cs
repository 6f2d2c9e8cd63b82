using System.Windows.Forms;
using ZaldeRix.Core.Shortcuts;

namespace ZaldeRix.App.Forms.EnhancedTerminal
{
    /// <summary>
    /// Turns a pressed WinForms key combination into the <see cref="ShortcutKey"/> it stands for.
    /// </summary>
    public static class ShortcutKeyConverter
    {
        /// <summary>
        /// False when the key is not one a shortcut can use: a letter, a digit, F1 to F12 or Print Screen.
        /// </summary>
        public static bool TryFromKeys(Keys keyData, out ShortcutKey key)
        {
            Keys code = keyData & Keys.KeyCode;
            string name = null;
            if ((code >= Keys.A && code <= Keys.Z) || (code >= Keys.F1 && code <= Keys.F12))
                name = code.ToString();
            else if (code >= Keys.D0 && code <= Keys.D9)
                name = ((char)('0' + (code - Keys.D0))).ToString();
            else if (code >= Keys.NumPad0 && code <= Keys.NumPad9)
                name = ((char)('0' + (code - Keys.NumPad0))).ToString();
            else if (code == Keys.PrintScreen)
                name = "PrintScreen";
            return ShortcutKey.TryCreate((keyData & Keys.Control) != 0, (keyData & Keys.Alt) != 0, (keyData & Keys.Shift) != 0, name, out key);
        }
    }
}
