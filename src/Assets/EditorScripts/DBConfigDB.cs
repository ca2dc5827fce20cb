/*
 * Keeps four game configuration tables (filtered words, tasks, illustrated-book entries and
 * equipment) as local SQLite tables and as in-memory dictionaries keyed by id, each class deriving
 * from ConfigDBBase and using its shared m_DBMgr.m_SQLBaseHandle for SQL and m_NetMgr for network
 * requests. The cycle is the same in every class: F_isExitConfigTable and F_CreateSqlTable make
 * sure the table exists, and F_UpdataFromServer empties it and sends a resource request.
 * F_RecvServerConfig then parses the XML reply and inserts rows, and F_LoadConfig reads the table
 * back into memory. Only StringConfigDB also fills its dictionary while receiving; the other three
 * fill theirs only in F_LoadConfig, so their lookups stay empty until that runs after an update.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

#region StringConfigDB
/// <summary>
/// 字符配置表DB
/// 表功能：过滤非法字符
/// </summary>
public class StringConfigDB : ConfigDBBase
{
    /// <summary>
    /// Used as a set: the keys are the filtered words, and the value is always "*" and is never
    /// read. It is filled either from SQLite by F_LoadConfig or straight from the server reply by
    /// F_RecvServerConfig.
    /// </summary>
    private Dictionary<string, string> n_StringDataDic = new Dictionary<string, string>(); //非法字符库 

    public StringConfigDB()
    { }


    /// <summary>
    /// Clears only the memory copy; the SQLite rows are kept, so a later F_LoadConfig can rebuild
    /// the set.
    /// </summary>
    public override void RestConfig()
    {
        n_StringDataDic.Clear();
    }

    /// <summary>
    /// 创建字符串配置表
    /// </summary>
    public override void F_CreateSqlTable()
    {
        // One text column with no key or unique constraint, so the same word can be stored more
        // than once; duplicates are dropped only when words go into the dictionary.
        string query = "CREATE TABLE StringConfigDB (StringKey Text)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    /// <summary>
    /// 查询表是否存在
    /// </summary>
    /// <returns></returns>
    public override bool F_isExitConfigTable()
    {
        // The name must match the one used in the CREATE, SELECT, INSERT and DELETE statements of
        // this class.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("StringConfigDB");
    }

    public override void F_LoadConfig()
    {
        string query = "select * from StringConfigDB"; //查询指令
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            // Columns are looked up by name, so the column order in the table does not matter
            // here.
            string StringKey = readerConfig.GetString(readerConfig.GetOrdinal("StringKey"));
            // Repeated words in the table collapse into a single key, and the first one read wins.
            if (!n_StringDataDic.ContainsKey(StringKey))
            {
                n_StringDataDic.Add(StringKey, "*");
            }
        }
    }

    /// <summary>
    /// Deletes the stored rows but leaves the in-memory set as it is; F_RecvServerConfig clears
    /// that set when the reply arrives. The return value is whatever F_SendResourcesRequest gives
    /// for the named resource.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        //首先删除本地的数据，再请求服务器的最新数据
        if (F_isExitConfigTable())
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("StringConfigDB"));

        return m_NetMgr.F_SendResourcesRequest("ILLEGAL_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        // Clearing first means the set afterwards holds only the words from this reply, even if
        // F_LoadConfig ran earlier.
        if (n_StringDataDic == null)
        { n_StringDataDic = new Dictionary<string, string>(); }
        else
        { n_StringDataDic.Clear(); }

        XmlDocument dom = new XmlDocument();
        dom.LoadXml(xml);
        // Each Data/Row element carries one word in its "string" attribute; elements with any
        // other path are ignored.
        XmlNodeList xmlNodeList = dom.SelectNodes("Data/Row");

        // A reply with no rows leaves both the set and the table empty, because F_UpdataFromServer
        // has already deleted the stored rows.
        if ((xmlNodeList != null) && xmlNodeList.Count > 0)
        {
            foreach (XmlNode nXmlNode in xmlNodeList)
            {
                // A one-element array because the table has a single column; InsertDataQuery
                // writes one value per array item.
                string[] data = new string[]
                {
                    F_GetNetData(nXmlNode,"string")
                };
                // Every row is written to SQLite, including repeats, while the check below keeps
                // only the first copy in memory.
                F_SetStringData(data);
                if (!n_StringDataDic.ContainsKey(F_GetNetData(nXmlNode, "string")))
                {
                    n_StringDataDic.Add(F_GetNetData(nXmlNode, "string"), "*");
                }
            }
        }
    }

    /// <summary>
    /// 从XML数据文件中 获取关键字段的值
    /// </summary>
    /// <param name="nXmlNode"></param>
    /// <param name="nKey"></param>
    /// <returns></returns>
    private string F_GetNetData(XmlNode nXmlNode, string nKey)
    {
        // Falls back to the empty string, so callers never receive null for a missing attribute.
        string value = string.Empty;
        // XmlAttributeCollection returns null for an attribute name that is not present, so this
        // check avoids dereferencing a missing attribute.
        if (nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null)
        {
            value = nXmlNode.Attributes[nKey].Value;
        }
        return value;
    }
    /// <summary>
    /// 字符串替换需求
    /// </summary>
    /// <param name="nText"></param>
    public string F_ReplaceText(string nText)
    {
        // Each match becomes a single "*" whatever its length, and the comparison is ordinal and
        // case-sensitive. Example: with the word "bad", "a bad badge" becomes "a * *ge". Words are
        // applied in the dictionary's enumeration order, and an earlier replacement can hide a
        // later match: with "ab" and "b", "abc" gives "*c" if "ab" runs first, but "a*c" if "b"
        // runs first.
        string str = nText;
        foreach (string nKey in n_StringDataDic.Keys)
        {
            // Contains only skips needless Replace calls; Replace alone would return the same
            // string.
            if (str.Contains(nKey))
                str = str.Replace(nKey, "*");
        }
        return str;
    }

    /// <summary>
    /// SQL插入字符串的数据源
    /// </summary>
    /// <param name="n_SkillData"></param>
    private void F_SetStringData(string[] n_SkillData)
    {
        string query = InsertDataQuery("StringConfigDB", n_SkillData);
        // The reader from an INSERT has no rows to read and is closed at once.
        SqliteDataReader result = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        result.Close();
    }

    #region SqlQuery
    /// <summary>
    /// Sql指令
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    private string InsertDataQuery(string TableName, string[] items)
    {
        // Wraps each item in single quotes and doubles any quote inside it, turning null into ''.
        // Example: {"it's"} gives INSERT INTO StringConfigDB VALUES ('it''s'). items[0] is read
        // before the loop, so the array must have at least one element.
        string query = "INSERT INTO " + TableName + " VALUES ('" + (items[0] ?? string.Empty).Replace("'", "''") + "'";
        for (int i = 1; i < items.Length; i++)
        {
            query = query + ", '" + (items[i] ?? string.Empty).Replace("'", "''") + "'";
        }
        query = query + ")";
        return query;
    }
    /// <summary>
    /// Sql指令
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    private string DeleteDataQuery(string TableName)
    {
        // Has no WHERE clause, so it removes every row but keeps the table and its columns.
        string query = "DELETE FROM " + TableName;
        return query;
    }
    #endregion
}
#endregion

#region TaskConfigDB
/// <summary>
/// Maps task ids to TaskConfigBasic records, with three completion slots and three reward slots per
/// task.
/// </summary>
public class TaskConfigDB : ConfigDBBase
{
    /// <summary>
    /// Keyed by the id column and filled only by F_LoadConfig.
    /// </summary>
    private Dictionary<int, TaskConfigBasic> Dic_TaskConfigBasic = new Dictionary<int, TaskConfigBasic>();

    public TaskConfigDB()
    { }

    public override void RestConfig()
    {
        Dic_TaskConfigBasic.Clear();
    }

    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("TaskConfigDB");
    }

    public override void F_CreateSqlTable()
    {
        // Twenty-five columns with id first. F_RecvServerConfig inserts by position without a
        // column list, so that INSERT must follow this exact order.
        string query = "CREATE TABLE TaskConfigDB (id int, UIBgType int, titleStrId int, contentStrId int, tagStrId int, preType int, preId text, preLv int ,preTime int, comId1 int, comCount1 int, comId2 int, comCount2 int,  comId3 int, comCount3 int, DesVal int,  RwGold int, RwExp int, RwCash int, RwId1 int, RwCount1 int, RwId2 int, RwCount2 int, RwId3 int, RwCount3 int)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    public override void F_LoadConfig()
    {
        string query = "select * from TaskConfigDB";
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            // When ids repeat in the table, only the first row read for an id is kept.
            int id = readerConfig.GetInt32(readerConfig.GetOrdinal("id"));
            if (Dic_TaskConfigBasic.ContainsKey(id) == false)
            {
                TaskConfigBasic tTaskConfigBasic = new TaskConfigBasic();

                tTaskConfigBasic.UIBgType = readerConfig.GetInt32(readerConfig.GetOrdinal("UIBgType"));
                tTaskConfigBasic.titleStrId = readerConfig.GetInt32(readerConfig.GetOrdinal("titleStrId"));
                tTaskConfigBasic.contentStrId = readerConfig.GetInt32(readerConfig.GetOrdinal("contentStrId"));
                tTaskConfigBasic.tagStrId = readerConfig.GetInt32(readerConfig.GetOrdinal("tagStrId"));
                tTaskConfigBasic.preType = readerConfig.GetInt32(readerConfig.GetOrdinal("preType"));
                tTaskConfigBasic.preId = readerConfig.GetString(readerConfig.GetOrdinal("preId"));
                tTaskConfigBasic.preLv = readerConfig.GetInt32(readerConfig.GetOrdinal("preLv"));
                tTaskConfigBasic.preTime = readerConfig.GetInt32(readerConfig.GetOrdinal("preTime"));

                // Slots are keyed 1 to 3, matching the column suffixes, so readers must index them
                // as [1], [2] and [3] rather than from 0.
                tTaskConfigBasic.m_ComTask_Id.Add(1, readerConfig.GetInt32(readerConfig.GetOrdinal("comId1")));
                tTaskConfigBasic.m_ComTask_Count.Add(1, readerConfig.GetInt32(readerConfig.GetOrdinal("comCount1")));
                tTaskConfigBasic.m_ComTask_Id.Add(2, readerConfig.GetInt32(readerConfig.GetOrdinal("comId2")));
                tTaskConfigBasic.m_ComTask_Count.Add(2, readerConfig.GetInt32(readerConfig.GetOrdinal("comCount2")));
                tTaskConfigBasic.m_ComTask_Id.Add(3, readerConfig.GetInt32(readerConfig.GetOrdinal("comId3")));
                tTaskConfigBasic.m_ComTask_Count.Add(3, readerConfig.GetInt32(readerConfig.GetOrdinal("comCount3")));

                tTaskConfigBasic.desVal = readerConfig.GetInt32(readerConfig.GetOrdinal("DesVal"));
                tTaskConfigBasic.rwGold = readerConfig.GetInt32(readerConfig.GetOrdinal("RwGold"));
                tTaskConfigBasic.rwExp = readerConfig.GetInt32(readerConfig.GetOrdinal("RwExp"));
                tTaskConfigBasic.rwCash = readerConfig.GetInt32(readerConfig.GetOrdinal("RwCash"));

                tTaskConfigBasic.m_RwTask_Id.Add(1, readerConfig.GetInt32(readerConfig.GetOrdinal("RwId1")));
                tTaskConfigBasic.m_RwTask_Count.Add(1, readerConfig.GetInt32(readerConfig.GetOrdinal("RwCount1")));
                tTaskConfigBasic.m_RwTask_Id.Add(2, readerConfig.GetInt32(readerConfig.GetOrdinal("RwId2")));
                tTaskConfigBasic.m_RwTask_Count.Add(2, readerConfig.GetInt32(readerConfig.GetOrdinal("RwCount2")));
                tTaskConfigBasic.m_RwTask_Id.Add(3, readerConfig.GetInt32(readerConfig.GetOrdinal("RwId3")));
                tTaskConfigBasic.m_RwTask_Count.Add(3, readerConfig.GetInt32(readerConfig.GetOrdinal("RwCount3")));

                Dic_TaskConfigBasic.Add(id, tTaskConfigBasic);
            }
        }
        // Closing the reader releases it before other queries run on the same handle.
        readerConfig.Close();
    }

    /// <summary>
    /// Unlike StringConfigDB, this also empties the in-memory cache, but only when the table
    /// already exists.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("TaskConfigDB"));
            Dic_TaskConfigBasic.Clear();
        }
        return m_NetMgr.F_SendResourcesRequest("TASK_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument dom = new XmlDocument();
        dom.LoadXml(xml);

        // Task rows are the Data/TaskConfigDB elements of the reply.
        XmlNodeList node = dom.SelectNodes("Data/TaskConfigDB");
        string query = string.Empty;
        // One instance is reused for every row. This works because the object only supplies values
        // for the INSERT text and is never stored in the dictionary.
        TaskConfigBasic nTaskConfigBasic = new TaskConfigBasic();
        foreach (XmlNode el in node)
        {
            int Nid = 0;
            // A missing attribute makes .Value throw, and text that is not a number makes
            // int.Parse throw. Either one stops the loop, and rows already inserted stay in the
            // table.
            Nid = int.Parse(el.Attributes["id"].Value);
            // After F_UpdataFromServer has cleared the cache this check always passes. The
            // dictionary is not updated here, so an id that appears twice in one reply is inserted
            // twice.
            if (Dic_TaskConfigBasic.ContainsKey(Nid) == false)
            {
                nTaskConfigBasic.UIBgType = int.Parse(el.Attributes["UIBgType"].Value);                
                nTaskConfigBasic.titleStrId = int.Parse(el.Attributes["titleStrId"].Value);
                nTaskConfigBasic.contentStrId = int.Parse(el.Attributes["contentStrId"].Value);
                nTaskConfigBasic.tagStrId = int.Parse(el.Attributes["tagStrId"].Value);

                nTaskConfigBasic.preType = int.Parse(el.Attributes["preType"].Value);
                nTaskConfigBasic.preId = el.Attributes["preId"].Value.ToString();
                nTaskConfigBasic.preLv = int.Parse(el.Attributes["preLv"].Value);
                // In the reply, the value for preTime comes from the attribute named MaxLevel.
                nTaskConfigBasic.preTime = int.Parse(el.Attributes["MaxLevel"].Value);

                // The slot dictionaries belong to the reused object, so they must be emptied
                // before Add; otherwise Add would throw on the second row because key 1 would
                // already exist.
                nTaskConfigBasic.m_ComTask_Count.Clear();
                nTaskConfigBasic.m_ComTask_Id.Clear();
                nTaskConfigBasic.m_RwTask_Count.Clear();
                nTaskConfigBasic.m_RwTask_Id.Clear();
                nTaskConfigBasic.m_ComTask_Id.Add(1, int.Parse(el.Attributes["comId1"].Value));
                nTaskConfigBasic.m_ComTask_Count.Add(1, int.Parse(el.Attributes["comCount1"].Value));
                nTaskConfigBasic.m_ComTask_Id.Add(2, int.Parse(el.Attributes["comId2"].Value));
                nTaskConfigBasic.m_ComTask_Count.Add(2, int.Parse(el.Attributes["comCount2"].Value));
                nTaskConfigBasic.m_ComTask_Id.Add(3, int.Parse(el.Attributes["comId3"].Value));
                nTaskConfigBasic.m_ComTask_Count.Add(3, int.Parse(el.Attributes["comCount3"].Value));

                nTaskConfigBasic.desVal = int.Parse(el.Attributes["DesVal"].Value);
                nTaskConfigBasic.rwGold = int.Parse(el.Attributes["RwGold"].Value);
                nTaskConfigBasic.rwExp = int.Parse(el.Attributes["RwExp"].Value);
                nTaskConfigBasic.rwCash = int.Parse(el.Attributes["RwCash"].Value);

                nTaskConfigBasic.m_RwTask_Id.Add(1, int.Parse(el.Attributes["RwId1"].Value));
                nTaskConfigBasic.m_RwTask_Count.Add(1, int.Parse(el.Attributes["RwCount1"].Value));
                nTaskConfigBasic.m_RwTask_Id.Add(2, int.Parse(el.Attributes["RwId2"].Value));
                nTaskConfigBasic.m_RwTask_Count.Add(2, int.Parse(el.Attributes["RwCount2"].Value));
                nTaskConfigBasic.m_RwTask_Id.Add(3, int.Parse(el.Attributes["RwId3"].Value));
                nTaskConfigBasic.m_RwTask_Count.Add(3, int.Parse(el.Attributes["RwCount3"].Value));

                // Values go in by position, in the column order of F_CreateSqlTable. Only preId is
                // a text column, so it alone is quoted and has its single quotes doubled.
                query = "INSERT INTO TaskConfigDB VALUES (" + Nid + "," + nTaskConfigBasic.UIBgType + "," + nTaskConfigBasic.titleStrId + "," + nTaskConfigBasic.contentStrId + "," + nTaskConfigBasic.tagStrId + "," + nTaskConfigBasic.preType + ",'" +
                    nTaskConfigBasic.preId.Replace("'", "''") + "'," + nTaskConfigBasic.preLv + "," + nTaskConfigBasic.preTime + "," + nTaskConfigBasic.m_ComTask_Id[1] + "," + nTaskConfigBasic.m_ComTask_Count[1] + "," + nTaskConfigBasic.m_ComTask_Id[2] + "," + nTaskConfigBasic.m_ComTask_Count[2] + "," +
                    nTaskConfigBasic.m_ComTask_Id[3] + "," + nTaskConfigBasic.m_ComTask_Count[3] + "," + nTaskConfigBasic.desVal + "," + nTaskConfigBasic.rwGold + "," + nTaskConfigBasic.rwExp + "," + nTaskConfigBasic.rwCash + "," +
                    nTaskConfigBasic.m_RwTask_Id[1] + "," + nTaskConfigBasic.m_RwTask_Count[1] + "," + nTaskConfigBasic.m_RwTask_Id[2] + "," + nTaskConfigBasic.m_RwTask_Count[2] + "," + nTaskConfigBasic.m_RwTask_Id[3] + "," + nTaskConfigBasic.m_RwTask_Count[3] + ");";
                m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
            }
        }

        // This log runs even when the reply contained no task rows.
        Debug.Log( "任务表更新成功" );
    }

    /// <summary>
    /// 外部结构体类
    /// </summary>
    public class TaskConfigBasic
    {
        public int UIBgType;
        public int titleStrId;
        public int contentStrId;
        public int tagStrId;

        public int preType;
        public string preId;
        public int preLv;
        public int preTime;

        /// <summary>
        /// Maps slot 1 to 3 to a completion id; m_ComTask_Count holds the matching count under the
        /// same slot number.
        /// </summary>
        public Dictionary<int, int> m_ComTask_Id = new Dictionary<int, int>();
        public Dictionary<int, int> m_ComTask_Count = new Dictionary<int, int>();

        public int desOB;
        public int desVal;

        public int rwGold;
        public int rwExp;
        public int rwCash;

        /// <summary>
        /// Reward item ids by slot 1 to 3, paired with m_RwTask_Count by slot number in the same
        /// way.
        /// </summary>
        public Dictionary<int, int> m_RwTask_Id = new Dictionary<int, int>();
        public Dictionary<int, int> m_RwTask_Count = new Dictionary<int, int>();
    }

    /// <summary>
    /// Returns the cache object itself, not a copy, so any change a caller makes to it changes what
    /// the lookups below return.
    /// </summary>
    public Dictionary<int, TaskConfigBasic> F_getDic_TaskConfigBasic()
    {
        if (Dic_TaskConfigBasic != null)
        {
            return Dic_TaskConfigBasic;
        }
        else
        {
            Debug.Log("Dic_TaskConfigBasic_______is    null");
        }
        return null;
    }

    /// <summary>
    /// For an id that is not cached, logs 0 as an error and returns default(EM_Task), the enum
    /// value whose number is 0.
    /// </summary>
    public EM_Task F_getUIBgTypeById(int nId)
    {
        if (Dic_TaskConfigBasic.ContainsKey(nId))
        {
            return (EM_Task)Dic_TaskConfigBasic[nId].UIBgType;
        }
        else
        {
            Debug.LogError(0);
            return default(EM_Task);
        }
    }

    /// <summary>
    /// For an id that is not cached, returns 0, which looks the same as a task whose configured
    /// value is 0.
    /// </summary>
    public int F_getDesVal(int nTaskId)
    {
        if (Dic_TaskConfigBasic.ContainsKey(nTaskId))
        {
            return Dic_TaskConfigBasic[nTaskId].desVal;
        }
        else
        {
            Debug.LogError(0);
            return 0;
        }
    }

    #region SqlQuery
    /// <summary>
    /// Sql指令
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    private string DeleteDataQuery(string TableName)
    {
        // Removes every row and keeps the table itself.
        string query = "DELETE FROM " + TableName;
        return query;
    }
    #endregion
}
#endregion

#region TuJianConfigDB
/// <summary>
/// 技能数据表
/// </summary>
public class TuJianConfigDB : ConfigDBBase
{
    /// <summary>
    /// Keyed by long while stored ids are int; int values widen to long implicitly when added or
    /// looked up.
    /// </summary>
    private Dictionary<long, TuJianSkillBase> m_TuJianSkill = new Dictionary<long, TuJianSkillBase>();

    public TuJianConfigDB()
    { }

    public override void RestConfig()
    {
        m_TuJianSkill.Clear();
    }

    public override bool F_isExitConfigTable()
    {
        // The table name TuJian differs from the class name, and every query in this class uses
        // it.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("TuJian");
    }


    public override void F_CreateSqlTable()
    {
        // The image columns are text with defaults '0', '0', '1' and ''. The server import inserts
        // only the first five columns, so those rows get the defaults, which F_LoadConfig then
        // parses as numbers.
        string query = "CREATE TABLE TuJian (id int, name int, desc int , isReLife int, pic text, ImgOffsetX text default '0', ImgOffsetY text default '0', ImgSize text default '1', ImgName text default '')";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    public override void F_LoadConfig()
    {
        string query = "select * from TuJian"; //查询指令
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        int id = 0;
        while (readerConfig.Read())
        {
            id = readerConfig.GetInt32(readerConfig.GetOrdinal("id"));
            // When ids repeat in the table, only the first row read for an id is kept.
            if (!m_TuJianSkill.ContainsKey(id))
            {
                TuJianSkillBase nskill = new TuJianSkillBase();
                nskill.id = id;
                nskill.name = readerConfig.GetInt32(readerConfig.GetOrdinal("name"));                
                nskill.desc = readerConfig.GetInt32(readerConfig.GetOrdinal("desc"));
                nskill.isReLife = readerConfig.GetInt32(readerConfig.GetOrdinal("isReLife"));
                nskill.pic = readerConfig.GetString(readerConfig.GetOrdinal("pic"));
                // The text values are parsed with the current culture; the default values '0' and
                // '1' parse the same in every culture.
                nskill.ImgOffSetX = int.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgOffsetX")));
                nskill.ImgOffSetY = int.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgOffsetY")));
                nskill.ImgSize = float.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgSize")));
                nskill.ImgName = readerConfig.GetString(readerConfig.GetOrdinal("ImgName"));
                m_TuJianSkill.Add(id, nskill);
            }
        }

        readerConfig.Close();
    }

    /// <summary>
    /// Clears the table and the cache only when the table exists, then returns the result of the
    /// resource request.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("TuJian"));
            m_TuJianSkill.Clear();
        }
        return m_NetMgr.F_SendResourcesRequest("ILLUSTRATED_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument dom = new XmlDocument();
        dom.LoadXml(xml);

        // Entries are the Data/skill elements of the reply.
        XmlNodeList node = dom.SelectNodes("Data/skill");

        if (node != null)
        {
            // A single instance is reused for all rows, since it only supplies values for the
            // INSERT text.
            TuJianSkillBase baseinfo = new TuJianSkillBase();
            int skillId = 0;

            string query = string.Empty;
            foreach (XmlNode el in node)
            {
                skillId = int.Parse(el.Attributes["id"].Value);
                if (m_TuJianSkill.ContainsKey(skillId) == false)
                {
                    baseinfo.id = skillId;
                    baseinfo.name = int.Parse(el.Attributes["name"].Value);
                    baseinfo.desc = int.Parse(el.Attributes["desc"].Value);
                    // The attribute "type" becomes isReLife; the style queries below expect it to
                    // be 1 or 2.
                    baseinfo.isReLife = int.Parse(el.Attributes["type"].Value);
                    baseinfo.pic = el.Attributes["pic"].Value;

                    // The column list names only five columns, so the image columns take their
                    // table defaults.
                    query = "INSERT INTO TuJian (id, name, desc, isReLife, pic) VALUES (" + baseinfo.id + "," + baseinfo.name + "," + baseinfo.desc + "," + baseinfo.isReLife + ",'" + baseinfo.pic.Replace("'", "''") + "');";
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
                }
            }
        }

        // This log runs even when the reply contained no skill rows.
        Debug.Log( "图鉴信息更新完成" );
    }

    /// <summary>
    /// 获取技能信息
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public TuJianSkillBase F_GetSkillInfo(long skillId)
    {
        // Returns null for an id that is not cached, so callers must check the result.
        if (m_TuJianSkill.ContainsKey(skillId))
        {
            return m_TuJianSkill[skillId];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 根据类型获取对应下标的技能ID
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="style"></param>
    /// <returns></returns>
    public int F_GetSkillByIndex(int Index, EM_JNStyle style)
    {
        // ZhuanSheng selects rows with isReLife=2, and every other style selects rows with
        // isReLife=1.
        string query = "Select id From TuJian where isReLife=";
        if (style == EM_JNStyle.ZhuanSheng)
        {
            query += "2";
        }
        else
        {
            query += "1";
        }

        // SQLite "LIMIT offset,count" with a 0-based offset: Index 3 gives " Limit 3,1", the
        // fourth matching row. There is no ORDER BY, so the order is whatever order SQLite scans
        // the rows in.
        query += " Limit " + Index + ",1"; //查询指令
        // Stays -1 when Index is past the last matching row.
        int v=-1;
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            v = readerConfig.GetInt32(readerConfig.GetOrdinal("id")); 
        }
        readerConfig.Close();
        return v;
    }

    /// <summary>
    /// 根据技能ID获取其在对应类型中的下标
    /// </summary>
    /// <param name="_cardid"></param>
    /// <param name="style"></param>
    /// <returns></returns>
    public int F_GetSkillIndexByCardId(int _cardid, EM_JNStyle style)
    {
        string query = "Select id From TuJian where isReLife=";
        if (style == EM_JNStyle.ZhuanSheng)
        {
            query += "2";
        }
        else
        {
            query += "1";
        }

        // Counts the rows read before the match. Example: for style ids [10, 20, 30], card 20
        // gives 1, and a card not found, such as 99, gives 3, the number of rows. Because the
        // query matches F_GetSkillByIndex, the two methods convert back and forth in the same
        // order.
        int index=0;
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            if (_cardid == readerConfig.GetInt32(readerConfig.GetOrdinal("id")))
            {
                break;
            }
            index++;
        }
        readerConfig.Close();
        return index;
    }

    /// <summary>
    /// 根据技能ID获取技能类型
    /// </summary>
    /// <param name="_cardid"></param>
    /// <returns></returns>
    public EM_JNStyle F_GetSkillStyleByCardId(int _cardid)
    {
        // The id is an int joined straight into the SQL text, so no quoting is needed.
        string query = "select isReLife from TuJian where id=" + _cardid;
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        // Stays -1 when no row has this id.
        int ret=-1;
        while (readerConfig.Read())
        {
            ret = readerConfig.GetInt32(readerConfig.GetOrdinal("isReLife")); 
        }
        readerConfig.Close();
        // Turns isReLife into the enum number: 1 gives 0 and 2 gives 1. A missing id gives -1 - 1
        // = -2, which is cast to the enum without any check.
        ret = ret - 1;
        return (EM_JNStyle)ret;
    }

    /// <summary>
    /// 通过技能类型获取技能数量
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    public int F_GetSkillNum(EM_JNStyle style)
    {
        // The count is aliased as "id" so that GetOrdinal("id") below can find it.
        string query = "Select count(id) as id From TuJian where isReLife=";
        if (style == EM_JNStyle.ZhuanSheng)
        {
            query += "2";
        }
        else
        {
            query += "1";
        }

        int n = 0;
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            n = readerConfig.GetInt32(readerConfig.GetOrdinal("id"));

        }
        readerConfig.Close();
        return n;
    }

    /// <summary>
    /// Checks only the memory cache, so it returns false until F_LoadConfig has run.
    /// </summary>
    public bool F_isTuJianSkill(long baseId)
    {
        if (m_TuJianSkill.ContainsKey(baseId))
        {
            return true;
        }
        return false;
    }

    #region SqlQuery
    /// <summary>
    /// Sql指令
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    private string DeleteDataQuery(string TableName)
    {
        // Removes every row and keeps the table itself.
        string query = "DELETE FROM " + TableName;
        return query;
    }
    #endregion

    #region 数据结构
    /// <summary>
    /// One illustrated-book entry as read from the TuJian table, where isReLife holds 1 or 2.
    /// </summary>
    public class TuJianSkillBase
    {
        public int id;
        public int name;
        public int desc;
        public string pic;
        public int isReLife;
        public int ImgOffSetX;
        public int ImgOffSetY;
        public float ImgSize;
        public string ImgName;
    }
    #endregion
}
#endregion

#region WeaponConfigDB
/// <summary>
/// 武器数据表
/// </summary>
public class WeaponConfigDB : ConfigDBBase
{
    /// <summary>
    /// Each member takes its number from EM_ZBStyle, so it can be compared directly with
    /// EquBase.type.
    /// </summary>
    public enum E_EQUSLOT { WEAPON = (int)EM_ZBStyle.WuQi, COSMIC = (int)EM_ZBStyle.FangJu, MIRACLE = (int)EM_ZBStyle.ZuoQi } // EquBase.type 的值
    #region 数据结构
    /// <summary>
    /// One equipment row. The start field is read from the XML attribute "star", and AddValue and
    /// growValue are stored in the AddVal and AddGrow columns.
    /// </summary>
    public class EquBase
    {
        public int id;
        public int name;
        public int start;
        public int type;
        public int desc;
        public int maxAtk;
        public int minAtk;
        public int maxDef;
        public int minDef;
        public float growMaxAtk;
        public float growMinAtk;
        public float growMaxDef;
        public float growMinDef;
        public string pic;
        public EM_EquAddType AddType;
        public float AddValue;
        public float growValue;
        public int ImgOffSetX;
        public int ImgOffSetY;
        public float ImgSize;
        public string ImgName;
    }
    #endregion

    /// <summary>
    /// Keyed by long equipment id and filled only by F_LoadConfig.
    /// </summary>
    private Dictionary<long, EquBase> m_EquManage = new Dictionary<long, EquBase>();

    public WeaponConfigDB()
    {
    }

    public override void RestConfig()
    {
        m_EquManage.Clear();
    }

    public override bool F_isExitConfigTable()
    {
        // The table name is equDB, and every query in this class uses it.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("equDB");
    }

    public override void F_CreateSqlTable()
    {
        // The image columns are text with defaults, in the same way as the TuJian table, because
        // the server import leaves them out.
        string query = "CREATE TABLE equDB (id int, name int, start int, type int,desc int,maxAtk int,minAtk int,maxDef int,minDef int,growMaxAtk float, growMinAtk float,growMaxDef float,growMinDef float,pic text,AddType int,AddVal float,AddGrow float, ImgOffsetX text default '0', ImgOffsetY text default '0', ImgSize text default '1', ImgName text default '')";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
    }

    public override void F_LoadConfig()
    {
        string query = "select * from equDB";
        SqliteDataReader readerConfig = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        while (readerConfig.Read())
        {
            // A new object is made for each row, since it is stored in the cache; rows with an id
            // already present are dropped.
            EquBase nEqu = new EquBase();
            nEqu.id = readerConfig.GetInt32(readerConfig.GetOrdinal("id"));
            if (!m_EquManage.ContainsKey(nEqu.id))
            {
                nEqu.name = readerConfig.GetInt32(readerConfig.GetOrdinal("name"));
                nEqu.start = readerConfig.GetInt32(readerConfig.GetOrdinal("start"));
                nEqu.type = readerConfig.GetInt32(readerConfig.GetOrdinal("type"));
                nEqu.desc = readerConfig.GetInt32(readerConfig.GetOrdinal("desc"));                
                nEqu.pic = readerConfig.GetString(readerConfig.GetOrdinal("pic"));
                nEqu.maxAtk = readerConfig.GetInt32(readerConfig.GetOrdinal("maxAtk"));
                nEqu.minAtk = readerConfig.GetInt32(readerConfig.GetOrdinal("minAtk"));
                nEqu.maxDef = readerConfig.GetInt32(readerConfig.GetOrdinal("maxDef"));
                nEqu.minDef = readerConfig.GetInt32(readerConfig.GetOrdinal("minDef"));
                nEqu.growMaxAtk = readerConfig.GetFloat(readerConfig.GetOrdinal("growMaxAtk"));
                nEqu.growMinAtk = readerConfig.GetFloat(readerConfig.GetOrdinal("growMinAtk"));
                nEqu.growMaxDef = readerConfig.GetFloat(readerConfig.GetOrdinal("growMaxDef"));
                nEqu.growMinDef = readerConfig.GetFloat(readerConfig.GetOrdinal("growMinDef"));
                nEqu.AddType = (EM_EquAddType)readerConfig.GetInt32(readerConfig.GetOrdinal("AddType"));
                nEqu.AddValue = readerConfig.GetFloat(readerConfig.GetOrdinal("AddVal"));
                nEqu.growValue = readerConfig.GetFloat(readerConfig.GetOrdinal("AddGrow"));
                // The text image values are parsed with the current culture.
                nEqu.ImgOffSetX = int.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgOffsetX")));
                nEqu.ImgOffSetY = int.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgOffsetY")));
                nEqu.ImgSize = float.Parse(readerConfig.GetString(readerConfig.GetOrdinal("ImgSize")));
                nEqu.ImgName = readerConfig.GetString(readerConfig.GetOrdinal("ImgName"));
                m_EquManage.Add(nEqu.id, nEqu);
            }
        }
        readerConfig.Close();
    }

    /// <summary>
    /// Clears the table and the cache only when the table exists, then returns the result of the
    /// resource request.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("equDB"));
            m_EquManage.Clear();
        }

        return m_NetMgr.F_SendResourcesRequest("EQUIPMENT_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument dom = new XmlDocument();
        dom.LoadXml(xml);
        // Equipment rows are the Data/equ elements of the reply.
        XmlNodeList node = dom.SelectNodes("Data/equ");
        if (node != null)
        {
            string query = string.Empty;
            // A single instance is reused for all rows because it is only used to build the INSERT
            // text.
            EquBase nEqu = new EquBase();
            foreach (XmlNode el in node)
            {
                // A missing or non-numeric attribute throws and stops the loop, and rows already
                // inserted are kept.
                nEqu.id = int.Parse(el.Attributes["id"].Value);
                if (m_EquManage.ContainsKey(nEqu.id) == false)
                {
                    nEqu.name = int.Parse(el.Attributes["name"].Value);
                    nEqu.start = int.Parse(el.Attributes["star"].Value);
                    nEqu.type = int.Parse(el.Attributes["type"].Value);
                    nEqu.desc = int.Parse(el.Attributes["desc"].Value);
                    nEqu.pic = el.Attributes["pic"].Value;
                    nEqu.maxAtk = int.Parse(el.Attributes["maxAtk"].Value);
                    nEqu.minAtk = int.Parse(el.Attributes["minAtk"].Value);
                    nEqu.maxDef = int.Parse(el.Attributes["maxDef"].Value);
                    nEqu.minDef = int.Parse(el.Attributes["minDef"].Value);
                    // InvariantCulture makes "0.5" parse the same on any device locale. The values
                    // are written back with invariant ToString so that the SQL literal uses '.',
                    // since a ',' decimal would split the VALUES list.
                    nEqu.growMaxAtk = float.Parse(el.Attributes["growMaxAtk"].Value, CultureInfo.InvariantCulture);
                    nEqu.growMinAtk = float.Parse(el.Attributes["growMinAtk"].Value, CultureInfo.InvariantCulture);
                    nEqu.growMaxDef = float.Parse(el.Attributes["growMaxDef"].Value, CultureInfo.InvariantCulture);
                    nEqu.growMinDef = float.Parse(el.Attributes["growMinDef"].Value, CultureInfo.InvariantCulture);
                    // The number is cast to EM_EquAddType without a range check.
                    nEqu.AddType = (EM_EquAddType)int.Parse(el.Attributes["addType"].Value);
                    nEqu.AddValue = float.Parse(el.Attributes["addVal"].Value, CultureInfo.InvariantCulture);
                    nEqu.growValue = float.Parse(el.Attributes["addGrow"].Value, CultureInfo.InvariantCulture);

                    // Names only the columns it fills, so the image columns take their table
                    // defaults; pic alone is quoted, with its single quotes doubled.
                    query = "INSERT INTO equDB (id,name,start,type,desc,pic,maxAtk,minAtk,maxDef,minDef,growMaxAtk,growMinAtk,growMaxDef,growMinDef,AddType,AddVal,AddGrow) VALUES (" + nEqu.id + ","
                        + nEqu.name + "," + nEqu.start + "," + nEqu.type + "," + nEqu.desc + ",'" + nEqu.pic.Replace("'", "''") + "'," + nEqu.maxAtk + "," + nEqu.minAtk + "," + nEqu.maxDef + "," + nEqu.minDef + ","
                        + nEqu.growMaxAtk.ToString(CultureInfo.InvariantCulture) + "," + nEqu.growMinAtk.ToString(CultureInfo.InvariantCulture) + "," + nEqu.growMaxDef.ToString(CultureInfo.InvariantCulture) + "," + nEqu.growMinDef.ToString(CultureInfo.InvariantCulture) + "," + (int)nEqu.AddType + "," + nEqu.AddValue.ToString(CultureInfo.InvariantCulture) + "," + nEqu.growValue.ToString(CultureInfo.InvariantCulture) + ");";

                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
                }

            }
        }
        // This log runs even when the reply contained no equipment rows.
        Debug.Log("武器文件解析完毕");
    }

    /// <summary>
    /// 通过 ID 获取当前武器信息容器
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public EquBase F_GetEquInfoById(long id)
    {
        // Returns null for an id that is not cached, so callers must check the result.
        if (m_EquManage.ContainsKey(id))
        {
            return m_EquManage[id];
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// 检查改ID是否武器
    /// </summary>
    /// <param name="baseCardId"></param>
    /// <returns></returns>
    public bool F_IsEquCardId(long baseCardId)
    {
        // Checks only the memory cache, so it returns false until F_LoadConfig has run.
        if (m_EquManage.ContainsKey(baseCardId))
        {
            return true;
        }
        return false;
    }

    #region SqlQuery
    /// <summary>
    /// Sql指令
    /// </summary>
    /// <param name="TableName"></param>
    /// <returns></returns>
    private string DeleteDataQuery(string TableName)
    {
        // Removes every row and keeps the table itself.
        string query = "DELETE FROM " + TableName;
        return query;
    }
    #endregion
}
#endregion
