using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZaldeRix.App.Forms;
using ZaldeRix.App.Startup;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Tests.App
{
    /// <summary>
    /// The main window as Program.Main makes it, behind the licence gate: Program's own start steps
    /// (paths, settings, localisation, the self-check with its hooks question answered Yes), then
    /// <c>new MainForm()</c>, on a database of its own and the default settings (a settings file
    /// left by an earlier window is removed first).
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        /// <param name="arrange">Fills the database and the settings before the window is made, as a start would find them.</param>
        public MainWindow(Action<TempDatabase, AppSettings> arrange = null)
        {
            Database = new TempDatabase().AsDefault();
            // InitializePaths comes first because it sets Program.SettingsFilePath, which is used
            // on the next line.
            Start("InitializePaths");
            // With no settings file left, LoadSettings starts every window from the default
            // settings.
            File.Delete(Program.SettingsFilePath);
            Start("LoadSettings");
            Start("InitializeLocalization");
            // The self-check asks a Yes/No question about hooks; it is answered Yes.
            using (new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
                Xunit.Assert.True(new StartupSelfCheck().RunAll().Succeeded);
            if (arrange != null)
            {
                arrange(Database, Program.CurrentSettings());
                // Saved so that the settings file holds what arrange set, as a start would find
                // it.
                Program.SaveSettings(Program.CurrentSettings());
            }
            Form = new MainForm();
            Form.Show();
            Ui.Pump(100);
        }

        public TempDatabase Database { get; }

        public MainForm Form { get; }

        /// <summary>Runs one of Program's private start steps.</summary>
        public static void Start(string step)
        {
            // The step must be a parameterless private static method of Program. With a wrong name
            // GetMethod returns null and the call throws.
            typeof(Program).GetMethod(step, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        /// <summary>Closes the window as the user would, so that it ends its scheduler and its terminal registry.</summary>
        public void Dispose()
        {
            // Closing may ask a Yes/No question, which is answered Yes. A window already closed
            // through File > Exit is not closed again.
            using (new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
            {
                if (!Form.IsDisposed)
                    Form.Close();
            }
            Form.Dispose();
            // The current project is held by Program, so it is cleared before the next test.
            Program.SetCurrentProject(null);
            Database.Dispose();
        }
    }
}
