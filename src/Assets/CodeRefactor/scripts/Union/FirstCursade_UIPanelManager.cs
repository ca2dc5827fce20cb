/*
 * Runs the crusade tutorial as a numbered step machine. Start caches managers found by tag and
 * enters step One. Each call to F_SetGameGuideStep reports the step to the server, then switches
 * hints, finger and cover animations. Step Four requests battle data, and its network callback
 * only sets a flag that Update later turns into the battle view. OnBattleResult, registered as
 * BattleDB's result callback, sends the result. Its reply sets a second flag that Update turns
 * into the result alert, whose button calls F_SetGameGuideStepNext by name to reach step Six and
 * change scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手讨伐引导界面管理器
/// </summary>
public class FirstCursade_UIPanelManager : BeginnerGuideDataType
{

    /// <summary>
    /// 新手战斗动画
    /// </summary>
    public GameObject n_FightAnimation;

    /// <summary>
    /// 新手战斗壳子
    /// </summary>
    public GameObject n_FirstCursadePanel;

    /// <summary>
    /// Every step's hint, finger, cover and crusade-panel calls go through this component, which
    /// Start takes from n_FirstCursadePanel.
    /// </summary>
    private FirstCursade_PanelManager n_FirstCursade_PanelManager;
    /// <summary>
    /// DBManager
    /// </summary>
    private DBManager n_DBManager;
    /// <summary>
    /// AlertMgr
    /// </summary>
    private AlertMgr n_AlertManager;

    /// <summary>
    /// EventManager
    /// </summary>
    private EventManager n_EventManager;

    /// <summary>
    /// BeginnerGuide_Manager
    /// </summary>
    private BeginnerGuide_Manager n_BeginnerGuide_Manager;
    /// <summary>
    /// DelegateMgr
    /// </summary>
    private DelegateMgr n_DelegateMgr;
    /// <summary>
    /// 文字N
    /// </summary>
    public GameObject n_LableL;
    /// <summary>
    /// 文字N
    /// </summary>
    public GameObject n_LableR;
    /// <summary>
    /// 存放 FirstCrusade情报
    /// </summary>
    Dictionary<string, string> n_FirstCursadeDataDic = new Dictionary<string, string>();



    /// <summary>
    /// 将AppDelegate初始化
    /// </summary>
    private CustomDelegate.AppDelegate n_AppDelegate = null;

    /// <summary>
    /// 表示战斗是否终止
    /// </summary>
    private bool b_NetFinish = false;

    /// <summary>
    /// 是否收到服务器端返回数据
    /// </summary>
    private bool isNotifyRespondent = false;

    /// <summary>
    /// 战斗Panel
    /// </summary>
    private GameObject battleViewInstance;


    /// <summary>
    /// 战斗结果
    /// </summary>
    private BattleUI battleUI;


    /// <summary>
    /// Resolves managers by scene tag. AlertMgr and EventManager share the EventManager-tagged
    /// object, and BeginnerGuide_Manager and DelegateMgr share the NetManager one.
    /// FindGameObjectWithTag returns null for a missing tag, so GetComponent on it throws. Step One
    /// is entered only after the lookups, because it uses n_FirstCursade_PanelManager and
    /// n_DBManager.
    /// </summary>
    void Start()
    {
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_EventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
        n_FirstCursade_PanelManager = n_FirstCursadePanel.GetComponent<FirstCursade_PanelManager>();
        n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();

        n_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();

        F_SetGameGuideStep(BeginnerGuideStep.One);
    }


    /// <summary>
    /// 设置 新手指引步骤
    /// </summary>
    /// <param name="nStep"></param>
    public void F_SetGameGuideStep(BeginnerGuideStep nStep)
    {
        Debug.Log("Step = " + nStep);
        // Each step is reported under the Cursade guide type with its own number; step Six sends
        // -1 instead and also sends log request 106.
        if (nStep != BeginnerGuideStep.Six)
        {
            n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Cursade, (int)nStep);
        }
        else
        {
            n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Cursade, -1);
            CommonTool.SendLogRequest(106);
        }

        #region /** 切换到某一步骤 **/
        switch (nStep)
        {
            case BeginnerGuideStep.One:
                {
                    //点击田地，激活兵种
                    n_FirstCursade_PanelManager.F_SetCrusadeAnim(true);
                    n_FirstCursade_PanelManager.F_ShowTips(true);
                    n_FirstCursade_PanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
                    n_FirstCursade_PanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
                     // Text 440 is a template whose {0} placeholder is replaced by the player's
                     // login name; later steps pass bare text IDs.
                     string str = n_DBManager.F_GetStrById(440).Replace("{0}",n_DBManager.m_LoginDB.F_GetLoginValue().m_strName );
                    n_FirstCursade_PanelManager.F_SetTipsText(str);
                    break;
                }
            case BeginnerGuideStep.Two:
                {
                    n_FirstCursade_PanelManager.F_SetCrusadeAnim(false);
                    n_FirstCursade_PanelManager.F_ResetAniamtoin();
                    n_FirstCursade_PanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
                    n_FirstCursade_PanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
                    n_FirstCursade_PanelManager.F_SetTipsText(441);
                    
                    // SetActiveRecursively turns each label off together with all of its children.
                    n_LableL.SetActiveRecursively(false);
                    n_LableR.SetActiveRecursively(false);
                    break;
                }
            case BeginnerGuideStep.Three:
                {
                    /*指尖动画3*/
                    n_FirstCursade_PanelManager.F_ResetAniamtoin();
                    n_FirstCursade_PanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation3);
                    n_FirstCursade_PanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);
                    n_FirstCursade_PanelManager.F_SetTipsText(442);
                    n_FirstCursade_PanelManager.F_ShowCrusadePanel(true);
                    break;
                }
            case BeginnerGuideStep.Four:
                {
                    n_FirstCursade_PanelManager.F_ResetAniamtoin();
                    // Step Four hides the crusade panel and the tips before the battle is built.
                    n_FirstCursade_PanelManager.F_ShowCrusadePanel(false);
                    n_FirstCursade_PanelManager.F_ShowTips(false);

                    // DBManager is looked up again if still null, so this step does not rely on
                    // Start having resolved it.
                    if (n_DBManager == null)
                    {
                        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                    }
                    // RequestBattle only starts the request; the battle view appears after
                    // F_NetFinish has fired and Update has run.
                    RequestBattle(n_DBManager);
                    break;
                }
            case BeginnerGuideStep.Five:
                {
                    n_FirstCursade_PanelManager.F_ResetAniamtoin();
                    /*指尖动画4*/
                    n_FirstCursade_PanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation4);
                    n_FirstCursade_PanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation4);
                    n_FirstCursade_PanelManager.F_SetTipsText(443);
                    n_FirstCursade_PanelManager.F_ShowTips(true);

                    break;
                }
            case BeginnerGuideStep.Six:
                {
                    n_FirstCursade_PanelManager.F_ResetAniamtoin();

                    // Step Six raises Task_Action with 3 and marks the crusade as finished in the
                    // login data, both before the scene switch.
                    n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action, 3, null);
                    n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.CrusadeFinishStatus, true);

                    n_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Taofa);
                    break;
                }
            case BeginnerGuideStep.Seven:
                {
                    break;
                }
        }
        #endregion
    }
    /// <summary>
    /// 战斗结束
    /// </summary>
    private void OnBattleResult()
    {
        // Points n_AppDelegate at OnResultNotifyResponse, so the reply to the Result request
        // raises isNotifyRespondent for Update.
        DBManager tmp_DataManager = n_DBManager;

        n_AppDelegate = OnResultNotifyResponse;

        // Crusade scenes send "0" as the last argument, and other scenes send the selected shatter
        // ID. RequestBattle sets CrusadeGuide, so the first branch is taken unless curScene
        // changed meanwhile.
        if ((tmp_DataManager.m_BattleDB.curScene == BattleDB.SceneType.Crusade) || (tmp_DataManager.m_BattleDB.curScene == BattleDB.SceneType.CrusadeGuide))
        {
            tmp_DataManager.m_BattleDB.SendRequestAsync(BattleDB.RequestType.Result, n_AppDelegate, tmp_DataManager.m_FightingDB.OpponentAccount, "0");
        }
        else
        {
            tmp_DataManager.m_BattleDB.SendRequestAsync(BattleDB.RequestType.Result, n_AppDelegate, tmp_DataManager.m_FightingDB.OpponentAccount, tmp_DataManager.m_FightingDB.nSelect_ShatterId.ToString());
        }

        // The treasure guide needs a BeginnerGuideGroupTreasure in the scene. Its talk box keeps x
        // and y and gets z 620.
        if (tmp_DataManager.m_BattleDB.curScene == BattleDB.SceneType.TreasureGuide)
        {
            BeginnerGuideGroupTreasure tmp = FindObjectOfType(typeof(BeginnerGuideGroupTreasure)) as BeginnerGuideGroupTreasure;
            tmp.talkBox.transform.localPosition = new Vector3(tmp.talkBox.transform.localPosition.x,
                                                  tmp.talkBox.transform.localPosition.y, 620f);
        }

        //销毁panel
        if (battleUI != null)
        {
            // Only the BattleUI overlay is destroyed here; the battle panel itself is removed
            // later in ShowResultAlert.
            GameObject.Destroy(battleUI.gameObject);
        }
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
    }
    /// <summary>
    /// Runs when the Result request answers. It only sets the flag and clears the shared delegate,
    /// leaving the alert to Update.
    /// </summary>
    private void OnResultNotifyResponse()
    {
        isNotifyRespondent = true;
        n_AppDelegate = null;
    }
    
    #region /**  操作发包 **/
    /// <summary>
    /// 操作发包  
    /// </summary>
    /// <param name="dataMgr"></param>
    private void RequestBattle( DBManager dataMgr)
    {
        // Prepares BattleDB before any data is requested: hit limit off, scene CrusadeGuide, and
        // OnBattleResult as the result callback, replacing any earlier one.
        dataMgr.m_FightingDB.m_IsLimiteHitOpeTopNum = false;

        {
            dataMgr.m_BattleDB.curScene = BattleDB.SceneType.CrusadeGuide;
            if (dataMgr.m_BattleDB.onResultCallBack != null)
            {
                dataMgr.m_BattleDB.onResultCallBack = null;
            }
            dataMgr.m_BattleDB.onResultCallBack = OnBattleResult;
        }

       // Own player data is initialised before the enemy request, which uses the opponent account
       // from FightingDB.
       dataMgr.m_BattleDB.InitMyPlayerData();

        // n_AppDelegate holds whichever network callback is pending: F_NetFinish here, and
        // OnResultNotifyResponse once OnBattleResult runs. Each callback clears it when it fires.
        n_AppDelegate = F_NetFinish;

        dataMgr.m_BattleDB.InitMyEnemyData("PVP",
                                            dataMgr.m_FightingDB.OpponentAccount,
                                            n_AppDelegate, string.Empty);
    }

    /// <summary>
    /// 通信完成回调函数
    /// </summary>
    private void F_NetFinish()
    {
        // Sets the flag only; building the battle view is left to Update.
        b_NetFinish = true;
        Debug.Log("b_NetFinish__________");
        n_AppDelegate = null;
    }
    #endregion


    void Update()
    {

        // Each flag is cleared before its handler runs, so one raised flag yields one battle view
        // or one alert. If both are set in the same frame, the battle view is built first.
        if (b_NetFinish)
        {
            b_NetFinish = false;
            OnCreateBattleView();
        }

        if (isNotifyRespondent)
        {
            isNotifyRespondent = false;
            ShowResultAlert();
        }
    }
    /// <summary>
    /// 显示战斗结果
    /// </summary>
    private void ShowResultAlert()
    {
        // Step Five is entered, then the result alert is shown. The alert gets this object and the
        // method name F_SetGameGuideStepNext, so renaming that method stops the move to step Six.
        F_SetGameGuideStep(BeginnerGuideStep.Five);
        n_AlertManager.F_ShowAlert(Resources.Load("BattleView/BattleUI/PVPBattleResult") as GameObject, string.Empty, this.gameObject, "F_SetGameGuideStepNext", string.Empty);
        //销毁panel
        if (battleViewInstance != null)
        {
            // Removes the battle panel created in OnCreateBattleView.
            DestroyObject(battleViewInstance);
        }
    }

    /// <summary>
    /// 设置 新手指引步骤
    /// </summary>
    public void F_SetGameGuideStepNext()
    {
        // Called by name from the result alert to enter step Six.
        F_SetGameGuideStep(BeginnerGuideStep.Six);
    }

    /// <summary>
    /// 获得新手引导中战斗数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> F_GetFirstCursadeDataDic()
    {
        // Returns the dictionary itself, not a copy, so callers share its contents with this
        // object.
        return n_FirstCursadeDataDic;
    }


    /// <summary>
    ///  得到战斗数据
    /// </summary>
    private void OnCreateBattleView()
    {
        // Runs from Update after the enemy-data request has completed. It shows the battle panel
        // as an alert and overlays a BattleUI under the alert camera. It then feeds both sides
        // from BattleDB to the panel's BattleManager.
        DBManager tmp_DBManager = n_DBManager;

        #region /**  创建 战斗场景 Panel  **/
        battleViewInstance = n_AlertManager.F_ShowAlertWithReturn(Resources.Load("AllPrefab/Battle/BattlePanel") as GameObject, string.Empty, null , string.Empty);
        #endregion

        #region /**  战斗 **/
        Dictionary<int, BattleDB.Battler> myPlayerRow = tmp_DBManager.m_BattleDB.myPlayerData;
        Dictionary<int, BattleDB.Battler> myEnemyRow = tmp_DBManager.m_BattleDB.myEnemyData;

		battleUI = InstantiateTool.InstantiateByPrefab(Resources.Load("BattleView/BattleUIPanel"),
	                                               n_AlertManager.AlertCamera.transform, 
	                                               Vector3.one, 
	                                               new Vector3(0,0,-160), 
	                                               false).GetComponent<BattleUI>();
		
        battleUI.playerCloud.transform.parent.localPosition=new Vector3(0, 0, 8);

        // Survivor counts start full: on each side, current and total are both the number of
        // entries.
        battleUI.ShowFormationSurviveCountLabel(myPlayerRow.Count, myPlayerRow.Count, myEnemyRow.Count, myEnemyRow.Count);

        battleUI.ShowBattleSurplusSecond(null);

        // Init runs before InitFightRanks below.
        battleViewInstance.GetComponent<BattleManager>().Init();

        List<BattleManager.SoldierInfo> tmp_MyPlayerList_1 = new List<BattleManager.SoldierInfo>();
        List<BattleManager.SoldierInfo> tmp_MyPlayerList_2 = new List<BattleManager.SoldierInfo>();
        // Each Battler is copied field by field, and its skill IDs go into a new list. Keys 0 to 9
        // go to the first rank and keys 10 and up to the second. For example, key 3 lands in list
        // 1, key 12 in list 2, and key -1 in neither.
        foreach (KeyValuePair<int, BattleDB.Battler> tmp_KV in myPlayerRow)
        {
            BattleManager.SoldierInfo _info = new BattleManager.SoldierInfo();
            _info.cardid = tmp_KV.Value.cardId;
            _info.atk = tmp_KV.Value.minAttack;
            _info.atkMax = tmp_KV.Value.maxAttack;
            _info.atkdis = tmp_KV.Value.attackRange;
            _info.atktime = tmp_KV.Value.attackInterval;
            Debug.LogError("_info.atktime____:" + _info.atktime);
            _info.def = tmp_KV.Value.minDefense;
            _info.defMax = tmp_KV.Value.maxDefense;
            _info.hp = tmp_KV.Value.hpMax;
            _info.lv = tmp_KV.Value.level;
            _info.key = tmp_KV.Value.index;
            // The cast drops any fraction, so 2.7 becomes 2.
            _info.moveSpeed = (int)tmp_KV.Value.moveSpeed;
            _info.nAtk_anger = tmp_KV.Value.attackAnger;
            _info.nDef_anger = tmp_KV.Value.defenseAnger;
            _info.nAnger_limit = tmp_KV.Value.angerMax;
            _info.nSkillIdList = new List<int>(tmp_KV.Value.skillID);
            if (tmp_KV.Key <= 9 && tmp_KV.Key >= 0)
            {
                tmp_MyPlayerList_1.Add(_info);
            }
            else if (tmp_KV.Key >= 0)
            {
                tmp_MyPlayerList_2.Add(_info);
            }
        }

        List<BattleManager.SoldierInfo> tmp_MyEnemyList_1 = new List<BattleManager.SoldierInfo>();
        List<BattleManager.SoldierInfo> tmp_MyEnemyList_2 = new List<BattleManager.SoldierInfo>();
        // Enemies use the same mapping and the same key split as the player side.
        foreach (KeyValuePair<int, BattleDB.Battler> tmp_KV in myEnemyRow)
        {
            BattleManager.SoldierInfo _info = new BattleManager.SoldierInfo();
            _info.cardid = tmp_KV.Value.cardId;
            _info.atk = tmp_KV.Value.minAttack;
            _info.atkMax = tmp_KV.Value.maxAttack;
            _info.atkdis = tmp_KV.Value.attackRange;
            _info.atktime = tmp_KV.Value.attackInterval;
            Debug.LogError("_info.atktime666____:" + _info.atktime);
            _info.def = tmp_KV.Value.minDefense;
            _info.defMax = tmp_KV.Value.maxDefense;
            _info.hp = tmp_KV.Value.hpMax;
            Debug.Log("_info.atktime = " + _info.atktime);
            _info.lv = tmp_KV.Value.level;
            _info.key = tmp_KV.Value.index;
            _info.moveSpeed = (int)tmp_KV.Value.moveSpeed;
            _info.nAtk_anger = tmp_KV.Value.attackAnger;
            _info.nDef_anger = tmp_KV.Value.defenseAnger;
            _info.nAnger_limit = tmp_KV.Value.angerMax;
            _info.nSkillIdList = new List<int>(tmp_KV.Value.skillID);
            if (tmp_KV.Key <= 9 && tmp_KV.Key >= 0)
            {
                tmp_MyEnemyList_1.Add(_info);
            }
            else if (tmp_KV.Key >= 0)
            {
                tmp_MyEnemyList_2.Add(_info);
            }
        }

        // Argument order is first-rank player, first-rank enemy, second-rank player, second-rank
        // enemy.
        battleViewInstance.GetComponent<BattleManager>().InitFightRanks(tmp_MyPlayerList_1, tmp_MyEnemyList_1, tmp_MyPlayerList_2, tmp_MyEnemyList_2);

        #endregion
    }

    
}
