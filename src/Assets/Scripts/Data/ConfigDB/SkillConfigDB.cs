/*
 * Holds skill definitions. It creates and fills the SkillDB SQLite table from server XML, loads
 * the rows into SkillData objects keyed by skill ID, and answers item, formation and card-limit
 * checks against those definitions. F_UpdataFromServer empties the table and m_SkillManage and
 * sends the request. F_RecvServerConfig parses skillData nodes and inserts one row per node, and
 * F_LoadConfig reads the rows back into m_SkillManage. The check methods look skills up through
 * F_GetSkillData and compare a skill's related IDs or effect type with the card or item IDs passed
 * in. F_CheckCardLimit also reads each formation card's base info from the card database.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Xml;

public class SkillConfigDB : ConfigDBBase
{
	#region MenberVariable
	
    /// <summary>
    /// Among the check methods in this class, only AddATKType and AddDEFType trigger the related-ID
    /// checks, and only LimitCardCountType triggers the card-limit check.
    /// </summary>
    public enum SkillEffectType : int
    {
        AddATKType              =1, //全ATK增加
        AddDEFType              =2,//全DEF增加
        ReduceEnemyFormationATKDEF         =3,//降低攻擊方ATK DEF
        // 隊伍中，同卡降低攻擊方攻守
        ReduceSameCardATKDEF    =4,//以隊伍中的同卡降低對方攻就
        // 隊伍中，指定卡降低攻擊方攻守
        RedeceSomeCardATKDEF    =5,//以隊伍中，指定卡片，降低對方攻守
        ReduceGodATKDEF =6,//對神卡造成傷害增加
        ReduceBuddhaATKDEF = 7,//對佛卡造成傷害增加
        ReduceHumanATKDEF = 8,//對人卡造成傷害增加
        ReduceMonsterATKDEF = 9,//對怪物卡造成傷害增加
        PowerUpMaterialEffectType = 10,//增加強化強度
        LimitCardCountType = 11,//重複卡的技能
        CardTeamCountType = 12,
        EffectNone = 13, //無效果(單純放個動畫演出)

    }

    public enum SkillType : int
    {
        general = 0, // 一般技能
        relife = 1, // 重生技能
        Exclusive = 2,// 卡片專屬技能
    }

    /// <summary>
    /// After a load, m_SkillRelateIDArr always holds five entries, Tag1ID to Tag5ID, whatever
    /// m_strSkillRelateCount says.
    /// </summary>
    public class SkillData
    {
        public int m_skillId;
        public int m_strNameID;
        public int m_strDescriptionID;
        public float m_strValue;
        public string m_strValueStr;
        public SkillType m_strSkillType;
        public SkillEffectType m_SkillEffectType;
        public int m_strSkillRelateCount;
        public List<int> m_SkillRelateIDArr;
        public int m_EffectsResourceId; //特效ID
        public int m_CdTimer; //cd計時
        
        public SkillData()
        {
            m_SkillRelateIDArr = new List<int>();
        }
    }

    /// <summary>
    /// Keyed by skill ID and filled only by F_LoadConfig. It is emptied by RestConfig and by
    /// F_UpdataFromServer when the table exists.
    /// </summary>
    Dictionary<int, SkillData> m_SkillManage = new Dictionary<int, SkillData>();
	#endregion
	
    public SkillConfigDB()
    {
    }
	
    public override void RestConfig()
    {
        m_SkillManage.Clear();
    }

    public override void F_CreateSqlTable()
    {
        // The insert in F_SetSkillData leaves out EffectsResourceId and CdTimer, so rows from the
        // server get 0 for both.
        string tableQuery = "CREATE TABLE SkillDB (SkillID int, NameID int, DescriptionID int, SkillType int, SkillEffectType int, Value float, SkillRelateCount int, Tag1ID int, Tag2ID int, Tag3ID int, Tag4ID int, Tag5ID int, EffectsResourceId int default 0, CdTimer int default 0)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tableQuery);
    }
	
    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("SkillDB");
    }

    public override void F_LoadConfig()
    {
        string sql = "select * from SkillDB";
        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sql);
        // This adds to m_SkillManage without clearing it first. A row whose ID is already present
        // is skipped before any other column is read, so the first row for an ID wins.
        int tagId = 0;
        while (reader.Read())
        {
            SkillData n_SkillData = new SkillData();
            n_SkillData.m_skillId = reader.GetInt32(reader.GetOrdinal("SkillID"));
	        if (!m_SkillManage.ContainsKey(n_SkillData.m_skillId))
	        {
		        n_SkillData.m_strNameID = reader.GetInt32(reader.GetOrdinal("NameID"));
                n_SkillData.m_strDescriptionID = reader.GetInt32(reader.GetOrdinal("DescriptionID"));
                // Value is read as text. If there is no comma, it is also parsed into m_strValue;
                // for example "1.5" gives 1.5. Text such as "10,20" leaves m_strValue at 0 and
                // keeps only the raw string.
                n_SkillData.m_strValueStr = reader.GetString(reader.GetOrdinal("Value"));
                if (!n_SkillData.m_strValueStr.Contains(","))
                {
                    n_SkillData.m_strValue = float.Parse(reader.GetString(reader.GetOrdinal("Value")));
                }
                n_SkillData.m_strSkillType = (SkillType)reader.GetInt32(reader.GetOrdinal("SkillType"));
                n_SkillData.m_SkillEffectType = (SkillEffectType)reader.GetInt32(reader.GetOrdinal("SkillEffectType"));
                n_SkillData.m_strSkillRelateCount = reader.GetInt32(reader.GetOrdinal("SkillRelateCount"));
                // All five tag columns are added even when the relate count is smaller. The checks
                // read only the first m_strSkillRelateCount of them, so a count above five would
                // index past the list.
                tagId = reader.GetInt32(reader.GetOrdinal("Tag1ID"));
                n_SkillData.m_SkillRelateIDArr.Add(tagId);
                tagId = reader.GetInt32(reader.GetOrdinal("Tag2ID"));
                n_SkillData.m_SkillRelateIDArr.Add(tagId);
                tagId = reader.GetInt32(reader.GetOrdinal("Tag3ID"));
                n_SkillData.m_SkillRelateIDArr.Add(tagId);
                tagId = reader.GetInt32(reader.GetOrdinal("Tag4ID"));
                n_SkillData.m_SkillRelateIDArr.Add(tagId);
                tagId = reader.GetInt32(reader.GetOrdinal("Tag5ID"));
                n_SkillData.m_SkillRelateIDArr.Add(tagId);

                n_SkillData.m_EffectsResourceId = reader.GetInt32(reader.GetOrdinal("EffectsResourceId"));

                n_SkillData.m_CdTimer = reader.GetInt32(reader.GetOrdinal("CdTimer"));

                m_SkillManage.Add(n_SkillData.m_skillId, n_SkillData);
	        }
        }
    }
	
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("SkillDB"));
            m_SkillManage.Clear();
        }

        return m_NetMgr.F_SendResourcesRequest("SKILL_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        // The XPath selects skillData elements directly under the root Data element.
        ArrayList n_LoadXMLArr = F_ParserXML(xml, "/Data/skillData");
        if (n_LoadXMLArr.Count > 0)
        {
            for (int i = 0; i < n_LoadXMLArr.Count; i++)
            {
                ArrayList n_DataArr = (ArrayList)n_LoadXMLArr[i];
		        // This checks only m_SkillManage, which this method never fills. Two nodes with
		        // the same ID in one reply are therefore both inserted, and F_LoadConfig later
		        // keeps whichever it reads first.
		        if (!m_SkillManage.ContainsKey(int.Parse(n_DataArr[0].ToString())))
		        {
			        // The 12 values are ID, NameID, DescriptionID, SkillType, SkillEffectType,
			        // Value, Count and Tag1ID to Tag5ID, matching the column list in
			        // F_SetSkillData.
			        string[] n_SkillData = {n_DataArr[0].ToString(),n_DataArr[1].ToString(),
			                                n_DataArr[2].ToString(),n_DataArr[3].ToString(),
			                                n_DataArr[4].ToString(),n_DataArr[5].ToString(),
			                                n_DataArr[6].ToString(),n_DataArr[7].ToString(),
			                                n_DataArr[8].ToString(),n_DataArr[9].ToString(),
			                                n_DataArr[10].ToString(),n_DataArr[11].ToString()};
			        F_SetSkillData(n_SkillData);
		        }
            }
        }
    }

    /// <summary>
    /// Returns one list of 12 attribute strings per node and touches no other state. A missing
    /// attribute makes the indexer return null, so .Value throws.
    /// </summary>
    ArrayList F_ParserXML(string XML, string TagPath)
    {
        ArrayList n_DataArr = new ArrayList();
        XmlDocument xDoc = new XmlDocument();
        xDoc.LoadXml(XML);
        XmlNodeList List = xDoc.SelectNodes(TagPath);
        foreach (XmlNode node in List)
        {
	        ArrayList n_ValueArr = new ArrayList();
            n_ValueArr.Add(node.Attributes["ID"].Value);
            n_ValueArr.Add(node.Attributes["NameID"].Value);
            n_ValueArr.Add(node.Attributes["DescriptionID"].Value);
            n_ValueArr.Add(node.Attributes["SkillType"].Value);
            n_ValueArr.Add(node.Attributes["SkillEffectType"].Value);
            n_ValueArr.Add(node.Attributes["Value"].Value);
            n_ValueArr.Add(node.Attributes["Count"].Value);
            n_ValueArr.Add(node.Attributes["Tag1ID"].Value);
            n_ValueArr.Add(node.Attributes["Tag2ID"].Value);
            n_ValueArr.Add(node.Attributes["Tag3ID"].Value);
            n_ValueArr.Add(node.Attributes["Tag4ID"].Value);
            n_ValueArr.Add(node.Attributes["Tag5ID"].Value);
	        n_DataArr.Add(n_ValueArr);
        }
        return n_DataArr;
    }

    /// <summary>
    /// Inserts one row and closes the returned reader at once.
    /// </summary>
    void F_SetSkillData(string[] n_SkillData)
    {
	    string tableQuery = InsertDataQuery("SkillDB (SkillID, NameID, DescriptionID, SkillType, SkillEffectType, Value, SkillRelateCount, Tag1ID, Tag2ID, Tag3ID, Tag4ID, Tag5ID)",n_SkillData);
        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tableQuery);
        reader.Close();
    }

    string InsertDataQuery(string TableName , string [] items)
    {
	    // Each value is quoted and its single quotes doubled, the same as the shop table's insert
	    // builder.
	    string tableQuery = "INSERT INTO " + TableName + " VALUES (" + "'" + items[0].Replace("'", "''") + "'";
	    for (int i = 1 ; i < items.Length ; i++)
	    {
		    tableQuery += ", '" + items[i].Replace("'", "''") + "'";
	    }
	    tableQuery += ")";
	    return tableQuery;
    }
	
    string DeleteDataQuery(string TableName)
    {
        // Removes every row but keeps the table.
        string tableQuery = "DELETE FROM " + TableName;
        return tableQuery;
    }

    public SkillData F_GetSkillData(int SkillID)
    {
	    // Returns null for an unknown ID, and every caller below checks for that.
	    if (m_SkillManage.ContainsKey(SkillID))
	    {
		    return m_SkillManage[SkillID];
	    }
	    else
	    return null;
    }

    // 檢查裝備是否符合技能組合(卡片升級用)
    public bool F_CheckItem(int SkillID, ArrayList ItemIDArr)
    {
	    // This is true when any of the skill's first m_strSkillRelateCount related IDs appears in
	    // ItemIDArr. A skill ID of 0, an unknown ID or an effect other than AddATK/AddDEF gives
	    // false.
	    bool getSkillTag = false;
	    if (SkillID != 0)
	    {
		    SkillData n_SkillData = F_GetSkillData(SkillID);
		    if (n_SkillData != null)
		    {
			    if (n_SkillData.m_SkillEffectType == SkillEffectType.AddATKType || n_SkillData.m_SkillEffectType == SkillEffectType.AddDEFType)
			    {
				    Debug.LogWarning("Skill[" + n_SkillData.m_strNameID + "]");
				    for (int i = 0 ; i < n_SkillData.m_strSkillRelateCount; i++)
				    {
					    for (int j = 0 ; j < ItemIDArr.Count ; j ++)
					    {
						    int items = int.Parse(ItemIDArr[j].ToString());
						    if (n_SkillData.m_SkillRelateIDArr[i] == items)
						    {
							    getSkillTag = true;
							    // The break leaves only the inner loop. The outer loop keeps
							    // running, but the result can't change back to false.
							    break;
						    }
					    }
				    }
			    }
		    }
	    }
	    return getSkillTag;
    }

    // 檢查卡片陣型是否符合技能組合(陣型升級用)
    public bool F_CheckDifferentCardTeam(int SkillID, ArrayList CardIDArr, bool beFormationUp)
    {
	    // This is true only when beFormationUp is set, the skill is AddATK or AddDEF, and the
	    // number of distinct matched IDs reaches the relate count. For example, with count 3, tags
	    // {101, 102, 103} and cards {101, 101, 103}, two distinct IDs match, and 2 < 3 gives
	    // false.
	    bool getSkillTag =false;
	    if (beFormationUp)
	    {
		    if (SkillID != 0)
		    {
			    Dictionary<int, int > CardFormation = new Dictionary<int, int>();
			
			    SkillData n_SkillData = F_GetSkillData(SkillID);
			    if (n_SkillData != null)
			    {
				    if (n_SkillData.m_SkillEffectType == SkillEffectType.AddATKType || n_SkillData.m_SkillEffectType == SkillEffectType.AddDEFType)
				    {
					    int getCount = 0;
					    // The 100 is overwritten on the next line, so needCount always equals the
					    // relate count.
					    int needCount = 100;
					    needCount = n_SkillData.m_strSkillRelateCount;
					    for (int i = 0; i< n_SkillData.m_strSkillRelateCount; i++)
					    {
						    for (int j = 0;j < CardIDArr.Count;j++)
						    {
							    int id = int.Parse(CardIDArr[j].ToString());
							    if (n_SkillData.m_SkillRelateIDArr[i] == id)
							    {
								    // The dictionary makes a repeated card ID count only once
								    // toward getCount.
								    if (!CardFormation.ContainsKey(id))
								    {
									    getCount ++;
									    CardFormation.Add(id, id);
								    }
							    }
						    }
					    }
					    if (getCount >= needCount)
					    {
						    getSkillTag =true;
					    }
				    }
			    }
		    }
	    }
	    return getSkillTag;
    }

    // 卡片數量有限的技能
    public bool F_CheckCardLimit(int CardID, Dictionary<int, FormationNetDataType.FormationCardData> nDataDic, long nCardGID = 0)
    {
	    // The result starts true and only turns false. A CardID of 0 or an empty dictionary
	    // returns true.
	    bool CheckFlag = true;

	    if (CardID != 0 && nDataDic.Count > 0)
	    {
		    // The slots are read as keys 1 to Count, so nDataDic must use consecutive keys
		    // starting at 1; any missing key throws.
		    for (int i = 0; i< nDataDic.Count ; i++)
		    {
			    FormationNetDataType.FormationCardData n_Data = nDataDic[i + 1];
			    int n_OnFormationCardID = int.Parse(n_Data.n_CardID);
			    long n_OnFormationCardGID = long.Parse(n_Data.n_CardGID);
			    // Only slots holding a card with a different GID are examined. With the default
			    // nCardGID of 0, no slot is examined and the method returns true.
			    if ((nCardGID != 0) && nCardGID != n_OnFormationCardGID)
			    {
				    // The card detail is looked up by the slot's card ID converted to long, and
				    // its base info supplies the five skill IDs.
				    CardDB.HasHumanCard hasCard = m_DBMgr.m_CardDB.F_GetCardDetailDataForID(long.Parse(n_OnFormationCardID.ToString()));
				    GeneralConfigDB.generalBase n_gbase = hasCard.baseInfo;
				    if (n_gbase.skill_1 != 0)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , n_gbase.skill_1))
						    CheckFlag = false;
				    }
				    if (n_gbase.skill_2 != 0)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , n_gbase.skill_2))
						    CheckFlag = false;
				    }
				    if (n_gbase.skill_3 != 0)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , n_gbase.skill_3))
						    CheckFlag = false;
				    }
				    if (n_gbase.skill_4 != 0)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , n_gbase.skill_4))
						    CheckFlag = false;
				    }
				    if (n_gbase.skill_5 != 0)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , n_gbase.skill_5))
						    CheckFlag = false;
				    }
				    // A ReincarSkill of -1 is skipped; any other value is checked like the five
				    // base skills.
				    if (hasCard != null && hasCard.ReincarSkill != -1)
				    {
					    if (F_CheckLimitCardCountType(CardID,n_gbase.id , hasCard.ReincarSkill))
							CheckFlag = false;
				    }
			    }
		    }
	    }
        return CheckFlag;
    }

    /// <summary>
    /// This is true only when the skill exists, its effect is LimitCardCountType, and the formation
    /// card's base ID equals CardID.
    /// </summary>
    bool F_CheckLimitCardCountType(int CardID, int OnFormationCardID, int SkillID)
    {
	    SkillData n_SkillData =  F_GetSkillData(SkillID);
	    if (n_SkillData != null)
	    {
		    if (n_SkillData.m_SkillEffectType == SkillEffectType.LimitCardCountType)
		    {
			    if (OnFormationCardID == CardID)
			    {
				    return true;
			    }
		    }
	    }
        return false;
    }
}
