using Markdig;

namespace ZaldeRix.Core.Markdown
{
    /// <summary>
    /// Converts a Markdown string into an HTML document, with minimal styling.
    /// Read-only concern by design: this module never writes to the markdown
    /// file, so the "data is photographed, not mirrored" rule is respected.
    /// </summary>
    public static class MarkdownRenderer
    {
        // Advanced extensions (tables, task lists, ...) on top of standard ones.
        // Built once and reused: MarkdownPipeline is immutable and safe to share.
        internal static readonly MarkdownPipeline Pipeline =
            new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

        // Deliberately simple styling: enough to be legible when rendered,
        // with no build pipeline of its own.
        private const string DefaultStyle = @"
<style>
  body { font-family: Segoe UI, Arial, sans-serif; font-size: 14px; line-height: 1.6; color: #222; padding: 16px 24px; }
  h1, h2, h3 { font-weight: 600; border-bottom: 1px solid #ddd; padding-bottom: 4px; }
  code { background: #f4f4f4; padding: 2px 4px; border-radius: 3px; font-family: Consolas, monospace; }
  pre code { display: block; padding: 12px; overflow-x: auto; }
  blockquote { border-left: 4px solid #ccc; margin-left: 0; padding-left: 12px; color: #555; }
  table { border-collapse: collapse; }
  th, td { border: 1px solid #ccc; padding: 4px 8px; }
</style>";

        /// <summary>
        /// Renders the given markdown text into a complete HTML document.
        /// Empty input still yields a valid (empty) document.
        /// </summary>
        public static string RenderToHtml(string markdownText)
        {
            // Null and empty input skip Markdig entirely. The document wrapper below is still
            // produced.
            string bodyHtml = string.IsNullOrEmpty(markdownText)
                ? string.Empty
                : Markdig.Markdown.ToHtml(markdownText, Pipeline);

            // The style is inlined, so the page needs no external file to render. The outline
            // builder parses with the same Pipeline, so changing its extensions changes anchors in
            // both places alike.
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\">" + DefaultStyle +
                   "</head><body>" + bodyHtml + "</body></html>";
        }
    }
}
