/*
 * Records one prompt sent for a project. TerminalSessionId and DurationMs are nullable, so an
 * entry can exist without a session or a measured duration.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class PromptHistoryEntry
    {
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; }
        public Guid? TerminalSessionId { get; set; }
        public string PromptText { get; set; }
        public PromptSource Source { get; set; }
        public DateTime SentAt { get; set; }
        public int? DurationMs { get; set; }
        public string ReplySummary { get; set; }
    }
}
