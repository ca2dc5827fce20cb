/*
 * Stores rebirth costs in a local reLifeDB table and a dictionary keyed by a start value. Each row
 * holds card, prop and cash amounts for three rebirth steps. F_UpdataFromServer clears the table
 * and the cache and requests REBORN_CONFIG_TABLE; the XML it returns is handed to
 * F_RecvServerConfig, which inserts the rows. F_LoadConfig then fills m_ReLifeManage, which the
 * three F_GetStartZSNeed lookups read. F_CreateSqlTable here only creates the table and does not
 * start a download. The lookups cap the step so that start plus step never exceeds 6, and they
 * return -1 when no row or step matches.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ReLifeConfigDB : ConfigDBBase
{
    /// <summary>
    /// One row per start value; the one_, two_ and sec_ prefixes hold the amounts for rebirth step
    /// 1, 2 and 3, matching the switch cases in the lookups.
    /// </summary>
    public class ReLifeBase
    {
        public int start;
        public int one_card;
        public int one_prop;
        public int one_cash;
        public int two_card;
        public int two_prop;
        public int two_cash;
        public int sec_card;
        public int sec_prop;
        public int sec_cash;
    }

    /// <summary>
    /// Keyed by start and filled only by F_LoadConfig; F_RecvServerConfig reads it to skip starts
    /// already cached but never adds to it, so repeated start values within one XML document are
    /// each inserted.
    /// </summary>
    private Dictionary<int, ReLifeBase> m_ReLifeManage = new Dictionary<int, ReLifeBase>();

    public ReLifeConfigDB()
    {
    }

    /// <summary>
    ///     功能:  还原数据唯一性
    /// </summary>
    public override void RestConfig()
    {

        this.m_ReLifeManage.Clear();
    }

    /// <summary>
    ///     功能:  判断本地表格是否存在
    /// </summary>
    public override bool F_isExitConfigTable()
    {
        bool isExit = this.m_DBMgr.m_SQLBaseHandle.isTableExist("reLifeDB");

        return isExit;
    }

    /// <summary>
    ///     功能:  创建本地表格
    /// </summary>
    public override void F_CreateSqlTable()
    {
        string query = "CREATE TABLE reLifeDB (start int, one_card int, one_prop int, one_cash int, two_card int, two_prop int, two_cash int, sec_card int, sec_prop int, sec_cash int)";
        this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    /// <summary>
    ///     功能:  加载表格数据
    /// </summary>
    public override void F_LoadConfig()
    {
        string query = "select * from reLifeDB";

        Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (sqliteDataReader.Read())
        {
            ReLifeBase tep = new ReLifeBase();

            tep.start = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("start"));

            // When several rows share a start value, the first one read is kept, and the other
            // columns are read only for new keys.
            if (!this.m_ReLifeManage.ContainsKey(tep.start))
            {
                tep.one_card = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("one_card"));
                tep.one_prop = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("one_prop"));
                tep.one_cash = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("one_cash"));
                tep.two_card = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("two_card"));
                tep.two_prop = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("two_prop"));
                tep.two_cash = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("two_cash"));
                tep.sec_card = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("sec_card"));
                tep.sec_prop = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("sec_prop"));
                tep.sec_cash = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("sec_cash"));


                this.m_ReLifeManage.Add(tep.start, tep);
            }
        }
        sqliteDataReader.Close();
    }

    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            //删掉本地内容
            this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("reLifeDB"));
            this.m_ReLifeManage.Clear();
        }

        // 通知服务器 更新资源
        return this.m_NetMgr.F_SendResourcesRequest("REBORN_CONFIG_TABLE");
    }

    public override void  F_RecvServerConfig(string xml)
     {
         XmlDocument xd = new XmlDocument();

         xd.LoadXml(xml);

         // The XML must have a root reLife element with config children carrying all ten integer
         // attributes; int.Parse throws on a missing or non-numeric value.
         XmlNodeList matches = xd.SelectNodes("reLife/config");//必须和XML文件对应

         if (matches != null)
         {
             string query = string.Empty;

             // A single object is reused for every node; this works because its fields are only
             // copied into the query text and the object is never stored.
             ReLifeBase tep = new ReLifeBase();

             foreach (XmlNode xn in matches)
             {
                 tep.start = int.Parse(xn.Attributes["start"].Value);

                 if (!this.m_ReLifeManage.ContainsKey(tep.start))
                 {
                     tep.one_card = int.Parse(xn.Attributes["one_card"].Value);
                     tep.one_prop = int.Parse(xn.Attributes["one_prop"].Value);
                     tep.one_cash = int.Parse(xn.Attributes["one_cash"].Value);
                     tep.two_card = int.Parse(xn.Attributes["two_card"].Value);
                     tep.two_prop = int.Parse(xn.Attributes["two_prop"].Value);
                     tep.two_cash = int.Parse(xn.Attributes["two_cash"].Value);
                     tep.sec_card = int.Parse(xn.Attributes["sec_card"].Value);
                     tep.sec_prop = int.Parse(xn.Attributes["sec_prop"].Value);
                     tep.sec_cash = int.Parse(xn.Attributes["sec_cash"].Value);



                     // All values are integers, so they are concatenated into the SQL without
                     // quoting.
                     query = "INSERT INTO reLifeDB (start, one_card, one_prop, one_cash, two_card, two_prop, two_cash, sec_card, sec_prop, sec_cash) VALUES ("
                             + tep.start
                             + "," + tep.one_card
                             + "," + tep.one_prop
                             + "," + tep.one_cash
                             + "," + tep.two_card
                             + "," + tep.two_prop
                             + "," + tep.two_cash
                             + "," + tep.sec_card
                             + "," + tep.sec_prop
                             + "," + tep.sec_cash
                             + ");";

                     this.m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
                 }
             }
         }
         Debug.Log("转生文件解析完成");
     }

    /*********************************************************************/
    //                          自定义需求
    /*********************************************************************/
    
    //获取品质碎片数量
    /// <summary>
    ///     功能:   获取对应品质的碎片数量
    /// </summary>
    public int F_GetStartZSNeedCard(int start, int ReLife)
    {
        // -1 is returned when start has no row or the capped step is not 1, 2 or 3.
        int ret = -1;

        // Example: start 4 and ReLife 3 give 7 > 6, so ReLife becomes 2 and two_card of start 4 is
        // returned; start 6 gives step 0, which matches no case and returns -1.
        if (start + ReLife > 6)// 这里保证不会出现转生值超过阶值  
        {
            ReLife = 6 - start;
        }

        if (this.m_ReLifeManage.ContainsKey(start))
        {
            switch (ReLife)
            {
                case 1:
                    ret = this.m_ReLifeManage[start].one_card;
                    break;
                case 2:
                    ret = this.m_ReLifeManage[start].two_card;
                    break;
                case 3:
                    ret = this.m_ReLifeManage[start].sec_card;
                    break;
            }
        }

        return ret;
    }

    // 获取品质道具数量
    /// <summary>
    ///     功能:   获取对应品质的道具数量
    /// </summary>
    public int F_GetStartZSNeedProp(int start, int ReLife)
    {
        // Same capping and -1 rules as F_GetStartZSNeedCard, reading the prop columns instead.
        int ret = -1;

        if (start + ReLife > 6)// 这里保证不会出现转生值超过阶值  
        {
            ReLife = 6 - start;
        }

        if (this.m_ReLifeManage.ContainsKey(start))
        {
            switch (ReLife)
            {
                case 1:
                    ret = this.m_ReLifeManage[start].one_prop;
                    break;
                case 2:
                    ret = this.m_ReLifeManage[start].two_prop;
                    break;
                case 3:
                    ret = this.m_ReLifeManage[start].sec_prop;
                    break;
            }
        }

        return ret;
    }

    // 获取品质金币 
    /// <summary>
    ///     功能:   获取对应品质的金币数量
    /// </summary>
    public int F_GetStartZSNeedCash(int start, int ReLife)
    {
        // Same capping and -1 rules as F_GetStartZSNeedCard, reading the cash columns instead.
        int ret = -1;

        if (start + ReLife > 6)// 这里保证不会出现转生值超过阶值  
        {
            ReLife = 6 - start;
        }

        if (this.m_ReLifeManage.ContainsKey(start))
        {
            switch (ReLife)
            {
                case 1:
                    ret = this.m_ReLifeManage[start].one_cash;
                    break;
                case 2:
                    ret = this.m_ReLifeManage[start].two_cash;
                    break;
                case 3:
                    ret = this.m_ReLifeManage[start].sec_cash;
                    break;
            }
        }

        return ret;
    }
    /// <summary>
    ///     功能:  删除表数据
    /// </summary>
    private string DeleteDataQuery(string TableName)
    {
        // The table name is concatenated directly; the only caller passes the fixed name reLifeDB.
        string query = "DELETE FROM " + TableName;

        return query;
    }
}
