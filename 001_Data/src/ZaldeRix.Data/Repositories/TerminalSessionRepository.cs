/*
 * Persists terminal session records in a SQLite table and reads them back for one session or for a
 * whole project. Each method opens and disposes its own connection from the shared factory, so
 * calls are independent and none runs inside a transaction. Flags are stored as the integers 1 or
 * 0 and turned back into booleans with a non-zero test, and timestamps are round-trip strings
 * handled by the private FormatDateTime and ParseDateTime pair.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    public class TerminalSessionRepository : ITerminalSessionRepository
    {
        /// <summary>
        /// Used only by Insert; both readers spell the same seven columns out, and their ordinals
        /// (Id at 0, SkipPermissions at 6) depend on this order.
        /// </summary>
        private const string TableColumns = "Id, ProjectId, Label, CreatedAt, LastActiveAt, IsActive, SkipPermissions";

        private readonly SqliteConnectionFactory _connectionFactory;

        public TerminalSessionRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// A null Label is stored as an empty string, so the readers get a non-null label back.
        /// Example: IsActive true and SkipPermissions false are written as 1 and 0.
        /// </summary>
        public void Insert(TerminalSession session)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "INSERT INTO TerminalSession (" + TableColumns + ") " +
                "VALUES (@Id, @ProjectId, @Label, @CreatedAt, @LastActiveAt, @IsActive, @SkipPermissions)",
                connection))
            {
                command.Parameters.AddWithValue("@Id", session.Id.ToString());
                command.Parameters.AddWithValue("@ProjectId", session.ProjectId.ToString());
                command.Parameters.AddWithValue("@Label", session.Label ?? string.Empty);
                command.Parameters.AddWithValue("@CreatedAt", FormatDateTime(session.CreatedAt));
                command.Parameters.AddWithValue("@LastActiveAt", FormatDateTime(session.LastActiveAt));
                command.Parameters.AddWithValue("@IsActive", session.IsActive ? 1 : 0);
                command.Parameters.AddWithValue("@SkipPermissions", session.SkipPermissions ? 1 : 0);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Touches only LastActiveAt and IsActive; Label, CreatedAt and SkipPermissions keep their
        /// stored values. An unknown id updates no row without an error.
        /// </summary>
        public void UpdateActivity(Guid id, DateTime lastActiveAt, bool isActive)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "UPDATE TerminalSession SET LastActiveAt = @LastActiveAt, IsActive = @IsActive WHERE Id = @Id",
                connection))
            {
                command.Parameters.AddWithValue("@Id", id.ToString());
                command.Parameters.AddWithValue("@LastActiveAt", FormatDateTime(lastActiveAt));
                command.Parameters.AddWithValue("@IsActive", isActive ? 1 : 0);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Changes this one flag alone, leaving the activity fields as they are, so it can be
        /// called independently of UpdateActivity.
        /// </summary>
        public void UpdateSkipPermissions(Guid id, bool skipPermissions)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "UPDATE TerminalSession SET SkipPermissions = @SkipPermissions WHERE Id = @Id",
                connection))
            {
                command.Parameters.AddWithValue("@Id", id.ToString());
                command.Parameters.AddWithValue("@SkipPermissions", skipPermissions ? 1 : 0);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns null when no row has the id; otherwise maps by ordinal, reading the flags with
        /// GetInt64 so any non-zero value counts as true.
        /// </summary>
        public TerminalSession GetById(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT Id, ProjectId, Label, CreatedAt, LastActiveAt, IsActive, SkipPermissions " +
                "FROM TerminalSession WHERE Id = @Id",
                connection))
            {
                command.Parameters.AddWithValue("@Id", id.ToString());
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read()) return null;
                    return new TerminalSession
                    {
                        Id = Guid.Parse(reader.GetString(0)),
                        ProjectId = Guid.Parse(reader.GetString(1)),
                        Label = reader.GetString(2),
                        CreatedAt = ParseDateTime(reader.GetString(3)),
                        LastActiveAt = ParseDateTime(reader.GetString(4)),
                        IsActive = reader.GetInt64(5) != 0,
                        SkipPermissions = reader.GetInt64(6) != 0
                    };
                }
            }
        }

        /// <summary>
        /// Most recently active first: LastActiveAt is round-trip text, so sorting the strings
        /// descending follows time order when the stored values share one kind and offset. No match
        /// gives an empty list.
        /// </summary>
        public IReadOnlyList<TerminalSession> GetByProjectId(Guid projectId)
        {
            var results = new List<TerminalSession>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand(
                "SELECT Id, ProjectId, Label, CreatedAt, LastActiveAt, IsActive, SkipPermissions " +
                "FROM TerminalSession WHERE ProjectId = @ProjectId ORDER BY LastActiveAt DESC",
                connection))
            {
                command.Parameters.AddWithValue("@ProjectId", projectId.ToString());
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(new TerminalSession
                        {
                            Id = Guid.Parse(reader.GetString(0)),
                            ProjectId = Guid.Parse(reader.GetString(1)),
                            Label = reader.GetString(2),
                            CreatedAt = ParseDateTime(reader.GetString(3)),
                            LastActiveAt = ParseDateTime(reader.GetString(4)),
                            IsActive = reader.GetInt64(5) != 0,
                            SkipPermissions = reader.GetInt64(6) != 0
                        });
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Removes only the TerminalSession row; an absent id deletes nothing and raises no error.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var command = new SQLiteCommand("DELETE FROM TerminalSession WHERE Id = @Id", connection))
            {
                command.Parameters.AddWithValue("@Id", id.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Round-trip format keeps the Kind marker in the text so ParseDateTime can restore it.
        /// </summary>
        private static string FormatDateTime(DateTime value)
        {
            return value.ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// RoundtripKind restores the Kind written by FormatDateTime instead of converting the
        /// value to local time.
        /// </summary>
        private static DateTime ParseDateTime(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
