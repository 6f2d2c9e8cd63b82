/*
 * Reads Markdown command files from a directory and turns each one into a ClaudeCommandFile, then
 * helps build the command line to insert. ParseFile reads description and argument-hint from a
 * leading "---" frontmatter block. It takes the "作用" and "内容" sections from the file text and
 * scans the body, minus "作用", for $ARGUMENTS and the highest $N placeholder. The section helpers
 * share HeadingRegex, so only headings with one to three '#' mark section boundaries.
 * AssembleCommandLine and SplitArgumentHint work on an already parsed command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// NOTE-038: Claude Code の公式スラッシュコマンド（.claude/commands/*.md）を検出して解析する。
    /// </summary>
    public static class ClaudeCommandParser
    {
        /// <summary>
        /// Captures the digits after '$', so "$2" yields 2.
        /// </summary>
        private static readonly Regex PositionalRegex = new Regex(@"\$(\d+)", RegexOptions.Compiled);
        /// <summary>
        /// Matches one to three '#', whitespace, then the title with trailing spaces dropped. "####
        /// x" does not match, so deeper headings count as ordinary lines.
        /// </summary>
        private static readonly Regex HeadingRegex = new Regex(@"^#{1,3}\s+(.+?)\s*$");

        /// <summary>ディレクトリ直下の *.md を全件解析する。存在しないディレクトリは空リスト。</summary>
        public static IReadOnlyList<ClaudeCommandFile> ParseDirectory(string directory)
        {
            // Null, empty or missing directories give an empty list instead of an exception.
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return new List<ClaudeCommandFile>();
            }
            // Only files directly in the directory are read, then sorted by command name
            // case-insensitively. A file that cannot be read throws out of ParseFile and ends the
            // whole call.
            return Directory.GetFiles(directory, "*.md")
                .Select(ParseFile)
                .OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>単一ファイルを解析する。</summary>
        public static ClaudeCommandFile ParseFile(string path)
        {
            string content = File.ReadAllText(path);

            string description = string.Empty;
            string argumentHint = string.Empty;
            string body = content;

            // frontmatter（先頭の --- ... ---）から description / argument-hint を抽出する。
            if (content.StartsWith("---"))
            {
                // The search starts at index 3 so the opening "---" is not found as its own
                // closer.
                int end = content.IndexOf("\n---", 3, StringComparison.Ordinal);
                if (end > 0)
                {
                    // For "---\ndescription: x\n---\nBody", end is 18, so the frontmatter is
                    // "\ndescription: x" and the body starts after the closing dashes as "Body".
                    string frontmatter = content.Substring(3, end - 3);
                    // TrimStart also removes leftover dashes, for example from a "----" closing
                    // line.
                    body = content.Substring(end + 4).TrimStart('-', '\r', '\n');
                    // Keys are matched case-insensitively. If a key appears twice, the later value
                    // wins.
                    foreach (string raw in frontmatter.Split('\n'))
                    {
                        string line = raw.Trim();
                        if (line.StartsWith("description:", StringComparison.OrdinalIgnoreCase))
                        {
                            description = line.Substring("description:".Length).Trim();
                        }
                        else if (line.StartsWith("argument-hint:", StringComparison.OrdinalIgnoreCase))
                        {
                            argumentHint = line.Substring("argument-hint:".Length).Trim();
                        }
                    }
                }
            }

            // "review.md" becomes "/review".
            string defaultName = '/' + Path.GetFileNameWithoutExtension(path);

            // 「## 作用」節から claude_summary、「## 内容」節から引数説明を抽出する。
            string claudeSummary = ExtractSection(content, "作用");
            string parameterDescription = ExtractSection(content, "内容");

            // 「## 作用」節を除いた本文を走査対象とする。
            string body2 = StripSection(body, "作用");

            // 本文で使われている最大の位置パラメータ番号を算出する。
            int maxPositional = 0;
            // For "$1 and $3" the result is 3. Gaps are not checked, and digit runs too long for
            // int fail TryParse and are skipped.
            foreach (Match m in PositionalRegex.Matches(body2))
            {
                if (int.TryParse(m.Groups[1].Value, out int n)) maxPositional = Math.Max(maxPositional, n);
            }

            // description 未指定時は本文の先頭段落で補う
            if (string.IsNullOrEmpty(description))
            {
                description = TrimFirstParagraph(body2);
            }

            // Body still holds the "作用" section, while the placeholder checks and the fallback
            // description use body2 without it.
            return new ClaudeCommandFile
            {
                Name = defaultName,
                FileName = Path.GetFileName(path),
                Description = description,
                ArgumentHint = argumentHint,
                Syntax = ExtractSyntax(content, defaultName, argumentHint),
                ParameterDescription = parameterDescription,
                ClaudeSummary = claudeSummary,
                Body = body,
                UsesArgumentsPlaceholder = body2.Contains("$ARGUMENTS"),
                MaxPositionalArg = maxPositional,
                FullPath = path
            };
        }

        /// <summary>プロンプト欄に挿入するコマンド文字列を組み立てる。</summary>
        public static string AssembleCommandLine(ClaudeCommandFile command, string[] positionalValues, string argumentsValue)
        {
            // The command name always comes first. Blank positional values are dropped, so ["a",
            // "", "c"] gives "/cmd a c". The trimmed arguments value is appended last.
            var parts = new List<string> { command.Name };
            if (positionalValues != null)
            {
                parts.AddRange(positionalValues.Where(v => !string.IsNullOrWhiteSpace(v)));
            }
            if (!string.IsNullOrWhiteSpace(argumentsValue))
            {
                parts.Add(argumentsValue.Trim());
            }
            return string.Join(" ", parts);
        }

        /// <summary>argument-hint を空白で分割した項目列を返す（項目名の表示に使用）。</summary>
        public static IReadOnlyList<string> SplitArgumentHint(string argumentHint)
        {
            // Null or blank hints give an empty list.
            if (string.IsNullOrWhiteSpace(argumentHint))
            {
                return new List<string>();
            }
            return argumentHint.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>「## 見出し」節（この見出し行の直後〜次の見出しまで）を抽出する。</summary>
        private static string ExtractSection(string text, string heading)
        {
            // Line endings are normalized first. The first heading whose title equals the target,
            // ignoring case, starts the section. The section runs to the next one-to-three-'#'
            // heading or the end, is trimmed, and is empty if no heading matches.
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int start = -1;
            for (int i = 0; i < lines.Length; i++)
            {
                Match m = HeadingRegex.Match(lines[i].TrimEnd());
                if (m.Success && string.Equals(m.Groups[1].Value.Trim(), heading, StringComparison.OrdinalIgnoreCase))
                {
                    start = i + 1;
                    break;
                }
            }
            if (start < 0)
            {
                return string.Empty;
            }
            var section = new StringBuilder();
            for (int i = start; i < lines.Length; i++)
            {
                if (HeadingRegex.IsMatch(lines[i].TrimEnd()))
                {
                    break;
                }
                section.AppendLine(lines[i]);
            }
            return section.ToString().Trim();
        }

        /// <summary>指定見出し節を除いた残りを返す（本文走査を残りに限定するため）。</summary>
        private static string StripSection(string text, string heading)
        {
            // The matching heading line and every line up to the next heading are dropped. If the
            // heading appears more than once, each occurrence is removed.
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            var sb = new StringBuilder();
            bool inTarget = false;
            foreach (string raw in lines)
            {
                Match m = HeadingRegex.Match(raw.TrimEnd());
                if (m.Success)
                {
                    if (string.Equals(m.Groups[1].Value.Trim(), heading, StringComparison.OrdinalIgnoreCase))
                    {
                        inTarget = true;
                        continue;
                    }
                    inTarget = false;
                }
                if (!inTarget)
                {
                    sb.AppendLine(raw);
                }
            }
            return sb.ToString();
        }

        /// <summary>先頭段落（最初の非見出し非空行列）を空白結合で返す（description 未指定時のフォールバック）。</summary>
        private static string TrimFirstParagraph(string text)
        {
            // Leading blank, heading and code-fence lines are skipped, and the next lines are
            // joined with spaces until one of those appears. "# T\n\nDo X\nthen Y\n\nMore" gives
            // "Do X then Y".
            var sb = new StringBuilder();
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                string t = raw.Trim();
                if (t.Length == 0 || HeadingRegex.IsMatch(t) || t.StartsWith("```"))
                {
                    if (sb.Length > 0)
                    {
                        break;
                    }
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(t);
            }
            return sb.ToString();
        }

        /// <summary>「## 構文」「## 引数の意味」節から、指定コマンド名で始まる行（バッククォート除去済み）を返す。
        /// 見つからなければコマンド名（＋ argument-hint）を返す。</summary>
        private static string ExtractSyntax(string styleSection, string commandName, string argumentHint)
        {
            foreach (string heading in new[] { "構文", "引数の意味" })
            {
                string section = ExtractSection(styleSection, heading);
                if (!string.IsNullOrEmpty(section))
                {
                    foreach (string raw in section.Replace("\r\n", "\n").Split('\n'))
                    {
                        string t = raw.Trim().Trim('`').Trim();
                        if (t.StartsWith(commandName, StringComparison.OrdinalIgnoreCase))
                        {
                            return t;
                        }
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(argumentHint))
            {
                return commandName + ' ' + argumentHint;
            }
            return commandName;
        }
    }
}
