/*
 * Keeps the props configuration in a local SQLite table named propsDB and mirrors its rows in an
 * in-memory dictionary keyed by id. F_UpdataFromServer empties the table and the cache, then
 * returns whatever the server resource request returns. The XML reply passed to F_RecvServerConfig
 * is written into the table, and F_LoadConfig reads the table back into the dictionary.
 * F_GetPropsInfoById and F_IsPropsId answer only from that dictionary, so they see nothing until
 * F_LoadConfig has run.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class PropsConfigDB : ConfigDBBase
{
    //  时间道具基础信息

    public class propsBase
    {
        /// <summary>
        /// Filled from the SQLite id column, or from the XML id attribute.
        /// </summary>
        public int id;
        /// <summary>
        /// Read from the XML name attribute.
        /// </summary>
        public int nameId;
        public int type;
        public float val;
        /// <summary>
        /// Stored in the descId column.
        /// </summary>
        public int desc;
        public string pic;

        /// <summary>
        /// This field and the three below come from text columns, so F_LoadConfig parses them.
        /// </summary>
        public int ImgOffSetX;
        public int ImgOffSetY;
        public float ImgSize;
        public string ImgName;


    }

    /// <summary>
    /// Keys are long but are filled with int ids; int widens to long, so lookups by either type
    /// match.
    /// </summary>
    private Dictionary<long, propsBase> m_PropsManage = new Dictionary<long, propsBase>();

    public PropsConfigDB()
    {

    }

    /// <summary>
    ///     功能:  还原数据唯一性
    /// </summary>
    public override void RestConfig()
    {

        // Empties only the cache; the propsDB rows stay on disk.
        this.m_PropsManage.Clear();
    }

    /// <summary>
    ///     功能:  判断本地表格是否存在
    /// </summary>
    public override bool F_isExitConfigTable()
    {
        bool isExit = this.m_DBMgr.m_SQLBaseHandle.isTableExist("propsDB");

        return isExit;
    }

    /// <summary>
    ///     功能:  创建本地表格
    /// </summary>
    public override void F_CreateSqlTable()
    {
        // The image columns are text with defaults, so rows inserted without them still parse
        // later: '0' gives 0 and '1' gives 1.0f.
        string query = "CREATE TABLE propsDB (id int, nameId int, type int, val float, descId int,pic text, ImgOffsetX text default '0', ImgOffsetY text default '0', ImgSize text default '1', ImgName text default '')";
        this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    /// <summary>
    ///     功能:  加载表格数据
    /// </summary>
    public override void F_LoadConfig()
    {
        string query = "select * from propsDB";

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            propsBase tep = new propsBase();

            // The id is read first so that a repeated id skips the other columns; the first row
            // with that id is the one kept.
            tep.id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));

            if (!this.m_PropsManage.ContainsKey(tep.id))
            {
                tep.nameId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("nameId"));
                tep.type = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type"));
                tep.val = sqliteDataReader.GetFloat(sqliteDataReader.GetOrdinal("val"));
                tep.desc = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("descId"));
                tep.pic = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("pic"));

                // Parses the text stored in the column, for example the default '0' becomes 0.
                tep.ImgOffSetX = int.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgOffsetX")));
                tep.ImgOffSetY = int.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgOffsetY")));
                tep.ImgSize = float.Parse(sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgSize")));
                tep.ImgName = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ImgName"));


                this.m_PropsManage.Add(tep.id, tep);
            }
        }
        // Releases the reader once every row has been read.
        sqliteDataReader.Close();
    }

    public override string F_UpdataFromServer()
    {
        // When the table does not exist, nothing is deleted and only the request is sent.
        if (F_isExitConfigTable())
        {
            //删掉本地内容
            this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("propsDB"));
            // Lookups return null or false from here until F_LoadConfig runs again.
            this.m_PropsManage.Clear();
        }

        // 通知服务器 更新资源
        return this.m_NetMgr.F_SendResourcesRequest("PROPS_CONFIG_TABLE");

    }

    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument xd = new XmlDocument();

        xd.LoadXml(xml);

        XmlNodeList matches = xd.SelectNodes("Data/props");//必须和XML文件对应

        if (matches != null)
        {
            string query = string.Empty;

            // One instance is reused for every node; only its values are copied into each query
            // string.
            propsBase tep = new propsBase();

            foreach (XmlNode xn in matches)
            {
                tep.id = int.Parse(xn.Attributes["id"].Value);

                // The check reads the cache, which this method does not fill, so rows reach the
                // dictionary only through a later F_LoadConfig.
                if (!this.m_PropsManage.ContainsKey(tep.id))
                {
                    tep.nameId = int.Parse(xn.Attributes["name"].Value);
                    tep.type = int.Parse(xn.Attributes["type"].Value);
                    // Invariant culture parses "1.5" the same on every device locale and writes it
                    // back the same way below.
                    tep.val = float.Parse(xn.Attributes["val"].Value, CultureInfo.InvariantCulture);
                    tep.desc = int.Parse(xn.Attributes["desc"].Value);
                    tep.pic = xn.Attributes["pic"].Value;

                    // The image columns are left out, so the table defaults fill them.
                    query = "INSERT INTO propsDB (id, nameId, type, val, descId,pic) VALUES (" + tep.id
                            + "," + tep.nameId
                            + "," + tep.type
                            + "," + tep.val.ToString(CultureInfo.InvariantCulture)
                            + "," + tep.desc + ",'" + tep.pic.Replace("'", "''")
                            + "');";

                    this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
                }
            }
        }
        Debug.Log("道具资源下载完成");
    }

    // 根据道具id找到对于道具的基本信息
    /// <summary>
    ///     功能:   通过Key值得到值
    /// </summary>
    public PropsConfigDB.propsBase F_GetPropsInfoById(long id)
    {
        // Returns null when the id has not been loaded.
        if (this.m_PropsManage.ContainsKey(id))
        {
            return this.m_PropsManage[id];
        }

        return null;
    }

    //判断cardid是不是道具id
    /// <summary>
    ///     功能:   Props.dictionary.
    /// </summary>
    public bool F_IsPropsId(long baseCardId)
    {
        if (this.m_PropsManage.ContainsKey(baseCardId))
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
        // Removes every row but keeps the table, so F_CreateSqlTable does not need to run again.
        string query = "DELETE FROM " + TableName;

        return query;
    }
}
