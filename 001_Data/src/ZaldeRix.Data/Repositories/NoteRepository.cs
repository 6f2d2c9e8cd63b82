/*
 * Reads and writes notes, their tag links and attachment records in a SQLite database, and maps
 * each note to an attachment folder on disk. Every public method opens its own connection through
 * the shared factory, runs parameterised SQL and disposes the connection before returning, so no
 * connection or transaction spans two calls. Identifiers are stored as Guid text and timestamps as
 * round-trip strings via FormatDateTime, and MapNote and MapAttachment rebuild objects by column
 * position. Search assembles its WHERE clause from a SearchFilter and then binds only the
 * parameters whose conditions were added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Search;

namespace ZaldeRix.Data.Repositories
{
    public class NoteRepository : INoteRepository
    {
        /// <summary>
        /// Shared by GetById, GetByProjectId and Insert; MapNote reads by position, so this order
        /// (Id at 0 through UpdatedAt at 6) must stay in step with MapNote and with the select list
        /// written out in Search.
        /// </summary>
        private const string NoteColumns = "Id, ProjectId, Title, BodyHtml, BodyPlainText, CreatedAt, UpdatedAt";

        private readonly SqliteConnectionFactory _connectionFactory;

        public NoteRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Returns the mapped note, or null when no row matches; the id is compared as Guid text,
        /// the same form Insert writes.
        /// </summary>
        public Note GetById(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT " + NoteColumns + " FROM Note WHERE Id = @Id", connection))
            {
                command.Parameters.AddWithValue("@Id", id.ToString());
                using (var reader = command.ExecuteReader())
                {
                    return reader.Read() ? MapNote(reader) : null;
                }
            }
        }

        /// <summary>
        /// Newest first: CreatedAt is round-trip text, so a descending string sort follows time
        /// order as long as the stored values share one kind and offset. An unknown project gives
        /// an empty list, not null.
        /// </summary>
        public IReadOnlyList<Note> GetByProjectId(Guid projectId)
        {
            var results = new List<Note>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT " + NoteColumns + " FROM Note WHERE ProjectId = @ProjectId " +
                "ORDER BY CreatedAt DESC",
                connection))
            {
                command.Parameters.AddWithValue("@ProjectId", projectId.ToString());
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(MapNote(reader));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Null bodies are stored as empty strings, so a later read gets an empty string back
        /// rather than a database null.
        /// </summary>
        public void Insert(Note note)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "INSERT INTO Note (" + NoteColumns + ") " +
                "VALUES (@Id, @ProjectId, @Title, @BodyHtml, @BodyPlainText, @CreatedAt, @UpdatedAt)",
                connection))
            {
                command.Parameters.AddWithValue("@Id", note.Id.ToString());
                command.Parameters.AddWithValue("@ProjectId", note.ProjectId.ToString());
                command.Parameters.AddWithValue("@Title", note.Title);
                command.Parameters.AddWithValue("@BodyHtml", note.BodyHtml ?? string.Empty);
                command.Parameters.AddWithValue("@BodyPlainText", note.BodyPlainText ?? string.Empty);
                command.Parameters.AddWithValue("@CreatedAt", FormatDateTime(note.CreatedAt));
                command.Parameters.AddWithValue("@UpdatedAt", FormatDateTime(note.UpdatedAt));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Changes title, both bodies and UpdatedAt only; ProjectId and CreatedAt keep their
        /// inserted values. An unknown id updates zero rows without an error.
        /// </summary>
        public void Update(Note note)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "UPDATE Note SET Title = @Title, BodyHtml = @BodyHtml, " +
                "BodyPlainText = @BodyPlainText, UpdatedAt = @UpdatedAt WHERE Id = @Id",
                connection))
            {
                command.Parameters.AddWithValue("@Id", note.Id.ToString());
                command.Parameters.AddWithValue("@Title", note.Title);
                command.Parameters.AddWithValue("@BodyHtml", note.BodyHtml ?? string.Empty);
                command.Parameters.AddWithValue("@BodyPlainText", note.BodyPlainText ?? string.Empty);
                command.Parameters.AddWithValue("@UpdatedAt", FormatDateTime(note.UpdatedAt));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes the note's tag links and attachment rows before the note itself, so no child row
        /// is left referring to a deleted note, then deletes the attachment folder recursively. The
        /// folder step runs only if all three statements completed without throwing.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            {
                using (var command = new SQLiteCommand("DELETE FROM NoteTag WHERE NoteId = @Id", connection))
                {
                    command.Parameters.AddWithValue("@Id", id.ToString());
                    command.ExecuteNonQuery();
                }
                using (var command = new SQLiteCommand("DELETE FROM NoteAttachment WHERE NoteId = @Id", connection))
                {
                    command.Parameters.AddWithValue("@Id", id.ToString());
                    command.ExecuteNonQuery();
                }
                using (var command = new SQLiteCommand("DELETE FROM Note WHERE Id = @Id", connection))
                {
                    command.Parameters.AddWithValue("@Id", id.ToString());
                    command.ExecuteNonQuery();
                }
            }

            var folder = GetAttachmentsFolder(id);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Path computation only, one subfolder per note id under the user's roaming
        /// application-data folder; the folder is not created here.
        /// </summary>
        public string GetAttachmentsFolder(Guid noteId)
        {
            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(appDataFolder, "ZaldeRix", "attachments", noteId.ToString());
        }

        /// <summary>
        /// Empty list when the note has no tags; order is whatever SQLite returns.
        /// </summary>
        public IReadOnlyList<Guid> GetTagIds(Guid noteId)
        {
            var results = new List<Guid>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT TagId FROM NoteTag WHERE NoteId = @NoteId",
                connection))
            {
                command.Parameters.AddWithValue("@NoteId", noteId.ToString());
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(Guid.Parse(reader.GetString(0)));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Replaces the whole tag set: existing links go first, then one row is inserted per
        /// distinct id, so an empty sequence leaves the note untagged.
        /// </summary>
        public void ReplaceTags(Guid noteId, IEnumerable<Guid> tagIds)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            {
                using (var deleteCommand = new SQLiteCommand("DELETE FROM NoteTag WHERE NoteId = @NoteId", connection))
                {
                    deleteCommand.Parameters.AddWithValue("@NoteId", noteId.ToString());
                    deleteCommand.ExecuteNonQuery();
                }

                // Distinct keeps repeated ids from creating duplicate rows: ids A, B, A insert two
                // rows.
                foreach (var tagId in tagIds.Distinct())
                {
                    using (var insertCommand = new SQLiteCommand(
                        "INSERT INTO NoteTag (NoteId, TagId) VALUES (@NoteId, @TagId)",
                        connection))
                    {
                        insertCommand.Parameters.AddWithValue("@NoteId", noteId.ToString());
                        insertCommand.Parameters.AddWithValue("@TagId", tagId.ToString());
                        insertCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        public IReadOnlyList<NoteAttachment> GetAttachments(Guid noteId)
        {
            var results = new List<NoteAttachment>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT Id, NoteId, FileName, StoredPath, AddedAt " +
                "FROM NoteAttachment WHERE NoteId = @NoteId ORDER BY AddedAt DESC",
                connection))
            {
                command.Parameters.AddWithValue("@NoteId", noteId.ToString());
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(MapAttachment(reader));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Stores only the metadata row; FileName and StoredPath are written as given and no file
        /// is touched.
        /// </summary>
        public void AddAttachment(NoteAttachment attachment)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "INSERT INTO NoteAttachment (Id, NoteId, FileName, StoredPath, AddedAt) " +
                "VALUES (@Id, @NoteId, @FileName, @StoredPath, @AddedAt)",
                connection))
            {
                command.Parameters.AddWithValue("@Id", attachment.Id.ToString());
                command.Parameters.AddWithValue("@NoteId", attachment.NoteId.ToString());
                command.Parameters.AddWithValue("@FileName", attachment.FileName);
                command.Parameters.AddWithValue("@StoredPath", attachment.StoredPath);
                command.Parameters.AddWithValue("@AddedAt", FormatDateTime(attachment.AddedAt));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the row by attachment id; this method does not touch any file at its StoredPath.
        /// </summary>
        public void RemoveAttachment(Guid attachmentId)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "DELETE FROM NoteAttachment WHERE Id = @Id",
                connection))
            {
                command.Parameters.AddWithValue("@Id", attachmentId.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Starting from WHERE 1 = 1 lets every optional condition be appended with a leading AND.
        /// Tag and attachment conditions are IN subqueries rather than joins, so a note with
        /// several matches still yields one row.
        /// </summary>
        public IReadOnlyList<Note> Search(SearchFilter filter)
        {
            var sql = new StringBuilder(
                "SELECT DISTINCT N.Id, N.ProjectId, N.Title, N.BodyHtml, N.BodyPlainText, " +
                "N.CreatedAt, N.UpdatedAt FROM Note AS N WHERE 1 = 1 ");

            if (filter.ProjectId.HasValue)
            {
                sql.Append("AND N.ProjectId = @ProjectId ");
            }

            if (!string.IsNullOrWhiteSpace(filter.Keyword))
            {
                // One parameter serves both columns; it is bound below wrapped in %, so the
                // keyword may appear anywhere in the title or plain-text body.
                sql.Append("AND (N.Title LIKE @Keyword OR N.BodyPlainText LIKE @Keyword) ");
            }

            if (filter.TagIds != null && filter.TagIds.Count > 0)
            {
                // One placeholder per tag by position: two tags give "@TagId0, @TagId1". A note
                // matches if it carries any listed tag, not all of them.
                var tagInList = string.Join(", ", filter.TagIds.Select((tagId, index) => "@TagId" + index));
                sql.Append("AND N.Id IN (SELECT NoteId FROM NoteTag WHERE TagId IN (" + tagInList + ")) ");
            }

            // True keeps notes with at least one attachment row, false keeps those with none; no
            // parameter is needed.
            if (filter.HasAttachments.HasValue)
            {
                sql.Append(filter.HasAttachments.Value
                    ? "AND N.Id IN (SELECT NoteId FROM NoteAttachment) "
                    : "AND N.Id NOT IN (SELECT NoteId FROM NoteAttachment) ");
            }

            // Applies only when both a kind other than None and a date are set. SUBSTR(CreatedAt,
            // 1, 10) takes the yyyy-MM-dd prefix of the stored string, so fixed-width text
            // comparison orders by calendar day; any kind other than On and Before uses
            // greater-than.
            if (filter.DateKind != DateFilterKind.None && filter.Date.HasValue)
            {
                if (filter.DateKind == DateFilterKind.On)
                {
                    sql.Append("AND SUBSTR(N.CreatedAt, 1, 10) = @FilterDate ");
                }
                else if (filter.DateKind == DateFilterKind.Before)
                {
                    sql.Append("AND SUBSTR(N.CreatedAt, 1, 10) < @FilterDate ");
                }
                else
                {
                    sql.Append("AND SUBSTR(N.CreatedAt, 1, 10) > @FilterDate ");
                }
            }

            sql.Append("ORDER BY N.CreatedAt DESC");

            var results = new List<Note>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(sql.ToString(), connection))
            {
                // Bound under the same tests used to build the SQL, so each placeholder gets
                // exactly one value; a condition changed above needs the matching change here.
                if (filter.ProjectId.HasValue)
                {
                    command.Parameters.AddWithValue("@ProjectId", filter.ProjectId.Value.ToString());
                }
                if (!string.IsNullOrWhiteSpace(filter.Keyword))
                {
                    command.Parameters.AddWithValue("@Keyword", "%" + filter.Keyword + "%");
                }
                // An empty tag list passes this check, but the loop then adds nothing, matching
                // the SQL, which got no tag clause for Count 0.
                if (filter.TagIds != null)
                {
                    for (var index = 0; index < filter.TagIds.Count; index++)
                    {
                        command.Parameters.AddWithValue("@TagId" + index, filter.TagIds[index].ToString());
                    }
                }
                if (filter.DateKind != DateFilterKind.None && filter.Date.HasValue)
                {
                    command.Parameters.AddWithValue("@FilterDate",
                        filter.Date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(MapNote(reader));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Round-trip format keeps the Kind marker (Z or offset) and is fixed-width for a given
        /// kind, which lets ParseDateTime restore the value and lets text sorting and date prefixes
        /// work.
        /// </summary>
        private static string FormatDateTime(DateTime value)
        {
            return value.ToString("o", CultureInfo.InvariantCulture);
        }

        private static DateTime ParseDateTime(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Ordinals follow NoteColumns; Guid.Parse throws if an id column holds text that is not a
        /// Guid.
        /// </summary>
        private static Note MapNote(IDataRecord reader)
        {
            return new Note
            {
                Id = Guid.Parse(reader.GetString(0)),
                ProjectId = Guid.Parse(reader.GetString(1)),
                Title = reader.GetString(2),
                BodyHtml = reader.GetString(3),
                BodyPlainText = reader.GetString(4),
                CreatedAt = ParseDateTime(reader.GetString(5)),
                UpdatedAt = ParseDateTime(reader.GetString(6))
            };
        }

        /// <summary>
        /// Ordinals follow the select list in GetAttachments: Id, NoteId, FileName, StoredPath,
        /// AddedAt.
        /// </summary>
        private static NoteAttachment MapAttachment(IDataRecord reader)
        {
            return new NoteAttachment
            {
                Id = Guid.Parse(reader.GetString(0)),
                NoteId = Guid.Parse(reader.GetString(1)),
                FileName = reader.GetString(2),
                StoredPath = reader.GetString(3),
                AddedAt = ParseDateTime(reader.GetString(4))
            };
        }
    }
}
