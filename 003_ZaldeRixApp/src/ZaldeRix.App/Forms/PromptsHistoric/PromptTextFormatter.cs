using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;

namespace ZaldeRix.App.Forms.PromptsHistoric {
    public static class PromptTextFormatter {
        // The prompt text is escaped for HTML, keeping its line breaks, and every
        // wrapped @" ... " path is rendered as inline code.
        public static string BuildReadableHtml(string promptText) {
            // Null becomes an empty page with one blank paragraph. CR LF and lone CR both become
            // LF, so "a\r\n\r\nb" gives three paragraphs with a blank middle one.
            string encoded = System.Net.WebUtility.HtmlEncode(promptText ?? string.Empty)
                .Replace("\r\n", "\n").Replace("\r", "\n");
            // WebUtility.HtmlEncode turns the " characters of @"path" into &quot; so the
            // wrapped paths are matched against that encoded form.
            encoded = System.Text.RegularExpressions.Regex.Replace(encoded,
                "@&quot;(.*?)&quot;", "<code>@\"$1\"</code>");

            var bodyBuilder = new System.Text.StringBuilder();
            foreach (string line in encoded.Split('\n')) {
                // An empty line gets &nbsp; so its paragraph keeps a line's height instead of
                // collapsing.
                bodyBuilder.Append("<p>").Append(line.Length == 0 ? "&nbsp;" : line).Append("</p>");
            }

            const string style =
                "<html><head><style>" +
                "body{font-family:'Segoe UI',Arial,sans-serif;font-size:15px;line-height:1.7;" +
                "color:#222;padding:14px 18px;margin:0;}" +
                "p{margin:0 0 13px;}" +
                "code{background:#eef2f7;color:#2b4b6f;padding:1px 5px;border-radius:3px;" +
                "font-family:Consolas,monospace;font-size:13px;}" +
                "</style></head><body>";
            return style + bodyBuilder + "</body></html>";
        }
    }

    // Purely presentational — draws a history entry's sent-date, source and duration row.
    internal static class PromptMeta {
        // "Sent: … · Source: … · Duration: …"
        public static string Build(PromptHistoryEntry entry) {
            // A missing duration shows a dash; 1250 shows as "1250 ms".
            string duration = entry.DurationMs.HasValue ? entry.DurationMs.Value + " ms" : "—";
            // SentAt is shown in local time using the current culture's short date-time pattern.
            return Localizer2.R("PromptMeta.Line", "Sent: {0}   ·   Source: {1}   ·   Duration: {2}",
                entry.SentAt.ToLocalTime().ToString("g"), Localizer2.Name(entry.Source), duration);
        }
    }
}
