/*
 * Tracks one step within one run through RunId and StepId. It holds nullable timestamps for the
 * sent, working and completed phases, plus the last reply text.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class ScheduledPromptStepRun
    {
        public Guid Id { get; set; }
        public Guid RunId { get; set; }
        public Guid StepId { get; set; }
        public ScheduledStepStatus Status { get; set; }
        public DateTime? WhenSent { get; set; }
        public DateTime? WhenWorking { get; set; }
        public DateTime? WhenCompleted { get; set; }
        public string Detail { get; set; }
        public string LastReplyText { get; set; }
    }
}
