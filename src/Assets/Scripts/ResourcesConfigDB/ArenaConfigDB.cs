/*
 * Loads arena reward settings from the local SQLite table "ArenaConfigDB" into a two-level map:
 * group id to a group entry, and within each group, end rank to a reward row. F_LoadConfig must
 * run before the lookup methods, because they read only Dic_ArenaConfig; RestConfig empties it
 * again. The server-update overrides return an empty string or do nothing, so the data comes only
 * from the local table. Rank lookups walk a group's end-rank keys and stop at the first key that
 * is not below the rank.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 竞技场配置表
/// </summary>
public class ArenaConfigDB : ConfigDBBase
{
    #region 竞技场基础                  
    /// <summary>
    /// One group's entry; Type is taken from the first row read for the group, and later rows of
    /// the same group do not change it.
    /// </summary>
    public struct ArenaConfigBasic
    {
        public int Group_id;                    //组ID
        public int Type;                        //类型
        /// <summary>
        /// This is a reference type inside a struct, so every copy of the struct shares this same
        /// dictionary.
        /// </summary>
        public Dictionary<int, ArenaRewardData> ArenaReward_Dic;//奖励字典  key=EndRank
    };
    /// <summary>
    /// 存储竞技场奖励的数据字典  key=Group_id
    /// </summary>
    public Dictionary<int, ArenaConfigBasic> Dic_ArenaConfig = new Dictionary<int, ArenaConfigBasic>(); 
    #endregion

    #region 竞技场奖励信息
    /// <summary>
    /// One table row, giving the rewards for ranks Start_rank through End_rank; the lookups below
    /// compare only against End_rank.
    /// </summary>
    public struct ArenaRewardData
    {
        public int Start_rank;          //开始排名
        public int End_rank;            //结束排名
        public int Money;               //余额
        public int Ingot;               //金锭
        public int Prop_ID1;            //道具ID1
        public int Number1;             //道具数量1
        public int Prop_ID2;            //道具ID2
        public int Number2;             //道具数量2
        public int Prop_ID3;            //道具ID3
        public int Number3;             //道具数量3
    }
    #endregion

    /// <summary>
    /// Empties the loaded data without reading the table; F_LoadConfig refills it.
    /// </summary>
    public override void RestConfig()
    {
        Dic_ArenaConfig.Clear();
    }

    /// <summary>
    /// 是否竞技场配置表存在
    /// </summary>
    /// <returns></returns>
    public override bool F_isExitConfigTable()
    {
        // Only checks that the table exists; whether it holds rows is not checked.
        return m_DBMgr.m_SQLBaseHandle.isTableExist("ArenaConfigDB");
    }

    /// <summary>
    /// 创建sql表
    /// </summary>
    public override void F_CreateSqlTable()
    {
    }

    /// <summary>
    /// 网络请求数据库表
    /// </summary>
    /// <returns></returns>
    public override string F_UpdataFromServer()
    {
       //这个配置表在本地 上面的接口表在外网，请了解
        return string.Empty;
    }
    /// <summary>
    /// The body is empty, so XML passed in here is ignored.
    /// </summary>
    public override void F_RecvServerConfig(string xml)
    {
        //........只在内部使用
    }
    /// <summary>
    /// 从新加载配置表
    /// </summary>
    public override void F_LoadConfig()
    {
        // Clearing first makes a reload replace the data instead of adding to it, which would
        // throw on repeated keys.
        Dic_ArenaConfig.Clear();
        string text = "select * from ArenaConfigDB";
        SqliteDataReader sqliteDataReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(text);

        // Each row adds one reward to its group; rows may arrive in any group order, since groups
        // are created on first sight.
        while (sqliteDataReader.Read())
        {
            // GetInt32 on a column holding NULL or non-integer data would throw, so every column
            // read here must hold an integer.
            int iGroupId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Group_id"));
            //如果字典里没有这个组的信息，就创建该组
            if (!Dic_ArenaConfig.ContainsKey(iGroupId))
            {
                ArenaConfigBasic tempArenaConfigBasic = new ArenaConfigBasic();
                tempArenaConfigBasic.Group_id = iGroupId;
                tempArenaConfigBasic.Type = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Type"));
                // The first row of a group also supplies its first reward, so a group never exists
                // with an empty reward map.
                tempArenaConfigBasic.ArenaReward_Dic = new Dictionary<int, ArenaRewardData>();
                //添加竞技场奖励
                ArenaRewardData tempArenaRewardData = new ArenaRewardData();

                tempArenaRewardData.Start_rank = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Start_rank"));
                tempArenaRewardData.End_rank = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("End_rank"));
                tempArenaRewardData.Money = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Money"));
                tempArenaRewardData.Ingot = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Ingot"));
                tempArenaRewardData.Prop_ID1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID1"));
                tempArenaRewardData.Number1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number1"));
                tempArenaRewardData.Prop_ID2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID2"));
                tempArenaRewardData.Number2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number2"));
                tempArenaRewardData.Prop_ID3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID3"));
                tempArenaRewardData.Number3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number3"));
                //添加奖励到组
                tempArenaConfigBasic.ArenaReward_Dic.Add(tempArenaRewardData.End_rank, tempArenaRewardData);
                //添加组到字典表

                Dic_ArenaConfig.Add(iGroupId, tempArenaConfigBasic);
            }
            else
            {
                // Adding through the indexer's struct copy still works, because that copy holds
                // the same dictionary reference; a second row with the same End_rank in one group
                // makes Add throw.
                ArenaRewardData tempArenaRewardData = new ArenaRewardData();
                tempArenaRewardData.Start_rank = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Start_rank"));
                tempArenaRewardData.End_rank = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("End_rank"));
                tempArenaRewardData.Money = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Money"));
                tempArenaRewardData.Ingot = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Ingot"));
                tempArenaRewardData.Prop_ID1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID1"));
                tempArenaRewardData.Number1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number1"));
                tempArenaRewardData.Prop_ID2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID2"));
                tempArenaRewardData.Number2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number2"));
                tempArenaRewardData.Prop_ID3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Prop_ID3"));
                tempArenaRewardData.Number3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("Number3"));
                //添加奖励到组
                Dic_ArenaConfig[iGroupId].ArenaReward_Dic.Add(tempArenaRewardData.End_rank, tempArenaRewardData);
            }
        }

        // Closing the reader releases the query before the handle is used again.
        sqliteDataReader.Close();
        sqliteDataReader.Dispose();
    }


    /// <summary>
    /// 通过分组ID获取竞技场配置信息(不存在时返回组ID为0的配置）
    /// </summary>
    /// <param name="_groupId"></param>
    /// <returns></returns>
    public ArenaConfigBasic GetArenaConfigBasicByGroupId(int _groupId)
    {
        ArenaConfigBasic tempArenaConfigBasic = new ArenaConfigBasic();
        //组中不存在该组。返回组ID为0的配置
        if (Dic_ArenaConfig.ContainsKey(_groupId) == false)
        {
            // Unknown group ids fall back to group 0; if no row has Group_id 0, the indexer throws
            // KeyNotFoundException.
            tempArenaConfigBasic = Dic_ArenaConfig[0];
        }
        else
        {
            tempArenaConfigBasic = Dic_ArenaConfig[_groupId];
        }
        return tempArenaConfigBasic;
    }

    /// <summary>
    /// 判断是否上榜
    /// </summary>
    /// <param name="_groupId"></param>
    /// <param name="_rank"></param>
    /// <returns></returns>
    public bool IsRankingAffect(int _groupId, int _rank)
    {
        bool tempIsAffect = false;

        //组中存在该组
        if (Dic_ArenaConfig.ContainsKey(_groupId) == true)
        {
            //遍历当前组的奖励字典
            foreach (int trKey in Dic_ArenaConfig[_groupId].ArenaReward_Dic.Keys)
            {
                //如果排名<=奖励里的key 说明在这个奖励排名范围内 返回true
                if (_rank <= trKey)
                {
                    // Example: keys 3, 10, 50 and rank 7 give true at key 10; rank 60 gives false.
                    // An unknown group also gives false.
                    tempIsAffect = true;
                    break;
                }
            }
        }


        Debug.LogWarning("判断是否上榜=" + tempIsAffect);
        return tempIsAffect;
    }

    /// <summary>
    /// 通过分组ID和竞技场排名获取竞技场奖励
    /// </summary>
    /// <param name="_groupId"></param>
    /// <param name="_rank"></param>
    public ArenaRewardData GetArenaRewardDataByGroupIdAndRank(int _groupId, int _rank)
    {
        // Logs the inputs and the dictionary size for tracing.
        Debug.LogWarning("通过组ID和排名获取奖励。其中组ID=" + _groupId + ",排名=" + _rank);
        //如果没有找到 则默认给结束排名为1的奖励
        int tempEndRank = 1;
        Debug.LogWarning("配置" + (Dic_ArenaConfig != null) + "长度=" + Dic_ArenaConfig.Count);
        //组中存在该组
        if (Dic_ArenaConfig.ContainsKey(_groupId) == true)
        {
            // If the group is missing, the loop is skipped and the lookup below also fails, so the
            // zeroed reward is returned rather than group 0's.
            Debug.LogWarning("组ID存在于配置中");
            //遍历当前组的奖励字典
            foreach (int trKey in Dic_ArenaConfig[_groupId].ArenaReward_Dic.Keys)
            {
                //如果排名<=奖励里的key 说明在这个奖励排名范围内 返回该奖励
                if (_rank <= trKey)
                {
                   // The first key met in enumeration order with rank <= key wins. Example: keys
                   // 3, 10, 50 and rank 7 select 10.
                   tempEndRank=trKey;
                   break;
                }
                
            }
        }
        // If no key matched, tempEndRank stays 1. Example: rank 60 with keys 3, 10, 50 returns the
        // row whose End_rank is 1 if one exists.
        ArenaConfigBasic tempConfig;
        ArenaRewardData tempReward;
        // A second lookup is needed because tempEndRank may be 1 without any row having End_rank
        // 1.
        if (Dic_ArenaConfig.TryGetValue(_groupId, out tempConfig) && tempConfig.ArenaReward_Dic.TryGetValue(tempEndRank, out tempReward))
        {
            return tempReward;
        }
        // Returns an all-zero reward, with no money and no items, when either lookup fails.
        return new ArenaRewardData();
    }
}
