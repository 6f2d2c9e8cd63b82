using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Navigation;
using ZaldeRix.App.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>
    /// The main window with a project of its database made active (Program.SetCurrentProject),
    /// whose Path is a temp folder of its own.
    /// </summary>
    internal sealed class ProjectWindow : IDisposable
    {
        /// <summary>
        /// Wraps the main window with a database of its own.
        /// </summary>
        private readonly MainWindow window = new MainWindow();

        public ProjectWindow()
        {
            // The project's folder is created under the database's folder, so each window gets its
            // own.
            Folder = Path.Combine(window.Database.Folder, "site");
            Directory.CreateDirectory(Folder);
            var group = new Group { Id = Guid.NewGuid(), Name = "Work" };
            new GroupRepository(Factory).Insert(group);
            Project = new Project { Id = Guid.NewGuid(), GroupId = group.Id, Name = "Site", Path = Folder };
            new ProjectRepository(Factory).Insert(Project);
            // Makes the project active as the app does. Pump lets the main form react before any
            // test acts.
            Program.SetCurrentProject(Project);
            Ui.Pump();
        }

        public MainForm Form => window.Form;

        public ZaldeRix.Data.SqliteConnectionFactory Factory => window.Database.Factory;

        public Project Project { get; }

        /// <summary>The project's folder.</summary>
        public string Folder { get; }

        /// <summary>The controls of the tabbed documents, in tab order.</summary>
        public List<Control> Documents => Ui.Field<TabbedView>(Form, "tabbedView1").Documents.Select(d => d.Control).ToList();

        /// <summary>The shown dock panels holding a <typeparamref name="T"/>.</summary>
        public List<T> Panels<T>() where T : Control
        {
            // Hidden panels are left out, so a closed panel is not counted.
            return Ui.Field<DockManager>(Form, "dockManager1").Panels
                .Where(p => p.Visibility != DockVisibility.Hidden)
                .SelectMany(p => p.ControlContainer.Controls.OfType<T>())
                .ToList();
        }

        /// <summary>Clicks an element of the side menu, as the mouse would.</summary>
        public void SideMenu(string element)
        {
            var item = Ui.Field<AccordionControlElement>(Form, element);
            // The side menu element's Button is non-public. Clicking it runs the same handler as a
            // mouse click.
            var button = (ToolStripButton)typeof(AccordionControlElement)
                .GetProperty("Button", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
            button.PerformClick();
            Ui.Pump();
        }

        /// <summary>A file of the project's folder, written with <paramref name="text"/>.</summary>
        public string Write(string relativePath, string text)
        {
            string path = Path.Combine(Folder, relativePath);
            // Creates missing subfolders first: "docs/guide.md" creates "docs".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            window.Dispose();
        }
    }
}
