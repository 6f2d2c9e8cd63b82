using System.Data.SQLite;

namespace ZaldeRix.Data
{
    /// <summary>
    /// Applies the database schema on first run and migrates existing installations forward.
    /// The schema version is stored in SQLite's built-in <c>user_version</c> pragma.
    /// </summary>
    public class DatabaseInitializer
    {
        /// <summary>
        /// Written to user_version once the pending steps have run. It must equal the highest
        /// ApplyVersionN step, so adding a migration means adding the method, adding its guard in
        /// Initialize, and raising this value.
        /// </summary>
        private const int CurrentSchemaVersion = 9;

        private readonly SqliteConnectionFactory _connectionFactory;

        /// <summary>
        /// Initializes a new <see cref="DatabaseInitializer"/> with the required connection factory.
        /// </summary>
        /// <param name="connectionFactory">Factory for creating database connections.</param>
        public DatabaseInitializer(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Applies any pending migrations to bring the database to the current schema version.
        /// Safe to call on every startup — migrations that have already been applied are skipped.
        /// </summary>
        public void Initialize()
        {
            // A single connection carries the version read, every migration and the version write,
            // so that all of them take part in the same transaction.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            {
                // The version is read once, before any step runs. A brand-new database file
                // reports 0, so every step runs. A database at 7 runs only steps 8 and 9 and is
                // then stamped 9.
                int currentVersion = GetSchemaVersion(connection);
                using SQLiteTransaction transaction = connection.BeginTransaction();

                // Each guard compares against the version read at the start, not against an
                // updated value. This keeps the steps in ascending order, and a database already
                // at or past a step skips it.
                if (currentVersion < 1)
                    ApplyVersion1(connection);

                if (currentVersion < 2)
                    ApplyVersion2(connection);

                if (currentVersion < 3)
                    ApplyVersion3(connection);

                if (currentVersion < 4)
                    ApplyVersion4(connection);

                if (currentVersion < 5)
                    ApplyVersion5(connection);

                if (currentVersion < 6)
                    ApplyVersion6(connection);

                if (currentVersion < 7)
                    ApplyVersion7(connection);

                if (currentVersion < 8)
                    ApplyVersion8(connection);

                if (currentVersion < 9)
                    ApplyVersion9(connection);

                // The version is only written when it was below the target. A database already at
                // 9 writes nothing, and one reporting a higher number runs no step and keeps its
                // number.
                if (currentVersion < CurrentSchemaVersion)
                    SetSchemaVersion(connection, CurrentSchemaVersion);

                // If any step throws, the transaction is disposed without this commit. Its changes
                // are then rolled back, including the user_version write, so the next startup
                // retries from the same version.
                transaction.Commit();
            }
        }

        private static int GetSchemaVersion(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"PRAGMA user_version;", connection))
                return (int)(long)command.ExecuteScalar()!;
        }

        /// <summary>
        /// The version is formatted into the SQL text instead of being bound as a parameter.
        /// Because it is an int, only a number ever reaches the statement.
        /// </summary>
        private static void SetSchemaVersion(SQLiteConnection connection, int version)
        {
            using (SQLiteCommand command = new SQLiteCommand(string.Format(@"PRAGMA user_version = {0};", version), connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the first set of tables: notebooks, notes with a reference to their notebook, a
        /// tag list whose names must be unique, and a note-to-tag link table keyed on both ids. IF
        /// NOT EXISTS lets the batch run against a file that already has these tables.
        /// </summary>
        private static void ApplyVersion1(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
CREATE TABLE IF NOT EXISTS notebooks (
    Id       TEXT NOT NULL PRIMARY KEY,
    Name     TEXT NOT NULL,
    FilePath TEXT NOT NULL,
    SortOrder INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS notes (
    Id         TEXT NOT NULL PRIMARY KEY,
    NotebookId TEXT NOT NULL,
    Title      TEXT NOT NULL,
    Content    TEXT NOT NULL,
    CreatedAt  TEXT NOT NULL,
    UpdatedAt  TEXT NOT NULL,
    FOREIGN KEY (NotebookId) REFERENCES notebooks (Id)
);

CREATE TABLE IF NOT EXISTS tags (
    Id   TEXT NOT NULL PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS note_tags (
    NoteId TEXT NOT NULL,
    TagId  TEXT NOT NULL,
    PRIMARY KEY (NoteId, TagId),
    FOREIGN KEY (NoteId) REFERENCES notes (Id)  ON DELETE CASCADE,
    FOREIGN KEY (TagId)  REFERENCES tags  (Id)  ON DELETE CASCADE
);
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// ALTER TABLE ADD COLUMN has no IF NOT EXISTS form, so running this again on a table that
        /// already has the column would fail. The version guard in Initialize is what keeps it from
        /// running twice.
        /// </summary>
        private static void ApplyVersion2(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
ALTER TABLE notes ADD COLUMN ExportPath TEXT;
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Existing notebook rows receive 'None' as their IconSource through the column default,
        /// while Icon stays null.
        /// </summary>
        private static void ApplyVersion3(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
ALTER TABLE notebooks ADD COLUMN IconSource TEXT NOT NULL DEFAULT 'None';
ALTER TABLE notebooks ADD COLUMN Icon       TEXT;
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Existing notes come out unpinned, because the NOT NULL column gets the default 0.
        /// </summary>
        private static void ApplyVersion4(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
ALTER TABLE notes ADD COLUMN IsPinned INTEGER NOT NULL DEFAULT 0;
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Groups nest through ParentGroupId, which refers back to the same table, and a null
        /// parent marks a top-level group. The same batch links notebooks to a group.
        /// </summary>
        private static void ApplyVersion5(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
CREATE TABLE IF NOT EXISTS groups (
    Id            TEXT NOT NULL PRIMARY KEY,
    Name          TEXT NOT NULL,
    ParentGroupId TEXT,
    Description   TEXT,
    FOREIGN KEY (ParentGroupId) REFERENCES groups (Id)
);

ALTER TABLE notebooks ADD COLUMN GroupId INTEGER REFERENCES groups (Id);
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// In this version every project must name a group, and deleting a group that still has
        /// projects is restricted. Color and IsFavorite default to 0, and IconSource defaults to
        /// 'Default'.
        /// </summary>
        private static void ApplyVersion6(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
CREATE TABLE IF NOT EXISTS projects (
    Id          TEXT NOT NULL PRIMARY KEY,
    GroupId     TEXT NOT NULL REFERENCES groups (Id) ON DELETE RESTRICT,
    Name        TEXT NOT NULL,
    Description TEXT,
    Color       INTEGER NOT NULL DEFAULT 0,
    IsFavorite  INTEGER NOT NULL DEFAULT 0,
    Path        TEXT NOT NULL,
    Icon        BLOB,
    IconSource  TEXT NOT NULL DEFAULT 'Default'
);
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds an optional colour to groups. Existing rows get null.
        /// </summary>
        private static void ApplyVersion7(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
ALTER TABLE groups ADD COLUMN Color TEXT;
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops the four note tables from version 1, together with their rows, and recreates the
        /// note model around projects as Note, NoteAttachment, tags and NoteTag. note_tags is
        /// dropped first because it references both notes and tags. Attachments and tag links refer
        /// to Note with ON DELETE CASCADE.
        /// </summary>
        private static void ApplyVersion8(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
DROP TABLE IF EXISTS note_tags;
DROP TABLE IF EXISTS notes;
DROP TABLE IF EXISTS notebooks;
DROP TABLE IF EXISTS tags;

CREATE TABLE IF NOT EXISTS Note (
    Id            TEXT NOT NULL PRIMARY KEY,
    ProjectId     TEXT NOT NULL,
    Title         TEXT NOT NULL,
    BodyHtml      TEXT NOT NULL DEFAULT '',
    BodyPlainText TEXT NOT NULL DEFAULT '',
    CreatedAt     TEXT NOT NULL,
    UpdatedAt     TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS NoteAttachment (
    Id         TEXT NOT NULL PRIMARY KEY,
    NoteId     TEXT NOT NULL REFERENCES Note (Id) ON DELETE CASCADE,
    FileName   TEXT NOT NULL,
    StoredPath TEXT NOT NULL,
    AddedAt    TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS tags (
    Id   TEXT NOT NULL PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS NoteTag (
    NoteId TEXT NOT NULL,
    TagId  TEXT NOT NULL,
    PRIMARY KEY (NoteId, TagId),
    FOREIGN KEY (NoteId) REFERENCES Note (Id)  ON DELETE CASCADE,
    FOREIGN KEY (TagId)  REFERENCES tags (Id)  ON DELETE CASCADE
);
", connection))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// SQLite's ALTER TABLE cannot change a column's constraints. To make projects.GroupId
        /// optional, the batch builds projects_v2, copies every row across, drops the old table and
        /// renames the copy. After that it creates the tables for prompt history, terminal sessions
        /// and scheduled prompts with their steps, runs and step runs.
        /// </summary>
        private static void ApplyVersion9(SQLiteConnection connection)
        {
            using (SQLiteCommand command = new SQLiteCommand(@"
CREATE TABLE IF NOT EXISTS projects_v2 (
    Id          TEXT    NOT NULL PRIMARY KEY,
    GroupId     TEXT             REFERENCES groups (Id) ON DELETE RESTRICT,
    Name        TEXT    NOT NULL,
    Description TEXT,
    Color       INTEGER NOT NULL DEFAULT 0,
    IsFavorite  INTEGER NOT NULL DEFAULT 0,
    Path        TEXT    NOT NULL,
    Icon        BLOB,
    IconSource  TEXT    NOT NULL DEFAULT 'Default'
);

INSERT INTO projects_v2 (Id, GroupId, Name, Description, Color, IsFavorite, Path, Icon, IconSource)
SELECT Id, GroupId, Name, Description, Color, IsFavorite, Path, Icon, IconSource
FROM projects;

DROP TABLE projects;

ALTER TABLE projects_v2 RENAME TO projects;

CREATE TABLE IF NOT EXISTS PromptHistory (
    Id                TEXT    NOT NULL PRIMARY KEY,
    ProjectId         TEXT    NOT NULL,
    TerminalSessionId TEXT,
    PromptText        TEXT    NOT NULL,
    Source            TEXT    NOT NULL,
    SentAt            TEXT    NOT NULL,
    DurationMs        INTEGER,
    ReplySummary      TEXT
);

CREATE TABLE IF NOT EXISTS TerminalSession (
    Id              TEXT    NOT NULL PRIMARY KEY,
    ProjectId       TEXT    NOT NULL,
    Label           TEXT    NOT NULL,
    CreatedAt       TEXT    NOT NULL,
    LastActiveAt    TEXT    NOT NULL,
    IsActive        INTEGER NOT NULL DEFAULT 0,
    SkipPermissions INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ScheduledPrompt (
    Id                      TEXT    NOT NULL PRIMARY KEY,
    TriggerKind             TEXT    NOT NULL,
    Name                    TEXT    NOT NULL,
    Status                  TEXT    NOT NULL,
    ScheduledAtUtc          TEXT,
    OnlineTerminalSessionId TEXT,
    MissedThresholdMinutes  INTEGER NOT NULL,
    StuckEnabled            INTEGER NOT NULL,
    StuckThresholdMinutes   INTEGER NOT NULL,
    StuckAction             TEXT    NOT NULL,
    StuckNudgePrompt        TEXT    NOT NULL,
    AutoAnswerEnabled       INTEGER NOT NULL,
    CreatedAt               TEXT    NOT NULL,
    ParentPromptId          TEXT,
    RecurrenceKind          TEXT    NOT NULL,
    RecurrenceDaysOfWeek    INTEGER NOT NULL
);

CREATE TABLE IF NOT EXISTS ScheduledPromptStep (
    Id                TEXT    NOT NULL PRIMARY KEY,
    ScheduledPromptId TEXT    NOT NULL,
    StepOrder         INTEGER NOT NULL,
    ProjectId         TEXT,
    PromptText        TEXT    NOT NULL,
    GateStatus        TEXT,
    GateDwellSeconds  INTEGER
);

CREATE TABLE IF NOT EXISTS ScheduledPromptRun (
    Id                TEXT NOT NULL PRIMARY KEY,
    ScheduledPromptId TEXT NOT NULL,
    StartedAtUtc      TEXT NOT NULL,
    FinishedAtUtc     TEXT,
    Outcome           TEXT NOT NULL,
    Detail            TEXT
);

CREATE TABLE IF NOT EXISTS ScheduledPromptStepRun (
    Id            TEXT NOT NULL PRIMARY KEY,
    RunId         TEXT NOT NULL,
    StepId        TEXT NOT NULL,
    Status        TEXT NOT NULL,
    WhenSent      TEXT,
    WhenWorking   TEXT,
    WhenCompleted TEXT,
    Detail        TEXT,
    LastReplyText TEXT
);
", connection))
                command.ExecuteNonQuery();
        }
    }
}
