/*
 * Manages tag names and their links to notes in the tags and NoteTag tables. Each method opens its
 * own connection, and multi-step operations run their statements one after another on that same
 * connection. GetOrCreate looks a name up before inserting it, and Rename checks that no other tag
 * has the name before updating. Delete and DeleteAll clear NoteTag links before removing tags, and
 * GetAllWithUsageCounts reports how many notes use each tag.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Loc = ZaldeRix.Core.Localization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    /// <summary>
    /// SQLite implementation of <see cref="ITagRepository"/> for managing the Tags table.
    /// Tag names are enforced as globally unique at both the application and database layers.
    /// </summary>
    public class TagRepository : ITagRepository
    {
        private readonly SqliteConnectionFactory _connectionFactory;

        /// <summary>
        /// Initializes a new <see cref="TagRepository"/>.
        /// </summary>
        /// <param name="connectionFactory">Factory for creating database connections.</param>
        public TagRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <inheritdoc/>
        public IReadOnlyList<Tag> GetAll()
        {
            // Returns every tag sorted by name, or an empty list when there are none.
            List<Tag> result = new List<Tag>();
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"SELECT Id, Name FROM tags ORDER BY Name;", connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(MapTag((System.Data.IDataRecord)reader));
            }
            return result;
        }

        /// <inheritdoc/>
        public Tag GetOrCreate(string name)
        {
            // The lookup and the insert share one connection, so a missing tag is created without
            // opening a second connection.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            {
                // An existing tag is returned when its stored name equals the requested name
                // exactly under the column's collation.
                using (SQLiteCommand lookup = new SQLiteCommand(
                    @"SELECT Id, Name FROM tags WHERE Name = @Name;", connection))
                {
                    lookup.Parameters.AddWithValue(@"@Name", name);
                    using (SQLiteDataReader reader = lookup.ExecuteReader())
                        if (reader.Read()) return MapTag((System.Data.IDataRecord)reader);
                }

                // A fresh Guid is generated only when no tag with the name was found.
                Tag tag = new Tag { Id = Guid.NewGuid(), Name = name };
                using (SQLiteCommand insert = new SQLiteCommand(
                    @"INSERT INTO tags (Id, Name) VALUES (@Id, @Name);", connection))
                {
                    insert.Parameters.AddWithValue(@"@Id", tag.Id.ToString());
                    insert.Parameters.AddWithValue(@"@Name", tag.Name);
                    // tags.Name is UNIQUE, so an insert whose name is already stored fails with a
                    // constraint error rather than adding a duplicate.
                    insert.ExecuteNonQuery();
                }
                return tag;
            }
        }

        /// <inheritdoc/>
        public void Rename(Guid tagId, string newName)
        {
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            {
                // The check skips the tag's own row, so renaming a tag to its current name passes.
                // A name held by a different tag throws the localizable error with the key
                // Err.TagNameExists before any update runs.
                using (SQLiteCommand check = new SQLiteCommand(
                    @"SELECT Id FROM tags WHERE Name = @Name AND Id != @Id;", connection))
                {
                    check.Parameters.AddWithValue(@"@Name", newName);
                    check.Parameters.AddWithValue(@"@Id", tagId.ToString());
                    using (SQLiteDataReader reader = check.ExecuteReader())
                        if (reader.Read())
                            throw new Loc.LocalizableInvalidOperationException("Err.TagNameExists", @"A tag named ""{0}"" already exists.", newName);
                }

                // If the id matches no tag, the update changes nothing and raises no error.
                using (SQLiteCommand command = new SQLiteCommand(
                    @"UPDATE tags SET Name = @Name WHERE Id = @Id;", connection))
                {
                    command.Parameters.AddWithValue(@"@Name", newName);
                    command.Parameters.AddWithValue(@"@Id", tagId.ToString());
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <inheritdoc/>
        public void Delete(Guid tagId)
        {
            // Link rows are deleted before the tag itself. Afterwards no NoteTag row refers to the
            // removed id, whether or not the cascade declared on NoteTag takes effect.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            {
                using (SQLiteCommand note_tags = new SQLiteCommand(
                    @"DELETE FROM NoteTag WHERE TagId = @Id;", connection))
                {
                    note_tags.Parameters.AddWithValue(@"@Id", tagId.ToString());
                    note_tags.ExecuteNonQuery();
                }

                using (SQLiteCommand tags = new SQLiteCommand(
                    @"DELETE FROM tags WHERE Id = @Id;", connection))
                {
                    tags.Parameters.AddWithValue(@"@Id", tagId.ToString());
                    tags.ExecuteNonQuery();
                }
            }
        }

        /// <inheritdoc/>
        public void DeleteAll()
        {
            // Clears every note-to-tag link first and then every tag, leaving both tables empty
            // while the notes themselves stay in place.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            {
                using (SQLiteCommand note_tags = new SQLiteCommand(
                    @"DELETE FROM NoteTag;", connection))
                    note_tags.ExecuteNonQuery();

                using (SQLiteCommand tags = new SQLiteCommand(
                    @"DELETE FROM tags;", connection))
                    tags.ExecuteNonQuery();
            }
        }

        /// <inheritdoc/>
        public IReadOnlyList<TagUsage> GetAllWithUsageCounts()
        {
            // The LEFT JOIN keeps tags that have no links. COUNT(nt.NoteId) skips the null NoteId
            // that such a tag produces, so an unused tag reports 0 and a tag on three notes
            // reports 3.
            List<TagUsage> result = new List<TagUsage>();
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"SELECT t.Id, t.Name, COUNT(nt.NoteId) AS NoteCount
                  FROM tags t
                  LEFT JOIN NoteTag nt ON t.Id = nt.TagId
                  GROUP BY t.Id, t.Name
                  ORDER BY t.Name;", connection))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // SQLite returns COUNT as a 64-bit value, which is narrowed to int for
                    // NoteCount.
                    result.Add(new TagUsage
                    {
                        Id = Guid.Parse(reader.GetString(0)),
                        Name = reader.GetString(1),
                        NoteCount = (int)reader.GetInt64(2)
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Expects Id at index 0 and Name at index 1, which is the order of every tag SELECT in
        /// this class.
        /// </summary>
        private static Tag MapTag(System.Data.IDataRecord record)
        {
            return new Tag
            {
                Id = Guid.Parse(record.GetString(0)),
                Name = record.GetString(1)
            };
        }
    }
}
