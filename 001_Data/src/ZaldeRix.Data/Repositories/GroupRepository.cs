/*
 * Stores, reads and removes hierarchical groups in the groups table. Every method opens its own
 * short-lived connection from the shared factory, binds Guids as their string form, and turns each
 * row into a Group through MapGroup. Reads return groups sorted by name, and a null parent stands
 * for a top-level group both when reading and when writing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    /// <summary>
    /// SQLite implementation of <see cref="IGroupRepository"/> for managing the Groups table.
    /// </summary>
    public class GroupRepository : IGroupRepository
    {
        private readonly SqliteConnectionFactory _connectionFactory;

        /// <summary>
        /// Initializes a new <see cref="GroupRepository"/>.
        /// </summary>
        /// <param name="connectionFactory">Factory for creating database connections.</param>
        public GroupRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <inheritdoc/>
        public Group? GetById(Guid id)
        {
            // Returns null when no row has the id. At most the first matching row is mapped.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"SELECT Id, Name, ParentGroupId, Description FROM groups WHERE Id = @Id;", connection))
            {
                // Ids are stored as Guid text, so lookups bind the same ToString form that Insert
                // writes.
                command.Parameters.AddWithValue(@"@Id", id.ToString());
                using (SQLiteDataReader reader = command.ExecuteReader())
                    return reader.Read() ? MapGroup((System.Data.IDataRecord)reader) : (Group?)null;
            }
        }

        /// <inheritdoc/>
        public IReadOnlyList<Group> GetAll()
        {
            // Always returns a list, which is empty when the table has no rows.
            List<Group> result = new List<Group>();
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"SELECT Id, Name, ParentGroupId, Description FROM groups ORDER BY Name;", connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(MapGroup((System.Data.IDataRecord)reader));
            }
            return result;
        }

        /// <inheritdoc/>
        public IReadOnlyList<Group> GetChildren(Guid? parentGroupId)
        {
            List<Group> result = new List<Group>();
            // Top-level groups need IS NULL, because comparing a column with NULL using = never
            // matches. For that reason the null case uses its own statement with no parameter.
            string sql = parentGroupId == null
                ? @"SELECT Id, Name, ParentGroupId, Description FROM groups
                    WHERE ParentGroupId IS NULL ORDER BY Name;"
                : @"SELECT Id, Name, ParentGroupId, Description FROM groups
                    WHERE ParentGroupId = @ParentGroupId ORDER BY Name;";

            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                // The parameter is bound only for the non-null branch, since the root query has no
                // placeholder.
                if (parentGroupId != null)
                    command.Parameters.AddWithValue(@"@ParentGroupId", parentGroupId.Value.ToString());
                using (SQLiteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(MapGroup((System.Data.IDataRecord)reader));
            }
            return result;
        }

        /// <inheritdoc/>
        public void Insert(Group group)
        {
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"INSERT INTO groups (Id, Name, ParentGroupId, Description)
                  VALUES (@Id, @Name, @ParentGroupId, @Description);", connection))
            {
                command.Parameters.AddWithValue(@"@Id", group.Id.ToString());
                command.Parameters.AddWithValue(@"@Name", group.Name);
                // A group without a parent is written as DBNull, which makes it a top-level group
                // for GetChildren(null).
                command.Parameters.AddWithValue(@"@ParentGroupId", group.ParentGroupId?.ToString() ?? (object)DBNull.Value);
                command.Parameters.AddWithValue(@"@Description", group.Description ?? (object)DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <inheritdoc/>
        public void Update(Group group)
        {
            // Overwrites every column apart from Id. If no row has the id, nothing changes and no
            // error is raised.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"UPDATE groups SET Name = @Name, ParentGroupId = @ParentGroupId,
                   Description = @Description WHERE Id = @Id;", connection))
            {
                command.Parameters.AddWithValue(@"@Id", group.Id.ToString());
                command.Parameters.AddWithValue(@"@Name", group.Name);
                command.Parameters.AddWithValue(@"@ParentGroupId", group.ParentGroupId?.ToString() ?? (object)DBNull.Value);
                command.Parameters.AddWithValue(@"@Description", group.Description ?? (object)DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <inheritdoc/>
        public void Delete(Guid id)
        {
            // Removes only the one group row. Child groups and projects that refer to it are not
            // touched here.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"DELETE FROM groups WHERE Id = @Id;", connection))
            {
                command.Parameters.AddWithValue(@"@Id", id.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The column indexes follow the order Id, Name, ParentGroupId, Description used by every
        /// SELECT in this class. Null columns map to null properties, and Guid.Parse throws if a
        /// stored id is not valid Guid text.
        /// </summary>
        private static Group MapGroup(System.Data.IDataRecord record)
        {
            return new Group
            {
                Id = Guid.Parse(record.GetString(0)),
                Name = record.GetString(1),
                ParentGroupId = record.IsDBNull(2) ? (Guid?)null : Guid.Parse(record.GetString(2)),
                Description = record.IsDBNull(3) ? (string?)null : record.GetString(3)
            };
        }
    }
}
