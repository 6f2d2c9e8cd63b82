using System;

namespace ZaldeRix.Core.Localization
{
    /// <summary>
    /// Decides when the language file on disk gives way to the shipped master, and stamps files
    /// with the app version.
    /// </summary>
    public static class LanguageFilePolicy
    {
        private const string VersionStampPrefix = "#version=";

        /// <summary>
        /// Decides what to do with the language file found on disk. The default is to keep it.
        /// A file is replaced when a refresh is forced, when it is missing or not valid at
        /// all, or when the "#version=" stamp shows it came from a different release than the
        /// running app.
        /// </summary>
        public static LanguageFileAction Decide(string diskContent, string appVersion, bool forceRefresh)
        {
            if (forceRefresh || diskContent == null)
                return LanguageFileAction.RefreshFromMaster;
            LanguageCatalog parsed;
            string reason;
            // Only whether the file parses matters; the parsed catalog and the reason are
            // discarded.
            if (!LanguageCatalog.TryParse(diskContent, out parsed, out reason))
                return LanguageFileAction.RefreshFromMaster;
            // The stamp must equal the app version exactly (ordinal). A file without a stamp reads
            // as null, so it is refreshed whenever appVersion is non-null.
            if (!string.Equals(ReadVersionStamp(diskContent), appVersion, StringComparison.Ordinal))
                return LanguageFileAction.RefreshFromMaster;
            return LanguageFileAction.UseDisk;
        }

        /// <summary>
        /// Version the file claims to be current for: the value of its first-line "#version="
        /// comment, or null when the file has no stamp. Stamps end with the line, so the value
        /// is the rest of the line, trimmed; labels such as "#version=1.9.0.4 (IT)" survive intact.
        /// </summary>
        public static string ReadVersionStamp(string content)
        {
            if (string.IsNullOrEmpty(content))
                return null;
            // Strips the byte-order mark so the stamp is still found in a file saved with one.
            string text = (content[0] == '\uFEFF') ? content.Substring(1) : content;
            if (!text.StartsWith(cv.dk.Cr(), StringComparison.Ordinal))
                return null;
            int end = text.IndexOfAny(new char[] { '\r', '\n' });
            // The value runs from after the prefix up to the first CR or LF, or to the end of the
            // text for a single-line file.
            return (end < 0 ? text.Substring(cv.dk.Cr().Length) : text.Substring(cv.dk.Cr().Length, end - cv.dk.Cr().Length)).Trim();
        }

        /// <summary>
        /// Puts the version stamp on the first line of the file so the app can tell,
        /// without comparing contents, that the file was rebuilt for this release. An existing
        /// stamp is replaced by the fresh one, so there is always at most one stamp.
        /// </summary>
        public static string AddVersionStamp(string master, string appVersion)
        {
            string text = master ?? string.Empty;
            if (text.Length > 0 && text[0] == '\uFEFF')
                text = text.Substring(1);
            if (ReadVersionStamp(text) != null)
            {
                // Drops exactly the first line. A stamp in a file with no newline leaves nothing
                // of the old content.
                int end = text.IndexOf('\n');
                text = end < 0 ? string.Empty : text.Substring(end + 1);
            }
            return cv.dk.Cr() + appVersion + cv.dk.CC() + text;
        }
    }
}
