/*
 * Collects game events into pending flags and values that other components poll, and drives
 * screenshot sharing and a challenge-reward popup. F_DelegateEM is the entry point: each event
 * type sets a bool, stores an int or enum, or appends a seat to a queue. Consumers read these
 * through the F_Get_ methods. Most bool getters clear their flag as they read it, so each event is
 * seen once, while int slots keep their value (-1 meaning none) until the matching reset call.
 * Update carries out work requested earlier: the card-detail alert, the share menu once the
 * screenshot file exists, and the challenge-reward box. Start must run first, since it creates the
 * monster queue, caches the alert and database managers and configures ShareSDK.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cn.sharesdk.unity3d;

public class DelegateMgr : EventHandler
{
	/// <summary>
	/// One pending monster addition, taken from the two parameters of an AddMonster event: par1
	/// gives the seat index and par2 the seat number.
	/// </summary>
	public struct MonstSeat
    {
		public int seatIndex;
        public int seatNum;
    }
    //---------------------------------------------变量声明----------------------------------------------------------
	private DelegateMgr script_DelegateMgr;
	
    private bool IsOpenPlayerBox = false;
    private bool IsPlayerInfoChange = false;
    private bool IsPlayerInfoChange_NotEnoughtPowerAlert = false;
    /// <summary>
    /// FIFO queue of pending monster additions, read through count, peek-head and drop-head
    /// methods; created in Start, which must run before any AddMonster event arrives.
    /// </summary>
    private List<DelegateMgr.MonstSeat> IsAddMonster_Seat;
    /// <summary>
    /// -1 means nothing is pending; the int slots below use the same convention and are cleared
    /// only by their reset methods, not by reading.
    /// </summary>
    private int IsAddBox_Seat = -1;
    private bool IsXianFuMode = false;
    private bool IsMonsterMode = false;
    /// <summary>
    /// Paired with IsAddXianFuProps_seat from the same event; the enum is cleared on read, but the
    /// seat is cleared only by its reset method.
    /// </summary>
    private EM_XianFuProps IsAddXianFuProps = EM_XianFuProps.none;
    private int IsAddXianFuProps_seat = -1;
    private bool IsTask_StateInfo = false;
    private int IsTask_Action = -1;
    private bool IsAsyncWait_Task = false;
    private bool IsTopRefView = false;
    private bool IsAsyncWait_TaoFa = false;
    /// <summary>
    /// One pending flag per seat for five seats; the AsyncWait_TaoFa event raises all of them
    /// together, and each seat then clears its own.
    /// </summary>
    private bool[] IsAsyncWait_TaoFa2 = new bool[5];
    private bool IsBoss_LeaveTimeCD = false;
    private bool IsAsyncWait_OpenBox_XianFu = false;
    private int IsAdd_GoldNum = -1;
    private int IsAdd_ExpNum = -1;
    private bool IsAppearGoldTree = false;
    private int IsAdd_GoldNum_ByGoldTree = -1;
    private bool IsClearChuangGuanFriend = false;
    private bool IsCloseChuangGuanFriend = false;

    private bool IsCheckCardInfo = false;
    /// <summary>
    /// Card id stored by F_Set_CheckId; Update uses it to build the detail alert when it handles
    /// the IsCheckCardInfo flag.
    /// </summary>
    private int IsCheckCardInfo_CId = 0;
    private long IsCheckCardInfo_BId = 0;
	
	/// <summary>
	/// These public members are written by F_DelegateEM and reset by their getters, with the count
	/// going back to 0.
	/// </summary>
	public int IsALL_MESSAGE_COUNT = 0;
    public bool IsChange_ShouShi_Effect = false;
    public bool IsChange_GuanQia_YaoCount = false;
    public bool IsChange_ReSet_ShouShi_Effect = false;
    public int n_DuobaoIconActiveCount = 5;

    private bool IsPlayGuanQiaShouYe_Anim_IsCloseAD = false;//播放任务动画时， 判断是否要关闭广告

    /// <summary>
    /// Full path where the screenshot is expected to appear; it is filled in Start and polled by
    /// Update to tell when the capture has been written.
    /// </summary>
    private string imgPath = string.Empty;
    /// <summary>
    /// Set by ShareGameTo. It keeps Update checking for the screenshot file until the file appears.
    /// </summary>
    private bool isScreenshot = false;

    //---------------------------------------------闯关挑战奖励开始------
    private bool n_beShowChallengeLevelPrice = false;
    /// <summary>
    /// Passed unchanged to the reward alert as its display value.
    /// </summary>
    private string n_ChallengeLevelPriceValue = string.Empty;
    //---------------------------------------------闯关挑战奖励结束------

    //-------------------------------------------------------------------------------------------------------------
    //---------------------------------------------关联成员----------------------------------------------------------
    private AlertMgr n_AlertManager;
    /// <summary>
    /// Cached by FindDB in Start together with n_AlertManager; the challenge-reward methods use
    /// both without a null check.
    /// </summary>
    private DBManager n_DBManager;
    //---------------------------------------------关联成员结束------------------------------------------------------
    //-------------------------------------------------------------------------------------------------------------

	/// <summary>
	/// Handles the share result.
	/// </summary>
	/// <param name='state'>
	/// State. 操作是否成功
	/// </param>
	/// <param name='type'>
	/// Type. 平台类型
	/// </param>
	/// <param name='shareInfo'>
	/// Share info.
	/// </param>
	/// <param name='error'>
	/// Error.
	/// </param>
	/// <param name='end'>
	/// End.
	/// </param>
	private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
		// Only success and failure produce a message, and any other state shows nothing. On
		// failure the text comes from the error table's error_msg entry.
		if (state == ResponseState.Success)
        {
			gameObject.GetComponent<NetManager>().F_ShowOtherResult("分享成功！");
        }
        else if (state == ResponseState.Fail)
        {
			gameObject.GetComponent<NetManager>().F_ShowOtherResult(error["error_msg"].ToString());
        }
	}

	/// <summary>
	/// Shares the game to.
	/// </summary>
	public void ShareGameTo() {
		// The old capture is removed first because Update treats the file's existence as the sign
		// that the new screenshot is ready; a leftover file would be shared at once.
		if (File.Exists(imgPath)) {
			File.Delete(imgPath);
		}
		// The capture is written after this call returns, not during it, which is why Update polls
		// for the file instead of sharing here.
		Application.CaptureScreenshot("Screenshot.png");

		isScreenshot = true;
	}
	
    //===============================================
    void Start() {
        // Must exist before the first AddMonster event, which appends to it.
        IsAddMonster_Seat = new List<DelegateMgr.MonstSeat>();
        FindDB();
        // ShareSDK's native callbacks are routed to the GameObject with this name;
        // ShareResultHandler also fetches NetManager from this same object.
        ShareSDK.setCallbackObjectName("NetManager");
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        //微信
        Hashtable wechatData = new Hashtable();
        wechatData.Add("app_id", "YOUR_WECHAT_APP_ID");
        // One config table is reused for all three chat platform types.
        ShareSDK.setPlatformConfig(PlatformType.WeChatSession, wechatData);
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wechatData);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFav, wechatData);
        //新浪帐户
        Hashtable sinaData = new Hashtable();
        sinaData.Add("app_key", "YOUR_WEIBO_APP_KEY");
        sinaData.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        sinaData.Add("redirect_uri", "https://api.weibo.com/oauth2/default.html");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaData);

		//微信截屏
		imgPath = Application.persistentDataPath + "/Screenshot.png";

    }

    //定时规律调用
    void Update() {
        // Card-detail request raised by the IsCheckCardInfo event. It is handled in the frame loop
        // and then cleared, so it runs once per event.
        if (IsCheckCardInfo)
        {
            DBManager n_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
            AlertMgr n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            // Alert argument is the card id plus a trailing 1; for example card 1001 gives
            // "1001,1". F_ShowDetailUIFunction_LuckyPoke builds the same shape ending in 0.
            string n_AlertContinueValue = IsCheckCardInfo_CId.ToString() + "," + 1;

            //---------------------------------------------点击人物详细界面------开始
            if (n_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(IsCheckCardInfo_CId) //卡牌
                || n_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(IsCheckCardInfo_CId) //武器
                || n_DBMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(IsCheckCardInfo_CId))//技能
            {
                n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, n_AlertContinueValue, null, null);
            }
            //---------------------------------------------点击人物详细界面------结束

            IsCheckCardInfo = false;
        }

		// Repeats every frame until the screenshot file exists, then opens the share menu once and
		// clears the request.
		if (isScreenshot && File.Exists(imgPath)) {
                UnityEngine.Debug.Log(" System.IO.File.Exists222222");
				Hashtable content = new Hashtable();
				content["content"] = "搜神录游戏";
				content["image"] = imgPath;				
				content ["title"] = "搜神录";
				content ["description"] = "我在搜神录中已经升级到了10级，谁敢来挑战我！快点击DDD（下载链接）下载游戏与我一起战斗吧，强烈推荐！";
				content ["url"] = "https://store.example/app/soushenlu";
				content ["type"] = System.Convert.ToString(((int)ContentType.Image));
				content ["siteUrl"] = "https://store.example/app/soushenlu";
				content ["site"] = "搜神录游戏";
				
                // Only these two platforms appear in the menu; the outcome comes back through
                // ShareResultHandler.
                PlatformType[] platforms = { PlatformType.WeChatTimeline, PlatformType.SinaWeibo };
				ShareResultEvent shareResultEvent = new ShareResultEvent (ShareResultHandler);
				ShareSDK.showShareMenu (platforms, content, 100, 100, MenuArrowDirection.Up, 
				                           shareResultEvent);
			isScreenshot = false;
		}
        //------------------------------------闯关挑战奖励开始------------------------
        if (n_beShowChallengeLevelPrice)
        {
            // Cleared before showing, so each request produces the box only once.
            n_beShowChallengeLevelPrice = false;
            F_ShowChallengeLevelBox();
        }
        //------------------------------------闯关挑战奖励结束------------------------
    }
    //===============================================


    //委托函数
    public void F_DelegateEM(EM_GAMEEVENT n_gameEvent, object par1 = null, object par2 = null)
    {
        // Each branch only records the event and nothing is acted on here. Value-carrying events
        // unbox par1 and par2 with direct int casts, so callers must pass boxed ints in the
        // expected slots.
        if (n_gameEvent == EM_GAMEEVENT.PlayGuanQiaShouYe_Anim)//播放任务动画时， 判断关闭广告
        {
            IsPlayGuanQiaShouYe_Anim_IsCloseAD = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.OpenPlayerBox)
        {
            IsOpenPlayerBox = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.PlayerInfoChange)
        {
            IsPlayerInfoChange = true;
            // One event raises two separate flags, so two consumers can each read and clear their
            // own.
            IsPlayerInfoChange_NotEnoughtPowerAlert = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.AddMonster)
        {
            // Additions queue up instead of overwriting; for example seats (0,2) then (1,3) in one
            // frame give a count of 2, with (0,2) at the head.
            DelegateMgr.MonstSeat n_MonstSeat;
            n_MonstSeat.seatIndex = (int)par1;
            n_MonstSeat.seatNum = (int)par2;
            IsAddMonster_Seat.Add(n_MonstSeat);

        }
        else if (n_gameEvent == EM_GAMEEVENT.XianFuMode)
        {
            IsXianFuMode = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.AddBox)
        {
            // A later AddBox event before the consumer resets replaces the earlier seat, so only
            // the latest one survives; the other int slots behave the same way.
            IsAddBox_Seat = (int)par1;

        }
        else if (n_gameEvent == EM_GAMEEVENT.MonsterMode)
        {
            IsMonsterMode = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.AddXianFuProps)
        {
            int temp = (int)par1;
            // The enum arrives as its int value in par1, and the seat in par2.
            IsAddXianFuProps = (EM_XianFuProps)temp;
            IsAddXianFuProps_seat = (int)par2;

        }
        else if (n_gameEvent == EM_GAMEEVENT.Task_StateInfo)
        {
            IsTask_StateInfo = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.Task_Action)
        {
            IsTask_Action = (int)par1;

        }
        else if (n_gameEvent == EM_GAMEEVENT.AsyncWait_Task)
        {
            IsAsyncWait_Task = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.TopRefView)
        {
            IsTopRefView = true;

        }
        else if (n_gameEvent == EM_GAMEEVENT.AsyncWait_TaoFa)
        {
            IsAsyncWait_TaoFa = true;
            // All five seat flags are raised; each is later cleared on its own by
            // F_Get_IsAsyncWait_TaoFa2.
            for (int k = 0; k < IsAsyncWait_TaoFa2.Length; k++)
            {
                IsAsyncWait_TaoFa2[k] = true;

            }

        }
        else if (n_gameEvent == EM_GAMEEVENT.Boss_LeaveTimeCD)
        {
            IsBoss_LeaveTimeCD = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.AsyncWait_OpenBox_XianFu)
        {
            IsAsyncWait_OpenBox_XianFu = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.Add_GoldNum)
        {
            IsAdd_GoldNum = (int)par1;
        }
        else if (n_gameEvent == EM_GAMEEVENT.Add_ExpNum)
        {
            IsAdd_ExpNum = (int)par1;
        }
        else if (n_gameEvent == EM_GAMEEVENT.AppearGoldTree)
        {
            IsAppearGoldTree = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.IsAdd_GoldNum_ByGoldTree)
        {
            IsAdd_GoldNum_ByGoldTree = (int)par1;
        }
        else if (n_gameEvent == EM_GAMEEVENT.IsClearChuangGuanFriend)
        {
            IsClearChuangGuanFriend = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.IsCloseChuangGuanFriend)
        {
            IsCloseChuangGuanFriend = true;
        }

        else if (n_gameEvent == EM_GAMEEVENT.IsCheckCardInfo)
        {
            // Only the flag is set here; the ids must already have been stored by F_Set_CheckId.
            IsCheckCardInfo = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.IsALL_MESSAGE_COUNT)
        {
            // Replaces the stored count instead of adding to it.
            IsALL_MESSAGE_COUNT = (int)par1;
        }
        else if (n_gameEvent == EM_GAMEEVENT.Change_ShouShi_Effect)
        {
            IsChange_ShouShi_Effect = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.Change_GuanQia_YaoCount)
        {
            IsChange_GuanQia_YaoCount = true;
        }
        else if (n_gameEvent == EM_GAMEEVENT.Change_ReSet_ShouShi_Effect)
        {
            IsChange_ReSet_ShouShi_Effect = true;
        }
    }
    /// <summary>
    /// Read-and-clear: returns true once per raised event, then false until the event is raised
    /// again. The bool getters below work the same way unless noted.
    /// </summary>
    public bool F_Get_IsChange_ReSet_ShouShi_Effect()
    {
        bool ret = IsChange_ReSet_ShouShi_Effect;
        IsChange_ReSet_ShouShi_Effect = false;
        return ret;
    }
    public bool F_Get_IsChange_GuanQia_YaoCount()
    {
        bool ret = IsChange_GuanQia_YaoCount;
        IsChange_GuanQia_YaoCount = false;
        return ret;
    }
    public bool F_Get_IsChange_ShouShi_Effect()
    {
        bool ret = IsChange_ShouShi_Effect;
        IsChange_ShouShi_Effect = false;
        return ret;
    }
    public bool F_Get_IsOpenPlayerBox()
    {
        bool ret = IsOpenPlayerBox;
        IsOpenPlayerBox = false;
        return ret;
    }
    public bool F_Get_IsPlayerInfoChange()
    {
        bool ret = IsPlayerInfoChange;
        IsPlayerInfoChange = false;
        return ret;
    }
    public bool F_Get_IsPlayerInfoChange_NotEnoughtPowerAlert()
    {
        bool ret = IsPlayerInfoChange_NotEnoughtPowerAlert;
        IsPlayerInfoChange_NotEnoughtPowerAlert = false;
        return ret;
    }
    /// <summary>
    /// Number of queued monster additions; check that it is above zero before calling
    /// F_Get_IsAddMonster_SeatEx, which reads index 0.
    /// </summary>
    public int F_Get_IsAddMonster_Seat()
    {
        return IsAddMonster_Seat.Count;
    }
    /// <summary>
    /// Peeks at the oldest queued seat without removing it; call F_ReSet_IsAddMonster_Seat after
    /// handling it to move on to the next.
    /// </summary>
    public DelegateMgr.MonstSeat F_Get_IsAddMonster_SeatEx()
    {
        return IsAddMonster_Seat[0];
    }
    public void F_ReSet_IsAddMonster_Seat()
    {
        // Drops the head of the queue, so the list must not be empty.
        IsAddMonster_Seat.RemoveAt(0);
    }
    public bool F_Get_IsXianFuMode()
    {
        bool ret = IsXianFuMode;
        IsXianFuMode = false;
        return ret;
    }
    public int F_Get_IsAddBox_Seat()
    {
        // Returns -1 when nothing is pending; unlike the bool getters, reading does not clear it.
        return IsAddBox_Seat;
    }
    public void F_ReSet_IsAddBox_Seat()
    {
        IsAddBox_Seat = -1;
    }
    public bool F_Get_IsMonsterMode()
    {
        bool ret = IsMonsterMode;
        IsMonsterMode = false;
        return ret;
    }
    public int F_Get_IsAddXianFuProps_seat()
    {
        return IsAddXianFuProps_seat;
    }
    public void F_ReSet_IsAddXianFuProps_seat()
    {
        IsAddXianFuProps_seat = -1;
    }
    public EM_XianFuProps F_Get_IsAddXianFuProps()
    {
        // Clears the prop back to none on read, while the seat from the same event stays until
        // F_ReSet_IsAddXianFuProps_seat.
        EM_XianFuProps ret = IsAddXianFuProps;
        IsAddXianFuProps = EM_XianFuProps.none;
        return ret;
    }
    public bool F_Get_IsTask_StateInfo()
    {
        bool ret = IsTask_StateInfo;
        IsTask_StateInfo = false;
        return ret;
    }
    public int F_Get_IsTask_Action()
    {
        return IsTask_Action;
    }
    public void F_ReSet_IsTask_Action()
    {
        IsTask_Action = -1;
    }
    public bool F_Get_IsAsyncWait_Task()
    {
        bool ret = IsAsyncWait_Task;
        IsAsyncWait_Task = false;
        return ret;
    }
    public bool F_Get_IsTopRefView()
    {
        bool ret = IsTopRefView;
        IsTopRefView = false;
        return ret;
    }
    public bool F_Get_IsAsyncWait_TaoFa()
    {
        bool ret = IsAsyncWait_TaoFa;
        IsAsyncWait_TaoFa = false;
        return ret;
    }
    public bool F_Get_IsAsyncWait_TaoFa2(int n_seatNum)
    {
        // Per-seat read-and-clear. Seat numbers at or beyond the array length of 5 always return
        // true; for example seat 7 returns true and nothing is changed.
        if (n_seatNum < IsAsyncWait_TaoFa2.Length)
        {
            bool ret = IsAsyncWait_TaoFa2[n_seatNum];
            IsAsyncWait_TaoFa2[n_seatNum] = false;
            return ret;
        }
        return true;
    }
    public bool F_Get_IsBoss_LeaveTimeCD()
    {
        bool ret = IsBoss_LeaveTimeCD;
        IsBoss_LeaveTimeCD = false;
        return ret;
    }
    public bool F_Get_IsAsyncWait_OpenBox_XianFu()
    {
        bool ret = IsAsyncWait_OpenBox_XianFu;
        IsAsyncWait_OpenBox_XianFu = false;
        return ret;
    }
    public int F_Get_IsAdd_GoldNum()
    {
        return IsAdd_GoldNum;
    }
    public void F_ReSetIsAdd_GoldNum()
    {
        IsAdd_GoldNum = -1;
    }
    public int F_Get_IsAdd_ExpNum()
    {
        return IsAdd_ExpNum;
    }
    public void F_ReSetIsAdd_ExpNum()
    {
        IsAdd_ExpNum = -1;
    }
    public bool F_Get_IsAppearGoldTree()
    {
        bool ret = IsAppearGoldTree;
        IsAppearGoldTree = false;
        return ret;
    }
    public int F_Get_IsAdd_GoldNum_ByGoldTree()
    {
        return IsAdd_GoldNum_ByGoldTree;
    }
    public void F_ReSetIsAdd_GoldNum_ByGoldTree()
    {
        IsAdd_GoldNum_ByGoldTree = -1;
    }
    public bool F_Get_IsClearChuangGuanFriend()
    {
        bool ret = IsClearChuangGuanFriend;
        IsClearChuangGuanFriend = false;
        return ret;
    }
    public bool F_Get_IsCloseChuangGuanFriend()
    {
        bool ret = IsCloseChuangGuanFriend;
        IsCloseChuangGuanFriend = false;
        return ret;
    }
    public void F_Set_CheckId(int nCId, long bId)
    {
        // Store the ids before raising the IsCheckCardInfo event, because Update reads the card id
        // as soon as it handles the flag.
        IsCheckCardInfo_CId = nCId;
        IsCheckCardInfo_BId = bId;
    }
    public bool F_Get_IsCheckCardInfo()
    {
        // Unlike most getters, this does not clear the flag; F_Ret_IsCheckCardInfo or Update's
        // handling clears it.
        return IsCheckCardInfo;
    }
    public void F_Ret_IsCheckCardInfo()
    {
        IsCheckCardInfo = false;
    }


    public int F_Get_IsALL_MESSAGE_COUNT()
    {
        // Returns the last stored count and resets it to 0.
        int ret = IsALL_MESSAGE_COUNT;
        IsALL_MESSAGE_COUNT = 0;
        return ret;
    }
    public bool F_Get_IsPlayGuanQiaShouYe_Anim_IsCloseAD()
    {
        // Not cleared on read, and nothing in this class resets it, so once the animation event
        // arrives this stays true.
        return IsPlayGuanQiaShouYe_Anim_IsCloseAD;
    }
    //==================================================================================================

    /// <summary>
    /// 更新数据库相关引擎
    /// </summary>
    private void FindDB()
    {
        // Each lookup runs only while its field is still null, so repeated calls keep the cached
        // components. The first lookup resolves the DelegateMgr on the object tagged NetManager.
        if (script_DelegateMgr == null)
        {
            script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
    //===============================================

    //事件触发
    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
    }

    //===============================================

    //状态设置
    public void F_SetShowChallengeLevelPriceStatus(bool nStatus = true)
    {
        // Only raises the request, and Update shows the box on its next run. Set the value first
        // with F_SetShowChallengeLevelPriceValue so the box shows the intended text.
        n_beShowChallengeLevelPrice = nStatus;
    }

    //值设置
    public void F_SetShowChallengeLevelPriceValue(string nValue = "")
    {
        n_ChallengeLevelPriceValue = nValue;
    }

    //闯关挑战动画显示
    private void F_ShowChallengeLevelBox()
    {
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
        // The callback is given as this GameObject plus a method name string, so the string must
        // match F_ShowDetailUIFunction_LuckyPoke exactly.
        n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, n_ChallengeLevelPriceValue, this.gameObject, "F_ShowDetailUIFunction_LuckyPoke");
    }

    private void F_ShowDetailUIFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
    {
        // Only the Confirm result continues; any other button result does nothing.
        if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)//---------------------------------------------点击人物详细界面------开始
        {
            // The alert's last return string is expected as "cardId,exp"; for example "1001,250"
            // gives card id 1001, exp 250 and the detail argument "1001,250,0".
            string n_AlertContinueValue = n_AlertManager.F_getLastAlertRetString() + "," + 0;

            string[] n_Value = n_AlertManager.F_getLastAlertRetString().Split(',');
            string n_CId = n_Value[0];
            // Index 1 is read without a length check, so the return string must contain a comma.
            string n_Exp = n_Value[1];

            // Character cards and weapons each fill the power-up data with their own attack and
            // defence values and tab type. An id that matches neither still reaches the detail
            // alert below, but without that data.
            if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(n_CId)))//卡牌
            {
                CardDB.HasHumanCard n_CardData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(n_CId));
                n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardData.baseInfo.id.ToString(), n_Exp, n_CardData.lv_maxAtk.ToString(), n_CardData.lv_minAtk.ToString(), n_CardData.lv_maxDef.ToString(), n_CardData.lv_minDef.ToString(), "1", "0", n_CardData, null, Bag_TabButtonManager.TabButtonType.PowerUpCard);
            }
            else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(n_CId)))//武器
            {
                CardDB.HasEquCard n_CardData = n_DBManager.m_CardDB.F_GetEquDetailDataForID(long.Parse(n_CId));
                n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardData.baseInfo.id.ToString(), n_Exp, n_CardData.lv_maxAtk.ToString(), n_CardData.lv_minAtk.ToString(), n_CardData.lv_maxDef.ToString(), n_CardData.lv_minDef.ToString(), "1", "0", null, n_CardData, Bag_TabButtonManager.TabButtonType.PowerUpWeapon);
            }
            // Shown for the confirmed id whichever branch ran.
            n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, n_AlertContinueValue, null, null);
        }
        //---------------------------------------------点击人物详细界面------结束
    }
    //===============================================
    void OnDestroy()
    {
        // Pairs with ShareSDK.open in Start.
        ShareSDK.close();
    }
}
