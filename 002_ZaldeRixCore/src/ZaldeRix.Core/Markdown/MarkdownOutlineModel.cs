using System.Collections.Generic;
using System.Text;
using Markdig;
using Markdig.Extensions.AutoIdentifiers;
using Markdig.Renderers.Html;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace ZaldeRix.Core.Markdown
{
    /// <summary>
    /// Pure, UI-free representation of a Markdown heading, ready to be displayed
    /// as a navigation outline. Built without depending on Windows Forms so the
    /// extraction logic stays testable in isolation.
    /// </summary>
    public class MarkdownOutlineNode
    {
        public int Level { get; set; }
        public string Text { get; set; }
        public string AnchorId { get; set; }
        public List<MarkdownOutlineNode> Children { get; } = new List<MarkdownOutlineNode>();
    }

    /// <summary>
    /// Extracts an outline (table of contents) out of a Markdown string, in the
    /// same visual order as the headings appear. Heading ids are produced by the
    /// same pipeline mechanism (<see cref="AutoIdentifierExtension"/>) that the
    /// HTML renderer uses, so they are guaranteed to match the anchor ids
    /// rendered in <see cref="MarkdownRenderer"/>.
    /// </summary>
    public static class MarkdownOutlineBuilder
    {
        /// <summary>
        /// Builds the outline tree from the given Markdown text. Empty input
        /// yields an empty outline, mirroring <see cref="MarkdownRenderer"/>.
        /// </summary>
        public static IReadOnlyList<MarkdownOutlineNode> BuildOutline(string markdownText)
        {
            var roots = new List<MarkdownOutlineNode>();
            if (string.IsNullOrEmpty(markdownText))
            {
                return roots;
            }

            // Parsed with the renderer's own pipeline, so the generated ids match the rendered
            // anchors.
            MarkdownDocument document = Markdig.Markdown.Parse(markdownText, MarkdownRenderer.Pipeline);

            // Stack of nodes at the current nesting depth. When a new heading
            // appears at the same or shallower level, the stack is unwound so
            // the new node lands at its structural parent.
            var stack = new Stack<MarkdownOutlineNode>();

            // Only top-level blocks are visited, so a heading inside a list or a block quote is
            // not in the outline.
            foreach (Block block in document)
            {
                if (!(block is HeadingBlock heading))
                {
                    continue;
                }

                var node = new MarkdownOutlineNode
                {
                    Level = heading.Level,
                    Text = ExtractPlainText(heading),
                    AnchorId = ExtractAnchorId(heading)
                };

                // For H1, H2, H3, H2, the second H2 pops the H3 and the first H2 and becomes
                // another child of the H1. A skipped level is allowed: H1 then H3 nests the H3
                // directly under the H1.
                while (stack.Count > 0 && stack.Peek().Level >= node.Level)
                {
                    stack.Pop();
                }

                // A heading with no shallower heading before it becomes a root, including a
                // leading H2 before any H1.
                if (stack.Count == 0)
                {
                    roots.Add(node);
                }
                else
                {
                    stack.Peek().Children.Add(node);
                }

                stack.Push(node);
            }

            return roots;
        }

        private static string ExtractAnchorId(HeadingBlock heading)
        {
            HtmlAttributes attributes = heading.TryGetAttributes();
            // Gives an empty string rather than null when no id was assigned.
            return attributes == null || attributes.Id == null ? string.Empty : attributes.Id;
        }

        private static string ExtractPlainText(HeadingBlock heading)
        {
            var text = new StringBuilder();
            if (heading.Inline != null)
            {
                // A heading with no inline content yields empty text.
                AppendInlineText(heading.Inline.FirstChild, text);
            }

            return text.ToString();
        }

        private static void AppendInlineText(Inline child, StringBuilder text)
        {
            for (Inline inline = child; inline != null; inline = inline.NextSibling)
            {
                switch (inline)
                {
                    case LiteralInline literal:
                        text.Append(literal.Content.ToString());
                        break;
                    case CodeInline code:
                        text.Append(code.Content);
                        break;
                    case LineBreakInline _:
                        // A line break inside a heading reads as one space.
                        text.Append(' ');
                        break;
                    // Emphasis, links and other containers contribute the text inside them. Leaf
                    // inlines not listed above, such as raw HTML, add nothing.
                    case ContainerInline container:
                        AppendInlineText(container.FirstChild, text);
                        break;
                }
            }
        }
    }
}
