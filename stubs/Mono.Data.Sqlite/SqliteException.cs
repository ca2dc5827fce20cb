// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider), handing on to Microsoft.Data.Sqlite.
namespace Mono.Data.Sqlite
{
    /// <summary>An SQLite error raised by the game itself; carries SQLITE_ERROR (1) as its code.</summary>
    public class SqliteException : Microsoft.Data.Sqlite.SqliteException
    {
        public SqliteException(string message) : base(message, 1)
        {
        }
    }
}
