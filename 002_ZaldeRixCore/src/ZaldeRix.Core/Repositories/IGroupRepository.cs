/*
 * Persists groups with lookup by id, full listing, children listing by a nullable parent id, and
 * insert, update and delete.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Repositories
{
    public interface IGroupRepository
    {
        Group GetById(Guid id);
        IReadOnlyList<Group> GetAll();
        IReadOnlyList<Group> GetChildren(Guid? parentGroupId);
        void Insert(Group group);
        void Update(Group group);
        void Delete(Guid id);
    }
}
