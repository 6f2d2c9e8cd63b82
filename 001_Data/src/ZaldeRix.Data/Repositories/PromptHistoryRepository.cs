/*
 * Stores and searches prompt history rows in a SQLite table, opening a new connection from the
 * factory for each call and disposing it before the call returns. Insert writes ids, the source
 * enum and the send time as text, and Search parses those same text forms back, so the two must
 * keep the same encoding. Search builds its WHERE clause from whichever filters are supplied, then
 * binds parameters under the same conditions, so the two sets of checks must stay in step. Delete
 * removes one row by id, and DeleteMany does the same for a sequence of ids.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Text;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    public class PromptHistoryRepository : IPromptHistoryRepository
    {
        /// <summary>
        /// The order here fixes the ordinals that Search reads (0 is Id through 7 is ReplySummary),
        /// so reordering these names breaks every read.
        /// </summary>
        private const string SelectColumns =
            "Id, ProjectId, TerminalSessionId, PromptText, Source, SentAt, DurationMs, ReplySummary";

        private readonly SqliteConnectionFactory connectionFactory;

        public PromptHistoryRepository(SqliteConnectionFactory connectionFactory)
        {
            this.connectionFactory = connectionFactory;
        }

        public void Insert(PromptHistoryEntry entry)
        {
            using (SQLiteConnection connection = connectionFactory.CreateOpenConnection())
            using (SQLiteCommand cmd = new SQLiteCommand(
                "INSERT INTO PromptHistory (Id, ProjectId, TerminalSessionId, PromptText, Source, SentAt, DurationMs, ReplySummary) " +
                "VALUES (@id, @projectId, @sessionId, @text, @source, @sentAt, @durationMs, @replySummary)",
                connection))
            {
                cmd.Parameters.AddWithValue("@id", entry.Id.ToString());
                cmd.Parameters.AddWithValue("@projectId", entry.ProjectId.ToString());
                // A missing session id becomes SQL NULL, which Search turns back into null through
                // IsDBNull.
                cmd.Parameters.AddWithValue("@sessionId", entry.TerminalSessionId.HasValue
                    ? (object)entry.TerminalSessionId.Value.ToString() : DBNull.Value);
                // A null prompt is stored as an empty string, so GetString(3) in Search always
                // finds text.
                cmd.Parameters.AddWithValue("@text", entry.PromptText ?? string.Empty);
                cmd.Parameters.AddWithValue("@source", entry.Source.ToString());
                // The round-trip "o" format keeps fractional seconds and the Kind marker, which
                // Search restores by parsing with RoundtripKind.
                cmd.Parameters.AddWithValue("@sentAt", entry.SentAt.ToString("o", CultureInfo.InvariantCulture));
                cmd.Parameters.AddWithValue("@durationMs", entry.DurationMs.HasValue
                    ? (object)entry.DurationMs.Value : DBNull.Value);
                cmd.Parameters.AddWithValue("@replySummary", entry.ReplySummary == null
                    ? (object)DBNull.Value : entry.ReplySummary);
                cmd.ExecuteNonQuery();
            }
        }

        public IReadOnlyList<PromptHistoryEntry> Search(
            Guid? projectId = null,
            string keyword = null,
            DateFilterKind dateKind = DateFilterKind.None,
            DateTime? date = null)
        {
            // With "WHERE 1=1" in place, every optional filter can begin with " AND", whichever of
            // them are present.
            StringBuilder sql = new StringBuilder(
                "SELECT " + SelectColumns + " FROM PromptHistory WHERE 1=1");

            if (projectId.HasValue)
                sql.Append(" AND ProjectId = @projectId");
            // A keyword that is null, empty or whitespace-only adds no filter.
            if (!string.IsNullOrWhiteSpace(keyword))
                sql.Append(" AND PromptText LIKE @keyword");
            // The date filter needs both a kind other than None and a date; if either is missing,
            // no date condition is added.
            if (dateKind != DateFilterKind.None && date.HasValue)
            {
                if (dateKind == DateFilterKind.On)
                    sql.Append(" AND date(SentAt) = @filterDate");
                else if (dateKind == DateFilterKind.Before)
                    sql.Append(" AND date(SentAt) < @filterDate");
                else // After
                    sql.Append(" AND date(SentAt) > @filterDate");
            }

            sql.Append(" ORDER BY SentAt DESC");

            List<PromptHistoryEntry> results = new List<PromptHistoryEntry>();
            using (SQLiteConnection connection = connectionFactory.CreateOpenConnection())
            using (SQLiteCommand cmd = new SQLiteCommand(sql.ToString(), connection))
            {
                if (projectId.HasValue)
                    cmd.Parameters.AddWithValue("@projectId", projectId.Value.ToString());
                if (!string.IsNullOrWhiteSpace(keyword))
                    cmd.Parameters.AddWithValue("@keyword", "%" + keyword + "%");
                if (dateKind != DateFilterKind.None && date.HasValue)
                    cmd.Parameters.AddWithValue("@filterDate", date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(new PromptHistoryEntry
                        {
                            Id = Guid.Parse(reader.GetString(0)),
                            ProjectId = Guid.Parse(reader.GetString(1)),
                            TerminalSessionId = reader.IsDBNull(2) ? (Guid?)null : Guid.Parse(reader.GetString(2)),
                            PromptText = reader.GetString(3),
                            Source = (PromptSource)Enum.Parse(typeof(PromptSource), reader.GetString(4)),
                            SentAt = DateTime.Parse(reader.GetString(5), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                            DurationMs = reader.IsDBNull(6) ? (int?)null : (int)reader.GetInt64(6),
                            ReplySummary = reader.IsDBNull(7) ? null : reader.GetString(7)
                        });
                    }
                }
            }

            return results;
        }

        public void Delete(Guid entryId)
        {
            using (SQLiteConnection connection = connectionFactory.CreateOpenConnection())
            using (SQLiteCommand cmd = new SQLiteCommand(
                "DELETE FROM PromptHistory WHERE Id = @id", connection))
            {
                cmd.Parameters.AddWithValue("@id", entryId.ToString());
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// All the deletes share one connection, with one statement per id and no surrounding
        /// transaction, so an exception part-way leaves the earlier deletes applied. An empty
        /// sequence opens a connection and deletes nothing, and a repeated id simply matches no row
        /// the second time.
        /// </summary>
        public void DeleteMany(IEnumerable<Guid> entryIds)
        {
            using (SQLiteConnection connection = connectionFactory.CreateOpenConnection())
            {
                foreach (Guid id in entryIds)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(
                        "DELETE FROM PromptHistory WHERE Id = @id", connection))
                    {
                        cmd.Parameters.AddWithValue("@id", id.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
