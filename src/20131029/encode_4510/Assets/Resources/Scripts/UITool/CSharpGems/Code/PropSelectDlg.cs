/*
 * Pre-fight prop picker. Start builds eight item rows for shop base ids 89024 to 89031, shows the
 * player's cash and gold, and asks the server for the owned prop counts. Server callbacks and
 * button presses only raise n_IsGetPropsListInfoSuccess; Update polls that flag and pushes counts
 * and currency into the rows. UseProp_Btn selects a prop, and buys it through the server when none
 * is owned and the price is affordable. StartFight checks MP and hands a comma list of the
 * selected ids to the parent object, while OnBackLastPanel returns without fighting.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using CustomDelegate;
public class PropSelectDlg : MonoBehaviour {

	// ------------------------------------------------------------------ Public
	public GameObject m_PropItemListObj = null;
    public GameObject GuanQia_NotEnoughTips;

    public GameObject m_ItemPrefab = null;
    public UnityEngine.GameObject m_ItemParentObj = null;
    public UILabel m_yuanbaoLabel;
    public UILabel m_yinlianLabel;
	// ----------------------------------------------------------------- Private
	private Dictionary<int, int>	Dic_PropsList = new Dictionary<int, int>();							//道具列表 key道具ID, value道具数量
	/// <summary>
	/// Filled once in Start with exactly the ids 89024 to 89031; looking up any other id here
	/// throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, GameObject> Dic_ItemObjList = new Dictionary<int, GameObject>();			//道具物体列表 key道具ID, value道具物体
	private Transform nMyTransform;
	//网络数据使用------------------------------------------------------------
	private bool n_IsGetPropsListInfoSuccess;
	private CustomDelegate.ReqAsyncDelegate n_PropsListInfoCallFun;
	private CustomDelegate.ReqAsyncDelegate n_FightUsePropToServerDelegate;
	private DBManager n_DBManager;
	/// <summary>
	/// The first three rows (89024 to 89026) are kept here because selecting one of them deselects
	/// the other two.
	/// </summary>
	private GameObject n_daoguangObj_01;				//临时道具光效1
	private GameObject n_daoguangObj_02;				//临时道具光效2
	private GameObject n_daoguangObj_03;				//临时道具光效3

	private AlertMgr script_AlertMgr;

	protected DelegateMgr				m_DelegateMgr;	//消息代理类

	void Start(){
		//临时存储类
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
		//循环生成8个道具物体
		for(int i=0;i<8;i++){
			// Each row is bound to shop base id 89024 + i; for example, i = 5 gives 89029.
			ShopConfigDB.ShopData mShopData = n_DBManager.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(89024 + i);
			GameObject mObj = (GameObject)GameObject.Instantiate(m_ItemPrefab);
			mObj.transform.parent = m_ItemParentObj.transform;
			// Rows sit 150 units apart, with an extra 45 gap after the first three: i = 2 gives y
			// = -400, and i = 3 gives -100 - 450 - 45 = -595.
			int ny=0;
			if(i>2){
				ny=45;
			}
			mObj.transform.localPosition = new Vector3(0, -100-i*150-ny,-1);
			mObj.transform.localScale = new Vector3(1,1,1);
			mObj.GetComponent<FightPropDataItem>().SetItemInfo(mShopData,GetPicPathByCardId(mShopData.m_ShopItemBaseID));	//设置道具信息
			if(i==0){
				n_daoguangObj_01=mObj;
			}else if(i==1){
				n_daoguangObj_02=mObj;
			}else if(i==2){
				n_daoguangObj_03=mObj;
			}
			Dic_ItemObjList.Add(89024 + i,mObj);
		}
		m_yuanbaoLabel.text=n_DBManager.m_PlayerDB.F_getPlayerCash().ToString();
		m_yinlianLabel.text=n_DBManager.m_PlayerDB.F_getPlayerGold().ToString();

		m_PropItemListObj.GetComponent<UIDraggablePanel>().ResetPosition();

		//从服务器获取道具列表
		nMyTransform = transform;
		n_IsGetPropsListInfoSuccess = false;
		if(n_PropsListInfoCallFun==null){
			n_PropsListInfoCallFun = new CustomDelegate.ReqAsyncDelegate(F_GetPropsListInfo);	//方法覆盖
		}
		n_DBManager.m_StoryObstacleDB.GetPropsListInfoForServer(n_PropsListInfoCallFun, null);
		Dic_PropsList.Clear();
	}
	/// <summary>
	/// 根据卡ID获取图片地址（包括武将临时武器道具等）
	/// </summary>
	string GetPicPathByCardId(int nCardId){
		// Checks the general, weapon, props and shatter configs in that order and takes the first
		// match; an id found in none of them keeps the default JS_0020.png.
		string mPicPath="JS_0020.png";
		if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId)){
			mPicPath = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
		}else if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId)){
			mPicPath = n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
		}else if(n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId)){
			mPicPath = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
		}else if(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId)){
            mPicPath = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
		}
		return mPicPath;
	}

	/// <summary>
	/// 刷新
	/// </summary>
	void Update(){
		// The flag is cleared before the refresh so each raise causes exactly one pass. Any id in
		// the reply that has no row makes the lookup throw.
		if(n_IsGetPropsListInfoSuccess){
			n_IsGetPropsListInfoSuccess=false;
			ICollection mKeys = Dic_PropsList.Keys;
			foreach(int mKey in mKeys){
				Dic_ItemObjList[mKey].GetComponent<FightPropDataItem>().SetNum(Dic_PropsList[mKey]);
			}
			// Currency labels are refreshed too, since F_FightUsePropCallFun writes new gold and
			// cash into the player data.
			m_yuanbaoLabel.text=n_DBManager.m_PlayerDB.F_getPlayerCash().ToString();
			m_yinlianLabel.text=n_DBManager.m_PlayerDB.F_getPlayerGold().ToString();
		}
	}


	
	/// <summary>
	/// 开始战斗
	/// </summary>
	public void StartFight(){
        Debug.Log("StartFight111_____________________");
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
		
        //判断精力是否够
        int nWuJiangMp = n_DBManager.m_PlayerDB.F_getPlayerMp();
        StoryObstacleConfigDB.ChildObstacleConfigBasic mCurr = n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();	//当前关卡
        // With too little MP for the current stage, the power alert is shown and the dialog stays
        // open with no server request.
        if (nWuJiangMp < mCurr.m_NeedMP)
        {
            script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Homg_Pro_NotEnoughtPower, null, null, string.Empty);
            return;
        }
        // Builds a comma list of the ids whose row is toggled active; for example, 89024 and 89027
        // give "89024,89027". With nothing selected the list stays empty, and the order follows
        // dictionary enumeration.
        string propsStr = string.Empty;
        ICollection mKeys = Dic_ItemObjList.Keys;
        foreach (int mKey in mKeys)
        {

            if (Dic_ItemObjList[mKey].GetComponent<FightPropDataItem>().GetActiveButton())
            {
                if (propsStr.Length > 0)
                {
                    propsStr += ",";
                }
                propsStr += Dic_ItemObjList[mKey].GetComponent<FightPropDataItem>().GetPropID();
            }
        }
    
		if(nMyTransform==null){
			nMyTransform=transform;
		}
		(nMyTransform.parent).gameObject.SendMessage("StartFightToServer",propsStr);
        // Destroy is deferred to the end of the frame, so the call below still runs on this
        // component.
        Destroy(this.gameObject);
        n_DBManager.OnLevelWasLoaded(1);
	}
	/// <summary>
	/// 返回
	/// </summary>
	void OnBackLastPanel(){
        // The parent receives False as the alert result. Unlike StartFight, this uses nMyTransform
        // without a null check, so it needs Start to have run.
        Debug.Log("OnBackLastPanel_____________________");
		(nMyTransform.parent).gameObject.SendMessage("OnBackLastPanel",AlertMgr.EM_AlertRetVal.False);
		GameObject.Destroy(gameObject);
	}
	
	

	/// <summary>
	/// 获得用户道具列表回调方法
	/// </summary>
	private void F_GetPropsListInfo(string XML, CustomDelegate.AppDelegate nAppDelegate=null){
		// Expects Data/Props elements with integer configId and count attributes; a missing
		// attribute or a non-number throws. The flag is raised even when the reply has no Props,
		// so Update still refreshes the currency labels.
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(XML);
		XmlNodeList _list = xmlDoc.SelectNodes("Data/Props");
		if (_list.Count > 0) {
			foreach (XmlNode xn in _list){
				int _configId = int.Parse(xn.Attributes["configId"].Value);
				int _count = int.Parse(xn.Attributes["count"].Value);
				Dic_PropsList.Add(_configId,_count);
			}
		}
		n_IsGetPropsListInfoSuccess=true;
	}
	/// <summary>
	/// 使用道具
	/// </summary>
	private void UseProp_Btn(int _id){
		// Owned prop: only the selection changes, and the flag is raised so Update reapplies the
		// counts; no server call is made.
		if(Dic_PropsList.ContainsKey(_id)&&Dic_PropsList[_id]>0){
            n_IsGetPropsListInfoSuccess = true;
            //实心道具
            if (_id == 89024)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(true);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(false);
            }
            else if (_id == 89025)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(true);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(false);
            }
            else if (_id == 89026)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(true);
            }
            else
            {
                FightPropDataItem mobj = Dic_ItemObjList[_id].GetComponent<FightPropDataItem>();
                mobj.SetActiveButton(!mobj.GetActiveButton());
            }

            return;
		}else{
			// Not owned: the price is checked against gold when the price type is Gold and against
			// cash for any other type. Too little shows GuanQia_NotEnoughTips and returns before
			// any selection change.
			ShopConfigDB.ShopData mData =n_DBManager.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(_id);
			//此处判断元宝和银两是否足够
			if(mData.m_PriceType==ShopConfigDB.PriceType.Gold){
                if (n_DBManager.m_PlayerDB.F_getPlayerGold() < mData.m_ShopItemPrice)
                {
					script_AlertMgr.F_ShowAlert(GuanQia_NotEnoughTips,string.Empty);
                    return;
                }
            }
            else
            {
                if(n_DBManager.m_PlayerDB.F_getPlayerCash()<mData.m_ShopItemPrice){
					script_AlertMgr.F_ShowAlert(GuanQia_NotEnoughTips,string.Empty);
                    return;
                }
            }


            //实心道具
            if (_id == 89024)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(true);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(false);
            }
            else if (_id == 89025)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(true);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(false);
            }
            else if (_id == 89026)
            {
                n_daoguangObj_01.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_02.GetComponent<FightPropDataItem>().SetActiveButton(false);
                n_daoguangObj_03.GetComponent<FightPropDataItem>().SetActiveButton(true);
            }
            else
            {
                FightPropDataItem mobj = Dic_ItemObjList[_id].GetComponent<FightPropDataItem>();
                mobj.SetActiveButton(!mobj.GetActiveButton());
            }
			if(n_FightUsePropToServerDelegate==null){
				n_FightUsePropToServerDelegate = new CustomDelegate.ReqAsyncDelegate(F_FightUsePropCallFun);	//方法覆盖
			}
			// The selection is shown before the purchase reply; the new count and balances arrive
			// in F_FightUsePropCallFun.
			n_DBManager.m_StoryObstacleDB.FightUsePropToServer(_id, n_FightUsePropToServerDelegate);
		}
	}
	/// <summary>
	/// 战斗使用道具回调方法
	/// </summary>
	private void F_FightUsePropCallFun(string XML, CustomDelegate.AppDelegate nAppDelegate=null){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(XML);
		XmlNodeList _list = xmlDoc.SelectNodes("Data/Props");
		if (_list.Count > 0) {
			foreach (XmlNode xn in _list){
				// Each Props node upserts its count and also carries PlayerGold and PlayerMoney,
				// which overwrite gold and cash, so with several nodes the last node's balances
				// win.
				int _configId = int.Parse(xn.Attributes["configId"].Value);
				int _count = int.Parse(xn.Attributes["count"].Value);
				if(Dic_PropsList.ContainsKey(_configId)){
					Dic_PropsList[_configId]=_count;
				}else{
					Dic_PropsList.Add(_configId,_count);
				}
				int playergolds = int.Parse(xn.Attributes["PlayerGold"].Value);
				int playermoneys = int.Parse(xn.Attributes["PlayerMoney"].Value);
				n_DBManager.m_PlayerDB.F_setPlayerGold(playergolds);
				n_DBManager.m_PlayerDB.F_setPlayerCash(playermoneys);
			}
		}
		// PlayerInfoChange is raised even when the reply had no Props nodes.
		m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
		//商店道具购买没获取背包信息
		n_IsGetPropsListInfoSuccess=true;
	}



}
