/*
 * Records one execution of a scheduled prompt: a UTC start, a nullable finish time, the outcome
 * and detail text.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class ScheduledPromptRun
    {
        public Guid Id { get; set; }
        public Guid ScheduledPromptId { get; set; }
        public DateTime StartedAtUtc { get; set; }
        public DateTime? FinishedAtUtc { get; set; }
        public ScheduledRunOutcome Outcome { get; set; }
        public string Detail { get; set; }
    }
}
