/*
 * Shows a prompt with one action button for one of four styles. F_ShowTip parses "style,selfHide"
 * and stores how to notify the caller. Start picks the button style and text from DBManager data,
 * and it arms the hide timer only when selfHide is 1. A click reports the button style to the
 * caller and then acts on it: it uses or buys item 80001/80002, opens the ChongZhi prefab when
 * cash is short, or changes scene. The timer path reports -1 and destroys the tip, but it waits
 * while a ChongZhi child exists.
 */
using UnityEngine;
using System.Timers;

public class TipTiShi : ITipBase
{
	public UILabel TiShiInfo;
	public UISprite DianJiImg;
	public GameObject Pre_ChongZhi;
	
	private enum EM_TipsStyle
	{
		FaLiEmpty,
		RenWuFinsh,
		NewCardOpen,
		PointCoolDown
	}
	
	private enum EM_TipsBtnStyle
	{
		buy,
		use,
		enter
	}
	
	private string m_tipStr = string.Empty;
	private int m_tipStrId = 0;
	private int m_bigFaLi = 0;
	private int m_smallFaLi = 0;
	private int m_NeedCash = 0;

	private bool m_NeedSelfHide = false;
	private GameObject m_ChongZhi = null;
	
	private EM_TipsStyle m_TipStyle;
	private EM_TipsBtnStyle m_btnStyle;
	
	private DBManager m_dbMgr;

	public override void F_ShowTip(string par = "", GameObject CallObj = null,string Fun = "")
	{
		m_CallObj = CallObj;
		m_CallFun = Fun;
		string[] pars = par.Split(new char[]{','});
		if(pars.Length == 2)
		{
			// The cast is unchecked, so a number outside 0–3 matches no case below and leaves the
			// button at its default, buy.
			m_TipStyle = (EM_TipsStyle)int.Parse(pars[0]);
			// Only the value 1 enables self-hiding; any other number leaves the tip open until
			// clicked.
			m_NeedSelfHide = int.Parse(pars[1]) == 1 ? true : false;
		}
	}

	public override void F_ShowTip(string par, CustomDelegate.TipsRetrunDelegate CallBackDeleGate)
	{
		m_CallBackDeleGate = CallBackDeleGate;
		string[] pars = par.Split(new char[]{','});
		if(pars.Length == 2)
		{
			m_TipStyle = (EM_TipsStyle)int.Parse(pars[0]);
			m_NeedSelfHide = int.Parse(pars[1]) == 1 ? true : false;
		}	
	}
	
	void Start()
	{
		m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		showTipInfo();
		if(m_NeedSelfHide == true)
		{
			initTime();
		}
	}

	void Update()
	{
		// Unity's null check on a destroyed object is true, so hiding resumes once the ChongZhi
		// child is gone.
		if(m_IsCanHide == true && m_ChongZhi == null)
		{
			if(m_CallObj != null)
			{
				m_CallObj.SendMessage(m_CallFun,-1);
			}
			else if(m_CallBackDeleGate != null)
			{
				m_CallBackDeleGate(-1);
			}
			Destroy(gameObject);
		}
	}
	
	void showTipInfo()
	{
		if(m_dbMgr != null)
		{
			switch(m_TipStyle)
			{
				case EM_TipsStyle.FaLiEmpty:{
					// The button is use if either item 80001 or 80002 is in stock. Otherwise it is
					// buy, and the shop price of 80001 is kept for the cash check on click.
					m_bigFaLi = m_dbMgr.m_PropsDB.F_GetHasPropsNum(80001);
					m_smallFaLi = m_dbMgr.m_PropsDB.F_GetHasPropsNum(80002);
					if(m_bigFaLi > 0 || m_smallFaLi > 0)
					{
						m_btnStyle = EM_TipsBtnStyle.use;
					}
					else
					{
						m_btnStyle = EM_TipsBtnStyle.buy;
						ShopConfigDB.ShopData tmpShop = m_dbMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80001);
						m_NeedCash = tmpShop.m_ShopItemPrice;
					}
					break;}
					
				case EM_TipsStyle.RenWuFinsh:
				case EM_TipsStyle.NewCardOpen:
				case EM_TipsStyle.PointCoolDown:{
					m_btnStyle = EM_TipsBtnStyle.enter;
					break;}
					
			}
			// Strings 179–182 are formatted with the player name alone. PointCoolDown uses string
			// 183 with the player name and a scene name. Example: FaLiEmpty with stock gives 180,
			// and without stock gives 179.
			if(m_TipStyle != EM_TipsStyle.PointCoolDown)
			{
				switch(m_TipStyle)
				{
					case EM_TipsStyle.FaLiEmpty:{
											if(m_btnStyle == EM_TipsBtnStyle.use)
											{
												m_tipStrId = 180;
											}
											else
											{
												m_tipStrId = 179;
											}
											break;}
					case EM_TipsStyle.NewCardOpen:{
												m_tipStrId = 182;
												break;}
					case EM_TipsStyle.RenWuFinsh:{
												m_tipStrId = 181;
												break;}
												
				}
				m_tipStr = string.Format(m_dbMgr.F_GetStrById(m_tipStrId),m_dbMgr.m_LoginDB.F_GetLoginValue().m_strName);
			}
			else 
			{
				int pointLv = m_dbMgr.m_FormationDB.F_GetPassLevelPointID();
				// A level id of 0 or less leaves the text empty, though the button still shows
				// enter.
				if(pointLv > 0)
				{
					string PointTxt = m_dbMgr.F_GetStrById( (m_dbMgr.m_ConfigDB.m_ClearanceConfig.F_GetScenceById(pointLv).Name));
					m_tipStr = string.Format(m_dbMgr.F_GetStrById(183),m_dbMgr.m_LoginDB.F_GetLoginValue().m_strName,PointTxt);
				}
				else 
				{
					m_tipStr = string.Empty;
				}
			}
			
			TiShiInfo.text = m_tipStr;
			switch(m_btnStyle)
			{
				case EM_TipsBtnStyle.buy:{
										DianJiImg.spriteName = "GouMai";
										break;}
				case EM_TipsBtnStyle.enter:{
										DianJiImg.spriteName = "JinRu";
										break;}
				case EM_TipsBtnStyle.use:{
										DianJiImg.spriteName = "ShiYong";
										break;}
			}
		}
	}
	
	
	void initTime()
	{
		m_HideTime = new System.Timers.Timer(m_HideScend);
		m_HideTime.Elapsed += new ElapsedEventHandler(theout);
		m_HideTime.AutoReset = true;
		m_HideTime.Enabled = true;
	}
	
	public void theout(object source,ElapsedEventArgs e)
	{
		m_IsCanHide = true;
		m_HideTime.Enabled = false;
	}
	
	/// <summary>
	/// The caller receives the enum position: 0 for buy, 1 for use, 2 for enter. It is notified
	/// before the action below runs.
	/// </summary>
	public void OnTiShiClick()
	{
		if(m_CallObj != null)
		{
			m_CallObj.SendMessage(m_CallFun,(int)m_btnStyle);
		}
		else if( m_CallBackDeleGate != null)
		{
			m_CallBackDeleGate((int)m_btnStyle);
		}
		
		switch(m_TipStyle)
		{
			case EM_TipsStyle.FaLiEmpty:{
									if(m_btnStyle == EM_TipsBtnStyle.use)
									{
										// Item 80001 is preferred; one unit of 80002 is used only
										// when 80001 was out of stock when the tip opened.
										if(m_bigFaLi > 0)
										{
											m_dbMgr.m_PropsDB.F_UserProp(80001,1);
										}
										else if(m_smallFaLi > 0)
										{
											m_dbMgr.m_PropsDB.F_UserProp(80002,1);
										}
										Destroy(gameObject);
									}
									else
									{
										// When cash is below the price from Start, the tip stays
										// open for recharging. Otherwise a buy request for 80001
										// is sent and the tip closes.
										if(m_dbMgr.m_PlayerDB.F_getPlayerCash() < m_NeedCash )
										{
											//充值
											CreatChongZhi();
										}
										else
										{
											m_dbMgr.m_ShopDB.F_SendBuyRequest(80001);
											Destroy(gameObject);
										}
									}
									break;}
			case EM_TipsStyle.NewCardOpen:{
										// The enter styles change scene but do not destroy the tip
										// here.
										m_dbMgr.F_ChangeScence("Formation",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
										break;}
			case EM_TipsStyle.PointCoolDown:{
										m_dbMgr.F_ChangeScence("ChuanGuan",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
										break;}
			case EM_TipsStyle.RenWuFinsh:{
										m_dbMgr.F_ChangeScence("TaskScene",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
										break;}

		}
	}

	void CreatChongZhi()
	{
		// For the Web91 game type a request is sent instead of showing the prefab.
		if(m_dbMgr.V_GameType == EM_GameVerType.Web91)
		{
			m_dbMgr.m_ShopDB.F_SendBuyCash91Request();
		}
		else
		{
			// Only one ChongZhi is created. Parenting it to the tip makes it go away with the tip,
			// and while it exists Update will not auto-hide.
			if(m_ChongZhi == null)
			{
				m_ChongZhi = (GameObject)Instantiate(Pre_ChongZhi);
				if(m_ChongZhi != null)
				{
					m_ChongZhi.name = "ChongZhi";
					m_ChongZhi.transform.parent = transform;
					m_ChongZhi.transform.localPosition = new Vector3(0,-316,-10);
					m_ChongZhi.transform.localScale = new Vector3(1,1,1);
					m_ChongZhi.SetActiveRecursively(true);
				}
			}
		}
	}
}
