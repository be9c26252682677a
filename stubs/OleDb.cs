// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb), which only Windows has:
// Mono's OleDb throws NotImplemented. Only the members this library calls. It hands the SQL on to
// SQLite through Mono.Data.Sqlite: "Data Source=bin\sj1.mdb" opens the SQLite file bin/sj1.mdb,
// which must exist, as with Jet. '?' parameters bind by position, whatever their name; integer
// values come back as Int32, as Jet's Long Integer does. Closing a connection closes the readers
// it opened and lets go of the file. Compiled only off Windows.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private string path;
        internal SqliteConnection sqlite;
        internal List<IDisposable> opened = new List<IDisposable>(); // readers and their commands

        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    path = part.Substring(eq + 1).Trim().Replace('\\', '/');
                }
            }
        }

        public void Open()
        {
            if (path == null || !File.Exists(path))
            {
                throw new InvalidOperationException("Could not find file '" + path + "'.");
            }
            sqlite = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
            sqlite.Open();
        }

        public void Close()
        {
            foreach (IDisposable one in opened) one.Dispose();
            opened.Clear();
            if (sqlite != null) sqlite.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            values.Add(value);
        }
    }

    public class OleDbCommand
    {
        private string sql;
        private OleDbConnection connection;
        private OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            sql = cmdText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        private SqliteCommand make()
        {
            SqliteCommand cmd = new SqliteCommand(sql, connection.sqlite);
            foreach (object value in parameters.values)
            {
                SqliteParameter p = new SqliteParameter();
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = make();
            SqliteDataReader reader = cmd.ExecuteReader();
            connection.opened.Add(reader);
            connection.opened.Add(cmd);
            return new OleDbDataReader(reader);
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = make()) return OleDbDataReader.jet_value(cmd.ExecuteScalar());
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        internal static object jet_value(object value)
        {
            if (value is long) return (int)(long)value;
            return value;
        }

        public object this[int i]
        {
            get { return jet_value(reader.GetValue(i)); }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public int GetInt32(int i)
        {
            // Converts whatever the column holds, so text such as "12" reads as 12 here. The
            // framework's OleDbDataReader.GetInt32 does no conversion and throws
            // InvalidCastException unless the value is already Int32.
            return Convert.ToInt32(reader.GetValue(i));
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
