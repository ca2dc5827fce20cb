/*
 * Keeps the client-side bag state. It sends list requests to the game server through m_NetMgr,
 * parses each XML reply into hero card, equipment or prop records, appends them to one shared
 * ArrayList, and records each record's position in id-keyed index dictionaries. Reply handlers are
 * delegates created on first use and then reused, and each one ends by invoking the caller's
 * AppDelegate so the screen can act once the data is in place. Only the prop handler resets its
 * dictionaries, and no handler empties n_DataArr, so a fresh view needs F_ClearDataArr or
 * F_ReSetData first. It also holds the power-up and rebirth selections: one chosen card each plus
 * a set of material GIDs, which status checks turn into numeric result codes using player gold or
 * prop counts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 背包数据表
/// </summary>
public class BagDB : DataBase
{
    /// <summary> 抽卡剩余时间 </summary>
    public int n_TimerDataAllStar = 48 * 60; // 五星抽卡剩余时间48小时
    /// <summary> 抽卡剩余时间 </summary>
    public int n_TimerData4Star = -1; // 四星抽卡剩余时间
    /// <summary> 抽卡剩余时间 </summary>
    public int n_TimerData3Star = -1; // 三星抽卡剩余时间

    /// <summary> Bag 资料表 </summary>
    private ArrayList n_DataArr = new ArrayList(); // 物品列表
    /// <summary> Item 资料表 </summary>
    // < id , index in n_DataArr>
    private Dictionary<string, int> n_ItemDataCountDic = new Dictionary<string, int>(); // id 与 物品列表关系
    /// <summary> Card 资料表 </summary>
    // < card id , index in n_DataArr>
    private Dictionary<string, int> n_CardDataIndexDic = 
        new Dictionary<string, int>(); // 英雄id与列表关系

    // <物品id，数量> v3.2
    private Dictionary<string, int> n_ItemDataNumDic = new Dictionary<string, int>(); // 物品id与数量关系

    //背包卡牌数量
    private string n_BagCardCount = "0";

    /// <summary> (强化/锻造)素材资料表 </summary>
    private Dictionary<string, string> n_PowerUpMaterialCardGIDDic = new Dictionary<string, string>(); // 强化与素材关卡
    /// <summary>
    /// Nothing in this class compares the material count with this cap. The value is only handed
    /// out by F_GetMaxPowerUpMaterialCardCount, so any limit on selections is applied wherever both
    /// numbers are read.
    /// </summary>
    private int n_MaxPowerUpMaterialCardCount = 50; // 强化素材最大数量

    /// <summary> 转生素材资料表 </summary>
    private Dictionary<string, string> n_RebirthMaterialCardGIDDic = new Dictionary<string, string>();


    /// <summary>
    /// Response handlers are created lazily on the first request that needs them and then reused.
    /// The god list delegate parses card, power-up card, power-up material, rebirth card and
    /// rebirth material replies, and the equipment delegate parses every equipment-type tab.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_GodListDataReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_EquListDataReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_ItemListDataReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_PowerUpCardListDataReqDelegate;

    /// <summary>New Check Data</summary>
    private CustomDelegate.ReqAsyncDelegate n_CheckGodListDataReqDelegate;
    /// <summary>
    /// The check handlers only test whether a reply contains any rows and store the answer in
    /// n_CheckListDataStatus. They never touch n_DataArr or the index dictionaries.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_CheckEquListDataReqDelegate;
    private bool n_CheckListDataStatus = false; // 是否有资料 (True : 有  False : 没有)
    /// <summary>
    /// Written by F_SendNetRequest so that F_SendCheckNetDataRequest can repeat the same list
    /// command for the tab that was last loaded.
    /// </summary>
    private Bag_TabButtonManager.TabButtonType n_LastButtonType;
    // v3.21 
    private CustomDelegate.ReqAsyncDelegate n_GetBagCardCountDelegate = null;
    // v3.22  
    private CustomDelegate.ReqAsyncDelegate n_GetFreeBuyDataDelegate = null;

    private CustomDelegate.ReqAsyncDelegate n_UseItemReqAsyncDelegate;


    // v3.25 
    private int n_PowerUpCardNeedGold;

#region Clas2
    /// <summary>
    /// Snapshot of the card picked for power-up or rebirth. The string fields use "-1" to mean
    /// nothing is selected, and n_CardData or n_EquData holds the full record. Because this is a
    /// struct, the getters return copies: assigning a field on a returned value does not change the
    /// selection here, so use the setters instead.
    /// </summary>
    public struct PRCardData
    {
        /// <summary> 卡牌 ID </summary>
        public string n_CardID;
        /// <summary> 卡牌 GID </summary>
        public string n_CardGID;

        /// <summary> ATK Max </summary>
        public string n_CardATKMax;
        /// <summary> ATK Min </summary>
        public string n_CardATKMin;
        /// <summary> DEF Max </summary>
        public string n_CardDEFMax;
        /// <summary> DEF Min </summary>
        public string n_CardDEFMin;

        /// <summary> 等级 </summary>
        public string n_CardLevel;
        /// <summary> 经验 </summary>
        public string n_CardExp;

        /// <summary> 资料种类 </summary>
        public CardDB.HasHumanCard n_CardData;
        public CardDB.HasEquCard n_EquData;
        /// <summary>
        /// Tab type the selection came from; it is Null in the empty state.
        /// </summary>
        public Bag_TabButtonManager.TabButtonType n_DataType;
    }
#endregion

    /// <summary>
    /// F_InitData starts both selections with every string at "-1" and null card records. Code that
    /// reads n_CardData must first check n_CardID against "-1", as F_CheckRebirthMaterialStatus
    /// does.
    /// </summary>
    private PRCardData n_PowerUpCardData;
    private PRCardData n_RebirthCardData;

    // v3.3 
    // 用于转生，卡牌转生true，物品转生false
    private bool n_ItemRebirthORCardRebirth = false;
    /// <summary>
    /// Set only through F_SetCanRebirthStatus and reset to false by both rebirth clear methods.
    /// Nothing else in this class reads it.
    /// </summary>
    private bool n_CanRebirthStatus = false;

    // v3.3 checkbox
    private bool n_CheckBoxStatus = false;


	public BagDB()
	{

	}

    /// <summary>
    /// Puts both selections into the "-1" empty state with null records. F_InitPowerUpCardData and
    /// F_InitRebirthCardData differ: they store new empty card objects instead of null and leave
    /// n_CardGID and n_DataType as they were.
    /// </summary>
    public override void F_InitData()
    {
        F_SetPowerUpCardData("-1", "-1", "-1", "-1", "-1", "-1", "-1", "-1", null, null, Bag_TabButtonManager.TabButtonType.Null);
        F_SetRebirthCardData("-1", "-1", "-1", "-1", "-1", "-1", "-1", "-1", null, null, Bag_TabButtonManager.TabButtonType.Null);
    }

    public override void F_ReSetData()
    {
        // Empties the shared list and the card and item index dictionaries. n_ItemDataNumDic, the
        // material sets and the selections are left as they are.
        F_ClearDataArr();
    }

    /// <summary>
    /// No server data is fetched here; lists are requested per tab through F_SendNetRequest.
    /// </summary>
    public override void F_GetGameDataFromServer()
    { }

    protected override void CheckAllDataReal()
    {}

#region NetRequest
    //------------------------
    //      NetRequest
    //------------------------
    /// <summary>
    /// 一般请求
    /// </summary>
    /// <param name="nButtonType"> 按钮类型 </param>
    /// <param name="nPostValue"> Post Value (Type : String) format type : "&type=1" (类型不同拼合方式)</param>
    /// <param name="nAppDelegate"> Delegate </param>
    public void F_SendNetRequest(Bag_TabButtonManager.TabButtonType nButtonType, string nPostValue = "", CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // v3.3
        n_LastButtonType = nButtonType;

        // Each tab maps to one server command with nPostValue appended, and the reply is routed to
        // either the card parser or the equipment parser; both append to n_DataArr. A tab type
        // that is not listed in the switch sends nothing, and its callback is never called.
        Debug.LogWarning("Send Bag NetRequest : Type = " + n_LastButtonType);

        // v3.21
        switch (nButtonType)
        {
            case Bag_TabButtonManager.TabButtonType.Card:
                if (n_GodListDataReqDelegate == null)
                    n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            case Bag_TabButtonManager.TabButtonType.Weapon:
            case Bag_TabButtonManager.TabButtonType.Armor:
            case Bag_TabButtonManager.TabButtonType.Mounts:
            case Bag_TabButtonManager.TabButtonType.Treatrue:
                if (n_EquListDataReqDelegate == null)
                    n_EquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetEquListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_EquListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_EquListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            // Unlike the other tabs, the prop list ignores nPostValue and first resets
            // n_CheckListDataStatus to false.
            case Bag_TabButtonManager.TabButtonType.Item:
                // v3.21
                n_CheckListDataStatus = false;

                if (n_ItemListDataReqDelegate == null)
                    n_ItemListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetItemListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("HAS_PROPS_LIST", n_ItemListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("HAS_PROPS_LIST", n_ItemListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            // The power-up, material and rebirth card lists return hascard rows, so they reuse the
            // card parser even though the server command differs.
            case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                if (n_GodListDataReqDelegate == null) 
                    n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;
    
            // The power-up equipment tabs send the same STRENGTHEN_CARD_LIST command as
            // PowerUpCard but parse the reply for hasEqu rows. The tab type alone decides which
            // XML element is read.
            case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                if (n_EquListDataReqDelegate == null) 
                    n_EquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetEquListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_EquListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_EquListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                if (n_GodListDataReqDelegate == null) 
                    n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                if (n_EquListDataReqDelegate == null) 
                    n_EquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetEquListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_EquListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_EquListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            case Bag_TabButtonManager.TabButtonType.ReBirthCard:
                if (n_GodListDataReqDelegate == null) 
                    n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("REBORN_CARD_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("REBORN_CARD_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;

            case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
                if (n_GodListDataReqDelegate == null) 
                    n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);


                if (nAppDelegate == null)
                    m_NetMgr.F_SendGameRequestAsync("REBORN_USE_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
                else
                    m_NetMgr.F_SendGameRequestAsync("REBORN_USE_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;
        }
    }

    /// <summary> 英雄卡牌资料表请求 </summary>
	private void F_GetGodListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument XmlDoc = new XmlDocument();
		// With XmlResolver set to null, the parser does not resolve external entities or DTD
		// references named in the server text.
		XmlDoc.XmlResolver = null;
		XmlDoc.LoadXml(XML);
        Debug.Log("XMLGodList = " + XML);

        // Only hascard children of the root Data element are read. An empty or mismatched reply
        // adds no rows and still runs the callback.
        XmlNodeList xnList = XmlDoc.SelectNodes("Data/hascard");

        if (xnList.Count > 0)
        {
            foreach (XmlNode xn in xnList)
            {
                CardDB.HasHumanCard hasCardtemp = new CardDB.HasHumanCard();
                // Every attribute is converted with int.Parse or long.Parse. A missing attribute
                // or a non-numeric value throws here, before any later row is added and before the
                // callback runs.
                hasCardtemp.id = long.Parse(xn.Attributes["id"].Value);
                hasCardtemp.level = int.Parse(xn.Attributes["lv"].Value);
                hasCardtemp.Exp = int.Parse(xn.Attributes["exp"].Value);
                hasCardtemp.ReincarSkill = int.Parse(xn.Attributes["zsSkill"].Value);
                hasCardtemp.ReLifeTime = int.Parse(xn.Attributes["Reincar"].Value);
                hasCardtemp.isUse = (int.Parse(xn.Attributes["use"].Value) == 1 ? true : false);

                int xnbaseCardId = int.Parse(xn.Attributes["baseCardId"].Value);
                // A row whose baseCardId is unknown to the card config gets a null baseInfo and is
                // skipped entirely: it is neither indexed nor appended.
                hasCardtemp.baseInfo = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(xnbaseCardId);

                if (hasCardtemp.baseInfo != null && !n_CardDataIndexDic.ContainsKey(xn.Attributes["id"].Value))
                {
                    // The stored index is n_DataArr.Count before the Add below, which is the slot
                    // the card is about to take. With three entries already present, the new card
                    // is recorded at index 3.
                    n_CardDataIndexDic.Add(xn.Attributes["id"].Value, n_DataArr.Count);
                }
                else if (hasCardtemp.baseInfo != null)
                {
                    // A repeated id keeps its first index. The repeated row is still appended
                    // below, so the list can hold more entries than the dictionary has keys.
                    Debug.Log("find the same key :" + xn.Attributes["id"].Value);
                }

                // Each accepted card is first passed to the card database's CountHumCardInfo and
                // then appended.
                if (hasCardtemp.baseInfo != null)
                {
                    // v3,2
                    m_DBMgr.m_CardDB.CountHumCardInfo(hasCardtemp);
                    n_DataArr.Add(hasCardtemp);
                }
            }
        }

        // The callback runs whether or not any row was parsed.
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
        else
        {
            Debug.Log("QQQ");
        }
	}

    /// <summary> (武器, 防具, 坐骑, 珍宝)卡牌资料表请求 </summary>
	private void F_GetEquListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument XmlDoc = new XmlDocument();
		XmlDoc.XmlResolver = null;
		XmlDoc.LoadXml(XML);
		
        // Equipment rows are resolved through the weapon config, and a row whose baseEquId is not
        // found is dropped. Accepted rows are indexed, at the position they take in n_DataArr, in
        // the same dictionary as hero cards.
        XmlNodeList xnList = XmlDoc.SelectNodes("Data/hasEqu");

        if (xnList.Count > 0)
        {
            foreach (XmlNode xn in xnList)
            {
                CardDB.HasEquCard hasEquipmenttemp = new CardDB.HasEquCard();
                hasEquipmenttemp.id = long.Parse(xn.Attributes["id"].Value);
                hasEquipmenttemp.level = int.Parse(xn.Attributes["lv"].Value);
                hasEquipmenttemp.Exp = int.Parse(xn.Attributes["exp"].Value);
                hasEquipmenttemp.isUse = (int.Parse(xn.Attributes["use"].Value) == 1 ? true : false);

                hasEquipmenttemp.baseInfo = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(xn.Attributes["baseEquId"].Value));


                if (hasEquipmenttemp.baseInfo != null)
                {
                    n_CardDataIndexDic.Add(xn.Attributes["id"].Value, n_DataArr.Count);
                    // v3.2
                    m_DBMgr.m_CardDB.CountEquCardInfo(hasEquipmenttemp);
                    n_DataArr.Add(hasEquipmenttemp);
                }
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
	}

    /// <summary> 物品资料表请求 </summary>
    private void F_GetItemListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // v3.2
        if (n_ItemDataCountDic == null) n_ItemDataCountDic = new Dictionary<string, int>();
        else n_ItemDataCountDic.Clear();

        // Both item dictionaries are rebuilt on every prop reply, but n_DataArr is not cleared
        // here. Recorded indexes therefore count any entries already in the list ahead of the
        // props.
        if (n_ItemDataNumDic == null) n_ItemDataNumDic = new Dictionary<string, int>();
        else n_ItemDataNumDic.Clear();

		XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);

        XmlNodeList xnList = XmlDoc.SelectNodes("Data/hasProp");

        if (xnList.Count > 0)
        {
            foreach (XmlNode xn in xnList)
            {
                PropsDB.hasProps hasPropstemp = new PropsDB.hasProps();
                // The key is the prop's base id rather than an instance id, so both dictionaries
                // hold one entry per prop type.
                hasPropstemp.id = int.Parse(xn.Attributes["baseProps"].Value);
                hasPropstemp.num = int.Parse(xn.Attributes["num"].Value);

                hasPropstemp.propBase = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(hasPropstemp.id);

                // A prop missing from the config is still indexed and appended, just without a
                // name or description.
                if (hasPropstemp.propBase != null)
                {
                    // v3.21
                    hasPropstemp.name = m_DBMgr.F_GetStrById(hasPropstemp.propBase.nameId);
                    hasPropstemp.desc = m_DBMgr.F_GetStrById(hasPropstemp.propBase.desc);
                }

                // v3.2
                if (!n_ItemDataCountDic.ContainsKey(xn.Attributes["baseProps"].Value))
                {
                    // The first row wins for both index and count. A second row with the same
                    // baseProps is appended to the list but shows up in neither dictionary.
                    n_ItemDataCountDic.Add(xn.Attributes["baseProps"].Value, n_DataArr.Count);
                }

                if (!n_ItemDataNumDic.ContainsKey(xn.Attributes["baseProps"].Value))
                {
                    n_ItemDataNumDic.Add(xn.Attributes["baseProps"].Value, hasPropstemp.num);
                }

                n_DataArr.Add(hasPropstemp);
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
#endregion

#region New Request
    /// <summary>
    /// v3.3 检查有无资料请求
    /// </summary>
    /// <param name="nPostValue">post </param>
    /// <param name="nAppDelegate">委托</param>
    public void F_SendCheckNetDataRequest(string nPostValue = "", CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Repeats the request for n_LastButtonType, so F_SendNetRequest must have run first. The
        // reply only sets n_CheckListDataStatus, which tells the caller whether the tab has rows
        // without reloading the bag. Item has no case here, so for that tab nothing is sent and
        // the callback is not called.
        switch (n_LastButtonType)
        {
            case Bag_TabButtonManager.TabButtonType.Card:
                if (n_CheckGodListDataReqDelegate == null)
                    n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);

                m_NetMgr.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true);
                
                break;

            case Bag_TabButtonManager.TabButtonType.Weapon:
            case Bag_TabButtonManager.TabButtonType.Armor:
            case Bag_TabButtonManager.TabButtonType.Mounts:
            case Bag_TabButtonManager.TabButtonType.Treatrue:
                if (n_CheckEquListDataReqDelegate == null)
                    n_CheckEquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckEquListDataDelegate);

                m_NetMgr.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_CheckEquListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                if (n_CheckGodListDataReqDelegate == null)
                    n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);


                m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                if (n_CheckEquListDataReqDelegate == null)
                    n_CheckEquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckEquListDataDelegate);

                m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_CARD_LIST" + nPostValue, n_CheckEquListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                if (n_CheckGodListDataReqDelegate == null)
                    n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);


                m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                if (n_CheckEquListDataReqDelegate == null)
                    n_CheckEquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckEquListDataDelegate);

                m_NetMgr.F_SendGameRequestAsync("STRENGTHEN_USE_LIST" + nPostValue, n_CheckEquListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.ReBirthCard:
                if (n_CheckGodListDataReqDelegate == null)
                    n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);


                m_NetMgr.F_SendGameRequestAsync("REBORN_CARD_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true);

                break;

            case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
                if (n_CheckGodListDataReqDelegate == null)
                    n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);


                m_NetMgr.F_SendGameRequestAsync("REBORN_USE_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true);
                break;
        }
    }

    private void F_GetCheckGodListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);

        XmlNodeList xnList = XmlDoc.SelectNodes("Data/hascard");

        // Any hascard row counts as data, even one whose base card is unknown; no config lookup
        // happens here.
        if (xnList.Count > 0)
            n_CheckListDataStatus = true;
        else
            n_CheckListDataStatus = false;
    
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    private void F_GetCheckEquListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);

        XmlNodeList xnList = XmlDoc.SelectNodes("Data/hasEqu");

        if (xnList.Count > 0)
            n_CheckListDataStatus = true;
        else
            n_CheckListDataStatus = false;

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    public bool F_GetCheckListDataStatus()
    {
        return n_CheckListDataStatus;
    }
#endregion

	/// <summary>
	/// Get the flag of Free-toBuy state
	/// </summary>
	public void F_SendGetFreeBuyDataRequest(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_GetFreeBuyDataDelegate == null) 
            n_GetFreeBuyDataDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFreeBuyDataDelegate);

        // The reply sets the three draw timer fields through F_GetFreeBuyDataDelegate.
        m_NetMgr.F_SendGameRequestAsync("FREE_QIAN_KUN_DAI_TIME", n_GetFreeBuyDataDelegate, nAppDelegate, false, 0, true);
	}

    /// <summary>
    /// v3.22 免费购买卡牌，时间数据请求
    /// </summary>
    /// <param name="XML"></param>
    /// <param name="nAppDelegate"></param>
	private void F_GetFreeBuyDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument XmlDoc = new XmlDocument();
		XmlDoc.XmlResolver = null;
		XmlDoc.LoadXml(XML);

		XmlNodeList xnList = XmlDoc.SelectNodes("Data/Result");

		if (xnList.Count > 0)
		{
			foreach (XmlNode xn in xnList)
			{
				// Type 1 fills the three-star timer, 2 the four-star timer and 3 the all-star
				// timer. Other types are ignored, and if a type repeats, the last row wins. Until
				// a reply arrives the fields keep their start values: 2880 (48 * 60) for all-star
				// and -1 for the others.
				if (int.Parse(xn.Attributes["type"].Value) == 1)
				{
					n_TimerData3Star =  int.Parse(xn.Attributes["value"].Value);
				}
				else if (int.Parse(xn.Attributes["type"].Value) == 2)
				{
					n_TimerData4Star = int.Parse(xn.Attributes["value"].Value);
				}
				else if (int.Parse(xn.Attributes["type"].Value) == 3)
				{
					n_TimerDataAllStar =  int.Parse(xn.Attributes["value"].Value);
				}
			}
		}

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
	}

    /// <summary>
    /// v3.21 包包卡牌数量
    /// </summary>
    public void F_SendItemCountRequest(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_GetBagCardCountDelegate == null)
            n_GetBagCardCountDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetBagCardCountDelegate);

        if (nAppDelegate == null)
            m_NetMgr.F_SendGameRequestAsync("GET_PACKAGE_COUNT", n_GetBagCardCountDelegate, null, false, 0, true);
        else
            m_NetMgr.F_SendGameRequestAsync("GET_PACKAGE_COUNT", n_GetBagCardCountDelegate, nAppDelegate, false, 0, true);
    }

    /// <summary>
    /// v3.21 包包卡牌数量委托
    /// </summary>
    private void F_GetBagCardCountDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);

        XmlNodeList xnList = XmlDoc.SelectNodes("Data/Package");

        if (xnList.Count > 0)
        {
            foreach (XmlNode xn in xnList)
            {
                // If there are several Package rows, the last Count wins. The value is kept as the
                // raw string, starting at "0", and F_GetBagCardCount returns it unchanged.
                n_BagCardCount = xn.Attributes["Count"].Value;
            }
        }

        if (nAppDelegate != null) nAppDelegate();
    }


    /// <summary> v3.21 取得卡包卡牌数量 </summary>
    public string F_GetBagCardCount()
    {
        return n_BagCardCount;
    }

    /// <summary> 取得资料表 </summary>
    public ArrayList F_GetDataArr()
    {
        // Returns the live list itself. A caller that inserts or removes entries shifts the
        // positions the index dictionaries point to.
        return n_DataArr;
    }

    /// <summary> 清除资料  </summary>
    public void F_ClearDataArr()
    {
        n_DataArr.Clear();

        n_CardDataIndexDic.Clear();
        n_ItemDataCountDic.Clear();
    }

    /// <summary> 取得物品索引 字典 </summary>
    public Dictionary<string, int> F_GetItemDataIndexDic()
    {
        return n_ItemDataCountDic;
    }

    /// <summary>取得物品数量 </summary>
    public int F_GetItemNumber(string id)
    {
        // Returns the count recorded from the last prop list, or -1 for an id not in it, so -1
        // means unknown rather than zero. F_CheckRebirthMaterialStatus uses that to fall back to
        // the props database.
        if (n_ItemDataNumDic != null && n_ItemDataNumDic.ContainsKey(id))
            return n_ItemDataNumDic[id];
        else
            return -1;
    }

    /// <summary> 取得卡牌索引 字典 </summary>
    public Dictionary<string, int> F_GetCardDataIndexDic()
    {
        return n_CardDataIndexDic;
    }

    /// <summary> 送出使用道具的请求 </summary>
    public void F_SendUseItemRequest(long nItemID, int Count = 1,CustomDelegate.AppDelegate nAppDelegate = null)
    {
        //v3.3 v341 item  
        if (n_UseItemReqAsyncDelegate == null)
            n_UseItemReqAsyncDelegate = F_GetItemUseRequestData;

        // The prop id travels as cnumber and the amount as num; for example, id 123 with Count 2
        // sends USE_PROPS&cnumber=123&num=2.
        if(nAppDelegate == null)
            m_NetMgr.F_SendGameRequestAsync("USE_PROPS&cnumber=" + nItemID + "&num=" + Count, n_UseItemReqAsyncDelegate, null, false, 0, true);
        else
            m_NetMgr.F_SendGameRequestAsync("USE_PROPS&cnumber=" + nItemID + "&num=" + Count, n_UseItemReqAsyncDelegate, nAppDelegate, false, 0, true);
    }

    /// <summary> 物品资料请求(使用物品) </summary>
    private void F_GetItemUseRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);

        XmlNodeList xnList = XmlDoc.SelectNodes("Data/prop");

        if (xnList.Count > 0)
        {
            int nCount = 0;
            int nId = 0;
            foreach (XmlNode xn in xnList)
            {
                // A num of -1 in the reply leaves the local entry alone; any other value replaces
                // the stored count.
                nId = int.Parse(xn.Attributes["cnumber"].Value);
                nCount = int.Parse(xn.Attributes["num"].Value);
                if (nCount != -1)
                {
                    //v3.1
                    F_ChangeItemUseData(long.Parse(xn.Attributes["cnumber"].Value), int.Parse(xn.Attributes["num"].Value));

                }
            }
        }

        // Each time node's safe value is passed in order to the player's countdown manager.
        xnList = XmlDoc.SelectNodes("Data/time");
        if (xnList.Count > 0)
        {
            int nTime = 0;
            foreach (XmlNode xn in xnList)
            {
                nTime = int.Parse(xn.Attributes["safe"].Value);
                m_DBMgr.m_PlayerDB.CD_countdownMgr.F_setMianZhangRTime(nTime);
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
        
    }

    /// <summary> v3.1 依照卡包物品资料和游戏资料库资料进行数据修改 </summary>
    private void F_ChangeItemUseData(long nItemID, int Count)
    {
        // Only props indexed by the last prop list are updated. The new count is written to the
        // entry at the recorded index of n_DataArr, while n_ItemDataNumDic keeps the count from
        // that list.
        if (n_ItemDataCountDic.ContainsKey(nItemID.ToString()))
        {
            int nIndex = n_ItemDataCountDic[nItemID.ToString()];
            PropsDB.hasProps hasPropstemp = (PropsDB.hasProps)n_DataArr[nIndex];
            hasPropstemp.num = Count;
        }
    }
    
    #region 强化相关
    //------------------------
    //      强化 相关
    //------------------------

    /// <summary> 添加强化卡牌素材资料 </summary>
    public void F_AddPowerUpMaterialCardGID(string nGID = "-1", string nID = "-1")
    {
        // A GID already present is left as it is, so adding it again with a different ID does not
        // replace the stored ID.
        if (!n_PowerUpMaterialCardGIDDic.ContainsKey(nGID))
        {
            n_PowerUpMaterialCardGIDDic.Add(nGID, nID);
        }
    }

    /// <summary> 移除强化卡牌素材资料 </summary>
    public void F_RemovePowerUpMaterialCardGID(string nGID = "-1")
    {
        if (n_PowerUpMaterialCardGIDDic.ContainsKey(nGID))
        {
            n_PowerUpMaterialCardGIDDic.Remove(nGID);
        }
    }

    /// <summary> 确认是否有该素材资料 </summary>
    public bool F_CheckPowerUpmaterialCardGID(string nGID)
    {
        return n_PowerUpMaterialCardGIDDic.ContainsKey(nGID);
    }

    /// <summary> 检查强化素材目前数量 </summary>
    public int F_CheckPowerUpMaterialCardCount()
    {
        return n_PowerUpMaterialCardGIDDic.Count;
    }

    /// <summary> 取得强化素材的最大数量 </summary>
    public int F_GetMaxPowerUpMaterialCardCount()
    {
        return n_MaxPowerUpMaterialCardCount;
    }

    /// <summary> 获得强化素材Post-Value </summary>
    public string F_GetPowerUpMaterialCardPostValue()
    {
        string fResult = string.Empty;

        // Joins the selected GIDs with commas and then drops the trailing comma. Keys "11" and
        // "12" give "11,12", and an empty set gives an empty string. The order follows the
        // dictionary's enumeration.
        foreach (string tempGID in n_PowerUpMaterialCardGIDDic.Keys)
        {
            fResult += tempGID + ",";
        }

        if (fResult.Length > 0)
            fResult = fResult.Substring(0, fResult.Length - 1);

        return fResult;
    }

    /// <summary> 取得强化素材 </summary>
    public Dictionary<string, string> F_GetPowerMaterialCardGIDDic()
    {
        return n_PowerUpMaterialCardGIDDic;
    }

    /// <summary> 设置强化所需金额 </summary>
    public void F_SetPowerUpCardNeedGold(int nGold)
    {
        n_PowerUpCardNeedGold = nGold;
    }

    /// <summary> 检查强化所需金额 1 : 错误 (未选择强化卡牌) , 2 : 错误 (弹出错误: 请选择素材) , 3 : 不足 (弹出错误: 金额不足) </summary>
    public int F_CheckPowerUpCardNeedGoldStatus()
    {
        int fResult = 0;

        // Code 0 needs a selected card, at least one material, and gold strictly above the cost;
        // otherwise the later branches name the first failing condition. With a cost of 500, gold
        // 600 gives 0, but gold 500 gives 3 because equality fails the strict test.
        if (!n_PowerUpCardData.n_CardID.Equals("-1") && n_PowerUpMaterialCardGIDDic.Count > 0 && m_DBMgr.m_PlayerDB.F_getPlayerGold() > n_PowerUpCardNeedGold)
        {
            fResult = 0;
        }
        else if (n_PowerUpCardData.n_CardID.Equals("-1"))
        {
            fResult = 1;
        }
        else if (n_PowerUpMaterialCardGIDDic.Count <= 0)
        {
            fResult = 2;
        }
        else if (m_DBMgr.m_PlayerDB.F_getPlayerGold() <= n_PowerUpCardNeedGold)
        {
            fResult = 3;
        }

        return fResult;
    }

    /// <summary> 清空强化目前资料 </summary>
    public void F_ClearAllPowerUpData()
    {
        n_PowerUpCardNeedGold = 0;
        n_PowerUpMaterialCardGIDDic.Clear();

        // Unlike F_ClearPowerUpFinishData, this also returns the selected card to the "-1" state.
        F_SetPowerUpCardData("-1", "-1", "-1", "-1", "-1", "-1", "-1", "-1", null, null, Bag_TabButtonManager.TabButtonType.Null);
    }
    /// <summary> 清空强化 完成强化 清空 </summary>
    public void F_ClearPowerUpFinishData()
    {
        // The selected card stays set; only the cost and the material set are reset.
        n_PowerUpCardNeedGold = 0;
        n_PowerUpMaterialCardGIDDic.Clear();
    }
    #endregion

    #region 转生相关
    //------------------------
    //      转生 相关
    //------------------------
    /// <summary> 添加转生素材 </summary>
    public void F_AddRebirthMaterialCardGID(string nGID = "-1", string nID = "-1")
    {
        if (!n_RebirthMaterialCardGIDDic.ContainsKey(nGID))
        {
            n_RebirthMaterialCardGIDDic.Add(nGID, nID);
        }
    }

    /// <summary> 移除转生素材 </summary>
    public void F_RemoveRebirthMaterialCardGID(string nGID = "-1")
    {
        if (n_RebirthMaterialCardGIDDic.ContainsKey(nGID))
        {
            n_RebirthMaterialCardGIDDic.Remove(nGID);
        }
    }

    /// <summary> 获得转生素材Post-Value </summary>
    public string F_GetRebirthMaterialCardPostValue()
    {
        string fResult = string.Empty;

        foreach (string tempGID in n_RebirthMaterialCardGIDDic.Keys)
        {
            fResult += tempGID + ",";
        }

        if (fResult.Length > 0)
            fResult = fResult.Substring(0, fResult.Length - 1);

        return fResult;
    }

    /// <summary> 取得目前选择转生素材数量 </summary>
    public int F_GetRebirthMaterialCardCount()
    {
        return n_RebirthMaterialCardGIDDic.Count;
    }
    /// <summary> 取得那个转生段数需要几张道具的数量</summary>
    public int F_GetRebirthMaterialCardMaxCount()
    {
        // Parses the selected rebirth card's id, fetches its record from the card database, and
        // asks the rebirth config how many cards the next rebirth (ReLifeTime + 1) needs at the
        // card's star value.
        CardDB.HasHumanCard hasCardtemp = m_DBMgr.m_CardDB.F_GetCardDetailDataForID(long.Parse(F_GetRebirthCardData().n_CardID));
        return m_DBMgr.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedCard(hasCardtemp.baseInfo.start, hasCardtemp.ReLifeTime + 1);
    }

    /// <summary> 检查转生素材的数量 与 所需数量 </summary>
    public int F_CheckRebirthMaterialStatus()
    {
        int fResult = 0;

        // Result codes: 0 means ready, 1 means no card is selected or the level test below fails,
        // 2 means too few props, 3 means no material cards, and 4 means the wrong material cards.
        // The prop route and the card route are both tried, and n_ItemRebirthORCardRebirth records
        // which one passed.
        if (!F_GetRebirthCardData().n_CardID.Equals("-1"))
        {
            //卡牌需求材料
            CardDB.HasHumanCard hasCard = F_GetRebirthCardData().n_CardData;

            // Both config lookups take the star value minus the rebirth count, plus the next
            // rebirth number. A -1 result is treated as impossible by the tests below.
            int fNeedProp = m_DBMgr.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedProp(hasCard.baseInfo.start - hasCard.ReLifeTime, hasCard.ReLifeTime + 1);
            int fHasProp = F_GetItemNumber("80011");
            // -1 means the bag's last prop list had no entry for this prop, so the count comes
            // from the props database instead. If that returns 0, the bag lookup is tried again.
            if (fHasProp == -1)
            {
                fHasProp = m_DBMgr.m_PropsDB.F_GetHasPropsNum(80011);
                if (fHasProp == 0)
                {
                    fHasProp = F_GetItemNumber("80011");
                }
            }
            // Meeting the prop need gives code 0 and selects the item route; otherwise code 2
            // stands until the card test.
            if (fHasProp >= fNeedProp && fNeedProp != -1)
            {
                fResult = 0;
                n_ItemRebirthORCardRebirth = false;
            }
            else
            {
                fResult = 2; //PropCountError
            }
            int fNeedCard = m_DBMgr.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedCard(hasCard.baseInfo.start - hasCard.ReLifeTime, hasCard.ReLifeTime + 1);
            // The card route needs at least fNeedCard selected materials, of which exactly
            // fNeedCard have a stored ID equal to the card's id or group id. Passing it overrides
            // a prop failure and selects the card route. For example, with a need of 2, three
            // materials of which two match passes; if all three match, the exact-count test fails.
            if (n_RebirthMaterialCardGIDDic.Count >= fNeedCard && fNeedCard != -1 
                && F_CheckRebirthMaterialCardForID(hasCard.baseInfo.id.ToString(), hasCard.baseInfo.groupId.ToString(), fNeedCard))
            {
                fResult = 0;
                n_ItemRebirthORCardRebirth = true;
            }
            else if(fResult != 0)
            {
                // Reached only when both routes failed, since a prop pass leaves code 0 after a
                // card failure. An empty material set gives 3, and any other selection gives 4.
                if (n_RebirthMaterialCardGIDDic.Count == 0)
                {
                    fResult = 3; //CardIsNull
                }
                else
                {
                    fResult = 4; //CardCountError
                }
            }
            // This level test runs last and overrides every earlier code. For a 5-star card,
            // levels up to 49 give 1 because 5 * 10 = 50 is greater; level 50 or higher keeps the
            // earlier result.
            if ((m_DBMgr.m_BagDB.F_GetRebirthCardData().n_CardData.baseInfo.start) * 10 >
                m_DBMgr.m_BagDB.F_GetRebirthCardData().n_CardData.level)
            {
                fResult = 1; //MaxLevel
            }
        }
        else
        {
            fResult = 1; //MainCardIsNull
        }


        return fResult;
    }
    /// <summary> 检查转生素材是否有这个GID </summary>
    public bool F_CheckRebirthMaterialCardForGID(string nGID = "-1")
    {
        return n_RebirthMaterialCardGIDDic.ContainsKey(nGID);
    }

    /// <summary>
    /// True after F_CheckRebirthMaterialStatus accepts the card route, and false after it accepts
    /// the prop route or after either rebirth clear. A failed check leaves the earlier value.
    /// </summary>
    public bool F_GetRebirthUseThingStatus()
    {
        return n_ItemRebirthORCardRebirth;
    }
    /// <summary> 清除转生素材 </summary>
    public void F_ClearAllRebirthData()
    {
        n_RebirthMaterialCardGIDDic.Clear();
        n_ItemRebirthORCardRebirth = false;
        F_SetRebirthCardData("-1", "-1", "-1", "-1", "-1", "-1", "-1", "-1", null, null, Bag_TabButtonManager.TabButtonType.Null);
        n_CanRebirthStatus = false;
    }

   /// <summary>
   /// 转生完成，消耗数据
   /// </summary>
    public void F_ClearRebirthFinishData()
    { 
        // Same as F_ClearAllRebirthData, except that the selected rebirth card stays set.
        n_RebirthMaterialCardGIDDic.Clear();
        n_ItemRebirthORCardRebirth = false;
        n_CanRebirthStatus = false;
    }
    #endregion

    /// <summary> 检查转生素材是否有这个ID或者GID </summary>
    public bool F_CheckRebirthMaterialCardForID(string nID = "-1", string nGroupID = "-1",int nTargetCount = 0)
    {
        bool fResult = false;

        int fTempCount = 0;
        foreach (string fTempID in n_RebirthMaterialCardGIDDic.Values)
        {
            // Counts the selected materials whose stored ID equals either the card id or the group
            // id, and returns true only when that count equals nTargetCount exactly. With a target
            // of 0, an empty set returns true.
            if (fTempID.Equals(nID) || fTempID.Equals(nGroupID))
            {
                fTempCount++;
            }
        }
        if (nTargetCount == fTempCount)
        {
            fResult = true;
        }

        return fResult;
    }

    /// <summary>
    /// 清除转生材料资料
    /// </summary>
    public void F_ClearRebirthMaterialCardData()
    {
        // Only the material set is cleared; the route flag, the status flag and the selected card
        // stay as they are.
        n_RebirthMaterialCardGIDDic.Clear();
    }

    /// <summary>
    /// 初始化强化资料
    /// </summary>
    public void F_InitPowerUpCardData()
    {
        // Stores new empty card objects rather than null and leaves n_CardGID and n_DataType
        // untouched, unlike calling F_SetPowerUpCardData with its defaults.
        n_PowerUpCardData.n_CardID = "-1";
        n_PowerUpCardData.n_CardATKMax = "-1";
        n_PowerUpCardData.n_CardATKMin = "-1";
        n_PowerUpCardData.n_CardDEFMax = "-1";
        n_PowerUpCardData.n_CardDEFMin = "-1";
        n_PowerUpCardData.n_CardLevel = "-1";
        n_PowerUpCardData.n_CardExp = "-1";
        n_PowerUpCardData.n_CardData = new CardDB.HasHumanCard();
        n_PowerUpCardData.n_EquData = new CardDB.HasEquCard();
    }

    /// <summary>
    /// 初始化转生资料
    /// </summary>
    public void F_InitRebirthCardData()
    {
        n_RebirthCardData.n_CardID = "-1";
        n_RebirthCardData.n_CardATKMax = "-1";
        n_RebirthCardData.n_CardATKMin = "-1";
        n_RebirthCardData.n_CardDEFMax = "-1";
        n_RebirthCardData.n_CardDEFMin = "-1";
        n_RebirthCardData.n_CardLevel = "-1";
        n_RebirthCardData.n_CardExp = "-1";
        n_RebirthCardData.n_CardData = new CardDB.HasHumanCard();
        n_RebirthCardData.n_EquData = new CardDB.HasEquCard();
    }
    /// <summary> 设置强化卡牌资料 </summary>
    public void F_SetPowerUpCardData(string nCardID = "-1", string nCardGID = "-1", string nATKMax = "-1", string nATKMin = "-1", string nDEFMax = "-1", string nDEFMin = "-1", string nLevel = "-1", string nExp = "-1", CardDB.HasHumanCard nCardData = null, CardDB.HasEquCard nEquData = null, Bag_TabButtonManager.TabButtonType nDataType = Bag_TabButtonManager.TabButtonType.Null)
    {
        // Overwrites every field. All parameters default to the "-1", null and Null empty state,
        // so a call with no arguments clears the selection.
        Debug.Log("F_Invoke<F_SetPowerUpCardData>(nCardGID = " + nCardGID + ")");

        n_PowerUpCardData.n_CardID = nCardID;
        n_PowerUpCardData.n_CardGID = nCardGID;
        n_PowerUpCardData.n_CardATKMax = nATKMax;
        n_PowerUpCardData.n_CardATKMin = nATKMin;
        n_PowerUpCardData.n_CardDEFMax = nDEFMax;
        n_PowerUpCardData.n_CardDEFMin = nDEFMin;
        n_PowerUpCardData.n_CardLevel = nLevel;
        n_PowerUpCardData.n_CardExp = nExp;
        n_PowerUpCardData.n_CardData = nCardData;
        n_PowerUpCardData.n_EquData = nEquData;
        n_PowerUpCardData.n_DataType = nDataType;
    }

    /// <summary> 设置转生卡牌资料 </summary>
    public void F_SetRebirthCardData(string nCardID = "-1", string nCardGID = "-1", string nATKMax = "-1", string nATKMin = "-1", string nDEFMax = "-1", string nDEFMin = "-1", string nLevel = "-1", string nExp = "-1", CardDB.HasHumanCard nCardData = null, CardDB.HasEquCard nEquData = null, Bag_TabButtonManager.TabButtonType nDataType = Bag_TabButtonManager.TabButtonType.Null)
    {
        n_RebirthCardData.n_CardID = nCardID;
        n_RebirthCardData.n_CardGID = nCardGID;
        n_RebirthCardData.n_CardATKMax = nATKMax;
        n_RebirthCardData.n_CardATKMin = nATKMin;
        n_RebirthCardData.n_CardDEFMax = nDEFMax;
        n_RebirthCardData.n_CardDEFMin = nDEFMin;
        n_RebirthCardData.n_CardLevel = nLevel;
        n_RebirthCardData.n_CardExp = nExp;
        n_RebirthCardData.n_CardData = nCardData;
        n_RebirthCardData.n_EquData = nEquData;
        n_RebirthCardData.n_DataType = nDataType;

    }

    /// <summary> 取得强化卡牌资料 </summary>
    public PRCardData F_GetPowerUpCardData()
    {
        // Returns a copy of the struct, but its n_CardData and n_EquData fields still refer to the
        // same record objects.
        return n_PowerUpCardData;
    }

    /// <summary> 取得转生卡牌资料 </summary>
    public PRCardData F_GetRebirthCardData()
    {
        // Writes the selected id through Debug.LogError on every call, and
        // F_CheckRebirthMaterialStatus calls this getter several times per check.
        Debug.LogError("n_RebirthCardData.cardid___:" + n_RebirthCardData.n_CardID);
        return n_RebirthCardData;
    }

    /// <summary> set 转生状态 </summary>
    public void F_SetCanRebirthStatus(bool nStatus = true)
    {
        n_CanRebirthStatus = nStatus;
    }

    /// <summary> Get 转生状态 </summary>
    public bool F_GetCanRebirthStatus()
    {
        return n_CanRebirthStatus;
    }

    /// <summary> v3.3 卡牌界面，卡包标签 set checkbox </summary>
    public void F_SetCheckBoxStatus(bool nStatus = true)
    {
        // Flag for a checkbox on the card screen's bag tab; this class only stores and returns it.
        n_CheckBoxStatus = nStatus;
    }

    /// <summary> v3.3 卡牌界面，卡包标签 get checkbox </summary>
    public bool F_GetCheckBoxStatus()
    {
        return n_CheckBoxStatus;
    }
}
