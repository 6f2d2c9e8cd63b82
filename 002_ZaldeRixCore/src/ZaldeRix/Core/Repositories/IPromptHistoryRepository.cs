using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface IPromptHistoryRepository
    {
        void Insert(PromptHistoryEntry entry);
        IReadOnlyList<PromptHistoryEntry> Search(
            Guid? projectId,
            string keyword,
            DateFilterKind dateKind,
            DateTime? date);
        void Delete(Guid entryId);
        void DeleteMany(IEnumerable<Guid> entryIds);
    }
}
