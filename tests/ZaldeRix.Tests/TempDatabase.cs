using System;
using System.IO;
using ZaldeRix.Data;

namespace ZaldeRix.Tests
{
    /// <summary>A database file of its own, initialised as the program does, removed afterwards.</summary>
    public sealed class TempDatabase : IDisposable
    {
        public TempDatabase()
        {
            // A new GUID folder per instance keeps tests from sharing one database file.
            Folder = Path.Combine(Path.GetTempPath(), "zx-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            DatabasePath = Path.Combine(Folder, "data.db");
            Factory = new SqliteConnectionFactory(DatabasePath);
            new DatabaseInitializer(Factory).Initialize();
        }

        public string Folder { get; }

        public string DatabasePath { get; }

        public SqliteConnectionFactory Factory { get; }

        /// <summary>
        /// Makes this file the one that SqliteConnectionFactory.CreateDefault() opens (ZALDERIX_DB_PATH),
        /// as the screens that open their own connection need, until disposed.
        /// </summary>
        public TempDatabase AsDefault()
        {
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", DatabasePath);
            return this;
        }

        public void Dispose()
        {
            // Cleared on every dispose, whether or not AsDefault was called.
            Environment.SetEnvironmentVariable("ZALDERIX_DB_PATH", null);
            try
            {
                // An IOException leaves the folder behind in the temp directory instead of failing
                // the test.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
