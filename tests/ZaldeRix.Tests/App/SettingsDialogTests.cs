/*
 * Drives the Settings dialog end to end through the main window. Each test opens Settings from the
 * caption bar menu through InSettings and works its controls by name with the Ui helpers. Any
 * modal windows that appear are answered through Answering, which wraps ModalAnswers and returns
 * their captions so the test can check which windows opened. Saved results are read back with
 * Saved, which runs the window's LoadSettings step and then reads Program.CurrentSettings, so
 * asserts see what reached storage rather than what the controls hold. The tests cover the
 * page-by-page round trip, the shortcuts dialog under Save and Cancel, and the recent-project, tag
 * and prompt-history managers on the data management page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Shortcuts;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>Settings, opened from the caption bar's Settings item, and the dialogs it opens.</summary>
    public class SettingsDialogTests
    {
        /// <summary>Does <paramref name="act"/> while the modal windows it opens get the answers, in order; returns their captions.</summary>
        private static List<string> Answering(Action act, params Action<Form>[] answers)
        {
            // The ModalAnswers scope must span the whole call to act, because the modal windows
            // open and block inside it; each window that appears takes the next answer in order.
            using (var modal = new ModalAnswers(answers))
            {
                act();
                // Captions is read before the scope is disposed, so it lists every modal window
                // act opened, in the order they opened.
                return modal.Captions;
            }
        }

        /// <summary>Opens Settings from the main window and works in it with <paramref name="inSettings"/>.</summary>
        private static void InSettings(MainWindow window, Action<Form> inSettings)
        {
            // Exactly one modal, captioned Settings, must appear; a click that opens nothing, or
            // opens some other window first, fails here instead of silently skipping inSettings.
            Assert.Equal(new[] { "Settings" }, Answering(() => Menus.Click(window.Form, "Settings"), inSettings));
        }

        /// <summary>Brings a page to the front, as a click on its tab does.</summary>
        private static void Page(Form dialog, string page)
        {
            // Setting SelectedPage on tabPane1 switches pages as a tab click does; Pump then runs
            // the messages queued by the switch before the test touches the page's controls.
            Ui.Find<TabPane>(dialog, "tabPane1").SelectedPage = Ui.Find<NavigationPageBase>(dialog, page);
            Ui.Pump();
        }

        /// <summary>
        /// Runs MainWindow.Start with LoadSettings and then reads Program.CurrentSettings, so the
        /// asserts compare against the stored settings and not the dialog's working copy.
        /// </summary>
        private static AppSettings Saved()
        {
            MainWindow.Start("LoadSettings");
            return Program.CurrentSettings();
        }

        /// <summary>
        /// The GridControl must hold exactly one DataGridView child; Single throws on none or
        /// several, so a changed grid layout fails at once.
        /// </summary>
        private static DataGridView Table(Form dialog, string grid) => Ui.Find<GridControl>(dialog, grid).Controls.OfType<DataGridView>().Single();

        /// <summary>What the pages show, page by page.</summary>
        private static string[] Shown(Form dialog)
        {
            // Text reads any control's Text and Check turns a CheckEdit into "on" or "off", so
            // every page value compares as a plain string.
            string Text(string name) => Ui.Find<Control>(dialog, name).Text;
            string Check(string name) => Ui.Find<CheckEdit>(dialog, name).Checked ? "on" : "off";
            // This order fixes the order of the expected array in the first test. Agent models
            // join as Label=Command separated by ';', spin values appear as their decimal text
            // (500 shows as "500"), and explorer columns join as the name plus '+' when checked or
            // '-' when not.
            return new[]
            {
                Text("cboLanguage"), Check("chkSingleInstance"), Text("lblLicenseStatus"),
                string.Join(";", Table(dialog, "gridAgentModels").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value)),
                Text("txtWatchFolder"), Text("txtCustomCommandsPath"), Ui.Find<SpinEdit>(dialog, "txtBufferThreshold").Value.ToString(), Text("cboPromptCopyMode"),
                Check("chkDefaultSkipPermissions"), Check("chkEnableTerminalContextMenu"), Check("chkHideAppWhileCapturing"),
                Check("chkAlertOnTaskCompletion"), Check("chkAlertOnError"), Check("chkAlertOnWaitingForUser"), Ui.Find<SpinEdit>(dialog, "spinAlertThresholdSeconds").Value.ToString(),
                Text("txtWeatherApiKey"), Text("txtWeatherLocation"), Check("chkUseMetric"),
                string.Join(";", Ui.Find<CheckedListBoxControl>(dialog, "chkListExplorerColumns").Items.Select(i => i.Value + (i.CheckState == CheckState.Checked ? "+" : "-"))),
            };
        }

        [Fact]
        public void EveryPageShowsWhatTheSettingsHoldAndSavesWhatItShows()
        {
            // Filled inside the dialog callback and checked only after InSettings returns.
            string[] loaded = null;
            var restartNotice = new List<string>();
            // The callback seeds the database and settings before the window loads them, so the
            // dialog opens already showing these values.
            using (var window = new MainWindow((db, settings) =>
            {
                settings.Language = "es";
                settings.SingleInstanceEnabled = false;
                settings.AgentModels = new List<AgentModelEntry> { new AgentModelEntry { Label = "Opus", Command = "/model opus" } };
                settings.WatchFolderPath = "/tmp/watch";
                settings.BufferToFileThresholdChars = 500;
                settings.PromptHistoryFileCopyMode = PromptHistoryFileCopyMode.ReferenceAndCopy;
                settings.DefaultSkipPermissions = true;
                settings.AlertOnError = true;
                settings.AlertThresholdSeconds = 5;
                settings.WeatherApiKey = "k1";
                settings.WeatherLocation = "Lisbon";
                // Only Size and Owner are stored; the loaded check expects them first and checked,
                // followed by the remaining columns unchecked.
                settings.FileExplorerColumns = new List<string> { "Size", "Owner" };
            }))
            {
                InSettings(window, dialog =>
                {
                    loaded = Shown(dialog);

                    // Index 0 of the language combo saves as "en"; the change from "es" is what
                    // raises the restart notice answered at Save.
                    Ui.Find<ComboBoxEdit>(dialog, "cboLanguage").SelectedIndex = 0;
                    Ui.Find<CheckEdit>(dialog, "chkSingleInstance").Checked = true;
                    Page(dialog, "pageTerminal");
                    // A row is added, then the first row (Opus) is focused and removed, so the
                    // saved list holds only the new row.
                    Ui.Click(dialog, "btnAddAgentModel");
                    Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(dialog, "gridViewAgentModels").FocusedRowHandle = 0;
                    Ui.Click(dialog, "btnRemoveAgentModel");
                    // A whitespace-only watch folder is saved as null, as the WatchFolderPath
                    // check below shows.
                    Ui.Find<TextEdit>(dialog, "txtWatchFolder").Text = " ";
                    Ui.Find<TextEdit>(dialog, "txtCustomCommandsPath").Text = "/srv/commands";
                    Ui.Find<SpinEdit>(dialog, "txtBufferThreshold").Value = 3000;
                    // Index 0 of the copy-mode combo saves as ReferenceOnly.
                    Ui.Find<ComboBoxEdit>(dialog, "cboPromptCopyMode").SelectedIndex = 0;
                    Ui.Find<CheckEdit>(dialog, "chkDefaultSkipPermissions").Checked = false;
                    Ui.Find<CheckEdit>(dialog, "chkHideAppWhileCapturing").Checked = false;
                    Ui.Find<CheckEdit>(dialog, "chkAlertOnWaitingForUser").Checked = true;
                    Ui.Find<SpinEdit>(dialog, "spinAlertThresholdSeconds").Value = 60;
                    Ui.Find<TextEdit>(dialog, "txtWeatherApiKey").Text = "k2";
                    // Spaces are trimmed, including around the comma: " Porto, PT " saves as
                    // "Porto,PT".
                    Ui.Find<TextEdit>(dialog, "txtWeatherLocation").Text = " Porto, PT ";
                    Ui.Find<CheckEdit>(dialog, "chkUseMetric").Checked = false;
                    Page(dialog, "pageProjectExplorer");
                    var columns = Ui.Find<CheckedListBoxControl>(dialog, "chkListExplorerColumns");
                    // Before the move the order is Size, Owner, DateModified, and so on. Selecting
                    // index 2 (DateModified) and moving it up gives Size, DateModified, Owner.
                    // Checking index 1 then turns on DateModified and unchecking index 2 turns off
                    // Owner, which leaves Size and DateModified as the two saved columns.
                    columns.SelectedIndex = 2;
                    Ui.Click(dialog, "btnMoveColumnUp");
                    // Check states are set on the single CheckedListBox inside the DevExpress
                    // control.
                    CheckedListBox shownColumns = columns.Controls.OfType<CheckedListBox>().Single();
                    shownColumns.SetItemChecked(1, true);
                    shownColumns.SetItemChecked(2, false);

                    // Save must raise exactly one modal, answered OK; its caption is kept so the
                    // test can check it was the language restart notice.
                    restartNotice.AddRange(Answering(() => Ui.Click(dialog, "btnSave"), ModalAnswers.Reply(DialogResult.OK)));
                });

                // Fields the seed leaves alone show off for the terminal context menu and for the
                // completion and waiting alerts, and on for hiding while capturing and for metric
                // units; the empty custom commands path shows as "".
                Assert.Equal(new[]
                {
                    "Spanish", "off", "Unlicensed", "Opus=/model opus", "/tmp/watch", "", "500", "Reference and Copy",
                    "on", "off", "on", "off", "on", "off", "5", "k1", "Lisbon", "on",
                    "Size+;Owner+;DateModified-;TypeName-;DateCreated-;Attributes-",
                }, loaded);
                Assert.Equal(new[] { "Language changed" }, restartNotice);

                // Reloaded from storage, so each field below reflects one change made in the
                // dialog.
                AppSettings saved = Saved();
                Assert.Equal("en", saved.Language);
                Assert.True(saved.SingleInstanceEnabled);
                // The added row saves with Label New and Command "/model ", trailing space
                // included.
                Assert.Equal("New=/model ", string.Join(";", saved.AgentModels.Select(m => m.Label + "=" + m.Command)));
                Assert.Null(saved.WatchFolderPath);
                Assert.Equal("/srv/commands", saved.CustomCommandsDirectoryPath);
                Assert.Equal(3000, saved.BufferToFileThresholdChars);
                Assert.Equal(PromptHistoryFileCopyMode.ReferenceOnly, saved.PromptHistoryFileCopyMode);
                // EnableTerminalContextMenu was never touched and stays false; the other two were
                // switched off in the dialog.
                Assert.Equal((false, false, false), (saved.DefaultSkipPermissions, saved.EnableTerminalContextMenu, saved.HideAppWhileCapturingScreenshot));
                // AlertOnError keeps its seeded true and completion stays false, while
                // waiting-for-user and the 60-second threshold come from the dialog.
                Assert.Equal((false, true, true, 60), (saved.AlertOnTaskCompletion, saved.AlertOnError, saved.AlertOnWaitingForUser, saved.AlertThresholdSeconds));
                Assert.Equal(("k2", "Porto,PT", false), (saved.WeatherApiKey, saved.WeatherLocation, saved.UseMetricSystem));
                // Only the checked columns are saved, in list order after the move.
                Assert.Equal(new[] { "Size", "DateModified" }, saved.FileExplorerColumns);
            }
        }

        [Fact]
        public void ShortcutsChangedInTheirDialogAreSavedWithTheSettingsAndDroppedOnCancel()
        {
            using (var window = new MainWindow())
            {
                // Edit opens Settings and then, from the terminal page, the Shortcuts dialog.
                // There it clears Send with Backspace, unticks in-terminal-pane and confirms with
                // OK, then closes Settings with the given button. The shortcut edits are expected
                // to reach storage only through Settings' Save.
                void Edit(string closeWith) => InSettings(window, dialog =>
                {
                    Page(dialog, "pageTerminal");
                    Answering(() => Ui.Click(dialog, "btnShortcuts"), shortcuts =>
                    {
                        // Key events go to the TextBox inside the TextEdit, where a real keystroke
                        // would land.
                        Control send = Ui.Find<TextEdit>(shortcuts, "txtSend").Controls.OfType<TextBox>().Single();
                        // These handlers are protected on Control, so they are invoked by
                        // reflection in the order a key press raises them; PreviewKeyDown needs
                        // its own args type.
                        foreach (string step in new[] { "OnPreviewKeyDown", "OnKeyDown", "OnKeyUp" })
                        {
                            object args = step == "OnPreviewKeyDown" ? (object)new PreviewKeyDownEventArgs(Keys.Back) : new KeyEventArgs(Keys.Back);
                            typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(send, new[] { args });
                        }
                        Ui.Find<CheckEdit>(shortcuts, "chkInTerminalPane").Checked = false;
                        Ui.Click(shortcuts, "btnOk");
                    });
                    Ui.Click(dialog, closeWith);
                });

                // After Cancel nothing reaches storage: the shortcut list stays empty and the pane
                // flag stays true.
                Edit("btnCancel");
                Assert.Empty(Saved().TerminalShortcuts);
                Assert.True(Saved().TerminalShortcutsInTerminalPane);

                // After Save, Send resolves to no key while AttachFile still resolves to one, and
                // the pane flag is false.
                Edit("btnSave");
                AppSettings saved = Saved();
                Assert.Null(TerminalShortcutResolver.Resolve(saved.TerminalShortcuts)[EnhancedTerminalAction.Send]);
                Assert.NotNull(TerminalShortcutResolver.Resolve(saved.TerminalShortcuts)[EnhancedTerminalAction.AttachFile]);
                Assert.False(saved.TerminalShortcutsInTerminalPane);
            }
        }

        [Fact]
        public void ManageRecentProjectsRemovesOneOrAllRecentsAndTheMenuFollows()
        {
            Project alpha = null, beta = null;
            Guid gone = Guid.NewGuid();
            using (var window = new MainWindow((db, settings) =>
            {
                Group work = Seed.Group(db, "Work");
                alpha = Seed.Project(db, work, "Alpha");
                beta = Seed.Project(db, work, "Beta");
                // gone is a fresh Guid with no project behind it, so the recents list holds an
                // entry that matches nothing.
                settings.RecentProjectIds.AddRange(new[] { alpha.Id, beta.Id, gone });
            }))
            {
                List<string> opened = null;
                var asked = new List<string>();
                List<Guid> afterRemove = null;
                InSettings(window, dialog =>
                {
                    Page(dialog, "pageDataManagement");
                    opened = Answering(() => Ui.Click(dialog, "btnManageRecentProjects"), recents =>
                    {
                        var list = Ui.Find<ListBox>(recents, "lstRecentProjects");
                        // The click lands 16 pixels in from the right edge of row 1 (Beta), at
                        // mid-height; the MouseUp handler is invoked directly with these
                        // coordinates, and the single confirmation is answered Yes.
                        System.Drawing.Rectangle row = list.GetItemRectangle(1);
                        var onCross = new MouseEventArgs(MouseButtons.Left, 1, row.Right - 16, row.Top + row.Height / 2, 0);
                        asked.AddRange(Answering(() => Ui.Invoke(recents, "lstRecentProjects_MouseUp", list, onCross), ModalAnswers.Reply(DialogResult.Yes)));
                        // Read straight after the single removal: Beta is gone and the rest keep
                        // their order, giving alpha then gone.
                        afterRemove = Program.CurrentSettings().RecentProjectIds.ToList();
                        // Clear All asks once more; the Yes answer empties the list.
                        asked.AddRange(Answering(() => Ui.Click(recents, "btnClearAll"), ModalAnswers.Reply(DialogResult.Yes)));
                        Ui.Click(recents, "btnClose");
                    });
                    // Settings is closed with Cancel, yet the asserts below show the removals
                    // persisted anyway.
                    Ui.Click(dialog, "btnCancel");
                });

                Assert.Equal(new[] { "Manage Recent Projects" }, opened);
                Assert.Equal(new[] { "Remove Recent Project", "Clear All" }, asked);
                Assert.Equal(new[] { alpha.Id, gone }, afterRemove);
                Assert.Empty(Saved().RecentProjectIds);
                // The main menu's Recent Projects submenu follows the change and lists nothing.
                Assert.Empty(Menus.Shown(window.Form, "Favorite / Recent Projects", "Recent Projects"));
            }
        }

        [Fact]
        public void ManageTagsDeletesATag()
        {
            // GetOrCreate seeds the single tag urgent, so the manager has exactly one tag to
            // delete.
            using (var window = new MainWindow((db, settings) => new TagRepository(db.Factory).GetOrCreate("urgent")))
            {
                List<string> opened = null;
                var asked = new List<string>();
                InSettings(window, dialog =>
                {
                    Page(dialog, "pageDataManagement");
                    opened = Answering(() => Ui.Click(dialog, "btnManageTags"), tags =>
                    {
                        // Delete asks for confirmation once; after Yes, the repository is empty
                        // even though Settings is then cancelled.
                        asked.AddRange(Answering(() => Ui.Click(tags, "btnDeleteTag"), ModalAnswers.Reply(DialogResult.Yes)));
                        Ui.Click(tags, "btnClose");
                    });
                    Ui.Click(dialog, "btnCancel");
                });

                Assert.Equal(new[] { "Manage Tags" }, opened);
                Assert.Equal(new[] { "Delete Tag" }, asked);
                Assert.Empty(new TagRepository(window.Database.Factory).GetAll());
            }
        }

        [Fact]
        public void ManagePromptHistoryDeletesTheTickedEntriesWithTheirFiles()
        {
            var entries = new List<PromptHistoryEntry>();
            using (var window = new MainWindow((db, settings) =>
            {
                var history = new PromptHistoryRepository(db.Factory);
                // Three entries with SentAt minutes 0, 1 and 2, each given its own files folder
                // named by its Id.
                for (int i = 0; i < 3; i++)
                {
                    var entry = new PromptHistoryEntry
                    {
                        Id = Guid.NewGuid(), ProjectId = Guid.NewGuid(), PromptText = "prompt " + i, Source = PromptSource.Send,
                        SentAt = new DateTime(2026, 5, 10, 9, i, 0, DateTimeKind.Utc),
                    };
                    history.Insert(entry);
                    entries.Add(entry);
                    // The folder exists so the test can later check which folders deletion
                    // removed.
                    Directory.CreateDirectory(Files(entry));
                }
            }))
            {
                List<string> opened = null;
                var asked = new List<string>();
                InSettings(window, dialog =>
                {
                    Page(dialog, "pageDataManagement");
                    opened = Answering(() => Ui.Click(dialog, "btnManagePromptHistory"), manage =>
                    {
                        DataGridView table = Table(manage, "gridPromptHistory");
                        // Whether the grid lists the entries oldest or newest first, row 1 is
                        // prompt 1, so ticking rows 0 and 2 in the first, checkbox column leaves
                        // only prompt 1.
                        foreach (int row in new[] { 0, 2 })
                            table.Rows[row].Cells[0].Value = true;
                        // Answering No keeps all three rows, recorded as "3"; answering Yes then
                        // deletes the two ticked rows, leaving "1".
                        asked.AddRange(Answering(() => Ui.Click(manage, "btnDeleteSelected"), ModalAnswers.Reply(DialogResult.No)));
                        asked.Add(table.RowCount.ToString());
                        asked.AddRange(Answering(() => Ui.Click(manage, "btnDeleteSelected"), ModalAnswers.Reply(DialogResult.Yes)));
                        asked.Add(table.RowCount.ToString());
                        Ui.Click(manage, "btnClose");
                    });
                    Ui.Click(dialog, "btnCancel");
                });

                Assert.Equal(new[] { "Manage Prompt History" }, opened);
                Assert.Equal(new[] { "Delete Selected", "3", "Delete Selected", "1" }, asked);
                Assert.Equal(new[] { "prompt 1" }, new PromptHistoryRepository(window.Database.Factory).Search().Select(e => e.PromptText));
                // Deleting an entry also removes its files folder, so only the middle entry's
                // folder remains.
                Assert.Equal(new[] { false, true, false }, entries.Select(e => Directory.Exists(Files(e))));
            }
        }

        /// <summary>
        /// The folder path is the data folder, then PromptHistoryFiles, then the entry Id; it is
        /// used both to create the folders and to check them.
        /// </summary>
        private static string Files(PromptHistoryEntry entry) => Path.Combine(Program.DataFolder(), "PromptHistoryFiles", entry.Id.ToString());
    }
}
