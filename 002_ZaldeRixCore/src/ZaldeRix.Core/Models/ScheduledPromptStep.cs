/*
 * One step of a scheduled prompt, sequenced by StepOrder. ProjectId, GateStatus and
 * GateDwellSeconds are all nullable, so each can be left unset.
 */
using System;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Core.Models
{
    public class ScheduledPromptStep
    {
        public Guid Id { get; set; }
        public Guid ScheduledPromptId { get; set; }
        public int StepOrder { get; set; }
        public Guid? ProjectId { get; set; }
        public string PromptText { get; set; }
        public TerminalStatus? GateStatus { get; set; }
        public int? GateDwellSeconds { get; set; }
    }
}
