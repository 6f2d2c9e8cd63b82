/*
 * Tests the language setting end to end, and the rule for replacing the Languages.csv file. The
 * theory starts a main window whose arrange callback sets the saved language and reruns Program's
 * InitializeLocalization step. It then checks a menu caption, a dialog's button and the first step
 * of the welcome tour in that language. Afterwards it switches back to English, because the
 * language sits in Program's static settings and outlives the window. The second test works on a
 * temp folder: a file stamped with another version is replaced, and one with this version is kept
 * with its edits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Localization;

namespace ZaldeRix.Tests.App
{
    /// <summary>The language setting, through the shipped Languages.csv as Program loads it at the start.</summary>
    public class LanguageTests
    {
        /// <summary>
        /// Each row gives the language code, then the expected Settings caption, Save button, first
        /// tour step title and Next button.
        /// </summary>
        [Theory]
        [InlineData("es", "Configuración", "Guardar", "Tus proyectos", "Siguiente")]
        [InlineData("en", "Settings", "Save", "Your projects", "Next")]
        public void TheMainWindowADialogAndATourShowTheLanguageOfTheSettings(string language, string settings, string save, string firstStep, string next)
        {
            // MainWindow ran InitializeLocalization before arrange with the default language, so
            // the step is run again here, before MainForm is made.
            using (var main = new MainWindow((database, saved) =>
            {
                saved.Language = language;
                MainWindow.Start("InitializeLocalization");
            }))
            {
                Assert.Equal(settings, Ui.Field<BarButtonItem>(main.Form, "btnSettings").Caption);

                string saveButton = null;
                // The settings dialog is answered by reading its Save button and then cancelling,
                // so nothing is saved.
                using (var modal = new ModalAnswers(dialog =>
                {
                    saveButton = Ui.Find<SimpleButton>(dialog, "btnSave").Text;
                    dialog.DialogResult = DialogResult.Cancel;
                }))
                {
                    Menus.Click(main.Form, settings);
                    Assert.Equal(new[] { settings }, modal.Captions);
                }
                Assert.Equal(save, saveButton);

                // Tours can still be null just after the window shows, so the test waits for it.
                Ui.WaitUntil(() => main.Form.Tours != null);
                Assert.True(main.Form.Tours.Start("welcome"));
                // The popover is a private field; the test waits until it is visible before
                // reading its labels.
                var popover = Ui.Field<Form>(main.Form.Tours, "_popover");
                Ui.WaitUntil(() => popover.Visible);
                Assert.Equal(firstStep, Ui.Field<LabelControl>(popover, "titleLabel").Text);
                Assert.Equal(next, Ui.Field<SimpleButton>(popover, "nextButton").Text);
                // The tour is stopped before the language is reset.
                main.Form.Tours.Stop();
                // Back to English for the tests that follow.
                Program.CurrentSettings().Language = "en";
                MainWindow.Start("InitializeLocalization");
            }
        }

        [Fact]
        public void ALanguageFileOfAnotherVersionIsReplacedAndOneOfThisVersionIsKept()
        {
            // A new GUID per run keeps the folder apart from any other run.
            string folder = Path.Combine(Path.GetTempPath(), "zx-lang-" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(folder, "Languages.csv");
            Directory.CreateDirectory(folder);
            try
            {
                // The file holds "Ajustes" for the Spanish settings caption and is stamped with
                // version 2.0.0.0.
                File.WriteAllText(path, LanguageFilePolicy.AddVersionStamp("English,en,es\r\nMainForm.btnSettings.Caption,Settings,Ajustes\r\n", "2.0.0.0+0123456789ab"));

                Assert.Equal("Configuración", CatalogLoader.Load(folder, "2.1.0.0").TryGet("MainForm.btnSettings.Caption", "es"));
                Assert.StartsWith("2.1.0.0+", LanguageFilePolicy.ReadVersionStamp(File.ReadAllText(path)));

                // Edits the now current file; a second load keeps the edit because the stamp
                // matches.
                File.WriteAllText(path, File.ReadAllText(path).Replace(",Configuración", ",Ajustes"));
                Assert.Equal("Ajustes", CatalogLoader.Load(folder, "2.1.0.0").TryGet("MainForm.btnSettings.Caption", "es"));
            }
            finally
            {
                // Recursive delete in finally removes the folder even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
