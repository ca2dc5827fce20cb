// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider), handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
    /// <summary>Forward-only reader over a query's rows. As in Mono.Data.Sqlite, reading an SQL NULL
    /// gives null for strings and 0 for numbers instead of throwing.</summary>
    public class SqliteDataReader : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteDataReader _inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            _inner = inner;
        }

        public bool Read() => _inner.Read();

        public int GetOrdinal(string name) => _inner.GetOrdinal(name);

        public string GetString(int i) => _inner.IsDBNull(i) ? null : _inner.GetString(i);

        public short GetInt16(int i) => _inner.IsDBNull(i) ? (short)0 : _inner.GetInt16(i);

        public int GetInt32(int i) => _inner.IsDBNull(i) ? 0 : _inner.GetInt32(i);

        public long GetInt64(int i) => _inner.IsDBNull(i) ? 0L : _inner.GetInt64(i);

        public float GetFloat(int i) => _inner.IsDBNull(i) ? 0f : _inner.GetFloat(i);

        public void Close() => _inner.Close();

        public void Dispose() => _inner.Dispose();
    }
}
