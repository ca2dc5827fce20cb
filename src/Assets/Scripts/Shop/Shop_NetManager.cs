/*
 * Sends goods and ingot purchase requests through NetManager and turns the XML replies into lists
 * of result structs. A caller sets the post string with F_SetPostValue, and LuckyType for goods,
 * before calling F_SendRequest. NetManager then passes the reply XML to the matching private
 * handler. The handler stores the parsed list and runs the caller's callback, which can then read
 * F_GetBuyItemData or F_GetBuyIngotData.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
public class Shop_NetManager : DataStorageMonoBehaviour
{
    public enum RequestType
    {
        BuyItem, BuyCash
    }

    /// <summary>
    /// Holds one parsed buyResult node of a goods purchase. n_CardNum is read from the node's num
    /// attribute.
    /// </summary>
    public struct BuyItemReturnDataType
    {
        public int n_Result;
        public long n_CardGID;
        public int n_CardBaseID;
        public int n_CardNum;
    }

    public struct BuyCashReturnDataType
    {
        public int n_Result;
    }

    /// <summary>
    /// This is assigned in Start, so F_SendRequest must not be called before Start has run.
    /// </summary>
    private NetManager n_NetManager;
    private ArrayList n_DataArr;
    /// <summary>
    /// Appended unchanged to every request string. A null value adds nothing to the string.
    /// </summary>
    private string n_PostValue;
    private CustomDelegate.ReqAsyncDelegate n_BuyItemDelegate;
    private CustomDelegate.ReqAsyncDelegate n_BuyIngotDelegate;
    private ArrayList n_BuyItemDataArr;
    private ArrayList n_BuyIngotDataArr;
    /// <summary>
    /// Sent as the type parameter of BUY_GOODS. It also decides which user action is logged before
    /// that request goes out.
    /// </summary>
    private int luckyType;
    // Use this for initialization
    void Start()
    {
        n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
    }

    public int LuckyType
    {
        get { return luckyType; }
        set { luckyType = value; }
    }

    /// <summary>
    /// Each handler delegate is created once and reused. Example: LuckyType 2 and post value
    /// "&amp;id=5" produce the request "BUY_GOODS&amp;type=2&amp;id=5". nAppDelegate is handed to
    /// NetManager so that it reaches the handler.
    /// </summary>
    public void F_SendRequest(RequestType n_RequestType, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_DataArr == null)
            n_DataArr = new ArrayList();
        else
            n_DataArr.Clear();

        switch (n_RequestType)
        {
            case RequestType.BuyItem:
                if (n_BuyItemDelegate == null)
                    n_BuyItemDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetRequest_BuyItemData);
                // A positive luckyType logs one user action, and zero or a negative value logs
                // another, each through the NetManager found by tag.
                if (luckyType > 0)
                {
                    string _MessageAction = "user_action?type=send&start_action_type=212&start_times=1";
                    GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(_MessageAction, true);
                }
                else
                {
                    //如果是免费的话，做一个区分，用埋点(在buy_luckpoke里面上传)
                    string _MessageAction = "user_action?type=send&start_action_type=210&start_times=1";
                    GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(_MessageAction, true);
                }
                Debug.Log("BuyItem_______LuckyType->" + luckyType);
                n_NetManager.F_SendGameRequestAsync("BUY_GOODS" + "&type=" + luckyType + n_PostValue, n_BuyItemDelegate, nAppDelegate);
                break;
            case RequestType.BuyCash:
                if (n_BuyIngotDelegate == null)
                    n_BuyIngotDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetRequest_BuyIngotData);
                n_NetManager.F_SendGameRequestAsync("BUY_INGOT" + n_PostValue, n_BuyIngotDelegate, nAppDelegate);
                break;
        }
    }

    public ArrayList F_GetRequestData()
    {
        return n_DataArr;
    }

    public ArrayList F_GetBuyItemData()
    {
        return n_BuyItemDataArr;
    }

    public ArrayList F_GetBuyIngotData()
    {
        return n_BuyIngotDataArr;
    }

    public void F_SetPostValue(string Value)
    {
        n_PostValue = Value;
    }

    #region ---私有函数---
    /// <summary>
    /// Replaces n_BuyItemDataArr with a newly parsed list before calling nAppDelegate, so the
    /// callback already sees the new data.
    /// </summary>
    private void F_GetRequest_BuyItemData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_BuyItemDataArr == null)
            n_BuyItemDataArr = new ArrayList();
        else
            n_BuyItemDataArr.Clear();

        n_BuyItemDataArr = F_ParserXML(XML, "/Data/buyResult", RequestType.BuyItem);

        if (nAppDelegate != null)
            nAppDelegate();
    }

    /// <summary>
    /// Follows the same order as the goods handler, but stores BuyCashReturnDataType entries in
    /// n_BuyIngotDataArr.
    /// </summary>
    private void F_GetRequest_BuyIngotData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_BuyIngotDataArr == null)
            n_BuyIngotDataArr = new ArrayList();
        else
            n_BuyIngotDataArr.Clear();
        n_BuyIngotDataArr = F_ParserXML(XML, "/Data/buyResult", RequestType.BuyCash);

        if (nAppDelegate != null)
            nAppDelegate();
    }

    /// <summary>
    /// Returns a new list holding one boxed struct per node at TagPath, so readers cast each
    /// element back to the struct for that request type. When no node matches, the list is empty.
    /// </summary>
    private ArrayList F_ParserXML(string XML, string TagPath, RequestType n_RequestType)
    {
        ArrayList _NewArr = new ArrayList();
        XmlDocument _Doc = new XmlDocument();
        // With no resolver set, LoadXml fetches no external DTDs or entities.
        _Doc.XmlResolver = null;
        _Doc.LoadXml(XML);
        XmlNodeList _nodes = _Doc.SelectNodes(TagPath);
        if (_nodes != null)
        {
            if (_nodes.Count > 0)
            {
                foreach (XmlNode node in _nodes)
                {
                    switch (n_RequestType)
                    {
                        case RequestType.BuyItem:
                            BuyItemReturnDataType _NewData;
                            _NewData.n_CardNum = 1;
                            // Each goods node needs Result, CardGID, CardBaseID and num
                            // attributes. int.Parse and long.Parse throw on text that is not a
                            // number.
                            _NewData.n_Result = int.Parse(node.Attributes["Result"].Value); ;
                            _NewData.n_CardGID = long.Parse(node.Attributes["CardGID"].Value); ;
                            _NewData.n_CardBaseID = int.Parse(node.Attributes["CardBaseID"].Value); ;
                            _NewData.n_CardNum = int.Parse(node.Attributes["num"].Value);
                            _NewArr.Add(_NewData);
                            break;
                        case RequestType.BuyCash:
                            BuyCashReturnDataType _NewDataBuyCash;
                            // A node without a Result attribute is stored with n_Result set to 1.
                            if (node.Attributes["Result"] != null)
                            {
                                _NewDataBuyCash.n_Result = int.Parse(node.Attributes["Result"].Value); ;
                            }
                            else
                            {
                                _NewDataBuyCash.n_Result = 1;
                            }
                            _NewArr.Add(_NewDataBuyCash);
                            break;
                    }
                }
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，Shop_NetManager或者网络有问题");
        }
        return _NewArr;
    }

    #endregion

}
