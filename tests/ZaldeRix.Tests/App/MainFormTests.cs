/*
 * Tests the main window as MainWindow starts it, on a temp database and with its settings file
 * deleted first. The tests cover the opening Speed Dial tab and status bar, and choosing the
 * active project from All Projects, Favorites or Recents. They also cover the ten-entry recents
 * list, deleting a project in the Project Manager, keeping the skin and palette, and Exit. Private
 * controls are reached by field name through Ui.Field. Saved settings are re-read by rerunning
 * Program's LoadSettings step, so the checks see what the form stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using RentelioToolbox.LicenseClient;
using Xunit;
using ZaldeRix.App.Forms;
using ZaldeRix.App.Forms.SpeedDial;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Tests.App
{
    public class MainFormTests
    {
        /// <summary>
        /// Single fails unless the client panel holds exactly one TabControl.
        /// </summary>
        internal static TabControl Documents(Form form) => Ui.Field<Control>(form, "pnlClientArea").Controls.OfType<TabControl>().Single();

        /// <summary>
        /// One caption holds the whole status line: version, licence and active project.
        /// </summary>
        private static string Status(Form form) => Ui.Field<BarStaticItem>(form, "txtActiveProject").Caption;

        private static string[] RecentsMenu(Form form) => Menus.Shown(form, "Favorite / Recent Projects", "Recent Projects");

        /// <summary>
        /// Reruns LoadSettings before reading, so the list reflects the settings as saved.
        /// </summary>
        private static List<Guid> SavedRecents()
        {
            MainWindow.Start("LoadSettings");
            return Program.CurrentSettings().RecentProjectIds;
        }

        [Fact]
        public void OpensOnTheSpeedDialWithTheVersionLicenceAndActiveProjectInTheStatusBar()
        {
            using (var window = new MainWindow())
            {
                TabControl documents = Documents(window.Form);
                Assert.Equal(new[] { "Speed Dial" }, documents.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.IsType<SpeedDialDocument>(Assert.Single(documents.SelectedTab.Controls.Cast<Control>()));

                string version = FileVersionInfo.GetVersionInfo(typeof(MainForm).Assembly.Location).FileVersion;
                // The same version that LanguageTests passes to CatalogLoader.
                Assert.Equal("2.1.0.0", version);
                Assert.NotEqual(string.Empty, LicenseGate.StatusText);
                Assert.Equal("ZaldeRix " + version + " | " + LicenseGate.StatusText + " | Active Project: (none)", Status(window.Form));
                Assert.Equal("ZaldeRix", window.Form.Text);
            }
        }

        [Fact]
        public void AProjectChosenInAllProjectsFavoritesOrRecentsBecomesTheActiveOne()
        {
            Project alpha = null, beta = null;
            using (var window = new MainWindow((db, settings) =>
            {
                Group work = Seed.Group(db, "Work");
                alpha = Seed.Project(db, work, "Alpha");
                // Beta sits in Clients under Work and is a favourite, so Work's menu lists the
                // Clients subgroup before Alpha.
                beta = Seed.Project(db, Seed.Group(db, "Clients", work), "Beta", favorite: true);
            }))
            {
                Form form = window.Form;
                // Project Notes stays disabled until a project is active.
                Assert.False(Ui.Field<AccordionControlElement>(form, "navProjectNotes").Enabled);
                Assert.Equal(new[] { "Clients", "Alpha" }, Menus.Shown(form, "All Projects", "Work"));

                Menus.Click(form, "All Projects", "Work", "Alpha");
                // Choosing a project adds ": name" to the title and to the status line.
                Assert.Equal("ZaldeRix: Alpha", form.Text);
                Assert.EndsWith(" | Active Project: Alpha", Status(form));
                Assert.True(Ui.Field<AccordionControlElement>(form, "navProjectNotes").Enabled);

                Menus.Click(form, "Favorite / Recent Projects", "Favorite Projects", "Beta");
                Assert.Equal("ZaldeRix: Beta", form.Text);
                // Recents list the latest first, so Beta comes before Alpha.
                Assert.Equal(new[] { "Beta", "Alpha" }, RecentsMenu(form));

                // Choosing Alpha from Recents moves it back to the front, and the saved ids follow
                // the same order.
                Menus.Click(form, "Favorite / Recent Projects", "Recent Projects", "Alpha");
                Assert.Equal("ZaldeRix: Alpha", form.Text);
                Assert.EndsWith(" | Active Project: Alpha", Status(form));
                Assert.Equal(new[] { "Alpha", "Beta" }, RecentsMenu(form));
                Assert.Equal(new[] { alpha.Id, beta.Id }, SavedRecents());
            }
        }

        [Fact]
        public void TheRecentsHoldTheTenLatestAndTheMenuSkipsProjectsThatAreGone()
        {
            var projects = new List<Project>();
            Guid gone = Guid.NewGuid();
            using (var window = new MainWindow((db, settings) =>
            {
                Group group = Seed.Group(db, "All");
                for (int i = 0; i < 10; i++)
                    projects.Add(Seed.Project(db, group, "P" + i));
                // Ten saved ids: one with no project first, then P0 to P8.
                settings.RecentProjectIds = new[] { gone }.Concat(projects.Take(9).Select(p => p.Id)).ToList();
            }))
            {
                // The menu skips the missing id and shows nine names.
                Assert.Equal(projects.Take(9).Select(p => p.Name), RecentsMenu(window.Form));

                Menus.Click(window.Form, "All Projects", "All", "P9");
                // Opening P9 puts it first and drops the oldest, P8, keeping ten: [P9, gone,
                // P0..P7]. The missing id stays saved; only the menu leaves it out.
                Assert.Equal(new[] { projects[9].Id, gone }.Concat(projects.Take(8).Select(p => p.Id)), SavedRecents());
                Assert.Equal(new[] { "P9" }.Concat(projects.Take(8).Select(p => p.Name)), RecentsMenu(window.Form));
            }
        }

        [Fact]
        public void DeletingAProjectInTheProjectManagerClosesItsPanelsAndDropsItFromTheRecents()
        {
            Project alpha = null, beta = null;
            using (var window = new MainWindow((db, settings) =>
            {
                Group work = Seed.Group(db, "Work");
                alpha = Seed.Project(db, work, "Alpha");
                beta = Seed.Project(db, work, "Beta");
            }))
            {
                MainForm form = window.Form;
                Menus.Click(form, "All Projects", "Work", "Beta");
                // The side-menu handlers are called directly by name, since they are not menu
                // strip items.
                Ui.Invoke(form, "navProjectNotes_Click", null, EventArgs.Empty);
                Menus.Click(form, "All Projects", "Work", "Alpha");
                Ui.Invoke(form, "navProjectNotes_Click", null, EventArgs.Empty);
                Ui.Invoke(form, "navPromptsHistoric_Click", null, EventArgs.Empty);
                // Panels are titled by kind and project, in the order they were opened.
                Assert.Equal(new[] { "Project Notes: Beta", "Project Notes: Alpha", "Prompt History: Alpha" }, OpenPanels(form));

                var confirmations = new List<string>();
                // The outer answer drives the Project Manager. A nested answer says Yes to the
                // delete confirmation while the manager is still open, and then the manager is
                // closed.
                using (var answers = new ModalAnswers(manager =>
                {
                    var tree = Ui.Find<TreeList>(manager, "treeGroups");
                    // Project nodes carry their Project in Tag and sit under group nodes, so every
                    // level is searched.
                    tree.FocusedNode = Flatten(tree.Nodes.Cast<TreeListNode>()).First(n => n.Tag is Project p && p.Id == alpha.Id);
                    using (var confirm = new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
                    {
                        Ui.Click(manager, "btnDeleteNode");
                        confirmations.AddRange(confirm.Captions);
                    }
                    Ui.Click(manager, "btnClose");
                }))
                {
                    Ui.Invoke(form, "navProjectManager_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "Project Manager" }, answers.Captions);
                }
                Assert.Equal(new[] { "Confirm Delete" }, confirmations);

                // Deleting Alpha, the active project, closes both its panels, removes it from the
                // recents and the menus, and clears the title back to "ZaldeRix".
                Assert.Equal(new[] { "Project Notes: Beta" }, OpenPanels(form));
                Assert.Equal(new[] { beta.Id }, SavedRecents());
                Assert.Equal(new[] { "Beta" }, RecentsMenu(form));
                Assert.Equal(new[] { "Beta" }, Menus.Shown(form, "All Projects", "Work"));
                Assert.Equal("ZaldeRix", form.Text);
            }
        }

        private static IEnumerable<TreeListNode> Flatten(IEnumerable<TreeListNode> nodes)
        {
            // Depth-first, each node before its children.
            return nodes.SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes.Cast<TreeListNode>())));
        }

        private static string[] OpenPanels(MainForm form)
        {
            // Hidden panels count as closed.
            return Ui.Field<DockManager>(form, "dockManager1").Panels
                .Where(p => p.Visibility != DockVisibility.Hidden).Select(p => p.Text).ToArray();
        }

        [Fact]
        public void TheSkinAndPaletteChosenAreKeptInTheSettings()
        {
            using (var window = new MainWindow())
            {
                try
                {
                    Menus.Click(window.Form, "Skin", "The Bezier");
                    Menus.Click(window.Form, "Palette", "Calmness");
                    // Both choices are expected to survive a reload of the settings.
                    MainWindow.Start("LoadSettings");
                    Assert.Equal(("The Bezier", "Calmness"), (Program.CurrentSettings().Style, Program.CurrentSettings().Palette));
                }
                finally
                {
                    // Resets the skin in finally so later tests do not run under "The Bezier".
                    UserLookAndFeel.Default.SetSkinStyle("Basic");
                }
            }
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            using (var window = new MainWindow())
            {
                // Exit is expected to dispose the form; MainWindow.Dispose then skips Close
                // because IsDisposed is already true.
                Menus.Click(window.Form, "File", "Exit");
                Assert.True(window.Form.IsDisposed);
                Assert.DoesNotContain(window.Form, Application.OpenForms.Cast<Form>());
            }
        }
    }
}
