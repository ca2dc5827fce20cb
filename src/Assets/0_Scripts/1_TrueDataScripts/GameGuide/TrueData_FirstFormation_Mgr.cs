/*
 * Drives the formation part of the beginner guide. On start it finds the scene managers, tells the
 * login DB that the formation guide has begun, and fills the first formation slot's picture, name
 * and attack/defence range from the formation DB. An outside caller then moves the guide forward
 * through F_SetGameGuideStep. Steps Two, Four and Six each send a network request with a callback.
 * Each callback records its step in Refresh_step and asks the server for the formation, and that
 * reply only raises b_CallBack_AppDelegate_Refresh. Update picks up the flag on the next frame and
 * calls SetInfoByStep to redraw for the recorded step.
 */
using UnityEngine;

public class TrueData_FirstFormation_Mgr : MonoBehaviour {
	
	/// <summary>
	/// Every element of Pic, lab_Name, Label_ATK and Label_DEF gets the same value, so several
	/// widgets can show one card at once. These four arrays describe the card in formation slot 1.
	/// </summary>
	public GameObject[] Pic;
	public GameObject[] lab_Name;
	public GameObject[] Label_ATK;
	public GameObject[] Label_DEF;
	/// <summary>
	/// The "2" arrays show the card read at step Two, with attack and defence taken from formation
	/// key 2.
	/// </summary>
	public GameObject[] Pic2;
	public GameObject[] lab_Name2;
	public GameObject[] Label_ATK2;
	public GameObject[] Label_DEF2;
	
	/// <summary>
	/// Guide tip whose local y is moved per step; x and z are always kept as they are.
	/// </summary>
	public GameObject BeginnerGuide_Tips2;
	
	/// <summary>
	/// Re-initialised at step Four; null entries are skipped.
	/// </summary>
	public TrueData_ListUI_ListScrollPanel[] n_TrueData_ListUI_ListScrollPanel;
	public TrueData_AlertUI_CardInfoPanel n_TrueData_AlertUI_CardInfoPanel;
	
	/// <summary>
	/// Re-initialised at step Six; null entries are skipped.
	/// </summary>
	public TrueData_ListUI_ListScrollPanel[] n_TrueData_ListUI_ListScrollPanel_WuQi;
	
    private DBManager n_DBManager;
    private AtlasManager n_AtlasManager;
	private AlertMgr n_AlertMgr;
	
    /// <summary>
    /// Each is created on the first use of its step and reused afterwards, so repeated calls pass
    /// the same delegate instance.
    /// </summary>
    private CustomDelegate.AppDelegate n_AppDelegate_Two;
    private CustomDelegate.AppDelegate n_AppDelegate_Four;
    private CustomDelegate.AppDelegate n_AppDelegate_Six;
	
	#region 控制网络返回以后的变化
	/// <summary>
	/// Step to redraw once the formation reply arrives; the step callbacks write it before sending
	/// the fetch, and Update reads it.
	/// </summary>
	private int Refresh_step;
	private CustomDelegate.AppDelegate n_AppDelegate_Refresh;
	/// <summary>
	/// Raised by the formation reply callback and cleared in Update before the redraw, so each
	/// reply leads to one SetInfoByStep call.
	/// </summary>
	private bool b_CallBack_AppDelegate_Refresh = false;
	#endregion
	
	#region Base 系统函数
    // Use this for initialization
    void Start () 
	{
        // Init dereferences n_DBManager at once, so the lookups must run first.
        Find_DbB();
		
		Init();
    }
    void Update()
	{
		#region Refresh
		// The redraw is deferred to Update rather than run inside the network callback. Clearing
		// the flag before SetInfoByStep means a reply that arrives during the redraw schedules
		// another pass on the next frame.
		if(b_CallBack_AppDelegate_Refresh)
		{
			b_CallBack_AppDelegate_Refresh = false;
			SetInfoByStep(Refresh_step);
		}
		#endregion
	}	
	#endregion
	
	#region Init
	private void Init()
	{
		#region 初始化前置条件		
        //初始化阵型面板
        n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Formation, -1);
		#endregion
		
		if(n_AppDelegate_Refresh == null)
		{
			n_AppDelegate_Refresh = new CustomDelegate.AppDelegate(CallBack_AppDelegate_Refresh);
		}

		// Key 1 of the formation dictionary is the first slot. If the dictionary is empty, the
		// widgets keep their scene values and only an error is logged.
		if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 0)
		{
			int CardID = int.Parse(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1].n_CardID);
			SetFirstGnl_Info(CardID);
			
			string strATKInfo = string.Empty;
			strATKInfo = GetATK_Or_Def_ByFormationData(1, 0);
			for(int n=0; n<Label_ATK.Length; n++)
			{
				Label_ATK[n].GetComponent<UILabel>().text = strATKInfo;
			}
			
			strATKInfo = GetATK_Or_Def_ByFormationData(1, 1);
			for(int n=0; n<Label_DEF.Length; n++)
			{
				Label_DEF[n].GetComponent<UILabel>().text = strATKInfo;
			}
		}
		else
		{
			Debug.LogError("Init_____________");
		}
		
		// Both result flags are reset after reading, whichever branch ran.
		n_DBManager.m_FormationDB.F_SetFormationDataResult(false);
		n_DBManager.m_FormationDB.F_SetFormationItemDataResult(false);	
		
		// The tip starts at local y 370, the same height that steps Two, Four, Six and Seven use.
		BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 370f, BeginnerGuide_Tips2.transform.localPosition.z); 
	}
	
	/// <summary>
	/// Builds "min - max" for the card at formation key _idex. _n 0 reads attack, 1 reads defence,
	/// and any other value leaves both at 0, giving "0 - 0". For example, min "120" and max "150"
	/// give "120 - 150". The stored values are strings, so int.Parse throws FormatException if
	/// either is not an integer.
	/// </summary>
	private string GetATK_Or_Def_ByFormationData(int _idex, int _n = 0)
	{
		string strATKInfo = string.Empty;
		int nAttackNmuMin = 0;
		int nAttackNmuMax = 0;
		if(_n == 0)
		{
			nAttackNmuMin = int.Parse(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_idex].n_CardATKMin);
			nAttackNmuMax = int.Parse(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_idex].n_CardATKMax);
		}
		else if(_n == 1)
		{
			nAttackNmuMin = int.Parse(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_idex].n_CardDEFMin);
			nAttackNmuMax = int.Parse(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_idex].n_CardDEFMax);
		}
		strATKInfo = nAttackNmuMin + " - " + nAttackNmuMax;
		return strATKInfo;
	}
	#endregion
	
	
    #region 基础功能函数
    //第一个武将信息时候改变
    private void SetFirstGnl_Info(int nCardId)
    {
        // Looks up the picture and name only for IDs that the general config reports as human
        // cards. For any other ID it logs an error and returns, leaving Pic and lab_Name
        // unchanged.
        Find_DbB();
        string strPic = string.Empty;
        int nName = 0;
        if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            strPic = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
            nName = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).name;       
        }
        else
        {
            Debug.LogError("SetFirstGnl_Info________");
            return;
        }
		
		for(int n=0; n<Pic.Length; n++)
		{
			n_AtlasManager.F_ChangeCardAtlas(Pic[n], strPic, 
            AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		}
        
		for(int n=0; n<lab_Name.Length; n++)
		{
			lab_Name[n].GetComponent<UILabel>().text = n_DBManager.F_GetStrById(nName);
		}
    }
    #endregion
	
	#region 静态方法
	/// <summary>
	/// Runs from Update after the refreshed formation has arrived. Steps other than Two, Four and
	/// Six change nothing.
	/// </summary>
	private void SetInfoByStep(int _nStep)
	{
        if(_nStep == (int)BeginnerGuideDataType.BeginnerGuideStep.Two)
        {
			// The newest card is read under the key equal to the dictionary's count; for example,
			// with 2 cards in formation it reads key 2.
			int Car_GId = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count;
			FormationNetDataType.FormationCardData tmpCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[Car_GId];
			FormationNetDataType.FormationDataCount n_FormationDataCount = n_DBManager.m_FormationDB.F_GetOnFormationDataCount();
			
			// The alert data is a comma-joined string: a fixed leading code, then the card's ID
			// and GID. This GameObject and the method name are handed to the alert manager along
			// with it.
			string _strInfo = "80030," + tmpCardData.n_CardID + "," +  tmpCardData.n_CardGID;
			n_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, 
				_strInfo, gameObject, "F_NewButtonFunction_LuckyPoke");
				
			string _strCardName = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(tmpCardData.n_CardID)).name);
            string _strPic = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(tmpCardData.n_CardID)).pic;
			for(int n=0; n<Pic2.Length; n++)
			{
				n_AtlasManager.F_ChangeCardAtlas(Pic2[n], _strPic,
            		AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
			}
        
			for(int n=0; n<lab_Name2.Length; n++)
			{
				lab_Name2[n].GetComponent<UILabel>().text = _strCardName;
			}
			// Slot-2 attack and defence are filled only when at least two cards are in formation;
			// otherwise those labels keep their previous text.
			if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 1)
			{
				string strATKInfo = string.Empty;
				strATKInfo = GetATK_Or_Def_ByFormationData(2, 0);
				for(int n=0; n<Label_ATK2.Length; n++)
				{
					Label_ATK2[n].GetComponent<UILabel>().text = strATKInfo;
				}

				strATKInfo = GetATK_Or_Def_ByFormationData(2, 1);
				for(int n=0; n<Label_DEF2.Length; n++)
				{
					Label_DEF2[n].GetComponent<UILabel>().text = strATKInfo;
				}
			}
			
        }
		#region buzhen
		else if(_nStep == (int)BeginnerGuideDataType.BeginnerGuideStep.Four)
		{
			for(int n=0; n<n_TrueData_ListUI_ListScrollPanel.Length; n++)
			{
				if(n_TrueData_ListUI_ListScrollPanel[n] != null)
				{
					n_TrueData_ListUI_ListScrollPanel[n].F_Init();
				}
			}
		}
		#endregion
		#region wuqi
		else if(_nStep == (int)BeginnerGuideDataType.BeginnerGuideStep.Six)
		{
			for(int n=0; n<n_TrueData_ListUI_ListScrollPanel_WuQi.Length; n++)
			{
				if(n_TrueData_ListUI_ListScrollPanel_WuQi[n] != null)
				{
					n_TrueData_ListUI_ListScrollPanel_WuQi[n].F_Init();
				}
			}
		}
		#endregion
	}
	#endregion
	
	#region 接口

    /// <summary>
    /// Only steps Two, Four and Six register a callback that leads to a redraw. The other steps act
    /// at once or do nothing.
    /// </summary>
    public void F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep nStep)
    {		
		switch (nStep) 
		{
			case BeginnerGuideDataType.BeginnerGuideStep.One:
				break;
			//**********step2***********	
			//完成抽卡流程(此步还是重用抽卡流程，不过不进行扣元宝进行再进入界面的处理)
			case BeginnerGuideDataType.BeginnerGuideStep.Two:
				//6.抽卡
                #region Step 2 抽卡
                if(n_AppDelegate_Two == null)
                {
                    n_AppDelegate_Two = new CustomDelegate.AppDelegate(CallBack_AppDelegate_Two);
                }
                // The post value must be set before the request is sent, so that NewCard carries
                // "&type=1".
                n_DBManager.m_FormationDB.F_SetPostValue(
                    "&type=" + 1);
                n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.NewCard, n_AppDelegate_Two);
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 370f, BeginnerGuide_Tips2.transform.localPosition.z); 
				break;
				#endregion
			//**********step3***********	
			//直接进面板
			case BeginnerGuideDataType.BeginnerGuideStep.Three:
				#region Step 3 进入布阵（步）（强退）
                //7.进入布阵（步）（强退）                
                break;
                #endregion
            //**********step4***********	
            //布阵副手
			case BeginnerGuideDataType.BeginnerGuideStep.Four:
				#region Step 4 布阵操作 布阵副手（步）
                //8.布阵操作 布阵副手（步） 
                if(n_AppDelegate_Four == null)
                {
                    n_AppDelegate_Four = new CustomDelegate.AppDelegate(CallBack_AppDelegate_Four);
                }
				
				// Its reply runs CallBack_AppDelegate_Four, which fetches the formation before
				// step Four's panels are re-initialised. The same reply fills the bag list that
				// step Five reads.
				n_DBManager.m_BagDB.F_SendNetRequest(
					Bag_TabButtonManager.TabButtonType.Card, 
							"&star=1,2,3,4,5&order=2&type=1&field=1&index=1", n_AppDelegate_Four);
				
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 370f, BeginnerGuide_Tips2.transform.localPosition.z); 
				BeginnerGuide_Tips2.SetActiveRecursively(true);
				break;
			#endregion
			//**********step6***********	
			//激发操作副卡
			case BeginnerGuideDataType.BeginnerGuideStep.Five:
				#region Step 6 布阵操作（激发）
                //9.布阵操作（激发） 
                n_TrueData_AlertUI_CardInfoPanel.F_Init();
				
				CardDB tmpCardDB = n_DBManager.GetComponent<DBManager>().m_CardDB;
				// Takes element 2 of the bag DB's current list and casts it to HasHumanCard. This
				// needs step Four's card list to be loaded with at least three entries; otherwise
				// the index or the cast throws.
				CardDB.HasHumanCard SelectCard = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[2];
		
				string m_SelectCard_CardID = SelectCard.baseInfo.id.ToString();
				string m_SelectCard_GCardID = SelectCard.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue(
                    "&slot=" + 2 + "&id=" + m_SelectCard_GCardID);
                // No callback is passed, so this step causes no UI redraw here.
                n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.CardUpdate  , null);
				break;
			#endregion
			//**********step7***********	
			//武器操作（步）
			case BeginnerGuideDataType.BeginnerGuideStep.Six:
				#region Step 7 武器操作（步）
                //10.武器操作（步）  
                if(n_AppDelegate_Six == null)
                {
                    n_AppDelegate_Six = new CustomDelegate.AppDelegate(CallBack_AppDelegate_Six);
                }

				// The bag list is cleared before the weapon request, so the element 0 that step
				// Nine reads comes from the weapon reply and not from the earlier card list.
				n_DBManager.m_BagDB.F_ClearDataArr();
				
				n_DBManager.m_BagDB.F_SendNetRequest(
					Bag_TabButtonManager.TabButtonType.Weapon, 
							"&star=1,2,3,4,5&order=2&type=2&field=1&index=1", n_AppDelegate_Six);
				
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 370f, BeginnerGuide_Tips2.transform.localPosition.z); 
				break;
			#endregion
			//**********step8***********	
			//用武器替代卡牌
			case BeginnerGuideDataType.BeginnerGuideStep.Seven:
				#region Step 8 用武器替代卡牌
                //11.用武器替代卡牌 以上引导需在引擎端配置好，布阵副将（将武器替换进武将栏），配置信息中断，换成真实二星卡布阵
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 370f, BeginnerGuide_Tips2.transform.localPosition.z);
				break;
				#endregion
			case BeginnerGuideDataType.BeginnerGuideStep.Eight:
				// -192.6 + (-45) places the tip at local y -237.6.
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, -192.6f + (-45f), BeginnerGuide_Tips2.transform.localPosition.z); 
				break;
			case BeginnerGuideDataType.BeginnerGuideStep.Nine:
				BeginnerGuide_Tips2.transform.localPosition = new Vector3(BeginnerGuide_Tips2.transform.localPosition.x, 388, BeginnerGuide_Tips2.transform.localPosition.z); 
				
				CardDB tmpCardDB3 = n_DBManager.GetComponent<DBManager>().m_CardDB;
				// Element 0 of the bag list, now the weapon list from step Six, is cast to
				// HasEquCard. Its GID is posted to slot 2 with "&type=1", and ItemUpdate is sent
				// with no callback.
				CardDB.HasEquCard SelectCard3 = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[0];
		
				string m_SelectCard_CardID3 = SelectCard3.baseInfo.id.ToString();
				string m_SelectCard_GCardID3 = SelectCard3.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue(
                    "&slot=" + 2 + "&id=" + m_SelectCard_GCardID3 + "&type=" + 1);
                n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate, null);	
				break;
			case BeginnerGuideDataType.BeginnerGuideStep.Ten:
				break;
		}	
		
    }
	#endregion
	
	#region 回调函数
	
	/// <summary>
	/// Only raises the flag, so the UI work happens in Update and not inside the network callback.
	/// </summary>
	private void CallBack_AppDelegate_Refresh()
	{
		b_CallBack_AppDelegate_Refresh = true;
	}

    /// <summary>
    /// Refresh_step is set before the formation fetch starts, so the later redraw takes the step
    /// Two branch and shows the newly drawn card.
    /// </summary>
    private void CallBack_AppDelegate_Two()
    {
		Refresh_step = (int)BeginnerGuideDataType.BeginnerGuideStep.Two;
		n_DBManager.m_FormationDB.F_GetFormationFromServer(
			new CustomDelegate.AppDelegate(CallBack_AppDelegate_Refresh));
    }
	
	
	/// <summary>
	/// Records step Four, then fetches the formation; the redraw re-initialises the formation
	/// scroll panels.
	/// </summary>
	private void CallBack_AppDelegate_Four()
    {
		Refresh_step = (int)BeginnerGuideDataType.BeginnerGuideStep.Four;
		
		n_DBManager.m_FormationDB.F_GetFormationFromServer(
			new CustomDelegate.AppDelegate(CallBack_AppDelegate_Refresh));
    }
	
	
	
	/// <summary>
	/// Records step Six, then fetches the formation; the redraw re-initialises the second panel
	/// array.
	/// </summary>
	private void CallBack_AppDelegate_Six()
    {
        Refresh_step = (int)BeginnerGuideDataType.BeginnerGuideStep.Six;	
		n_DBManager.m_FormationDB.F_GetFormationFromServer(
			new CustomDelegate.AppDelegate(CallBack_AppDelegate_Refresh));
    }
	#endregion
	
    /// <summary>
    /// Looks up each manager only while it is still null. AtlasManager and DBManager live on the
    /// same object tagged "DBManager". FindGameObjectWithTag returns null when no object has the
    /// tag, and calling GetComponent on that null throws.
    /// </summary>
    private void Find_DbB()
    {
        if(n_AtlasManager == null)
        {
            n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertMgr == null)
        {
            n_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>(); 
        }
    }
	
}
