using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>Clicks the main window's menus as a user goes through them: the caption bar, then each drop-down by its text.</summary>
    internal static class Menus
    {
        public static void Click(Form form, params string[] path)
        {
            ToolStripItem item = Item(form, path);
            // Fails with the full menu path named, instead of clicking an item that is disabled.
            Assert.True(item.Enabled, string.Join(" > ", path) + " is disabled");
            item.PerformClick();
            Ui.Pump();
        }

        /// <summary>The texts of the items a menu shows.</summary>
        public static string[] Shown(Form form, params string[] path)
        {
            // The last item on the path must be a drop-down menu, or the cast throws.
            return ((ToolStripMenuItem)Item(form, path)).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        private static ToolStripItem Item(Form form, string[] path)
        {
            // The form must hold exactly one MenuStrip.
            ToolStripItemCollection items = Ui.Descendants(form).OfType<MenuStrip>().Single().Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                // Items are matched by exact text, and the first match wins.
                item = items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
                Assert.True(item != null, "no menu item " + text);
                // A leaf item has no drop-down, so a path that goes on past a leaf fails at its
                // next step.
                items = (item as ToolStripMenuItem)?.DropDownItems;
            }
            return item;
        }
    }

    /// <summary>Groups and projects put in a window's database before it starts; each project has a folder of its own.</summary>
    internal static class Seed
    {
        public static Group Group(TempDatabase db, string name, Group parent = null)
        {
            var group = new Group { Id = Guid.NewGuid(), Name = name, ParentGroupId = parent?.Id };
            new GroupRepository(db.Factory).Insert(group);
            return group;
        }

        public static Project Project(TempDatabase db, Group group, string name, bool favorite = false)
        {
            // The folder is named after the project, so two projects with the same name in one
            // database share a folder.
            string path = Path.Combine(db.Folder, name);
            Directory.CreateDirectory(path);
            var project = new Project { Id = Guid.NewGuid(), GroupId = group.Id, Name = name, Path = path, IsFavorite = favorite, Color = System.Drawing.Color.SteelBlue };
            new ProjectRepository(db.Factory).Insert(project);
            return project;
        }
    }
}
