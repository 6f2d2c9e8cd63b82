using System;
using System.IO;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.ProjectManagement
{
    /// <summary>
    /// Keeps copies of project icons so a project's custom icon is independent of the file the
    /// user originally picked.
    ///
    /// <para>Custom icons are imported by copying the chosen file into a dedicated, per-user app-data
    /// folder under a new filename, so the icon never depends on the original (possibly absolute,
    /// possibly removed-since) path.</para>
    ///
    /// <para>Only files inside the store folder are owned by it; a legacy custom-icon file the user
    /// still references by an absolute path is treated as external and left untouched, both by
    /// importing and by deletion.</para>
    /// </summary>
    public static class ProjectIconStore
    {
        /// <summary>
        /// The per-user folder holding locally cached custom-icon copies. Files are keyed by
        /// originating project Id, so this folder is per-user (not machine-wide) to avoid any
        /// cross-user collisions; a different OS user gets their own independent cache.
        /// </summary>
        public static string StoreFolder
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    AppConstants.DataFolderName,
                    AppConstants.ProjectIconStoreFolderName);
            }
        }

        /// <summary>
        /// True when <paramref name="path"/> already points inside the app-owned store folder, i.e.
        /// it is a copy this store holds. Used to decide whether a stored path still needs
        /// importing and whether it is ours to delete.
        /// </summary>
        public static bool IsStored(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                // Trimming and re-adding the separator makes the prefix match only entries
                // strictly inside the folder. A sibling such as "<store>Old\x.png" does not match,
                // and neither does the store folder itself. The comparison ignores case, as
                // Windows paths do.
                var fullStore = Path.GetFullPath(StoreFolder).TrimEnd(Path.DirectorySeparatorChar);
                var prefix = fullStore + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path)
                    .StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
            }
            catch (ArgumentException)
            {
                // GetFullPath cannot handle characters invalid for a path; such a value cannot be a
                // path in the store folder anyway.
                return false;
            }
        }

        /// <summary>
        /// Copies the chosen custom icon into the per-user store folder under a filename made of the
        /// project Id and a random suffix, keeping the original extension, and returns that path to
        /// persist.
        ///
        /// <para>Returns <paramref name="sourcePath"/> unchanged when it is null/empty (cleared
        /// icon), already lives in the store folder (a local cached copy), or does not exist
        /// (nothing to import).</para>
        /// </summary>
        public static string Import(Guid projectId, string sourcePath)
        {
            // IsStored is checked before File.Exists so that an existing copy is never copied
            // again. A missing source is returned as is, so the persisted value is kept rather
            // than cleared.
            if (string.IsNullOrEmpty(sourcePath) || IsStored(sourcePath) || !File.Exists(sourcePath))
                return sourcePath;

            Directory.CreateDirectory(StoreFolder);

            // The name is 32 hex digits of the project Id, "_", 8 random hex digits, then the
            // source extension, for example "<32 hex>_<8 hex>.png". The random part gives each
            // import its own file. A new pick therefore never overwrites the old copy before the
            // caller deletes it.
            var fileName = projectId.ToString("N") + "_" +
                           Guid.NewGuid().ToString("N").Substring(0, 8) +
                           Path.GetExtension(sourcePath);
            var destPath = Path.Combine(StoreFolder, fileName);
            // With overwrite set to false, a name collision throws IOException instead of
            // replacing an existing copy.
            File.Copy(sourcePath, destPath, false);

            return destPath;
        }

        /// <summary>
        /// Deletes a cached custom-icon copy from the store. Only files under the store folder are
        /// ever removed; a path that does not point into the store (for example a legacy
        /// user-owned original) is ignored, so deletion never destroys a file the user selected
        /// themselves.
        /// </summary>
        public static void DeleteStored(string path)
        {
            if (!IsStored(path)) return;
            // A locked or read-only copy is left on disk rather than making the caller's update or
            // delete fail. A path that no longer exists does not throw.
            try { File.Delete(path); }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
