using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace example
{
    // Makes the working folder's databases (SQLite files, read through the Jet stand-in) from an SQL
    // file in sections: a line "-- database: <file>" starts the SQL of that database; "sj" stands
    // for both bin/sj1.mdb and bin/sj2.mdb.
    public static class Databases
    {
        public static void Make(string dir, string sqlfile)
        {
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            string database = null;
            StringBuilder sql = new StringBuilder();
            foreach (string line in File.ReadAllLines(sqlfile))
            {
                if (line.StartsWith("-- database: "))
                {
                    Run(dir, database, sql.ToString());
                    database = line.Substring("-- database: ".Length).Trim();
                    sql.Clear();
                }
                else sql.AppendLine(line);
            }
            Run(dir, database, sql.ToString());
        }

        // Runs SQL on one database file, making the file if it is not there.
        public static void Exec(string database, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + database))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
        }

        private static void Run(string dir, string database, string sql)
        {
            if (database == null) return;
            string[] files = database == "sj" ? new string[] { "bin/sj1.mdb", "bin/sj2.mdb" } : new string[] { database };
            foreach (string file in files) Exec(Path.Combine(dir, file), sql);
        }
    }
}
