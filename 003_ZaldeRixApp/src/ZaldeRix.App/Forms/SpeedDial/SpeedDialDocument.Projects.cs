/*
 * Builds the clickable project tiles for the recent and favorite lists and handles clicks on them.
 * Recent tiles follow the id order saved in the settings, while favorites come from the repository
 * filtered by the favorite flag. Both lists go through CreateProjectTile, which checks once
 * whether the project folder exists and styles the tile to match. A click on an existing project
 * makes it current; a click on a missing one asks whether to drop it from both lists and then
 * rebuilds them.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Helpers;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.SpeedDial
{
    public partial class SpeedDialDocument
    {
        /// <summary>
        /// Background for tiles whose project folder no longer exists; always paired with white
        /// text.
        /// </summary>
        private static readonly Color DeadTileColor = Color.FromArgb(120, 60, 60);

        /// <summary>
        /// Tiles follow the id order stored in settings. Ids with no matching project are skipped
        /// but stay in the settings list, and a repeated id yields a repeated tile.
        /// </summary>
        private void LoadRecentProjects()
        {
            flowRecents.Controls.Clear();
            var settings = Program.CurrentSettings();

            foreach (var projectId in settings.RecentProjectIds)
            {
                var project = _projectRepository.GetById(projectId);
                if (project != null)
                    flowRecents.Controls.Add(CreateProjectTile(project));
            }
        }

        /// <summary>
        /// Filters the full project list in memory by the favorite flag, keeping repository order.
        /// </summary>
        private void LoadFavoriteProjects()
        {
            flowFavorites.Controls.Clear();
            var allProjects = _projectRepository.GetAll();

            foreach (var project in allProjects.Where(p => p.IsFavorite))
                flowFavorites.Controls.Add(CreateProjectTile(project));
        }

        /// <summary>
        /// Folder existence is checked once here and captured by the click handler, so a tile keeps
        /// that state until the lists are rebuilt.
        /// </summary>
        private SimpleButton CreateProjectTile(Core.Models.Project project)
        {
            var projectExists = Directory.Exists(project.Path);

            // A missing folder is flagged by appending " !!!" to the name. The image stays at the
            // left unless an icon loads below.
            var tile = new SimpleButton
            {
                Text = projectExists ? project.Name : project.Name + " !!!",
                Tag = project,
                Size = new Size(160, 100),
                ImageOptions = { Location = ImageLocation.MiddleLeft },
                Margin = new Padding(8),
                Padding = new Padding(5),
                AllowHtmlDraw = DefaultBoolean.True
            };

            tile.Appearance.Font = new Font("Segoe UI", 9f);
            tile.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            tile.Appearance.TextOptions.VAlignment = VertAlignment.Bottom;
            tile.Appearance.TextOptions.WordWrap = WordWrap.Wrap;

            if (projectExists)
            {
                var iconImage = ProjectVisuals.LoadProjectIcon(project);
                if (iconImage != null)
                {
                    // With an icon, the thumbnail is scaled to TileIconSize and moved above the
                    // bottom-aligned, wrapped name.
                    tile.ImageOptions.Image = ProjectVisuals.CreateThumbnail(iconImage, TileIconSize);
                    tile.ImageOptions.Location = ImageLocation.TopCenter;
                }

                tile.Appearance.BackColor = project.Color;
                tile.Appearance.Options.UseBackColor = true;
                // Text color is derived from the project's own color so the name stays readable
                // against it.
                tile.Appearance.ForeColor = ColorContrastHelper.GetContrastingTextColor(project.Color);
                tile.Appearance.Options.UseForeColor = true;
            }
            else
            {
                tile.Appearance.BackColor = DeadTileColor;
                tile.Appearance.Options.UseBackColor = true;
                tile.Appearance.ForeColor = Color.White;
                tile.Appearance.Options.UseForeColor = true;
            }

            tile.SuperTip = BuildProjectToolTip(project);

            // Existing projects become current; missing ones go to the removal prompt instead.
            tile.Click += (s, e) =>
            {
                if (projectExists)
                {
                    Program.SetCurrentProject(project);
                    return;
                }

                HandleDeadProjectClick(project);
            };

            return tile;
        }

        private void HandleDeadProjectClick(Core.Models.Project project)
        {
            var result = XtraMessageBox.Show(
                this,
                Localizer2.GetString("SpeedDialDocument.msg.DeadProjectBody", "This project's folder no longer exists. Remove it from Recent/Favorites?"),
                Localizer2.GetString("SpeedDialDocument.msg.DeadProjectTitle", "Project Not Found"),
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning);

            // Any answer other than Yes leaves settings and projects untouched.
            if (result != System.Windows.Forms.DialogResult.Yes)
                return;

            var settings = Program.CurrentSettings();
            // Removes every occurrence of the id, so duplicate entries are cleared too.
            settings.RecentProjectIds.RemoveAll(id => id == project.Id);

            // Only a favorite needs a repository write. The flag is cleared on the passed object
            // and then persisted.
            if (project.IsFavorite)
            {
                project.IsFavorite = false;
                _projectRepository.Update(project);
            }

            Program.SaveSettings(settings);

            // Both lists are rebuilt so the dead tile disappears from whichever list showed it.
            LoadRecentProjects();
            LoadFavoriteProjects();
        }

        private static DevExpress.Utils.SuperToolTip BuildProjectToolTip(Core.Models.Project project)
        {
            var superTip = new DevExpress.Utils.SuperToolTip();

            var title = new DevExpress.Utils.ToolTipTitleItem { Text = project.Name };
            // HTML is enabled so the <b> markup in the localized templates renders bold.
            var groupLine = new DevExpress.Utils.ToolTipItem
            {
                AllowHtmlText = DevExpress.Utils.DefaultBoolean.True,
                Text = Localizer2.GetString("SpeedDialDocument.tip.Group", "Group: <b>{0}</b>", BuildGroupPath(project))
            };
            var pathLine = new DevExpress.Utils.ToolTipItem
            {
                AllowHtmlText = DevExpress.Utils.DefaultBoolean.True,
                Text = Localizer2.GetString("SpeedDialDocument.tip.Path", "Path: <b>{0}</b>", project.Path)
            };

            superTip.Items.Add(title);
            superTip.Items.Add(new DevExpress.Utils.ToolTipSeparatorItem());
            superTip.Items.Add(groupLine);
            superTip.Items.Add(pathLine);

            return superTip;
        }

        /// <summary>
        /// Creates a throwaway ProjectManagerService with only the group and project repositories,
        /// passing null for its other four arguments. It is used solely for BuildGroupPath on the
        /// project's GroupId and runs once per tile as the tooltips are built.
        /// </summary>
        private static string BuildGroupPath(Core.Models.Project project)
        {
            var connectionFactory = SqliteConnectionFactory.CreateDefault();
            var service = new ProjectManagerService(
                new GroupRepository(connectionFactory),
                new ProjectRepository(connectionFactory),
                null,
                null,
                null,
                null);
            return service.BuildGroupPath(project.GroupId);
        }
    }
}
