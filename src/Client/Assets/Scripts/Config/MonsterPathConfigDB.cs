/*
 * Mirrors a server-supplied table of enemy path strings, keyed by an integer ID, into a local
 * SQLite table and an in-memory dictionary. F_CreateSqlTable creates the table and then calls
 * F_UpdataFromServer. That call empties any existing rows and the dictionary, then requests the
 * resource text over the network. The returned XML goes to F_RecvServerConfig, which inserts one
 * row per Data/EnemyPath node. F_LoadConfig later reads the table back into the dictionary that
 * F_getPathVal_ByID queries, so lookups find nothing until F_LoadConfig has run.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
public class MonsterPathConfigDB : ConfigDBBase
{
    public struct EnemyPath
    {
        public int ID;

        public string Path;
    }

    /// <summary>
    /// Lookup from path ID to its row; filled only by F_LoadConfig and emptied by RestConfig,
    /// F_UpdataFromServer and F_RecvServerConfig.
    /// </summary>
    private Dictionary<int, EnemyPath> Dic_EnemyPathConfigBasic = new Dictionary<int, EnemyPath>();

    public MonsterPathConfigDB()
    {
    }

    /// <summary>
    ///     功能:  创建本地表格
    /// </summary>
    public override void F_CreateSqlTable()
    {
        string query = "CREATE TABLE MonsterPathConfigDB (PathID int, Path Text)";
        this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        
        // The table is created first because F_RecvServerConfig inserts the received rows straight
        // into it.
        string jsonData = F_UpdataFromServer();
        F_RecvServerConfig(jsonData);
    }

    /// <summary>
    ///     功能:  判断本地表格是否存在
    /// </summary>
    public override bool F_isExitConfigTable()
    {

        bool isExit = this.m_DBMgr.m_SQLBaseHandle.isTableExist("MonsterPathConfigDB");

        return isExit; 

    }

    /// <summary>
    ///     功能:  加载表格数据
    /// </summary>
    public override void F_LoadConfig()
    {
        string query = "select * from MonsterPathConfigDB";

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        //先清空数据
        RestConfig();
        while (sqliteDataReader.Read())
        {
            EnemyPath tep = new EnemyPath();
            tep.ID = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("PathID"));
            tep.Path = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("Path"));
          
            //添加数据

            if (!this.Dic_EnemyPathConfigBasic.ContainsKey(tep.ID))
            {
                this.Dic_EnemyPathConfigBasic.Add(tep.ID, tep);

            }


        }
    }

    /// <summary>
    ///     功能:   解析回传的XML文档 存储到本地平台数据
    /// </summary>
    public override void F_RecvServerConfig(string xml)
    {
        string query = string.Empty;

        XmlDocument xd = new XmlDocument();

        xd.LoadXml(xml);

        // The XML must have a root Data element with EnemyPath children, each carrying PathId and
        // Path attributes; int.Parse throws if PathId is not a number.
        XmlNodeList matches = xd.SelectNodes("Data/EnemyPath");//必须和XML文件对应

        foreach (XmlNode xn in matches)
        {
            Dic_EnemyPathConfigBasic.Clear();//关键是这一句           
            EnemyPath eBack = new global::MonsterPathConfigDB.EnemyPath();
            eBack.ID = int.Parse(xn.Attributes["PathId"].Value);
            eBack.Path = xn.Attributes["Path"].Value.ToString();

            // Single quotes are doubled so a path containing an apostrophe stays inside the SQL
            // string literal, e.g. a'b is written as 'a''b'.
            query = "INSERT INTO MonsterPathConfigDB VALUES (" + eBack.ID
                + ",'" + eBack.Path.Replace("'", "''") + "');";

            this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        }
    }



    /// <summary>
    ///     功能:   更新本地资源 其实就是先删除 再下载服务器
    /// </summary>
    public override string F_UpdataFromServer()
    {
        // Old rows are deleted before the request so the rows inserted from the reply do not pile
        // up on top of the previous download.
        if (F_isExitConfigTable())
        {
            //删掉本地内容
            this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("MonsterPathConfigDB"));
            this.Dic_EnemyPathConfigBasic.Clear();
        }

        // 通知服务器 更新资源
        return this.m_NetMgr.F_SendResourcesRequest("MONSTER_PATH_CONFIG_TABLE");
    }

    public override void RestConfig()
    {
        this.Dic_EnemyPathConfigBasic.Clear();

    }

    private string DeleteDataQuery(string TableName)
    {
        string query = "DELETE FROM " + TableName;
        return query;
    }


    /// <summary>
    ///     功能:   得到Path【此时ID为int】
    /// </summary>
    public string F_getPathVal_ByID(int _id)
    {
        // An unknown ID logs an error and yields null, so callers must handle a null path.
        if (!Dic_EnemyPathConfigBasic.ContainsKey(_id))
        {
            Debug.LogError("MonsterPathConfigDB_______F_getPathVal_ByID");
            return null;
        }

        return Dic_EnemyPathConfigBasic[_id].Path;
    }

    // 得到当前数据库的行数量
    /// <summary>
    ///     功能:   得到数据库行数
    /// </summary>
    public int F_getDB_RowCount()
    {
        int rowNum = 0;

        // The query returns a single row, so the loop reads once; the column is looked up by the
        // expression text count(*), and an empty table gives 0.
        string query = "SELECT count(*) FROM MonsterPathConfigDB";

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            rowNum = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("count(*)"));
        }

        sqliteDataReader.Close();

        return rowNum;
    }
}
