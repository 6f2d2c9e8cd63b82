// Part of the stand-in for Microsoft.Web.WebView2 (see Core.cs): HTML shown as readable text. The
// doctype, head, scripts, styles and comments are left out; block elements start new lines (headings and
// paragraphs with a blank line between), list items get a bullet, entities are decoded and
// whitespace is collapsed outside <pre>. The line of each element with an id is kept, so that
// scrollIntoView can find it.
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Web.WebView2.Core
{
    internal static class HtmlText
    {
        private static readonly Regex Token = new Regex(
            @"<!--.*?-->|<![^>]*>|<(head|script|style)\b.*?</\1\s*>|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|[^<]+|<",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);

        private static readonly Regex IdAttribute = new Regex(@"\bid\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);

        private static readonly HashSet<string> Paragraphs = new HashSet<string> { "p", "h1", "h2", "h3", "h4", "h5", "h6", "pre", "blockquote", "table", "ul", "ol", "hr" };

        private static readonly HashSet<string> Blocks = new HashSet<string> { "div", "li", "tr", "br", "section", "article", "header", "footer", "dt", "dd" };

        public static string[] ToLines(string html, IDictionary<string, int> anchors)
        {
            anchors.Clear();
            var text = new StringBuilder();
            int lineCount = 0;
            int preDepth = 0;

            foreach (Match token in Token.Matches(html ?? string.Empty))
            {
                if (token.Groups[1].Success || token.Value.StartsWith("<!"))
                {
                    continue;
                }

                if (!token.Groups[3].Success)
                {
                    string chunk = WebUtility.HtmlDecode(token.Value);
                    if (preDepth == 0)
                    {
                        chunk = Regex.Replace(chunk, @"\s+", " ");
                        if (text.Length == 0 || text[text.Length - 1] == '\n' || text[text.Length - 1] == ' ')
                        {
                            chunk = chunk.TrimStart(' ');
                        }
                    }
                    else
                    {
                        lineCount += chunk.Split('\n').Length - 1;
                    }
                    text.Append(chunk);
                    continue;
                }

                string name = token.Groups[3].Value.ToLowerInvariant();
                bool closing = token.Groups[2].Value == "/";
                if (Paragraphs.Contains(name))
                {
                    EndLine(text, ref lineCount, 2);
                }
                else if (Blocks.Contains(name) && !(closing && name == "br"))
                {
                    EndLine(text, ref lineCount, name == "br" ? 0 : 1);
                }

                if (name == "pre")
                {
                    preDepth += closing ? -1 : 1;
                }
                if (closing)
                {
                    continue;
                }
                if (name == "li")
                {
                    text.Append("• ");
                }
                else if ((name == "td" || name == "th") && text.Length > 0 && text[text.Length - 1] != '\n')
                {
                    text.Append("  ");
                }

                Match id = IdAttribute.Match(token.Groups[4].Value);
                if (id.Success)
                {
                    anchors[WebUtility.HtmlDecode(id.Groups[1].Value + id.Groups[2].Value + id.Groups[3].Value)] = lineCount;
                }
            }

            return text.ToString().TrimEnd().Split('\n');
        }

        // Ends the current line so that the text ends with the given number of line breaks:
        // 1 for a new line, 2 for a blank line between blocks; 0 always breaks the line (<br>).
        private static void EndLine(StringBuilder text, ref int lineCount, int breaks)
        {
            if (breaks == 0)
            {
                text.Append('\n');
                lineCount++;
                return;
            }

            if (text.Length == 0)
            {
                return;
            }

            while (text.Length > 0 && text[text.Length - 1] == ' ')
            {
                text.Length--;
            }

            int trailing = 0;
            while (trailing < text.Length && text[text.Length - 1 - trailing] == '\n')
            {
                trailing++;
            }
            for (; trailing < breaks; trailing++)
            {
                text.Append('\n');
                lineCount++;
            }
        }
    }
}
