// Part of the stand-in for Microsoft.VisualBasic.FileIO.FileSystem: the recycle bin of this
// desktop, the freedesktop.org home trash ($XDG_DATA_HOME/Trash, else ~/.local/share/Trash).
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
    /// <summary>
    /// Moves a file or folder into the home trash: the item goes to <c>files/</c> under a free
    /// name, and <c>info/&lt;name&gt;.trashinfo</c> records where it came from and when, so
    /// that a file manager can restore it.
    /// </summary>
    internal static class Trash
    {
        /// <summary>
        /// Unlike the Windows Recycle Bin used by Microsoft.VisualBasic, which keeps a bin on each
        /// drive, this always uses the one home trash, so an item on another file system is copied
        /// there and then removed.
        /// </summary>
        public static void Put(string path, bool isDirectory)
        {
            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            string trash = Folder();
            string filesFolder = Path.Combine(trash, "files");
            string infoFolder = Path.Combine(trash, "info");
            Directory.CreateDirectory(filesFolder);
            Directory.CreateDirectory(infoFolder);

            string info = "[Trash Info]\nPath=" + EscapePath(fullPath) + "\nDeletionDate="
                + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "\n";
            string name = Path.GetFileName(fullPath);
            string infoPath;
            string trashedPath;
            for (int number = 1; ; number++)
            {
                string candidate = number == 1 ? name : Path.GetFileNameWithoutExtension(name) + "." + number.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(name);
                infoPath = Path.Combine(infoFolder, candidate + ".trashinfo");
                trashedPath = Path.Combine(filesFolder, candidate);
                if (File.Exists(trashedPath) || Directory.Exists(trashedPath))
                {
                    continue;
                }
                try
                {
                    // Creating the .trashinfo first reserves the name (the spec's atomic step).
                    using (FileStream stream = new FileStream(infoPath, FileMode.CreateNew, FileAccess.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(info);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    break;
                }
                catch (IOException) when (File.Exists(infoPath))
                {
                }
            }

            try
            {
                if (isDirectory)
                {
                    MoveDirectory(fullPath, trashedPath);
                }
                else
                {
                    File.Move(fullPath, trashedPath);
                }
            }
            catch
            {
                File.Delete(infoPath);
                throw;
            }
        }

        private static string Folder()
        {
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(dataHome))
            {
                dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
            }
            return Path.Combine(dataHome, "Trash");
        }

        private static void MoveDirectory(string source, string destination)
        {
            try
            {
                Directory.Move(source, destination);
            }
            catch (IOException)
            {
                // Another file system: copied, then removed.
                FileSystem.CopyTree(source, destination, false);
                Directory.Delete(source, true);
            }
        }

        /// <summary>
        /// The path as the spec stores it: URL-escaped (RFC 2396) UTF-8, '/' kept.
        /// </summary>
        private static string EscapePath(string path)
        {
            StringBuilder text = new StringBuilder();
            foreach (byte value in Encoding.UTF8.GetBytes(path))
            {
                char character = (char)value;
                if ((character >= 'a' && character <= 'z') || (character >= 'A' && character <= 'Z') || (character >= '0' && character <= '9')
                    || "/-_.!~*'()".IndexOf(character) >= 0)
                {
                    text.Append(character);
                }
                else
                {
                    text.Append('%').Append(value.ToString("X2", CultureInfo.InvariantCulture));
                }
            }
            return text.ToString();
        }
    }
}
