using System;
using System.Collections.Generic;
using System.Text;

namespace ZaldeRix.Core.Localization
{
    /// <summary>
    /// The shipped language files: a CSV whose first column is the English string
    /// and whose remaining columns are one translation per language. A cell left empty means
    /// "not translated yet": the app then shows the English text.
    /// </summary>
    public sealed class LanguageCatalog
    {
        /// <summary>Catalog with no language columns: TryGet always answers null (English fallback).</summary>
        public static LanguageCatalog Empty
        {
            get { return EmptyCatalog; }
        }

        /// <summary>Language codes in column order; English is implied and is not one of them.</summary>
        public IReadOnlyCollection<string> Languages
        {
            get { return languageOrder; }
        }

        /// <summary>
        /// The outer key is the language code, compared ignoring case. The inner key is the English
        /// string, compared ordinally, so keys that differ only in case are separate entries.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> translations;

        private readonly List<string> languageOrder;

        /// <summary>
        /// Shared by every caller. Its dictionaries are private and only read by TryGet, so sharing
        /// them is harmless.
        /// </summary>
        private static readonly LanguageCatalog EmptyCatalog = new LanguageCatalog(new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase), new List<string>());

        private LanguageCatalog(Dictionary<string, Dictionary<string, string>> translations, List<string> languageOrder)
        {
            this.translations = translations;
            this.languageOrder = languageOrder;
        }

        /// <summary>
        /// Translated text for <paramref name="key"/> in <paramref name="language"/>. Returns null
        /// when there is no translation, which is the caller's cue to keep the English text.
        /// </summary>
        public string TryGet(string key, string language)
        {
            // A null key or language gives "no translation" rather than an exception, so the
            // caller falls back to English.
            if (key == null || language == null)
                return null;
            Dictionary<string, string> strings;
            // An unknown language code also falls back to English. The lookup ignores case, so
            // "DE" finds a "de" column.
            if (!translations.TryGetValue(language, out strings))
                return null;
            string translated;
            if (!strings.TryGetValue(key, out translated))
                return null;
            return translated;
        }

        /// <summary>
        /// Reads the shipped file: a header row naming the English column and then one language
        /// code per column, followed by one row per string in the same column order. Returns
        /// false with a human-readable reason when the file is unusable.
        /// </summary>
        public static bool TryParse(string csv, out LanguageCatalog catalog, out string error)
        {
            catalog = null;
            error = null;
            // ParseCsv reads text.Length, so null must be stopped here, before it is called.
            if (string.IsNullOrEmpty(csv))
            {
                error = cv.dk.CK();
                return false;
            }
            List<List<string>> rows;
            if (!ParseCsv(csv, out rows, out error))
                return false;
            // A file holding only comment lines and blank lines parses to zero rows and is
            // reported as unusable.
            if (rows.Count == 0)
            {
                error = cv.dk.Ck();
                return false;
            }
            List<string> header = rows[0];
            // The header needs the English column plus at least one more. Its first cell is
            // compared trimmed and ignoring case.
            if (header.Count < 2 || !string.Equals(header[0].Trim(), cv.dk.CL(), StringComparison.OrdinalIgnoreCase))
            {
                error = cv.dk.Cl();
                return false;
            }
            List<string> languages = new List<string>();
            List<int> columns = new List<int>();
            Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            for (int column = 1; column < header.Count; column++)
            {
                string code = header[column].Trim();
                // The error names the column 1-based: an empty third header cell reports 3.
                if (code.Length == 0)
                {
                    error = cv.dk.CM() + (column + 1).ToString() + cv.dk.Cm();
                    return false;
                }
                // A column with this code is skipped entirely, so its cells never become
                // translations.
                if (string.Equals(code, cv.dk.CN(), StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Duplicate codes reject the file. The comparison ignores case, so "de" and "DE"
                // collide.
                if (translations.ContainsKey(code))
                {
                    error = cv.dk.Cn() + code + cv.dk.CO();
                    return false;
                }
                languages.Add(code);
                // Maps a language position to its CSV column. Once a column has been skipped, this
                // is no longer position + 1.
                columns.Add(column);
                translations[code] = new Dictionary<string, string>(StringComparer.Ordinal);
            }
            HashSet<string> seenKeys = new HashSet<string>(StringComparer.Ordinal);
            for (int rowIndex = 1; rowIndex < rows.Count; rowIndex++)
            {
                List<string> row = rows[rowIndex];
                // Every row needs exactly as many cells as the header. Error row numbers count
                // parsed rows 1-based, with the header as row 1, so comment and blank lines are
                // not counted.
                if (row.Count != header.Count)
                {
                    error = cv.dk.Co() + (rowIndex + 1).ToString() + cv.dk.CP() + row.Count.ToString() + cv.dk.Cp() + header.Count.ToString() + cv.dk.c();
                    return false;
                }
                string key = row[0].Trim();
                if (key.Length == 0)
                {
                    error = cv.dk.Co() + (rowIndex + 1).ToString() + cv.dk.CQ();
                    return false;
                }
                // A repeated English key rejects the whole file rather than letting the later row
                // win.
                if (!seenKeys.Add(key))
                {
                    error = cv.dk.Co() + (rowIndex + 1).ToString() + cv.dk.Cq() + key + cv.dk.CO();
                    return false;
                }
                for (int index = 0; index < languages.Count; index++)
                {
                    // Cells are stored untrimmed. Only a completely empty cell is skipped, so a
                    // cell of spaces is stored as a translation.
                    string value = row[columns[index]];
                    if (value.Length == 0)
                        continue;
                    translations[languages[index]][key] = value;
                }
            }
            // Reached only when every row passed, so a failing file never yields a partial
            // catalog.
            catalog = new LanguageCatalog(translations, languages);
            return true;
        }

        /// <summary>
        /// Splits CSV into rows of cells, honoring quoted cells (which may hold commas and line
        /// breaks), doubled quotes as a literal quote, and a leading byte-order mark. Empty
        /// lines and lines starting with '#' are dropped; a quote that is never closed is an error.
        /// </summary>
        private static bool ParseCsv(string text, out List<List<string>> rows, out string error)
        {
            List<List<string>> parsedRows = new List<List<string>>();
            rows = null;
            error = null;
            List<string> current = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            bool cellWasQuoted = false;
            bool lineIsBlank = true;
            // Skipping the byte-order mark keeps it out of the first header cell.
            int start = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
            for (int index = start; index < text.Length; index++)
            {
                char character = text[index];
                if (quoted)
                {
                    if (character == '"')
                    {
                        // Inside quotes a doubled quote is one literal quote. A single quote ends
                        // quoting, and any text after it is appended to the same cell.
                        if (index + 1 < text.Length && text[index + 1] == '"')
                        {
                            cell.Append('"');
                            index++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        cell.Append(character);
                    }
                    continue;
                }
                // '#' starts a comment only as the very first character of a line; a leading space
                // makes the line data. The scan stops on the '\n', and the loop increment steps
                // over it. Nothing is pending on a blank line, so no row is lost.
                if (lineIsBlank && character == '#')
                {
                    while (index < text.Length && text[index] != '\n')
                        index++;
                    continue;
                }
                // Quoting opens only at the first character of a cell. A quote later in the cell,
                // or after the closing quote, is kept as text.
                if (character == '"' && cell.Length == 0 && !cellWasQuoted)
                {
                    quoted = true;
                    cellWasQuoted = true;
                    lineIsBlank = false;
                    continue;
                }
                if (character == ',')
                {
                    current.Add(cell.ToString());
                    cell.Clear();
                    cellWasQuoted = false;
                    lineIsBlank = false;
                    continue;
                }
                // Carriage returns outside quotes are dropped, so CRLF and LF files parse alike.
                // Inside quotes they are kept.
                if (character == '\r')
                    continue;
                if (character == '\n')
                {
                    FinishLine(ref current, cell, ref cellWasQuoted, ref lineIsBlank, parsedRows);
                    continue;
                }
                cell.Append(character);
                lineIsBlank = false;
            }
            if (quoted)
            {
                error = cv.dk.CR();
                return false;
            }
            // The last line may have no trailing newline; it is flushed unless nothing was read.
            if (!lineIsBlank || cell.Length > 0 || current.Count > 0)
                FinishLine(ref current, cell, ref cellWasQuoted, ref lineIsBlank, parsedRows);
            rows = parsedRows;
            return true;
        }

        private static void FinishLine(ref List<string> current, StringBuilder cell, ref bool cellWasQuoted, ref bool lineIsBlank, List<List<string>> rows)
        {
            // A line becomes a row only if it held a comma, text or a quoted cell. A line of just
            // "" yields one empty cell; an empty line yields nothing.
            if (current.Count != 0 || cell.Length != 0 || cellWasQuoted)
            {
                current.Add(cell.ToString());
                rows.Add(current);
                // A new list replaces current because the old one now belongs to rows; clearing it
                // would empty the stored row. This is why current is passed by ref.
                current = new List<string>();
            }
            cell.Clear();
            cellWasQuoted = false;
            lineIsBlank = true;
        }
    }
}
