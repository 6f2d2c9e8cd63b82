using System;
using System.Data.SQLite;
using System.IO;

namespace ZaldeRix.Data
{
    /// <summary>
    /// Creates <see cref="SQLiteConnection"/> instances for the application database.
    /// </summary>
    public class SqliteConnectionFactory
    {
        private readonly string _databasePath;

        /// <summary>
        /// Initializes a new <see cref="SqliteConnectionFactory"/> targeting the given database file.
        /// </summary>
        /// <param name="databasePath">Absolute path to the SQLite database file.</param>
        /// <exception cref="ArgumentException"><paramref name="databasePath"/> is <c>null</c> or whitespace.</exception>
        public SqliteConnectionFactory(string databasePath)
        {
            // Whitespace-only paths are rejected as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(databasePath))
                throw new ArgumentException(@"databasePath must not be null or whitespace.", "databasePath");

            _databasePath = databasePath;

            // For a bare file name such as "data.db" the directory is empty and nothing is
            // created. CreateDirectory also creates any missing parent folders.
            string directory = Path.GetDirectoryName(_databasePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Creates a factory using the default database path.
        /// Can be overridden by the ZALDERIX_DB_PATH environment variable.
        /// </summary>
        /// <returns>A configured <see cref="SqliteConnectionFactory"/>.</returns>
        public static SqliteConnectionFactory CreateDefault()
        {
            string overridePath = Environment.GetEnvironmentVariable(@"ZALDERIX_DB_PATH");

            // A blank or whitespace-only variable falls back to the default path instead of
            // reaching the constructor's exception.
            if (!string.IsNullOrWhiteSpace(overridePath))
                return new SqliteConnectionFactory(overridePath);

            string appDataFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"ZaldeRix");

            return new SqliteConnectionFactory(Path.Combine(appDataFolder, @"data.db"));
        }

        /// <summary>
        /// Opens and returns a new SQLite connection.
        /// The caller is responsible for disposing the returned connection.
        /// </summary>
        /// <returns>An open <see cref="SQLiteConnection"/>.</returns>
        public SQLiteConnection CreateOpenConnection()
        {
            // Every call returns a separate connection, and the caller must dispose it.
            SQLiteConnection connection = new SQLiteConnection(@"Data Source=" + _databasePath + @";");
            connection.Open();
            return connection;
        }
    }
}
