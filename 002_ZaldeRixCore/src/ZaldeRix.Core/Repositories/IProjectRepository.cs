/*
 * Persists projects with lookups by id, by group and for favorites, plus full listing and insert,
 * update and delete.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface IProjectRepository
    {
        Project GetById(Guid id);
        IReadOnlyList<Project> GetAll();
        IReadOnlyList<Project> GetByGroupId(Guid groupId);
        IReadOnlyList<Project> GetFavorites();
        void Insert(Project project);
        void Update(Project project);
        void Delete(Guid id);
    }
}
