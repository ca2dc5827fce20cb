/*
 * Wraps one SQLite connection and builds SQL text by concatenation for table creation, inserts,
 * updates, deletes, selects and count queries. Open the connection first, through the string
 * constructor or OpenDB, then call the helpers; each helper ends in ExecuteQuery, which stores the
 * latest command and reader in fields and returns that reader to the caller. Table and column
 * names used as identifiers are concatenated as given; some helpers quote and escape values
 * through EscapeValue while others insert them unquoted. CloseSqlConnection releases the stored
 * objects.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class SQLDB
{

    private SqliteConnection dbConnection;
    /// <summary>
    /// Hold only the most recent command and reader; each ExecuteQuery call replaces them, so
    /// CloseSqlConnection disposes just the last pair.
    /// </summary>
    private SqliteCommand dbCommand;
    private SqliteDataReader reader;

    public SQLDB(string connectionString)
    {
        OpenDB(connectionString);
    }

    /// <summary>
    /// Leaves dbConnection null; OpenDB must run before any helper, since ExecuteQuery calls
    /// CreateCommand on it.
    /// </summary>
    public SQLDB() { }

    /// <summary>
    /// 打开数据库
    /// </summary>
    /// <param name="connectionString">连接字符串</param>
    public void OpenDB(string connectionString)
    {
        // Failures are only logged: if the constructor throws, dbConnection keeps its earlier
        // value, and if Open throws it holds an unopened connection, so the error shows up again
        // at the first query.
        try
        {
            dbConnection = new SqliteConnection(connectionString);
            dbConnection.Open();
        }
        catch (System.Exception e)
        {
            string temp = e.ToString();
            Debug.Log(temp);
        }
    }

    /// <summary>
    /// 关闭所以连接
    /// </summary>
    public void CloseSqlConnection()
    {
        // Disposes the command, then the reader, then closes the connection; nulling each field
        // lets this run again without touching disposed objects.
        if (dbCommand != null)
        {
            dbCommand.Dispose();
        }
        dbCommand = null;
        if (reader != null)
        {
            reader.Dispose();
        }
        reader = null;
        if (dbConnection != null)
        {
            dbConnection.Close();
        }
        dbConnection = null;
    }

    /// <summary>
    /// 转义单引号
    /// </summary>
    /// <param name="value">值</param>
    /// <returns></returns>
    private static string EscapeValue(string value)
    {
        // Doubles each single quote so the text can sit inside a single-quoted SQL literal, e.g.
        // O'Neil becomes O''Neil; null stays null and then concatenates as empty text.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// sql语句查询
    /// </summary>
    /// <param name="sqlQuery">Sql语句</param>
    /// <returns>返回数据读取器</returns>
    public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sqlQuery;
        reader = dbCommand.ExecuteReader();
        return reader;
    }

    /// <summary>
    /// 读取整个数据库的内容
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <returns></returns>
    public SqliteDataReader ReadFullTable(string tableName)
    {
        string query = "SELECT * FROM " + tableName;
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 插入与之相关的值
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="cols">字段</param>
    /// <param name="colsvalues">值</param>
    /// <param name="selectkey">与之相关字段</param>
    /// <param name="selectvalue">与之相关的字段的数据</param>
    /// <returns></returns>
    public SqliteDataReader UpdateInto(string tableName, string[] cols,
                                    string[] colsvalues, string selectkey, string selectvalue)
    {
        string query;
        // Values go in unquoted, so text values must arrive already quoted; the loop runs to
        // colsvalues.Length, so cols needs at least as many entries. E.g. cols {a,b}, values
        // {1,2}, key id, value 3 give UPDATE T SET a = 1, b =2 WHERE id = 3. Empty arrays throw at
        // index 0.
        query = "UPDATE " + tableName + " SET " + cols[0] + " = " + colsvalues[0];
        for (int i = 1; i < colsvalues.Length; i++)
        {
            query += ", " + cols[i] + " =" + colsvalues[i];
        }
        query += " WHERE " + selectkey + " = " + selectvalue + " ";
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 删除与该值相关的内容
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="cols">字段</param>
    /// <param name="colsvalues">值</param>
    /// <returns></returns>
    public SqliteDataReader Delete(string tableName, string[] cols, string[] colsvalues)
    {
        string query;
        // Conditions are joined with OR, so a row matching any one pair is deleted; cols {a,b},
        // values {1,2} give DELETE FROM T WHERE a = 1 or b = 2.
        query = "DELETE FROM " + tableName + " WHERE " + cols[0] + " = " + colsvalues[0];
        for (int i = 1; i < colsvalues.Length; i++)
        {
            query += " or " + cols[i] + " = " + colsvalues[i];
        }
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 在表中插入值
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="cols">字段</param>
    /// <param name="values">值</param>
    public SqliteDataReader InsertIntoSpecific(string tableName, string[] cols, string[] values)
    {
        // Values are inserted unquoted, so each must already be SQL literal text such as 5 or
        // 'abc'.
        if (cols.Length != values.Length)
        {
            throw new SqliteException("columns.Length != values.Length");
        }

        string query = "INSERT INTO " + tableName + "(" + cols[0];
        for (int i = 1; i < cols.Length; i++)
        {
            query += ", " + cols[i];
        }
        query += ") VALUES (" + values[0];
        for (int i = 1; i < values.Length; i++)
        {
            query += ", " + values[i];
        }
        query += ")";
        return ExecuteQuery(query);
    }

    public SqliteDataReader DeleteContents(string tableName)
    {
        // No WHERE clause, so every row is removed while the table itself remains.
        string query = "DELETE FROM " + tableName;
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 创建表
    /// </summary>
    /// <param name="name">表名</param>
    /// <param name="col">字段</param>
    /// <param name="colType">类型</param>
    public SqliteDataReader CreateTable(string name, string[] col, string[] colType)
    {
        if (col.Length != colType.Length)
        {
            throw new SqliteException("columns.Length != colType.Length");
        }
        // Each column is followed by its type text, e.g. col {id,name}, colType {INTEGER,TEXT}
        // give CREATE TABLE T (id INTEGER, name TEXT).
        string query = "CREATE TABLE " + name + " (" + col[0] + " " + colType[0];
        for (int i = 1; i < col.Length; i++)
        {
            query += ", " + col[i] + " " + colType[i];
        }
        query += ")";
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 查询数据库表中特定的数据内容
    /// </summary>
    /// <param name="tableName">需要指定数据库的表名称</param>
    /// <param name="items">需要指定的字段(需要列出来)</param>
    /// <param name="col">元祖</param>
    /// <param name="operation">逻辑运算符</param>
    /// <param name="values">元祖</param>
    public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values)
    {
        // Each condition needs a column, an operator and a value at the same position; items is
        // separate and may have any nonzero length.
        if (col.Length != operation.Length || operation.Length != values.Length)
        {
            throw new SqliteException("col.Length != operation.Length != values.Length");
        }
        string query = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            query += ", " + items[i];
        }
        // The operator is placed with no spaces and each value is escaped and single-quoted; items
        // {name}, col {lvl}, operation {>=}, values {3} give SELECT name FROM T WHERE lvl>='3'
        // ORDER BY lvl, name, sorting by the first condition column, then the first selected item.
        query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "'" + EscapeValue(values[0]) + "' ";
        for (int i = 1; i < col.Length; i++)
        {
            query += " AND " + col[i] + operation[i] + "'" + EscapeValue(values[i]) + "' ";
        }
        query += " ORDER BY " + col[0] + ", " + items[0];
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 创建插入值的语句
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="values">我们需要插入的数据</param>
    /// <returns></returns>
    public SqliteDataReader InsertInto(string tableName, string[] values)
    {
        // Every value is escaped and quoted, and no column list is given, so the values fill the
        // table's columns in declared order.
        string query = "INSERT INTO " + tableName + " VALUES ('" + EscapeValue(values[0]) + "'";
        for (int i = 1; i < values.Length; i++)
        {
            query += ", '" + EscapeValue(values[i]) + "'";
        }
        query += ")";
        return ExecuteQuery(query);
    }

    /// <summary>
    /// 对插入的数据具有不确定性的时候，我们采取的相关操作
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="name">名字</param>
    /// <param name="time">时间</param>
    /// <param name="Level">等级</param>
    /// <returns></returns>
    public SqliteDataReader InsertX(string tableName, string name, int time, string Level)
    {
        string query;
        string query1 = "SELECT * FROM " + tableName + " where time=" + time;
        if (ExecuteQuery(query1) == null)
        {

        }
        if (ExecuteQuery(query1) != null)
        {
            query = "UPDATE " + tableName + " SET " + (time - 1) + "where time>=" + time;
        }
        else
        {
            query = "Insert into (" + name + "," + time + "," + Level + ")" + tableName + " values (?,?,?)";
        }

        return ExecuteQuery(query);
    }

    public SqliteDataReader AddData(string TableName, string Name, int TimeX, int StarCount, int LevelB, int LevelS)
    {
        // Name is escaped and quoted while the four numbers go in as bare integers, filling the
        // table's columns in declared order.
        string a = "INSERT INTO " + TableName + " VALUES ('" + EscapeValue(Name) + "', " +
        +TimeX + ", " + StarCount + "," + LevelB + "," + LevelS + ")";
        return ExecuteQuery(a);
    }


    /// <summary>
    /// 返回的数据
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="items"></param>
    public SqliteDataReader ReturnData(string tableName, string[] items, int LevelB, int LevelS)
    {
        string a;
        a = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            a += ", " + items[i];
        }
        // Rows matching both level numbers are sorted by Time ascending and capped at five.
        a += " FROM " + tableName + " WHERE LevelB = '" + LevelB.ToString() + "' AND LevelS = '" + LevelS.ToString() + "' ORDER BY Time limit 5";
        return ExecuteQuery(a);
    }

    public SqliteDataReader ReturnDataCount(int LevelB, int LevelS)
    {
        string a;
        // The table name is fixed to PlayerScore; the reader yields one row whose column a holds
        // the count.
        a = "SELECT COUNT (*) AS a FROM PlayerScore WHERE LevelB = '" + LevelB.ToString() + "' AND LevelS = '" + LevelS.ToString() + "' ORDER BY Time";
        return ExecuteQuery(a);
    }

    public SqliteDataReader ReturnLevelBData(string tableName, string[] items, int LevelB)
    {
        string a;
        a = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            a += ", " + items[i];
        }
        // Filters on LevelB alone, again keeping the five earliest rows by Time.
        a += " FROM " + tableName + " WHERE LevelB = '" + LevelB.ToString() + "' ORDER BY Time limit 5";
        return ExecuteQuery(a);
    }

    public SqliteDataReader ReturnLevelBDataCount(int LevelB)
    {
        string a;
        a = "SELECT COUNT (*) AS a FROM PlayerScore WHERE LevelB = '" + LevelB.ToString() + "' ORDER BY Time";
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 检查表是否存在
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    public SqliteDataReader CheckTableExist(string TableName)
    {
        string a;
        // The reader yields one row with column count, 1 when a table of that name exists and 0
        // otherwise.
        a = "select count(*) as count FROM sqlite_master WHERE type = 'table' and name = '" + EscapeValue(TableName) + "'";
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 插入数据库  数据(每次插入的时候都是全部数据)
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    public SqliteDataReader AddData(string TableName, string[] items)
    {
        // Same shape as InsertInto: every item escaped and quoted, filling all columns in order.
        string a = "INSERT INTO " + TableName + " VALUES ('" + EscapeValue(items[0]) + "'";
        for (int i = 1; i < items.Length; i++) { a += ", '" + EscapeValue(items[i]) + "'"; }
        a += ")";
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 判断 是否有数据
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="Value"></param>
    /// <returns></returns>
    public SqliteDataReader CheckDataExsit(string TableName, string Value)
    {
        // Matches on the ID column; the reader's count column is 0 when no row has that ID.
        string a = "select count(*) as count FROM " + TableName + " WHERE ID = '" + EscapeValue(Value) + "'";
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 得到DataCount
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    public SqliteDataReader GetDataCount(string TableName)
    {
        string a = "SELECT COUNT (*) AS count FROM " + TableName;
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 得到TagCount
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    public SqliteDataReader GetTagCount(string TableName)
    {
        // Yields one row per column of the table, so the caller counts rows to get the number of
        // columns.
        string a = "PRAGMA table_info(" + TableName + ")";
        return ExecuteQuery(a);
    }
    /// <summary>
    /// 数据库查询固定Value
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="items">查询的列值</param>
    /// <param name="Name">参数名</param>
    /// <param name="Value">参数的值</param>
    /// <returns></returns>
    public SqliteDataReader GetData(string tableName, string[] items, string Name, string Value)
    {
        string a;
        a = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            a += ", " + items[i];
        }
        // Name and Value are concatenated unquoted, so a text Value must carry its own quotes,
        // e.g. 'abc' with the quotes included.
        a += " FROM " + tableName + " WHERE " + Name + " = " + Value;
        return ExecuteQuery(a);
    }

    public SqliteDataReader GetData(string tableName, string item, string Name, string Value)
    {
        string a;
        a = "SELECT " + item + " FROM " + tableName + " WHERE " + Name + " = " + Value;
        return ExecuteQuery(a);
    }

    public SqliteDataReader GetData(string tableName, string item, string Name, string operation, string Value)
    {
        string a;
        // The operator text sits between spaces, so forms like Name >= 3 or Name LIKE 'a%' both
        // build.
        a = "SELECT " + item + " FROM " + tableName + " WHERE " + Name + " " + operation + " " + Value;
        return ExecuteQuery(a);
    }
    /// <summary>
    /// 数据库查询
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="items">查询的列值</param>
    /// <param name="Name">参数名</param>
    /// <param name="operation">判断符号</param>
    /// <param name="Value">参数值</param>
    /// <returns></returns>
    public SqliteDataReader GetData(string tableName, string[] items, string Name, string operation, string Value)
    {
        string a;
        a = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            a += ", " + items[i];
        }
        a += " FROM " + tableName + " WHERE " + Name + " " + operation + " " + Value;
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 数据库更新单个Tag
    /// </summary>
    /// <param name="tableName">数据库名</param>
    /// <param name="UpdateTag">更新的Tag</param>
    /// <param name="Value">更新的Tag的Value</param>
    /// <returns></returns>
    public SqliteDataReader UpdateData(string tableName, string UpdateTag, string Value)
    {
        string a;
        // No WHERE clause: the value is written to this column in every row of the table.
        a = "UPDATE " + tableName + " SET " + UpdateTag + " = '" + EscapeValue(Value) + "'";
        return ExecuteQuery(a);
    }

    /// <summary>
    /// 数据库 更新N个Tag
    /// </summary>
    /// <param name="tableName">数据库名</param>
    /// <param name="UpdateTag">更新的Tag[]</param>
    /// <param name="Value">更新的Tag的Value[]</param>
    /// <returns></returns>
    public SqliteDataReader UpdateData(string tableName, string[] UpdateTag, string[] Value)
    {
        string a;
        // UpdateTag.Length drives the loop, so Value needs at least as many entries; each value is
        // escaped and quoted, and every row is updated.
        a = "UPDATE " + tableName + " SET " + UpdateTag[0] + " = '" + EscapeValue(Value[0]) + "'";
        for (int i = 1; i < UpdateTag.Length; i++)
        {
            a += ", " + UpdateTag[i] + " = '" + EscapeValue(Value[i]) + "'";
        }
        return ExecuteQuery(a);
    }
}
