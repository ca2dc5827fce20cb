/*
 * Fetches feature unlock status from the server and applies it. RequestNewFeatureIDList sends a
 * FEATURE_UNLOCK_STATUS request with OnUnlockFeatureDataParse as the handler. That handler parses
 * the XML into prompt entries and a list of unlock type numbers, then raises a flag. The next
 * Update sees the flag, may open the features panel, writes the matching login flags, calls the
 * stored delegate and removes this component, so each instance serves one response. NewInstance
 * attaches a fresh instance to the first UIAnchor found.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class NewFeaturesInspector : MonoBehaviour
{
    /// <summary>
    /// When true, Update calls InitUnlockStatus before setting the individual flags.
    /// </summary>
    public bool isInitStatus = false;

    private CustomDelegate.ReqAsyncDelegate responseDelegate;
    private CustomDelegate.AppDelegate mAppDelegate;
    /// <summary>
    /// Set by the response handler and consumed by Update, which moves the applying work into the
    /// frame update.
    /// </summary>
    private bool isServerRespondent = false;
    /// <summary>
    /// Holds the unlockable attribute of the last info node parsed; that string is what the panel
    /// receives.
    /// </summary>
    private string unlockAbleString;
    private ReqType reqType;
    /// <summary>
    /// Collects unlockable types (except 10 and non-positive ones) and all unlocked types;
    /// duplicates are kept.
    /// </summary>
    private List<int> unlockType = new List<int>();
    public enum ReqType
    {
        AllFeature = 0,     
        Unlocked = 1
    }

    public static NewFeaturesInspector NewInstance()
    {
        // FindObjectOfType returns null when no UIAnchor exists, and the next line then throws.
        UIAnchor gfxUI = FindObjectOfType(typeof(UIAnchor)) as UIAnchor;
        NewFeaturesInspector gfx = gfxUI.gameObject.AddComponent<NewFeaturesInspector>();

        return gfx;
    }


    public void RequestNewFeatureIDList(ReqType type = ReqType.AllFeature,CustomDelegate.AppDelegate appDelegate = null)
    {
        reqType = type;
        responseDelegate = OnUnlockFeatureDataParse;
        NetManager m_netMgr = FindObjectOfType(typeof(NetManager)) as NetManager;
        // appDelegate is handed to F_SendGameRequestAsync alongside the handler; only the
        // handler's nAppDelegate argument reaches mAppDelegate.
        m_netMgr.F_SendGameRequestAsync("FEATURE_UNLOCK_STATUS", responseDelegate, appDelegate);
    }
    /// <summary>
    /// 接收到服务器新开放的功能  调用该方法
    /// </summary>
    /// <param name="XML">通知的XML</param>
    /// <param name="nAppDelegate">XML处理完之后回调的方法</param>
    void OnUnlockFeatureDataParse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("********ParserUnlockFeatureInfoXML**********"+XML);
        // Replaces the shared dictionary, so earlier prompts are dropped and the ContainsKey check
        // below only filters repeats within this response.
        FeaturePromptContainer.getInstance().featurePromptDict = new Dictionary<int,FeaturePrompt>();
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(XML);
        // Reads info elements under a Data root; a missing unlockable or unlocked attribute makes
        // the indexer return null and .Value throw.
        XmlNodeList dataNode = xml.SelectNodes("Data/info");
        if (dataNode.Count > 0)
        {
            foreach (XmlNode node in dataNode)
            {
                unlockAbleString = node.Attributes["unlockable"].Value;
                string[] unlockAbleStringArray = unlockAbleString.Split(',');
                //可开启功能
                if (unlockAbleStringArray!=null && unlockAbleStringArray.Length>0&&!string.IsNullOrEmpty(unlockAbleStringArray[0]))
                {
                    print("0");
                    for (int i = 0; i < unlockAbleStringArray.Length; i++)
                    {
                        print("1");
                        // int.Parse throws FormatException on a non-numeric item, which ends
                        // parsing before the flag is set, so Update never applies anything.
                        int type = int.Parse(unlockAbleStringArray[i]);
                        if (type>0&&type!=10) //因为神器现在为登录时推送更换，所以10这个type的信息不会收到。
                        {
                            print("2");
                            unlockType.Add(type);
                            FeaturePrompt prompt = new FeaturePrompt(type);
                            //过滤掉之前通知过的提示信息
                            if (FeaturePromptContainer.getInstance().featurePromptDict.ContainsKey(type).Equals(false))
                            {
                                FeaturePromptContainer.getInstance().AddFeaturePrompt(type,prompt);
                            }
                        }
                    }
                }
                //已开启功能
                string[] unlockedAbleStringArray = node.Attributes["unlocked"].Value.Split(',');
                // Unlocked types skip the range filter, so a 0 or 10 here reaches the switch,
                // which ignores it.
                if (unlockedAbleStringArray!=null && unlockedAbleStringArray.Length>0&&!string.IsNullOrEmpty(unlockedAbleStringArray[0]))
                {
                    for (int i = 0; i < unlockedAbleStringArray.Length; i++)
                    {
                        unlockType.Add(int.Parse(unlockedAbleStringArray[i]));
                    }
                }
            }
        }
        // A null argument leaves any earlier mAppDelegate in place.
        if (nAppDelegate != null)
        {
            mAppDelegate = nAppDelegate;
        }
        responseDelegate = null;
        // Set last, so Update only sees fully parsed data.
        isServerRespondent = true;
    }

    void Update()
    {
        if (isServerRespondent.Equals(true))
        {
            isServerRespondent = false;
            Debug.Log("********UnlockFeatureServerRespondent**********");
            // The panel opens only for an AllFeature request with at least one prompt and fewer
            // prompts than FeaturePrompt.iconNames has entries.
            if (FeaturePromptContainer.getInstance().featurePromptDict.Count > 0 &&
                FeaturePromptContainer.getInstance().featurePromptDict.Count < FeaturePrompt.iconNames.Length
                 &&reqType == ReqType.AllFeature)
            {
                ShowUnlockFeatureActivity();
            }
            // Runs before the switch, so the flags below are applied after it.
            if (isInitStatus)
            {
                DBManager.getInstance().m_LoginDB.InitUnlockStatus();
            }
            if(unlockType!=null&&unlockType.Count>0)
            {
                for (int i = 0; i < unlockType.Count; i++)
                {
                    // Types 1 to 9 each map to one login flag; any other value is skipped.
                    switch(unlockType[i])
                    {
                        case 1:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level3, true);
                            break;
                        case 2:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PackageUnlock, true);
                            break;
                        case 3:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.ShopUnlock, true);
                            break;
                        case 4:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level5, true);
                            break;
                        case 5:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish4Level5, true);
                            break;
                        case 6:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish6Level10, true);
                            break;
                        case 7:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish7Level10, true);
                            break;
                        case 8:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.ActivityLevelsUnlock, true);
                            break;
                        case 9:
                            DBManager.getInstance().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.HeroLevelsUnlock, true);
                            break;
                    }
                }
            }

            if (mAppDelegate != null)
            {
                mAppDelegate();
            }
            // Removes only this component, not its GameObject.
            Destroy(this);
        }
    }


    void ShowUnlockFeatureActivity()
    {
		// Resources.Load returns null if no asset exists at this path under a Resources folder.
		GameObject obj = (GameObject)Resources.Load ("AlertPrefab/FeaturesOpen/FeaturesOpenPanel");

		// OnCreate receives the raw comma-separated unlockable string of the last parsed node.
		InstantiateTool.InstantiateByPrefab(obj, gameObject.transform, Vector3.one,Vector3.zero,false).GetComponent<FeaturesOpenActivity> ().SendMessage ("OnCreate",unlockAbleString);
		
    } 
}
