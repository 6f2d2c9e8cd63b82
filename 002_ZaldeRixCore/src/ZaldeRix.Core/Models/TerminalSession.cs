/*
 * Describes a terminal session within a project: creation and last-activity times, an active flag
 * and a skip-permissions flag.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class TerminalSession
    {
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; }
        public string Label { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime LastActiveAt { get; set; }
        public bool IsActive { get; set; }
        public bool SkipPermissions { get; set; }
    }
}
