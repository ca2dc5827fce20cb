// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider), handing on to Microsoft.Data.Sqlite.
using System;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    /// <summary>A connection to an SQLite file; the game only constructs, opens, closes and makes commands.</summary>
    public class SqliteConnection
    {
        private readonly Microsoft.Data.Sqlite.SqliteConnection _inner;

        /// <param name="connectionString">Mono form ("URI=file:path", optionally ";Version=3") or ADO.NET form ("Data Source=path").</param>
        public SqliteConnection(string connectionString)
        {
            _inner = new Microsoft.Data.Sqlite.SqliteConnection(Translate(connectionString));
        }

        public void Open() => _inner.Open();

        public void Close() => _inner.Close();

        public SqliteCommand CreateCommand() => new SqliteCommand(_inner.CreateCommand());

        /// <summary>Turns a Mono.Data.Sqlite connection string into one Microsoft.Data.Sqlite accepts:
        /// "URI=file:path" becomes "Data Source=path", "Version=..." (always 3 for Mono) is dropped,
        /// and every other key (Data Source, Mode, Cache, Password, ...) is passed on unchanged.</summary>
        internal static string Translate(string connectionString)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            var target = new DbConnectionStringBuilder();
            foreach (string key in source.Keys)
            {
                string value = Convert.ToString(source[key]);
                switch (key.ToLowerInvariant())
                {
                    case "uri":
                        if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7);
                        else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(5);
                        target["Data Source"] = value;
                        break;
                    case "version":
                        break;
                    default:
                        target[key] = value;
                        break;
                }
            }
            return target.ConnectionString;
        }
    }
}
