/*
 * Keeps story chapters and their child levels in three SQLite tables and in two in-memory
 * dictionaries, and tracks which chapter and level the player is on. A server refresh runs
 * F_UpdataFromServer, which drops and recreates the tables before sending the request, and
 * F_RecvServerConfig inserts the XML rows; F_LoadConfig then fills the chapter dictionary keyed by
 * bigID. Child levels are loaded one chapter at a time by GetAllChildObstacle, which clears the
 * shared child dictionary, refills it in ID order and sets currentChapter and n_EndLevelID as side
 * effects. Progress and lock setters copy a struct out of a dictionary, change it and write it
 * back, so those values live only in memory until the next reload.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Collections.Generic;

public class StoryObstacleConfigDB : ConfigDBBase
{
	public StoryObstacleConfigDB ()
	{
	}
    /// <summary>
    /// One chapter row; m_completeProgress, m_isLock and m_star are runtime state changed by the
    /// progress and lock setters, with m_isLock starting at 2 on every load.
    /// </summary>
    public struct storyObstacleConfigBasic
    {
        public int m_bigID;
        public string m_TabTitle;
        public string m_name;
        public string m_storyDesc;
        public int m_obstacleNum;
        public string m_backImageFile;
        public int m_boxItemlist;
        public System.Collections.Generic.List<int> m_monstList;
        public int m_completeProgress;
        public int m_difficulty;
        public int m_playerRank;
        public long m_openTimer;
        public long m_closeTimer;
        public int m_isActivity;
        public int m_isLock;
        public int m_dazhaoId;
        public int m_star;
        public int m_recommend;
        public string m_mapimage;
        public string m_chapterimageposition;
        public string m_chapterimange;
    }
    /// <summary>
    /// One level of a chapter; the four int lists are parsed from comma-separated text columns, and
    /// the progress fields (star score, finish state, start flag, challenge count) start at fixed
    /// values on each load and change only in memory.
    /// </summary>
    public struct ChildObstacleConfigBasic
    {
        public int m_id;
        public string m_name;
        public int m_dialogueType;
        public string m_dialogue;
        public string m_dialogueafter;
        public int m_LevelType;
        public int m_RefreshMonstInterval;
        public string m_MonstNumList;
        public int m_bigID;
        public string m_monstList;
        public int dropGold;
        public string m_dropboxgoods;
        public int m_bossId;
        public int m_bossSkillId;
        public string m_bossSkillParameter;
        public string m_BossDropList;
        public int m_GoldMonstDropGold;
        public int m_Star2Score;
        public int m_Star3Score;
        public int m_NeedMP;
        public int m_playerStarScore;
        public int m_IsFinishLevel;
        public int m_rewardExperience;
        public int m_rewardSliver;
        public bool m_isStart;
        public System.Collections.Generic.List<int> m_dropCardList;
        public System.Collections.Generic.List<int> m_monstIdList;
        public System.Collections.Generic.List<int> m_monstNumListInt;
        public System.Collections.Generic.List<int> m_dropbossCardList;
        public int m_challengeCount;
        public int m_maxChallengeCount;
    }
    /// <summary>
    /// Star reward row for a chapter; m_RewardDataList holds the three tiers read from columns
    /// numbered 1 to 3.
    /// </summary>
    public struct LevelStarReward
    {
        public int m_id;
        public int m_levleId;
        public System.Collections.Generic.List<RewardData> m_RewardDataList;
    }

    public struct RewardData
    {
        public int m_TotalStar;
        public int m_gold;
        public int m_money;
        public string m_goodsStr;
    }

    public struct dialogueConfigBasic
    {
        public int m_id;
        public string m_dialogueStr;
        public int m_lordID;
    }

    /// <summary>
    /// Chapter whose levels were last loaded into Dic_ChildObstacleConfigBasic; GetAllChildObstacle
    /// overwrites it with whatever bigID it loads.
    /// </summary>
    int currentChapter = 0;
    int n_CurrentObstacleId = 0;
    /// <summary>
    /// Furthest chapter reached; F_SetCurrentChapter only raises it, while F_SetLastObstacleId can
    /// set it to any chapter or to the ordinary chapter count.
    /// </summary>
    int LastChapter = 0;
    int n_LastObstacleId = 0;
    /// <summary>
    /// ID of the last row read by the most recent GetAllChildObstacle, which is the chapter's
    /// highest ID because rows come in ascending ID order; StepFinishBigLevel compares against it.
    /// </summary>
    int n_EndLevelID = 0;
    public bool IsFinishBigLevel; // using whe you finish the storyUI EP.

    /// <summary>
    /// Scratch copy used only by the reset loop in ReSetCurStoryObstacleAllChild.
    /// </summary>
    ChildObstacleConfigBasic _ChildObstacleConfigBasic;

    /// <summary>
    /// Chapter cache keyed by bigID, filled by F_LoadConfig and emptied by RestConfig and
    /// F_UpdataFromServer.
    /// </summary>
    System.Collections.Generic.Dictionary<int, storyObstacleConfigBasic> Dic_StoryObstacleConfigBasic = new System.Collections.Generic.Dictionary<int, storyObstacleConfigBasic>();

    /// <summary>
    /// Holds the levels of a single chapter at a time; each GetAllChildObstacle call clears it, so
    /// progress written into it is lost when another chapter is loaded.
    /// </summary>
    System.Collections.Generic.Dictionary<int, ChildObstacleConfigBasic> Dic_ChildObstacleConfigBasic = new System.Collections.Generic.Dictionary<int, ChildObstacleConfigBasic>();

    /// <summary>
    /// Boss level IDs registered through AddBossObstacleId; duplicates are kept, and only
    /// membership is tested.
    /// </summary>
    System.Collections.Generic.List<int> m_bossObstacleIdList = new System.Collections.Generic.List<int>();

    public System.Collections.Generic.List<int> m_FightResultCardList = new System.Collections.Generic.List<int>();

    public void AddBossObstacleId(int _id)
    {
        m_bossObstacleIdList.Add(_id);
    }

    public bool isFindId(int _id)
    {
        if (m_bossObstacleIdList.Contains(_id))
        {
            return true;
        }

        return false;
    }
    /**
     * chapter get and set
     * 
     * */ 
    public int F_GetCurrentChapter()
    {
		Debug.Log ("Invoke<F_GetCurrentChapter>(" + currentChapter + ")");
        return currentChapter;
    }

    /**
     * chapter get and set
     * order to three week we split the story chapter.
     * */ 
    public void F_SetCurrentChapter(int tmp)
    {
		// The call is ignored while a map view exists whose type is not the ordinary level map;
		// otherwise chapters of 1 or more are stored and lower values are clamped to 1.
		Debug.Log ("Invoke<F_SetCurrentChapter> = " + tmp);
		//using in starting the fightMap.
		if (FairyMapActivity.getInstance () != null)  //we don't need to care mono-order
			if (FairyMapActivity.getInstance ().type != FairyMapActivity.ViewType.OrdinaryLevelMap) 
		{
			return;
		}

        if (tmp >= 1)
        {
            currentChapter = tmp;
			Debug.Log ("Set<currentChapter> = " + currentChapter);
			if (LastChapter < currentChapter)// we don't lock the next stroyLevel.we need ie use
                LastChapter = currentChapter; //as needed

			if (FairyMapActivity.getInstance () != null) {
				if (FairyMapActivity.getInstance ().type == FairyMapActivity.ViewType.OrdinaryLevelMap) {
					// The saved chapter in FairyData only moves forward: with lastOrdinaryChapter
					// 4 and currentChapter 3 it stays 4.
					if (FairyData.getInstance ().lastOrdinaryChapter < currentChapter)
						FairyData.getInstance ().lastOrdinaryChapter = currentChapter;
				} else if (FairyMapActivity.getInstance ().type ==
					FairyMapActivity.ViewType.HeroLevelMap) {
					if (FairyData.getInstance ().lastHeroChapter < currentChapter)
						FairyData.getInstance ().lastHeroChapter = currentChapter;
				}
			}

        }
        else
        {
            // Any value below 1 lands here, e.g. 0 or -2, and currentChapter becomes 1 while
            // LastChapter and the FairyData chapters keep their values.
            Debug.LogWarning("F_SetCurrentChapter__________" + tmp + "__which overflow!");
            if (tmp < 1)
                currentChapter = 1;
        }
    }

    /**
     * order to three week we split the story chapter.
     * */ 
    public void F_SetCurrentObstacleId(int _id)
    {
        // Stored as given; GetCurrObstacleInfo loads this level's chapter on first use if it is
        // not cached.
        n_CurrentObstacleId = _id;
    }

    /// <summary>
    /// Resolves a level ID into both n_LastObstacleId and LastChapter, reading the level's chapter
    /// from the database; -1 instead takes the player's current position from the player table and
    /// leaves LastChapter unchanged.
    /// </summary>
    public void F_SetLastObstacleId(int _id)
    {
        n_LastObstacleId = _id;
        if (_id == -1)
        {
            n_LastObstacleId = m_DBMgr.m_PlayerDB.F_getCurrObstaclePosId();
            return;
        }
        else
        {
            LastChapter = GetChildObstacleConfigBasicOfIdSql(n_LastObstacleId).m_bigID;

            // A bigID of -1 is the sentinel for no row with that ID; the chapter then falls back
            // to the number of ordinary chapters and the ID steps back by one, e.g. 2031 becomes
            // 2030.
            if (LastChapter == -1)
            {
                LastChapter = FairyData.getInstance().ordinaryChapterDict.Count;
                n_LastObstacleId--;
                // If the previous ID is missing too, the last key of LastChapter's levels is used,
                // which is its highest ID since rows load in ascending order; that chapter needs
                // at least one level for the index to be valid, and this call also replaces the
                // cached levels and sets currentChapter to LastChapter.
                if (GetChildObstacleConfigBasicOfIdSql(n_LastObstacleId).m_bigID == -1)
                {
                    System.Collections.Generic.Dictionary<int, ChildObstacleConfigBasic> tmpDic = GetAllChildObstacle(LastChapter);
					Debug.Log("Dic.Count = " + tmpDic.Count);
                    System.Collections.Generic.List<int> tmpList = new System.Collections.Generic.List<int>(tmpDic.Keys);
                    n_LastObstacleId = tmpList[tmpList.Count - 1];
                }
            }
        }
		Debug.LogWarning ("F_SetLastChapter ****** " + LastChapter);
		Debug.LogWarning ("F_SetLastObstacleId ****** " + n_LastObstacleId);
    }

    public int F_GetLastObstacleId()
    {
        return n_LastObstacleId;
    }

    public int F_GetCurrentObstacleId()
    {
        return n_CurrentObstacleId;
    }

    /**
     * basic of DB.we need add in the prepare stage.
     * */ 
    public override void F_CreateSqlTable()
    {
        // A plain CREATE TABLE fails on an existing table, so F_UpdataFromServer drops the tables
        // before calling this; columns with defaults are the ones the server inserts leave out.
        string tmpStr = "CREATE TABLE StoryObstacleDB (bigID int,TabTitle text,name text,storyDesc text,obstacleNum int,backImageFile text,boxItemList int,monstList text,difficulty int ,playerRank int,isActivity int ,dazhaoId int,daoguangId int,mapimage text default '',chapterimageposition text default '',chapterimange text default '')";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
        // levelnum feeds m_maxChallengeCount in GetAllChildObstacle.
        tmpStr = "CREATE TABLE childObstacleDB (ID int, name text,dialogueType int,dialogue text,dialogueafter text,LevelType int,RefreshMonstInterval int,MonstNumListStr text,MonstListStr text,dropGold int,dropboxgoods text,BossID int,BossSkillType int default 0,BossSkillAbout text default '',BossDropList text,GoldMonstDropGold int,Star2Score int,Star3Score int,NeedMP int,RewardExperience int,RewardSliver int,bigID int,levelnum int default 0)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);

        tmpStr = "CREATE TABLE dialogueDB (ID int, dialogueStr text,lordID int)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
    }

    /// <summary>
    /// Only the chapter cache is emptied; cached child levels and the navigation fields are kept.
    /// </summary>
    public override void RestConfig()
    {
        Dic_StoryObstacleConfigBasic.Clear();
    }

    /**
     * if just need these method above ,we must to import ths method.
     * */
    public override bool F_isExitConfigTable()
    {
        // Only StoryObstacleDB is checked, and its presence is taken to mean all three tables
        // exist.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("StoryObstacleDB");
    }

    //////////////////////////////////////////////////////// for Story UI     ////////////////////
    /**
     * load the config
     * */ 
    public override void F_LoadConfig()
    {
		Debug.Log ("Story.LoadConfig++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        // Reads every chapter row; a bigID already cached is skipped, so calling this again
        // without RestConfig keeps the old values and the first row per bigID wins.
        string query = "select * from StoryObstacleDB";
        Mono.Data.Sqlite.SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
	
        while (reader.Read())
        {
            int _bigID = reader.GetInt32(reader.GetOrdinal("bigID")); 
			Debug.Log ("Story.bigID = " + _bigID);	
            if (!Dic_StoryObstacleConfigBasic.ContainsKey(_bigID))
            {
                storyObstacleConfigBasic tmpBasic;
                tmpBasic = new storyObstacleConfigBasic();

                tmpBasic.m_bigID = reader.GetInt32(reader.GetOrdinal("bigID"));
                tmpBasic.m_TabTitle = reader.GetString(reader.GetOrdinal("TabTitle"));
                tmpBasic.m_name = reader.GetString(reader.GetOrdinal("name"));
                tmpBasic.m_storyDesc = reader.GetString(reader.GetOrdinal("storyDesc"));
                tmpBasic.m_obstacleNum = reader.GetInt32(reader.GetOrdinal("obstacleNum"));
                tmpBasic.m_backImageFile = reader.GetString(reader.GetOrdinal("backImageFile"));
                tmpBasic.m_boxItemlist = reader.GetInt32(reader.GetOrdinal("boxItemList"));
                tmpBasic.m_monstList = new System.Collections.Generic.List<int>();
                // monstList holds '/'-separated integers, e.g. "3/7/12" gives [3, 7, 12]; an empty
                // or non-numeric piece makes int.Parse throw FormatException.
                string tmpStr = reader.GetString(reader.GetOrdinal("monstList"));
                string[] tmpData = tmpStr.Split('/');

                foreach (var t in tmpData)
                {
                    tmpBasic.m_monstList.Add(int.Parse(t.ToString()));
                }

                tmpBasic.m_difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
                tmpBasic.m_playerRank = reader.GetInt32(reader.GetOrdinal("playerRank"));
                tmpBasic.m_isActivity = reader.GetInt32(reader.GetOrdinal("isActivity"));
                // Every chapter starts with lock state 2 on load; SetStoryObstacleLockStats
                // changes it later.
                tmpBasic.m_isLock = 2;
                tmpBasic.m_dazhaoId = reader.GetInt32(reader.GetOrdinal("dazhaoId"));
                // m_recommend is read from the daoguangId column.
                tmpBasic.m_recommend = reader.GetInt32(reader.GetOrdinal("daoguangId"));

                tmpBasic.m_mapimage = reader.GetString(reader.GetOrdinal("mapimage"));
                tmpBasic.m_chapterimageposition = reader.GetString(reader.GetOrdinal("chapterimageposition"));
                tmpBasic.m_chapterimange = reader.GetString(reader.GetOrdinal("chapterimange"));
                Dic_StoryObstacleConfigBasic.Add(_bigID, tmpBasic);
            }
             
        }
        reader.Close();
        reader.Dispose();
    }

    public int GetStoryObstacleCount()
    {
        return Dic_StoryObstacleConfigBasic.Count;
    }

    /// <summary>
    /// Counts chapters whose m_isActivity equals the data type FairyData maps the view type to;
    /// with isActivity values 0, 0, 1 and a type mapping to 0 the result is 2.
    /// </summary>
    public int GetStoryObstacleCount(FairyMapActivity.ViewType type)
    {
        int tmpNum = 0;
        int tmpDataType = FairyData.getInstance().getDataTypeByViewType(type);
        foreach (System.Collections.Generic.KeyValuePair<int, storyObstacleConfigBasic> a in Dic_StoryObstacleConfigBasic)
        {
            if (a.Value.m_isActivity == tmpDataType)
            {
                tmpNum += 1;
            }
        }
        return tmpNum;
    }

    /// <summary>
    /// Both checks go through GetStoryObstacleInfo, so a bid of 0 or less reads chapter 1 and an
    /// unknown positive bid throws KeyNotFoundException.
    /// </summary>
    public bool IsActivityStoryObstacleByBigID(int bid)
    {
        return GetStoryObstacleInfo(bid).m_isActivity == 1 ? true : false;
    }

    public bool IscreamStoryObstacleByBigID(int bid)
    {
        return GetStoryObstacleInfo(bid).m_isActivity == 2 ? true : false;
    }

    /// <summary>
    /// Returns the cache itself, so changes made by the caller change this class's data.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, storyObstacleConfigBasic> GetStoryObstacleDic()
    {
        return Dic_StoryObstacleConfigBasic;
    }

    /// <summary>
    /// Ids of 0 or below are treated as chapter 1; a positive id not in the cache throws
    /// KeyNotFoundException.
    /// </summary>
    public storyObstacleConfigBasic GetStoryObstacleInfo(int _bigID)
    {
        if (_bigID <= 0)
        {
            _bigID = 1;
        }
        Debug.LogWarning("_______bigID:::_____________________         " + _bigID);

        return Dic_StoryObstacleConfigBasic[_bigID];
    }
    /**
     * baisc of each StoryObstacle child info
     * */
    public System.Collections.Generic.Dictionary<int, ChildObstacleConfigBasic> GetAllChildObstacle(int _bigID)
    {
        // Rebuilds the shared child dictionary for one chapter and returns that same instance, so
        // a caller holding an earlier result sees it cleared and refilled by the next call. An
        // unknown chapter leaves it empty, currentChapter is still set to _bigID, and a duplicate
        // ID in the table makes Add throw ArgumentException.
        Dic_ChildObstacleConfigBasic.Clear();
        string query = "select * from childObstacleDB where bigID=" + _bigID + " order by ID asc";

        Mono.Data.Sqlite.SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);

        while (reader.Read())
        {
            ChildObstacleConfigBasic tmpBasic;
            tmpBasic = new ChildObstacleConfigBasic();

            tmpBasic.m_id = reader.GetInt32(reader.GetOrdinal("ID"));
            tmpBasic.m_name = reader.GetString(reader.GetOrdinal("name"));


            tmpBasic.m_dialogueType = reader.GetInt32(reader.GetOrdinal("dialogueType"));
            tmpBasic.m_dialogue = reader.GetString(reader.GetOrdinal("dialogue"));
            tmpBasic.m_dialogueafter = reader.GetString(reader.GetOrdinal("dialogueafter"));
            tmpBasic.m_LevelType = reader.GetInt32(reader.GetOrdinal("LevelType"));
            tmpBasic.m_RefreshMonstInterval = reader.GetInt32(reader.GetOrdinal("RefreshMonstInterval"));
            tmpBasic.m_MonstNumList = reader.GetString(reader.GetOrdinal("MonstNumListStr"));
            tmpBasic.m_monstList = reader.GetString(reader.GetOrdinal("MonstListStr"));
            tmpBasic.dropGold = reader.GetInt32(reader.GetOrdinal("dropGold"));
            tmpBasic.m_dropboxgoods = reader.GetString(reader.GetOrdinal("dropboxgoods"));
            tmpBasic.m_bossId = reader.GetInt32(reader.GetOrdinal("BossID"));
            tmpBasic.m_bossSkillId = reader.GetInt32(reader.GetOrdinal("BossSkillType"));
            tmpBasic.m_bossSkillParameter = reader.GetString(reader.GetOrdinal("BossSkillAbout"));
            tmpBasic.m_BossDropList = reader.GetString(reader.GetOrdinal("BossDropList"));
            tmpBasic.m_GoldMonstDropGold = reader.GetInt32(reader.GetOrdinal("GoldMonstDropGold"));
            tmpBasic.m_Star2Score = reader.GetInt32(reader.GetOrdinal("Star2Score"));
            tmpBasic.m_Star3Score = reader.GetInt32(reader.GetOrdinal("Star3Score"));
            tmpBasic.m_NeedMP = reader.GetInt32(reader.GetOrdinal("NeedMP"));
            tmpBasic.m_rewardSliver = reader.GetInt32(reader.GetOrdinal("RewardSliver"));
            tmpBasic.m_rewardExperience = reader.GetInt32(reader.GetOrdinal("RewardExperience"));
            tmpBasic.m_bigID = reader.GetInt32(reader.GetOrdinal("bigID"));
            // Progress fields start fresh on every load, so state set by
            // SetChildObstacleCompleteProgress is not carried over.
            tmpBasic.m_playerStarScore = 0;
            tmpBasic.m_IsFinishLevel = 0;
            tmpBasic.m_isStart = true;
            tmpBasic.m_challengeCount = 0;
            // The challenge limit comes from levelnum, which the server inserts do not fill, so
            // after a refresh it reads the column default 0.
            tmpBasic.m_maxChallengeCount = reader.GetInt32(reader.GetOrdinal("levelnum"));
            tmpBasic.m_dropCardList = new System.Collections.Generic.List<int>();
            // Every comma-separated piece must parse as an int; "5,8" gives [5, 8], while an empty
            // string throws FormatException.
            string[] tmpStr = tmpBasic.m_dropboxgoods.Split(',');
            foreach (var t in tmpStr)
            {
                tmpBasic.m_dropCardList.Add(int.Parse(t.ToString()));
            }
            tmpBasic.m_monstIdList = new System.Collections.Generic.List<int>();
            tmpStr = tmpBasic.m_monstList.Split(',');
            foreach (var t in tmpStr)
            {
                int tmp = int.Parse(t.ToString());
                // Non-positive monster IDs are dropped: "0,1203,-1,1205" gives [1203, 1205], so
                // GetRandMonstID only picks positive IDs.
                if (tmp <= 0)
                {
                    continue;
                }
                tmpBasic.m_monstIdList.Add(int.Parse(t.ToString()));
            }

            tmpBasic.m_monstNumListInt = new System.Collections.Generic.List<int>();

            tmpStr = tmpBasic.m_MonstNumList.Split(',');


            foreach (var t in tmpStr)
            {
                tmpBasic.m_monstNumListInt.Add(int.Parse(t.ToString()));
            }
            tmpBasic.m_dropbossCardList = new System.Collections.Generic.List<int>();
            tmpStr = tmpBasic.m_BossDropList.Split(',');
            foreach (var t in tmpStr)
            {
                tmpBasic.m_dropbossCardList.Add(int.Parse(t.ToString()));
            }

            Dic_ChildObstacleConfigBasic.Add(tmpBasic.m_id, tmpBasic);
            // Overwritten on each row, so after the loop it holds the chapter's highest ID, or
            // keeps its previous value when no row matched.
            n_EndLevelID = tmpBasic.m_id;
        }
        reader.Close();
        reader.Dispose();
        currentChapter = _bigID;
        return Dic_ChildObstacleConfigBasic;
    }


    /// <summary>
    /// Returns the last matching row; with no match the default struct comes back with m_id 0 and a
    /// null m_dialogueStr.
    /// </summary>
    public dialogueConfigBasic Getdialoguestr(int _id)
    {
        string query = "select * from dialogueDB where ID=" + _id;

        Mono.Data.Sqlite.SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        dialogueConfigBasic tmpConfig;
        tmpConfig = new dialogueConfigBasic();
        while (reader.Read())
        {
            tmpConfig.m_id = reader.GetInt32(reader.GetOrdinal("ID"));
            tmpConfig.m_dialogueStr = reader.GetString(reader.GetOrdinal("dialogueStr"));
            tmpConfig.m_lordID = reader.GetInt32(reader.GetOrdinal("lordID"));
        }
        reader.Close();
        reader.Dispose();
        return tmpConfig;
    }

    /// <summary>
    /// Builds three reward tiers from columns numbered 1 to 3 (totalStar1, gold1, money1, Goods1
    /// and so on); with no matching row m_RewardDataList stays null, and with several rows the last
    /// one wins.
    /// </summary>
    public LevelStarReward GetLevelStarReward(int _BIgLevelId)
    {
        string query = "select * from StarRewardDB where BigLevelId=" + _BIgLevelId;

        Mono.Data.Sqlite.SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        LevelStarReward tmpConfig;
        tmpConfig = new LevelStarReward();
        while (reader.Read())
        {
            tmpConfig.m_id = reader.GetInt32(reader.GetOrdinal("RewardId"));
            tmpConfig.m_levleId = reader.GetInt32(reader.GetOrdinal("BigLevelId"));
            tmpConfig.m_RewardDataList = new System.Collections.Generic.List<RewardData>();
            for (int i = 1; i < 4; i++)
            {
                RewardData tmpRewardData;
                tmpRewardData = new RewardData();
                tmpRewardData.m_TotalStar = reader.GetInt32(reader.GetOrdinal("totalStar" + i));
                tmpRewardData.m_gold = reader.GetInt32(reader.GetOrdinal("gold" + i));
                tmpRewardData.m_money = reader.GetInt32(reader.GetOrdinal("money" + i));
                tmpRewardData.m_goodsStr = reader.GetString(reader.GetOrdinal("Goods" + i));
                tmpConfig.m_RewardDataList.Add(tmpRewardData);
            }
        }
        reader.Close();
        reader.Dispose();
        return tmpConfig;
    }

    string DeleteDataQuery(string TableName)
    {
        string tmpStr = "DROP TABLE " + TableName;
        return tmpStr;
    }

    /// <summary>
    /// Doubles single quotes so text can sit inside a quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil; null is passed through, and concatenating null yields the empty literal ''.
    /// </summary>
    string EscapeSqlText(string value)
    {
        if (value == null)
            return value;
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Drops and recreates all three tables and clears the chapter cache only when StoryObstacleDB
    /// exists, then sends the resource request either way and returns its result.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("StoryObstacleDB"));
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("childObstacleDB"));
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("dialogueDB"));
            Dic_StoryObstacleConfigBasic.Clear();
            F_CreateSqlTable();
        }
        return m_NetMgr.F_SendResourcesRequest("XFHURDLES_DATA");
    }


    /// <summary>
    /// Inserts one row per StoryObstacleData, childObstacleData and dialogueData node, one
    /// statement at a time; a missing attribute throws NullReferenceException and a non-numeric
    /// value throws FormatException, leaving rows already inserted in place. The chapter cache is
    /// not touched, so F_LoadConfig has to run afterwards to see the new chapters.
    /// </summary>
    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument xdoc = new XmlDocument();
        xdoc.LoadXml(xml);

        XmlNodeList xmlNodeList = xdoc.SelectNodes("Data/StoryObstacleData");
        string tmpStr = string.Empty;
        // One struct is reused for every node, each field read here being overwritten per
        // iteration.
        storyObstacleConfigBasic tmpBasic;
        tmpBasic = new storyObstacleConfigBasic();
        foreach (XmlNode node in xmlNodeList)
        {
            tmpBasic.m_bigID = int.Parse(node.Attributes["bigId"].Value);
            tmpBasic.m_TabTitle = node.Attributes["TabTitle"].Value;
            tmpBasic.m_name = node.Attributes["name"].Value;
            tmpBasic.m_storyDesc = node.Attributes["storyDesc"].Value;
            tmpBasic.m_obstacleNum = int.Parse(node.Attributes["obstacleNum"].Value);
            tmpBasic.m_backImageFile = node.Attributes["backImageFile"].Value;
            tmpBasic.m_boxItemlist = int.Parse(node.Attributes["boxItemList"].Value);
            // The monster list text is stored as received, escaped but not parsed; F_LoadConfig
            // parses it later.
            string tmpStr1 = node.Attributes["monstList"].Value;


            tmpBasic.m_difficulty = int.Parse(node.Attributes["difficulty"].Value);
            tmpBasic.m_playerRank = int.Parse(node.Attributes["playerRank"].Value);
            tmpBasic.m_isActivity = int.Parse(node.Attributes["isActivity"].Value);
            // The maxSkillType attribute is stored in the dazhaoId column; mapimage,
            // chapterimageposition and chapterimange are not inserted and take their '' defaults.
            tmpBasic.m_dazhaoId = int.Parse(node.Attributes["maxSkillType"].Value);


            tmpStr = "INSERT INTO StoryObstacleDB (bigID,TabTitle,name,storyDesc,obstacleNum,backImageFile,boxItemList,monstList,difficulty,playerRank,isActivity,dazhaoId,daoguangId) VALUES (" +
                tmpBasic.m_bigID + ",'" +
                EscapeSqlText(tmpBasic.m_TabTitle) + "','" +
                EscapeSqlText(tmpBasic.m_name) + "','" +
                EscapeSqlText(tmpBasic.m_storyDesc) + "'," +
                tmpBasic.m_obstacleNum + ",'" +
                EscapeSqlText(tmpBasic.m_backImageFile) + "'," +
                tmpBasic.m_boxItemlist + ",'" +
                EscapeSqlText(tmpStr1) + "'," +
                tmpBasic.m_difficulty + "," +
                tmpBasic.m_playerRank + "," +
                tmpBasic.m_isActivity + "," +
                tmpBasic.m_dazhaoId + "," +
                tmpBasic.m_star +
                ");";

            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
        }
        xmlNodeList = xdoc.SelectNodes("Data/childObstacleData");
        ChildObstacleConfigBasic tmpChildBasic;
        tmpChildBasic = new ChildObstacleConfigBasic();
        foreach (XmlNode node in xmlNodeList)
        {
            tmpChildBasic.m_id = int.Parse(node.Attributes["ID"].Value);
            tmpChildBasic.m_name = node.Attributes["name"].Value;
            tmpChildBasic.m_dialogueType = int.Parse(node.Attributes["dialogueType"].Value);
            tmpChildBasic.m_dialogue = node.Attributes["dialogue"].Value;
            tmpChildBasic.m_dialogueafter = node.Attributes["dialogueafter"].Value;
            tmpChildBasic.m_LevelType = int.Parse(node.Attributes["leveltype"].Value);
            tmpChildBasic.m_RefreshMonstInterval = int.Parse(node.Attributes["refreshmonstinterval"].Value);
            string tmpStr1 = node.Attributes["monstnumlist"].Value;
            tmpChildBasic.m_bigID = int.Parse(node.Attributes["bigID"].Value);
            string tmpStr2 = node.Attributes["monstlist"].Value;
            tmpChildBasic.dropGold = int.Parse(node.Attributes["dropgold"].Value);


            tmpChildBasic.m_dropboxgoods = node.Attributes["dropboxgoods"].Value;
            tmpChildBasic.m_bossId = int.Parse(node.Attributes["bossid"].Value);
            string tmpStr3 = node.Attributes["bossdropList"].Value;
            tmpChildBasic.m_GoldMonstDropGold = int.Parse(node.Attributes["goldmonstdropgold"].Value);
            tmpChildBasic.m_Star2Score = int.Parse(node.Attributes["star2score"].Value);
            tmpChildBasic.m_Star3Score = int.Parse(node.Attributes["star3score"].Value);
            tmpChildBasic.m_NeedMP = int.Parse(node.Attributes["needmp"].Value);
            tmpChildBasic.m_rewardSliver = int.Parse(node.Attributes["rewardSliver"].Value);
            tmpChildBasic.m_rewardExperience = int.Parse(node.Attributes["rewardExperience"].Value);
            // BossSkillType, BossSkillAbout and levelnum are left out of this insert and take
            // their defaults 0, '' and 0.
            tmpStr = "INSERT INTO childObstacleDB (ID,name,dialogueType,dialogue,dialogueafter,LevelType,RefreshMonstInterval,MonstNumListStr,MonstListStr,dropGold,dropboxgoods,BossID,BossDropList,GoldMonstDropGold,Star2Score,Star3Score,NeedMP,RewardExperience,RewardSliver,bigID) VALUES (" +
                tmpChildBasic.m_id + ",'" +
                EscapeSqlText(tmpChildBasic.m_name) + "'," +
                tmpChildBasic.m_dialogueType + ",'" +
                EscapeSqlText(tmpChildBasic.m_dialogue) + "','" +
                EscapeSqlText(tmpChildBasic.m_dialogueafter) + "'," +
                tmpChildBasic.m_LevelType + "," +
                tmpChildBasic.m_RefreshMonstInterval + ",'" +
                EscapeSqlText(tmpStr1) + "','" +
                EscapeSqlText(tmpStr2) + "'," +
                tmpChildBasic.dropGold + ",'" +
                EscapeSqlText(tmpChildBasic.m_dropboxgoods) + "'," +
                tmpChildBasic.m_bossId + ",'" +
                EscapeSqlText(tmpStr3) + "'," +
                tmpChildBasic.m_GoldMonstDropGold + "," +
                tmpChildBasic.m_Star2Score + "," +
                tmpChildBasic.m_Star3Score + "," +
                tmpChildBasic.m_NeedMP + "," +
                tmpChildBasic.m_rewardExperience + "," +
                tmpChildBasic.m_rewardSliver + "," +
                tmpChildBasic.m_bigID +
                ");";
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
        }

        xmlNodeList = xdoc.SelectNodes("Data/dialogueData");
        dialogueConfigBasic tmpBasicConfig;
        tmpBasicConfig = new dialogueConfigBasic();
        foreach (XmlNode node in xmlNodeList)
        {
            tmpBasicConfig.m_id = int.Parse(node.Attributes["ID"].Value);
            tmpBasicConfig.m_dialogueStr = node.Attributes["dialogueStr"].Value;
            tmpBasicConfig.m_lordID = int.Parse(node.Attributes["lordID"].Value);

            // Positional insert, so the values must follow the column order ID, dialogueStr,
            // lordID set in F_CreateSqlTable.
            tmpStr = "INSERT INTO dialogueDB VALUES (" +
                tmpBasicConfig.m_id + ",'" +
                EscapeSqlText(tmpBasicConfig.m_dialogueStr) + "'," +
                tmpBasicConfig.m_lordID +
                ");";

            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tmpStr);
        }
    }

    /// <summary>
    /// whern pass dirrent level. we need verify the whether need
    /// to change this chapter of the completeing.
    /// </summary>
    /// <param name="_Progress"></param>
    public void SetStoryObstacleCompleteProgress(int _Progress)
    {
        // Works on currentChapter, which must be a cached bigID; dictionary values are structs, so
        // the copy is changed and written back, otherwise the change would not persist.
        storyObstacleConfigBasic tmpBasic = Dic_StoryObstacleConfigBasic[currentChapter];
        tmpBasic.m_completeProgress = _Progress;
        Dic_StoryObstacleConfigBasic[currentChapter] = tmpBasic;
    }

    /// <summary>
    /// whern pass dirrent level. we need verify the whether need
    /// to change this chapter of the completeing.
    /// </summary>
    /// <param name="_Progress"></param>
    public void SetStoryObstacleCompleteProgressById(int nId, int _Progress)
    {
        // Chapter id 0 is ignored; any other id missing from the cache throws
        // KeyNotFoundException.
        if (nId == 0)
            return;
        storyObstacleConfigBasic tmpBasic = Dic_StoryObstacleConfigBasic[nId];
        tmpBasic.m_completeProgress = _Progress;
        Dic_StoryObstacleConfigBasic[nId] = tmpBasic;
    }

    /// <summary>
    /// Moves to chapter 1, level 1 and reloads chapter 1 into the shared child dictionary with
    /// finish states 0; F_SetCurrentChapter may skip its assignment on a non-ordinary map view, but
    /// GetAllChildObstacle sets currentChapter to 1 anyway.
    /// </summary>
    public void ReSetCurStoryObstacleAllChild()
    {
        Debug.LogWarning("重置关卡数据");
        F_SetCurrentChapter(1);
        F_SetCurrentObstacleId(1);
        Dic_ChildObstacleConfigBasic.Clear();
        System.Collections.Generic.Dictionary<int, ChildObstacleConfigBasic> tmpDic = GetAllChildObstacle(1);
        // Keys are copied first because assigning tmpDic[id] while enumerating tmpDic.Keys would
        // invalidate the enumerator.
        System.Collections.Generic.List<int> tmpList = new System.Collections.Generic.List<int>(tmpDic.Keys);
        foreach (int id in tmpList)
        {
            _ChildObstacleConfigBasic = tmpDic[id];
            _ChildObstacleConfigBasic.m_IsFinishLevel = 0;
            tmpDic[id] = _ChildObstacleConfigBasic;
            Debug.LogWarning("重置关卡数据[" + id + "]=" + tmpDic[id].m_IsFinishLevel);
        }
    }
    /// <summary>
    ///   we find the  _id is that some storyUI  chapter, and do the same.
    /// </summary>
    /// <param name="_id">storyUI chapter</param>
    /// <param name="_Progress">complete status</param>
    /// <param name="_starNum">star count</param>
    public void SetChildObstacleCompleteProgress(int _id, int _Progress, int _starNum, bool _isEnter = true, int challengeCount = 10)
    {
        // The level must be in the currently loaded chapter or this throws KeyNotFoundException.
        ChildObstacleConfigBasic tmpBasic = Dic_ChildObstacleConfigBasic[_id];
        // Finish state changes only when stars were earned: progress 50 gives 1, 100 gives 2,
        // anything else 0; with 0 stars the old finish state is kept but the star score still
        // becomes 0.
        if (_starNum > 0)
        {
            if (_Progress == 50)  //get the level if finish. 50  100
                tmpBasic.m_IsFinishLevel = 1;
            else if (_Progress == 100)
                tmpBasic.m_IsFinishLevel = 2;
            else
                tmpBasic.m_IsFinishLevel = 0;
        }
        tmpBasic.m_playerStarScore = _starNum;
        tmpBasic.m_isStart = _isEnter;
        tmpBasic.m_challengeCount = challengeCount;
        Dic_ChildObstacleConfigBasic[_id] = tmpBasic;
    }

    /// <summary>
    /// chnage the _id of this monster. if is it start or not
    /// </summary>
    /// <param name="_id">monster id</param>
    /// <param name="_isEnter">start or not</param>
    public void SetIsEnter(int _id, bool _isEnter)
    {
        // Unknown ids are ignored rather than throwing.
        if (!Dic_ChildObstacleConfigBasic.ContainsKey(_id))
            return;
        ChildObstacleConfigBasic tmpBasic = Dic_ChildObstacleConfigBasic[_id];
        tmpBasic.m_isStart = _isEnter;
        Dic_ChildObstacleConfigBasic[_id] = tmpBasic;
    }

    /// <summary>
    /// we use this method, to  complete the chapter of this story.
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_Progress"></param>
    public void SetStoryObstacleCompleteProgressByChildID(int _id, int _Progress)
    {
        // Both the level and its chapter must be cached; a missing one throws
        // KeyNotFoundException.
        int tmpBigID = Dic_ChildObstacleConfigBasic[_id].m_bigID;
        storyObstacleConfigBasic tmpBasic = Dic_StoryObstacleConfigBasic[tmpBigID];
        tmpBasic.m_completeProgress = _Progress;
        Dic_StoryObstacleConfigBasic[tmpBigID] = tmpBasic;
    }

    /// <summary>
    /// open of close the level
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_isLock"></param>
    /// <param name="score"></param>
    public void SetStoryObstacleLockStats(int _id, int _isLock, int score = 0)
    {
        // A missing id no greater than the chapter count is redirected to chapter 1, e.g. keys 1,
        // 2, 4 and id 3 give chapter 1; a larger missing id such as 6 with five chapters is logged
        // and ignored.
        if (!Dic_StoryObstacleConfigBasic.ContainsKey(_id))
        {
            if (_id <= GetStoryObstacleCount())
            {
                _id = 1;
            }
        }
        if (!Dic_StoryObstacleConfigBasic.ContainsKey(_id))
        {
            Debug.Log("this id[" + _id + "] is not exist in local config which named by StoryObstacleConfig");
            return;
        }
        storyObstacleConfigBasic tmpBasic = Dic_StoryObstacleConfigBasic[_id];
        tmpBasic.m_isLock = _isLock;
        // The score argument is stored as the chapter's star value and defaults to 0.
        tmpBasic.m_star = score;
        Dic_StoryObstacleConfigBasic[_id] = tmpBasic;
    }
    /// <summary>
    /// get the current stoup child obstacle id
    /// </summary>
    /// <returns></returns>
    public int GetCurrFirstObstacleId()
    {
        // Returns the first key the dictionary enumerates, or -1 when no levels are loaded;
        // GetAllChildObstacle adds keys in ascending ID order.
        System.Collections.ICollection ic = Dic_ChildObstacleConfigBasic.Keys;
        foreach (int a in ic)
        {
            return a;
        }
        return -1;
    }

    /// <summary>
    /// read the id from dic,if failed we will reget the data from DB=with SQL.
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public ChildObstacleConfigBasic GetChildObstacleConfigBasicOfId(int _id)
    {
        // A cache miss loads the level's whole chapter, replacing the cached levels and changing
        // currentChapter; an ID with no row gives bigID -1, loads nothing, sets currentChapter to
        // -1 and then throws KeyNotFoundException.
        if (Dic_ChildObstacleConfigBasic.Count == 0 || !Dic_ChildObstacleConfigBasic.ContainsKey(_id))
            GetAllChildObstacle(GetChildObstacleConfigBasicOfIdSql(_id).m_bigID);
        return Dic_ChildObstacleConfigBasic[_id];
    }
    /// <summary>
    /// we create a new sql with By the id,
    /// the normal language pg!
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public ChildObstacleConfigBasic GetChildObstacleConfigBasicOfIdSql(int _id)
    {
        // Single-row lookup that returns m_id and m_bigID of -1 when no row matches, which callers
        // test for. Only m_dropCardList is built, the other lists stay null, and the boss skill
        // and progress fields are not read.
        string query = "select * from childObstacleDB where ID=" + _id;

        Mono.Data.Sqlite.SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        ChildObstacleConfigBasic tmpBasic;
        tmpBasic = new ChildObstacleConfigBasic();
        tmpBasic.m_id = -1;
        tmpBasic.m_bigID = -1;
        while (reader.Read())
        {
            tmpBasic.m_id = reader.GetInt32(reader.GetOrdinal("ID"));
            tmpBasic.m_name = reader.GetString(reader.GetOrdinal("name"));
            tmpBasic.m_dialogueType = reader.GetInt32(reader.GetOrdinal("dialogueType"));
            tmpBasic.m_dialogue = reader.GetString(reader.GetOrdinal("dialogue"));
            tmpBasic.m_dialogueafter = reader.GetString(reader.GetOrdinal("dialogueafter"));
            tmpBasic.m_LevelType = reader.GetInt32(reader.GetOrdinal("LevelType"));
            tmpBasic.m_RefreshMonstInterval = reader.GetInt32(reader.GetOrdinal("RefreshMonstInterval"));
            tmpBasic.m_MonstNumList = reader.GetString(reader.GetOrdinal("MonstNumListStr"));
            tmpBasic.m_monstList = reader.GetString(reader.GetOrdinal("MonstListStr"));
            tmpBasic.dropGold = reader.GetInt32(reader.GetOrdinal("dropGold"));
            tmpBasic.m_dropboxgoods = reader.GetString(reader.GetOrdinal("dropboxgoods"));
            tmpBasic.m_bossId = reader.GetInt32(reader.GetOrdinal("BossID"));

            tmpBasic.m_BossDropList = reader.GetString(reader.GetOrdinal("BossDropList"));
            tmpBasic.m_GoldMonstDropGold = reader.GetInt32(reader.GetOrdinal("GoldMonstDropGold"));
            tmpBasic.m_Star2Score = reader.GetInt32(reader.GetOrdinal("Star2Score"));
            tmpBasic.m_Star3Score = reader.GetInt32(reader.GetOrdinal("Star3Score"));
            tmpBasic.m_NeedMP = reader.GetInt32(reader.GetOrdinal("NeedMP"));
            tmpBasic.m_rewardSliver = reader.GetInt32(reader.GetOrdinal("RewardSliver"));
            tmpBasic.m_rewardExperience = reader.GetInt32(reader.GetOrdinal("RewardExperience"));
            tmpBasic.m_bigID = reader.GetInt32(reader.GetOrdinal("bigID"));
            tmpBasic.m_dropCardList = new System.Collections.Generic.List<int>();

            // Same parse as in GetAllChildObstacle: every comma-separated piece must be an int.
            string[] tmpStr = tmpBasic.m_dropboxgoods.Split(',');
            foreach (var t in tmpStr)
            {
                tmpBasic.m_dropCardList.Add(int.Parse(t.ToString()));
            }

        }
        reader.Close();
        reader.Dispose();
        return tmpBasic;
    }

    /// <summary>
    /// get a random id in the normal monsterlist.
    /// </summary>
    /// <returns></returns>
    public int GetRandMonstID()
    {
        System.Random tmpInt = new System.Random();

        int tmpIdx = tmpInt.Next(0, 100);
        // Maps 0..99 onto the list by modulo; with three IDs, index 0 gets 34 of the 100 values
        // and indexes 1 and 2 get 33 each. The list needs at least one ID or the modulo throws
        // DivideByZeroException.
        tmpIdx = tmpIdx % GetCurrObstacleInfo().m_monstIdList.Count;

        return GetCurrObstacleInfo().m_monstIdList[tmpIdx];
    }

    /// <summary>
    /// get the overfull level
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public int GetLastId(int _id)
    {
        // Returns the key enumerated just before _id; with keys 101, 102, 103, _id 103 gives 102,
        // while the first key 101 or an unknown id gives 0.
        int LastId = 0;
        System.Collections.ICollection ic = Dic_ChildObstacleConfigBasic.Keys;
        foreach (int a in ic)
        {
            if (a == _id)
            {
                return LastId;
            }
            LastId = a;
        }
        return 0;
    }

    /// <summary>
    /// Reports every level as open; _id is not read.
    /// </summary>
    public bool IsOpenObstacle(int _id)
    {
        return true;
    }

	/// <summary>
	/// all over, and open mysterious level.
	/// </summary>
	/// <returns>The all finish.</returns>
	/// <param name="_id">Level Id.</param>
    public int CheckAllFinish(int _id)
    {
        // Returns 1 for every id; _id is not read.
        return 1;
    }

	/// <summary>
	/// get the level id
	/// </summary>
	/// <returns>The id to index.</returns>
	/// <param name="_id">level id.</param>
    public int GetIdToIndex(int _id)
    {
        // Gives the 1-based position of _id among the cached keys, e.g. 102 in 101, 102, 103 gives
        // 2, or -1 when absent.
        int LastId = 0;
        System.Collections.ICollection ic = Dic_ChildObstacleConfigBasic.Keys;
        foreach (int a in ic)
        {
            ++LastId;
            if (a == _id)
            {
                return LastId;
            }
        }
        return -1;
    }

    /// <summary>
    /// Loads chapter bid into the shared child dictionary to count positions and restores
    /// currentChapter afterwards; the cached levels and n_EndLevelID stay those of bid.
    /// </summary>
    public int GetIdToIndex(int id, int bid)
    {
        int a = currentChapter;
        System.Collections.Generic.Dictionary < int, ChildObstacleConfigBasic> tmp = GetAllChildObstacle(bid);
        currentChapter = a;
        System.Collections.ICollection ic = tmp.Keys;
        int LastId = 0;
        foreach (int b in ic)
        {
            ++LastId;
            if (b == id)
            {
                return LastId;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the current level through the cache, reloading its chapter on a miss.
    /// </summary>
    public ChildObstacleConfigBasic GetCurrObstacleInfo()
    {
        return GetChildObstacleConfigBasicOfId(n_CurrentObstacleId);
    }

    /// <summary>
    /// A non-positive currentChapter is stored back as 1 before the lookup.
    /// </summary>
    public storyObstacleConfigBasic GetCurrBigObstacleInfo()
    {
        if (currentChapter <= 0)
            currentChapter = 1;
        return GetStoryObstacleInfo(currentChapter);
    }

    /// <summary>
    /// Whenever LastChapter is 0 or less, chapter 1 is returned, since GetStoryObstacleInfo maps
    /// non-positive ids to 1; the test only decides whether 1 is also stored in LastChapter, which
    /// happens unless the current chapter's bigID equals the chapter count.
    /// </summary>
    public storyObstacleConfigBasic GetLastBigObstacleInfo()
    {
        if (LastChapter <= 0)
        {
	        if (GetCurrBigObstacleInfo().m_bigID != GetStoryObstacleCount())
			{
				LastChapter = 1;
			}
        }
		Debug.LogWarning ("LastChapter = " + LastChapter);
        return GetStoryObstacleInfo(LastChapter);
    }
    /// <summary>
    /// if we already reach the last level,we wil do it
    /// </summary>
    public void StepFinishBigLevel()
    {
		// Acts only when the current level is the last one loaded by GetAllChildObstacle: it sets
		// IsFinishBigLevel, clears FairyData.isDataExsit, gives the next chapter lock state 2 and
		// the current one 1, both with 0 stars; a next chapter beyond the count is logged and
		// skipped by SetStoryObstacleLockStats.
		if (n_CurrentObstacleId == n_EndLevelID)
        {
            IsFinishBigLevel = true;
            FairyData.getInstance().isDataExsit = false ;
            SetStoryObstacleLockStats(currentChapter + 1, 2, 0);
            SetStoryObstacleLockStats(currentChapter, 1, 0);
        }
    }
}
