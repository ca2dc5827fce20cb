/*
 * Keeps configuration rows keyed by GuanQia_ID in a local SQLite table and mirrors them in an
 * in-memory dictionary. F_CreateSqlTable creates the table and then calls F_UpdataFromServer,
 * which empties any existing rows and the dictionary and returns the XML reply to a resource
 * request. F_RecvServerConfig then turns each node of that reply into one INSERT. Only
 * F_LoadConfig fills the dictionary, by reading the table back, so it must run before
 * F_getChildObstacle_Monster_ByID can find anything.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Mono.Data.Sqlite;

/// <summary>
/// Uses the m_DBMgr and m_NetMgr members from ConfigDBBase for database access and network
/// requests; the overrides below are its hooks for creating, filling, reloading and clearing the
/// table.
/// </summary>
public class ChildObstacle_Monster_ConfigDB : ConfigDBBase {

    /// <summary>
    /// One table row; being a struct, every lookup hands out a copy, so changing a returned value
    /// does not change the cached entry. String fields keep the text exactly as stored, without
    /// further parsing.
    /// </summary>
    public struct ChildObstacle_Monster
    {
        public int GuanQia_ID;
        public string Name;
        public string Dialogue;
        public string Dialogueafter;
        public int UseMp;
        public int Special_GQ;
        public int Hidden_GQ;
        public int CreateMonster_TimeDic;
        public string CreateMonster_Count;
        public int WhereTheBigGQ;
        public string MonsterID;
        public int dropGold;
        public int dropBoxPrecent;
        public int BossId;
        public string KillBossdropItem;
        public int GoldMonster_Gold;
        public string TwoStar_RW;
        public string ThreeStar_RW;
        public string PassGQ_RW;
    }

    /// <summary>
    /// Only the first row read for a given GuanQia_ID is kept here; later rows with the same id are
    /// dropped.
    /// </summary>
    private Dictionary<int, ChildObstacle_Monster> Dic_ChildObstacle_MonsterBasic = new Dictionary<int, ChildObstacle_Monster>();

    public ChildObstacle_Monster_ConfigDB()
    {

    }

    #region override function

    public override void F_CreateSqlTable()
    {
        // Column order here must match the positional VALUES list built in F_RecvServerConfig,
        // because that INSERT names no columns.
        string text = "CREATE TABLE ChildObstacle_Monster_ConfigDB "+
            "(GuanQia_ID int,Name Text,Dialogue Text,Dialogueafter Text,UseMp int,Special_GQ int, Hidden_GQ int,"+
            "CreateMonster_TimeDic int,CreateMonster_Count Text,WhereTheBigGQ int,MonsterID Text, dropGold int,"+
            " dropBoxPrecent int, BossId int, KillBossdropItem Text, GoldMonster_Gold int, TwoStar_RW Text,"+
            " ThreeStar_RW Text, PassGQ_RW Text)";

        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(text);

        // The table was just created, so the DELETE inside F_UpdataFromServer runs on an empty
        // table; what matters here is the server reply it returns.
        string text2 = F_UpdataFromServer();

        // Fills the new table, but not the dictionary; a later F_LoadConfig is needed for lookups.
        F_RecvServerConfig(text2);
    }

    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("ChildObstacle_Monster_ConfigDB");
    }

    public override void F_LoadConfig()
    {
        string text = "select * from ChildObstacle_Monster_ConfigDB";

        // Columns are looked up by name through GetOrdinal, so this read does not depend on column
        // order, unlike the INSERT.
        SqliteDataReader sqliteDataReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(text);

        // Clearing first makes a reload replace the cache rather than add to it.
        RestConfig();

        while (sqliteDataReader.Read())
        {
            ChildObstacle_Monster _ChildObstacle_Monster = new ChildObstacle_Monster();
            _ChildObstacle_Monster.GuanQia_ID = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("GuanQia_ID"));
            _ChildObstacle_Monster.Name = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("Name"));
            _ChildObstacle_Monster.Dialogue = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("Dialogue"));
            _ChildObstacle_Monster.Dialogueafter = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("Dialogueafter"));
            _ChildObstacle_Monster.UseMp = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("UseMp"));
            _ChildObstacle_Monster.Special_GQ = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Special_GQ"));
            _ChildObstacle_Monster.Hidden_GQ = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Hidden_GQ"));
            _ChildObstacle_Monster.CreateMonster_TimeDic = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("CreateMonster_TimeDic"));
            _ChildObstacle_Monster.CreateMonster_Count = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("CreateMonster_Count"));
            _ChildObstacle_Monster.WhereTheBigGQ = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("WhereTheBigGQ"));
            _ChildObstacle_Monster.MonsterID = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("MonsterID"));
            _ChildObstacle_Monster.dropGold = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("dropGold"));
            _ChildObstacle_Monster.dropBoxPrecent = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("dropBoxPrecent"));
            _ChildObstacle_Monster.BossId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("BossId"));
            _ChildObstacle_Monster.KillBossdropItem = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("KillBossdropItem"));
            _ChildObstacle_Monster.GoldMonster_Gold = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("GoldMonster_Gold"));
            _ChildObstacle_Monster.TwoStar_RW = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("TwoStar_RW"));
            _ChildObstacle_Monster.ThreeStar_RW = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("ThreeStar_RW"));
            _ChildObstacle_Monster.PassGQ_RW = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("PassGQ_RW"));

            // Duplicate ids are skipped instead of passed to Add, which would throw on an existing
            // key.
            if (!Dic_ChildObstacle_MonsterBasic.ContainsKey(_ChildObstacle_Monster.GuanQia_ID))
            {
                Dic_ChildObstacle_MonsterBasic.Add(_ChildObstacle_Monster.GuanQia_ID, _ChildObstacle_Monster);
            }
        }
    }

    /// <summary>
    /// Expects a root element named Data whose ChildObstacle children carry one attribute per
    /// field. A missing attribute gives a null node and a NullReferenceException, and a non-numeric
    /// value gives a FormatException from int.Parse; in both cases rows inserted for earlier nodes
    /// stay in the table.
    /// </summary>
    public override void F_RecvServerConfig(string xml)
    {
        string text = string.Empty;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xml);

        // Only direct ChildObstacle children of a root named Data match; a reply with no such
        // nodes inserts nothing.
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("Data/ChildObstacle");

        foreach (XmlNode xmlNode in xmlNodeList)
        {
            Dic_ChildObstacle_MonsterBasic.Clear();

            ChildObstacle_Monster _ChildObstacle_Monster = new ChildObstacle_Monster();
            _ChildObstacle_Monster.GuanQia_ID = int.Parse(xmlNode.Attributes["GuanQia_ID"].Value);
            _ChildObstacle_Monster.Name = xmlNode.Attributes["Name"].Value;
            _ChildObstacle_Monster.Dialogue = xmlNode.Attributes["Dialogue"].Value;
            _ChildObstacle_Monster.Dialogueafter = xmlNode.Attributes["Dialogueafter"].Value;
            _ChildObstacle_Monster.UseMp = int.Parse(xmlNode.Attributes["UseMp"].Value);
            _ChildObstacle_Monster.Special_GQ = int.Parse(xmlNode.Attributes["Special_GQ"].Value);
            _ChildObstacle_Monster.Hidden_GQ = int.Parse(xmlNode.Attributes["Hidden_GQ"].Value);
            _ChildObstacle_Monster.CreateMonster_TimeDic = int.Parse(xmlNode.Attributes["CreateMonster_TimeDic"].Value);
            _ChildObstacle_Monster.CreateMonster_Count = xmlNode.Attributes["CreateMonster_Count"].Value;
            _ChildObstacle_Monster.WhereTheBigGQ = int.Parse(xmlNode.Attributes["WhereTheBigGQ"].Value);
            _ChildObstacle_Monster.MonsterID = xmlNode.Attributes["MonsterID"].Value;
            _ChildObstacle_Monster.dropGold = int.Parse(xmlNode.Attributes["dropGold"].Value);
            _ChildObstacle_Monster.dropBoxPrecent = int.Parse(xmlNode.Attributes["dropBoxPrecent"].Value);
            _ChildObstacle_Monster.BossId = int.Parse(xmlNode.Attributes["BossId"].Value);
            _ChildObstacle_Monster.KillBossdropItem = xmlNode.Attributes["KillBossdropItem"].Value;
            _ChildObstacle_Monster.GoldMonster_Gold = int.Parse(xmlNode.Attributes["GoldMonster_Gold"].Value);
            _ChildObstacle_Monster.TwoStar_RW = xmlNode.Attributes["TwoStar_RW"].Value;
            _ChildObstacle_Monster.ThreeStar_RW = xmlNode.Attributes["ThreeStar_RW"].Value;
            _ChildObstacle_Monster.PassGQ_RW = xmlNode.Attributes["PassGQ_RW"].Value;

            // Numbers are concatenated with their default string form, and text fields are quoted
            // after escaping; for example, a Name of it's is written as 'it''s'.
            text = "INSERT INTO ChildObstacle_Monster_ConfigDB VALUES (" +
                    _ChildObstacle_Monster.GuanQia_ID + ",'" +
                    EscapeSqlString(_ChildObstacle_Monster.Name) + "','" +
                    EscapeSqlString(_ChildObstacle_Monster.Dialogue) + "','" +
                    EscapeSqlString(_ChildObstacle_Monster.Dialogueafter) + "'," +
                    _ChildObstacle_Monster.UseMp + "," +
                    _ChildObstacle_Monster.Special_GQ + "," +
                    _ChildObstacle_Monster.Hidden_GQ + "," +
                    _ChildObstacle_Monster.CreateMonster_TimeDic + ",'" +
                    EscapeSqlString(_ChildObstacle_Monster.CreateMonster_Count) + "'," +
                    _ChildObstacle_Monster.WhereTheBigGQ + ",'" +
                    EscapeSqlString(_ChildObstacle_Monster.MonsterID) + "'," +
                    _ChildObstacle_Monster.dropGold + "," +
                    _ChildObstacle_Monster.dropBoxPrecent + "," +
                    _ChildObstacle_Monster.BossId + ",'" +
                    EscapeSqlString(_ChildObstacle_Monster.KillBossdropItem) + "'," +
                    _ChildObstacle_Monster.GoldMonster_Gold +",'"+
                    EscapeSqlString(_ChildObstacle_Monster.TwoStar_RW) + "','" +
                    EscapeSqlString(_ChildObstacle_Monster.ThreeStar_RW) + "','" +
                    EscapeSqlString(_ChildObstacle_Monster.PassGQ_RW) + "');";
            // Each node is sent as its own statement as soon as it is built.
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(text);
        }
    }

    /// <summary>
    /// Empties the stored table and the cache only when the table exists, then asks the network
    /// manager for the named resource and returns its reply string as is.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("ChildObstacle_Monster_ConfigDB"));
            Dic_ChildObstacle_MonsterBasic.Clear();
        }

        return m_NetMgr.F_SendResourcesRequest("OBSTACLE_MONSTER_CONFIG_TABLE");
    }

    public override void RestConfig()
    {
       // Used by F_LoadConfig before reading; it touches only the in-memory cache, not the table.
       Dic_ChildObstacle_MonsterBasic.Clear();
    }

    private string DeleteDataQuery(string TableName)
    {
        // The name is concatenated straight into the statement; here it is always the fixed table
        // name from F_UpdataFromServer.
        string text = "DELETE FROM " + TableName;
        return text;
    }

    #endregion

    /// <summary>
    /// Doubles each single quote so the value stays one SQL string literal. A null is returned
    /// unchanged, and string concatenation turns it into empty text, so the stored value becomes
    /// ''.
    /// </summary>
    private static string EscapeSqlString(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace("'", "''");
    }

    /// <summary>
    /// 获取障碍关配置表里的信息
    /// </summary>
    /// <param name="_ID"></param>
    /// <returns></returns>
    public ChildObstacle_Monster F_getChildObstacle_Monster_ByID(int _ID)
    {
        // A missing id is only logged, so execution continues and the indexer below throws
        // KeyNotFoundException. Callers must pass an id that F_LoadConfig has loaded.
        if (!Dic_ChildObstacle_MonsterBasic.ContainsKey(_ID))
        {
            UnityEngine.Debug.LogError("ChildObstacle_Monster_ConfigDB_______F_getChildObstacle_Monster_ByID");
        }

        return Dic_ChildObstacle_MonsterBasic[_ID];
    }
}
