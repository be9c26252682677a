using System;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace tests
{
    // A fresh working folder as the host program has it: the shipped app/ folder (settings,
    // templates, hwp), the databases made from schema.sql; it becomes the current directory.
    public static class Workdir
    {
        public static string Make()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "schema.sql"))) root = Path.GetDirectoryName(root.TrimEnd('/'));

            string dir = Path.Combine(Path.GetTempPath(), "hf_save_" + Path.GetRandomFileName());
            Copy(Path.Combine(root, "app"), dir);
            Directory.CreateDirectory(Path.Combine(dir, "bin"));

            string database = null;
            StringBuilder sql = new StringBuilder();
            foreach (string line in File.ReadAllLines(Path.Combine(root, "schema.sql")))
            {
                if (line.StartsWith("-- database: "))
                {
                    Create(dir, database, sql.ToString());
                    database = line.Substring("-- database: ".Length).Trim();
                    sql.Clear();
                }
                else sql.AppendLine(line);
            }
            Create(dir, database, sql.ToString());

            Environment.CurrentDirectory = dir;
            return dir;
        }

        // Runs SQL on a database of the current working folder ("bin/sj1.mdb").
        public static void Exec(string database, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + database))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
        }

        private static void Create(string dir, string database, string sql)
        {
            if (database == null) return;
            string[] files = database == "sj" ? new string[] { "bin/sj1.mdb", "bin/sj2.mdb" } : new string[] { database };
            foreach (string file in files) Exec(Path.Combine(dir, file), sql);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from)) Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
        }
    }
}
