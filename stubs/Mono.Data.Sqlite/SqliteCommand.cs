// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider), handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    /// <summary>An SQL command made by <see cref="SqliteConnection.CreateCommand"/>.</summary>
    public class SqliteCommand : IDisposable
    {
        /// <summary>
        /// This stub offers only CommandText, ExecuteReader and Dispose, unlike Mono's
        /// SqliteCommand, which also has ExecuteNonQuery, ExecuteScalar and Parameters.
        /// </summary>
        private readonly Microsoft.Data.Sqlite.SqliteCommand _inner;

        internal SqliteCommand(Microsoft.Data.Sqlite.SqliteCommand inner)
        {
            _inner = inner;
        }

        public string CommandText
        {
            get => _inner.CommandText;
            set => _inner.CommandText = value;
        }

        /// <summary>Runs the SQL (statements without rows, e.g. INSERT/UPDATE/CREATE, run at once, as in Mono) and returns a reader over the rows.</summary>
        public SqliteDataReader ExecuteReader() => new SqliteDataReader(_inner.ExecuteReader());

        public void Dispose() => _inner.Dispose();
    }
}
