/*
 * Describes a project and loads its icon image. Gallery icons resolve under the application's
 * Resources/IconGallery folder; any other icon uses Icon as a full path.
 */
using System;
using System.Drawing;
using System.IO;

namespace ZaldeRix.Core.Models
{
    public class Project
    {
        public Guid Id { get; set; }
        public Guid GroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Color Color { get; set; }
        public bool IsFavorite { get; set; }
        public string Path { get; set; }
        public string Icon { get; set; }
        public ProjectIconSource IconSource { get; set; }
        public int ImageListIndex { get; set; }

        /// <summary>
        /// Returns null when Icon is empty or the resolved file is missing. For gallery icons,
        /// "a/b.png" becomes Resources\IconGallery\a\b.png on Windows.
        /// </summary>
        public Image GetImage()
        {
            if (string.IsNullOrEmpty(Icon)) return null;
            string full = Icon;
            if (IconSource == ProjectIconSource.Gallery)
                full = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "IconGallery"), Icon.Replace('/', System.IO.Path.DirectorySeparatorChar));
            return LoadUnlocked(full);
        }

        /// <summary>
        /// Reads the whole file into memory and copies it into a new Bitmap, so the file is never
        /// held open. The returned image also stays valid after the stream is disposed.
        /// </summary>
        public static Image LoadUnlocked(string fullPath)
        {
            if (!File.Exists(fullPath)) return null;
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(fullPath)))
            using (Image image = Image.FromStream(ms))
                return new Bitmap(image);
        }
    }
}
