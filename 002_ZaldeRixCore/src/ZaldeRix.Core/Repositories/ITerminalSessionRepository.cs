/*
 * Persists terminal sessions per project; activity time, active flag and skip-permissions flag
 * change through separate calls by session id.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface ITerminalSessionRepository
    {
        void Insert(TerminalSession session);
        void UpdateActivity(Guid id, DateTime lastActiveAt, bool isActive);
        void UpdateSkipPermissions(Guid id, bool skipPermissions);
        IReadOnlyList<TerminalSession> GetByProjectId(Guid projectId);
        TerminalSession GetById(Guid id);
        void Delete(Guid id);
    }
}
