/*
 * Keeps the treasure shard configuration in a local SQLite table named ShatterDB and mirrors its
 * rows in a dictionary keyed by shard Id. F_UpdataFromServer empties the table and the cache and
 * returns the result of the server request. The XML reply passed to F_RecvServerConfig is inserted
 * row by row, and F_LoadConfig copies the table into the dictionary. Some lookups use that
 * dictionary and return empty string, -1 or null when nothing is found. Others query the table
 * directly, so they work before any load but read the disk on every call.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ShatterConfigDB : ConfigDBBase
{

    /// <summary>
    ///     功能:   法宝碎片基本信息
    /// </summary>
    public class ShatterBasic
    {
        /// <summary>
        /// Primary lookup key, stored in the Id column.
        /// </summary>
        public int nId;
        /// <summary>
        /// Groups shards under one treasure; the count, distinct-count and minimum queries all
        /// filter or group on it.
        /// </summary>
        public int nFaBaoId;
        public int nShatterNameId;
        /// <summary>
        /// Returned by F_getShatterDescById.
        /// </summary>
        public int nShatterDicId;
        public string strPicName;

        /// <summary>
        /// This field and the three below come from text columns with defaults, which F_LoadConfig
        /// parses.
        /// </summary>
        public int ImgOffSetX;
        public int ImgOffSetY;
        public float ImgSize;
        public string ImgName;
    }

    /// <summary>
    ///     功能:   Key值唯一性
    /// </summary>
    private Dictionary<long, ShatterBasic> m_ShatterManage = new Dictionary<long, ShatterBasic>(); 

    /// <summary>
    ///      功能:   构造
    /// </summary>
    public ShatterConfigDB()
    {
        // Runs when the object is built, so m_DBMgr must already be usable at that point; the
        // value is stored as a string.
        m_DBMgr.F_SetGlobalVal(EM_GlobalKey.LoginDuoBaoSceneViewId, "82001");
    }

    /*********************************************************************/
    //                          固有六件函数
    /*********************************************************************/

    /// <summary>
    ///     功能:  还原数据唯一性
    /// </summary>
    public override void RestConfig()
    {
        // Clears only the cache; the table rows remain.
        this.m_ShatterManage.Clear();
    }

    /// <summary>
    ///     功能:  判断本地表格是否存在
    /// </summary>
    public override bool F_isExitConfigTable()
    {
        return this.m_DBMgr.m_SQLBaseHandle.isTableExist("ShatterDB");
    }

    /// <summary>
    ///     功能:  创建本地表格
    /// </summary>
    public override void F_CreateSqlTable()
    {
        // Text image columns with defaults let inserts that omit them still yield parseable
        // values: '0', '0', '1' and ''.
        string query = "CREATE TABLE ShatterDB (Id int, faBaoId int, shatterNameId int, shatterDicId int, picName text, ImgOffsetX text default '0', ImgOffsetY text default '0', ImgSize text default '1', ImgName text default '')";
        this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    /// <summary>
    ///     功能:  加载表格数据
    /// </summary>
    public override void F_LoadConfig()
    {
        string query = "select * from ShatterDB";
        
        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            ShatterBasic tep = new ShatterBasic();

            // The Id is read first so that a repeated Id keeps its first row and skips the rest.
            tep.nId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Id"));

            if (!this.m_ShatterManage.ContainsKey(tep.nId))
            {
                tep.nFaBaoId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("faBaoId"));
                tep.nShatterNameId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("shatterNameId"));
                tep.nShatterDicId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("shatterDicId"));
                tep.strPicName = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("picName"));
                // A default '0' parses to 0 here, and '1' below gives an ImgSize of 1.0f.
                tep.ImgOffSetX = int.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgOffsetX")));
                tep.ImgOffSetY = int.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgOffsetY")));
                tep.ImgSize = float.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgSize")));
                tep.ImgName = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgName"));

                this.m_ShatterManage.Add(tep.nId, tep);
            }    
        }
        // Releases the reader after the last row.
        sqliteDataReader.Close();
    }

    /// <summary>
    ///     功能:   更新本地资源 其实就是先删除 再下载服务器 
    /// </summary>
    public override string F_UpdataFromServer()
    {
        // If the table is missing, no delete runs and only the request is sent.
        if (F_isExitConfigTable())
        {
            //删掉本地内容
            this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("ShatterDB"));
            this.m_ShatterManage.Clear();
        }

        // Returns the result of the server request unchanged.
        return this.m_NetMgr.F_SendResourcesRequest("TREASURES_CONFIG_TABLE");
    }

    /// <summary>
    ///     功能:   解析回传的XML文档 存储到本地平台数据
    /// </summary>
    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument xd = new XmlDocument();

        xd.LoadXml(xml);

        // Only Shatter elements directly under the root Data element are matched.
        XmlNodeList matches = xd.SelectNodes("Data/Shatter");//必须和XML文件对应

        if (matches != null)
        {
            string query = string.Empty;
            int nId = 0;
            int nFaBaoId = 0;
            int nShatterNameId = 0;
            int nShatterDicId = 0;
            string strPicName = string.Empty;

            // There is no cache check here, so every node becomes an insert, including repeated
            // ids.
            foreach (XmlNode xn in matches)
            {
                nId = int.Parse(xn.Attributes["id"].Value);
                nFaBaoId = int.Parse(xn.Attributes["faBaoId"].Value);
                nShatterNameId = int.Parse(xn.Attributes["ShatterNameId"].Value);
                nShatterDicId = int.Parse(xn.Attributes["ShatterDicId"].Value);
                strPicName = xn.Attributes["PicName"].Value.ToString();
                // SQLite matches column names without regard to case, so ShatterDicId and PicName
                // reach shatterDicId and picName; the image columns take their defaults.
                query = "INSERT INTO ShatterDB(Id,faBaoId,shatterNameId,ShatterDicId,PicName) VALUES (" + nId + "," + nFaBaoId + "," + nShatterNameId + "," + nShatterDicId + ",'" + strPicName.Replace("'", "''") + "');";
                this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
            }
            Debug.Log("碎片解析完成");
        }
    }

    /// <summary>
    ///     功能:   通过碎片ID获得法宝ID
    /// </summary>
    public int F_getFaBaoIdbyShatterId(int nShatterId)
    {
        string query = string.Empty;
        int ret = 0;

        // Queries the table rather than the cache; if several rows match, the last one read wins,
        // and 0 comes back when none match.
        query = "SELECT faBaoId FROM ShatterDB WHERE Id =" + nShatterId;

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            ret = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("faBaoId"));
        }
        sqliteDataReader.Close();

        return ret;
    }

    /// <summary>
    ///     功能:   获取法宝所需碎片数量
    /// </summary>
    public int F_getFaBaoNeedShatterCount(int nFaBaoId)
    {
        string query = string.Empty;
        int ret = 0;

        // COUNT always returns one row; for example, three shards with faBaoId 5 give 3, and an
        // unknown id gives 0.
        query = "SELECT COUNT(*) AS faBaoNeedShaterCount FROM ShatterDB WHERE faBaoId =" + nFaBaoId;

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            ret = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("faBaoNeedShaterCount"));
        }
        sqliteDataReader.Close();

        return ret;
    }
    /// <summary>
    ///     功能:   纪录法宝总数
    /// </summary>
    public int F_FabaoCount()
    {
        string query = string.Empty;
        int ret = 0;

        // Counts each treasure once: shards with faBaoId 5, 5 and 7 give 2.
        query = "select count(DISTINCT faBaoId) as 'Res' from ShatterDB";

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            ret = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Res"));
        }
        sqliteDataReader.Close();

        return ret;
    }

    /// <summary>
    ///     功能:   按编号得到碎片的路径
    /// </summary>
    public string F_getShatterPicPath(int nNum)
    {
        // Returns an empty string for an id that has not been loaded.
        if (this.m_ShatterManage.ContainsKey(nNum))
        {
            return this.m_ShatterManage[nNum].strPicName;
        }

        return string.Empty;
    }

    /// <summary>
    ///     功能:   获取当前法宝碎片 起始ID
    /// </summary>
    public int F_getShatterIdStart(int nFaBaoId)
    {
        string query = string.Empty;
        int ret = 0;

        // Takes the smallest shard Id for the treasure; for example, shards 101, 102 and 103 give
        // 101.
        query = "SELECT min(Id) as 'Res' from ShatterDB WHERE faBaoId =" + nFaBaoId;

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (sqliteDataReader.Read())
        {
            ret = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Res"));
        }
        sqliteDataReader.Close();

        return ret;
    }

    /// <summary>
    ///     功能:   根据碎片id得到碎片的描述id
    /// </summary>
    public int F_getShatterDescById(int id)
    {
        // -1 marks an id that is not in the cache.
        int _id = -1;
        if (this.m_ShatterManage.ContainsKey(id))
        {
            _id = this.m_ShatterManage[id].nShatterDicId;
        }

        return _id;
    }

    /// <summary>
    ///     功能:   通过Key值寻找数据
    /// </summary>
    public ShatterConfigDB.ShatterBasic F_getShatterById(long id)
    {
        // Returns null when the id has not been loaded.
        if (this.m_ShatterManage.ContainsKey(id))
        {
            return this.m_ShatterManage[id];
        }

        return null;
    }

    /// <summary>
    ///     功能:   判断是否含有这个碎片－－以确定是否可添加
    /// </summary>
    public bool F_IsShatterId(long Id)
    {

        // True only for ids that F_LoadConfig has placed in the cache.
        if (this.m_ShatterManage.ContainsKey(Id))
        {
            return true;
        }

        return false;
    }


    /*********************************************************************/
    //                  私有函数
    /*********************************************************************/

    /// <summary>
    ///     功能:   删除表数据
    /// </summary>
    private string DeleteDataQuery(string TableName)
    {
        // Deletes every row but keeps the table definition.
        string query = "DELETE FROM " + TableName;

        return query;
    }
}
