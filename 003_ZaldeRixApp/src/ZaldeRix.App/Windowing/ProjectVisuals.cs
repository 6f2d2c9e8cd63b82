using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZaldeRix.Core.Models;
using ZaldeRix.App.Forms.ProjectManager;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraTab;

namespace ZaldeRix.App.Windowing
{
    /// <summary>
    /// Builds tab colors and tooltips for project documents.
    /// </summary>
    internal static class ProjectVisuals
    {
        private const int SuperToolTipIconSize = 32; // Size for project icon in tooltips

        /// <summary>
        /// Applies color and tooltip to a DocumentTabPage document
        /// </summary>
        public static void ApplyTabColor(Document document, Project project, string projectType)
        {
            document.Appearance.Header.BackColor = project.Color;
            // A new tooltip is built on every call.
            document.SuperTip = BuildProjectTooltip(project, projectType);
        }

        /// <summary>
        /// Creates a SuperToolTip for a project with all its details
        /// </summary>
        public static SuperToolTip BuildProjectTooltip(Project project, string projectType)
        {
            var superTip = new SuperToolTip();
            var titleItem = new ToolTipTitleItem { Text = project.Name };

            // Use helper method for icon
            var icon = LoadProjectIcon(project);
            if (icon != null)
            {
                // Scaled into a 32x32 square.
                titleItem.ImageOptions.Image = CreateThumbnail(icon, SuperToolTipIconSize);
            }

            var favoriteItem = new ToolTipItem { Text = "⭐ Favorite Project" };
            var typeItem = new ToolTipItem { Text = projectType };
            var categoryItem = new ToolTipItem { Text = "Category:" };
            var descriptionItem = new ToolTipItem { Text = project.Description ?? string.Empty };
            var pathItem = new ToolTipItem { Text = "Path: " + project.Path };

            superTip.Items.Add(titleItem);
            // The favorite line appears only for favorites, directly under the title.
            if (project.IsFavorite)
            {
                superTip.Items.Add(favoriteItem);
            }
            superTip.Items.Add(typeItem);
            superTip.Items.Add(new ToolTipSeparatorItem());
            superTip.Items.Add(categoryItem);
            superTip.Items.Add(descriptionItem);
            superTip.Items.Add(pathItem);
            superTip.Items.Add(new ToolTipSeparatorItem());

            // Remove the padding around the tooltip drawing
            superTip.Padding = new System.Windows.Forms.Padding(0);

            // Add a wide colored box at the bottom (spanning the whole tooltip width)
            var colorBoxItem = new ToolTipItem();
            // A full-width strip as tall as the icon size, placed last, below the second
            // separator.
            colorBoxItem.ImageOptions.Image = CreateColorBox(project.Color, superTip.MaxWidth, SuperToolTipIconSize);
            superTip.Items.Add(colorBoxItem);

            return superTip;
        }

        /// <summary>
        /// Creates a color box image with custom width for the tooltip
        /// </summary>
        private static System.Drawing.Image CreateColorBox(System.Drawing.Color color, int width, int height)
        {
            // The caller owns the returned bitmap.
            var bitmap = new System.Drawing.Bitmap(width, height);
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
            using (var brush = new System.Drawing.SolidBrush(color))
            {
                g.FillRectangle(brush, 0, 0, width, height);
                using (var pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(64, System.Drawing.Color.Black)))
                {
                    // Width-1 and height-1 keep the right and bottom edges inside the bitmap.
                    // Black at alpha 64 gives a faint outline.
                    g.DrawRectangle(pen, 0, 0, width - 1, height - 1);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Gets the project icon image from file
        /// </summary>
        internal static System.Drawing.Image LoadProjectIcon(Project project)
        {
            // Null or empty Icon means no image; callers skip the icon.
            if (string.IsNullOrEmpty(project.Icon))
            {
                return null;
            }

            // Gallery icons are resolved through IconGalleryCatalog; any other source is loaded as
            // a file path as given.
            if (project.IconSource == ProjectIconSource.Gallery)
            {
                return Project.LoadUnlocked(IconGalleryCatalog.ResolveFullPath(project.Icon));
            }

            return Project.LoadUnlocked(project.Icon);
        }

        /// <summary>
        /// Resizes an image to fit within specified dimensions while maintaining aspect ratio
        /// </summary>
        internal static System.Drawing.Image CreateThumbnail(System.Drawing.Image image, int size)
        {
            var bitmap = new System.Drawing.Bitmap(size, size);
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // The letterbox margins left by fitting stay transparent.
                g.Clear(System.Drawing.Color.Transparent);

                // Calculate scaling to fit image in square while maintaining aspect ratio
                float scale = Math.Min((float)size / image.Width, (float)size / image.Height);
                int scaledWidth = (int)(image.Width * scale);
                int scaledHeight = (int)(image.Height * scale);

                // Center the image
                int x = (size - scaledWidth) / 2;
                int y = (size - scaledHeight) / 2;

                g.DrawImage(image, x, y, scaledWidth, scaledHeight);
            }
            return bitmap;
        }
    }
}
