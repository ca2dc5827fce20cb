/*
 * Drives one power-up round trip for the selected card or item. F_PowerUpFunction sends the
 * request through the card database with the main card's GID, the material list from the bag and
 * the current type code, and registers F_bePowerUpFinish as the completion callback. That callback
 * only raises a flag; Update consumes it on a later frame, raises a task event and shows an
 * animated alert that names CallBack_QiangHua as its follow-up. CallBack_QiangHua then applies the
 * result: it updates gold, builds a summary of the card's stats before the power-up, writes the
 * finished level, exp and stats back into the bag's power-up entry, and clears the finish data.
 * F_SetPowerUpType must run before F_PowerUpFunction, or the default code "0" is sent.
 */
using UnityEngine;

public class PUR_MainPanel_PowerUpCardManager : MonoBehaviour{
	public PUR_Manager n_PUR_Manager;
	
	
	/// <summary>
	/// Created on the first request and reused by every later one.
	/// </summary>
	private CustomDelegate.AppDelegate n_GetPowerUpRequestAppDelegate;
	
	/// <summary>
	/// Set by the network callback and reset in Update, so each finished request triggers the alert
	/// exactly once.
	/// </summary>
	private bool n_bePowerUpFinish=false;
	/// <summary>
	/// Type code sent with the request. It starts as "0", the same code F_SetPowerUpType assigns
	/// for PowerUpCard.
	/// </summary>
	private string n_PowerUpType="0";
	
	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	private DelegateMgr n_DelegateMgr;
	
	
	/// <summary>
	/// Set in CallBack_QiangHua when the level went up, and cleared again at the end of that
	/// method.
	/// </summary>
	private bool n_PowerUpShowAlertStatus=false;
	// Use this for initialization
	void Start () {
		// Each tagged object must exist with its component by Start. FindGameObjectWithTag returns
		// null when no object has the tag, and the GetComponent call on it would then throw.
		n_DBManager=GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager=GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		n_DelegateMgr=GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
	}
	
	// Update is called once per frame
	void Update () {
		if(n_bePowerUpFinish){
			n_bePowerUpFinish=false;
			n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action,220,null);
			// Refers to CallBack_QiangHua only by its name as a string, so renaming that method
			// means changing this string too.
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_QHZSSuccess, n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID,this.gameObject,"CallBack_QiangHua");
		}
	}
	
	
	public void F_PowerUpFunction(){
		if(n_GetPowerUpRequestAppDelegate==null){
			n_GetPowerUpRequestAppDelegate=new CustomDelegate.AppDelegate(F_bePowerUpFinish);
		}
		// The main card's GID and the material value both come from the bag's current power-up
		// selection. The cached delegate is passed so the result comes back through
		// F_bePowerUpFinish.
		n_DBManager.m_CardDB.F_SendPowerUpCardRequest(
			n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID,
			n_DBManager.m_BagDB.F_GetPowerUpMaterialCardPostValue(),
			n_PowerUpType,
			n_GetPowerUpRequestAppDelegate);
	}
	
	
	private void F_bePowerUpFinish(){
		n_bePowerUpFinish=true;	
	}
	
	
	/// <summary>
	/// Order matters here. The summary string is built from the bag entry before
	/// F_SetPowerUpCardData overwrites it, so the second alert shows the stats from before the
	/// power-up.
	/// </summary>
	void CallBack_QiangHua(){
        string n_FinishPowerUpInfo = string.Empty;
		//更新Player金币
		n_DBManager.m_CardDB.F_UpdatePowerUpFinishPlayerGold();
        // The bag stores the level as a string, and int.Parse throws if it is not numeric.
        // Example: finish level 12 against a stored "10" shows the alert, while 10 against "10"
        // does not.
        if (n_DBManager.m_CardDB.F_GetPowerUpFinishLevel() > int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardLevel) ){
            //强化后的等级，大于强化前的等级即为SHOW提示
            n_PowerUpShowAlertStatus = true;
        }
		// Cards read n_CardData and the finished card data. Every other type reads n_EquData and
		// the finished equipment data, and the slot that does not apply is passed as null.
		if(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType==Bag_TabButtonManager.TabButtonType.PowerUpCard){
			//返回强化成功提示字符串
			n_FinishPowerUpInfo=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardLevel
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.lv_minAtk
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.lv_maxAtk
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.lv_minDef
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.lv_maxDef;
            //根据强化的返回结果设置CARD的数据＊
			n_DBManager.m_CardDB.F_ProcessPowerUpNewCardData(n_DBManager.m_CardDB.F_GetPowerUpFinishLevel(),n_DBManager.m_CardDB.F_GetPowerUpFinishExp());
			//设置武将强化返回结果的背包中的数据
			string n_CardID=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID;
			string n_CardGID=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID;
			// These stats are read only after F_ProcessPowerUpNewCardData has been given the
			// finished level and exp.
			string n_CardATKMax=n_DBManager.m_CardDB.F_GetPowerUpFinishCardData().lv_maxAtk.ToString();
			string n_CardATKMin=n_DBManager.m_CardDB.F_GetPowerUpFinishCardData().lv_minAtk.ToString();
			string n_CardDEFMax=n_DBManager.m_CardDB.F_GetPowerUpFinishCardData().lv_maxDef.ToString();
			string n_CardDEFMin=n_DBManager.m_CardDB.F_GetPowerUpFinishCardData().lv_minDef.ToString();
			string n_CardLevel=n_DBManager.m_CardDB.F_GetPowerUpFinishLevel().ToString();
			string n_CardExp=n_DBManager.m_CardDB.F_GetPowerUpFinishExp().ToString();
			
			// ID, GID and data type are kept from the old entry; only the stats, level and exp
			// change. Keeping the data type means the same branch is taken next time.
			n_DBManager.m_BagDB.F_SetPowerUpCardData(
				n_CardID, n_CardGID, 
				n_CardATKMax, n_CardATKMin, n_CardDEFMax, n_CardDEFMin, 
				n_CardLevel, n_CardExp,
				n_DBManager.m_CardDB.F_GetPowerUpFinishCardData(),
				null,
				n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType);
		}else{
			//返回强化成功提示字符串
			n_FinishPowerUpInfo=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardLevel
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData.lv_minAtk
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData.lv_maxAtk
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData.lv_minDef
				+","+n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData.lv_maxDef;
            //根据强化的返回结果设置CARD的数据＊
			n_DBManager.m_CardDB.F_ProcessPowerUpNewCardData(n_DBManager.m_CardDB.F_GetPowerUpFinishLevel(),n_DBManager.m_CardDB.F_GetPowerUpFinishExp());
			//设置武将强化返回结果的背包中的数据
			string n_CardID=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID;
			string n_CardGID=n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID;
			string n_CardATKMax=n_DBManager.m_CardDB.F_GetPowerUpFinishEquData().lv_maxAtk.ToString();
			string n_CardATKMin=n_DBManager.m_CardDB.F_GetPowerUpFinishEquData().lv_minAtk.ToString();
			string n_CardDEFMax=n_DBManager.m_CardDB.F_GetPowerUpFinishEquData().lv_maxDef.ToString();
			string n_CardDEFMin=n_DBManager.m_CardDB.F_GetPowerUpFinishEquData().lv_minDef.ToString();
			string n_CardLevel=n_DBManager.m_CardDB.F_GetPowerUpFinishLevel().ToString();
			string n_CardExp=n_DBManager.m_CardDB.F_GetPowerUpFinishExp().ToString();
			
			n_DBManager.m_BagDB.F_SetPowerUpCardData(
				n_CardID, n_CardGID, 
				n_CardATKMax, n_CardATKMin, n_CardDEFMax, n_CardDEFMin, 
				n_CardLevel, n_CardExp,
				null,
				n_DBManager.m_CardDB.F_GetPowerUpFinishEquData(),
				n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType);
		}
        //清除强化返回结果
		n_PUR_Manager.F_ClearPowerUpFinishData();
        // The level-up alert carries the comma-separated summary and needs no follow-up object or
        // callback.
        if (n_PowerUpShowAlertStatus == true)
        {
            n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Qiang2Hua4Success, n_FinishPowerUpInfo, (GameObject)null, string.Empty);
        }
        // Reset so that a later result with no level gain does not reuse the flag.
        n_PowerUpShowAlertStatus = false;
	}
	
	/// <summary>
	/// Thin wrapper that forwards to the bag database.
	/// </summary>
	public void F_ClearAllPowerUpData(){
		//清除强化数据
		n_DBManager.m_BagDB.F_ClearAllPowerUpData();	
	}
	
	/// <summary>
	/// Clears through the bag database. CallBack_QiangHua instead goes through n_PUR_Manager.
	/// </summary>
	public void F_ClearPowerUpFinishData(){
		//清除强化返回结果
		n_DBManager.m_BagDB.F_ClearPowerUpFinishData();		
	}
	
	/// <summary>
	/// Maps the selected entry's data type to the code sent with the request. Example: PowerUpArmor
	/// gives "12". A type not listed here leaves the previous code unchanged.
	/// </summary>
	public void F_SetPowerUpType(){
		switch(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType){
		case Bag_TabButtonManager.TabButtonType.PowerUpCard:
			n_PowerUpType="0";
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
			n_PowerUpType="11";
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
			n_PowerUpType="12";
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
			n_PowerUpType="13";
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
			n_PowerUpType="14";
			break;
		}
	}
	
}
