/*
 * Keeps projects in the projects table and maps them to and from the Project model. Every read
 * builds its SELECT from the shared column list, and the list queries go through ReadAll, which
 * opens a connection, lets the caller bind parameters and maps each row with MapProject. Insert
 * and Update share one parameter builder, so a project is encoded identically on both paths:
 * colour as an ARGB integer, favourite as 1 or 0, and icon source as its enum name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Data.Repositories
{
    /// <summary>
    /// SQLite implementation of <see cref="IProjectRepository"/> for managing the Projects table.
    /// </summary>
    public class ProjectRepository : IProjectRepository
    {
        /// <summary>
        /// MapProject reads columns by position, so this order must match its indexes 0 to 8.
        /// </summary>
        private const string SelectColumns =
            @"Id, GroupId, Name, Description, Color, IsFavorite, Path, Icon, IconSource";

        private readonly SqliteConnectionFactory _connectionFactory;

        /// <summary>
        /// Initializes a new <see cref="ProjectRepository"/>.
        /// </summary>
        /// <param name="connectionFactory">Factory for creating database connections.</param>
        public ProjectRepository(SqliteConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <inheritdoc/>
        public Project? GetById(Guid id)
        {
            // Returns null when no project has the id.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"SELECT " + SelectColumns + @" FROM projects WHERE Id = @Id;", connection))
            {
                command.Parameters.AddWithValue(@"@Id", id.ToString());
                using (SQLiteDataReader reader = command.ExecuteReader())
                    return reader.Read() ? MapProject(reader) : (Project?)null;
            }
        }

        /// <inheritdoc/>
        public IReadOnlyList<Project> GetAll()
        {
            // Passes no configure callback, because the statement has no parameters.
            return ReadAll(
                @"SELECT " + SelectColumns + @" FROM projects ORDER BY Name;", null);
        }

        /// <inheritdoc/>
        public IReadOnlyList<Project> GetByGroupId(Guid groupId)
        {
            // Binds the group id as Guid text, in the same form that AddProjectParameters writes.
            return ReadAll(
                @"SELECT " + SelectColumns + @" FROM projects WHERE GroupId = @GroupId ORDER BY Name;",
                cmd => cmd.Parameters.AddWithValue(@"@GroupId", groupId.ToString()));
        }

        /// <inheritdoc/>
        public IReadOnlyList<Project> GetFavorites()
        {
            // Favourites are stored as the integer 1, so this filter matches exactly the rows that
            // AddProjectParameters writes for IsFavorite true.
            return ReadAll(
                @"SELECT " + SelectColumns + @" FROM projects WHERE IsFavorite = 1 ORDER BY Name;", null);
        }

        /// <inheritdoc/>
        public void Insert(Project project)
        {
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"INSERT INTO projects (Id, GroupId, Name, Description, Color, IsFavorite, Path, Icon, IconSource)
                  VALUES (@Id, @GroupId, @Name, @Description, @Color, @IsFavorite, @Path, @Icon, @IconSource);",
                connection))
            {
                // Parameters are matched by name, so adding @Id after the shared set does not
                // affect the statement.
                AddProjectParameters(command, project);
                command.Parameters.AddWithValue(@"@Id", project.Id.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <inheritdoc/>
        public void Update(Project project)
        {
            // Rewrites every column apart from Id. An unknown id leaves the table unchanged and
            // raises no error.
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"UPDATE projects SET GroupId = @GroupId, Name = @Name, Description = @Description,
                   Color = @Color, IsFavorite = @IsFavorite, Path = @Path, Icon = @Icon, IconSource = @IconSource
                  WHERE Id = @Id;", connection))
            {
                AddProjectParameters(command, project);
                command.Parameters.AddWithValue(@"@Id", project.Id.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <inheritdoc/>
        public void Delete(Guid id)
        {
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(
                @"DELETE FROM projects WHERE Id = @Id;", connection))
            {
                command.Parameters.AddWithValue(@"@Id", id.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens a connection, runs the optional configure callback to bind parameters, and maps
        /// every row. The result is an empty list when nothing matches.
        /// </summary>
        private IReadOnlyList<Project> ReadAll(string sql, Action<SQLiteCommand>? configure)
        {
            List<Project> result = new List<Project>();
            using (SQLiteConnection connection = _connectionFactory.CreateOpenConnection())
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                configure?.Invoke(command);
                using (SQLiteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(MapProject(reader));
            }
            return result;
        }

        private static void AddProjectParameters(SQLiteCommand command, Project project)
        {
            command.Parameters.AddWithValue(@"@GroupId", project.GroupId.ToString());
            command.Parameters.AddWithValue(@"@Name", project.Name);
            command.Parameters.AddWithValue(@"@Description", project.Description ?? (object)DBNull.Value);
            // The colour is stored as its 32-bit ARGB value. For example, opaque red is written as
            // -65536 and read back by Color.FromArgb.
            command.Parameters.AddWithValue(@"@Color", project.Color.ToArgb());
            command.Parameters.AddWithValue(@"@IsFavorite", project.IsFavorite ? 1 : 0);
            command.Parameters.AddWithValue(@"@Path", project.Path);
            command.Parameters.AddWithValue(@"@Icon", project.Icon ?? (object)DBNull.Value);
            // The enum is stored by name rather than by number, so renaming a ProjectIconSource
            // member would stop stored rows from parsing.
            command.Parameters.AddWithValue(@"@IconSource", project.IconSource.ToString());
        }

        /// <summary>
        /// Integer columns are read through Convert, because SQLite hands them back as 64-bit
        /// values. A favourite flag counts as true only when it equals 1. Enum.Parse throws when
        /// the stored IconSource name is not a member of ProjectIconSource.
        /// </summary>
        private static Project MapProject(IDataRecord record)
        {
            return new Project
            {
                Id = Guid.Parse(record.GetString(0)),
                GroupId = Guid.Parse(record.GetString(1)),
                Name = record.GetString(2),
                Description = record.IsDBNull(3) ? (string?)null : record.GetString(3),
                Color = Color.FromArgb(Convert.ToInt32(record.GetValue(4))),
                IsFavorite = Convert.ToInt64(record.GetValue(5)) == 1,
                Path = record.GetString(6),
                Icon = record.IsDBNull(7) ? (string?)null : record.GetString(7),
                IconSource = (ProjectIconSource)Enum.Parse(typeof(ProjectIconSource), record.GetString(8))
            };
        }
    }
}
