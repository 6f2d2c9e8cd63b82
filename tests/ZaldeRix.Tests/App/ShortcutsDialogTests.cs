/*
 * Tests the shortcuts dialog on its own, built from the default resolved shortcuts and shown
 * before each test. Key presses are simulated on the text field inside a shortcut box by calling
 * Control's protected key handlers through reflection. After each press the test checks the box's
 * text, the status label and the dialog's Result, which maps each action to its key, or to null
 * once it has been cleared.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.Forms.Settings;
using ZaldeRix.Core.Shortcuts;

namespace ZaldeRix.Tests.App
{
    public class ShortcutsDialogTests : IDisposable
    {
        /// <summary>
        /// Resolve(null) yields the defaults the tests rely on, such as Send as Ctrl+Shift+S and
        /// AttachFile as Ctrl+Shift+A.
        /// </summary>
        private readonly ShortcutsDialog dialog = new ShortcutsDialog(TerminalShortcutResolver.Resolve(null), false);

        public ShortcutsDialogTests()
        {
            // The dialog is shown and pumped before any test finds and drives its controls.
            dialog.Show();
            Ui.Pump();
        }

        public void Dispose()
        {
            dialog.Dispose();
        }

        /// <summary>A key press as it reaches the box's text field: PreviewKeyDown, KeyDown, then KeyUp.</summary>
        private void Press(string box, Keys keyData)
        {
            Control field = Ui.Find<TextEdit>(dialog, box).Controls.OfType<TextBox>().Single();
            // The handlers are protected on Control, so they are reached by reflection with the
            // args type each one expects.
            void Raise(string method, EventArgs args) =>
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field, new object[] { args });
            Raise("OnPreviewKeyDown", new PreviewKeyDownEventArgs(keyData));
            Raise("OnKeyDown", new KeyEventArgs(keyData));
            Raise("OnKeyUp", new KeyEventArgs(keyData));
            Ui.Pump();
        }

        private string Shown(string box) => Ui.Find<TextEdit>(dialog, box).Text;

        private string Status => Ui.Find<LabelControl>(dialog, "lblStatus").Text;

        private static ShortcutKey Key(string text)
        {
            // Fails the test if the text does not parse, so an expected key is never compared as
            // an empty default.
            Assert.True(ShortcutKey.TryParse(text, out ShortcutKey key));
            return key;
        }

        [Fact]
        public void APressedCombinationBecomesTheActionsShortcutAndBackspaceClearsOne()
        {
            Press("txtSetAgent", Keys.Control | Keys.T);
            Assert.Equal("Ctrl+T", Shown("txtSetAgent"));
            // Ctrl+T is accepted but makes the Set Agent warning label visible.
            Assert.True(Ui.Find<LabelControl>(dialog, "warnSetAgent").Visible);

            Press("txtRestart", Keys.Alt | Keys.PrintScreen);
            Assert.Equal("Alt+PrintScreen", Shown("txtRestart"));

            // Backspace clears the shortcut, which then shows as (none), and leaves no status
            // message.
            Press("txtSend", Keys.Back);
            Assert.Equal("(none)", Shown("txtSend"));
            Assert.Equal(string.Empty, Status);

            var result = dialog.Result;
            Assert.Equal(Key("Ctrl+T"), result[EnhancedTerminalAction.SetAgent]);
            Assert.Equal(Key("Alt+PrintScreen"), result[EnhancedTerminalAction.Restart]);
            Assert.Null(result[EnhancedTerminalAction.Send]);
            // AttachFile was never touched and keeps its default.
            Assert.Equal(Key("Ctrl+Shift+A"), result[EnhancedTerminalAction.AttachFile]);
        }

        [Fact]
        public void ReservedOrTakenCombinationsAreRefusedWithTheReason()
        {
            // Ctrl+C is refused outright with its reason, and the box keeps Send's current key.
            Press("txtSend", Keys.Control | Keys.C);
            Assert.Equal("Ctrl+C is used for editing text (copy, paste, undo) and can't be reassigned.", Status);
            Assert.Equal("Ctrl+Shift+S", Shown("txtSend"));

            // Ctrl+Shift+A already belongs to Attach File, so it is refused with that action's
            // name and Send keeps its key in Result.
            Press("txtSend", Keys.Control | Keys.Shift | Keys.A);
            Assert.Equal("Ctrl+Shift+A is already used by 'Attach File'. Pick another combination.", Status);
            Assert.Equal(Key("Ctrl+Shift+S"), dialog.Result[EnhancedTerminalAction.Send]);

            // A row's default is checked too: once another action has taken it, Reset refuses.
            Press("txtSend", Keys.Back);
            // Send is cleared first so that Set Agent can take Ctrl+Shift+S; resetting Send to
            // that same default then collides with Set Agent, and Send stays null.
            Press("txtSetAgent", Keys.Control | Keys.Shift | Keys.S);
            Ui.Click(dialog, "btnResetSend");
            Assert.Equal("Ctrl+Shift+S is already used by 'Set Agent'. Pick another combination.", Status);
            Assert.Null(dialog.Result[EnhancedTerminalAction.Send]);
        }
    }
}
