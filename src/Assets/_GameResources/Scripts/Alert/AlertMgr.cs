/*
 * Manages one modal popup at a time: it loads or clones a prefab, parents it under a private
 * camera object cloned from Alert_PopPanel, and remembers a callback target and method name.
 * m_IsShowAlert is the gate. Every alert show method does nothing while it is true.
 * F_SetAlertRetVal and F_SetAlertRetValEx clear it, destroy the view and hide the camera, and
 * F_SetAlertRetVal then reports the result to the stored target through SendMessage. Update turns
 * flags set by HandleEventMsg and by the player data into popups on a later frame. Tips are
 * parented to the scene root and neither check nor set the gate.
 */
using UnityEngine;


public class AlertMgr : EventHandler
{
	/// <summary>
	/// Result codes given to F_SetAlertRetVal. Cancel is the one value that skips the main callback
	/// and goes to the cancel callback instead.
	/// </summary>
	public enum EM_AlertRetVal
	{
		OK = 0,
		Cancel,
		Confirm,
		forgo,
		True,
		False,
	};
	
	/// <summary>
	/// F_ShowOftenAlert uses the ordinal as an index into Alert_OftenUseStr, so values 0 to 23 must
	/// stay in the same order as that array. self_Nor has no path. The prefab-based overloads
	/// record it as the style.
	/// </summary>
	public enum EM_AlertStyle
	{
		Qiang2Hua4Success = 0,			//强化
		DetailDesc,						//卡牌描述
        General,
        FormationDetail,
        Zhuan3Sheng3Success,			//转生
        selectOrder,
        SysMsg,
        Anim_QHZSSuccess,
        Anim_UseBagSucess,
        Anim_ShouQuSucess,
        Home_PlayerBasicInfo,			//玩家基本信息界面
        Home_Pro_XiangXiXinxi,			//详细信息界面
        Home_Pro_ComfirmBox,			//通关结果界面
        Home_Pro_ChoiceBox,				//昆仑界面
        Homg_Pro_NotEnoughtPower,		//出击消耗界面
        Shop_BuyCashUI,					//商店购买界面
        Shop_BuyTipsUI,					//商店提示界面
        Shop_BuyNotEnoughTipsUI,		//余额不足提示界面
        Anim_waiting,					//正在加载界面
        NetWaitingAnimation,			//网络盘旋界面
        Task_Reward,
        Formation_MonsterCardDetailUI,
        Formation_ItemCardDetailUI,
        Home_Pro_UpLv,                  //玩家升级界面
        self_Nor,       //单个界面的提示；
	}; 
	
	/// <summary>
	/// The ordinal indexes Tips_OftenUse in F_ShowTipsWindow. Tips_None opens nothing.
	/// </summary>
	public enum EM_TipsStyle
	{
		Tips_TiShi = 0,	//提示
		Tips_WaitNet,	//等待
		Tips_drift,		//渐出效果
		Tips_None,
	};
	
	
	/// <summary>
	/// Cloned once per scene by CreatCamera. It must contain a UIFilledSprite, which
	/// F_SetAlertBackAlpha recolours.
	/// </summary>
	public GameObject Alert_PopPanel;
	
	/// <summary>
	/// Tip prefabs, indexed by EM_TipsStyle. Update uses element 2 directly for the try-again tip.
	/// </summary>
	public GameObject[]	Tips_OftenUse;
	/// <summary>
	/// Resources.Load paths, filled in Start.
	/// </summary>
	private string[] Alert_OftenUseStr;
	
	/// <summary>
	/// Holds the last style shown, the last result and the last result string. All of these survive
	/// the close, so callers can read them after the alert is gone.
	/// </summary>
	EM_AlertStyle m_ShowAlertStyle;
	EM_AlertRetVal m_ReturnVal;
	string m_alertRetStr;
	/// <summary>
	/// When true, no new alert can open until a close method runs, HideAlertWindow runs or a level
	/// loads.
	/// </summary>
	bool m_IsShowAlert;
	/// <summary>
	/// Set by HandleEventMsg and consumed in Update, so the popup is built on a later frame.
	/// </summary>
	bool m_IsNeedReLogin;
	bool m_IsTryAgain;
    bool m_IsPlayerUpLv;
	
	/// <summary>
	/// The scene object named "Camera". The alert camera, tips and load animations are parented to
	/// it.
	/// </summary>
	GameObject m_ScenceRoot;
	GameObject m_AlertCamera;
	GameObject m_alertView;
	GameObject m_TipView;
	/// <summary>
	/// Callback target and method names. Show calls and F_ShowTipsWindow overwrite them, and
	/// F_SetAlertRetVal reads them.
	/// </summary>
	GameObject m_target;
	string m_functionName;
	string m_functionName_Canel;
	/// <summary>
	/// First UIFilledSprite under the alert camera. Its alpha is reset to 1 on every close.
	/// </summary>
	UIFilledSprite m_AlertBtnImg;
    /// <summary>
    /// Cached in Start. F_ShowPopTipsWindow does nothing when it is null.
    /// </summary>
    InitTipsManager n_InitTipsManager;

    //<summary>
    // Start this instance.
    //</summary>
    void Start()
    {

        // Builds the alert camera, which every show method needs. If no active "Camera" object
        // exists yet, m_AlertCamera stays unset until a level load finds one.
        FindUIRootGameObj();

        //创建

        Alert_OftenUseStr = new string[]	{
			"AlertPrefab/Qiang2Hua4HumanLvUp",				//0
			"AlertPrefab/CardInfo_DetailDesc",				//1
			
			"AlertPrefab/general_Alert",					//2
			"AlertPrefab/ZZZ_CCQ/FormationDetailUIPanel",	//3
			"AlertPrefab/Zhuan3Sheng3_Success",				//4
			
			"AlertPrefab/SelectInfo_Alert",					//5
			"AlertPrefab/SysMsg_Alert",						//6
			
			"AlertPrefab/QHZSSucess",						//7
			"AlertPrefab/UsePropsQKD",						//8
			"AlertPrefab/Shou1Qu3Sucess",					//9
			"AlertPrefab/Pro_PlayerBasicInfo",				//10
			"AlertPrefab/Pro_For_more_information",			//11
			"AlertPrefab/Pro_ComfirmBox",					//12
			"AlertPrefab/Pro_ChoiceBox",					//13
			"AlertPrefab/Pro_NotEnoughtPower",				//14
			"AlertPrefab/ListCell_CashBuyUI",				//15
			"AlertPrefab/Shop_BuyTips",						//16
			"AlertPrefab/Shop_NotEnoughTips",				//17
			"AlertPrefab/WaitAnim",							//18
			"777777",										//19
			"AlertPrefab/Pro_TaskRw",						//20
			"AlertPrefab/ZZZ_CCQ/FormationList_MonsterDetailUIPanel",//21
			"AlertPrefab/ZZZ_CCQ/FormationList_ItemCardDetailUIPanel",//22
            "AlertPrefab/Pro_UpLv"                                    //23
			
		};

        // Requires an object tagged EventManager that carries InitTipsManager.
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
    }
	
	//<summary>
    // Update this instance.
    //</summary>
    void Update()
    {
        // The flag is cleared only when F_ShowAlert succeeds. While another alert is open, the
        // re-login popup is retried every frame and appears once that alert closes.
        if (m_IsNeedReLogin)
        {
            string TipsStrr = "2,78,212";
            if (F_ShowAlert( EM_AlertStyle.General, TipsStrr ))
                m_IsNeedReLogin	= false;
        }

		// The flag is cleared first, so each TryAgain event shows exactly one tip, built from
		// Tips_OftenUse[2] and text id 19.
		if(m_IsTryAgain){
			m_IsTryAgain = false;
			Debug.Log("提示玩家");
		    GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
		    GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(Tips_OftenUse[2],m_DBMgr.F_GetStrById(19));
		}

        // Stops here until the data manager and player data exist.
        if (m_DBMgr == null || m_DBMgr.m_PlayerDB==null)
            return;
        // The flag is cleared before anything else, so this runs once per level-up. Closing with
        // forgo also sends the open alert's callback, because forgo is not Cancel. This frees the
        // gate so the level-up popup can open. That style ignores its null parameter.
        if (m_DBMgr.m_PlayerDB.F_getPlayerIs_UpLv())
        {
            if (m_DBMgr == null || m_DBMgr.m_PlayerDB == null)
                return;
            m_DBMgr.m_PlayerDB.F_setPlayerIs_UpLv(false);
            m_DBMgr.m_XianFuDB.F_RefreshMonstTopNumByPlayerLv();
            F_SetAlertRetVal(EM_AlertRetVal.forgo);
            F_ShowAlert(EM_AlertStyle.Home_Pro_UpLv, null);
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Records the event only. The popup work happens in Update. Other event ids are ignored.
    /// </summary>
    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		if (EventId == EM_GAMEEVENT.NeedReLogin) {
			m_IsNeedReLogin = true;
		}else if(EventId == EM_GAMEEVENT.TryAgain){
			m_IsTryAgain = true;
		}
	}

    /// <summary>
    /// A new scene needs a new camera under that scene's "Camera" object. Resetting the gate and
    /// callback keeps an alert from the previous scene from blocking new ones.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        FindUIRootGameObj();
        m_target = null;	//删除委托指针
        m_functionName = string.Empty;//删除委托方法
        m_IsShowAlert = false;
    }
	
	//<summary>
    // 找到UIRoot
    //</summary>
	void FindUIRootGameObj()
    {
		RegisterEventHandle(EM_GAMEEVENT.TryAgain);
		RegisterEventHandle(EM_GAMEEVENT.NeedReLogin);
		m_ScenceRoot  = GameObject.Find("Camera");
       
		if(m_ScenceRoot){
		CreatCamera();
		}
    }
	
	//<summary>
    // 创建 私有摄像机
    //</summary>
	void CreatCamera()
	{
		m_AlertCamera = (GameObject)Instantiate(Alert_PopPanel) ;
		m_AlertCamera.name = "alertCamera";
		m_AlertCamera.transform.parent = m_ScenceRoot.transform;
		m_AlertCamera.transform.localPosition = new Vector3(0,0,-700);
		m_AlertCamera.transform.localScale = new Vector3(1,1,1);
		m_AlertBtnImg = m_AlertCamera.GetComponentInChildren<UIFilledSprite>();
		m_AlertCamera.transform.gameObject.SetActiveRecursively(false);

    }
	
	/// <summary>
	/// Reports the gate, not whether a view object exists.
	/// </summary>
	public bool F_IsHasAlert(){//if contains window,return true;
		return m_IsShowAlert;
	}
	
	/// <summary>
	/// Closes without recording a result or calling any callback, unlike F_SetAlertRetVal. It also
	/// undoes any camera z shift, such as -490.
	/// </summary>
	public void HideAlertWindow()//if has window,close it
	{
		if(m_IsShowAlert)
		{
			Object.DestroyObject(m_alertView);
			m_alertView = null;
			Resources.UnloadUnusedAssets();
			m_AlertCamera.SetActiveRecursively(false);
			m_AlertCamera.transform.localPosition = new Vector3(0,0,-700);
			m_IsShowAlert = false;
		}
	}
	
	/// <summary>
	/// Returns the target from the last show or tip call. It is cleared only on a level load.
	/// </summary>
	public GameObject GetTarget(){
		return m_target;
	}

    public GameObject AlertCamera{
        get{
            return m_AlertCamera;
        }
    }


    /// <summary>
    /// Returns the name stored by the last show or tip call. F_SetAlertRetVal empties it when it
    /// sends the main callback.
    /// </summary>
    public string GetFunction()
	{
		return m_functionName;
	}
	
	/// <summary>
	/// The callback is stored before CreatAlert, so it stays stored even if creation fails. It
	/// returns false both when blocked and when creation fails. This overload leaves
	/// m_functionName_Canel as an earlier call set it.
	/// </summary>
	public bool F_ShowAlert(EM_AlertStyle style, string alertParameter = "",GameObject CallBackObj = null, string CallBackFunName = "")
	{//call CallBackFun when Alert Window return a MsgContext

        Debug.Log("F_ShowAlert____________________________01+style:"+style+"_alertParameter:"+alertParameter+"_CallBackObj:"+CallBackObj+"_CallBackFunName:"+CallBackFunName);

        if (m_IsShowAlert == false)
		{
			m_target = CallBackObj;
			m_functionName = CallBackFunName;
			if( CreatAlert(style,alertParameter) )
				return true;
		}
		Debug.Log ("m_IsShowAlert = true");
		
		return false;
	}
	
	
	/// <summary>
	/// Same as F_ShowAlert by style, but returns the built view, or null when blocked or when
	/// creation failed.
	/// </summary>
	public GameObject F_ShowAlertWithReturn(EM_AlertStyle style, string alertParameter,GameObject CallBackObj = null, string CallBackFunName = "")
	{//call CallBackFun when Alert Window return a MsgContext
		Debug.Log("F_ShowAlert____________________________01+style:"+style+"_alertParameter:"+alertParameter+"_CallBackObj:"+CallBackObj+"_CallBackFunName:"+CallBackFunName);
		if (m_IsShowAlert == false)
		{
			m_target = CallBackObj;
			m_functionName = CallBackFunName;
			if( CreatAlert(style,alertParameter) )
				return m_alertView;
			else 
				return null;
		}else
			Debug.Log ("m_IsShowAlert = true");
		
		return null;
	}



    /// <summary>
    /// Clones a caller-supplied prefab at z -150 and records style self_Nor. A prefab without
    /// IAlertBase is still shown and still sets the gate, yet the call returns false, so false does
    /// not always mean nothing opened. A null prefab opens nothing but still overwrites the
    /// callback fields.
    /// </summary>
    public bool F_ShowAlert(GameObject PreAlertObj, string alertParameter = "", GameObject CallBackObj = null, string CallBackFunName = "",string CallBackFunName_Canel="")
    {//call CallBackFun when Alert Window return a MsgContext
        if (m_IsShowAlert == false)
        {
            m_target = CallBackObj;
            m_functionName = CallBackFunName;
			m_functionName_Canel = CallBackFunName_Canel;
			if(null != PreAlertObj){

				m_alertView = (GameObject)Instantiate(PreAlertObj);
				Debug.Log("ShowAlert, AlertParameter = " + alertParameter);
				IAlertBase tmp = m_alertView.GetComponent<IAlertBase>();
				
				if(null != tmp)
				{
					// The parameter reaches the view before it is parented and before it is
					// deactivated.
					tmp.F_ShowAlert(alertParameter);
					m_ShowAlertStyle = EM_AlertStyle.self_Nor; 
					
					m_alertView.transform.parent = m_AlertCamera.transform;
					m_alertView.transform.localPosition = new Vector3(0, 0, -150);
	
					m_alertView.transform.localScale = new Vector3(1, 1, 1);
					m_alertView.SetActiveRecursively(false);
					m_IsShowAlert = true;
					m_AlertCamera.transform.gameObject.SetActiveRecursively(true);
					return true;
				}
				else
				{
					m_alertView.transform.parent = m_AlertCamera.transform;
					m_alertView.transform.localPosition = new Vector3(0, 0, -150);
					m_alertView.transform.localScale = new Vector3(1, 1, 1);
					m_alertView.SetActiveRecursively(false);
					m_IsShowAlert = true;

					m_AlertCamera.transform.gameObject.SetActiveRecursively(true);

					Debug.Log("preAletrt Obj is not has IAlertBase");
					return false;
				}
			}
        
        }
        return false;
    }

    /// <summary>
    /// Returns the view whether or not it has IAlertBase. It returns null only when blocked or when
    /// the prefab is null. The cancel callback name is left unchanged.
    /// </summary>
    public GameObject F_ShowAlertWithReturn(GameObject PreAlertObj, string alertParameter, GameObject CallBackObj = null, string CallBackFunName = "")
    {//call CallBackFun when Alert Window return a MsgContext
        if (m_IsShowAlert == false)
        {
            m_target = CallBackObj;
            m_functionName = CallBackFunName;
            if (null != PreAlertObj)
            {

                m_alertView = (GameObject)Instantiate(PreAlertObj);
                Debug.Log("ShowAlert, AlertParameter = " + alertParameter);
                IAlertBase tmp = m_alertView.GetComponent<IAlertBase>();

                if (null != tmp)
                {
                    tmp.F_ShowAlert(alertParameter);
                    m_ShowAlertStyle = EM_AlertStyle.self_Nor;

                    m_alertView.transform.parent = m_AlertCamera.transform;
                    m_alertView.transform.localPosition = new Vector3(0, 0, -150);

                    m_alertView.transform.localScale = new Vector3(1, 1, 1);
                    m_alertView.SetActiveRecursively(false);
                    m_IsShowAlert = true;

                    m_AlertCamera.transform.gameObject.SetActiveRecursively(true);
                    return m_alertView;
                }
                else
                {
                    m_alertView.transform.parent = m_AlertCamera.transform;
                    m_alertView.transform.localPosition = new Vector3(0, 0, -150);
                    m_alertView.transform.localScale = new Vector3(1, 1, 1);
                    m_alertView.SetActiveRecursively(false);
                    m_IsShowAlert = true;

                    m_AlertCamera.transform.gameObject.SetActiveRecursively(true);
                    return m_alertView;
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Picks the prefab by style ordinal and runs no per-style setup, only IAlertBase.F_ShowAlert,
    /// at z -1. For example, Shop_BuyTipsUI (15... ordinal 16) loads "AlertPrefab/Shop_BuyTips",
    /// and its button index is never set on this path. It returns true only when the prefab carries
    /// IAlertBase.
    /// </summary>
    public bool F_ShowOftenAlert(EM_AlertStyle style, string alertParameter,GameObject CallBackObj = null, string CallBackFunName = "",string CallBackFunName_Canel = "")
	{//call CallBackFun when Alert Window return a MsgContext

		Debug.Log ("F_ShowAlert____________________________03");
		if (m_IsShowAlert == false)
		{
			m_target = CallBackObj;
			m_functionName = CallBackFunName;
			m_functionName_Canel = CallBackFunName_Canel;
			if(style != EM_AlertStyle.self_Nor)
			{
				m_alertView = (GameObject)Instantiate(Resources.Load(Alert_OftenUseStr[((int) style)]));
                // The object is named after the enum value, such as "General".
                m_alertView.name = style.ToString();
				if(m_alertView != null)
				{
					IAlertBase tmp;
					if((tmp = m_alertView.GetComponent<IAlertBase>()) != null)
					{
						tmp.F_ShowAlert(alertParameter);
						m_ShowAlertStyle = style; 
						
						m_alertView.transform.parent = m_AlertCamera.transform;
						m_alertView.transform.localPosition = new Vector3(0, 0, -1);
						
						m_alertView.transform.localScale = new Vector3(1, 1, 1);
						m_alertView.SetActiveRecursively(false);
						m_IsShowAlert = true;
						
						m_AlertCamera.transform.gameObject.SetActiveRecursively(true);
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Closes and records the result without sending any callback. Use it when the caller reads the
	/// result through F_getLastAlertRetVal.
	/// </summary>
	public void F_SetAlertRetValEx(EM_AlertRetVal val, string retStr = "")//set return value;。called by curr Alert
	{
		m_alertRetStr = retStr;
		m_ReturnVal = val;
		m_IsShowAlert = false;
		m_AlertCamera.transform.gameObject.SetActiveRecursively(false);
		F_SetAlertBackAlpha(1);
		if(m_alertView != null){
			Object.Destroy(m_alertView);
			m_alertView = null;
		}
	}
	
	/// <summary>
	/// </summary>
	/// <param name="val"></param>
	/// <param name="retStr"></param>
	public void F_SetAlertRetVal(EM_AlertRetVal val, string retStr = "")//set return value;。called by curr Alert
	{
		m_alertRetStr = retStr;
		m_ReturnVal = val;
		m_IsShowAlert = false;
		m_AlertCamera.transform.gameObject.SetActiveRecursively(false);
		F_SetAlertBackAlpha(1);
		if(m_alertView != null){
			Object.Destroy(m_alertView);
			m_alertView = null;
		}
		// Any value except Cancel takes this branch. Cancel with a stored target falls to the
		// cancel branch below.
		if(m_target != null &&  val != EM_AlertRetVal.Cancel)
		{//Call CallBackFun if is exist
			// The name is copied and cleared before SendMessage. A callback that opens another
			// alert sets a new name, and that new name is then not wiped afterwards.
			string FunName = m_functionName;
			m_functionName = string.Empty;   //Delete All MessageContext
			// The target is activated first if it was inactive.
			if(!m_target.activeSelf)
			{
				m_target.SetActive(true);
			}
			// An empty name sends nothing. DontRequireReceiver avoids an error when no component
			// has the method.
			if(FunName.Length > 0)
				m_target.SendMessage(FunName, val,SendMessageOptions.DontRequireReceiver);
		}
        else if (m_target != null && m_functionName_Canel != string.Empty)
        {
            // Reached only when val is Cancel. m_ReturnVal equals Cancel here, and the cancel name
            // stays stored afterwards.
            m_target.SendMessage(m_functionName_Canel, m_ReturnVal,SendMessageOptions.DontRequireReceiver);
        }
	}

	/// <summary>
	/// Destroys any leftover view, resets the camera z, then loads the prefab by an explicit index
	/// and feeds alertParameter to that prefab's own component. A style without a case, such as
	/// self_Nor, leaves the view null and returns false.
	/// </summary>
	bool CreatAlert(EM_AlertStyle style, string alertParameter)
	{
		Debug.Log ("F_ShowAlert____________________________04"+style+"____"+alertParameter);
		if (m_alertView != null)
		{
			Object.Destroy(m_alertView);
			m_alertView = null;
		}
		m_AlertCamera.transform.localPosition = new Vector3(0, 0, -700);
		switch (style)
		{
			case EM_AlertStyle.Qiang2Hua4Success: 
			{
				m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[0]));	
				m_alertView.name = "Alert_Qiang2Hua4HumanLvUp";
				m_alertView.GetComponent<AlertHumanLvUp>().F_SetShowInfo(alertParameter);			
				break;
			}
			case EM_AlertStyle.DetailDesc:
			{
			    m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[1]));
                m_alertView.name = "Alert_DetailDesc";
                m_alertView.GetComponent<CardInfo_DetailDescManager>().Init(alertParameter);
				break;
			}

            case EM_AlertStyle.General:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[2]));
					m_alertView.name = "Alert_General";
					m_alertView.GetComponent<AlertGeneral>().F_SetShowInfo(alertParameter);
					break;
			}
            case EM_AlertStyle.FormationDetail:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[3]));
					m_alertView.name = "Alert_FormationDetailPrefab";
					m_alertView.GetComponent<DetailUIManager>().F_InitPanel(alertParameter);
					break;
			}
            case EM_AlertStyle.Zhuan3Sheng3Success:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[4]));	
					m_alertView.name = "Alert_Zhuan3Sheng3Sucess";
					m_alertView.GetComponent<AlertHumanReLife>().F_SetShowInfo(alertParameter);	
					break;
			}
            case EM_AlertStyle.Anim_QHZSSuccess:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[7]));	
					m_alertView.name = "Anim_QHZSSuccess";
					m_alertView.GetComponent<SuccessAnim>().F_NewCardSuccess(alertParameter);	
					break;
			}
            case EM_AlertStyle.Anim_UseBagSucess:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[8]));
					m_alertView.name = "Anim_UseBagSucess";
					// The flag applies to one use-bag popup only and is reset after it is passed
					// on.
					m_alertView.GetComponent<UseBag>().F_SetUseInfo(alertParameter,isLuckPoke);
                    isLuckPoke = false;
					break;
			}
            case EM_AlertStyle.Anim_ShouQuSucess:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[9]));	
					m_alertView.name = "Anim_ShouQuSucess";
					m_alertView.GetComponent<He2Cheng2>().F_He2Cheng2Sucess(alertParameter);	
					break;
			}
            case EM_AlertStyle.selectOrder:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[5]));	
					m_alertView.name = "Alert_SelectOrder";
					m_alertView.GetComponent<AlertSelectItem>().F_SetShowInfo(alertParameter);			
					break;
			}
            case EM_AlertStyle.SysMsg:
            {
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[6]));
					m_alertView.name = "Alert_SysMsg";
					m_alertView.GetComponent<AlertSysMsg>().F_SetShowInfo(alertParameter);			
					break;
			}		
			case EM_AlertStyle.Shop_BuyCashUI:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[15]));
					break;
			}
			case EM_AlertStyle.Shop_BuyTipsUI:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[16]));
					m_alertView.name = "Alert_Shop_BuyTipsUI";
					// alertParameter must be an integer string. int.Parse throws otherwise.
					m_alertView.GetComponentInChildren<Shop_BuyTipsBtnObjManager>().n_ButtonBuy.GetComponent<Shop_BuyTipsButton>().F_SetButtonIndex(int.Parse(alertParameter));
					break;
			}
			case EM_AlertStyle.Shop_BuyNotEnoughTipsUI:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[17]));
					m_alertView.name = "Alert_Shop_BuyNotEnoughTipsUI";
					break;
			}
			
			case EM_AlertStyle.Home_PlayerBasicInfo:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[10]));
					m_alertView.name = "Alert_Home_PlayerBasicInfo";
					break;
			}
			case EM_AlertStyle.Home_Pro_XiangXiXinxi:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[11]));
					m_alertView.name = "Alert_Home_Pro_XiangXiXinxi";
					// Only this style moves the camera, to -490. The next CreatAlert or
					// HideAlertWindow puts it back to -700.
					m_AlertCamera.transform.localPosition = new Vector3(0, 0, -490);
					break;
			}
			case EM_AlertStyle.Home_Pro_ComfirmBox:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[12]));
					m_alertView.name = "Alert_Home_Pro_ComfirmBox";
					// "Boss" selects the boss box view. Any other value must parse as an integer.
					// For example, "3" runs Find_DBManager and then changerView(3).
					if(alertParameter =="Boss"){
                        m_alertView.GetComponentInChildren<proUiManager>().F_RefreshBossBoxInfoView();
					}else{
                        m_alertView.GetComponentInChildren<proUiManager>().Find_DBManager();
                        m_alertView.GetComponentInChildren<proUiManager>().changerView(int.Parse(alertParameter));
					}

					break;
			}
			case EM_AlertStyle.Home_Pro_ChoiceBox:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[13]));
					m_alertView.name = "Alert_Home_Pro_ChoiceBox";
					break;
			}
			case EM_AlertStyle.Homg_Pro_NotEnoughtPower:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[14]));
					m_alertView.name = "Alert_Homg_Pro_NotEnoughtPower";
					break;
			}
			
			case EM_AlertStyle.Anim_waiting:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[18]));
					m_alertView.name = "Anim_waiting";
					break;
			}
			case EM_AlertStyle.NetWaitingAnimation:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[19]));
					m_alertView.name = "NetWaitingAnimation";
					break;
			}
			
			case EM_AlertStyle.Task_Reward:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[20]));
					m_alertView.name = "Task_Reward";
					m_alertView.GetComponent<Pro_TaskRw>().F_SetShowInfo(alertParameter);
					break;
			}
            case EM_AlertStyle.Formation_MonsterCardDetailUI:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[21]));
					m_alertView.GetComponent<Formation_MonsterCardDetailUI_Manager>().F_InitData(alertParameter);
					break;
			}
			case EM_AlertStyle.Formation_ItemCardDetailUI:
			{
					m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[22]));
					m_alertView.GetComponent<Formation_ItemCardDetailUI_Manager>().F_InitData(alertParameter);
					break;
			}
            case EM_AlertStyle.Home_Pro_UpLv:
            {
                    m_alertView = (GameObject)Instantiate(Resources.Load( Alert_OftenUseStr[23])); 
                    m_alertView.GetComponent<Pro_UpLv>().F_init();
                    break;
            }
         }
         
         
	     // The view is parented at z -10 and deactivated. Recursive activation of the camera then
	     // activates the view as well.
	     if (m_alertView != null)
		 {
			m_ShowAlertStyle = style; 
			
			m_alertView.transform.parent = m_AlertCamera.transform;
			m_alertView.transform.localPosition = new Vector3(0, 0, -10);
			
			m_alertView.transform.localScale = new Vector3(1, 1, 1);
			m_alertView.SetActiveRecursively(false);
			m_IsShowAlert = true;
			
			m_AlertCamera.transform.gameObject.SetActiveRecursively(true);
			return true;
		}
			
		// Logged when the style has no case.
		Debug.Log (" m_alertView == null;\nstyle=" + style +"\npar="+alertParameter); 
		return false;
	}

    /// <summary>
    /// Set by callers before showing Anim_UseBagSucess. CreatAlert clears it after use.
    /// </summary>
    public bool isLuckPoke { get; set; }
	/// <summary>
	/// The callback receives only the result value, so the result string is read through
	/// F_getLastAlertRetString.
	/// </summary>
	public EM_AlertRetVal F_getLastAlertRetVal()
	{
		return m_ReturnVal;
	}
	
	public EM_AlertStyle F_getLastAlertStyle()
	{
		return m_ShowAlertStyle;
	}
	
	public string F_getLastAlertRetString()
	{
		return m_alertRetStr;
	}
	
	/// <summary>
	/// Clamps to the range 0 to 1. For example, 1.5 becomes 1 and -0.2 becomes 0, and the RGB
	/// values stay the same.
	/// </summary>
	public void F_SetAlertBackAlpha(float Alpha)
	{
		if(Alpha > 1)
		{
			Alpha = 1;
		}else{
			if(Alpha < 0)
			{
				Alpha = 0;
			}
		}
		m_AlertBtnImg.color = new Color(m_AlertBtnImg.color.r, m_AlertBtnImg.color.g, m_AlertBtnImg.color.b, Alpha);
	}
	
	/// <summary>
	/// The clone sits at z -150 under the scene root. This class does not track it or destroy it.
	/// </summary>
	public void F_PlayAnimForLoadScence(GameObject Pre_Anim)
	{
		GameObject Anim = (GameObject)Instantiate(Pre_Anim);
		Anim.transform.parent	= m_ScenceRoot.transform;
		Anim.transform.localPosition	= new Vector3(0f,0f,-150f);
		Anim.transform.localScale	= new Vector3(1f,1f,1f);
	}
	
	/// <summary>
	/// Works alongside an open alert and never touches the gate. It does overwrite the callback
	/// target and name that F_SetAlertRetVal later uses. A prefab without ITipBase is still
	/// returned, but it is not parented or positioned.
	/// </summary>
	public GameObject F_ShowTipsWindow(EM_TipsStyle style, string alertParameter, int PosX, int PosY, int PosZ = -202,GameObject CallObj = null, string CallFun = "")
	{//call CallBackFun when Alert Window return a MsgContext
		m_target = CallObj;
		m_functionName = CallFun;
		if(style != EM_TipsStyle.Tips_None)
		{
			GameObject	temp = (GameObject)Instantiate(Tips_OftenUse[((int) style)]);
			if(temp != null)
			{
				ITipBase tmp;
				if((tmp = temp.GetComponent<ITipBase>()) != null)
				{
					tmp.F_ShowTip(alertParameter,CallObj,CallFun);
					temp.transform.parent = m_ScenceRoot.transform;
					temp.transform.localPosition = new Vector3(PosX, PosY, PosZ);
					temp.transform.localScale = new Vector3(1, 1, 1);
					temp.SetActiveRecursively(true);
				}
				return temp;
			}
		}
		
		return null;
	}

    /// <summary>
    /// Only alertParameter is used, and only in the log. Style, position and text are not passed
    /// on, and the method always returns null. The two branches differ only in the delegate handed
    /// to InitTipsManager.
    /// </summary>
    public GameObject F_ShowPopTipsWindow(EM_TipsStyle style, string alertParameter, int PosX = 0, int PosY = 0, int PosZ = -100, CustomDelegate.TipsRetrunDelegate returnCallBack = null)
    {

        Debug.LogError("_____+===:::  " + alertParameter);
        if (n_InitTipsManager != null)
        {
            if (returnCallBack == null)
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(null, string.Empty, -70, true, null);
            }
            else
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(null, string.Empty, -70, true, returnCallBack);
            }
        }

        return null;
    }
}
