using System.IO;

namespace ZaldeRix.App.Windowing
{
    /// <summary>
    /// Where the files of the running release are kept.
    /// </summary>
    internal static class VersionInfo
    {
        /// <summary>
        /// Folder in which CatalogLoader writes and reads Languages.csv: the data folder itself,
        /// beside the settings file, created when missing. The release is not part of the path:
        /// CatalogLoader stamps <paramref name="fileVersion"/> into the file and rewrites the
        /// file when the stamp differs, so one folder serves every release.
        /// </summary>
        public static string ResolveLanguageFolder(string dataFolder, string fileVersion)
        {
            // CreateDirectory also creates missing parent folders. An existing folder is returned
            // untouched.
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }
            return dataFolder;
        }
    }
}
