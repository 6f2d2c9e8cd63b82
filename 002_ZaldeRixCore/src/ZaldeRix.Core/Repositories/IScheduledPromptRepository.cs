/*
 * Persists scheduled prompts together with their step lists, plus run records and per-step run
 * records for each execution. An entry and its steps are written in one Insert or Update call,
 * runs are listed by entry id and step runs by run id.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface IScheduledPromptRepository
    {
        void Insert(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps);
        void Update(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps);
        ScheduledPrompt GetById(Guid id);
        IReadOnlyList<ScheduledPromptStep> GetSteps(Guid entryId);
        IReadOnlyList<ScheduledPrompt> GetAll();
        IReadOnlyList<ScheduledPrompt> GetByStatus(ScheduledEntryStatus status);
        IReadOnlyList<ScheduledPrompt> GetByOnlineTerminalSessionId(Guid terminalSessionId);
        /// <summary>
        /// Changes only the entry's status without passing its steps.
        /// </summary>
        void SetStatus(Guid id, ScheduledEntryStatus status);
        void Delete(Guid id);
        void InsertRun(ScheduledPromptRun run);
        void UpdateRun(ScheduledPromptRun run);
        void InsertStepRun(ScheduledPromptStepRun stepRun);
        void UpdateStepRun(ScheduledPromptStepRun stepRun);
        IReadOnlyList<ScheduledPromptRun> GetRuns(Guid entryId);
        IReadOnlyList<ScheduledPromptStepRun> GetStepRuns(Guid runId);
        /// <summary>
        /// Counts steps that refer to the project; ClearProjectReferenceFromSteps removes that
        /// reference from them.
        /// </summary>
        int CountStepsReferencingProject(Guid projectId);
        void ClearProjectReferenceFromSteps(Guid projectId);
    }
}
