using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace Prendario.Tests
{
    /// <summary>
    /// A fresh SQLite database made from the shipped schema and seed (002/Database), in a folder of its own that
    /// becomes |DataDirectory|, so PrendarioContext ("name=Prendario") opens it. The tests of a collection share it.
    /// </summary>
    public class Database : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "prendario-tests-" + Guid.NewGuid().ToString("N"));

        public Database()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            string db = Path.Combine(Folder, "Prendario.db");
            string sql = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
            using (var cn = new SQLiteConnection("Data Source=" + db))
            {
                cn.Open();
                foreach (string file in new[] { "schema.sql", "seed.sql" })
                    using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(sql, file)), cn))
                        cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database>, ICollectionFixture<ServiciosHost> { }
}
