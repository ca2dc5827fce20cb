/*
 * Runs the pre-battle helper choice. Start requests the helper list with a callback that parses
 * the XML and raises a flag; Update clears the flag and builds one HelpPlayerInfo item per info
 * node on the next frame. Starting without a helper clears the current friend, closes the alert
 * with Cancel, changes the level layer, loads the battle scene and sends an ENTER_HURDLES notice.
 * The static instance is cleared on destroy only if it is still this panel.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// class:FriendHelpPanel
/// desc:关卡开战前选择助战玩家的面板, 也可以不带助战直接开战
/// </summary>
public class FriendHelpPanel : MonoBehaviour
{
    public GameObject helperPrefab;     //助战玩家项预设(HelpPlayerInfo)
    public Transform helperLayer;       //助战玩家项的父节点(PlayerListPanel下)
    public float verticalInterval;      //助战玩家项的间隔

    //助战玩家项
    public List<GameObject> helperObjList = new List<GameObject>();

    private static FriendHelpPanel instance;
    private CustomDelegate.ReqAsyncDelegate m_HelperListDelegate;
    private XmlNodeList m_HelperNodeList;
    private bool m_IsServerRespondent;

    public static FriendHelpPanel getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        m_HelperListDelegate = new CustomDelegate.ReqAsyncDelegate(OnHelperListResponse);
        DBManager.getInstance().m_StoryObstacleDB.GetFriendHlepForServer(m_HelperListDelegate);
    }

    /// <summary>
    /// 服务器返回的助战玩家列表
    /// </summary>
    private void OnHelperListResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("********ParserHelpPlayerListXML**********" + XML);
        XmlDocument xmlDoc = new XmlDocument();
        // LoadXml throws on malformed input, in which case the flag stays unset and no items are
        // built.
        xmlDoc.LoadXml(XML);
        // Selects info elements under a root element named Data.
        m_HelperNodeList = xmlDoc.SelectNodes("Data/info");
        m_IsServerRespondent = true;
    }

    void Update()
    {
        if (m_IsServerRespondent)
        {
            m_IsServerRespondent = false;
            F_CreateHelperItems();
        }
    }

    private void F_CreateHelperItems()
    {
        // Computed once for all items: true when a status handler exists and its result parses to
        // a number below 5.
        bool isGuide = ServerNewerStatusHandle.getInstance() != null && int.Parse(ServerNewerStatusHandle.getInstance().result) < 5;
        int i = 0;
        foreach (XmlNode node in m_HelperNodeList)
        {
            // Item i sits i times verticalInterval below the layer origin; with an interval of
            // 100, the third item (i = 2) is at y = -200.
            GameObject obj = InstantiateTool.InstantiateByPrefab(helperPrefab, helperLayer, Vector3.one, Vector3.zero - new Vector3(0, verticalInterval, 0) * i, false);
            HelpPlayerInfo info = obj.GetComponent<HelpPlayerInfo>();
            // Every attribute read here must exist and the numeric ones must parse as int, or the
            // loop throws and later nodes get no item.
            info.nFriendAccount = node.Attributes["account"].Value;
            info.nPlayerName = node.Attributes["name"].Value;
            info.nPlayerHeroName = node.Attributes["generalName"].Value;
            info.nCardImgFile = node.Attributes["imgPath"].Value;
            info.mCardID = int.Parse(node.Attributes["cardID"].Value);
            info.mMinAtk = int.Parse(node.Attributes["minAtk"].Value);
            info.mMaxAtk = int.Parse(node.Attributes["maxAtk"].Value);
            info.mMinDef = int.Parse(node.Attributes["minDef"].Value);
            info.mMaxDef = int.Parse(node.Attributes["maxDef"].Value);
            info.mPassivityID = int.Parse(node.Attributes["passivityID"].Value);
            info.nPlayerNameLabel.text = info.nPlayerName;
            info.nPlayerLVLabel.text = node.Attributes["level"].Value;
            info.nCardLVLabel.text = node.Attributes["cardLevel"].Value;
            info.nCardSprite.spriteName = info.nCardImgFile;
            // 是否已经是好友图片 Friend.png
            bool isFriend = node.Attributes["isFriend"].Value == "1";
            info.nIsFriendSprite.spriteName = isFriend ? "Friend" : string.Empty;
            info.nIsFriendSprite.enabled = isFriend;
            info.nCD = int.Parse(node.Attributes["cd"].Value);
            info.isGuide = isGuide;
            helperObjList.Add(obj);
            ++i;
        }
    }

    /// <summary>
    /// 不带助战直接开战
    /// </summary>
    public void OnClick_StartFight()
    {
        // Clearing CurrentFriend first means the battle starts with no helper.
        DBManager.getInstance().m_StoryObstacleDB.CurrentFriend = null;
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
        GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>().F_ChangeLayer(GuanQiaCEOMgr.GuanQiaCEOMgr_Type.XianFuPanel, false);

        DBManager.getInstance().OnLevelWasLoaded(1);    //跳转到战斗场景

        CommonTool.SendNotifyRequest("ENTER_HURDLES", "&hurdlesId=" +
            DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), null);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
