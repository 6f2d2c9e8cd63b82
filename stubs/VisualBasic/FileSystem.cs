// Stand-in for Microsoft.VisualBasic.FileIO.FileSystem (Microsoft.VisualBasic.dll), which Mono
// on Debian does not have: the members the Project Explorer calls, doing the real work with
// System.IO. Errors are thrown as exceptions; no dialog is shown. The recycle bin is the
// freedesktop trash (see Trash).
using System;
using System.IO;

namespace Microsoft.VisualBasic.FileIO
{
    /// <summary>
    /// Which dialogs an operation shows. This stand-in shows none: errors are thrown.
    /// </summary>
    public enum UIOption
    {
        OnlyErrorDialogs = 2,
    }

    /// <summary>
    /// Whether a deleted file or folder goes to the recycle bin.
    /// </summary>
    public enum RecycleOption
    {
        SendToRecycleBin = 3,
    }

    /// <summary>
    /// File and folder operations: rename, delete (to the recycle bin), copy and move.
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Gives <paramref name="file"/> the name <paramref name="newName"/> in its own folder.
        /// </summary>
        public static void RenameFile(string file, string newName)
        {
            CheckNewName(newName);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            }
            string target = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), newName);
            CheckFree(target);
            File.Move(file, target);
        }

        /// <summary>
        /// Gives <paramref name="directory"/> the name <paramref name="newName"/> in its parent.
        /// </summary>
        public static void RenameDirectory(string directory, string newName)
        {
            CheckNewName(newName);
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException("Could not find directory '" + directory + "'.");
            }
            string full = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar);
            string target = Path.Combine(Path.GetDirectoryName(full), newName);
            CheckFree(target);
            Directory.Move(full, target);
        }

        /// <summary>
        /// Deletes <paramref name="file"/>, into the recycle bin when <paramref name="recycle"/> says so.
        /// </summary>
        public static void DeleteFile(string file, UIOption showUI, RecycleOption recycle)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            }
            if (recycle == RecycleOption.SendToRecycleBin)
            {
                Trash.Put(file, false);
                return;
            }
            File.Delete(file);
        }

        /// <summary>
        /// Deletes <paramref name="directory"/> with all it holds, into the recycle bin when
        /// <paramref name="recycle"/> says so.
        /// </summary>
        public static void DeleteDirectory(string directory, UIOption showUI, RecycleOption recycle)
        {
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException("Could not find directory '" + directory + "'.");
            }
            if (recycle == RecycleOption.SendToRecycleBin)
            {
                Trash.Put(directory, true);
                return;
            }
            Directory.Delete(directory, true);
        }

        /// <summary>
        /// Copies <paramref name="sourceFileName"/> to <paramref name="destinationFileName"/>,
        /// creating the destination's folder; an existing file is replaced when
        /// <paramref name="overwrite"/>.
        /// </summary>
        public static void CopyFile(string sourceFileName, string destinationFileName, bool overwrite)
        {
            CreateParent(destinationFileName);
            File.Copy(sourceFileName, destinationFileName, overwrite);
        }

        /// <summary>
        /// Moves <paramref name="sourceFileName"/> to <paramref name="destinationFileName"/>,
        /// creating the destination's folder; an existing file is replaced when
        /// <paramref name="overwrite"/>.
        /// </summary>
        public static void MoveFile(string sourceFileName, string destinationFileName, bool overwrite)
        {
            if (!File.Exists(sourceFileName))
            {
                throw new FileNotFoundException("Could not find file '" + sourceFileName + "'.", sourceFileName);
            }
            CreateParent(destinationFileName);
            if (overwrite && File.Exists(destinationFileName))
            {
                File.Delete(destinationFileName);
            }
            File.Move(sourceFileName, destinationFileName);
        }

        /// <summary>
        /// Copies the folder's content into <paramref name="destinationDirectoryName"/> (created
        /// when missing, merged when present); existing files are replaced when
        /// <paramref name="overwrite"/>, otherwise an existing file is an error.
        /// </summary>
        public static void CopyDirectory(string sourceDirectoryName, string destinationDirectoryName, bool overwrite)
        {
            CheckDirectoryPair(sourceDirectoryName, destinationDirectoryName);
            CopyTree(sourceDirectoryName, destinationDirectoryName, overwrite);
        }

        /// <summary>
        /// Moves the folder to <paramref name="destinationDirectoryName"/>; into an existing
        /// folder its content is merged, existing files replaced when <paramref name="overwrite"/>.
        /// </summary>
        public static void MoveDirectory(string sourceDirectoryName, string destinationDirectoryName, bool overwrite)
        {
            CheckDirectoryPair(sourceDirectoryName, destinationDirectoryName);
            if (!Directory.Exists(destinationDirectoryName))
            {
                CreateParent(destinationDirectoryName);
                try
                {
                    Directory.Move(sourceDirectoryName, destinationDirectoryName);
                    return;
                }
                catch (IOException)
                {
                    // Another file system: copied, then removed below.
                }
            }
            CopyTree(sourceDirectoryName, destinationDirectoryName, overwrite);
            Directory.Delete(sourceDirectoryName, true);
        }

        internal static void CopyTree(string source, string destination, bool overwrite)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), overwrite);
            }
            foreach (string directory in Directory.GetDirectories(source))
            {
                CopyTree(directory, Path.Combine(destination, Path.GetFileName(directory)), overwrite);
            }
        }

        private static void CheckNewName(string newName)
        {
            if (string.IsNullOrEmpty(newName) || newName.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) >= 0
                || newName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("The new name must be a name without a path.", "newName");
            }
        }

        private static void CheckFree(string target)
        {
            if (File.Exists(target) || Directory.Exists(target))
            {
                throw new IOException("'" + target + "' already exists.");
            }
        }

        private static void CheckDirectoryPair(string source, string destination)
        {
            if (!Directory.Exists(source))
            {
                throw new DirectoryNotFoundException("Could not find directory '" + source + "'.");
            }
            string from = Path.GetFullPath(source).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string to = Path.GetFullPath(destination).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (to.StartsWith(from, StringComparison.Ordinal))
            {
                throw new InvalidOperationException("The destination folder is the source folder or lies inside it.");
            }
        }

        private static void CreateParent(string path)
        {
            string parent = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(parent))
            {
                Directory.CreateDirectory(parent);
            }
        }
    }
}
