/*
 * Keeps enemy stats in memory, keyed by enemy id, and backs them with the SQLite table
 * EnemyInfoDB. Creating the table also clears any old rows and requests the enemy config from the
 * server through m_NetMgr. Each Data/EnemyInfo element in the reply is written as a row.
 * F_LoadConfig later reads every row back into the dictionary that F_getEnemyInfo_ByEnemyId
 * serves.
 */
using System.Collections.Generic;


using System.Xml;

using System.Data;

using Mono.Data.Sqlite;

using UnityEngine;



//敌人信息配置表

public class EnemyInfo_ConfigDB : ConfigDBBase

{

    //敌人信息

    public struct EnemyInfo

    {

        /// <summary>
        /// Filled from the EnemyId column, which is the only other column whose name differs from
        /// its field besides Move_speed.
        /// </summary>
        public int ID;

        public int Attact;

        public int Defense;

        public int CardId;

        public float MoveSpeed;

        public int Job_type;

        public int Hp;

        public int Battle_Skill1;           //战斗技能1

        public int Battle_Skill2;           //战斗技能2

        public int Atk_range;               //攻击距离

        public int Anger_limit;             //怒气上限

        public int Atk_anger;               //攻击增加怒气值

        public int Def_anger;               //受击怒气增加值

        public int Atk_time;                //战斗攻击时间

        /// <summary>
        /// This column defaults to 1 when an insert leaves it out, while the int stat columns
        /// default to 0.
        /// </summary>
        public float Battle_size;              //图片战斗大小

        public int Battle_x;                //战斗图片偏移X

        public int Battle_y;                //战斗图片偏移Y

    }



    //敌人信息表

    private Dictionary<int, EnemyInfo> Dic_EnemyInfoConfigBasic = new Dictionary<int, EnemyInfo>();

    public EnemyInfo_ConfigDB()

    {

    }



    //建立数据库表

    public override void F_CreateSqlTable()

    {

        //敌人信息表

        string sqlCreateQuery = "CREATE TABLE EnemyInfoDB (" + "EnemyId int, Attact int, Defense int, CardId int, Move_speed float, Job_type int default 0, Hp int default 0, Battle_Skill1 int default 0, Battle_Skill2 int default 0, Atk_range int default 0, Anger_limit int default 0, Atk_anger int default 0, Def_anger int default 0, Atk_time int default 0, Battle_size float default 1, Battle_x int default 0, Battle_y int default 0)";

        // A server fetch follows creation straight away, so a new table is filled within the same
        // call.
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlCreateQuery);

        // The table exists by now, so F_UpdataFromServer takes its delete branch, which removes
        // nothing on a new table, and clears the dictionary before the request.
        string ConfigString = F_UpdataFromServer();

        F_RecvServerConfig(ConfigString);

    }



    //是否存在配置表

    public override bool F_isExitConfigTable( )

    {

        return m_DBMgr.m_SQLBaseHandle.isTableExist("EnemyInfoDB");

    }



    //加载本地表数据

    public override void F_LoadConfig()

    {

        //通过SQL查询数据

        string coonditions = "select * from EnemyInfoDB";

        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(coonditions);

        // Clearing first makes a reload replace the dictionary rather than merge into it. With
        // duplicate EnemyId rows the first one read wins, because later ones fail the ContainsKey
        // check.
        RestConfig();

        while (reader.Read())

        {

            EnemyInfo temp; temp = new EnemyInfo();



            temp.ID = reader.GetInt32(reader.GetOrdinal("EnemyId"));

            temp.Attact = reader.GetInt32(reader.GetOrdinal("Attact"));

            temp.Defense = reader.GetInt32(reader.GetOrdinal("Defense"));

            temp.CardId = reader.GetInt32(reader.GetOrdinal("CardId"));

            temp.MoveSpeed = reader.GetFloat(reader.GetOrdinal("Move_speed"));

            temp.Job_type = reader.GetInt32(reader.GetOrdinal("Job_type"));

            temp.Hp = reader.GetInt32(reader.GetOrdinal("Hp"));

            temp.Battle_Skill1 = reader.GetInt32(reader.GetOrdinal("Battle_Skill1"));

            temp.Battle_Skill2 = reader.GetInt32(reader.GetOrdinal("Battle_Skill2"));

            temp.Atk_range = reader.GetInt32(reader.GetOrdinal("Atk_range"));

            temp.Anger_limit = reader.GetInt32(reader.GetOrdinal("Anger_limit"));

            temp.Atk_anger = reader.GetInt32(reader.GetOrdinal("Atk_anger"));

            temp.Def_anger = reader.GetInt32(reader.GetOrdinal("Def_anger"));

            temp.Atk_time = reader.GetInt32(reader.GetOrdinal("Atk_time"));

            temp.Battle_size = reader.GetFloat(reader.GetOrdinal("Battle_size"));

            temp.Battle_x = reader.GetInt32(reader.GetOrdinal("Battle_x"));

            temp.Battle_y = reader.GetInt32(reader.GetOrdinal("Battle_y"));



            if (!Dic_EnemyInfoConfigBasic.ContainsKey(temp.ID))

            {

                Dic_EnemyInfoConfigBasic.Add(temp.ID, temp);

            }

        }

    }



    //服务器数据库更新

    public override void F_RecvServerConfig(string xml)
    {
        string my_sqlquery_s = string.Empty;

        // LoadXml throws on malformed text, so a bad reply stops the update before any insert.
        XmlDocument xmldoc = new XmlDocument(); xmldoc.LoadXml(xml);

        // Matches only EnemyInfo children of a root Data element; elements with other names are
        // ignored.
        XmlNodeList card_list = xmldoc.SelectNodes("Data/EnemyInfo");

        foreach (XmlNode x_node in card_list)
        {

            Dic_EnemyInfoConfigBasic.Clear();

            EnemyInfo temp; temp = new EnemyInfo();
            // A missing attribute makes the indexer return null and .Value throw, and bad text
            // makes Parse throw; either ends the loop with earlier rows already inserted.
            temp.ID = int.Parse(x_node.Attributes["ID"].Value);
            temp.Attact = int.Parse(x_node.Attributes["Attact"].Value);
            temp.Defense = int.Parse(x_node.Attributes["Defense"].Value);
            temp.CardId = int.Parse(x_node.Attributes["CardId"].Value);
            // InvariantCulture makes "1.5" parse the same on devices whose locale uses a comma as
            // the decimal separator.
            temp.MoveSpeed = float.Parse(x_node.Attributes["MoveSpeed"].Value, System.Globalization.CultureInfo.InvariantCulture);

            // Only five columns are written, so Job_type through Battle_y get their CREATE TABLE
            // defaults (Battle_size 1, the rest 0). Invariant ToString writes 2.5 as "2.5", not
            // "2,5", which would add an extra value to the VALUES list.
            my_sqlquery_s = "INSERT INTO EnemyInfoDB (EnemyId, Attact, Defense, CardId, Move_speed) VALUES (" + temp.ID + "," + temp.Attact + "," + temp.Defense + "," + temp.CardId + "," + temp.MoveSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture) + ");";

            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(my_sqlquery_s);

        }
    }
    public override string F_UpdataFromServer()
    {

        // On first run the table is absent and nothing is deleted; the request is sent either way.
        if (F_isExitConfigTable())
        {

            //数据重新加载 

            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("EnemyInfoDB"));

            Dic_EnemyInfoConfigBasic.Clear();
        }

        // F_CreateSqlTable passes this reply string to F_RecvServerConfig as the XML to parse.
        return m_NetMgr.F_SendResourcesRequest("ENEMY_CONFIG_TABLE");

    }



    //重置管理方式

    public override void RestConfig()
    {

        Dic_EnemyInfoConfigBasic.Clear();

    }



    private string DeleteDataQuery(string TableName)

    {

        // The name is concatenated unquoted; here it is only ever the fixed name EnemyInfoDB.
        string deleteData = "DELETE FROM " + TableName;

        return deleteData;

    }

    /// <summary>
    /// Returns a copy because EnemyInfo is a struct, so changes to the result do not reach the
    /// table. An id that was not loaded throws KeyNotFoundException from the indexer.
    /// </summary>
    public EnemyInfo F_getEnemyInfo_ByEnemyId(int _EnemyId)
    {
        Debug.LogError("_EnemyId::::::   " + _EnemyId);
        return Dic_EnemyInfoConfigBasic[_EnemyId];
    }




}
