namespace ZaldeRix.Core.ProjectManagement
{
    /// <summary>
    /// 그룹/프로젝트 삭제 시 실제 삭제 연쇄로 영향을 받게 될 항목 수.
    /// </summary>
    public class DeletionImpact
    {
        /// <summary>
        /// All counts start at zero and are only incremented by ProjectManagerService's count
        /// methods, so a fresh instance reports no impact.
        /// </summary>
        public int SubGroupCount { get; set; }
        public int ProjectCount { get; set; }
        public int NoteCount { get; set; }
        public int PromptHistoryCount { get; set; }
        public int TerminalSessionCount { get; set; }
        public int ScheduledPromptStepCount { get; set; }

        public bool HasAnyImpact =>
            SubGroupCount > 0
            || ProjectCount > 0
            || NoteCount > 0
            || PromptHistoryCount > 0
            || ScheduledPromptStepCount > 0;
    }
}
