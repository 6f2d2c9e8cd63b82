/*
 * Records prompt history entries and searches them or deletes one or many by id.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface IPromptHistoryRepository
    {
        void Insert(PromptHistoryEntry entry);
        /// <summary>
        /// Every filter is optional; dateKind chooses how date is compared and defaults to None
        /// with no date.
        /// </summary>
        IReadOnlyList<PromptHistoryEntry> Search(
            Guid? projectId = null,
            string keyword = null,
            DateFilterKind dateKind = DateFilterKind.None,
            DateTime? date = null);
        void Delete(Guid entryId);
        void DeleteMany(IEnumerable<Guid> entryIds);
    }
}
