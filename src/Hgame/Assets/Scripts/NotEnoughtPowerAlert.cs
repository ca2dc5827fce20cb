/*
 * Shows a popup that offers to use or buy a restoring item when the player runs short. The mode is
 * chosen before Start: F_ShowMianZhan (m_IsNotAtk) takes priority over F_ShowAlert
 * (m_isTiLiNotEnought), and with neither set the default item mode applies. Start subscribes to
 * PropsChange, draws the popup and asks the server for today's use count. Event, server and
 * item-use callbacks only set flags, and Update applies them. RefreshInfo redraws text, the item
 * image and the buttons in an order the button state depends on.
 */
using UnityEngine;
using System.Xml;

public class NotEnoughtPowerAlert : EventHandler
{
    /// <summary>
    /// Uses left today, computed as 3 minus the server's count. It starts at 1, so using an item is
    /// allowed before the server answers.
    /// </summary>
    private int useCount = 1;

    //事件相关
    public GameObject BtnClose;     //关闭控件
    public GameObject BtnBuy;       //购买按钮控件
    public GameObject BtnUse;       //使用控件
    public GameObject BtnMoney;     //差元宝控件
    public UILabel title;           //标题
    public UILabel info;            //提示信息
    public UILabel propNum;         //道具数量
    public UILabel needMoney;       //需要金额
    
    public UILabel CoolTimeStr;     //冷却时间描述
    public UILabel CoolTime;        //冷却时间

    public UILabel useCountLabel;   //上限
    public UILabel useCountDesp;    //上限文字

    public UISprite PropImg;        //道具图片
    public UISprite CashImg;        //元宝图片
    public UISprite GoldImg;        //金币图片
    public UISprite CanNotUse;       //不能使用遮罩
    public GameObject Pre_ChongZhi; //充值界面预制件
    
    private bool m_isTiLiNotEnought = false;    //是否是体力不够
    private bool m_CanUseProp = false;          //道具可以使用标记
    private bool m_CanBuyProp = false;          //道具可以购买标记
    private bool m_NeedCash = false;            //需要元宝
    private bool m_IsShowSmallFaLi = false;     //是否显示小法力道具

    /// <summary>
    /// Mode flag set by F_ShowMianZhan. Every branch in this class tests it before
    /// m_isTiLiNotEnought.
    /// </summary>
    private bool m_IsNotAtk = false;            //是否不能免斩
    
    private GameObject m_ChongZhi = null;

    private CustomDelegate.AppDelegate m_ClosePro;
    private bool Is_ClosePro = false;
    /// <summary>
    /// Set by HandleEventMsg and cleared by Update, which then redraws the popup.
    /// </summary>
    private bool Is_RefreshInfo = false;
    private CustomDelegate.ReqAsyncDelegate responseDelegate; // 响应请求回调函数
    private CustomDelegate.AppDelegate mAppDelegate;
    /// <summary>
    /// Set by OnServerdDataParse and consumed by Update, which copies useCount into the labels.
    /// </summary>
    private bool isServerRespondent = false;

    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.PropsChange)
        {
            // Only flags the change; the redraw happens in the next Update.
            Is_RefreshInfo = true;
        }
    }

    /// <summary>
    /// Calling this after F_ShowMianZhan does not change the displayed mode, because m_IsNotAtk is
    /// checked first.
    /// </summary>
    public void F_ShowAlert(bool isTiLiNotEnought)
    {
        if (isTiLiNotEnought)
        {
            m_isTiLiNotEnought = true;
        }
        else
        {
            m_isTiLiNotEnought = false;
        }
    }

    //显示免死自动免斩提示框
    public void F_ShowMianZhan()
    {
        m_IsNotAtk = true;
    }

    // Use this for initialization
    void Start()
    {
        // Paired with UnregisterNetEvent in OnDestroy.
        RegisterEventHandle(EM_GAMEEVENT.PropsChange);

        RefreshInfo();

        ReqUseCount();

        // A second request 0.1 s later; both responses go to the same handler, and the one parsed
        // last sets useCount.
        Invoke("ReqUseCount", 0.1f);
    }

    void ReqUseCount()
    {
        // Request type 2 is sent only when the GameObject has exactly this name; every other
        // instance sends 1.
        int typeValue = gameObject.name == "Alert_Homg_Pro_NotEnoughtPower" ? 2 : 1;

        responseDelegate = new CustomDelegate.ReqAsyncDelegate(OnServerdDataParse);
        (FindObjectOfType(typeof(NetManager)) as NetManager).F_SendGameRequestAsync("PILL_USE_COUNT" + "&type=" + typeValue,
                                                responseDelegate,
                                                null,
                                                false);
    }

    private void OnServerdDataParse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, LoadXml fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;

        //解析XML数据，读出全局保存的key
        xmlDoc.LoadXml(XML);
        XmlNodeList XmlNodeInfoList = xmlDoc.SelectNodes("Data/info");
        if (XmlNodeInfoList.Count > 0)
        {
            foreach (XmlNode XmlNodeInfo in XmlNodeInfoList)
            {
                // If several info nodes come back, the last one wins. A count of 1 gives useCount
                // 2, and a count of 3 or more gives 0 or less, which blocks use. A missing or
                // non-numeric count attribute throws here.
                useCount = 3 - int.Parse(XmlNodeInfo.Attributes["count"].Value);
            }
        }
        
        // Set even when no info node was found, so Update still shows the current useCount.
        isServerRespondent = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Polls a shared change flag on the delegate manager and redraws whenever it reports a
        // player-info change.
        if (m_DelegateMgr.F_Get_IsPlayerInfoChange_NotEnoughtPowerAlert())
        {
            RefreshInfo();
        }

        if (Is_ClosePro)
        {
            Is_ClosePro = false;
            // Is_ClosePro is set by CloseProFun after an item use finishes, so the popup closes on
            // the frame after the callback.
            OnClickClose();
        }

        if (Is_RefreshInfo)
        {
            Is_RefreshInfo = false;
            RefreshInfo();
        }

        if (isServerRespondent)
        {
            isServerRespondent = false;
            useCountLabel.text = useCount.ToString();
            // The limit label is hidden in m_IsNotAtk mode, matching OnClickUsing, which skips the
            // limit check there.
            useCountLabel.enabled = !m_IsNotAtk;
            useCountDesp.enabled = !m_IsNotAtk;
        }
    }

    void OnDestroy()
    {
        UnregisterNetEvent(EM_GAMEEVENT.PropsChange);
    }
    
    //刷新显示 信息
    private void RefreshInfo()
    {
        // ShowPropImg must run before ShowBtnInfo, because it sets m_CanUseProp and m_CanBuyProp,
        // which the buttons read.
        ShowLabInfo();           //刷新文本信息
        ShowPropImg();           //刷新道具图片信息
        ShowBtnInfo();           //刷新Btn
    }

    void OnDisable()
    {
    }

    //刷新文本信息
    private void ShowLabInfo()
    {
        title.text = m_DBMgr.F_GetStrById(78);
        if (m_IsNotAtk)
        {
            info.text = m_DBMgr.F_GetStrById(214);
            this.CoolTimeStr.enabled = false;
            this.CoolTime.enabled = false;
        }
        else if (m_isTiLiNotEnought)
        {
            // Inserts the player's login name into the format string 192; the cooldown shown here
            // is the HP one, while the default branch shows MP.
            info.text = string.Format(m_DBMgr.F_GetStrById(192), m_DBMgr.m_LoginDB.F_GetLoginValue().m_strName);
            CoolTimeStr.text = m_DBMgr.F_GetStrById(194);
            CoolTime.text = m_DBMgr.m_PlayerDB.CD_countdownMgr.F_getHpAllCDTime();
        }
        else
        {
            info.text = string.Format(m_DBMgr.F_GetStrById(191), m_DBMgr.m_LoginDB.F_GetLoginValue().m_strName);
            CoolTimeStr.text = m_DBMgr.F_GetStrById(193);
            CoolTime.text = m_DBMgr.m_PlayerDB.CD_countdownMgr.F_getMpAllCDTime();
        }
    }

    //刷新道具图片信息
    private void ShowPropImg()
    {
        // m_CanBuyProp and m_NeedCash are reassigned only when both the prop config and the shop
        // entry exist; otherwise they keep their earlier values, which start as false.
        int propNum = 0;
        PropsConfigDB.propsBase newPropData = null;
        ShopConfigDB.ShopData _ShopData = null;
        if (m_IsNotAtk)
        {
            //查看是否有小免死金牌
            propNum = m_DBMgr.m_PropsDB.F_GetHasPropsNum(80004);
            newPropData = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(80004L);
            if (propNum > 0)
            {
                m_CanUseProp = true;
            }
            else
            {
                m_CanUseProp = false;
            }
            if (newPropData != null)
            {
                m_AtlasMgr.F_ChangeCardAtlas(PropImg.transform.gameObject, newPropData.pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
                this.propNum.text = propNum.ToString();
                _ShopData = m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80004);
                if (_ShopData != null)
                {
                    needMoney.text = _ShopData.m_ShopItemPrice.ToString();
                    // Any price type other than Gold is treated as cash.
                    if (_ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
                    {
                        m_NeedCash = false;
                    }
                    else
                    {
                        m_NeedCash = true;
                    }

                    if (m_NeedCash)
                    {
                        // The item is buyable when the price does not exceed the balance, e.g.
                        // price 50 with cash 40 is not buyable, and 50 with 50 is.
                        if (_ShopData.m_ShopItemPrice > m_DBMgr.m_PlayerDB.F_getPlayerCash())
                        {
                            m_CanBuyProp = false;
                        }
                        else
                        {
                            m_CanBuyProp = true;
                        }
                    }
                    else
                    {
                        if (_ShopData.m_ShopItemPrice > m_DBMgr.m_PlayerDB.F_getPlayerGold())
                        {
                            m_CanBuyProp = false;
                        }
                        else
                        {
                            m_CanBuyProp = true;
                        }
                    }
                }
            }
        }
        else if (m_isTiLiNotEnought)
        {
            propNum = m_DBMgr.m_PropsDB.F_GetHasPropsNum(80003);
            newPropData = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(80003);
            if (propNum > 0)
            {
                m_CanUseProp = true;
            }
            else
            {
                m_CanUseProp = false;
            }
            if (newPropData != null)
            {
                m_AtlasMgr.F_ChangeCardAtlas(PropImg.transform.gameObject, newPropData.pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
                this.propNum.text = propNum.ToString();
                _ShopData = m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80003);
                if (_ShopData != null)
                {
                    needMoney.text = _ShopData.m_ShopItemPrice.ToString();
                    if (_ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
                    {
                        m_NeedCash = false;
                    }
                    else
                    {
                        m_NeedCash = true;
                    }

                    // Same rule as the previous branch, with the currency picked inline: cash or
                    // gold according to m_NeedCash.
                    if (_ShopData.m_ShopItemPrice > (m_NeedCash ? m_DBMgr.m_PlayerDB.F_getPlayerCash() : m_DBMgr.m_PlayerDB.F_getPlayerGold()))
                    {
                        m_CanBuyProp = false;
                    }
                    else
                    {
                        m_CanBuyProp = true;
                    }
                }
            }
        }
        else
        {
            //取得小法力
            propNum = m_DBMgr.m_PropsDB.F_GetHasPropsNum(80001);
            // The default mode uses item 80001 first and counts item 80002 only when the player
            // has no 80001.
            if (propNum > 0)
            {
                m_CanUseProp = true;
                newPropData = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(80001L);
                if (newPropData != null)
                {
                    m_AtlasMgr.F_ChangeCardAtlas(PropImg.transform.gameObject, newPropData.pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
                    this.propNum.text = propNum.ToString();
                    _ShopData = m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80001);
                    if (_ShopData != null)
                    {
                        needMoney.text = _ShopData.m_ShopItemPrice.ToString();
                        if (_ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
                        {
                            m_NeedCash = false;
                        }
                        else
                        {
                            m_NeedCash = true;
                        }

                        if (_ShopData.m_ShopItemPrice > (m_NeedCash ? m_DBMgr.m_PlayerDB.F_getPlayerCash() : m_DBMgr.m_PlayerDB.F_getPlayerGold()))
                        {
                            m_CanBuyProp = false;
                        }
                        else
                        {
                            m_CanBuyProp = true;
                        }
                    }
                }
                m_IsShowSmallFaLi = false;
            }
            else//没有小法力，取得大法力
            {
                propNum = m_DBMgr.m_PropsDB.F_GetHasPropsNum(80002);
                if (propNum > 0)
                {
                    m_CanUseProp = true;
                }
                newPropData = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(80001L);
                if (newPropData != null)
                {
                    m_AtlasMgr.F_ChangeCardAtlas(PropImg.transform.gameObject, newPropData.pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
                    this.propNum.text = propNum.ToString();
                    _ShopData = m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80001);
                    if (_ShopData != null)
                    {
                        needMoney.text = _ShopData.m_ShopItemPrice.ToString();
                        if (_ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
                        {
                            m_NeedCash = false;
                        }
                        else
                        {
                            m_NeedCash = true;
                        }

                        if (_ShopData.m_ShopItemPrice > (m_NeedCash ? m_DBMgr.m_PlayerDB.F_getPlayerCash() : m_DBMgr.m_PlayerDB.F_getPlayerGold()))
                        {
                            m_CanBuyProp = false;
                        }
                        else
                        {
                            m_CanBuyProp = true;
                        }
                    }
                }
                m_IsShowSmallFaLi = false;
            }
        }
        // Shows the currency icon that matches the price type found above.
        if (m_NeedCash)
        {
            GoldImg.enabled = false;
            CashImg.enabled = true;
        }
        else
        {
            GoldImg.enabled = true;
            CashImg.enabled = false;
        }
    }

    //刷新Btn
    private void ShowBtnInfo()
    {
        // Without an item to use, BtnUse is hidden and the CanNotUse mask is shown.
        if (m_CanUseProp)
        {
            BtnUse.SetActiveRecursively(true);
            CanNotUse.enabled = false;
        }
        else
        {
            CanNotUse.enabled = true;
            BtnUse.SetActiveRecursively(false);
        }
        // When the item is unaffordable, BtnMoney, which opens the recharge flow through
        // OnClickMoney, replaces the buy button.
        if (m_CanBuyProp)
        {
            BtnMoney.SetActiveRecursively(false);
            BtnBuy.SetActiveRecursively(true);
        }
        else
        {
            BtnBuy.SetActiveRecursively(false);
            BtnMoney.SetActiveRecursively(true);
        }
    }
    //点击购买按钮开始购买
    void OnClickBuy()
    {
        // Picks the item to buy in the same priority order as ShowPropImg.
        if (m_IsNotAtk)
        {
            m_DBMgr.m_ShopDB.F_SendBuyRequest(80004);
        }
        else if (m_isTiLiNotEnought)
        {
            m_DBMgr.m_ShopDB.F_SendBuyRequest(80003);
        }
        else if (m_IsShowSmallFaLi)
        {
            m_DBMgr.m_ShopDB.F_SendBuyRequest(80002);
        }
        else
        {
            m_DBMgr.m_ShopDB.F_SendBuyRequest(80001);
        }
    }

    //点击关闭界面,直接摧毁
    void OnClickClose()
    {
        // The event is sent before Destroy. Unity destroys the object only at the end of the
        // frame, so reading transform.parent below still works.
        m_EventMgr.SendEvent(EM_GAMEEVENT.MianZhan_DuoBao, null);

        Destroy(this.transform.gameObject);

        if (this.transform.parent.name == "alertCamera")
        {
            // Reports OK to the alert manager only when the popup sits under alertCamera.
            m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
        }
    }

    //点击给钱
    void OnClickMoney()
    {
        CreatChongZhi();
    }

    //点击使用道具
    void OnClickUsing()
    {
        if (m_ClosePro == null)
        {
            m_ClosePro = new CustomDelegate.AppDelegate(CloseProFun);
        }

        // The daily limit applies in every mode except m_IsNotAtk. When it is reached, a tip is
        // shown and no item is used.
        if (useCount <= 0 && !m_IsNotAtk)
        {
            m_DBMgr.n_InitTipsManager.F_InitTipsPanel();
            m_DBMgr.n_InitTipsManager.F_InitTips(m_DBMgr.n_TipsPrefab, "大仙，今天你已经使用太多丹药，请明天再试。", -70, false, null);

            return;
        }

        if (m_IsNotAtk)
        {
            // m_ClosePro is passed on, so when the use completes, CloseProFun flags the popup to
            // close in Update.
            m_DBMgr.m_PropsDB.F_UserProp(80004, 1, m_ClosePro);
        }
        else if (m_isTiLiNotEnought)
        {
            m_DBMgr.m_PropsDB.F_UserProp(80003, 1, m_ClosePro);
        }
        else if (m_DBMgr.m_PropsDB.F_GetHasPropsNum(80001) > 0)
        {
            m_DBMgr.m_PropsDB.F_UserProp(80001, 1, m_ClosePro);
        }
        else if (m_DBMgr.m_PropsDB.F_GetHasPropsNum(80002) > 0)
        {
            m_DBMgr.m_PropsDB.F_UserProp(80002, 1, m_ClosePro);
        }
        
        if (transform.parent.name == "alertCamera")
        {
            m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
        }
    }

    void CloseProFun()
    {
        Is_ClosePro = true;
    }
    
    void CreatChongZhi()
    {
        // One game version type sends a buy-cash request. The others create the recharge prefab as
        // a child of this popup, and only while no instance exists.
        if (m_DBMgr.V_GameType == EM_GameVerType.Web91)
        {
            m_DBMgr.m_ShopDB.F_SendBuyCash91Request();
        }
        else
        {
            if (m_ChongZhi == null)
            {
                m_ChongZhi = (GameObject)Instantiate(Pre_ChongZhi);
                m_ChongZhi.name = "ChongZhi";
                m_ChongZhi.transform.parent = this.transform;
                m_ChongZhi.transform.localPosition = new Vector3(0, 0, -200);
                m_ChongZhi.transform.localScale = new Vector3(1, 1, 1);
            }
        }

    }
}
