/*
 * Finds the repository root and rebuilds the SQLite database that the site's DataContext opens.
 * The assembly attribute turns off parallel test runs, because every test shares one database file
 * and the process-wide DataDirectory setting.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALMEMEX.Tests
{
    static class TestDatabase
    {
        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, and two folders up from
        /// src/CALMEMEX.Tests is the repository root.
        /// </summary>
        public static string Root([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
        }

        // A fresh database from the schema that ships with the site, where DataContext's |DataDirectory| points.
        public static void Fresh()
        {
            string folder = Path.Combine(Path.GetTempPath(), "clinic-tests");
            Directory.CreateDirectory(folder);
            // Sets |DataDirectory| for the whole AppDomain, so the controllers' connections
            // resolve to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            // Deleting first means the schema script always runs against an empty file;
            // File.Delete does nothing if the file is missing.
            File.Delete(Path.Combine(folder, "clinic.db"));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "clinic.db")))
            using (SqliteCommand command = new SqliteCommand(File.ReadAllText(Path.Combine(Root(), "src", "CALMEMEX", "App_Data", "schema.sql")), connection))
            {
                connection.Open();
                // The whole schema script runs as one command.
                command.ExecuteNonQuery();
            }
        }
    }
}
