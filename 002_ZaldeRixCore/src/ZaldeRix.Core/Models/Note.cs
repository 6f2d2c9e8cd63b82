/*
 * Stores a project's note with its body kept twice, as HTML and as plain text. Both bodies default
 * to empty rather than null.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class Note
    {
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; }
        public string Title { get; set; }
        public string BodyHtml { get; set; } = string.Empty;
        public string BodyPlainText { get; set; } = string.Empty;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
