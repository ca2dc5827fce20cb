/*
 * Builds the per-battle rosters of both sides and reports battles to the game server.
 * InitMyPlayerData fills myPlayerData from the on-formation cards, and InitMyHelper can then add
 * one helper card to it. InitMyEnemyData either builds enemies and the boss from the current story
 * obstacle ("PVE") or sends SendRequestAsync(EnemyInfo), whose XML reply OnPVPEnemyFormationParse
 * turns into enemies. Every battler is completed by InitBattlerByGeneralConfig from the general
 * card config. After a fight, SendRequestAsync(Result) sends battleResult and applies the reply to
 * fighting and player data; in guide scenes the reply is a built-in XML string handled at once
 * instead of a network call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 战场数据
/// </summary>
public class BattleDB : DataBase
{
	/// <summary>
	/// Holds the handler last passed to the network manager; the result and permission handlers set
	/// it back to null once their reply is handled.
	/// </summary>
	private CustomDelegate.ReqAsyncDelegate responseDelegate;
    //船长
    public Battler currentBoss;
    //巨灵
    public Friend currentFriend;
    // Battle
    //要打的敌人
    public Dictionary<int, Battler> myEnemyData = new Dictionary<int, Battler>();
    //我的卡牌信息
	public Dictionary<int, Battler> myPlayerData = new Dictionary<int, Battler>();
	//--------------秒数-------------
	public int second=150;
	/// <summary>
	/// Set by InitMyEnemyData to the mode it was called with; only the exact string "PVE" takes the
	/// local obstacle path.
	/// </summary>
	public string battleMode="PVE";
    /// <summary>
    /// Sent to the server as isAttackerWin and copied into the fighting result; EM_BattleResult
    /// gives 1 for a win and 0 for a loss.
    /// </summary>
    public int battleResult = 1;
    /// <summary>
    /// Set by InitMyEnemyData: 1 for monsters without a boss, 2 for monsters with a boss or for
    /// neither, 3 for a boss alone, and 0 in non-PVE modes.
    /// </summary>
    public int PVEType;
    /// <summary>
    /// Must be set before SendRequestAsync or the parse handlers run, because it chooses between
    /// built-in guide XML and real requests, the server command and type, and which XML elements
    /// are read.
    /// </summary>
    public SceneType curScene;

    public CustomDelegate.AppDelegate onResultCallBack;

    public BattleDB()
		: base()
	{
		
	}


    /// <summary>
    /// Runtime stats of one fighter. Identity and scalar stats are filled first, then
    /// InitBattlerByGeneralConfig adds name, icon, skills and the other config values.
    /// </summary>
    public class Battler
    {
        public int type;        //怪物类型，普通(0)-船长(1)
        public int racial;      //种族
        public string name;
        public int cardId;
        public string icon;
        public int job;         //职业--（近战/远程）
        public int level;
        /// <summary>
        /// This class sets 1 for own and helper cards and 2 for every enemy and the boss.
        /// </summary>
        public int camp;        //阵营--（我方/敌方）
        public int hp;
        public int hpMax;
        public float hpGrow;
        public int minAttack;
        public int maxAttack;
        public int minDefense;
        public int maxDefense;
        public int[] skillID;   //战斗技能
        public int passivityID; //被动(觉醒)技能
        public int attackRange;
        public int anger;
        public int angerMax;
        public int attackAnger;
        public int defenseAnger;
        public float attackInterval;
        public float size;
        public float offsetX;
        public float offsetY;
        public bool battling;
        /// <summary>
        /// Used as the dictionary key, so it must be unique within myPlayerData or myEnemyData.
        /// </summary>
        public int index;
        public float moveSpeed;
        public int captainSkillID;
        public int star;
        public bool oppCaptain;     //是否包含主角
    }


    public class Friend
    {
        public Battler mainHero;
        public string friendName;
    }

    /// <summary>
    /// Chooses the branch in SendRequestAsync and so the server command and the reply handler.
    /// </summary>
    public enum RequestType
    {
        EnemyInfo = 0,
        Result = 1,
        Permission = 2
    }

    /// <summary>
    /// For Result requests outside Arena, Crusade maps to server type 1, Revenge to 2, Treasure to
    /// 3, and any other scene also sends 1.
    /// </summary>
    public enum SceneType
    {
        Faery = 0,
        Arena = 1,
        Crusade = 2,
        Treasure = 3,
        TreasureGuide = 4,
        CrusadeGuide = 5,
        Revenge = 6
    }

    //battleResult 的值 (isAttackerWin)
    public enum EM_BattleResult { FAIL = 0, WIN = 1 }

    //我方站位里的特殊位置: 协战好友 (InitMyHelper 的 index)
    public enum EM_SelfObjSlot { FRIEND_CARD = -2 }


    /// <summary>
    /// These overrides stay empty: this DB loads nothing on its own, and its state is built only by
    /// the Init methods and request handlers below.
    /// </summary>
    public override void F_GetGameDataFromServer()
    {
    }


    public override void F_InitData()
    {
    }


    public override void F_ReSetData()
    {
    }


    protected override void CheckAllDataReal()
    {
    }


    /// <summary>
    /// 初始化我的战场数据
    /// </summary>
    //pos 0-4 我方位置
    public void InitMyPlayerData()
    {
        // Reuses the existing dictionary when there is one and allocates only when it is null.
        if (this.myPlayerData != null)
        {
            this.myPlayerData.Clear();
        }
        else
        {
            this.myPlayerData = new Dictionary<int, BattleDB.Battler>();
        }

        // A null result leaves myPlayerData empty and adds no cards.
        Dictionary<int, FormationNetDataType.FormationCardData> e_CardServerList = m_DBMgr.m_FormationDB.F_GetOnFormationCardDataDic();
        if (e_CardServerList != null)
        {
            foreach (var item in e_CardServerList)
            {
                var newBattler = new Battler();

                // The server sends every stat as a string, so each Int32.Parse below throws a
                // FormatException on a non-numeric value.
                newBattler.camp = 1;
                // n_CardLevel 卡牌等级
                newBattler.level = Int32.Parse(item.Value.n_CardLevel);
                // n_CardID 卡牌ID
                newBattler.cardId = Int32.Parse(item.Value.n_CardID);
                // n_CardATKMin 攻击力最小值
                newBattler.minAttack = Int32.Parse(item.Value.n_CardATKMin);
                // n_CardATKMax 攻击力最大值
                newBattler.maxAttack = Int32.Parse(item.Value.n_CardATKMax);
                // n_CardDEFMin 防御力最小值
                newBattler.minDefense = Int32.Parse(item.Value.n_CardDEFMin);
                // n_CardDEFMax 防御力最大值
                newBattler.maxDefense = Int32.Parse(item.Value.n_CardDEFMax);
                // n_CardRebirthSkillID 被动技能ID
                newBattler.passivityID = Int32.Parse(item.Value.n_CardRebirthSkillID);
                // n_CardSlot 卡牌所在界面位置 0-4
                newBattler.index = Int32.Parse(item.Value.n_CardSlot);

                // Must run after level and cardId are set, because type 0 makes it compute hpMax
                // from the level and look up the card by cardId.
                this.InitBattlerByGeneralConfig(newBattler);

                // Dictionary.Add throws if two formation cards report the same slot.
                myPlayerData.Add(newBattler.index, newBattler);
            }
        }
    }


    /// <summary>
    /// 初始化协战角色
    /// </summary>
    public Battler InitMyHelper(StoryObstacleDB.HelpPlayer helper,int index)
    {
        // Adds to myPlayerData without clearing it, so it must be called after InitMyPlayerData; a
        // later InitMyPlayerData call clears the helper again.
        Battler newBattler = new Battler();

        newBattler.camp = 1;
        // Only the helper's level arrives as a string and needs parsing; its other stats are
        // already ints.
        newBattler.level = Int32.Parse(helper.level);
        newBattler.cardId = helper.cardID;
        newBattler.minAttack = helper.minAtk;
        newBattler.maxAttack = helper.maxAtk;
        newBattler.minDefense = helper.minDef;
        newBattler.maxDefense = helper.maxDef;
        newBattler.passivityID = helper.passivityID;
        newBattler.index = index;
        InitBattlerByGeneralConfig(newBattler);
        // Throws if index is already a key, for example a slot 0-4 taken by a formation card.
        myPlayerData.Add(newBattler.index, newBattler);

        return newBattler;
    }


    /// <summary>
    /// 初始化敌人战场数据
    /// </summary>
	public void InitMyEnemyData(string mode,string account="", CustomDelegate.AppDelegate nAppDelegate = null, string postValue = "")
	{
		// Clears first because the PVP reply handler appends to this dictionary without clearing
		// it.
		if(this.myEnemyData!=null)
		{
            this.myEnemyData.Clear();
		}else{
			this.myEnemyData=new Dictionary<int,BattleDB.Battler> ();
		}
		
		battleMode=mode;
        // Reset so a non-PVE battle leaves it at 0.
        PVEType = 0;
		if(mode.Equals("PVE")){
            EnemyInfo_ConfigDB.EnemyInfo e_enemyInfo;
            // Monsters and the boss both come from the obstacle the story config marks as current.
            var currentObstacle = m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();

            var monsterIdList = currentObstacle.m_monstIdList;

            Debug.LogWarning("BattleDB say : Enemy Count = " + (monsterIdList != null ? monsterIdList.Count : 0));

            var bossId = currentObstacle.m_bossId;

            //初始化小怪数据
            if (monsterIdList != null && monsterIdList.Count > 0)
            {
                // The monster branch adds 1 and the no-monster branch adds 2, and a boss adds 1
                // more later. Example: monsters plus boss gives 1 + 1 = 2, boss alone gives 2 + 1
                // = 3.
                PVEType = PVEType + 1;
                for (int i = 0; i < monsterIdList.Count; i++)
                {
                    e_enemyInfo = m_DBMgr.m_ConfigDB.m_EnemyInfo_ConfigDB.F_getEnemyInfo_ByEnemyId(monsterIdList[i]);

                    var newBattler = new Battler();

                    newBattler.camp = 2;
                    newBattler.cardId = e_enemyInfo.CardId;
                    newBattler.minAttack = e_enemyInfo.Attact;
                    newBattler.maxAttack = e_enemyInfo.Attact;
                    newBattler.minDefense = e_enemyInfo.Defense;
                    newBattler.maxDefense = e_enemyInfo.Defense;
                    // The list position becomes the dictionary key, so monsters take keys 0..n-1
                    // in list order.
                    newBattler.index = i;

                    // Type 1 skips the level-based hpMax and moveSpeed. The lines that follow then
                    // overwrite hp, job, skills, range, anger, timing and layout with the enemy
                    // record's values, so this call must come before them.
                    this.InitBattlerByGeneralConfig(newBattler, 1);

                    newBattler.moveSpeed = e_enemyInfo.MoveSpeed;
                    newBattler.job = e_enemyInfo.Job_type;
                    // Replaces the single config battle skill with the enemy record's two skills.
                    newBattler.skillID = new int[] { e_enemyInfo.Battle_Skill1, e_enemyInfo.Battle_Skill2 };
                    newBattler.attackRange = e_enemyInfo.Atk_range;
                    newBattler.angerMax = e_enemyInfo.Anger_limit;
                    newBattler.attackAnger = e_enemyInfo.Atk_anger;
                    newBattler.defenseAnger = e_enemyInfo.Def_anger;
                    newBattler.attackInterval = e_enemyInfo.Atk_time;
                    newBattler.size = e_enemyInfo.Battle_size;
                    newBattler.offsetX = e_enemyInfo.Battle_x;
                    newBattler.offsetY = e_enemyInfo.Battle_y;
                    newBattler.hp = e_enemyInfo.Hp;
                    newBattler.hpMax = e_enemyInfo.Hp;

                    myEnemyData.Add(newBattler.index, newBattler);
                }
            }
            else
            {
                // No monsters still counts as 2, the same value monsters with a boss give.
                PVEType = PVEType + 2;
            }
            //初始化船长
            if (bossId > 0)
            {
                PVEType = PVEType + 1;
                // currentBoss is replaced by a fresh object, so nothing from an earlier battle
                // carries over.
                e_enemyInfo = m_DBMgr.m_ConfigDB.m_EnemyInfo_ConfigDB.F_getEnemyInfo_ByEnemyId(bossId);
                if (currentBoss != null)
                {
                    currentBoss = null;
                }
                currentBoss = new Battler();

                currentBoss.type = 1;
                currentBoss.camp = 2;
                currentBoss.cardId = e_enemyInfo.CardId;
                currentBoss.minAttack = e_enemyInfo.Attact;
                currentBoss.maxAttack = e_enemyInfo.Attact;
                currentBoss.minDefense = e_enemyInfo.Defense;
                currentBoss.maxDefense = e_enemyInfo.Defense;
                // -1 keeps the boss key apart from the monster keys 0..n-1.
                currentBoss.index = -1;

                this.InitBattlerByGeneralConfig(currentBoss, 1);

                currentBoss.moveSpeed = e_enemyInfo.MoveSpeed;
                currentBoss.job = e_enemyInfo.Job_type;
                currentBoss.skillID = new int[] { e_enemyInfo.Battle_Skill1, e_enemyInfo.Battle_Skill2 };
                currentBoss.attackRange = e_enemyInfo.Atk_range;
                currentBoss.angerMax = e_enemyInfo.Anger_limit;
                currentBoss.attackAnger = e_enemyInfo.Atk_anger;
                currentBoss.defenseAnger = e_enemyInfo.Def_anger;
                currentBoss.attackInterval = e_enemyInfo.Atk_time;
                currentBoss.size = e_enemyInfo.Battle_size;
                currentBoss.offsetX = e_enemyInfo.Battle_x;
                currentBoss.offsetY = e_enemyInfo.Battle_y;
                currentBoss.hp = e_enemyInfo.Hp;
                currentBoss.hpMax = e_enemyInfo.Hp;

                myEnemyData.Add(currentBoss.index, currentBoss);
            }
            else
            {
                if (currentBoss != null)
                {
                    currentBoss = null;
                }
            }
		}else{
            // The enemy roster is filled later by OnPVPEnemyFormationParse, so myEnemyData stays
            // empty until nAppDelegate is called, except in guide scenes where the parse runs
            // before this returns.
            SendRequestAsync(RequestType.EnemyInfo, nAppDelegate, account, postValue);
		}
	}


    //初始化常规卡牌
    private void InitBattlerByGeneralConfig(Battler battler = null, int type = 0)
    {
        // Looks up by battler.cardId, so cardId must be set before the call.
        GeneralConfigDB.generalBase e_generalInfo = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(battler.cardId);
        battler.name = m_DBMgr.m_ConfigDB.m_LanguageConfig.F_GetStringById(e_generalInfo.name);
        battler.icon = e_generalInfo.pic;
        battler.job = e_generalInfo.Job_type;
        if (type != 1)
        {
            // Hp grows linearly with level and is then scaled. Example: Hp 100, Hp_grow 10.5,
            // level 3 gives (int)(10.5 * 2) = 21, so 121; with Hp_AddValue 1.5 that is 181.5, cut
            // to 181.
            battler.hpMax = (int)((e_generalInfo.Hp + (int)(e_generalInfo.Hp_grow * (battler.level - 1))) * e_generalInfo.Hp_AddValue);
        }
        battler.hpGrow = e_generalInfo.Hp_grow;
        // Own and PVP battlers get one battle skill; the PVE enemy path later replaces this array
        // with two.
        battler.skillID = new int[] { e_generalInfo.Battle_Skill };
        battler.attackRange = e_generalInfo.Atk_range;
        battler.angerMax = e_generalInfo.Anger_limit;
        battler.attackAnger = e_generalInfo.Atk_anger;
        battler.defenseAnger = e_generalInfo.Def_anger;
        battler.attackInterval = e_generalInfo.Atk_time;
        battler.size = e_generalInfo.Battle_size;
        battler.offsetX = e_generalInfo.Battle_x;
        battler.offsetY = e_generalInfo.Battle_y;
        if (type != 1)
        {
            battler.moveSpeed = e_generalInfo.MoveSpeed;
        }
        // Every battler gets its captain skill and star from the config, whatever its side.
        battler.captainSkillID = e_generalInfo.skill_7;
        battler.star = e_generalInfo.start;
        battler.racial = e_generalInfo.type;
    }


    public void SendRequestAsync(RequestType type, CustomDelegate.AppDelegate nAppDelegate = null, string account = "", string postValue = "")
    {

        switch (type)
        {
            case RequestType.EnemyInfo:
                // Guide scenes never touch the network: a fixed XML formation is parsed at once,
                // so the callback runs before this method returns.
                if (curScene == SceneType.TreasureGuide)
                {

                    string guideXML = "<Data><CardInfo cardID='60060' minAtk='10' maxAtk='15' minDef='5' maxDef='10' cardLevel='1' isCaptain='0'/>" +
                                        "<CardInfo cardID='60010' minAtk='10' maxAtk='20' minDef='10' maxDef='20' cardLevel='1' isCaptain='0'/></Data>";
                    OnPVPEnemyFormationParse(guideXML, nAppDelegate);
                }
                else if (curScene == SceneType.CrusadeGuide)
                {

                    string guideXML = "<Data>" +
                                        "<CardInfo cardID='60341' minAtk='10' maxAtk='15' minDef='5' maxDef='10' cardLevel='1' isCaptain='0'/>"+
                                        "</Data>";
                    OnPVPEnemyFormationParse(guideXML, nAppDelegate);
                }
                else
                {
                    // The response handler and the caller's callback are passed together to the
                    // network manager.
                    responseDelegate = OnPVPEnemyFormationParse;
                    m_NetMgr.F_SendGameRequestAsync("GET_FORMATION&destAccount=" + account, responseDelegate, nAppDelegate, false, 0, true);
                }
                break;
            case RequestType.Result:
                if (curScene == SceneType.TreasureGuide)
                {
                    string guideXML = "<Data><result type='1' cNumber='82002' getExp='3' getGold='30' loseGold='0'/></Data>";
                    OnPVPResultResponse(guideXML, nAppDelegate);
                }
                else if (curScene == SceneType.CrusadeGuide)
                {
                    string guideXML = "<Data><result type='1' cNumber='70043' getExp='3' getGold='30' loseGold='0'/></Data>";
                    OnPVPResultResponse(guideXML, nAppDelegate);
                }
                else
                {
                    responseDelegate = OnPVPResultResponse;
                    // Example: an empty postValue becomes "&cnumber=0", and "5" becomes
                    // "&cnumber=5". Only the non-Arena command below uses it.
                    postValue = string.IsNullOrEmpty(postValue) ? "&cnumber=0" : "&cnumber=" + postValue;
                    if (curScene != SceneType.Arena)
                    {
                        var sceneType = 1;

                        if (curScene == SceneType.Crusade)
                        {
                            sceneType = 1;
                        }
                        else if (curScene == SceneType.Revenge)
                        {
                            sceneType = 2;
                        }
                        else if (curScene == SceneType.Treasure)
                        {
                            sceneType = 3;
                        }

                        // Example: Revenge, account "abc", postValue "7" and a win send
                        // "FIGHTING&opponentAccount=abc&cnumber=7&isAttackerWin=1&type=2".
                        m_NetMgr.F_SendGameRequestAsync("FIGHTING&opponentAccount=" + account + postValue + "&isAttackerWin=" + battleResult + "&type=" + sceneType, responseDelegate, nAppDelegate, false, 0, true);
                    }
                    else
                    {
                        // Arena sends only the opponent and the outcome, so the cnumber value
                        // built above is not included.
                        m_NetMgr.F_SendGameRequestAsync("ARENA_CHALLENGE&opponentAccount=" + account + "&isAttackerWin=" + battleResult, responseDelegate, nAppDelegate, false, 0, true);
                    }
                }
                break;
            case RequestType.Permission:
                // The reply sets the fighting DB's hit-limit flag in OnPVPPermissionResponse.
                responseDelegate = OnPVPPermissionResponse;
                m_NetMgr.F_SendGameRequestAsync("PLAYER_STATUS&destAccount=" + account, responseDelegate, nAppDelegate, false, 0, true);
                break;
        }
    }


    private void OnPVPEnemyFormationParse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument e_responeseXML = new XmlDocument();
        // LoadXml throws an XmlException on malformed input, and the caller's callback is then
        // never reached.
        e_responeseXML.LoadXml(XML);
        XmlNodeList nodes = e_responeseXML.SelectNodes("Data/CardInfo");
        UnityEngine.Debug.Log("********ParserArenaEnemyInfoXML**********");
        // Counts from 0 for this reply only, so opponent keys start at 0 in document order.
        int index = 0;

        if (nodes.Count > 0)
        {
            foreach (XmlNode node in nodes)
            {
                var newBattler = new Battler();

                newBattler.camp = 2;
                // Each CardInfo must carry cardID, minAtk, maxAtk, minDef, maxDef, cardLevel and
                // isCaptain; a missing attribute gives a null Attributes entry and an exception on
                // .Value.
                newBattler.cardId = int.Parse(node.Attributes["cardID"].Value);
                newBattler.minAttack = int.Parse(node.Attributes["minAtk"].Value);
                newBattler.maxAttack = int.Parse(node.Attributes["maxAtk"].Value);
                newBattler.minDefense = int.Parse(node.Attributes["minDef"].Value);
                newBattler.maxDefense = int.Parse(node.Attributes["maxDef"].Value);
                newBattler.level = int.Parse(node.Attributes["cardLevel"].Value);
                // Only the value 1 marks the card as the opponent's captain; any other number
                // means false.
                newBattler.oppCaptain = int.Parse(node.Attributes["isCaptain"].Value) == 1 ? true : false;
                newBattler.index = index;
                index++;

                this.InitBattlerByGeneralConfig(newBattler);

                // Appends without clearing, so a second reply without a new InitMyEnemyData call
                // throws on the repeated keys 0, 1 and so on.
                myEnemyData.Add(newBattler.index, newBattler);
            }
        }

        // Runs after every card is added, so the callback sees the full enemy roster.
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }


    private void OnPVPResultResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Cleared before parsing, so it is null even if the parse throws.
        responseDelegate = null;
        OnPVPResultParse(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }


    private void OnPVPResultParse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument e_responeseXML = new XmlDocument();
        e_responeseXML.LoadXml(XML);

        XmlNodeList nodes = null;
        // Arena replies carry Data/info elements and other scenes carry Data/result elements; a
        // reply with neither applies no rewards.
        if (curScene == SceneType.Arena)
        {
            nodes = e_responeseXML.SelectNodes("Data/info");
        }
        else
        {
            nodes = e_responeseXML.SelectNodes("Data/result");
        }

        Debug.Log("********ParserPVPResult**********");
        if (nodes.Count > 0)
        {
            if (curScene != SceneType.Arena)
            {
                // Takes one point of player hp once per reply, win or lose, and only when at least
                // one result element is present.
                m_DBMgr.m_PlayerDB.F_ChangePlayerHp(-1);
                foreach (XmlNode node in nodes)
                {
                    // The outcome comes from the locally stored battleResult, not from the reply's
                    // type attribute.
                    m_DBMgr.m_FightingDB.Result.n_WinOrLose = battleResult;
                    if (m_DBMgr.m_FightingDB.Result.n_WinOrLose == 1)
                    {
                        m_DBMgr.m_FightingDB.Result.n_CNumber = int.Parse(node.Attributes["cNumber"].Value);
                        m_DBMgr.m_FightingDB.Result.n_getExp = int.Parse(node.Attributes["getExp"].Value);
                        // Treasure scenes grant no gold on a win, whatever getGold says.
                        m_DBMgr.m_FightingDB.Result.n_getGold = (curScene == SceneType.Treasure || curScene == SceneType.TreasureGuide) ? 0 : int.Parse(node.Attributes["getGold"].Value);
                        m_DBMgr.m_FightingDB.Result.n_loseGold = 0;
                        m_DBMgr.m_PlayerDB.F_ChangePlayerExp(m_DBMgr.m_FightingDB.Result.n_getExp);
                        m_DBMgr.m_PlayerDB.F_ChangePlayerGold(m_DBMgr.m_FightingDB.Result.n_getGold);
                    }
                    else
                    {
                        m_DBMgr.m_FightingDB.Result.n_CNumber = 0;
                        // A loss still awards the reply's experience.
                        m_DBMgr.m_FightingDB.Result.n_getExp = int.Parse(node.Attributes["getExp"].Value);
                        m_DBMgr.m_FightingDB.Result.n_getGold = 0;
                        // Stored as a negative amount and added to gold. Example: loseGold='20'
                        // gives n_loseGold -20, lowering gold by 20; Treasure scenes lose nothing.
                        m_DBMgr.m_FightingDB.Result.n_loseGold = (curScene == SceneType.Treasure || curScene == SceneType.TreasureGuide) ? 0 : -int.Parse(node.Attributes["loseGold"].Value);
                        m_DBMgr.m_PlayerDB.F_ChangePlayerExp(m_DBMgr.m_FightingDB.Result.n_getExp);
                        m_DBMgr.m_PlayerDB.F_ChangePlayerGold(m_DBMgr.m_FightingDB.Result.n_loseGold);
                    }
                }
            }
            else
            {
                foreach (XmlNode node in nodes)
                {
                    // Only the first info element with a positive silver value is passed to
                    // F_setPlayerGold; zero or negative values are skipped.
                    int goldGiven = int.Parse(node.Attributes["silver"].Value);
                    if (goldGiven > 0)
                    {
                        m_DBMgr.m_PlayerDB.F_setPlayerGold(goldGiven);
                        break;
                    }
                }
            }
        }

        // After a Treasure guide battle the server is told the guide step is done; the reply only
        // reaches GuideNotify.
        if (curScene == SceneType.TreasureGuide)
        {
            CustomDelegate.ReqAsyncDelegate e_responeseDelegate = GuideNotify;
            m_NetMgr.F_SendGameRequestAsync("NEW_PLAYER_GUIDE_TREASURE", e_responeseDelegate, null, false, 0, true);
        }
    }

    private void GuideNotify(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Only logs the reply; nothing is parsed from it.
        Debug.LogWarning("NEW_PLAYER_GUIDE_TREASURE");
    }

    private void OnPVPPermissionResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument e_responeseXML = new XmlDocument();
        e_responeseXML.LoadXml(XML);
        XmlNodeList nodes = e_responeseXML.SelectNodes("Data/info");
        UnityEngine.Debug.Log("********ParserPVPPermission**********");

        if (nodes.Count > 0)
        {
            foreach (XmlNode node in nodes)
            {
                //被攻击次数达到3次
                m_DBMgr.m_FightingDB.m_IsLimiteHitOpeTopNum = int.Parse(node.Attributes["beAttackCount"].Value) >= 3 ? true : false;
            }
        }
        // Cleared after parsing, unlike the result handler, which clears it before.
        responseDelegate = null;
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
}
