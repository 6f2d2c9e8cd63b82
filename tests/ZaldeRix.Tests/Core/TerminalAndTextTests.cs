/*
 * Exercises several Core helpers against real files. It covers parsing markdown command files into
 * names, descriptions, syntax and argument counts; the markdown renderer and outline builder
 * agreeing on heading anchors; name ordering for group trees, plain lists and directory listings;
 * and elapsed working time over a terminal status history. Each test instance creates its own
 * GUID-named temp folder in the constructor and removes it recursively in Dispose, because xUnit
 * builds one instance per test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZaldeRix.Core.FileSystem;
using ZaldeRix.Core.Markdown;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Tests.Core
{
    public class TerminalAndTextTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance keeps file-based tests from seeing each other's files when
        /// run in parallel.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "zx-core-" + Guid.NewGuid().ToString("N"));

        public TerminalAndTextTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ClaudeCommandFilesAreParsedAndAssembled()
        {
            // Front matter supplies the description and argument hint. The two headed sections
            // supply the summary and the syntax line, per the assertions below, and the last
            // paragraph is the body with its placeholders.
            File.WriteAllText(Path.Combine(folder, "review.md"),
                "---\ndescription: Review a file\nargument-hint: <file> <focus>\n---\n## 作用\nReviews $9 things\n## 構文\n`/review <file> [focus]`\n\nLook at $1 with $2, then $ARGUMENTS.\n");
            // Has no front matter, so the description comes from the paragraph after the title
            // with its lines joined by a space, and the syntax falls back to the bare name; the
            // .txt file is not listed.
            File.WriteAllText(Path.Combine(folder, "apply.md"), "# Apply\n\nApplies the plan\nstep by step.\n\n```\nx\n```\n");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a command");

            IReadOnlyList<ClaudeCommandFile> commands = ClaudeCommandParser.ParseDirectory(folder);

            // Names are the file names without extension, prefixed with a slash and sorted.
            Assert.Equal(new[] { "/apply", "/review" }, commands.Select(c => c.Name));
            ClaudeCommandFile review = commands[1];
            Assert.Equal("Review a file", review.Description);
            Assert.Equal("/review <file> [focus]", review.Syntax);
            Assert.Equal("Reviews $9 things", review.ClaudeSummary);
            // The result is 2 from $1 and $2 in the body, while the $9 in the summary section is
            // not counted.
            Assert.Equal(2, review.MaxPositionalArg);
            Assert.True(review.UsesArgumentsPlaceholder);
            Assert.Equal(new[] { "<file>", "<focus>" }, ClaudeCommandParser.SplitArgumentHint(review.ArgumentHint));
            Assert.Equal("Applies the plan step by step.", commands[0].Description);
            Assert.Equal("/apply", commands[0].Syntax);
            // The blank " " argument is dropped and the rest is trimmed and joined with single
            // spaces, giving "a.cs naming all of it" after the name.
            Assert.Equal("/review a.cs naming all of it",
                ClaudeCommandParser.AssembleCommandLine(review, new[] { "a.cs", " ", "naming" }, " all of it "));
            // A folder that does not exist yields an empty list rather than an exception.
            Assert.Empty(ClaudeCommandParser.ParseDirectory(Path.Combine(folder, "missing")));
        }

        [Fact]
        public void MarkdownRendersWithAnOutlineOfMatchingAnchors()
        {
            // The heading with inline code checks that backticks are stripped from outline text,
            // and the table checks that table syntax is rendered.
            const string text = "# Title\n\nIntro\n\n## First `code`\n\n### Deep\n\n## Second\n\n| a | b |\n|---|---|\n| 1 | 2 |\n";

            string html = MarkdownRenderer.RenderToHtml(text);
            IReadOnlyList<MarkdownOutlineNode> outline = MarkdownOutlineBuilder.BuildOutline(text);

            Assert.Contains("<table>", html);
            // The single H1 is the only root, its H2s are its children, and the H3 nests under the
            // first H2.
            MarkdownOutlineNode title = Assert.Single(outline);
            Assert.Equal(new[] { "First code", "Second" }, title.Children.Select(c => c.Text));
            Assert.Equal("Deep", title.Children[0].Children.Single().Text);
            // Every outline anchor must appear as an element id in the HTML, so links from the
            // outline can reach their headings.
            foreach (MarkdownOutlineNode node in new[] { title, title.Children[0], title.Children[1] })
                Assert.Contains("id=\"" + node.AnchorId + "\"", html);
            Assert.Empty(MarkdownOutlineBuilder.BuildOutline(""));
            // Null input renders a page with an empty body rather than throwing.
            Assert.Contains("<body></body>", MarkdownRenderer.RenderToHtml(null));
        }

        [Fact]
        public void TreesAndListingsAreOrderedByName()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid(), orphan = Guid.NewGuid();
            var groups = new List<Group>
            {
                new Group { Id = c, Name = "c-child", ParentGroupId = a },
                new Group { Id = b, Name = "B" },
                new Group { Id = orphan, Name = "orphan", ParentGroupId = Guid.NewGuid() },
                new Group { Id = a, Name = "a" },
            };

            // Parents come before their children and siblings sort by name ignoring case. So a,
            // then its child c, then B; "orphan" names a parent absent from the list and is placed
            // as a root after B.
            Assert.Equal(new[] { a, c, b, orphan }, TreeNameOrdering.GroupsParentFirstByName(groups, g => g.Name).Select(g => g.Id));
            // A null name sorts ahead of every other name.
            Assert.Equal(new[] { "", "a", "B" }, TreeNameOrdering.ByName(new[] { "B", null, "a" }, s => s).Select(s => s ?? ""));

            Directory.CreateDirectory(Path.Combine(folder, "zeta"));
            File.WriteAllText(Path.Combine(folder, "Alpha.txt"), "");
            File.WriteAllText(Path.Combine(folder, "beta.txt"), "");
            // Directories come first, then files, each ordered by name ignoring case.
            IReadOnlyList<string> sorted = FileSystemEntrySorter.SortEntries(Directory.GetFileSystemEntries(folder));
            Assert.Equal(new[] { "zeta", "Alpha.txt", "beta.txt" }, sorted.Select(Path.GetFileName));
        }

        [Fact]
        public void ElapsedTimeCountsFromTheLastWorkStart()
        {
            DateTime t0 = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            TerminalTransition At(TerminalStatus status, int minutes) =>
                new TerminalTransition { Status = status, EnteredAtUtc = t0.AddMinutes(minutes) };

            var history = new List<TerminalTransition>
            {
                At(TerminalStatus.Working, 0),
                At(TerminalStatus.WaitingForUser, 5),
                At(TerminalStatus.Working, 10),
                At(TerminalStatus.WaitingForUser, 12),
                At(TerminalStatus.BackgroundActive, 13),
                At(TerminalStatus.Working, 14),
            };

            // At minute 20 the result is 10 minutes, counted from the Working entry at minute 10.
            // The wait at 12, the background state at 13 and the Working entry at 14 do not
            // restart the count.
            Assert.Equal(TimeSpan.FromMinutes(10), TerminalElapsedTimeCalculator.SinceLastWorkingStarted(history, t0.AddMinutes(20)));
            history.Add(At(TerminalStatus.WaitingForUser, 15));
            // Once the latest entry is a wait, the elapsed time is zero, and a null history also
            // gives zero.
            Assert.Equal(TimeSpan.Zero, TerminalElapsedTimeCalculator.SinceLastWorkingStarted(history, t0.AddMinutes(20)));
            Assert.Equal(TimeSpan.Zero, TerminalElapsedTimeCalculator.SinceLastWorkingStarted(null, t0));
        }
    }
}
