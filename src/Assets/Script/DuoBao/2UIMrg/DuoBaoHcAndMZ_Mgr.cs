/*
 * Drives the left and right button groups of this screen and their countdown labels from data held
 * on the object tagged "DBManager". F_Init picks the left button from
 * CD_countdownMgr.F_getIsMianZhang() and the right button from the fighting data's
 * F_N_FaBaoHeCheng_Type(). F_LeftBtnType and F_RightBtnType first hide every button in their group
 * and then show the one chosen. Every frame, Update reads the two remaining countdowns, shows or
 * hides their labels as hh:mm:ss, and toggles the clicked scroll cell's HeChengZhong sprite and
 * the widgets under shouBao_Btn_hui. Once the stored result flag for the clicked id is true and
 * its stored time is 0, Update switches the right button to shou1bao2. The manager references are
 * found by tag in Start and F_Init.
 */
using UnityEngine;
using System;

public class DuoBaoHcAndMZ_Mgr : MonoBehaviour 
{
	public GameObject Button_MianZhan;//免战按钮
	public GameObject MainZhanZhong_hui;//免战中按钮
	public GameObject CD_Mz_Font;
	
	public GameObject Button_hecheng;//合成节按钮
	
	public GameObject Button_shouBao;//收宝按钮
	public GameObject hecheng_Btn_hui;//下面的灰画图
	public GameObject shouBao_Btn_hui;
	public GameObject CD_Hc_Font;

	public GameObject BasicUI_Mgr;//左边列表的那个游戏object挂载
	private GameObject m_DBManager;//db管理器管理器

	private InitTipsManager n_InitTipsManager;//提示管理器
	public GameObject n_SelLimitCheckTipsPrefab;
	//--------------------------------------------------------
	// function	: 按钮类型
	// interface: public
	// input	: EM_RightBtnType
	// output	: void
	// Exception: 
	//--------------------------------------------------------	
	public enum EM_LeftBtnType
	{
		mian2zhang4ke2dian3=1,	//免战牌状态
		mian2zhang4zhong1,
	}
	
	public enum EM_RightBtnType
	{
		bu4ke2he2cheng2=1,	//不可合成状态
		he2cheng2,     		//可合成状态
		deng2dai4shou1bao2,        //等待收宝
		shou1bao2, 			//收宝状态
	}

	private bool b_RefView = true;//决定是否刷新状态开关
	
	// Use this for initialization
	void Start () 
	{
		Find_m_DBManager();
	}

	/// <summary>
	/// 启用或者禁用滚动列表的合成效果画面
	/// </summary>
	private void SetHCStatus(bool value)
	{
		// Uses the static ScrollLayerMgr.N_ClickIndex, which DuobaoScrollBtn.OnClick sets, as the
		// key into TopBarItemDic. If no cell has been registered under that index, nothing
		// changes.
		GameObject o = GameObject.FindGameObjectWithTag("ScrollLayerMgr_DuoBao");
		if(o)
		{
			ScrollLayerMgr s = o.GetComponent<ScrollLayerMgr>();
			if(s!=null)
			{
				int n = ScrollLayerMgr.N_ClickIndex;
				if(s.TopBarItemDic.ContainsKey(n))
				{
					s.TopBarItemDic[n].HeChengZhong.enabled = value;
				}
			}
			else
			{
				Debug.LogWarning("ScrollLayerMgr not get");
			}
		}
		else
		{
			Debug.LogWarning("Tag ScrollLayerMgr_DuoBao not finded");
		}
	}
	
	//--------------------------------------------------------
	// function	: 更新状态
	// interface: private
	// input	: void
	// output	: void
	// Exception:
	//--------------------------------------------------------	
	void Update ()
	{	
		//刷新状态
		
		//免战CD时间跑秒
		if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.CD_countdownMgr.F_getMianZhangRTime()>0)
		{
			CD_Mz_Font.transform.parent.gameObject.SetActiveRecursively(true);
			CD_Mz_Font.GetComponent<UILabel>().enabled = true;
			// The remaining seconds are turned into a string here and parsed back to an int inside
			// TimeProcessFunction.
			CD_Mz_Font.GetComponent<UILabel>().text = TimeProcessFunction(m_DBManager.GetComponent<DBManager>().m_PlayerDB.CD_countdownMgr.F_getMianZhangRTime().ToString());		
			Button_MianZhan.SetActive(false);
		}
		else
		{
			CD_Mz_Font.GetComponent<UILabel>().enabled = false;
			CD_Mz_Font.transform.parent.gameObject.SetActive(false);
			Button_MianZhan.SetActive(true);
		}
		
		//合成CD时间跑秒
		if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.CD_countdownMgr.F_getHeChengRTime()>0)
		{
			CD_Hc_Font.GetComponent<UILabel>().enabled = true;
			CD_Hc_Font.transform.parent.gameObject.SetActive(true);
			CD_Hc_Font.GetComponent<UILabel>().text = TimeProcessFunction(m_DBManager.GetComponent<DBManager>().m_PlayerDB.CD_countdownMgr.F_getHeChengRTime().ToString());
			SetHCStatus(true);
			// While the HeCheng countdown runs, every UIWidget under shouBao_Btn_hui is disabled.
			// The else branch turns them back on.
			UIWidget[]uiW = shouBao_Btn_hui.GetComponentsInChildren<UIWidget>();
			
			if(uiW!=null)
			{
				for (int i = 0; i < uiW.Length; i++) 
				{
					uiW[i].enabled = false;
				}
			}
		}
		else
		{
			CD_Hc_Font.GetComponent<UILabel>().enabled = false;
			SetHCStatus(false);
			UIWidget[]uiW = shouBao_Btn_hui.GetComponentsInChildren<UIWidget>();
			
			if(uiW!=null)
			{
				for (int i = 0; i < uiW.Length; i++) 
				{
					uiW[i].enabled = true;
				}
			}
			CD_Hc_Font.transform.parent.gameObject.SetActive(false);
		}
				
		// When the clicked id has a stored composite time, this text replaces the countdown text
		// set above in the same frame.
		if(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeTimeDic.ContainsKey(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID))
		{
			CD_Hc_Font.GetComponent<UILabel>().text = TimeProcessFunction(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeTimeDic[m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID].ToString());
		}
		
		
		//合成时间到0时恢复按钮为收宝
		if(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveGetResultDic.ContainsKey(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID)
			&& m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeTimeDic.ContainsKey(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID)
			&& m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveGetResultDic[m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID] == true && m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeTimeDic[m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID] == 0)
		{
			// Removing the key and adding it again with false stops this branch from firing again
			// each frame after completion. F_RightBtnType(shou1bao2) then shows only
			// Button_shouBao.
			m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveGetResultDic.Remove(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID);
			m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveGetResultDic.Add(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID,false);
			F_RightBtnType(EM_RightBtnType.shou1bao2);
		}
	}
	
	//------------------------------------
	// function	: 按钮种类初始化
	// interface: public
	// input	: void
	// output	: void
	// Exception: 
	//------------------------------------	
	public void F_Init()
	{
		Find_m_DBManager();
		EM_LeftBtnType leftBtnType=EM_LeftBtnType.mian2zhang4ke2dian3;
		
		//免战状态
		if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.CD_countdownMgr.F_getIsMianZhang())
		{
			leftBtnType = EM_LeftBtnType.mian2zhang4zhong1;
		}
		else
		{
			leftBtnType = EM_LeftBtnType.mian2zhang4ke2dian3;
		}
		F_LeftBtnType(leftBtnType);

		// The int is cast straight to the enum. Values 1 to 4 select one of the four states. Any
		// other value matches no branch in F_RightBtnType, so every right button stays hidden.
		int n_btnStatus = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_N_FaBaoHeCheng_Type();
		F_RightBtnType((EM_RightBtnType)n_btnStatus);

	}
	
	//------------------------------------
	// function	: 左按钮种类设置
	// interface: public
	// input	: EM_LeftBtnType
	// output	: void
	// Exception: 
	//------------------------------------	
	public void F_LeftBtnType(EM_LeftBtnType emLeftBtnType)
	{
		b_RefView = true;
		// Both left buttons are hidden first, so a known value leaves exactly one of them showing.
		Button_MianZhan.SetActiveRecursively(false);
		MainZhanZhong_hui.SetActiveRecursively(false);
		
		if(emLeftBtnType == EM_LeftBtnType.mian2zhang4ke2dian3)//免战牌
		{
			Button_MianZhan.SetActiveRecursively(true);//免战打开
		}
		else if(emLeftBtnType == EM_LeftBtnType.mian2zhang4zhong1)//免战中
		{
			MainZhanZhong_hui.SetActiveRecursively(true);//免战中
		}
	}
	
	//------------------------------------
	// function	: 右按钮种类设置
	// interface: public
	// input	: EM_RightBtnType
	// output	: void
	// Exception: 
	//------------------------------------	
	public void F_RightBtnType(EM_RightBtnType emRightBtnType)
	{
		b_RefView = true;
		hecheng_Btn_hui.SetActiveRecursively(false);
		Button_hecheng.SetActiveRecursively(false);
		
		shouBao_Btn_hui.SetActiveRecursively(false);
		Button_shouBao.SetActiveRecursively(false);
		
		if(emRightBtnType == EM_RightBtnType.bu4ke2he2cheng2)	//不可合成	
		{
			hecheng_Btn_hui.SetActiveRecursively(true);
		}
		else if(emRightBtnType == EM_RightBtnType.he2cheng2)	//可合成	
		{
			Button_hecheng.SetActiveRecursively(true);
		}
		else if(emRightBtnType == EM_RightBtnType.deng2dai4shou1bao2)	//等待收宝	
		{
			shouBao_Btn_hui.SetActiveRecursively(true);            
		}
		else if(emRightBtnType == EM_RightBtnType.shou1bao2)	//可收宝	
		{
			Button_shouBao.SetActiveRecursively(true);
		}
	}

	private void OnClickhechenghui()
	{
		n_InitTipsManager.F_InitTipsPanel();
		n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"法宝碎片不足，您可通过[ff0000]夺宝[ffffff]和[ff0000]冒险[ffffff]获得更多碎片。",-70,false,null);
	}
	
	//-----------将秒数转换为时间字符串-----------
	//-------------------------------------------
	private string TimeProcessFunction(string TimeSecond) 
	{
		string s = string.Empty;
		// Each of the hours, minutes and seconds gets a leading "0" when it is 9 or less. For
		// example, "3725" becomes 1 h 2 m 5 s and then "01:02:05". Zero or negative input gives
		// "00:00:00". int.Parse throws on text that is not a number.
		int _TimeSecond = int.Parse(TimeSecond);
		if(_TimeSecond > 0)
		{
			TimeSpan span = new TimeSpan(0,0,0,_TimeSecond,0);
			string h = string.Empty,m = string.Empty,a = string.Empty;
			if (span.Hours <= 9)
			{
				h = "0";
			}
			if (span.Minutes <= 9)
			{
				m =  "0";
			}
			if (span.Seconds <= 9)
			{
				a = "0";
			}
			s = string.Format(h + "{0}:" + m +"{1}:" + a +"{2}", span.Hours, span.Minutes, span.Seconds);
		}
		else
		{
			s = "00:00:00";
		}
		return s;
	}
	
	//-----------查找数据管理器-----------
	//-------------------------------------------
	private void Find_m_DBManager()
	{
		// Each lookup runs only while the reference is still null, so calling this again from
		// F_Init after Start costs nothing.
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		
		if(n_InitTipsManager == null)
		{
			n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		}
	}
}
