/*
 * Keeps the client-side state for shop traffic: owned individual items, item and cash purchase
 * results, recharge orders and the store product list. Each send method creates its reply handler
 * delegate on first use, builds a command string and passes it with the caller's callback to
 * m_NetMgr.F_SendGameRequestAsync. When the reply arrives, the handler resets its fields, parses
 * the XML through F_ParserXML or F_ParserXML2 into fields, and then invokes the callback. Callers
 * read results through getters from that callback or later, and each new reply of the same kind
 * overwrites the earlier one. F_GetGameDataFromServer starts the owned-item load, with F_NetFinish
 * as its callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ShopDB : DataBase
{
    /// <summary>
    /// Selects both the command that F_SendRequestAsync sends and the branch that F_ParserXML takes
    /// for the reply.
    /// </summary>
    public enum RequestType
    {
        SetIndiviData,
        GetIndiviData,
        BuyIndivi,
        ReCharge91,
        AppStoreBuyCash,
        AppStoreShopList
    }
    
    /// <summary>
    /// One row of the store product list, kept as the raw attribute strings; nothing here parses
    /// the price or the cash amount.
    /// </summary>
    public struct AppStoreProduct
    {
        public string n_ProductID;
        public string n_ProductLocalPrice;
        public string n_ProductCash;
    }
    
    /// <summary>
    /// When F_GetRequest_BuyIndiviDualData builds an entry, n_IndiviType is 1, or 2 for a
    /// fight-type item; entries loaded from the server keep the type as sent.
    /// </summary>
    public struct IndiviData
    {
        public int n_IndiviID;
        public bool n_UseStatus;
        public int n_IndiviType;
    }
    
    /// <summary>
    /// Each handler delegate is created on first use and reused for every later request of the same
    /// kind.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_SetIndividualDelegate;
    private CustomDelegate.ReqAsyncDelegate n_GetIndividualDelegate;
    private CustomDelegate.ReqAsyncDelegate n_BuyItemDelegate;
    private CustomDelegate.AppDelegate      n_AppDelegate;
    /// <summary>
    /// Owned items keyed by the item ID string exactly as it appeared in the XML; null until the
    /// first load or the first call to F_GetIndiviDualData.
    /// </summary>
    private Dictionary<string, ShopDB.IndiviData> n_IndiviDataDic;
    private bool n_IndiviSetStatus;
    private bool n_BuyIndiviResult;
    /// <summary>
    /// The BuyIndivi parse sets this from the CardBaseID attribute, and the buy handler then uses
    /// it as the key of the newly bought item.
    /// </summary>
    private string n_BuyIndiviNameID = string.Empty;
    private string n_OrderID = string.Empty;
    private string n_PlatformUID = string.Empty;
    private CustomDelegate.ReqAsyncDelegate n_BuyItemDelegateX;
    /// <summary>
    /// Entries parsed from the last BUY_GOODS reply to F_SendBuyRequest; null until the first such
    /// reply arrives.
    /// </summary>
    private ArrayList n_BuyItemDataArrX;
    private bool n_BuyItemResultX;
    private ShopConfigDB.ShopData n_ShopData;
    private bool n_BuyItemUsedStatus;
    private CustomDelegate.ReqAsyncDelegate n_BuyCashDelegateX;
    private int n_BuyCashDataResult;
    private bool n_GotoMarketItemRow;
    private CustomDelegate.ReqAsyncDelegate n_ReCharge91Delegate;
    private bool n_GetOrderResult;
    private CustomDelegate.ReqAsyncDelegate n_ReCharge91DelegateX;
    private bool n_GetShopDB91BuyCashResult;
    private CustomDelegate.ReqAsyncDelegate n_AppStoreRechargeDelegate;
    private CustomDelegate.ReqAsyncDelegate n_AppStoreShopListDelegate;
    /// <summary>
    /// Filled by F_GetAppStoreShopList and cleared at the start of each shop list reply.
    /// </summary>
    private ArrayList n_AppStoreShopListArr = new ArrayList();
    /// <summary>
    /// Raw Result string of the last AppStore buyResult node. It is "-1" until one is parsed and is
    /// not reset between requests, so a reply without that node leaves the earlier value.
    /// </summary>
    private string n_AppStoreBuyCashResult = "-1";
    /// <summary>
    /// True when the last shop list reply held an IsRecharge node with result 0; a reply with no
    /// such node leaves it unchanged.
    /// </summary>
    public bool m_isFirstBuy = false;
    
    public ShopDB() : base()
    {
    }
    
    public ArrayList F_GetAppStoreShopListArr()
    {
        return this.n_AppStoreShopListArr;
    }
    
    public string F_GetAppStoreBuyCashResult()
    {
        return this.n_AppStoreBuyCashResult;
    }
    
    public override void F_InitData()
    {
    }
    
    /// <summary>
    /// Requests owned items with F_NetFinish as the callback, so the equipped fight effect reaches
    /// the player data once the items are loaded.
    /// </summary>
    public override void F_GetGameDataFromServer()
    {
        if (this.n_AppDelegate == null)
        {
            this.n_AppDelegate = new CustomDelegate.AppDelegate(this.F_NetFinish);
        }
        this.F_SendRequestAsync(ShopDB.RequestType.GetIndiviData, this.n_AppDelegate, string.Empty);
    }
    
    /// <summary>
    /// Marks the data stale until the next GetIndiviData reply sets it again through
    /// CheckAllDataReal.
    /// </summary>
    public override void F_ReSetData()
    {
        this.V_IsRealData = false;
    }
    
    protected override void CheckAllDataReal()
    {
        this.V_IsRealData = true;
    }
    
    /// <summary>
    /// nPosition is appended directly to the SET_INDIVIDUAL and BUY_GOODS commands, so the caller
    /// supplies its leading separator and parameters; the other request types ignore it. A null
    /// nAppDelegate means the reply is parsed but no one is notified.
    /// </summary>
    public void F_SendRequestAsync(ShopDB.RequestType nRequestType, CustomDelegate.AppDelegate nAppDelegate = null, string nPosition = "")
    {
        switch (nRequestType)
        {
            case RequestType.SetIndiviData:
            {
                if (this.n_SetIndividualDelegate == null)
                {
                    this.n_SetIndividualDelegate = new CustomDelegate.ReqAsyncDelegate(this.F_SetRequest_IndiviDualData);
                }
                this.m_NetMgr.F_SendGameRequestAsync("SET_INDIVIDUAL" + nPosition, this.n_SetIndividualDelegate, nAppDelegate, false, 0, true);
                break;
            }
            case RequestType.GetIndiviData:
            {
                if (this.n_GetIndividualDelegate == null)
                {
                    this.n_GetIndividualDelegate = new CustomDelegate.ReqAsyncDelegate(this.F_GetRequest_IndiviDualData);
                }
                if (nAppDelegate != null)
                {
                    this.m_NetMgr.F_SendGameRequestAsync("Get_INDIVIDUAL", this.n_GetIndividualDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    this.m_NetMgr.F_SendGameRequestAsync("Get_INDIVIDUAL", this.n_GetIndividualDelegate, null, false, 0, true);
                }
                break;
            }
            case RequestType.BuyIndivi:
            {
                if (this.n_BuyItemDelegate == null)
                {
                    this.n_BuyItemDelegate = new CustomDelegate.ReqAsyncDelegate(this.F_GetRequest_BuyIndiviDualData);
                }
                this.m_NetMgr.F_SendGameRequestAsync("BUY_GOODS" + nPosition, this.n_BuyItemDelegate, nAppDelegate, false, 0, true);
                break;
            }
            case RequestType.ReCharge91:
            {
                if (this.n_ReCharge91Delegate == null)
                {
                    this.n_ReCharge91Delegate = new CustomDelegate.ReqAsyncDelegate(this.F_Get91RechargeData);
                }
                this.m_NetMgr.F_SendGameRequestAsync("CREATE_ORDER", this.n_ReCharge91Delegate, nAppDelegate, false, 0, true);
                break;
            }
            case RequestType.AppStoreBuyCash:
            {
                if (this.n_AppStoreRechargeDelegate == null)
                {
                    this.n_AppStoreRechargeDelegate = new CustomDelegate.ReqAsyncDelegate(this.F_GetAppStoreReCharge);
                }
                
                // The receipt is turned into bytes with the platform default encoding and Base64
                // encoded, then sent with the transaction ID and type=1. Each net type branch
                // below sends this same command.
                byte[] l_Bytes     = System.Text.Encoding.Default.GetBytes(this.m_DBMgr.m_DeviceFun.F_GetTransactionReceipt());
                string l_ReceiptTX = System.Convert.ToBase64String(l_Bytes);
                if(this.m_DBMgr.V_NetType == EM_GameNetType.AppStore)
                {
                    this.m_NetMgr.F_SendGameRequestAsync("BUY_INGOT&transaction_id=" + m_DBMgr.m_DeviceFun.F_GetTransactionID() + "&receipt=" + l_ReceiptTX + "&type=1", this.n_AppStoreRechargeDelegate, nAppDelegate, false, 0, true);
                }
                else if (this.m_DBMgr.V_NetType == EM_GameNetType.AppStoreBig)
                {
                    this.m_NetMgr.F_SendGameRequestAsync("BUY_INGOT&transaction_id=" + m_DBMgr.m_DeviceFun.F_GetTransactionID() + "&receipt=" + l_ReceiptTX + "&type=1", this.n_AppStoreRechargeDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    this.m_NetMgr.F_SendGameRequestAsync("BUY_INGOT&transaction_id=" + m_DBMgr.m_DeviceFun.F_GetTransactionID() + "&receipt=" + l_ReceiptTX + "&type=1", this.n_AppStoreRechargeDelegate, nAppDelegate, false, 0, true);
                }

                break;
            }
            case RequestType.AppStoreShopList:
            {
                if (this.n_AppStoreShopListDelegate == null)
                {
                    this.n_AppStoreShopListDelegate = new CustomDelegate.ReqAsyncDelegate(this.F_GetAppStoreShopList);
                }

                // On Android and in the Windows editor, the channel selects the pay type; a
                // channel not listed here leaves V_payType as it was.
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.WindowsEditor)
                {
                    if (this.m_DBMgr.m_channel == android_channel.other)
                    {
                        this.m_DBMgr.V_payType = pay_type.wiipay;
                    }
                    else if (this.m_DBMgr.m_channel == android_channel.qihoo360)
                    {
                        this.m_DBMgr.V_payType = pay_type.qihoo360;
                    }
                    else if (this.m_DBMgr.m_channel == android_channel.enduo)
                    {
                        this.m_DBMgr.V_payType = pay_type.enduo;
                    }
                }
                
                // Any pay type other than null_ requests the Android list with type=2. Otherwise
                // the AppStore list with type=1 is requested only for the AppStore, AppStoreBig,
                // Test and Normal net types; with any other net type no request goes out, so
                // nAppDelegate is never called.
                if (this.m_DBMgr.V_payType != pay_type.null_)
                {
                    this.m_NetMgr.F_SendGameRequestAsync("GETANDROIDSHOPLIST&type=2", this.n_AppStoreShopListDelegate, 
                                                         nAppDelegate, false, 0, true);
                }
                else
                {
                    if (this.m_DBMgr.V_NetType == EM_GameNetType.AppStore)
                    {
                        this.m_NetMgr.F_SendGameRequestAsync("APPSTORE_SHOPLIST&type=1", this.n_AppStoreShopListDelegate, 
                                                             nAppDelegate, false, 0, true);
                    }
                    else if (this.m_DBMgr.V_NetType == EM_GameNetType.AppStoreBig)
                    {
                        this.m_NetMgr.F_SendGameRequestAsync("APPSTORE_SHOPLIST&type=1", this.n_AppStoreShopListDelegate,
                                                             nAppDelegate, false, 0, true);
                    }
                    else if (this.m_DBMgr.V_NetType == EM_GameNetType.Test || this.m_DBMgr.V_NetType == EM_GameNetType.Normal)
                    {
                        this.m_NetMgr.F_SendGameRequestAsync("APPSTORE_SHOPLIST&type=1", this.n_AppStoreShopListDelegate, nAppDelegate, false, 0, true);
                    }
                }
                break;
            }
            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Clears the status first so that a reply without a setResult node reads as not set.
    /// </summary>
    private void F_SetRequest_IndiviDualData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_IndiviSetStatus = false;
        this.F_ParserXML(XML, "/Data/setResult", ShopDB.RequestType.SetIndiviData);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    /// <summary>
    /// Clearing keeps the same dictionary instance, so a reference obtained earlier from
    /// F_GetIndiviDualData stays valid, while items missing from the reply are dropped. The
    /// callback runs before CheckAllDataReal, so inside the callback V_IsRealData still holds its
    /// earlier value.
    /// </summary>
    private void F_GetRequest_IndiviDualData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (this.n_IndiviDataDic == null)
        {
            this.n_IndiviDataDic = new Dictionary<string, ShopDB.IndiviData>();
        }
        else
        {
            this.n_IndiviDataDic.Clear();
        }
        this.F_ParserXML(XML, "/Data/IndiviData", ShopDB.RequestType.GetIndiviData);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
        this.CheckAllDataReal();
    }
    
    /// <summary>
    /// On success, the new item is added locally instead of reloading the list: it is stored as
    /// unused, with type 2 when its config sale type is IndividualItem_Fight and type 1 otherwise.
    /// This needs n_IndiviDataDic to exist already, a numeric CardBaseID, and that ID to be present
    /// in the config item dictionary.
    /// </summary>
    private void F_GetRequest_BuyIndiviDualData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_BuyIndiviResult = false;
        this.F_ParserXML(XML, "/Data/buyResult", ShopDB.RequestType.BuyIndivi);
        if (this.n_BuyIndiviResult == true)
        {
            ShopConfigDB.ShopData l_ShopData = this.m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetIndiviDataDic()[this.n_BuyIndiviNameID];
            ShopDB.IndiviData     l_Data     = default(ShopDB.IndiviData);
            l_Data.n_IndiviID = int.Parse(this.n_BuyIndiviNameID);
            l_Data.n_UseStatus = false;
            l_Data.n_IndiviType = 1;
            if (l_ShopData.m_ShopItemSaleType == ShopConfigDB.SaleType.IndividualItem_Fight)
            {
                l_Data.n_IndiviType = 2;
            }
            this.n_IndiviDataDic.Add(this.n_BuyIndiviNameID, l_Data);
        }
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    /// <summary>
    /// The order ID and platform UID are cleared first, so a reply without an info node leaves them
    /// empty.
    /// </summary>
    private void F_Get91RechargeData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_OrderID = string.Empty;
        this.n_PlatformUID = string.Empty;
        this.F_ParserXML(XML, "/Data/info", ShopDB.RequestType.ReCharge91);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    /// <summary>
    /// Only the raw Result string is stored; the callback interprets it through
    /// F_GetAppStoreBuyCashResult.
    /// </summary>
    private void F_GetAppStoreReCharge(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("AppStore = " + XML);
        this.F_ParserXML(XML, "/Data/buyResult", ShopDB.RequestType.AppStoreBuyCash);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }

    /// <summary>
    /// The list is cleared and then refilled in two passes over the same ShopList nodes, first Type
    /// 1 and then Type 2. Type 1 products therefore always come first: nodes of Type 2 A and Type 1
    /// B yield the order B, A.
    /// </summary>
    private void F_GetAppStoreShopList(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_AppStoreShopListArr.Clear();
        XmlDocument l_Document = new XmlDocument();
        l_Document.XmlResolver = null;
        l_Document.LoadXml(XML);
        XmlNodeList l_XmlNodeList = l_Document.SelectNodes("/Data/IsRecharge");
        if (l_XmlNodeList != null && l_XmlNodeList.Count > 0)
        {
            foreach (XmlNode l_Node in l_XmlNodeList)
            {
                // With several IsRecharge nodes, the last one decides; each one must carry a
                // numeric result attribute.
                this.m_isFirstBuy = int.Parse(l_Node.Attributes["result"].Value) == 0 ? true : false;
            }
        }
        this.F_ParserXML2(XML, "/Data/ShopList", 2);
        this.F_ParserXML2(XML, "/Data/ShopList", 3);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    /// <summary>
    /// Loads the XML, selects every node at TagPath and updates the fields for the given request
    /// type. With several nodes, the single-value fields keep the last node's values. A request
    /// type without a case here, such as AppStoreShopList, changes nothing.
    /// </summary>
    private void F_ParserXML(string XML, string TagPath, ShopDB.RequestType nRequestType)
    {
        XmlDocument l_Document = new XmlDocument();
        l_Document.XmlResolver = null;
        l_Document.LoadXml(XML);
        XmlNodeList l_XmlNodeList = l_Document.SelectNodes(TagPath);
        if (l_XmlNodeList.Count > 0)
        {
            foreach (XmlNode l_Node in l_XmlNodeList)
            {
                switch (nRequestType)
                {
                    case RequestType.GetIndiviData:
                    {
                        ShopDB.IndiviData l_SetData = default(ShopDB.IndiviData);
                        // IndiviID and IndiviType must be present and numeric, because
                        // F_GetNetData returns an empty string for a missing attribute and
                        // int.Parse rejects it with a FormatException.
                        l_SetData.n_IndiviID = int.Parse(this.F_GetNetData(l_Node, "IndiviID"));
                        // Only "0" means unused; a missing attribute reads as an empty string and
                        // so counts as in use.
                        if (this.F_GetNetData(l_Node, "UseStatus").Equals("0"))
                        {
                            l_SetData.n_UseStatus = false;
                        }
                        else
                        {
                            l_SetData.n_UseStatus = true;
                        }
                        l_SetData.n_IndiviType = int.Parse(this.F_GetNetData(l_Node, "IndiviType"));
                        // The key is the raw attribute string, so with duplicate IDs only the
                        // first node is kept, while "07" and "7" become separate keys even though
                        // both parse to 7.
                        if (!this.n_IndiviDataDic.ContainsKey(this.F_GetNetData(l_Node, "IndiviID")))
                        {
                            this.n_IndiviDataDic.Add(this.F_GetNetData(l_Node, "IndiviID"), l_SetData);
                        }
                        break;
                    }
                    case RequestType.SetIndiviData:
                    {
                        // Anything but "0", including a missing Result, counts as success here,
                        // whereas BuyIndivi and ReCharge91 succeed only on "1".
                        if (this.F_GetNetData(l_Node, "Result").Equals("0"))
                        {
                            this.n_IndiviSetStatus = false;
                        }
                        else
                        {
                            this.n_IndiviSetStatus = true;
                        }
                        break;
                    }
                    case RequestType.BuyIndivi:
                    {
                        if (this.F_GetNetData(l_Node, "Result").Equals("1"))
                        {
                            this.n_BuyIndiviResult = true;
                        }
                        else
                        {
                            this.n_BuyIndiviResult = false;
                        }
                        this.n_BuyIndiviNameID = this.F_GetNetData(l_Node, "CardBaseID");
                        break;
                    }
                    case RequestType.ReCharge91:
                    {
                        if (this.F_GetNetData(l_Node, "Result").Equals("1"))
                        {
                            this.n_GetOrderResult = true;
                        }
                        else
                        {
                            this.n_GetOrderResult = false;
                        }
                        this.n_OrderID = this.F_GetNetData(l_Node, "orderId");
                        this.n_PlatformUID = this.F_GetNetData(l_Node, "platUid");
                        break;
                    }
                    case RequestType.AppStoreBuyCash:
                    {
                        this.n_AppStoreBuyCashResult = this.F_GetNetData(l_Node, "Result");
                        break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// nParseType selects the output. 0 appends buy entries to n_BuyItemDataArrX, which must
    /// already exist. 1 sets the buy-cash result. 2 and 3 append store products whose Type is "1"
    /// or "2". Any other value reads nodes but stores nothing.
    /// </summary>
    private void F_ParserXML2(string XML, string TagPath, int nParseType = 0)
    {
        XmlDocument l_Document = new XmlDocument();
        l_Document.XmlResolver = null;
        l_Document.LoadXml(XML);
        XmlNodeList l_XmlNodeList = l_Document.SelectNodes(TagPath);
        if (l_XmlNodeList != null && l_XmlNodeList.Count > 0)
        {
            foreach (XmlNode l_Node in l_XmlNodeList)
            {
                switch (nParseType)
                {
                    case 0:
                    {
                        Shop_NetManager.BuyItemReturnDataType l_DataType = new Shop_NetManager.BuyItemReturnDataType();
                        // Each buyResult node must carry numeric Result, CardGID and CardBaseID
                        // attributes; CardGID is parsed as long.
                        l_DataType.n_Result = int.Parse(l_Node.Attributes["Result"].Value);
                        l_DataType.n_CardGID = long.Parse(l_Node.Attributes["CardGID"].Value);
                        l_DataType.n_CardBaseID = int.Parse(l_Node.Attributes["CardBaseID"].Value);
                        this.n_BuyItemDataArrX.Add(l_DataType);
                        break;
                    }
                    case 1:
                    {
                        // A node without Result counts as 1. F_GetBuyItemData presets 0, so a
                        // reply with no buyResult node at all yields 0.
                        if (l_Node.Attributes["Result"] != null)
                        {
                            this.n_BuyCashDataResult = int.Parse(l_Node.Attributes["Result"].Value);
                        }
                        else
                        {
                            this.n_BuyCashDataResult = 1;
                        }
                        break;
                    }
                    case 2:
                    {
                        // Every ShopList node must carry Type, and a matching node must also carry
                        // ProductId, ProductLocalPrice and ProductCash.
                        if (l_Node.Attributes["Type"].Value.Equals("1"))
                        {
                               ShopDB.AppStoreProduct l_AppStoreProduct = default(ShopDB.AppStoreProduct);
                            l_AppStoreProduct.n_ProductID = l_Node.Attributes["ProductId"].Value;
                            l_AppStoreProduct.n_ProductLocalPrice = l_Node.Attributes["ProductLocalPrice"].Value;
                            l_AppStoreProduct.n_ProductCash = l_Node.Attributes["ProductCash"].Value;
                            this.n_AppStoreShopListArr.Add(l_AppStoreProduct);
                        }
                        break;
                    }
                    case 3:
                    {
                        if (l_Node.Attributes["Type"].Value.Equals("2"))
                        {
                               ShopDB.AppStoreProduct l_AppStoreProduct = default(ShopDB.AppStoreProduct);
                            l_AppStoreProduct.n_ProductID = l_Node.Attributes["ProductId"].Value;
                            l_AppStoreProduct.n_ProductLocalPrice = l_Node.Attributes["ProductLocalPrice"].Value;
                            l_AppStoreProduct.n_ProductCash = l_Node.Attributes["ProductCash"].Value;
                            this.n_AppStoreShopListArr.Add(l_AppStoreProduct);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the dictionary on demand so callers never receive null. Each GetIndiviData reply
    /// later clears and refills this same instance.
    /// </summary>
    public Dictionary<string, ShopDB.IndiviData> F_GetIndiviDualData()
    {
        if (this.n_IndiviDataDic == null)
        {
            this.n_IndiviDataDic = new Dictionary<string, ShopDB.IndiviData>();
        }
        return this.n_IndiviDataDic;
    }
    
    public bool F_GetSetIndiviStatus()
    {
        return this.n_IndiviSetStatus;
    }
    
    public bool F_GetBuyIndivi()
    {
        return this.n_BuyIndiviResult;
    }
    
    /// <summary>
    /// Walks every IndividualItem_BG config entry and looks up the owned item by the entry's name
    /// ID. When that item is in use and has type 2, the player fight effect is set to the base ID
    /// minus one; base ID 3, for example, gives effect value 2. If several items qualify, the last
    /// one in config order wins.
    /// </summary>
    private void F_NetFinish()
    {
        ShopConfigDB l_ConfigDB = this.m_DBMgr.m_ConfigDB.m_ShopConfig;
        ShopDB       l_shopdb   = this.m_DBMgr.m_ShopDB;
        for (int i = 0; i < l_ConfigDB.F_GetDataCount(ShopConfigDB.SaleType.IndividualItem_BG); i++)
        {
            ShopConfigDB.ShopData l_Data = l_ConfigDB.F_GetDatabyIndex(i, ShopConfigDB.SaleType.IndividualItem_BG);
            if (l_shopdb.F_GetIndiviDualData().ContainsKey(l_Data.m_ShopItemNameID.ToString()))
            {
                ShopDB.IndiviData l_IndiviData = l_shopdb.F_GetIndiviDualData()[l_Data.m_ShopItemNameID.ToString()];
                if (l_IndiviData.n_UseStatus == true && l_IndiviData.n_IndiviType == 2)
                {
                    this.m_DBMgr.m_PlayerDB.F_setEffectType((GameSoundManager.EM_FightEff) (l_Data.m_ShopItemBaseID - 1));
                }
            }
        }
    }
    
    public bool F_Get91OrderResult()
    {
        return this.n_GetOrderResult;
    }
    
    public string F_Get91OrderID()
    {
        return this.n_OrderID;
    }
    
    public string F_Get91PlatformUID()
    {
        return this.n_PlatformUID;
    }

    /// <summary>
    /// Returns an empty string instead of null for a missing attribute, so callers can call Equals
    /// directly; the empty string matches neither "0" nor "1".
    /// </summary>
    private string F_GetNetData(XmlNode nXmlNode, string nKey)
    {
        string l_Result = string.Empty;
        if (nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null)
        {
            l_Result = nXmlNode.Attributes[nKey].Value;
        }
        return l_Result;
    }
    
    /// <summary>
    /// Stores nUsed and the config entry for nBaseID so the callback can read them through the
    /// getters; a second call before the reply replaces both. The command carries the item's name
    /// ID, not the base ID.
    /// </summary>
    public void F_SendBuyRequest(int nBaseID, CustomDelegate.AppDelegate n_AppDelegate = null, bool nUsed = false)
    {
        this.n_BuyItemUsedStatus = nUsed;
        if (this.n_BuyItemDelegateX == null)
        {
            this.n_BuyItemDelegateX = new CustomDelegate.ReqAsyncDelegate(this.F_GetRequest_BuyItemData);
        }
        this.n_ShopData = this.m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(nBaseID);
        this.m_NetMgr.F_SendGameRequestAsync("BUY_GOODS&type=0&ShopItemNameID=" + n_ShopData.m_ShopItemNameID, this.n_BuyItemDelegateX, n_AppDelegate, false, 0, true);
    }
    
    /// <summary>
    /// n_BuyItemResultX becomes true once the reply is parsed, whatever Result values its nodes
    /// hold; the outcome per item is in each entry's n_Result. Callers can clear it with
    /// F_SetBuyItemResult.
    /// </summary>
    private void F_GetRequest_BuyItemData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (this.n_BuyItemDataArrX == null)
        {
            this.n_BuyItemDataArrX = new ArrayList();
        }
        else
        {
            this.n_BuyItemDataArrX.Clear();
        }
        this.F_ParserXML2(XML, "/Data/buyResult");
        this.n_BuyItemResultX = true;
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    public ArrayList F_GetBuyItemData()
    {
        return this.n_BuyItemDataArrX;
    }
    
    public void F_SetBuyItemResult(bool nResult)
    {
        this.n_BuyItemResultX = nResult;
    }
    
    public bool F_GetBuyItemResult()
    {
        return this.n_BuyItemResultX;
    }
    
    public ShopConfigDB.ShopData F_GetBuyItemBaseData()
    {
        return this.n_ShopData;
    }
    
    public bool F_GetBuyItemUsedStatus()
    {
        return this.n_BuyItemUsedStatus;
    }
    
    /// <summary>
    /// nPostValue is appended directly after BUY_INGOT, so it must include its own separators.
    /// </summary>
    public void F_SendBuyCashRequest(string nPostValue, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (this.n_BuyCashDelegateX == null)
        {
            this.n_BuyCashDelegateX = new CustomDelegate.ReqAsyncDelegate(this.F_GetBuyItemData);
        }
        this.m_NetMgr.F_SendGameRequestAsync("BUY_INGOT" + nPostValue, this.n_BuyCashDelegateX, nAppDelegate, false, 0, true);
    }
    
    private void F_GetBuyItemData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_BuyCashDataResult = 0;
        this.F_ParserXML2(XML, "/Data/buyResult", 1);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
    }
    
    public int F_GetBuyCashResult()
    {
        return this.n_BuyCashDataResult;
    }
    
    /// <summary>
    /// Sends the same CREATE_ORDER command as ReCharge91, but the reply goes to F_GetBuyItem91Data,
    /// which also raises the order flag.
    /// </summary>
    public void F_SendBuyCash91Request(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (this.n_ReCharge91DelegateX == null)
        {
            this.n_ReCharge91DelegateX = new CustomDelegate.ReqAsyncDelegate(this.F_GetBuyItem91Data);
        }
        if (nAppDelegate != null)
        {
            this.m_NetMgr.F_SendGameRequestAsync("CREATE_ORDER", this.n_ReCharge91DelegateX, nAppDelegate, false, 0, true);
        }
        else
        {
            this.m_NetMgr.F_SendGameRequestAsync("CREATE_ORDER", this.n_ReCharge91DelegateX, null, false, 0, true);
        }
    }
    
    /// <summary>
    /// The flag is set after the callback, so the callback still sees the old value. It stays true
    /// until F_SetShopDB91BuyCashOrderStatus clears it.
    /// </summary>
    private void F_GetBuyItem91Data(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        this.n_OrderID = string.Empty;
        this.n_PlatformUID = string.Empty;
        this.F_ParserXML(XML, "/Data/info", ShopDB.RequestType.ReCharge91);
        if (nAppDelegate != null)
        {
            nAppDelegate.Invoke();
        }
        this.n_GetShopDB91BuyCashResult = true;
    }
    
    public bool F_GetShopDB91BuyCashOrderResult()
    {
        return this.n_GetShopDB91BuyCashResult;
    }
    
    public void F_SetShopDB91BuyCashOrderStatus(bool nStatus)
    {
        this.n_GetShopDB91BuyCashResult = nStatus;
    }
    
    /// <summary>
    /// Raises the flag before switching to the Shop scene, so that scene can read it through
    /// F_GetGotoMarketItemRowStatus. It stays set until F_SetGotoMarketItemRowStatus clears it.
    /// </summary>
    public void F_GotoMarketItemRow()
    {
        this.n_GotoMarketItemRow = true;
        this.m_DBMgr.F_ChangeScence("Shop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }
    
    public void F_SetGotoMarketItemRowStatus()
    {
        this.n_GotoMarketItemRow = false;
    }
    
    public bool F_GetGotoMarketItemRowStatus()
    {
        return this.n_GotoMarketItemRow;
    }
}
