/*
 * Runs the buy buttons of a shop list cell for lucky-draw items. A paid press checks the player's
 * cash or gold against the price and shows a confirm alert, and confirming sends a BuyItem
 * request; the free press sends the request at once. The network callback only raises a flag, and
 * Update handles the reply on a later frame: it shows result alerts, refreshes the list and
 * charges the player once. Alert buttons come back through the method names passed as strings to
 * F_ShowAlert, and n_isFreeButtonDown records which press started the current purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shop_ListCell_LuckyPokeButtonManager : MonoBehaviour {
	
	// Intance for special using
	private static Shop_ListCell_LuckyPokeButtonManager instance;
	
	// local data
	private ShopConfigDB.ShopData n_ShopData;
	private ShopConfigDB.SaleType n_ListType;
	private CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Raised by F_beNetFinish when the request finishes and cleared by Update, which then
	/// processes the reply exactly once.
	/// </summary>
	private bool n_beNetFinish = false;
	
	// manager
	private DBManager n_DBManager;
	private Shop_NetManager n_ShopNetManager;
	private AlertMgr n_AlertManager;
	private Shop_BuyResultTipsManager n_ShopBuyResultTipsManager;
	
	public GameObject n_ShopBuyTipsPrefab;
	public GameObject n_ShopNotEnoughTipsPrefab;
	
	/// <summary>
	/// Blocks a second confirmed request until Update has handled the reply; the free-press path
	/// neither checks nor clears it.
	/// </summary>
	private bool n_beSendRequest = true;
	private bool n_isFreeButtonDown = false;
	
	/// <summary>
	/// Accumulators for F_MultitudeCardResult, emptied at the start of every reply so one purchase
	/// never mixes into the next.
	/// </summary>
	int shopItemBaseID = 0;
	string cardBaseIDs = "";
	string cardGIDs = "";
	int cardNum = 0;
	
	public static Shop_ListCell_LuckyPokeButtonManager getInstance()
	{
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// The tags must exist in the scene, otherwise FindGameObjectWithTag returns null and the
	/// GetComponent call throws.
	/// </summary>
	void Start () 
	{
		n_beNetFinish = false;
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(n_ShopNetManager == null)
		{
			n_ShopNetManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<Shop_NetManager>();
		}
		if(n_AlertManager == null)
		{
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		if(n_ShopBuyResultTipsManager == null)
		{
			n_ShopBuyResultTipsManager = GetComponent<Shop_BuyResultTipsManager>();
		}
	}
	
	void Update()
	{
		if(n_beNetFinish)
		{
			n_beNetFinish = false;
			n_beSendRequest = true;
			
			cardBaseIDs = string.Empty;
			cardGIDs = string.Empty;
			cardNum = 0;
			
			ArrayList n_BuyItemData = n_ShopNetManager.F_GetBuyItemData();
			bool t_Bought = false;
			
			for(int i = 0; i < n_BuyItemData.Count; ++i)
			{
				Shop_NetManager.BuyItemReturnDataType n_ItemData = (Shop_NetManager.BuyItemReturnDataType)n_BuyItemData[i];
				if(n_ItemData.n_Result == 1)
				{
					t_Bought = true;
					// A prop result adds one unit of the shop item id to the player, not of the
					// card id.
					if(n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(n_ItemData.n_CardBaseID.ToString())))
					{
						n_DBManager.m_PropsDB.F_AddPropInPlayer(n_ShopData.m_ShopItemBaseID, 1);
					}
					else if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(n_ItemData.n_CardBaseID))
					{
						
					}
					else if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(n_ItemData.n_CardBaseID))
					{
						
					}
					
					// Lists other than Hot report through the animated alert; Hot lists use the
					// result tips manager instead.
					if(n_ListType != ShopConfigDB.SaleType.Hot)
					{
						
						// Fields are shop item id, card id, card GID and count, e.g. item 5, card
						// 1001, GID 77, count 1 gives "5,1001,77,1".
						string n_tempBuyData = n_ShopData.m_ShopItemBaseID + "," + n_ItemData.n_CardBaseID + "," + n_ItemData.n_CardGID + "," + n_ItemData.n_CardNum;
						if(n_BuyItemData.Count == 1)
						{
							n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, n_tempBuyData, gameObject, "F_ShowBuyCashDetailUIFunction_LuckyPoke");
						}
						else
						{
							// Marks the final entry so the merged alert is shown once, after every
							// entry has been added.
							bool n_beEnd = ((i == n_BuyItemData.Count - 1)?true:false);
							F_MultitudeCardResult(n_ShopData.m_ShopItemBaseID, n_ItemData.n_CardBaseID, n_ItemData.n_CardGID, n_ItemData.n_CardNum, n_beEnd);
						}
					}
					else
					{
						n_ShopBuyResultTipsManager.F_ShowBuyResult();
					}
					
					// For replies with several entries the refresh happens inside
					// F_MultitudeCardResult on the last entry.
					if(n_BuyItemData.Count == 1)
					{
						GetComponent<Shop_CreateListCellManager>().F_ReflashList();
					}
				}
				else
				{
	                print("BuyLuckyPokeFail");
				}
			}
			
			// Charging runs once per reply, not per entry, and only when at least one entry
			// succeeded and the purchase did not come from the free press.
			if(n_ShopData.m_PriceType == ShopConfigDB.PriceType.Cash && n_isFreeButtonDown == false && t_Bought)
			{
				if(n_ShopData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
				{
					// Discounted price is negated and rounded, e.g. price 300 with off 0.8 gives a
					// change of -240.
					float t_MinusCash = n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff * -1f;
					n_DBManager.m_PlayerDB.F_ChangePlayerCash(Mathf.RoundToInt(t_MinusCash));
				}
				else
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerCash(-n_ShopData.m_ShopItemPrice);
				}
			}
			else if(n_isFreeButtonDown == false && t_Bought)
			{
				if(n_ShopData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
				{
					float t_MinusGold = n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff * -1f;
					n_DBManager.m_PlayerDB.F_ChangePlayerGold(Mathf.RoundToInt(t_MinusGold));
				}
				else
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerGold(-n_ShopData.m_ShopItemPrice);
				}
			}
		}
	}
	
	/// <summary>
	/// Joins the ids of several results with pipes and sums the counts; on the last entry it trims
	/// the trailing pipe and shows one alert, e.g. cards 11 and 12 with GIDs 101 and 102, one each,
	/// from item 5 give "5,11|12,101|102,2".
	/// </summary>
	void F_MultitudeCardResult(int m_ShopItemBaseID, int n_CardBaseID, long n_CardGID, int n_CardNum, bool isEnd)
	{
		shopItemBaseID = m_ShopItemBaseID;
		cardNum += n_CardNum;
		cardBaseIDs += (n_CardBaseID + "|");
        cardGIDs += (n_CardGID + "|");
		if(isEnd == true)
		{
			
			cardBaseIDs = cardBaseIDs.Remove(cardBaseIDs.Length - 1, 1);
			cardGIDs = cardGIDs.Remove(cardGIDs.Length - 1, 1);
			
			string n_tempBuyData = shopItemBaseID + "," + cardBaseIDs + "," + cardGIDs + "," + cardNum;
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, n_tempBuyData, gameObject, "F_ShowBuyCashDetailUIFunction_LuckyPoke");
			GetComponent<Shop_CreateListCellManager>().F_ReflashList();
		}
	}
	
	private void F_SetShopData(ShopConfigDB.ShopData ShopData)
	{
		n_ShopData = ShopData;
	}
	
	private void F_SetShopDataListType(ShopConfigDB.SaleType ListType)
	{
		n_ListType = ListType;
	}
	
	/// <summary>
	/// Sends the request without a confirm alert or balance check; the true n_isFreeButtonDown
	/// makes Update skip charging.
	/// </summary>
	public void F_FreeBuyButtonFunction(int Index, ShopConfigDB.ShopData ShopData, ShopConfigDB.SaleType ListType)
	{
		F_SetShopData(ShopData);
		F_SetShopDataListType(ListType);
		if(n_AppDelegate == null)
		{
			// The callback delegate is created once and reused for every request.
			n_AppDelegate = F_beNetFinish;
		}
		n_AlertManager.isLuckPoke = true;
		n_isFreeButtonDown = true;
		
		string tempPostValue = "&ShopItemNameID=" + n_ShopData.m_ShopItemNameID;
		
		Debug.Log("n_ShopNetManager_______" + n_ShopNetManager.name);
		if(n_ListType == ShopConfigDB.SaleType.LuckyPoke)
		{
			// Only lucky-draw lists set LuckyType here; other lists keep whatever value it already
			// held.
			n_ShopNetManager.LuckyType = 1;
		}
		
		n_ShopNetManager.F_SetPostValue(tempPostValue);
		n_ShopNetManager.F_SendRequest(Shop_NetManager.RequestType.BuyItem, n_AppDelegate);
	}
	
	/// <summary>
	/// Checks affordability, then opens either the confirm alert, whose answer goes to
	/// F_BuyLuckyPokeFunction, or the not-enough alert.
	/// </summary>
	public void F_ButtonFunction(int Index, ShopConfigDB.ShopData ShopData, ShopConfigDB.SaleType ListType)
	{
		F_SetShopData(ShopData);
		F_SetShopDataListType(ListType);
		n_isFreeButtonDown = false;
		
		Debug.Log("Gold = " + n_DBManager.m_PlayerDB.F_getPlayerGold() + " Cash = " + n_DBManager.m_PlayerDB.F_getPlayerCash() + " ItemPrice = " + ShopData.m_ShopItemPrice + " PriceType = " + ShopData.m_PriceType);
		
		if(ShopData.m_PriceType == ShopConfigDB.PriceType.Cash)
		{
			// Cash is compared against the discounted price price times off, without rounding.
			if(ShopData.m_ShopItemPrice * ShopData.m_ShopItemOff <= n_DBManager.m_PlayerDB.F_getPlayerCash())
			{
				if(n_ListType == ShopConfigDB.SaleType.LuckyPoke)
				{
					n_ShopNetManager.LuckyType = 0;
					if(Index < 0)
					{
						// A negative Index selects the lucky type by its magnitude, e.g. -2 sets
						// LuckyType 2; zero or positive leaves type 0.
						n_ShopNetManager.LuckyType = Mathf.Abs(Index);
						
						n_AlertManager.isLuckPoke = true;
					}
					
					Debug.Log("F_Invoke<LuckyType>(Type=" + n_ShopNetManager.LuckyType + ",Index=" + Index+")");
				}
				n_AlertManager.F_ShowAlert(n_ShopBuyTipsPrefab, Index.ToString(), gameObject, "F_BuyLuckyPokeFunction");
			}
			else
			{
				n_AlertManager.F_ShowAlert(n_ShopNotEnoughTipsPrefab, null, gameObject, "F_ShowBuyCashUIFunction_LuckyPoke");
			}
		}
		else if(ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
		{
			int n_ShopItemPrice = 0;
			if(n_ListType == ShopConfigDB.SaleType.LuckyPoke)
			{
				n_ShopItemPrice = ShopData.m_ShopItemPrice;
			}
			else
			{
				// Outside lucky-draw lists the gold price is discounted and truncated, e.g. 99
				// with 0.5 gives 49; lucky-draw lists compare the full price.
				n_ShopItemPrice = (int)(ShopData.m_ShopItemPrice * ShopData.m_ShopItemOff);
			}
			
			if(n_ShopItemPrice <= n_DBManager.m_PlayerDB.F_getPlayerGold())
			{
				n_ShopNetManager.LuckyType = 0;
				n_AlertManager.F_ShowAlert(n_ShopBuyTipsPrefab, Index.ToString(), gameObject, "F_BuyLuckyPokeFunction");
			}
			else
			{
				n_AlertManager.F_ShowAlert(n_ShopNotEnoughTipsPrefab, null, gameObject, "F_ShowBuyCashUIFunction_LuckyPoke");
			}
		}
	}
	
	/// <summary>
	/// Sends only on Confirm and while no earlier request is waiting for its reply.
	/// </summary>
	private void F_BuyLuckyPokeFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm && n_beSendRequest == true)
		{
			n_beSendRequest = false;
			if(n_AppDelegate == null)
			{
				n_AppDelegate = F_beNetFinish;
			}
			
			string tempPostValue = "&ShopItemNameID=" + n_ShopData.m_ShopItemNameID;
			
			n_ShopNetManager.F_SetPostValue(tempPostValue);
			n_ShopNetManager.F_SendRequest(Shop_NetManager.RequestType.BuyItem, n_AppDelegate);
		}
	}
	
	/// <summary>
	/// Confirming the not-enough alert opens the cash purchase screen.
	/// </summary>
	private void F_ShowBuyCashUIFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
		{
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI, null, null, null);
		}
	}
	
	/// <summary>
	/// Answer to the result alert shown by Update or F_MultitudeCardResult.
	/// </summary>
	private void F_ShowBuyCashDetailUIFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		// Closing the result of a free press ends that flow; in the FirstShop scene it also
		// advances the step manager there.
		if(n_isFreeButtonDown == true && n_ClickButtonType == AlertMgr.EM_AlertRetVal.forgo)
		{
			Debug.Log("isFreeButtonDown______________");
			if(Application.loadedLevelName == "FirstShop")
			{
				GameObject.Find("00True_FirstShop").GetComponent<TrueData_FirstShopMgr>().Update_Step();
			}
			n_isFreeButtonDown = false;
			return;
		}
		
		if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
		{
			// Reads the last alert's returned string, takes the card id from its first field and
			// the GID from its second, and appends ",0" before passing it to the detail alert.
			string n_TempString = n_AlertManager.F_getLastAlertRetString() + ",0";
			
			string[] t_tempString = n_AlertManager.F_getLastAlertRetString().Split(',');
			long n_CardBaseID = long.Parse(t_tempString[0]);
			string n_CardGID = t_tempString[1];
			if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(n_CardBaseID))
			{
				CardDB.HasHumanCard n_tempCardData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(n_CardBaseID);
				n_DBManager.m_BagDB.F_SetPowerUpCardData(n_tempCardData.baseInfo.id.ToString(), n_CardGID, n_tempCardData.lv_maxAtk.ToString(), n_tempCardData.lv_minAtk.ToString(), n_tempCardData.lv_maxDef.ToString(), n_tempCardData.lv_minDef.ToString(), "1","0", n_tempCardData, null, Bag_TabButtonManager.TabButtonType.PowerUpCard);
			}
			else if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(n_CardBaseID))
			{
				CardDB.HasEquCard n_tempCardData = n_DBManager.m_CardDB.F_GetEquDetailDataForID(n_CardBaseID);
				n_DBManager.m_BagDB.F_SetPowerUpCardData(n_tempCardData.baseInfo.id.ToString(), n_CardGID, n_tempCardData.lv_maxAtk.ToString(), n_tempCardData.lv_minAtk.ToString(), n_tempCardData.lv_maxDef.ToString(), n_tempCardData.lv_minDef.ToString(), "1","0", null, n_tempCardData, Bag_TabButtonManager.TabButtonType.PowerUpWeapon);
			}
			
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, n_TempString, gameObject, "F_ShowDetailFinish");
		}
		else if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.forgo)
		{
			n_ShopBuyResultTipsManager.F_ShowBuyResult();
		}
	}
	
	/// <summary>
	/// After a paid press, closing the detail view shows the result tips; the free flag is cleared
	/// in every case.
	/// </summary>
	private void F_ShowDetailFinish(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.forgo && n_isFreeButtonDown == false)
		{
			n_ShopBuyResultTipsManager.F_ShowBuyResult();
		}
		n_isFreeButtonDown = false;
	}
	
	/// <summary>
	/// Only raises the flag, so the reply is handled in Update rather than inside the network
	/// callback.
	/// </summary>
	private void F_beNetFinish()
	{
		n_beNetFinish = true;
	}
}
