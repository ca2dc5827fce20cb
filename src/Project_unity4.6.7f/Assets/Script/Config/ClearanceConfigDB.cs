/*
 * Keeps the configuration for large stages (CheckScence) and their small stages (CheckPoint) in
 * two SQLite tables, Clearance and CheckPoint. It also keeps an in-memory dictionary for each
 * table, keyed by id. F_CreateSqlTable builds the tables and F_LoadConfig fills the dictionaries
 * from them. The server path (F_UpdataFromServer, RecvCheckScenceConfig, F_RecvServerConfig)
 * empties the tables and inserts rows parsed from XML replies. Lookups by id or index read the
 * dictionaries, while the wave and count queries read the CheckPoint table directly, so they see
 * server rows before the dictionaries are reloaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;
using System.Xml;
using System.Linq;
using Mono.Data.Sqlite;

public class ClearanceConfigDB : ConfigDBBase
{
    //大关卡的配置信息
    private Dictionary<int,CheckScence> m_ScenceConfig = new Dictionary<int,CheckScence>();
    //小关卡的配置信息
    private Dictionary<int, CheckPoint> m_PointConfig = new Dictionary<int, CheckPoint>();
    public ClearanceConfigDB()
    {

    }
    //重置配置信息
    public override void RestConfig()
    {
        m_ScenceConfig.Clear();
        m_PointConfig.Clear();
    }
    //判断本地配置表是否存在
    public override bool F_isExitConfigTable()
    {
        // Only the Clearance table is looked up; the answer also decides whether
        // F_UpdataFromServer deletes the CheckPoint rows.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("Clearance");
    }
    public override void F_CreateSqlTable()
    {
        //大关卡的配置表
        string sqlQuery = "CREATE TABLE Clearance (id int, name int, needLv int , PosX float, PosY float , sprName text , sprBack text)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        //小关卡的配置表
        //id 小关卡id 
        //ClearanceId 大关卡id
        //ImgName 表示小关卡的怪物图片名
        //monstName 怪物名字
        //come 怪物出现
        //dead 怪物死亡
        //needFaLi 挑战时需要的最低战力
        //kill 关卡需要击杀的怪物数量
        //minDef 击杀怪物后获得的最少防御
        //maxDef 击杀怪物后获得的最大防御
        //off 击杀怪物后获得的越狱点
        //gold 击杀怪物后获得的钱
        //life 怪物的血量
        //bossSkill 怪物的技能
        //freeBox 通关后获得的免费宝箱
        //goldBox 通关后获得的收费宝箱
        sqlQuery = "CREATE TABLE CheckPoint (id int , ClearanceId int , ord int , kill int , wave int , ImgName text , isBoss int , monstName int , giveExp int , come int , dead int , needFaLi int , minDef int , maxDef int ,off int , gold int , life int , bossSkill int , freeBox int , goldBox int)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);

    }
    /// <summary>
    /// Reads every row of both tables into the dictionaries, finding each column by name through
    /// GetOrdinal. When an id appears more than once, the first row read is kept and later ones are
    /// skipped; ids already cached from an earlier load are skipped the same way.
    /// </summary>
    public override void F_LoadConfig()
    {
        string sqlQuery = "select * from Clearance";
        SqliteDataReader m_sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        int primaryKey = 0;
        while (m_sqLiteReader.Read())
        {
            primaryKey = m_sqLiteReader.GetInt32(m_sqLiteReader.GetOrdinal("id"));
            if (!m_ScenceConfig.ContainsKey(primaryKey))
            {
                CheckScence item = new CheckScence();
                item.Id = primaryKey;
                item.Name = m_sqLiteReader.GetInt32(m_sqLiteReader.GetOrdinal("name"));
                item.NeedLv = m_sqLiteReader.GetInt32(m_sqLiteReader.GetOrdinal("needLv"));
                item.PosX = m_sqLiteReader.GetFloat(m_sqLiteReader.GetOrdinal("PosX"));
                item.PosY = m_sqLiteReader.GetFloat(m_sqLiteReader.GetOrdinal("PosY"));
                item.spr = m_sqLiteReader.GetString(m_sqLiteReader.GetOrdinal("sprName"));
                item.back = m_sqLiteReader.GetString(m_sqLiteReader.GetOrdinal("sprBack"));
                m_ScenceConfig.Add(primaryKey, item);
            }
        }
        // The first reader is closed before the CheckPoint query is issued on the same handle.
        m_sqLiteReader.Close();


        sqlQuery = "select * from CheckPoint";
        SqliteDataReader sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        
        while (sqLiteReader.Read())
        {
            primaryKey = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("id"));
            if (!m_PointConfig.ContainsKey(primaryKey))
            {
                CheckPoint item = new CheckPoint();
                item.pointId = primaryKey;
                item.ScenceId = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("ClearanceId"));
                item.order = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("ord"));
                item.KillNum = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("kill"));
                item.Wave = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("wave"));
                item.isBoss = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("isBoss"));
                item.monstNameId = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("monstName"));
                item.GiveExp = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("giveExp"));
                item.comeStrId = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("come"));
                item.deadStrId = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("dead"));
                item.NeedFaLi = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("needFaLi"));
                item.minDef = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("minDef"));
                item.maxDef = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("maxDef"));
                item.offVal = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("off"));
                item.payVal = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("gold"));
                item.LifeNum = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("life"));
                item.monstSpr = sqLiteReader.GetString(sqLiteReader.GetOrdinal("ImgName"));

                item.BossSkill = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("bossSkill"));
                item.FreeBox = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("freeBox"));
                item.GoldBox = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("goldBox"));
                m_PointConfig.Add(primaryKey, item);
            }
        }
        sqLiteReader.Close();

        
        
    }
    /// <summary>
    /// Replaces both tables with server data. When Clearance exists, the rows of both tables are
    /// deleted and both dictionaries cleared; the large-stage XML is then fetched and inserted
    /// through RecvCheckScenceConfig. The small-stage reply is not parsed here and goes back to the
    /// caller as the raw string.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("Clearance"));
            m_ScenceConfig.Clear();
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("CheckPoint"));
            m_PointConfig.Clear();
        }
        string xml = m_NetMgr.F_SendResourcesRequest("BIG_HURDLES_CONFIG_TABLE");
        RecvCheckScenceConfig(xml);
        return m_NetMgr.F_SendResourcesRequest("SMALL_HURDLES_CONFIG_TABLE");
    }
    //收到升级时候服务器发放的数据
    public override void F_RecvServerConfig(string xml)
    {
        // Parses each Data/monster element and inserts one CheckPoint row for every id not already
        // in m_PointConfig. m_PointConfig itself is not added to, so the new rows reach the
        // dictionary only on the next F_LoadConfig.
        XmlDocument xmlDoc = new XmlDocument();
        // With a null XmlResolver the parser resolves no external entities or DTDs.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        //解析小关卡
        XmlNodeList xmlNodeList = xmlDoc.SelectNodes("Data/monster");
        if (xmlNodeList != null)
        {
            int primaryKey = 0;
            string sqlQuery = string.Empty;
            // One CheckPoint object serves every node; each field is overwritten before the
            // INSERT, so only the SQL text carries per-row data.
            CheckPoint item = new CheckPoint();
            foreach (XmlNode node in xmlNodeList)
            {
                // A missing attribute makes Attributes[...] null and the .Value access throws, and
                // a non-numeric value makes int.Parse throw. Either stops the remaining nodes,
                // while rows inserted for earlier nodes stay in the table.
                primaryKey = int.Parse(node.Attributes["id"].Value);
                if (!m_PointConfig.ContainsKey(primaryKey))
                {
                    item.pointId = primaryKey;
                   
                    // XML names differ from the column names: mappingId goes to ClearanceId, pic
                    // to ImgName, fali to needFaLi, and freeBoxPrize and payBoxPrize to freeBox
                    // and goldBox.
                    item.ScenceId = int.Parse(node.Attributes["mappingId"].Value);
                    item.monstSpr = node.Attributes["pic"].Value;
                    item.KillNum = int.Parse(node.Attributes["kill"].Value);
                    item.Wave = int.Parse(node.Attributes["wave"].Value);
                    item.isBoss = int.Parse(node.Attributes["isboss"].Value);
                    item.comeStrId = int.Parse(node.Attributes["come"].Value);
                    item.deadStrId = int.Parse(node.Attributes["dead"].Value);
                    item.monstNameId = int.Parse(node.Attributes["name"].Value); ;
                    item.GiveExp = int.Parse(node.Attributes["giveExp"].Value);
                    item.NeedFaLi = int.Parse(node.Attributes["fali"].Value);
                    item.offVal = int.Parse(node.Attributes["off"].Value);
                    item.payVal = int.Parse(node.Attributes["gold"].Value); ;
                    item.order = int.Parse(node.Attributes["order"].Value);
                    item.maxDef = int.Parse(node.Attributes["maxDef"].Value);
                    item.minDef = int.Parse(node.Attributes["minDef"].Value);
                    item.LifeNum = int.Parse(node.Attributes["life"].Value);

                    item.BossSkill = int.Parse(node.Attributes["bossSkill"].Value);
                    item.FreeBox = int.Parse(node.Attributes["freeBoxPrize"].Value);
                    item.GoldBox = int.Parse(node.Attributes["payBoxPrize"].Value);

                    // Values are concatenated into the SQL text; the image name is quoted and
                    // passes through EscapeSqlText, so an apostrophe in it does not end the
                    // literal.
                    sqlQuery = "INSERT INTO CheckPoint (id , ClearanceId , ord , kill , wave , ImgName , isBoss , monstName , giveExp , come , dead , needFaLi , minDef , maxDef ,off , gold , life , bossSkill , freeBox , goldBox) VALUES (" + item.pointId + "," + item.ScenceId + "," + item.order + "," + item.KillNum + "," + item.Wave + ",'" + EscapeSqlText(item.monstSpr) + "'," + item.isBoss + "," + item.monstNameId + "," + item.GiveExp + "," + item.comeStrId + ",'" + item.deadStrId + "'," + item.NeedFaLi + "," + item.minDef + "," + item.maxDef + "," + item.offVal + "," + item.payVal + "," + item.LifeNum + "," + item.BossSkill +"," + item.FreeBox +"," + item.GoldBox + ");";
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
                }

            }
        }
        Debug.Log("小关卡更新完成");
    }
    /// <summary>
    /// Counterpart of F_RecvServerConfig for Data/scence elements: inserts a Clearance row for each
    /// id not cached in m_ScenceConfig, again without adding it to the dictionary.
    /// </summary>
    private void RecvCheckScenceConfig(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        //解析大关卡
        XmlNodeList xmlNodeList = xmlDoc.SelectNodes("Data/scence");
        if (xmlNodeList != null)
        {
            int primaryKey = 0;
            string sqlQuery = string.Empty;
            CheckScence item = new CheckScence();
            foreach (XmlNode node in xmlNodeList)
            {
                primaryKey = int.Parse(node.Attributes["id"].Value);
                if (!m_ScenceConfig.ContainsKey(primaryKey))
                {
                    
                    item.Id = primaryKey;
                    item.spr= node.Attributes["spr"].Value;
                    item.back= node.Attributes["back"].Value;
                    item.Name = int.Parse(node.Attributes["name"].Value);
                    item.NeedLv = int.Parse(node.Attributes["lv"].Value);
                    // The invariant culture makes "12.5" parse the same on devices whose locale
                    // uses a comma as the decimal separator.
                    item.PosX = float.Parse(node.Attributes["posX"].Value, CultureInfo.InvariantCulture);
                    item.PosY = float.Parse(node.Attributes["posY"].Value, CultureInfo.InvariantCulture);

                    // The floats are written back with the invariant culture too; text like 12,5
                    // would add a value to the VALUES list and break the INSERT.
                    sqlQuery = "INSERT INTO Clearance (id , name , needLv  , PosX , PosY  , sprName , sprBack) VALUES (" + item.Id + "," + item.Name + "," + item.NeedLv + "," + item.PosX.ToString(CultureInfo.InvariantCulture) + "," + item.PosY.ToString(CultureInfo.InvariantCulture) +",'"+EscapeSqlText(item.spr)+"','"+EscapeSqlText(item.back)+"');";
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
                }

            }
        }
        Debug.Log("大关卡数据解析完成");
    }
    //转义SQL文本中的单引号
    private string EscapeSqlText(string text)
    {
        // Doubling each single quote is how SQL embeds one in a literal, so a'b becomes a''b. Null
        // is returned as is, and C# concatenation then puts nothing between the quotes.
        if (text == null)
        {
            return text;
        }
        return text.Replace("'", "''");
    }
    #region//逻辑调用方法
    /// <summary>
    /// Plain data row of the Clearance table; Name holds an int, not text.
    /// </summary>
    public class CheckScence
    {
        public int Id;
        public int Name;
        public int NeedLv;
        public float PosX;
        public float PosY;
        public string spr;
        public string back;
    }
    /// <summary>
    /// Walks the dictionary in its enumeration order and returns the entry at position index. A
    /// negative or too-large index returns null. Each call restarts from the first entry, so the
    /// cost grows with index.
    /// </summary>
    public CheckScence F_GetScenceByIndex(int index)
    {
        int i = 0;
        foreach (var v in m_ScenceConfig)
        {
            if (i == index)
            {
                return v.Value;
            }
            i++;
        }
        return null;
    }
    /// <summary>
    /// Null when the id is not cached, so callers must check before use.
    /// </summary>
    public CheckScence F_GetScenceById(int id)
    {
        if (m_ScenceConfig.ContainsKey(id))
        {
            return m_ScenceConfig[id];

        }
        return null;
    }

    /// <summary>
    /// Counts cached large stages only, so it is 0 until F_LoadConfig has run.
    /// </summary>
    public int F_GetScenceNum()
    {
        return m_ScenceConfig.Count;
        
    }

    /// <summary>
    /// Plain data row of the CheckPoint table.
    /// </summary>
    public class CheckPoint
    {
        public int pointId;
        public int ScenceId;
        public string monstSpr;
        public int KillNum;
        public int LifeNum;
        //是否是boss
        public int isBoss;
        public int monstNameId;
        //小关卡的经验值
        public int GiveExp;
        //出现的方向
        public int comeStrId;
        //消失的方向
        public int deadStrId;
        //挑战时需要的最低战力
        public int NeedFaLi;

        public int maxDef;
        public int minDef;
        //关卡的编号，某一大关卡分出几波怪，每波怪打死后就可以继续往下打了
        public int Wave;
        /// <summary>
        /// order is read from the ord column, or from the XML attribute order.
        /// </summary>
        public int order;
        /// <summary>
        /// offVal comes from the column and attribute off; payVal on the next line comes from gold.
        /// </summary>
        public int offVal;
        public int payVal;
        //怪物能否放砸弹
        public int BossSkill;
        //免费宝箱
        public int FreeBox;
        //收费宝箱
        public int GoldBox;

    }
    /// <summary>
    /// Reads the dictionary only, so ids inserted by F_RecvServerConfig since the last F_LoadConfig
    /// return null.
    /// </summary>
    public CheckPoint F_GetPointById(int id)
    {
        if (m_PointConfig.ContainsKey(id))
        {
            return m_PointConfig[id];
        }
        return null;
    }
    /// <summary>
    /// Queries the table directly. PointId is matched against ClearanceId, and the LIMIT offset
    /// skips order matching rows of that wave, so order 0 gives the first row and order 2 the
    /// third. Returns 0 when no row matches.
    /// </summary>
    public int F_GetPointInfoByIndex(int PointId, int wave, int order)
    {
        string sqlQuery = "select id from CheckPoint where clearanceid=" + PointId + " and wave="+wave+" Limit " + order+",1";
        SqliteDataReader sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        int id = 0;
        while (sqLiteReader.Read())
        {
            id = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("id"));

        }
        sqLiteReader.Close();
        return id;
    }

    /// <summary>
    /// Counts waves. The inner query groups the stage's rows by wave and yields one id per group,
    /// and the outer count tallies the rows whose id is in that set. For rows with waves 1, 1 and
    /// 2, the result is 2 when ids are unique.
    /// </summary>
    public int F_GetPointNum(int scenceId)
    {
        // The count is aliased as id so the reading loop can use the same GetOrdinal call as the
        // other queries.
        string sqlQuery = "select count(id) as id from CheckPoint where id in (select id from CheckPoint where clearanceid="+scenceId+" group by wave)";
        SqliteDataReader sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        int id = 0;
        while (sqLiteReader.Read())
        {
            id = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("id"));
        
        }
        sqLiteReader.Close();
        return id;
    }
    public int F_GetPointMonsterNum(int scenceId,int wave)
    {
        // Counts every row of the stage that has this wave; 0 if there are none.
        string sqlQuery = "select count(id) as id from CheckPoint where clearanceid=" + scenceId +" and wave="+wave;
        SqliteDataReader sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        int id = 0;
        while (sqLiteReader.Read())
        {
            id = sqLiteReader.GetInt32(sqLiteReader.GetOrdinal("id"));

        }
        sqLiteReader.Close();
        return id;
    }
    #endregion


    /// <summary>
    /// Builds a DELETE with no WHERE clause, which removes all rows but keeps the table.
    /// </summary>
    private string DeleteDataQuery(string TableName)
    {
        string query = "DELETE FROM " + TableName;
        return query;
    }

}
