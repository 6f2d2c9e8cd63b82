/*
 * Stores and reads scheduled prompt entries, their ordered steps, run history rows and per-step
 * run rows in SQLite through parameterized ADO.NET commands. Each public method opens its own
 * connection from the factory. Only Insert and Update wrap several statements in one transaction,
 * so an entry and its steps are written together or not at all. Writes pass values through the
 * Bind* and Insert*Row helpers, which turn most enums into their names, booleans into 1 or 0, and
 * DateTimes into round-trip text. Reads go through the Map* helpers, which reverse each of those
 * conversions by column ordinal, so the Select*Columns strings and the Map* ordinals must stay in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    /// <summary>ADO.NET (System.Data.SQLite) implementation of the scheduled-prompt
    /// repository — entries, their prompt-send + gate steps, each firing's history row,
    /// and each step's per-firing timeline row.</summary>
    public class ScheduledPromptRepository : IScheduledPromptRepository
    {
        /// <summary>
        /// Column order here fixes the ordinals MapEntry reads. Id is ordinal 0 and
        /// RecurrenceDaysOfWeek is ordinal 15, so inserting or reordering a name shifts every later
        /// GetString or GetInt64 index and must be mirrored in MapEntry.
        /// </summary>
        private const string SelectEntryColumns = "Id, TriggerKind, Name, Status, ScheduledAtUtc, OnlineTerminalSessionId, MissedThresholdMinutes, StuckEnabled, StuckThresholdMinutes, StuckAction, StuckNudgePrompt, AutoAnswerEnabled, CreatedAt, ParentPromptId, RecurrenceKind, RecurrenceDaysOfWeek";
        /// <summary>
        /// MapStep reads these by position, 0 through 6, so keep the two in the same order.
        /// </summary>
        private const string SelectStepColumns = "Id, ScheduledPromptId, StepOrder, ProjectId, PromptText, GateStatus, GateDwellSeconds";
        /// <summary>
        /// MapRun reads these by position, 0 through 5.
        /// </summary>
        private const string SelectRunColumns = "Id, ScheduledPromptId, StartedAtUtc, FinishedAtUtc, Outcome, Detail";
        /// <summary>
        /// MapStepRun reads these by position, 0 through 8.
        /// </summary>
        private const string SelectStepRunColumns = "Id, RunId, StepId, Status, WhenSent, WhenWorking, WhenCompleted, Detail, LastReplyText";

        /// <summary>
        /// Supplies every connection. No connection is kept in a field, so each call opens and
        /// disposes its own.
        /// </summary>
        private readonly SqliteConnectionFactory _connectionFactory;

        public ScheduledPromptRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Writes the entry row first and then one row per step, in list order. The steps must
        /// already carry the entry's Id in ScheduledPromptId and their own StepOrder, because
        /// nothing here sets them. An empty steps list stores an entry with no steps.
        /// </summary>
        public void Insert(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                InsertEntryRow(connection, entry);
                foreach (var step in steps) InsertStepRow(connection, step);
                // Reached only when every insert succeeded. If any insert throws, disposing the
                // uncommitted transaction rolls it back, so no entry or step row is left behind.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Overwrites every entry column except Id from the given object and then replaces the
        /// whole step set, all in one transaction. A failure part way therefore leaves the old
        /// entry and old steps in place.
        /// </summary>
        public void Update(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                using (var cmd = new SQLiteCommand(
                    @"UPDATE ""ScheduledPrompt""
                      SET TriggerKind = @TriggerKind, Name = @Name, Status = @Status, ScheduledAtUtc = @ScheduledAtUtc,
                          OnlineTerminalSessionId = @OnlineTerminalSessionId, MissedThresholdMinutes = @MissedThresholdMinutes,
                          StuckEnabled = @StuckEnabled, StuckThresholdMinutes = @StuckThresholdMinutes, StuckAction = @StuckAction,
                          StuckNudgePrompt = @StuckNudgePrompt, AutoAnswerEnabled = @AutoAnswerEnabled, CreatedAt = @CreatedAt,
                          ParentPromptId = @ParentPromptId, RecurrenceKind = @RecurrenceKind, RecurrenceDaysOfWeek = @RecurrenceDaysOfWeek
                      WHERE Id = @Id;", connection))
                {
                    // BindEntryParameters supplies @Id for the WHERE clause as well as the SET
                    // values. It does not bind @CreatedAt, so the next line adds it, as
                    // InsertEntryRow also does.
                    BindEntryParameters(cmd, entry);
                    cmd.Parameters.AddWithValue("@CreatedAt", FormatDateTime(entry.CreatedAt));
                    cmd.ExecuteNonQuery();
                }

                // Replacing the step set: delete then reinsert — small, and keeps ordering authoritative.
                using (var del = new SQLiteCommand(@"DELETE FROM ""ScheduledPromptStep"" WHERE ScheduledPromptId = @Id;", connection))
                {
                    del.Parameters.AddWithValue("@Id", entry.Id.ToString());
                    del.ExecuteNonQuery();
                }
                // Steps are reinserted with the Ids they carry, so a step whose Id the caller
                // keeps keeps its identity across the replace. Steps left out of the list are gone
                // after commit.
                foreach (var step in steps) InsertStepRow(connection, step);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns the single matching entry without its steps, which GetSteps loads, or null when
        /// no row has that Id.
        /// </summary>
        public ScheduledPrompt GetById(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand($@"SELECT {SelectEntryColumns} FROM ""ScheduledPrompt"" WHERE Id = @Id;", connection))
            {
                // Guids are stored and compared as their default hyphenated text, so the parameter
                // uses the same ToString form that the writers use.
                cmd.Parameters.AddWithValue("@Id", id.ToString());
                using (var reader = cmd.ExecuteReader())
                {
                    return reader.Read() ? MapEntry(reader) : null;
                }
            }
        }

        /// <summary>
        /// Steps come back sorted by StepOrder, the value each step carried when inserted. An entry
        /// with no steps and an unknown Id both give an empty list.
        /// </summary>
        public IReadOnlyList<ScheduledPromptStep> GetSteps(Guid entryId)
        {
            var list = new List<ScheduledPromptStep>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                $@"SELECT {SelectStepColumns} FROM ""ScheduledPromptStep"" WHERE ScheduledPromptId = @Id ORDER BY StepOrder;", connection))
            {
                cmd.Parameters.AddWithValue("@Id", entryId.ToString());
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(MapStep(reader));
                    }
                }
            }
            return list;
        }

        public IReadOnlyList<ScheduledPrompt> GetAll()
        {
            // Sorts on the stored CreatedAt text, since the column holds the FormatDateTime string
            // rather than a date type.
            return QueryEntries($@"SELECT {SelectEntryColumns} FROM ""ScheduledPrompt"" ORDER BY CreatedAt;");
        }

        public IReadOnlyList<ScheduledPrompt> GetByStatus(ScheduledEntryStatus status)
        {
            // Status is matched by enum name, the same form that BindEntryParameters and SetStatus
            // write.
            return QueryEntries(
                $@"SELECT {SelectEntryColumns} FROM ""ScheduledPrompt"" WHERE Status = @Status ORDER BY CreatedAt;",
                cmd => cmd.Parameters.AddWithValue("@Status", status.ToString()));
        }

        public IReadOnlyList<ScheduledPrompt> GetByOnlineTerminalSessionId(Guid terminalSessionId)
        {
            // Entries with a null OnlineTerminalSessionId never match, because SQL equality with
            // NULL is not true.
            return QueryEntries(
                $@"SELECT {SelectEntryColumns} FROM ""ScheduledPrompt"" WHERE OnlineTerminalSessionId = @OnlineTerminalSessionId ORDER BY CreatedAt;",
                cmd => cmd.Parameters.AddWithValue("@OnlineTerminalSessionId", terminalSessionId.ToString()));
        }

        /// <summary>
        /// Changes only the Status column and leaves the other columns and the steps untouched. An
        /// unknown Id updates zero rows and raises nothing.
        /// </summary>
        public void SetStatus(Guid id, ScheduledEntryStatus status)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(@"UPDATE ""ScheduledPrompt"" SET Status = @Status WHERE Id = @Id;", connection))
            {
                cmd.Parameters.AddWithValue("@Status", status.ToString());
                cmd.Parameters.AddWithValue("@Id", id.ToString());
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes the ScheduledPrompt row by Id, and the statement itself names no step or run
        /// rows. An unknown Id is a silent no-op.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(@"DELETE FROM ""ScheduledPrompt"" WHERE Id = @Id;", connection))
            {
                cmd.Parameters.AddWithValue("@Id", id.ToString());
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes one firing's history row. FinishedAtUtc and Detail may be null at this point, and
        /// UpdateRun can fill them later using the same Id.
        /// </summary>
        public void InsertRun(ScheduledPromptRun run)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                @"INSERT INTO ""ScheduledPromptRun"" (Id, ScheduledPromptId, StartedAtUtc, FinishedAtUtc, Outcome, Detail)
                  VALUES (@Id, @ScheduledPromptId, @StartedAtUtc, @FinishedAtUtc, @Outcome, @Detail);", connection))
            {
                cmd.Parameters.AddWithValue("@Id", run.Id.ToString());
                cmd.Parameters.AddWithValue("@ScheduledPromptId", run.ScheduledPromptId.ToString());
                cmd.Parameters.AddWithValue("@StartedAtUtc", FormatDateTime(run.StartedAtUtc));
                // FormatNullable returns null for a missing value, and ?? turns that into DBNull
                // so SQLite stores NULL.
                cmd.Parameters.AddWithValue("@FinishedAtUtc", (object)FormatNullable(run.FinishedAtUtc) ?? System.DBNull.Value);
                cmd.Parameters.AddWithValue("@Outcome", run.Outcome.ToString());
                cmd.Parameters.AddWithValue("@Detail", (object)run.Detail ?? System.DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rewrites only FinishedAtUtc, Outcome and Detail. StartedAtUtc and ScheduledPromptId keep
        /// their inserted values, whatever the passed object holds.
        /// </summary>
        public void UpdateRun(ScheduledPromptRun run)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                @"UPDATE ""ScheduledPromptRun"" SET FinishedAtUtc = @FinishedAtUtc, Outcome = @Outcome, Detail = @Detail WHERE Id = @Id;", connection))
            {
                cmd.Parameters.AddWithValue("@FinishedAtUtc", (object)FormatNullable(run.FinishedAtUtc) ?? System.DBNull.Value);
                cmd.Parameters.AddWithValue("@Outcome", run.Outcome.ToString());
                cmd.Parameters.AddWithValue("@Detail", (object)run.Detail ?? System.DBNull.Value);
                cmd.Parameters.AddWithValue("@Id", run.Id.ToString());
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes one step's timeline row for a run. All nine columns come from
        /// BindStepRunParameters, with missing timestamps and texts stored as NULL.
        /// </summary>
        public void InsertStepRun(ScheduledPromptStepRun stepRun)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                @"INSERT INTO ""ScheduledPromptStepRun"" (Id, RunId, StepId, Status, WhenSent, WhenWorking, WhenCompleted, Detail, LastReplyText)
                  VALUES (@Id, @RunId, @StepId, @Status, @WhenSent, @WhenWorking, @WhenCompleted, @Detail, @LastReplyText);", connection))
            {
                BindStepRunParameters(cmd, stepRun);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Shares BindStepRunParameters with the insert. The SET list leaves RunId and StepId out,
        /// so those keep their inserted values, and only the status, timestamps, detail and reply
        /// text change for the row matched by Id.
        /// </summary>
        public void UpdateStepRun(ScheduledPromptStepRun stepRun)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                @"UPDATE ""ScheduledPromptStepRun""
                  SET Status = @Status, WhenSent = @WhenSent, WhenWorking = @WhenWorking, WhenCompleted = @WhenCompleted, Detail = @Detail, LastReplyText = @LastReplyText
                  WHERE Id = @Id;", connection))
            {
                BindStepRunParameters(cmd, stepRun);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the newest firing first, ordered by the StartedAtUtc text. An entry with no runs
        /// gives an empty list.
        /// </summary>
        public IReadOnlyList<ScheduledPromptRun> GetRuns(Guid entryId)
        {
            var list = new List<ScheduledPromptRun>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                $@"SELECT {SelectRunColumns} FROM ""ScheduledPromptRun"" WHERE ScheduledPromptId = @Id ORDER BY StartedAtUtc DESC;", connection))
            {
                cmd.Parameters.AddWithValue("@Id", entryId.ToString());
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(MapRun(reader));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Ordered by the Id text, so the sequence follows the Guid strings rather than insertion
        /// time or the steps' StepOrder.
        /// </summary>
        public IReadOnlyList<ScheduledPromptStepRun> GetStepRuns(Guid runId)
        {
            var list = new List<ScheduledPromptStepRun>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(
                $@"SELECT {SelectStepRunColumns} FROM ""ScheduledPromptStepRun"" WHERE RunId = @Id ORDER BY Id;", connection))
            {
                cmd.Parameters.AddWithValue("@Id", runId.ToString());
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(MapStepRun(reader));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// SQLite returns COUNT(*) as a 64-bit integer, which Convert.ToInt32 narrows. A project
        /// that no step names gives 0.
        /// </summary>
        public int CountStepsReferencingProject(Guid projectId)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(@"SELECT COUNT(*) FROM ""ScheduledPromptStep"" WHERE ProjectId = @ProjectId;", connection))
            {
                cmd.Parameters.AddWithValue("@ProjectId", projectId.ToString());
                return System.Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Detaches steps from the project instead of deleting them. MapStep then reads ProjectId
        /// back as null for those steps.
        /// </summary>
        public void ClearProjectReferenceFromSteps(Guid projectId)
        {
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(@"UPDATE ""ScheduledPromptStep"" SET ProjectId = NULL WHERE ProjectId = @ProjectId;", connection))
            {
                cmd.Parameters.AddWithValue("@ProjectId", projectId.ToString());
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Shared reader for the entry lists. When bind is given, it adds the parameters the sql
        /// needs before execution, and GetAll passes none. Every row goes through MapEntry, so the
        /// sql must select SelectEntryColumns in that order.
        /// </summary>
        private IReadOnlyList<ScheduledPrompt> QueryEntries(string sql, Action<SQLiteCommand> bind = null)
        {
            var list = new List<ScheduledPrompt>();
            using (var connection = _connectionFactory.CreateOpenConnection())
            using (var cmd = new SQLiteCommand(sql, connection))
            {
                if (bind != null) bind(cmd);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(MapEntry(reader));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Runs on the caller's connection, so it joins the transaction that Insert began. It
        /// neither opens nor commits anything itself.
        /// </summary>
        private static void InsertEntryRow(SQLiteConnection connection, ScheduledPrompt entry)
        {
            using (var cmd = new SQLiteCommand(
                @"INSERT INTO ""ScheduledPrompt"" (
                    Id, TriggerKind, Name, Status, ScheduledAtUtc, OnlineTerminalSessionId, MissedThresholdMinutes,
                    StuckEnabled, StuckThresholdMinutes, StuckAction, StuckNudgePrompt, AutoAnswerEnabled, CreatedAt,
                    ParentPromptId, RecurrenceKind, RecurrenceDaysOfWeek)
                  VALUES (@Id, @TriggerKind, @Name, @Status, @ScheduledAtUtc, @OnlineTerminalSessionId, @MissedThresholdMinutes,
                          @StuckEnabled, @StuckThresholdMinutes, @StuckAction, @StuckNudgePrompt, @AutoAnswerEnabled, @CreatedAt,
                          @ParentPromptId, @RecurrenceKind, @RecurrenceDaysOfWeek);", connection))
            {
                BindEntryParameters(cmd, entry);
                cmd.Parameters.AddWithValue("@CreatedAt", FormatDateTime(entry.CreatedAt));
                cmd.ExecuteNonQuery();
            }
        }

        private static void BindEntryParameters(SQLiteCommand cmd, ScheduledPrompt entry)
        {
            cmd.Parameters.AddWithValue("@Id", entry.Id.ToString());
            // Enums are stored by member name, and the Map helpers parse them with Enum.Parse, so
            // renaming a member makes rows stored under the old name fail to load.
            cmd.Parameters.AddWithValue("@TriggerKind", entry.TriggerKind.ToString());
            cmd.Parameters.AddWithValue("@Name", entry.Name ?? string.Empty);
            cmd.Parameters.AddWithValue("@Status", entry.Status.ToString());
            cmd.Parameters.AddWithValue("@ScheduledAtUtc", (object)FormatNullable(entry.ScheduledAtUtc) ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@OnlineTerminalSessionId", entry.OnlineTerminalSessionId.HasValue ? (object)entry.OnlineTerminalSessionId.Value.ToString() : System.DBNull.Value);
            cmd.Parameters.AddWithValue("@MissedThresholdMinutes", entry.MissedThresholdMinutes);
            // Booleans are stored as 1 or 0, and MapEntry reads any nonzero value as true.
            cmd.Parameters.AddWithValue("@StuckEnabled", entry.StuckEnabled ? 1 : 0);
            cmd.Parameters.AddWithValue("@StuckThresholdMinutes", entry.StuckThresholdMinutes);
            cmd.Parameters.AddWithValue("@StuckAction", entry.StuckAction.ToString());
            cmd.Parameters.AddWithValue("@StuckNudgePrompt", entry.StuckNudgePrompt ?? string.Empty);
            cmd.Parameters.AddWithValue("@AutoAnswerEnabled", entry.AutoAnswerEnabled ? 1 : 0);
            cmd.Parameters.AddWithValue("@ParentPromptId", entry.ParentPromptId.HasValue ? (object)entry.ParentPromptId.Value.ToString() : System.DBNull.Value);
            cmd.Parameters.AddWithValue("@RecurrenceKind", entry.RecurrenceKind.ToString());
            // RecurrenceDaysOfWeek is stored as its integer value and cast straight back in
            // MapEntry. Its member names can change, but their numeric values cannot.
            cmd.Parameters.AddWithValue("@RecurrenceDaysOfWeek", (int)entry.RecurrenceDaysOfWeek);
        }

        /// <summary>
        /// Like InsertEntryRow, this uses the caller's connection and transaction. A null
        /// PromptText becomes an empty string, and a missing ProjectId, GateStatus or
        /// GateDwellSeconds becomes NULL.
        /// </summary>
        private static void InsertStepRow(SQLiteConnection connection, ScheduledPromptStep step)
        {
            using (var cmd = new SQLiteCommand(
                @"INSERT INTO ""ScheduledPromptStep"" (Id, ScheduledPromptId, StepOrder, ProjectId, PromptText, GateStatus, GateDwellSeconds)
                  VALUES (@Id, @ScheduledPromptId, @StepOrder, @ProjectId, @PromptText, @GateStatus, @GateDwellSeconds);", connection))
            {
                cmd.Parameters.AddWithValue("@Id", step.Id.ToString());
                cmd.Parameters.AddWithValue("@ScheduledPromptId", step.ScheduledPromptId.ToString());
                cmd.Parameters.AddWithValue("@StepOrder", step.StepOrder);
                cmd.Parameters.AddWithValue("@ProjectId", step.ProjectId.HasValue ? (object)step.ProjectId.Value.ToString() : System.DBNull.Value);
                cmd.Parameters.AddWithValue("@PromptText", step.PromptText ?? string.Empty);
                cmd.Parameters.AddWithValue("@GateStatus", step.GateStatus.HasValue ? (object)step.GateStatus.Value.ToString() : System.DBNull.Value);
                cmd.Parameters.AddWithValue("@GateDwellSeconds", step.GateDwellSeconds.HasValue ? (object)step.GateDwellSeconds.Value : System.DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        private static void BindStepRunParameters(SQLiteCommand cmd, ScheduledPromptStepRun stepRun)
        {
            cmd.Parameters.AddWithValue("@Id", stepRun.Id.ToString());
            cmd.Parameters.AddWithValue("@RunId", stepRun.RunId.ToString());
            cmd.Parameters.AddWithValue("@StepId", stepRun.StepId.ToString());
            cmd.Parameters.AddWithValue("@Status", stepRun.Status.ToString());
            cmd.Parameters.AddWithValue("@WhenSent", (object)FormatNullable(stepRun.WhenSent) ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@WhenWorking", (object)FormatNullable(stepRun.WhenWorking) ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@WhenCompleted", (object)FormatNullable(stepRun.WhenCompleted) ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@Detail", (object)stepRun.Detail ?? System.DBNull.Value);
            cmd.Parameters.AddWithValue("@LastReplyText", (object)stepRun.LastReplyText ?? System.DBNull.Value);
        }

        /// <summary>
        /// Reverses BindEntryParameters by ordinal. Enum.Parse throws on a stored name that is not
        /// a member, and Guid.Parse or ParseDateTime throw on malformed text. One bad row therefore
        /// throws out of the whole list read.
        /// </summary>
        private static ScheduledPrompt MapEntry(SQLiteDataReader reader)
        {
            return new ScheduledPrompt
            {
                Id = Guid.Parse(reader.GetString(0)),
                TriggerKind = (ScheduledTriggerKind)Enum.Parse(typeof(ScheduledTriggerKind), reader.GetString(1)),
                Name = reader.GetString(2),
                Status = (ScheduledEntryStatus)Enum.Parse(typeof(ScheduledEntryStatus), reader.GetString(3)),
                ScheduledAtUtc = reader.IsDBNull(4) ? (DateTime?)null : ParseDateTime(reader.GetString(4)),
                OnlineTerminalSessionId = reader.IsDBNull(5) ? (Guid?)null : Guid.Parse(reader.GetString(5)),
                MissedThresholdMinutes = (int)reader.GetInt64(6),
                StuckEnabled = reader.GetInt64(7) != 0,
                StuckThresholdMinutes = (int)reader.GetInt64(8),
                StuckAction = (StuckAction)Enum.Parse(typeof(StuckAction), reader.GetString(9)),
                StuckNudgePrompt = reader.GetString(10),
                AutoAnswerEnabled = reader.GetInt64(11) != 0,
                CreatedAt = ParseDateTime(reader.GetString(12)),
                ParentPromptId = reader.IsDBNull(13) ? (Guid?)null : Guid.Parse(reader.GetString(13)),
                RecurrenceKind = (RecurrenceKind)Enum.Parse(typeof(RecurrenceKind), reader.GetString(14)),
                RecurrenceDaysOfWeek = (RecurrenceDays)(int)reader.GetInt64(15)
            };
        }

        /// <summary>
        /// SQLite returns integer columns as Int64, and they are cast to int here. A NULL
        /// ProjectId, GateStatus or GateDwellSeconds maps to null.
        /// </summary>
        private static ScheduledPromptStep MapStep(SQLiteDataReader reader)
        {
            return new ScheduledPromptStep
            {
                Id = Guid.Parse(reader.GetString(0)),
                ScheduledPromptId = Guid.Parse(reader.GetString(1)),
                StepOrder = (int)reader.GetInt64(2),
                ProjectId = reader.IsDBNull(3) ? (Guid?)null : Guid.Parse(reader.GetString(3)),
                PromptText = reader.GetString(4),
                GateStatus = reader.IsDBNull(5) ? (Core.Terminal.TerminalStatus?)null : (Core.Terminal.TerminalStatus)Enum.Parse(typeof(Core.Terminal.TerminalStatus), reader.GetString(5)),
                GateDwellSeconds = reader.IsDBNull(6) ? (int?)null : (int)reader.GetInt64(6)
            };
        }

        /// <summary>
        /// A NULL FinishedAtUtc or Detail maps back to null, mirroring the DBNull that InsertRun
        /// and UpdateRun write for missing values.
        /// </summary>
        private static ScheduledPromptRun MapRun(SQLiteDataReader reader)
        {
            return new ScheduledPromptRun
            {
                Id = Guid.Parse(reader.GetString(0)),
                ScheduledPromptId = Guid.Parse(reader.GetString(1)),
                StartedAtUtc = ParseDateTime(reader.GetString(2)),
                FinishedAtUtc = reader.IsDBNull(3) ? (DateTime?)null : ParseDateTime(reader.GetString(3)),
                Outcome = (ScheduledRunOutcome)Enum.Parse(typeof(ScheduledRunOutcome), reader.GetString(4)),
                Detail = reader.IsDBNull(5) ? null : reader.GetString(5)
            };
        }

        /// <summary>
        /// Each of the three timestamps is read on its own, so a step run can come back with
        /// WhenSent set while WhenWorking and WhenCompleted are still null.
        /// </summary>
        private static ScheduledPromptStepRun MapStepRun(SQLiteDataReader reader)
        {
            return new ScheduledPromptStepRun
            {
                Id = Guid.Parse(reader.GetString(0)),
                RunId = Guid.Parse(reader.GetString(1)),
                StepId = Guid.Parse(reader.GetString(2)),
                Status = (ScheduledStepStatus)Enum.Parse(typeof(ScheduledStepStatus), reader.GetString(3)),
                WhenSent = reader.IsDBNull(4) ? (DateTime?)null : ParseDateTime(reader.GetString(4)),
                WhenWorking = reader.IsDBNull(5) ? (DateTime?)null : ParseDateTime(reader.GetString(5)),
                WhenCompleted = reader.IsDBNull(6) ? (DateTime?)null : ParseDateTime(reader.GetString(6)),
                Detail = reader.IsDBNull(7) ? null : reader.GetString(7),
                LastReplyText = reader.IsDBNull(8) ? null : reader.GetString(8)
            };
        }

        /// <summary>
        /// Produces round-trip text. The F specifiers drop trailing zero fractions, and the dot as
        /// well when the fraction is zero. K appends Z for a UTC value, the offset for a Local
        /// value, and nothing for Unspecified. For example, a UTC time of 09:30:00.250 ends in
        /// T09:30:00.25Z, and exactly 09:30:00 ends in T09:30:00Z.
        /// </summary>
        private static string FormatDateTime(DateTime value)
        {
            return value.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps null as null so callers can map it to DBNull with ??.
        /// </summary>
        private static string FormatNullable(DateTime? value)
        {
            return value.HasValue ? FormatDateTime(value.Value) : null;
        }

        private static DateTime ParseDateTime(string value)
        {
            // RoundtripKind restores the Kind that the text carries. A Z suffix gives Utc, no
            // suffix gives Unspecified, and an offset gives a Local value converted to this
            // machine's time zone.
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
