using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZaldeRix.Core.FileSystem
{
    /// <summary>
    /// Ordering rule for listings that mix folders and files: within each group the entries
    /// are sorted alphabetically, and the folders come before the files. A single source of
    /// truth for both the file tree and the batch file list, so the two panes read the same.
    /// Pure: decides nothing about which entries a pane chooses to show.
    /// </summary>
    public static class FileSystemEntrySorter
    {
        public static IReadOnlyList<string> SortEntries(IEnumerable<string> paths)
        {
            // true sorts above false, so folders come first. Each path costs a disk check, and one
            // that no longer exists sorts with the files. Names compare by file name only,
            // ordinally and ignoring case.
            return paths
                .OrderByDescending(p => Directory.Exists(p))
                .ThenBy(p => Path.GetFileName(p), StringComparer.OrdinalIgnoreCase)
                .ToList();
        }
    }
}
