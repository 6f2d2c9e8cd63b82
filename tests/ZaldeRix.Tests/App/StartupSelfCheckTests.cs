/*
 * Runs StartupSelfCheck's steps against a temporary database, a temporary Claude settings file and
 * environment variables that each test changes. The steps are opening the database, finding the
 * Claude CLI, deploying the hook relay and registering the hooks. xUnit builds a new instance for
 * every test. The fields capture ZALDERIX_DB_PATH and PATH before the test runs, and Dispose puts
 * them back, removes the deployed relay folder, then disposes the settings file and the database.
 * Dialogs opened by the checks are answered through ModalAnswers, and the captions it records show
 * exactly which prompts appeared.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZaldeRix.App.Startup;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class StartupSelfCheckTests : IDisposable
    {
        private readonly TempDatabase db = new TempDatabase();
        private readonly ClaudeSettingsFile settings = new ClaudeSettingsFile();
        /// <summary>
        /// Both variables are read at construction, before the test body changes them, so Dispose
        /// can restore the caller's values.
        /// </summary>
        private readonly string dbPathBefore = Environment.GetEnvironmentVariable("ZALDERIX_DB_PATH");
        private readonly string pathBefore = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// This is the folder the relay is deployed into, the same folder the tests read the exe
        /// and Newtonsoft.Json.dll from.
        /// </summary>
        private readonly string relayFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZaldeRix", "HookRelay");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", dbPathBefore);
            Environment.SetEnvironmentVariable("PATH", pathBefore);
            // Directory.Delete throws on a missing folder, and a test that fails early may never
            // deploy the relay.
            if (Directory.Exists(relayFolder))
                Directory.Delete(relayFolder, true);
            settings.Dispose();
            db.Dispose();
        }

        /// <summary>
        /// Reads an embedded resource under the "ZaldeRix.App.HookRelayPayload." prefix of the app
        /// assembly. These are the bytes the check is expected to copy to disk. If the name does
        /// not match, GetManifestResourceStream returns null and CopyTo throws, which fails the
        /// test.
        /// </summary>
        private static byte[] Payload(string name)
        {
            using (Stream stream = typeof(StartupSelfCheck).Assembly.GetManifestResourceStream("ZaldeRix.App.HookRelayPayload." + name))
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        [Fact]
        public void RunAllDeploysTheRelayFindsClaudeAndRegistersTheHooks()
        {
            // The "new" subfolder does not exist yet, so RunAll has to create both the folder and
            // the database. The empty group list below shows it is a fresh database.
            string path = Path.Combine(db.Folder, "new", "data.db");
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", path);
            string relay = Path.Combine(relayFolder, "ZaldeRix.HookRelay.exe");

            // Only one Yes is queued, and the captions hold one entry. So only the first run asks
            // to register the hooks, and the second run finds them already in place.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
            {
                Assert.True(new StartupSelfCheck().RunAll().Succeeded);
                // Overwriting the deployed relay with other bytes makes the second run see a
                // difference and copy the bundled exe again, which the byte comparison below
                // confirms.
                File.WriteAllText(relay, "stale");
                Assert.True(new StartupSelfCheck().RunAll().Succeeded);
                Assert.Equal(new[] { "Register Claude Code hooks" }, answers.Captions);
            }

            Assert.Empty(new GroupRepository(new SqliteConnectionFactory(path)).GetAll());
            Assert.Equal(Payload("ZaldeRix.HookRelay.exe"), File.ReadAllBytes(relay));
            Assert.Equal(Payload("Newtonsoft.Json.dll"), File.ReadAllBytes(Path.Combine(relayFolder, "Newtonsoft.Json.dll")));
            // The first Stop hook command in Claude's settings must be the full path of the
            // deployed relay exe.
            Assert.Equal(relay, (string)settings.Read()["hooks"]["Stop"][0]["hooks"][0]["command"]);
        }

        [Fact]
        public void DatabaseStepImportsAProjectIconStillReadFromItsOwnFile()
        {
            // Sets up a project whose custom icon is a plain file beside the database.
            // CheckDatabase is then expected to move it into ProjectIconStore.
            var projects = new ProjectRepository(db.Factory);
            var service = new ProjectManagerService(new GroupRepository(db.Factory), projects, null, null, null, null);
            Project site = service.AddProject("Site", service.AddGroup("Work", null, null).Id, "");
            site.Icon = Path.Combine(db.Folder, "logo.png");
            site.IconSource = ProjectIconSource.Custom;
            File.WriteAllBytes(site.Icon, new byte[] { 1, 2, 3 });
            projects.Update(site);
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", db.DatabasePath);

            Assert.True(new StartupSelfCheck().CheckDatabase().Succeeded);

            // After the check, the project's Icon is a stored-icon path, and the file behind it
            // holds the same three bytes as the original.
            string stored = projects.GetById(site.Id).Icon;
            Assert.True(ProjectIconStore.IsStored(stored));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(stored));
            File.Delete(stored);
        }

        [Fact]
        public void DatabaseThatCannotBeOpenedStopsRunAll()
        {
            // A plain file is used as a folder in the database path, so nothing can be created
            // beneath it. RunAll must stop with the database failure message.
            string blocker = Path.Combine(db.Folder, "file");
            File.WriteAllText(blocker, "");
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", Path.Combine(blocker, "data.db"));

            StartupCheckResult result = new StartupSelfCheck().RunAll();

            Assert.False(result.Succeeded);
            Assert.StartsWith("The database could not be opened: ", result.FailureMessage);
        }

        [Fact]
        public void MissingClaudeCliShowsTheInstallHelpAndFails()
        {
            // PATH points only at the temporary database folder, so no claude executable can be
            // found there.
            Environment.SetEnvironmentVariable("PATH", db.Folder);
            StartupCheckResult result;

            // The install help dialog is answered No. The check still fails with the fixed message
            // below.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No)))
            {
                result = new StartupSelfCheck().CheckClaudeCliInstalled();
                Assert.Equal(new[] { "ZaldeRix — Claude Code CLI Required" }, answers.Captions);
            }

            Assert.False(result.Succeeded);
            Assert.Equal("The Claude Code CLI (claude) was not found on the PATH. Install it and start ZaldeRix again.", result.FailureMessage);
        }

        [Fact]
        public void HooksAreRegisteredOnlyWhenTheUserAgrees()
        {
            var check = new StartupSelfCheck();
            // Malformed JSON in Claude's settings makes the check fail with a message naming the
            // file.
            settings.Write("{ not json");
            StartupCheckResult unreadable = check.CheckHooksRegistered();
            Assert.StartsWith("Claude Code's settings file " + settings.FilePath + " could not be read: ", unreadable.FailureMessage);
            settings.Dispose();

            // The first registration prompt is declined and the second accepted. A third call is
            // never prompted because the hooks are already present, so only two captions are
            // recorded.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No), ModalAnswers.Reply(DialogResult.Yes)))
            {
                StartupCheckResult declined = check.CheckHooksRegistered();
                Assert.Equal("ZaldeRix cannot run without its hooks in " + settings.FilePath + ".", declined.FailureMessage);
                // A declined registration must leave no settings file behind.
                Assert.False(File.Exists(settings.FilePath));

                Assert.True(check.CheckHooksRegistered().Succeeded);
                // Calling the check again after a successful registration succeeds without any new
                // dialog.
                Assert.True(check.CheckHooksRegistered().Succeeded);
                Assert.Equal(new[] { "Register Claude Code hooks", "Register Claude Code hooks" }, answers.Captions);
            }

            string relay = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZaldeRix", "HookRelay", "ZaldeRix.HookRelay.exe");
            Assert.Equal(relay, (string)settings.Read()["hooks"]["Stop"][0]["hooks"][0]["command"]);
        }

        [Fact]
        public void RelayIsRewrittenOnlyWhenTheBundledCopyDiffers()
        {
            byte[] bundled = { 1, 2, 3 };

            // A missing deployed copy (null) or one differing in any byte needs an update.
            // Identical bytes do not, so an unchanged relay is not rewritten.
            Assert.True(HookRelayDeployment.NeedsUpdate(bundled, null));
            Assert.True(HookRelayDeployment.NeedsUpdate(bundled, new byte[] { 1, 2, 4 }));
            Assert.False(HookRelayDeployment.NeedsUpdate(bundled, new byte[] { 1, 2, 3 }));
        }
    }
}
