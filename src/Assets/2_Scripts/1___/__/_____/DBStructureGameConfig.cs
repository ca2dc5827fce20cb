/*
 * Keeps per-level caps (HP, MP, experience, general experience, attack, defense, battle general
 * count, friend count, and the start-give and QH-cost values) in the SQLite table LimitDB and in
 * an in-memory dictionary keyed by level. F_UpdataFromServer empties the table and the dictionary
 * and sends the request. F_RecvServerConfig turns the reply's limit/level nodes into INSERT
 * statements, and F_LoadConfig reads the table back into the dictionary. The getters read only the
 * dictionary, so rows written by F_RecvServerConfig are not visible until F_LoadConfig runs again.
 * RestConfig clears memory only and leaves the table intact.
 */
#region namespaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Data.Common;
using Mono.Data.Sqlite;
using UnityEngine;
#endregion

public class GameConfigDB : ConfigDBBase
{
	#region Config  DB Structure
	//上限属性配置表
	public struct limitBase
	{
	     public int nLevel;//角色战力等级
	     public int nHpMax;//血量上限
	     public int nMpMax;//无用字段
	     public int nExpMax;//等级提升经验
	     public int nGnlExpMax;//武将升  战斗获得的阅历
	     public int nAtk;  //攻击力;
	     public int nDef;  //防御力
	     public int nBattleGnlCount;
	     public int nFriendCount;
		 public int nStartGiveMaxExp;//停留5秒 获得的收取对应的最大值
		 public int nStartGiveMinExp;///玩家最小值
		 public int nStartQHCost;
	}

	#endregion

    /// <summary>
    /// Cache filled only by F_LoadConfig and keyed by the Level column; every getter below reads
    /// from it.
    /// </summary>
    private Dictionary<int, limitBase> m_limitManage = new Dictionary<int, limitBase>();
    public GameConfigDB()
    {
    }

    //重置表数据
    public override void RestConfig()
    {
        m_limitManage.Clear();
    }

    /// <summary>
    /// These column names must match the names read by F_LoadConfig and the column list written by
    /// F_RecvServerConfig.
    /// </summary>
    public override void F_CreateSqlTable()
    {
        //上限数据表
        string sqlCreateQuery = "CREATE TABLE LimitDB (" +
                    "Level int, hpMax int, mpMax int, expMax int, GnlExpMax int, atk int, def int, " +
                    "battleGnlCount int,friendCount int,nStartGiveMaxExp int,nStartGiveMinExp int,nStartQHCost int)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlCreateQuery);
    }

    /// <summary>
    /// 检测表是否存在
    /// </summary>
    public override bool F_isExitConfigTable( )
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("LimitDB");
    }

    //加载数据库表
    public override void F_LoadConfig()
    {
        string coonditions = "select * from LimitDB" ;
        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(coonditions);
        while (reader.Read())
        {
            limitBase tempSql; tempSql = new limitBase();
            // Each column is found by name through GetOrdinal, so the physical column order of
            // LimitDB does not matter.
            tempSql.nLevel = reader.GetInt32(reader.GetOrdinal("Level"));
            // When several rows share a level, the first row read is kept and later ones are
            // skipped.
            if (!m_limitManage.ContainsKey(tempSql.nLevel))
            {
                tempSql.nHpMax = reader.GetInt32(reader.GetOrdinal("hpMax"));
                tempSql.nMpMax = reader.GetInt32(reader.GetOrdinal("mpMax"));
                tempSql.nExpMax = reader.GetInt32(reader.GetOrdinal("expMax"));
                tempSql.nGnlExpMax = reader.GetInt32(reader.GetOrdinal("GnlExpMax"));
                tempSql.nAtk = reader.GetInt32(reader.GetOrdinal("atk"));
                tempSql.nDef = reader.GetInt32(reader.GetOrdinal("def"));
                tempSql.nBattleGnlCount = reader.GetInt32(reader.GetOrdinal("battleGnlCount"));
                tempSql.nFriendCount = reader.GetInt32(reader.GetOrdinal("friendCount"));
				tempSql.nStartGiveMaxExp = reader.GetInt32(reader.GetOrdinal("nStartGiveMaxExp"));
				tempSql.nStartGiveMinExp = reader.GetInt32(reader.GetOrdinal("nStartGiveMinExp"));
				tempSql.nStartQHCost = reader.GetInt32(reader.GetOrdinal("nStartQHCost"));

				m_limitManage.Add(tempSql.nLevel, tempSql);
            }

        }
    }

    //解析服务器的上限文件
    public override void F_RecvServerConfig(string xml)
    {
        // LoadXml throws on malformed text. int.Parse throws on a non-numeric attribute, and a
        // missing attribute gives a null node and so a NullReferenceException; either stops the
        // remaining nodes, while rows already inserted stay in the table.
        XmlDocument xmldoc = new XmlDocument(); xmldoc.LoadXml(xml);
        XmlNodeList limit_list = xmldoc.SelectNodes("limit/level");//文件路径
        if (limit_list != null)
        {
            string my_sqlquery_s = string.Empty;
            int nRslt = 0;
            int n_Level = 0;	//角色等级
            int n_hpMax = 0;	//角色HP	
            int n_mpMax = 0;	//角色MP
            int n_expMax = 0;	//角色经验
            int n_GnlExpMax = 0;//武将经验
            int n_atk = 0;//攻击力
            int n_def = 0;//防御力
            int n_battleGnlCount = 0;   //武将上阵个数
            int n_friendCount = 0;      //好友数
			int n_startGiveMaxExp = 0;		//停留最大值
			int n_startGiveMinExp = 0;		//停留最小值
			int n_startQHCost = 0;			//每个点 需要银币

            foreach (XmlNode x_node in limit_list)
            {
                nRslt = int.Parse(x_node.Attributes["result"].Value);//判断服务器返回的结果
                // A result of -1 marks a node to skip; any other value is treated as success.
                if (nRslt != -1)//成功
                {
                    n_Level = int.Parse(x_node.Attributes["result"].Value);//等级
                    n_hpMax = int.Parse(x_node.Attributes["hpMax"].Value);//HP
                    n_mpMax = int.Parse(x_node.Attributes["mpMax"].Value);//MP
                    n_expMax = int.Parse(x_node.Attributes["expMax"].Value);//人物经验
                    n_GnlExpMax = int.Parse(x_node.Attributes["GnlExpMax"].Value);//武将经验
                    n_atk = int.Parse(x_node.Attributes["atk"].Value);//攻击力
                    n_def = int.Parse(x_node.Attributes["def"].Value);//防御力
                    n_battleGnlCount = int.Parse(x_node.Attributes["battleGnlCount"].Value);//上阵武将数
                    n_friendCount = int.Parse(x_node.Attributes["friendCount"].Value);//好友数
					n_startGiveMaxExp = int.Parse(x_node.Attributes["startGiveMaxExp"].Value);
					n_startGiveMinExp = int.Parse(x_node.Attributes["startGiveMinExp"].Value);
					n_startQHCost = int.Parse(x_node.Attributes["startQHCost"].Value);

                    // This check is against the in-memory dictionary, which this method never adds
                    // to, so it skips only levels already loaded; after F_UpdataFromServer has
                    // cleared the dictionary, every successful node is inserted.
                    if (!m_limitManage.ContainsKey(n_Level))
                    {
						// All values are ints and are concatenated directly; the order of the
						// column list must match the order of the VALUES.
						my_sqlquery_s = "INSERT INTO LimitDB(Level,hpMax,mpMax,expMax,GnlExpMax,atk,def,battleGnlCount,friendCount,nStartGiveMaxExp ,nStartGiveMinExp ,nStartQHCost) VALUES (" 
							 + n_Level + "," 
							 + n_hpMax + "," 
							 + n_mpMax + "," 
							 + n_expMax + "," 
							 + n_GnlExpMax + "," 
							 + n_atk + "," 
							 + n_def + "," 
							 + n_battleGnlCount + "," 
							 + n_friendCount + "," 
							 + n_startGiveMaxExp + "," 
							 + n_startGiveMinExp + "," 
							 + n_startQHCost
							 + ");";
						m_DBMgr.m_SQLBaseHandle.ExecuteQuery(my_sqlquery_s);
                 
                    }
                }
            }
        }
        Debug.Log("上限文件解析完成");
    }

    //跟服务器请求数据表
    public override string F_UpdataFromServer()
    {
        // Rows are deleted only when the table exists, and the dictionary is cleared with them, so
        // the getters return 0 until F_LoadConfig reloads.
        if (F_isExitConfigTable())
        {
            //删除原来的数据 
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("LimitDB"));
			m_limitManage.Clear();
        }
        return m_NetMgr.F_SendResourcesRequest("REMOVE_CONFIG_TABLE");
    }

    //Enum get limitHpmax
    public int F_getLimitHp(int n_lv)
    {
		// An unknown level returns 0 without logging, like the MP, experience and general
		// experience getters; the attack, defense, battle count and friend count getters also log
		// an error.
		if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nHpMax;
		}

        return 0;
	}

	//Enum get limitMpmax
	public int F_getLimitMp(int n_lv)
    {
		if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nMpMax;
		}

        return 0;
    }

	//Enum get levelExpMax
	public int F_getLimitExp(int n_lv)
    {
		if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nExpMax;
		}

        return 0;
    }

	//Enum get GnllevelExpMax
	public int F_getLimitGnlExp(int n_lv)
    {
		if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nGnlExpMax;
		}

        return 0;
	}

    //GetLimit Atk Main human
    public int F_getLimitAtk(int n_lv)
    {
		if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nAtk;
		}

        Debug.LogError(0);
        return 0;
    }

	//GetLimit Def Main human
	public int F_getLimitDef(int n_lv)
    {
        if (m_limitManage.ContainsKey(n_lv))
		{
	        return m_limitManage[n_lv].nDef;
		}

        Debug.LogError(0);
        return 0;
    }

    //GetLimit battleGnlCount
    public int F_getLimitBattleGnlCount(int n_lv)
    {
		if (m_limitManage.ContainsKey(n_lv))
        {
	        return m_limitManage[n_lv].nBattleGnlCount;
        }

       Debug.LogError(0);
        return 0;
    }


	//GetLimit friendCount
	public int F_getLimitFriendCount(int n_lv)
    {
        if (m_limitManage.ContainsKey(n_lv))
        {
	        return m_limitManage[n_lv].nFriendCount;
        }

        Debug.LogError(0);
        return 0;
    }

	/// <summary>
	/// The argument is a key from 1 to 5 into the same level-keyed dictionary. Values of 0 or less,
	/// or 6 or more, log an error and return 0, while an in-range key with no row returns 0 without
	/// logging. For example, n_start 3 returns nStartGiveMaxExp from the row whose Level is 3.
	/// </summary>
	public int F_GetStartGiveMaxExp(int n_start)
	{
		if (n_start > 0 && n_start < 6)
		{
			if (m_limitManage.ContainsKey(n_start))
			{
				return m_limitManage[n_start].nStartGiveMaxExp;
			}
		}
		else
		{
			Debug.LogError(0);
		}

		return 0;
	}

	public int F_GetStartGiveMinExp(int n_start)
	{
		// The same 1 to 5 range and the same fallbacks as F_GetStartGiveMaxExp apply here.
		if (n_start > 0 && n_start < 6)
		{
			if (m_limitManage.ContainsKey(n_start))
			{
				return m_limitManage[n_start].nStartGiveMinExp;
			}
		}
		else
		{
			Debug.LogError(0);
		}

		return 0;
	}

	public int F_GetStartQHCost(int n_start)
	{
		// The same 1 to 5 range and the same fallbacks as F_GetStartGiveMaxExp apply here.
		if (n_start > 0 && n_start < 6)
		{
			if (m_limitManage.ContainsKey(n_start))
			{
				return m_limitManage[n_start].nStartQHCost;
			}
		}
		else
		{
			Debug.LogError(0);
		}

		return 0;
	}

	//Get AllLevelExp
	public int F_GetAllLvExp(int n_lv)
    {
        // Sums expMax for levels 1 through n_lv-1, which is the total needed to reach n_lv. For
        // n_lv 3 it adds levels 1 and 2, and an n_lv of 1 or less returns 0. The indexer throws
        // KeyNotFoundException if any of those levels is absent, so levels must run contiguously
        // from 1.
        int n_exp = 0;

		for (int i = 1; i < n_lv; i++)
        {
			n_exp = n_exp + m_limitManage[i].nExpMax;
        }

        return n_exp;
    }

	public int F_GetAllCardLvExp(int n_lv)
    {
        int n_exp = 0;

        // Works like F_GetAllLvExp but sums GnlExpMax. For n_lv 4 it adds levels 1, 2 and 3.
        for (int i = 1; i < n_lv; i++)
        {
			n_exp = n_exp + m_limitManage[i].nGnlExpMax;
        }

        return n_exp;
    }


    private string DeleteDataQuery(string TableName)
    {
        // Removes every row but keeps the table, so F_CreateSqlTable does not need to run again.
        string deleteData = "DELETE FROM " + TableName;
        return deleteData;
    }
}
