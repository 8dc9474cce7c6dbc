using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Raldelio.Tests
{
    /// <summary>
    /// Builds a fresh card database from src/raldelio.sql (plus the rows a test adds) in a temporary
    /// folder and points CardDataBase.DBPath at it, as the settings page does.
    /// </summary>
    public static class TestDatabase
    {
        public static string Folder { get; private set; }

        public static void Create(string extra_sql = "")
        {
            CardDataBase.setTables();
            Folder = Path.Combine(Path.GetTempPath(), "raldelio-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, "raldelio.sqlite3");
            string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "raldelio.sql"));
            using (var conn = new SQLiteConnection("Data Source = " + path))
            {
                conn.Open();
                using var command = conn.CreateCommand();
                command.CommandText = sql + extra_sql;
                command.ExecuteNonQuery();
            }
            CardDataBase.DBPath = path;
        }

        /// <summary>How many handles this process holds open on the files of the test folder (Linux /proc).</summary>
        public static int OpenFiles()
        {
            int count = 0;
            foreach (FileSystemInfo fd in new DirectoryInfo("/proc/self/fd").GetFileSystemInfos())
            {
                if (fd.LinkTarget != null && fd.LinkTarget.StartsWith(Folder)) count++;
            }
            return count;
        }
    }
}
