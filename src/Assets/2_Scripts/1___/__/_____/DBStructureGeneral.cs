/*
 * Holds the general (card) base table in three forms: the SQLite table generalDB, an id-keyed
 * dictionary of generalBase objects, and three id lists for star values 1, 2 and 3.
 * F_CreateSqlTable only builds the schema. F_UpdataFromServer deletes old rows and returns the
 * server reply, and F_RecvServerConfig inserts rows from such XML. F_LoadConfig reads rows into
 * the dictionary and star lists. Most lookups use the dictionary, but F_GetZSNextName queries the
 * database directly and F_GetTaiCiStrId only parses text.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine;
#endregion
/// <summary>
/// Cards DB
/// </summary>	
public class GeneralConfigDB : ConfigDBBase
{
	#region gerenral  DB  Structure

    //武将表 基础表
    public class generalBase
    {
        /// <summary>
        /// Serves as the dictionary key, widened to long by m_CardManage.
        /// </summary>
        public int id;
        public int name;
        /// <summary>
        /// Stored in the start column and taken from the XML star attribute. F_LoadConfig sorts ids
        /// into the star lists by it, and F_GetZSNextName filters on it.
        /// </summary>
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
        public int skill_1;
        public int skill_2;
        public int skill_3;
        public int skill_4;
        public int skill_5;
        public int skill_6;
        public int skill_7;
        public string win;
        public string fight;
        public string lose;
        /// <summary>
        /// Stored in the grp column and taken from the XML group attribute.
        /// </summary>
        public int groupId;
        /// <summary>
        /// This field and the image and battle fields below are read by F_LoadConfig but never
        /// written by F_RecvServerConfig. Server-inserted rows therefore carry the column defaults:
        /// 0, with ImgSize and Battle_size 1 and ImgName empty.
        /// </summary>
        public int ImgOffSetX;
        public int ImgOffSetY;
        public float ImgSize;
        public string ImgName;
        public float MoveSpeed;//移动速度
        public int Job_type;//职业类型
        public int Hp;//HP
        public float Hp_grow;   //HP成长
        public int Battle_Skill;//战斗技能
        public int Atk_range;//攻击范围
        public int Anger_limit;//怒气值上限
        public int Atk_anger;//攻击怒气
        public int Def_anger;//防御怒气
        public int Timer_anger;//回合时间增加怒气
        public float Atk_time;//战斗时间
        public float Battle_size;//战斗空间大小
        public int Battle_x;//战斗X偏移
        public int Battle_y;//战斗Y偏移

        /// <summary>
        /// Not a database column. Each load builds new objects, so the value starts at 1 and only
        /// F_SetHp_AddValue changes it.
        /// </summary>
        public float Hp_AddValue = 1.0f; //Hp增幅值 临时过度用
    }


    #endregion

    /// <summary>
    /// The long key lets callers pass long ids, while int ids from the reader convert implicitly on
    /// Add.
    /// </summary>
    private Dictionary<long, generalBase> m_CardManage = new Dictionary<long, generalBase>();

    /// <summary>
    /// Filled only by F_LoadConfig with ids whose start is 1; the next two lists hold star 2 and
    /// star 3. The getters return the lists themselves, so callers share them.
    /// </summary>
    private System.Collections.ArrayList n_Star1CardArr = new System.Collections.ArrayList();//存储默认卡牌的DB_ID
    private System.Collections.ArrayList n_Star2CardArr = new System.Collections.ArrayList();
    private System.Collections.ArrayList n_Star3CardArr = new System.Collections.ArrayList();

    public GeneralConfigDB()
    {
    }

    public System.Collections.ArrayList F_GetStar1CardArr()
    {
        return n_Star1CardArr;
    }

    public System.Collections.ArrayList F_GetStar2CardArr()
    {
        return n_Star2CardArr; 
    }

    public System.Collections.ArrayList F_GetStar3CardArr()
    {
        return n_Star3CardArr;
    }

    //重置表数据
    public override void RestConfig()
    {
        m_CardManage.Clear();
    }

    //是否存在配置表
    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("generalDB");
    }

    public override void F_CreateSqlTable()
    {
        //武将表数据
        string sqlCreateQuery = "CREATE TABLE generalDB (id int, name int, start int, type int,desc int," +
            "maxAtk int,minAtk int,maxDef int,minDef int,growMaxAtk float, growMinAtk float,growMaxDef float,growMinDef float," +
            "pic text,skill_1 int, skill_2 int,skill_3 int,skill_4 int,skill_5 int,win text,fight text,lose text,grp int," +
            "skill_6 int default 0,skill_7 int default 0,ImgOffsetX int default 0,ImgOffsetY int default 0,ImgSize float default 1,ImgName text default ''," +
            "Move_speed float default 0,Job_type int default 0,Hp int default 0,Hp_grow float default 0,Battle_Skill int default 0,Atk_range int default 0," +
            "Anger_limit int default 0,Atk_anger int default 0,Def_anger int default 0,Atk_time float default 0,Battle_size float default 1,Battle_x int default 0,Battle_y int default 0)";
        // Only the schema is created here; no data is requested.
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlCreateQuery);
    }

    //加载数据库表
    public override void F_LoadConfig()
    {
        //通过SQL查询数据
        string coonditions = "select * from generalDB";
		// Unlike the enemy loader, no RestConfig runs first, so entries already in the dictionary
		// are kept and their ids skipped.
		SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(coonditions);
		int temp_Id = 0;
		while (reader.Read())
		{ 
			temp_Id = reader.GetInt32(reader.GetOrdinal("id")); 

			// Only the id is read before this check. The first row for each id wins, and a
			// duplicate is not added to a star list a second time.
			if (!m_CardManage.ContainsKey(temp_Id))
			{
				generalBase tempSql = new generalBase();
				tempSql.id = temp_Id;
				tempSql.name = reader.GetInt32(reader.GetOrdinal("name"));
				tempSql.start = reader.GetInt32(reader.GetOrdinal("start"));
				tempSql.type = reader.GetInt32(reader.GetOrdinal("type"));
				tempSql.desc = reader.GetInt32(reader.GetOrdinal("desc"));
				tempSql.pic = reader.GetString(reader.GetOrdinal("pic"));
				tempSql.maxAtk = reader.GetInt32(reader.GetOrdinal("maxAtk"));
				tempSql.minAtk = reader.GetInt32(reader.GetOrdinal("minAtk"));
				tempSql.maxDef = reader.GetInt32(reader.GetOrdinal("maxDef"));
				tempSql.minDef = reader.GetInt32(reader.GetOrdinal("minDef"));
				tempSql.growMaxAtk = reader.GetFloat(reader.GetOrdinal("growMaxAtk"));
				tempSql.growMinAtk = reader.GetFloat(reader.GetOrdinal("growMinAtk"));
				tempSql.growMaxDef = reader.GetFloat(reader.GetOrdinal("growMaxDef"));
				tempSql.growMinDef = reader.GetFloat(reader.GetOrdinal("growMinDef"));
				tempSql.skill_1 = reader.GetInt32(reader.GetOrdinal("skill_1"));
				tempSql.skill_2 = reader.GetInt32(reader.GetOrdinal("skill_2"));
				tempSql.skill_3 = reader.GetInt32(reader.GetOrdinal("skill_3"));
				tempSql.skill_4 = reader.GetInt32(reader.GetOrdinal("skill_4"));
				tempSql.skill_5 = reader.GetInt32(reader.GetOrdinal("skill_5"));
				tempSql.skill_6 = reader.GetInt32(reader.GetOrdinal("skill_6"));
				tempSql.skill_7 = reader.GetInt32(reader.GetOrdinal("skill_7"));
				tempSql.win = reader.GetString(reader.GetOrdinal("win"));
				tempSql.fight = reader.GetString(reader.GetOrdinal("fight"));
				tempSql.lose = reader.GetString(reader.GetOrdinal("lose"));

				tempSql.groupId = reader.GetInt32(reader.GetOrdinal("grp"));

				tempSql.ImgOffSetX = reader.GetInt32(reader.GetOrdinal("ImgOffsetX"));
				tempSql.ImgOffSetY = reader.GetInt32(reader.GetOrdinal("ImgOffsetY"));
				tempSql.ImgSize = reader.GetFloat(reader.GetOrdinal("ImgSize"));
				tempSql.ImgName = reader.GetString(reader.GetOrdinal("ImgName"));

				tempSql.MoveSpeed = reader.GetFloat(reader.GetOrdinal("Move_speed"));
				tempSql.Job_type = reader.GetInt32(reader.GetOrdinal("Job_type"));
				tempSql.Hp = reader.GetInt32(reader.GetOrdinal("Hp"));
				tempSql.Hp_grow = reader.GetFloat(reader.GetOrdinal("Hp_grow"));
				tempSql.Battle_Skill = reader.GetInt32(reader.GetOrdinal("Battle_Skill"));
				tempSql.Atk_range = reader.GetInt32(reader.GetOrdinal("Atk_range"));
				tempSql.Anger_limit = reader.GetInt32(reader.GetOrdinal("Anger_limit"));
				tempSql.Atk_anger = reader.GetInt32(reader.GetOrdinal("Atk_anger"));
				tempSql.Def_anger = reader.GetInt32(reader.GetOrdinal("Def_anger"));

				tempSql.Atk_time = reader.GetFloat(reader.GetOrdinal("Atk_time"));
				tempSql.Battle_size = reader.GetFloat(reader.GetOrdinal("Battle_size"));
				tempSql.Battle_x = reader.GetInt32(reader.GetOrdinal("Battle_x"));
				tempSql.Battle_y = reader.GetInt32(reader.GetOrdinal("Battle_y"));

				m_CardManage.Add(tempSql.id, tempSql);

				

				// Stars 1 to 3 go into their lists; any other value, such as 4 or 5, stays in the
				// dictionary only.
				switch (tempSql.start)
				{
				case 1:
					n_Star1CardArr.Add(tempSql.id);
					break;

				case 2:
					n_Star2CardArr.Add(tempSql.id);
					break;

				case 3:
					n_Star3CardArr.Add(tempSql.id);
					break;

				default:
					break;
				}
			}
		}

		reader.Close();
    }

    //跟服务器请求数据表
    public override string F_UpdataFromServer()
    {
        // The delete and the dictionary clear both happen before the request is sent.
        if (F_isExitConfigTable())
        {
            //删除原来的数据 
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("generalDB"));
            m_CardManage.Clear();
        }
        // The reply's Data/card elements are what F_RecvServerConfig parses.
        return m_NetMgr.F_SendResourcesRequest("GOD_CONFIG_TABLE");
    }

    //服务器信息更新
    public override void F_RecvServerConfig(string xml)
    {
        Debug.Log("XML QQQ == " + xml);
        XmlDocument xmldoc = new XmlDocument(); xmldoc.LoadXml(xml);
        XmlNodeList cards_list = xmldoc.SelectNodes("Data/card");//文件路径
        if (cards_list != null)
        {
            string my_sqlquery_s = string.Empty;
            // One object is reused for every node because it only feeds the INSERT text and is
            // never stored in m_CardManage.
            generalBase temp = new generalBase();
            foreach (XmlNode x_node in cards_list)
            {                
                temp.id = int.Parse(x_node.Attributes["id"].Value);
                // Nodes whose id is already in the dictionary are skipped. After
                // F_UpdataFromServer clears the dictionary, none are skipped; after F_LoadConfig,
                // only ids not yet loaded are inserted.
                if (!m_CardManage.ContainsKey(temp.id))
                {
                    temp.name = int.Parse(x_node.Attributes["name"].Value);
                    temp.start = int.Parse(x_node.Attributes["star"].Value);
                    temp.type = int.Parse(x_node.Attributes["type"].Value);
                    temp.desc = int.Parse(x_node.Attributes["desc"].Value);
                    temp.pic = x_node.Attributes["pic"].Value;
                    temp.maxAtk = int.Parse(x_node.Attributes["maxAtk"].Value);
                    temp.minAtk = int.Parse(x_node.Attributes["minAtk"].Value);
                    temp.maxDef = int.Parse(x_node.Attributes["maxDef"].Value);
                    temp.minDef = int.Parse(x_node.Attributes["minDef"].Value);
                    // InvariantCulture on parse and on the later ToString keeps '.' as the decimal
                    // separator. 1.5 is then read and written as "1.5", not "1,5", which would add
                    // a value to the VALUES list.
                    temp.growMaxAtk = float.Parse(x_node.Attributes["growMaxAtk"].Value, CultureInfo.InvariantCulture);
                    temp.growMinAtk = float.Parse(x_node.Attributes["growMinAtk"].Value, CultureInfo.InvariantCulture);
                    temp.growMaxDef = float.Parse(x_node.Attributes["growMaxDef"].Value, CultureInfo.InvariantCulture);
                    temp.growMinDef = float.Parse(x_node.Attributes["growMinDef"].Value, CultureInfo.InvariantCulture);
                    temp.skill_1 = int.Parse(x_node.Attributes["skill_1"].Value);
                    temp.skill_2 = int.Parse(x_node.Attributes["skill_2"].Value);
                    temp.skill_3 = int.Parse(x_node.Attributes["skill_3"].Value);
                    temp.skill_4 = int.Parse(x_node.Attributes["skill_4"].Value);
                    temp.skill_5 = int.Parse(x_node.Attributes["skill_5"].Value);
                    temp.win = x_node.Attributes["win"].Value;
                    temp.fight = x_node.Attributes["fight"].Value;
                    temp.lose = x_node.Attributes["lose"].Value;

                    temp.groupId = int.Parse(x_node.Attributes["group"].Value);

                    // Text fields go inside single quotes with each ' doubled, so it's becomes
                    // 'it''s' and stays one SQL literal. Number fields are concatenated bare.
                    my_sqlquery_s = "INSERT INTO generalDB (id,name,start,type,desc,pic,maxAtk,minAtk,maxDef,minDef,growMaxAtk,growMinAtk,growMaxDef,growMinDef,skill_1, skill_2,skill_3,skill_4,skill_5,win,fight,lose,grp) VALUES (" + temp.id + "," + temp.name + "," + temp.start + "," + temp.type + "," + temp.desc + ",'"
                            + temp.pic.Replace("'", "''") + "',"
                            + temp.maxAtk + ","
                            + temp.minAtk + ","
                            + temp.maxDef + ","
                            + temp.minDef + ","
                            + temp.growMaxAtk.ToString(CultureInfo.InvariantCulture) + ","
                            + temp.growMinAtk.ToString(CultureInfo.InvariantCulture) + ","
                            + temp.growMaxDef.ToString(CultureInfo.InvariantCulture) + ","
                            + temp.growMinDef.ToString(CultureInfo.InvariantCulture) + ","
                            + temp.skill_1 + ","
                            + temp.skill_2 + ","
                            + temp.skill_3 + ","
                            + temp.skill_4 + ","
                            + temp.skill_5 + ",'"
                            + temp.win.Replace("'", "''") + "','"
                            + temp.fight.Replace("'", "''") + "','"
                            + temp.lose.Replace("'", "''") + "',"
                            + temp.groupId + ");";
                    // Each node runs as its own statement, so a parse failure on a later node
                    // leaves the earlier rows in the table.
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(my_sqlquery_s);
                }
            }
        }
        Debug.Log("神将配置文件准备完成");
    }

    

    //ID可以拿到卡牌属性数据
    public generalBase F_GetCardInfoById(long id)
    {
        // Returns the stored object itself, so a caller's edits are seen by every later lookup. An
        // unknown id gives null rather than throwing.
        if (m_CardManage.ContainsKey(id))
        {
            return m_CardManage[id];
        }

        return null;
    }
    
    public void F_SetHp_AddValue(long id, float value)
    {
        if (m_CardManage.ContainsKey(id))
        {
            generalBase _generalBase = m_CardManage[id];
            // generalBase is a class, so this already changes the stored object and any reference
            // from F_GetCardInfoById. The write-back stores the same reference, and an unknown id
            // is ignored.
            _generalBase.Hp_AddValue = value;
            m_CardManage[id] = _generalBase;
        }
    }

    //可扩大性 通过规则抛出基础数据
    public int F_GetRandLessEqualStartHumanBaseId(int maxStartNum, int minStartNum = 1)
    {
        // Passes the range to n_ThreadSafeHandle minimum first, the reverse of this method's
        // parameter order; the minimum defaults to 1.
        n_ThreadSafeHandle.F_SetStarRange(minStartNum, maxStartNum);

        int id = n_ThreadSafeHandle.F_GetCardID();

        return id;
    }

    /// <summary>
    /// 获取卡牌是否为本游戏中基础卡牌
    /// </summary>
    /// <param name="baseCardId"></param>
    /// <returns></returns>
    public bool F_IsHumanCardId(long baseCardId)
    {
        // True only for ids currently in m_CardManage, so it is false before F_LoadConfig fills it
        // or after RestConfig.
        if (m_CardManage.ContainsKey(baseCardId))
        {
            return true;
        }

        return false;
    }

    //获得映射的Card 名字
    public int F_GetZSNextName(int grpId, int start)
    {
        // Reads the database rather than the dictionary, so it sees rows inserted but not yet
        // loaded. grpId and start are ints, so the concatenated query stays well-formed.
        string sqlQuery = "select name from generalDB where grp = " + grpId;

        // Below star 5 it looks one star up and takes the lowest id; at 5 or above it keeps the
        // star and takes the highest id. Example: grp 7 and start 2 query star 3 in group 7,
        // ascending by id, first row only.
        if (start < 5)
        {
            start++;

            sqlQuery += " and start = " + start + " ORDER by id LIMIT 0,1";
        }
        else
        {
            sqlQuery += " and start = " + start + " ORDER by id DESC LIMIT 0,1";
        }


        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
        // Stays -1 when no row matches, for example when the group has no general at the next
        // star. LIMIT 0,1 means the loop reads at most one row.
        int nRslt = -1;
        while (reader.Read())
        {
            nRslt = reader.GetInt32(reader.GetOrdinal("name"));
        }
        reader.Close();

        return nRslt;
    }

    //TCID：2-51 类型数据处理
    public int F_GetTaiCiStrId(string TaiCi)
    {
        // Splits "2-51" into "2" and "51", and any parts after the second are ignored. Text
        // without '-' is parsed whole, so "51" returns 51.
        string[] strArr = TaiCi.Split('-');
        if (strArr.Length == 1)
        {
            int NlongS = int.Parse(TaiCi);
            return NlongS;
        }

        int val1 = int.Parse(strArr[0]);
        int val2 = int.Parse(strArr[1]);

        // The seed is hour + minute + second, at most 23 + 59 + 59 = 141, so calls with equal sums
        // get the same value.
        int TimerSeed = System.DateTime.Now.Hour + System.DateTime.Now.Minute + System.DateTime.Now.Second;
        System.Random random = new System.Random(TimerSeed);

        // The upper bound is exclusive, so "2-51" gives a value from 2 to 50. Next throws
        // ArgumentOutOfRangeException if the second number is smaller than the first.
        return random.Next(val1, val2);
    }

    private string DeleteDataQuery(string TableName)
    {
        // Here it is only ever called with the fixed name generalDB.
        string deleteData = "DELETE FROM " + TableName;
        return deleteData;
    }
}
