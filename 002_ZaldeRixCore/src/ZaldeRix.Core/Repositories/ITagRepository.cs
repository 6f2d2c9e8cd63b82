/*
 * Manages tags by name: get-or-create, rename, delete one or all, and list with usage counts.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface ITagRepository
    {
        IReadOnlyList<Tag> GetAll();
        Tag GetOrCreate(string name);
        void Rename(Guid tagId, string newName);
        void Delete(Guid tagId);
        void DeleteAll();
        IReadOnlyList<TagUsage> GetAllWithUsageCounts();
    }
}
