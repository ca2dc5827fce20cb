/*
 * Runs a two-team auto-battle on a 5x8 grid of prefab units. Init sets up the shared services,
 * both path maps and the tile grid once, then Reset clears any earlier battle; InitFightRanks
 * spawns and wires both sides. Update waits until no unit is still in formation movement, then the
 * start-word effect, the friend card and, for a boss battle, the boss entrance lead to StartFight,
 * which runs BattleUpdata on its own thread under a Monitor lock on this. Units report deaths
 * through DeadCallFun, which brings in alternates, spawns a held boss, rolls drops and ends the
 * battle, and AddGold and AddCard count down pending drop animations.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class BattleManager : MonoBehaviour {

    private DBManager script_DBManager;
    private GameSoundManager m_SoundMgr;
    private ControlManager m_ControlManager;
    /// <summary>
    /// Path map for team 0; each unit receives its own side's map first and the enemy's second.
    /// </summary>
    private MyManager.FindPathManager nMyFindPathManager;
    private MyManager.FindPathManager nOpponentFindPathManager;


    /// <summary>
    /// Live unit lists, set to null once a side is finished; AddGold, AddCard, Update and
    /// BattleUpdata all treat a null list as "side finished".
    /// </summary>
    private List<MonstObjStruct> nOpponentList;
    private List<MonstObjStruct> nMyList;

    /// <summary>
    /// Reference wrapper, so a unit can be found and removed from a list by identity in
    /// DeadCallFun.
    /// </summary>
    public class MonstObjStruct
    {
        public MonstObject nObj;
    }

    private CustomDelegate.DeadCallFun_Delegate nDeadCallFun_Delegate;

    /// <summary>
    /// True while the fight is running; the BattleUpdata thread loops on it, and Update stops
    /// polling for formation once it is set.
    /// </summary>
    private bool isStartBattle = false;


    /// <summary>
    /// Guards the one-time setup in Init so repeated Init calls only reload config and Reset.
    /// </summary>
    private bool isStart = false;


    public GameObject BattleMonstListParent;

    public bool IsPvp = false;

    public enum BattleType
    {
        PVE_TYPE = 0,
        PVP_TYPE,
        MAX_TYPE
    }

    /// <summary>
    /// Never changed here; IsPvp is what selects PvP behaviour.
    /// </summary>
    private BattleType nBattleType = BattleType.MAX_TYPE;



    //----------------------------------------------------------------
    public struct SoldierInfo
    {
        public int cardid;
        public int hp;
        public int atk;
        public int atkdis;
        public int def;
        public int lv;
        public int key;
        public int moveSpeed;
        public int atkMax;
        public int defMax;
        public float atktime;

        public int nAtk_anger;
        public int  nDef_anger;
        public int nAnger_limit;
        public  List<int> nSkillIdList;
    }

   
    /// <summary>
    /// Reserve units, consumed from index 0 as units on the matching side die; set to null once
    /// empty.
    /// </summary>
    private List<SoldierInfo> nMyAlternateList;
    private List<SoldierInfo> nOpponentAlternateList;

    /// <summary>
    /// A boss held back until the opponent list first empties, or until InitFightRanks finds no
    /// opponents; null once spawned.
    /// </summary>
    private SoldierInfo? nBossSoldierInfo;

    private bool nisBossBattle = false;
    private MonstObject nBossObj = null;



    //--------------------------------------------------------------------------------
    public struct TileObject
    {
        public int TeamId;
        public string ObjName;
        public MonstObject nObj;
        public TextMesh objtext;
    }
    /// <summary>
    /// Grid of 5 columns by 8 rows recording which unit occupies each tile; written through
    /// SetTileObj and read through GetTileObj.
    /// </summary>
    private TileObject[,] nMapTileObject;
    //-------------------------------------------------------------------
    private int nDropAnimNum = 0;

    private StoryObstacleConfigDB.ChildObstacleConfigBasic n_ChildObstacleConfigBasic;
   
    private int nCardNum = 0;
    private int nCardBossNum = 0;
    private int nGoldNum = 0;


    /// <summary>
    /// Starting totals per side (live plus alternates, plus one for a pending boss), shown as the
    /// denominators in the survivor label.
    /// </summary>
    private int nMyNum = 0;
    private int nOppNum = 0;

    /// <summary>
    /// Set by StopBattle so Update will not begin a new fight after an external stop.
    /// </summary>
    private bool isStop = false;
    /// <summary>
    /// Kept so BossApperAnimEffEndCall can tell whether the fight thread is already running.
    /// </summary>
    private Thread nBattleThread = null;
    public BattleManager()
    {
       
    }
    //======================================================================================
    private void AddCardAnim(int _CardId, DropGoldAnim.DropType _type, Transform _trs)
    {
        Debug.Log("dropCardID___:" + _CardId);
        GameObject tGoldAnim = (GameObject)Instantiate(Resources.Load("GuanqiaOhter/DropTypeAnim"));
        tGoldAnim.transform.parent = BattleMonstListParent.transform;
        tGoldAnim.transform.localPosition = _trs.localPosition;
        // Gold and card drops share one prefab and differ only in this scale.
        if (_type == DropGoldAnim.DropType.gold)
            tGoldAnim.transform.localScale = new Vector3(62f, 63f, 1f);
        else
            tGoldAnim.transform.localScale = new Vector3(80f, 105f, 1f);
        DropGoldAnim tDropGoldAnim = tGoldAnim.GetComponent<DropGoldAnim>();
        tDropGoldAnim.SetCallValue(_CardId);
        tDropGoldAnim.SetType(_type);
        tDropGoldAnim.SetBattleManager(this);
        
        tGoldAnim.SetActive(true);
        nDropAnimNum++;
        // The sound plays only when the sound setting is on; the same check guards the boss
        // entrance sound.
        if (script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound))
        {
            m_SoundMgr.F_playSoundByName(tGoldAnim, "Sound/Effect/zhandou/Gold", false);
        }
    }

    public int GetGoldNum()
    {
        return nGoldNum;
    }
    public int GetCardNum()
    {
        return nCardNum;
    }
    public int GetCardNumByBoss()
    {
        return nCardBossNum;
    }
    /// <summary>
    /// Team 0 maps to the player's list; any other id maps to the opponent list, and either may be
    /// null.
    /// </summary>
    public List<MonstObjStruct> GetMObjListByTeamid(int _teamid)
    {
        if (_teamid == 0)
        {
            return nMyList;
        }
        else
        {
            return nOpponentList;
        }
    }
    /// <summary>
    /// Counts off one pending drop. If the opponent list has already been nulled because the side
    /// was cleared, the last drop to report triggers the win.
    /// </summary>
    public void AddGold(int _value)
    {
        nGoldNum += _value;
        BattleUI.getInstance().ShowCoinCountLabel(nGoldNum);
        nDropAnimNum--;
        if (nOpponentList == null && nDropAnimNum == 0)
        {
            BattlefinishFun(0);
        }
    }

    /// <summary>
    /// Only a value of 1 (normal drops) adds to nCardNum. Boss drops pass 2 and are counted in
    /// nCardBossNum when they are rolled, so the label shows the sum of both.
    /// </summary>
    public void AddCard(int _value)
    {
        if (_value == 1)
        {
            nCardNum++;
        }
        BattleUI.getInstance().ShowItemCountLabel(nCardNum + nCardBossNum);
        nDropAnimNum--;
        if (nOpponentList == null && nDropAnimNum == 0)
        {
            BattlefinishFun(0);

        }
    }

    /// <summary>
    /// Death handler given to every unit. It takes the same lock as BattleUpdata and Reset, so
    /// lists are not changed while the fight thread iterates them. A unit found in neither list,
    /// for example on a second report, changes no list but still refreshes the label and re-checks
    /// the end conditions.
    /// </summary>
    private void DeadCallFun(MonstObjStruct _obj)
    {
        Monitor.Enter(this);
        if (nOpponentList!= null && nOpponentList.Contains(_obj))
        {
            nOpponentList.Remove(_obj);
            // A replacement from the reserve joins on the same side at once, so the side only
            // empties when both its live and reserve units are gone.
            if (nOpponentAlternateList != null && nOpponentAlternateList.Count > 0)
            {
                AddAlternate(nOpponentList, nOpponentAlternateList[0], 1);
                nOpponentAlternateList.RemoveAt(0);
                if (nOpponentAlternateList.Count == 0)
                {
                    nOpponentAlternateList.Clear();
                    nOpponentAlternateList = null;
                }
            }
            // Drops are rolled only in PvE, using the current obstacle config loaded in Init.
            if (!IsPvp)
            {
                if (_obj.nObj.isBoss())
                {
                    // tDrop is 0..99, and both branches give the same drop, so the chance is
                    // list[1] + list[3] percent. With 20 and 10, values 0..19 take the first
                    // branch, 20..29 take the second, and 30..99 give no card.
                    int tDrop = UnityEngine.Random.Range(0, 100);
                    if (tDrop < n_ChildObstacleConfigBasic.m_dropbossCardList[1])
                    {
                        AddCardAnim(2, DropGoldAnim.DropType.card, _obj.nObj.transform);
                        nCardBossNum++;
                    }
                    else if (tDrop < n_ChildObstacleConfigBasic.m_dropbossCardList[3] + n_ChildObstacleConfigBasic.m_dropbossCardList[1])
                    {
                        AddCardAnim(2, DropGoldAnim.DropType.card, _obj.nObj.transform);
                        nCardBossNum++;
                    }
                }
                else
                {
                    int tDrop = UnityEngine.Random.Range(0, 100);
                    if (tDrop < n_ChildObstacleConfigBasic.m_dropCardList[1])
                    {
                        AddCardAnim(1, DropGoldAnim.DropType.card, _obj.nObj.transform);
                    }
                    else if (tDrop < n_ChildObstacleConfigBasic.m_dropCardList[3] + n_ChildObstacleConfigBasic.m_dropCardList[1])
                    {
                        AddCardAnim(1, DropGoldAnim.DropType.card, _obj.nObj.transform);
                    }
                }

                // Every PvE kill also spawns a gold drop, whose value comes from the config's
                // dropGold.
                AddCardAnim(n_ChildObstacleConfigBasic.dropGold, DropGoldAnim.DropType.gold, _obj.nObj.transform);
            }
        }
        if (nMyList!= null && nMyList.Contains(_obj))
        {
            nMyList.Remove(_obj);
            if (nMyAlternateList != null && nMyAlternateList.Count > 0)
            {
                AddAlternate(nMyList, nMyAlternateList[0], 0);
                nMyAlternateList.RemoveAt(0);
                if (nMyAlternateList.Count == 0)
                {
                    nMyAlternateList.Clear();
                    nMyAlternateList = null;
                }
            }
        }
        // The survivor label is refreshed only while both sides are still live. A not-yet-spawned
        // boss counts as one opponent.
        if (nMyList != null && nOpponentList != null)
        {
            int tmynum = 0;
            if (nMyList != null)
                tmynum = nMyList.Count;
            if (nMyAlternateList != null)
                tmynum += nMyAlternateList.Count;

            int topnum = 0;
            if (nOpponentList != null)
                topnum = nOpponentList.Count;
            if (nOpponentAlternateList != null)
                topnum += nOpponentAlternateList.Count;
            if (nBossSoldierInfo != null)
                topnum += 1;
            BattleUI.getInstance().ShowFormationSurviveCountLabel(tmynum, nMyNum, topnum, nOppNum);
        }

        // The player side checks first: losing every unit reports 1 (loss) even if the opponent
        // side also emptied in the same call.
        if (nMyList != null && nMyList.Count == 0)
        {
            nMyList.Clear();
            nMyList = null;
            BattlefinishFun(1);
        }
        else if (nOpponentList != null && nOpponentList.Count == 0)
        {
            Debug.LogError("nOpponentList.Count__:" + nOpponentList.Count);
            // The first time the opponent side empties with a boss held back, the boss is spawned
            // instead of ending the battle.
            if (nBossSoldierInfo != null)
            {
                AddBossObj();
                nBossSoldierInfo = null;
            }
            else
            {
                nOpponentList.Clear();
                nOpponentList = null;
                // While drops are still animating, the win is left to the last AddGold or AddCard
                // call, which sees nOpponentList as null.
                if (nDropAnimNum == 0)
                {
                    BattlefinishFun(0);
                }
            }
        }
        Monitor.Exit(this);
    }
    /// <summary>
    /// Builds the boss unit on the opponent team at a fixed position with a larger collider. It
    /// stays inactive until BossApperAnimEffEndCall shows it. If the fight is already running, the
    /// entrance effect starts now; otherwise it starts later from OnFriendInfo through BoosStart.
    /// </summary>
    private void AddBossObj()
    {
        nisBossBattle = true;
        GameObject hGameObject = (GameObject)Instantiate(Resources.Load("Guanqia/MonstObject"));
        hGameObject.transform.parent = BattleMonstListParent.transform;
        hGameObject.transform.localPosition = new Vector3(240f, 960f, 0f);
        hGameObject.transform.localScale = new Vector3(1, 1, 1);
        hGameObject.SetActive(false);
        MonstObject tMonstObject = hGameObject.GetComponent<MonstObject>();
        tMonstObject.SetCardId(
            nBossSoldierInfo.Value.cardid,
            nBossSoldierInfo.Value.atk,
            nBossSoldierInfo.Value.atkdis,
            nBossSoldierInfo.Value.def,
            nBossSoldierInfo.Value.hp,
            nBossSoldierInfo.Value.lv,
            nBossSoldierInfo.Value.key,
            nBossSoldierInfo.Value.moveSpeed,
            nBossSoldierInfo.Value.atkMax,
            nBossSoldierInfo.Value.defMax,
            nBossSoldierInfo.Value.atktime
            );
        tMonstObject.SetSkillInfo(
            nBossSoldierInfo.Value.nAtk_anger,
            nBossSoldierInfo.Value.nDef_anger,
            nBossSoldierInfo.Value.nAnger_limit,
            nBossSoldierInfo.Value.nSkillIdList);
        tMonstObject.GetComponent<SphereCollider>().radius = 175;
        tMonstObject.SetIsBoss(true);
        tMonstObject.SetTargetPos(new Vector3(320f, 660f, 0f));
        MonstObjStruct tMonstObjStruct = new MonstObjStruct();
        tMonstObjStruct.nObj = tMonstObject;
        tMonstObjStruct.nObj.SetTargetList(nMyList);
        tMonstObjStruct.nObj.SetTeamId(1);
        tMonstObjStruct.nObj.SetDeadCallDelegate(nDeadCallFun_Delegate);
        // The name uses the count before the boss is added.
        hGameObject.name = "blue team_" + nOpponentList.Count;
        tMonstObjStruct.nObj.SetFindPathManager(nOpponentFindPathManager, nMyFindPathManager);
        tMonstObjStruct.nObj.SetBattleManager(this);
        tMonstObjStruct.nObj.SetMonstObjStruct(tMonstObjStruct);
        nOpponentList.Add(tMonstObjStruct);
        nBossObj = tMonstObject;
        if (isStartBattle)
        {
            BossApperAnimEff();
        }
        // Clearing the held info here stops the boss from being spawned twice or counted again in
        // the survivor totals.
        nBossSoldierInfo = null;
    }

    //--------------------------------------------------------------------------------
    private void BossApperAnimEff()
    {
        BattleUI.getInstance().ShowBossAssaultEffect(BossApperAnimEffEndCall);
    }

    /// <summary>
    /// Activates the boss after its entrance effect. The fight starts here only when no fight
    /// thread is alive, which covers a boss battle that opens with the boss. A boss that spawns
    /// mid-fight joins the thread that is already running.
    /// </summary>
    private void BossApperAnimEffEndCall()
    {
        if (nBossObj != null)
        {
            nBossObj.gameObject.SetActive(true);
        }
        if (script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound))
        {
            m_SoundMgr.F_playSoundByName(nBossObj.gameObject, "Sound/Effect/Boss/Boss(Come)", false);
        }
        if (IsBossBattle() && (nBattleThread == null || !nBattleThread.IsAlive))
        {
            StartFight();
        }
    }

    //---------------------------------------------------------------------
    public bool IsBossBattle()
    {
        return nisBossBattle;
    }

    public MonstObject GetBossObj()
    {
        return nBossObj;
    }
    //--------------------------------------------------------------------
    public void StopBattle()
    {
        isStartBattle = false;
        isStop = true;
        if (nMyList != null)
        {
            foreach (MonstObjStruct Obj in nMyList)
            {
                if (Obj != null && Obj.nObj != null)
                {
                    Obj.nObj.StopBattleObj();
                }
            }
        }
        if (nOpponentList != null)
        {
            foreach (MonstObjStruct Obj in nOpponentList)
            {
                if (Obj != null && Obj.nObj != null)
                {
                    Obj.nObj.StopBattleObj();
                }
            }
        }
    }
    //--------------------------------------------------------
    /// <summary>
    /// 添加后备队列的随机士兵
    /// </summary>
    private void AddAlternate(List<MonstObjStruct> _list, SoldierInfo _info, int _teamid)
    {
        GameObject hGameObject = (GameObject)Instantiate(Resources.Load("Guanqia/MonstObject"));
        hGameObject.transform.parent = BattleMonstListParent.transform;
        hGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        hGameObject.SetActive(true);
        MonstObject tMonstObject = hGameObject.GetComponent<MonstObject>();
        tMonstObject.SetCardId(
            _info.cardid,
            _info.atk,
            _info.atkdis,
            _info.def,
            _info.hp,
            _info.lv,
            _info.key,
            _info.moveSpeed,
            _info.atkMax,
            _info.defMax,
            _info.atktime
            );
        tMonstObject.SetSkillInfo(
            _info.nAtk_anger,
            _info.nDef_anger,
            _info.nAnger_limit,
            _info.nSkillIdList);
        MonstObjStruct tMonstObjStruct = new MonstObjStruct();
        tMonstObjStruct.nObj = tMonstObject;
        tMonstObjStruct.nObj.SetTeamId(_teamid);
        tMonstObjStruct.nObj.SetDeadCallDelegate(nDeadCallFun_Delegate);
        int tRandomPos = GetRandomNull(_teamid);
        if (_teamid == 0)
        {
            hGameObject.name = "red team_" + _list.Count;
            tMonstObjStruct.nObj.SetFindPathManager(nMyFindPathManager, nOpponentFindPathManager);
            tMonstObjStruct.nObj.SetTargetList(nOpponentList);
            // Same formula as InitFightRanks: for tRandomPos 7 it gives column 2 and row 1, so x
            // is 320. It starts at y -180 and targets y 180; opponents use y 1140 and target y
            // 900.
            hGameObject.transform.localPosition = new Vector3(80 + 120 * (tRandomPos % 5), 180 - tRandomPos / 5 * 120 - 240, 0f);
            tMonstObject.SetTargetPos(new Vector3(80 + 120 * (tRandomPos % 5), 180 - tRandomPos / 5 * 120 + 120, 0f));
        }
        else
        {
            hGameObject.name = "blue team_" + _list.Count;
            tMonstObjStruct.nObj.SetFindPathManager(nOpponentFindPathManager, nMyFindPathManager);
            tMonstObjStruct.nObj.SetTargetList(nMyList);
            hGameObject.transform.localPosition = new Vector3(80 + 120 * (tRandomPos % 5), 1020 + tRandomPos / 5 * 120, 0f);
            tMonstObject.SetTargetPos(new Vector3(80 + 120 * (tRandomPos % 5), 780 + tRandomPos / 5 * 120, 0f));
        }
        tMonstObjStruct.nObj.SetBattleManager(this);
        tMonstObjStruct.nObj.SetMonstObjStruct(tMonstObjStruct);
        _list.Add(tMonstObjStruct);
    }

    /// <summary>
    /// Draws cells 0..9, which are 5 columns by 2 rows, until the bar map returns 1 for the cell.
    /// For team 1 the row is mirrored to 7 or 6, the far end of the 8-row map. There is no retry
    /// limit.
    /// </summary>
    private int GetRandomNull(int _teamid)
    {
        while (true)
        {
            int tRandomPos = UnityEngine.Random.Range(0, 10);
            if (_teamid == 0)
            {
                int tCol = tRandomPos % 5;
                int tRow = tRandomPos / 5;
                if (nMyFindPathManager.GetBar(tCol, tRow) == 1)
                {
                    return tRandomPos;
                }
            }
            else
            {
                int tCol = tRandomPos % 5;
                int tRow = 7 - tRandomPos / 5;
                if (nMyFindPathManager.GetBar(tCol, tRow) == 1)
                {
                    return tRandomPos;
                }
            }
        }

    }
    //--------------------------------------------------------------------------
    private void BattlefinishFun(int _Value)
    {

        DelayAction tDelayAction = DelayAction.create(1f, this.gameObject, ShowResultUI, true);
        tDelayAction.createMessage(_Value);
        if (IsPvp)
        {
            if (m_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Paihanbang)
            {
                string tSql= "user_action?type=send&start_action_type=" + 217 + "&start_times=" + 1;

                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
            else if(m_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Taofa)
            {
                string tSql = "user_action?type=send&start_action_type=" + 204 + "&start_times=" + 1;

                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
            else if (m_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Duobao)
            {
                string tSql = "user_action?type=send&start_action_type=" + 206 + "&start_times=" + 1;

                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
        }
        else
        {
            string tSql = "user_action?type=send&start_action_type=" + 202 + "&start_times=" + 1;

            GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
        }
        
    }
    /// <summary>
    /// Reads back the value stored by createMessage. Clearing isStartBattle also makes the fight
    /// thread's loop exit.
    /// </summary>
    private void ShowResultUI(DelayAction d)
    {
        int _Value = d.getInt32();
        if (_Value == 0)
        {
            BattleUI.getInstance().ShowWinResultUI();
            Debug.Log("战斗胜利");
        }
        else
        {
            BattleUI.getInstance().ShowFullKilledWordEffect();
            Debug.Log("战斗失败");
        }
        isStartBattle = false;
    }
    //------------------------------------------------------------------
    void Update()
    {

        if (isStartBattle == false && isStop == false)
        {
            // Nothing is polled until InitFightRanks has created both lists.
            if (nOpponentList == null || nMyList == null)
            {
                return;
            }
            bool tIsNumMove = false;
            if (nMyList != null)
            {
                foreach (MonstObjStruct tMonstObjStruct in nMyList)
                {
                    if (tMonstObjStruct.nObj.isStartEmbattle)
                    {
                        tIsNumMove = true;
                    }
                }
            }

            foreach (MonstObjStruct tMonstObjStruct in nOpponentList)
            {
                if (tMonstObjStruct.nObj.isStartEmbattle && tMonstObjStruct.nObj.isBoss() == false)
                {
                    tIsNumMove = true;
                }
            }

            if (tIsNumMove == false)
            {
                isStartBattle = true;
                Invoke("StartFightEX", 2f);
            }
        }
    }

	/// <summary>
	/// Call before InitFightRanks. The first call looks up the tagged manager objects and builds
	/// the 5x8 path maps and tile grid. Every call reloads the PvE obstacle config and then wipes
	/// the previous battle through Reset.
	/// </summary>
	public void Init(){
		
		if (isStart == false)
		{
            if (nDeadCallFun_Delegate == null)
            {
                nDeadCallFun_Delegate = DeadCallFun;
            }

            if (script_DBManager == null)
            {
                script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
            }
            if (m_SoundMgr == null)
            {
                m_SoundMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
            }

            if (m_ControlManager == null)
            {
                m_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
            }

            //-------------------------------------------------------------------
            nMyFindPathManager = new MyManager.FindPathManager();
            nMyFindPathManager.InitMap(5, 8);
            nOpponentFindPathManager = new MyManager.FindPathManager();
            nOpponentFindPathManager.InitMap(5, 8);
            nMapTileObject = new TileObject[5, 8];
            for (int j = 0; j<8; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    nMapTileObject[i, j] = new TileObject();
                }
            }

            isStart = true;
        }

        if (!IsPvp)
        {
            n_ChildObstacleConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();
        }
		Reset();
	}
    /// <summary>
    /// Holds the battle lock while destroying every spawned unit and clearing lists, tiles, path
    /// maps, boss state and drop counters. That way the fight thread cannot walk a list that is
    /// being torn down. The IsEntered check releases the lock only if this thread holds it.
    /// </summary>
    private void Reset()
    {
        Monitor.Enter(this);
        isStartBattle = false;
        isStop = false;
        for (int j = 0; j<8; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                nMapTileObject[i, j].TeamId = -1;
                // The string "null" is the empty-tile marker that SetTileObj tests for.
                nMapTileObject[i, j].ObjName = "null";
                nMapTileObject[i, j].nObj = null;
            }
        }
        //-----------------------------------------------------------------
        if (nMyList != null)
        {
            foreach (MonstObjStruct tMonstObjStruct in nMyList)
            {
                DestroyImmediate(tMonstObjStruct.nObj.gameObject);
            }
            nMyList.Clear();
            nMyList = null;
        }
        if (nOpponentList != null)
        {
            foreach (MonstObjStruct tMonstObjStruct in nOpponentList)
            {
                DestroyImmediate(tMonstObjStruct.nObj.gameObject);
            }
            nOpponentList.Clear();
            nOpponentList = null;
        }
        if (nMyAlternateList != null)
        {
            nMyAlternateList.Clear();
        }
        if (nOpponentAlternateList != null)
        {
            nOpponentAlternateList.Clear();
        }
        nMyAlternateList = null;
        nOpponentAlternateList = null;

        if (nOpponentFindPathManager != null)
        {
            nOpponentFindPathManager.Reset();
        }
        if (nMyFindPathManager != null)
        {
            nMyFindPathManager.Reset();
        }
        nBossSoldierInfo = null;
        nisBossBattle = false;
        nBossObj = null;
        nGoldNum = 0;
        nCardNum = 0;
        nCardBossNum = 0;
        nDropAnimNum = 0;
        if (Monitor.IsEntered(this)) Monitor.Exit(this);
    }
    //---------------------------------------------------------------------
    private void BattleUpdata()
    {

        while (isStartBattle)
        {
            Monitor.Enter(this);
            if (nMyList == null)
            {
                break;
            }
            foreach (MonstObjStruct tMonstObject in nMyList)
            {
                if (tMonstObject == null)
                    continue;
                tMonstObject.nObj.ThreadUpdata();
            }
            if (nOpponentList == null)
            {
                break;
            }
            foreach (MonstObjStruct tMonstObject in nOpponentList)
            {
                if (tMonstObject == null)
                    continue;
                tMonstObject.nObj.ThreadUpdata();
            }
            Monitor.Exit(this);
        }
        if (Monitor.IsEntered(this)) Monitor.Exit(this);
    }
    /// <summary>
    /// Tearing down on disable or quit also clears isStartBattle, which lets the foreground fight
    /// thread finish its loop.
    /// </summary>
    void OnDisable()
    {
        Reset();
    }
    void OnApplicationQuit()
    {
        Reset();
    }
    public void StartFightEX()
    {
        BattleUI.getInstance().ShowBattleStartWordEffect(OnFriendInfo);
    }

    /// <summary>
    /// The friend card is anchored to the last unit in the player list, so that list must not be
    /// empty here. A boss battle passes on to the boss entrance, while a normal battle passes
    /// straight to StartFight.
    /// </summary>
    private void OnFriendInfo()
    {
        if (IsBossBattle())
        {
            BattleUI.getInstance().ShowFriendCard(BoosStart, nMyList[nMyList.Count - 1].nObj.transform);
        }
        else
        {
            BattleUI.getInstance().ShowFriendCard(StartFight, nMyList[nMyList.Count - 1].nObj.transform);
        }
    }
    private void BoosStart()
    {
        BossApperAnimEff();
    }
    //===================================================================
    public void StartFight()
    {
         isStartBattle = true;
        (nBattleThread = new Thread(BattleUpdata) { IsBackground = false }).Start();
        //pvp-用户操作记录
        if (IsPvp)
        {
            if ( m_ControlManager.mGshowBtn_type== UnderBarNew_BtnMgr.showBtn_type.Paihanbang)
            {
                string tSql= "user_action?type=send&start_action_type=" + 216 + "&start_times=" + 1;
                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
            else if (m_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Taofa)
            {
                string tSql = "user_action?type=send&start_action_type=" + 203 + "&start_times=" + 1;

                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
            else if (m_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Duobao)
            {
                string tSql = "user_action?type=send&start_action_type=" + 205 + "&start_times=" + 1;

                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            }
            
        }
        else
        {
            string tSql = "user_action?type=send&start_action_type=" + 201 + "&start_times=" + 1;

            GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(tSql, true);
            

        }
        Debug.LogError("______________________________________002");
        if (IsInvoking("StartFightEX"))
        {
            CancelInvoke("StartFightEX");
        }
    }
    //--------------------------------------------------------------------------------
    public void InitFightRanks(List<SoldierInfo> _mylist, List<SoldierInfo> _opplist, List<SoldierInfo> _myAlternatelist, List<SoldierInfo> _oppAlternatelist)
    {
        nMyList = new List<MonstObjStruct>();
        nOpponentList = new List<MonstObjStruct>();
        for (int tIndex = 0; tIndex < _mylist.Count; tIndex++)
        {
            GameObject hGameObject = (GameObject)Instantiate(Resources.Load("Guanqia/MonstObject"));
            hGameObject.transform.parent = BattleMonstListParent.transform;
            hGameObject.name = "red team_" + tIndex;
            // For tIndex 7 this gives column 2 and row 1, which is x 320 and y -180, with target y
            // 180. Units start 360 below their formation slot.
            hGameObject.transform.localPosition = new Vector3(80 + 120 * (tIndex % 5), 180 - tIndex / 5 * 120 - 240, 0f);
            hGameObject.transform.localScale = new Vector3(1, 1, 1);
            hGameObject.SetActive(true);
            SoldierInfo tSoldierInfo = _mylist[tIndex];
            MonstObject tMonstObject = hGameObject.GetComponent<MonstObject>();
            tMonstObject.SetCardId(
                tSoldierInfo.cardid,
                tSoldierInfo.atk,
                tSoldierInfo.atkdis,
                tSoldierInfo.def,
                tSoldierInfo.hp,
                tSoldierInfo.lv,
                tSoldierInfo.key,
                tSoldierInfo.moveSpeed,
                tSoldierInfo.atkMax,
                tSoldierInfo.defMax,
                tSoldierInfo.atktime
                );
            tMonstObject.SetSkillInfo(
                tSoldierInfo.nAtk_anger,
                tSoldierInfo.nDef_anger,
                tSoldierInfo.nAnger_limit,
                tSoldierInfo.nSkillIdList);
            tMonstObject.SetTargetPos(new Vector3(80 + 120 * (tIndex % 5), 180 - tIndex / 5 * 120 + 120, 0f));
            MonstObjStruct tMonstObjStruct = new MonstObjStruct();
            tMonstObjStruct.nObj = tMonstObject;
            nMyList.Add(tMonstObjStruct);
        }
        if (_opplist != null)
        {
            for (int tIndex = 0; tIndex < _opplist.Count; tIndex++)
            {
                GameObject hGameObject = (GameObject)Instantiate(Resources.Load("Guanqia/MonstObject"));
                hGameObject.transform.parent = BattleMonstListParent.transform;
                hGameObject.name = "green team_" + tIndex;
                // Opponents start 240 above their slot; for tIndex 7, y is 1140 and the target y
                // is 900.
                hGameObject.transform.localPosition = new Vector3(80 + 120 * (tIndex % 5), 1020 + tIndex / 5 * 120, 0f);
                hGameObject.transform.localScale = new Vector3(1, 1, 1);
                hGameObject.SetActive(true);
                SoldierInfo tSoldierInfo = _opplist[tIndex];
                MonstObject tMonstObject = hGameObject.GetComponent<MonstObject>();
                tMonstObject.SetCardId(
                    tSoldierInfo.cardid,
                    tSoldierInfo.atk,
                    tSoldierInfo.atkdis,
                    tSoldierInfo.def,
                    tSoldierInfo.hp,
                    tSoldierInfo.lv,
                    tSoldierInfo.key,
                    tSoldierInfo.moveSpeed,
                    tSoldierInfo.atkMax,
                    tSoldierInfo.defMax,
                    tSoldierInfo.atktime
                    );
                tMonstObject.SetSkillInfo(
                    tSoldierInfo.nAtk_anger,
                    tSoldierInfo.nDef_anger,
                    tSoldierInfo.nAnger_limit,
                    tSoldierInfo.nSkillIdList);
                tMonstObject.SetTargetPos(new Vector3(80 + 120 * (tIndex % 5), 780 + tIndex / 5 * 120, 0f));
                MonstObjStruct tMonstObjStruct = new MonstObjStruct();
                tMonstObjStruct.nObj = tMonstObject;
                nOpponentList.Add(tMonstObjStruct);
            }
        }
        foreach (MonstObjStruct tMonstObjStruct in nMyList)
        {
            tMonstObjStruct.nObj.SetTargetList(nOpponentList);
            tMonstObjStruct.nObj.SetTeamId(0);
            tMonstObjStruct.nObj.SetDeadCallDelegate(nDeadCallFun_Delegate);
            tMonstObjStruct.nObj.SetFindPathManager(nMyFindPathManager, nOpponentFindPathManager);
            tMonstObjStruct.nObj.SetBattleManager(this);
            tMonstObjStruct.nObj.SetMonstObjStruct(tMonstObjStruct);
        }
        foreach (MonstObjStruct tMonstObjStruct in nOpponentList)
        {
            tMonstObjStruct.nObj.SetTargetList(nMyList);
            tMonstObjStruct.nObj.SetTeamId(1);
            tMonstObjStruct.nObj.SetDeadCallDelegate(nDeadCallFun_Delegate);
            tMonstObjStruct.nObj.SetFindPathManager(nOpponentFindPathManager, nMyFindPathManager);
            tMonstObjStruct.nObj.SetBattleManager(this);
            tMonstObjStruct.nObj.SetMonstObjStruct(tMonstObjStruct);
        }
        // The alternate lists are kept by reference, so DeadCallFun removes entries from the
        // caller's own list objects.
        nMyAlternateList = _myAlternatelist;
        nOpponentAlternateList = _oppAlternatelist;
        if (nOpponentList.Count == 0)
        {
            if(nBossSoldierInfo != null)
            {
                AddBossObj();
            }
        }
        if (nMyList != null)
            nMyNum = nMyList.Count;
        if (nMyAlternateList != null)
            nMyNum += nMyAlternateList.Count;

        if (nOpponentList != null)
            nOppNum = nOpponentList.Count;
        if (nOpponentAlternateList != null)
            nOppNum += nOpponentAlternateList.Count;
        if (nBossSoldierInfo != null)
            nOppNum += 1;

        // At this point current and starting totals are equal, so the label opens at full
        // strength.
        int tmynum = 0;
        if (nMyList != null)
            tmynum = nMyList.Count;
        if (nMyAlternateList != null)
            tmynum += nMyAlternateList.Count;

        int topnum = 0;
        if (nOpponentList != null)
            topnum = nOpponentList.Count;
        if (nOpponentAlternateList != null)
            topnum += nOpponentAlternateList.Count;
        if (nBossSoldierInfo != null)
            topnum += 1;
        BattleUI.getInstance().ShowFormationSurviveCountLabel(tmynum, nMyNum, topnum, nOppNum);

        Debug.LogError("______________________________________001");
    }

    public void InitBossInfo(SoldierInfo _bossinfo)
    {
        nBossSoldierInfo = _bossinfo;
    }
    //-------------------------------------------------------------------
    public void SetTileObj(int _tx, int _ty, int _teamid = -1, string _name = "null", MonstObject _obj = null)
    {
        if (nMapTileObject[_tx, _ty].nObj != null && _obj!= nMapTileObject[_tx, _ty].nObj)
        {
            return;
        }
        nMapTileObject[_tx, _ty].TeamId = _teamid;
        nMapTileObject[_tx, _ty].ObjName = _name;
        if (_name == "null")
        {
            nMapTileObject[_tx, _ty].nObj = null;
        }
        else
        {
            nMapTileObject[_tx, _ty].nObj = _obj;
        }
    }
    //-----------------------------------------------------------------------
    public TileObject GetTileObj(int _tx, int _ty)
    {
        return nMapTileObject[_tx, _ty];
    }
}
