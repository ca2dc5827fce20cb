/*
 * Wraps three SQLite files found under the resource path of a DBManager located by tag: a versions
 * file, a login assets file and a game assets file. F_OpenDBFile opens the versions and login
 * connections, and openDbAssetsGame opens the game assets one. Each connection is created only
 * while its field is null, so repeated calls reuse it. Table checks return false when their
 * connection isn't open, while query methods pass SQL straight through and need it opened first.
 * F_CloseDBFile closes and clears all three so they can be reopened.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;

public class SQLBaseHandle 
{
	private SQLDB db;
    private SQLDB db_version;
	private DBManager m_DBMgr;
	private SQLDB n_LoginDB;

	// Use this for initialization
    public SQLBaseHandle()
	{
		// Needs a scene object tagged "DBManager" that carries a DBManager component; its
		// V_ResPath is read later, when the files are opened.
		m_DBMgr = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
	}
	~SQLBaseHandle()
	{
        if (db != null)
            db.CloseSqlConnection();
        if (n_LoginDB != null)
            n_LoginDB.CloseSqlConnection();
	}

	/// <summary>
	/// 检测表是否存在
	/// </summary>
	/// <returns><c>true</c>, if table exist was ised, <c>false</c> otherwise.</returns>
    public bool isTableExist(string TableName)
    {
        bool exist = false;

        if (db != null)
        {
            SqliteDataReader isTableExist = db.CheckTableExist(TableName);
            // The "count" column is read on every row, so the last row decides the result; with no
            // rows count stays 0 and the table is reported missing.
            int count = 0;
            while (isTableExist.Read())
            {
                count = isTableExist.GetInt32(isTableExist.GetOrdinal("count"));
            }
            //如果 存在 数据表
            if (count != 0)
            {
                exist = true;
            }

            isTableExist.Close();
            isTableExist.Dispose();
        }

        return exist;
    }

    /// <summary>
    /// 检测表是否存在
    /// </summary>
    /// <returns><c>true</c>, if table exist was ised, <c>false</c> otherwise.</returns>
    public bool isTableExistForVersions(string TableName)
    {
        bool exist = false;

        if (db_version != null)
        {
            SqliteDataReader isTableExist = db_version.CheckTableExist(TableName);
            int count = 0;
            while (isTableExist.Read())
            {
                count = isTableExist.GetInt32(isTableExist.GetOrdinal("count"));
            }
            //如果 存在 数据表
            if (count != 0)
            {
                exist = true;
            }

            isTableExist.Close();
            isTableExist.Dispose();
        }

        return exist;
    }

	/// <summary>
	/// The game assets connection must be opened by openDbAssetsGame first, or db is null and the
	/// call throws; the caller owns the returned reader.
	/// </summary>
	public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        return db.ExecuteQuery(sqlQuery);
    }

    public SqliteDataReader ExecuteQueryForVersions(string sqlQuery)
    {
        Debug.Log("ExecuteQueryForVersions(), sqlQuery:" + sqlQuery);
        return db_version.ExecuteQuery(sqlQuery);
    }

    /// <summary>
    /// 打开数据库文件
    /// </summary>
    public void F_OpenDBFile()
	{
        if (db_version == null)
        {
            // A path of "/res" gives "data source=/res/versions.db".
            db_version = new SQLDB("data source=" + m_DBMgr.V_ResPath + "/versions.db");
        }

        if (n_LoginDB == null)
		{
            n_LoginDB = new SQLDB( "data source=" + m_DBMgr.V_ResPath + "/LoginAssetsGame.db" );
		}
	}

    /// <summary>
    /// Kept apart from F_OpenDBFile, so isTableExist, ExecuteQuery and ClearVer depend on this
    /// call.
    /// </summary>
    public void openDbAssetsGame()
    {
        if (db == null)
        {
            db = new SQLDB("data source=" + m_DBMgr.V_ResPath + "/AssetsGame.db");
        }
    }

    /// <summary>
    /// 关闭数据库连接
    /// </summary>
	public void F_CloseDBFile()
	{
		if (db != null) 
		{
			db.CloseSqlConnection();
			// Clearing the field lets the open methods build a fresh connection next time.
			db=null;
		}
		if (n_LoginDB != null)
		{
			n_LoginDB.CloseSqlConnection();
			n_LoginDB=null;
		}
        if (db_version != null)
        {
            db_version.CloseSqlConnection();
            db_version = null;
        }
	}


    /// <summary>
    /// 检测表是否存在
    /// </summary>
    /// <returns><c>true</c>, if table exist was ised, <c>false</c> otherwise.</returns>
    public bool isLoginDBTableExist(string TableName)
    {
        bool exist = false;

        if (n_LoginDB != null)
        {
            SqliteDataReader isTableExist = n_LoginDB.CheckTableExist(TableName);
            int count = 0;
            while (isTableExist.Read())
            {
                count = isTableExist.GetInt32(isTableExist.GetOrdinal("count"));
            }
            //如果 存在 数据表
            if (count != 0)
            {
                exist = true;
            }

            isTableExist.Close();
            isTableExist.Dispose();
        }

        return exist;
    }

    /// <summary>
    /// Needs F_OpenDBFile first, since n_LoginDB is only set there.
    /// </summary>
    public SqliteDataReader LoginExecuteQuery(string sqlQuery)
    {
        Debug.Log("LoginExecuteQuery(), sqlQuery:" + sqlQuery);
        return n_LoginDB.ExecuteQuery(sqlQuery);
    }

    public void ClearVer()
    {
        // Zeroes both version columns on every row with DataBaseVersion above zero, through the
        // game assets connection rather than the versions one; the returned reader is discarded.
        string query = "update ResouresVersionDB set ImageVersion=0,ADVersion=0 where DataBaseVersion>0";
        db.ExecuteQuery(query);
    }
}
