/*
 * Defines a scheduled prompt's trigger, status, timing, recurrence and stuck-handling settings as
 * plain mutable properties.
 */
using System;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Core.Models
{
    public class ScheduledPrompt
    {
        public Guid Id { get; set; }
        public ScheduledTriggerKind TriggerKind { get; set; }
        public Guid? ParentPromptId { get; set; }
        public string Name { get; set; }
        public ScheduledEntryStatus Status { get; set; }
        /// <summary>
        /// Nullable and marked as UTC, whereas CreatedAt carries no such suffix.
        /// </summary>
        public DateTime? ScheduledAtUtc { get; set; }
        public Guid? OnlineTerminalSessionId { get; set; }
        /// <summary>
        /// Both thresholds are in minutes and default to 60 and 30. The stuck and auto-answer flags
        /// default to true.
        /// </summary>
        public int MissedThresholdMinutes { get; set; } = 60;
        public bool StuckEnabled { get; set; } = true;
        public int StuckThresholdMinutes { get; set; } = 30;
        /// <summary>
        /// Every new instance starts with this nudge text until it is overwritten.
        /// </summary>
        public string StuckNudgePrompt { get; set; } = "Please check if there is background process running and if this is neccessary if not please kill it, if it is actually doing some neccessary work leave it";
        public StuckAction StuckAction { get; set; }
        public bool AutoAnswerEnabled { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public RecurrenceKind RecurrenceKind { get; set; }
        public RecurrenceDays RecurrenceDaysOfWeek { get; set; }
    }
}
