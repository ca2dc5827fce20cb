/*
 * Runs the confirmation and network steps of a card rebirth. A general alert asks the player to
 * confirm; its answer reaches CallBack_ZhuanShengX, which sends the rebirth request through the
 * card DB or, when cash is short, shows a top-up alert. The request's completion delegate only
 * raises a flag. Update consumes that flag once and plays the success animation, and the
 * animation's end callback, CallBack_ZSPlayEnd, writes the reborn card into the bag and clears the
 * rebirth selection. Alert callbacks are named by string, so renaming those methods breaks the
 * flow.
 */
using UnityEngine;
using CustomDelegate;
public class PUR_MainPanel_ReBirthCardManager : MonoBehaviour
{
	public  PUR_Manager  n_PUR_Manager;
	public GameObject Pre_ChongZhi; //充值
	
	private string n_PowerUpType = "0";
	
	private AppDelegate n_GetRebirthRequestAppDelegate;
	/// <summary>
	/// Set by the network callback and cleared by Update on the next frame, so each finished
	/// request plays the success animation once.
	/// </summary>
	private bool n_beRebirthNetFinish = false;
	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	private DelegateMgr n_DelegateMgr;
	void Start()
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		n_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
	}
	
	void Update()
	{
		if(n_beRebirthNetFinish)
		{
			n_beRebirthNetFinish = false;
			
			// The animation is keyed by the rebirth card still in the bag, that is, the card
			// before rebirth.
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_QHZSSuccess,n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardID,gameObject,"CallBack_ZSPlayEnd");
		}
		
	}
	public void F_RebirthButtonFunction()
	{
		int btnVal = 0;
		int confirmBtnVal =  510;
		int otherConfirmBtnVal =  511;
		// The three values are joined into "0,510,511" as the alert's style string.
		string alertStyleSub = btnVal + "," + confirmBtnVal + "," +otherConfirmBtnVal;
		
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.General,alertStyleSub,gameObject,"CallBack_ZhuanShengX");
		
	}
	
	private void CallBack_ZhuanShengX()
	{
		AlertMgr.EM_AlertRetVal n_ClickButtonType = n_AlertManager.F_getLastAlertRetVal();
		
		// The delegate is created on first use and reused for every later request.
		if(n_GetRebirthRequestAppDelegate == null) n_GetRebirthRequestAppDelegate = new AppDelegate(F_beNetFinish);
		if(n_ClickButtonType == 0)
		{	
			// Sending needs at least 200 player cash; with less, a top-up alert built from
			// Pre_ChongZhi appears instead.
			if(n_DBManager.m_PlayerDB.F_getPlayerCash() >= 200)
			{//充足，倒入
				   // The use-thing status picks the request form: material post value with false,
				   // or "0" with true. The fourth argument is true on the confirm path and false
				   // on the forgo path.
				   if(n_DBManager.m_BagDB.F_GetRebirthUseThingStatus())
				   {
					  n_DBManager.m_CardDB.F_SendRebirthRequest(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID,n_DBManager.m_BagDB.F_GetRebirthMaterialCardPostValue(),false,true,n_GetRebirthRequestAppDelegate);
				   }
				   else
				   {
				      n_DBManager.m_CardDB.F_SendRebirthRequest(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID,"0",true,true,n_GetRebirthRequestAppDelegate);
				   }
				   
			}
			else
			{//不足，打开商城
				   GameObject AnchorObj = GameObject.Find("Anchor");
				   
				   n_AlertManager.F_ShowAlert(Pre_ChongZhi,null,gameObject,"F_ShowBuyCashUIFunction_LuckyPoke","");
			 }
			
		}
		else if(n_ClickButtonType ==  AlertMgr.EM_AlertRetVal.forgo)
		{
			//取消
			if(n_DBManager.m_BagDB.F_GetRebirthUseThingStatus())
				   {
					  n_DBManager.m_CardDB.F_SendRebirthRequest(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID,n_DBManager.m_BagDB.F_GetRebirthMaterialCardPostValue(),false,false,n_GetRebirthRequestAppDelegate);
				   }
				   else
				   {
				      n_DBManager.m_CardDB.F_SendRebirthRequest(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID,"0",true,false,n_GetRebirthRequestAppDelegate);
				   }
		}
	}
	
	private void F_ShowBuyCashUIFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		
	    // Only Confirm opens the shop's buy-cash alert; any other answer just closes.
	    if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)//充值
		{
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI,null,null,null);
		}
	}
	//转生动画播放后，服务器请求数据成功后调用
	void CallBack_ZSPlayEnd()
	{
		int itemID = 510;	
		
		// The string is built before the bag is overwritten below, so its last field is the
		// pre-rebirth card ID.
		string str = n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_CardID +  "," + itemID +  "," + n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardID ;
		
		//卡牌转生
		n_DBManager.m_CardDB.F_ProcessRebirthNewCardData(int.Parse(n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_CardLevel),int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardExp)
		,int.Parse(n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_RebirthSkill));
		// The arguments are evaluated before the call, so the old card's exp and data type are
		// carried into the bag slot that now holds the new card.
		n_DBManager.m_BagDB.F_SetRebirthCardData(n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_CardID,
		n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_CardGID
		,n_DBManager.m_CardDB.F_GetProcessRebirthCardData().lv_maxAtk.ToString(),
		n_DBManager.m_CardDB.F_GetProcessRebirthCardData().lv_minAtk.ToString(),
		n_DBManager.m_CardDB.F_GetProcessRebirthCardData().lv_maxDef.ToString(),
		n_DBManager.m_CardDB.F_GetProcessRebirthCardData().lv_minDef.ToString(),n_DBManager.m_CardDB.F_GetRebirthNewCardData().n_CardLevel,n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardExp,
		n_DBManager.m_CardDB.F_GetProcessRebirthCardData(),null,n_DBManager.m_BagDB.F_GetRebirthCardData().n_DataType);
		
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Zhuan3Sheng3Success,str,null,string.Empty);
		// Clearing happens last, after every read of the rebirth data above.
		n_PUR_Manager.F_ClearRebirthFinishData();
		
	}
	
	/// <summary>
	/// Only raises the flag; all work triggered by the response happens in Update.
	/// </summary>
	void F_beNetFinish()
	{
		n_beRebirthNetFinish = true;
	}
	
	public void F_ClearAllRebirthData()
	{
		n_DBManager.m_BagDB.F_ClearAllRebirthData();
	}
	public void F_ClearRebirthFinishData()
	{
		n_DBManager.m_BagDB.F_ClearRebirthFinishData();
	}
}
