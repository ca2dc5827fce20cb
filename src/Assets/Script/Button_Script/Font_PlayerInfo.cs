/*
 * Shows one player value, chosen in the inspector, on this object's UILabel. The value is read
 * from the tagged DBManager's player data or login data.
 */
using UnityEngine;

public class Font_PlayerInfo : MonoBehaviour {

    public enum EM_PlayerInfo
    {
        Gold,
        Cash,
        Level,
        BoxCount,
        NiceName,
    }
    public GameObject obj_ShowBox;
    private DBManager script_DBMangaer;
	// Use this for initialization
    public  EM_PlayerInfo m_showPlayerInfo;
    private UILabel m_ThisLab;
    private string m_strInfo = string.Empty;
    /// <summary>
    /// Forces one refresh on the first Update, because OnEnable runs before Start has found the
    /// DBManager, so that first refresh returns early.
    /// </summary>
    private bool Is_ = true; 
	void Start () 
    {
        m_ThisLab = this.gameObject.GetComponent<UILabel>();
        script_DBMangaer = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
    void OnDestroy()
    {
    }
    void OnEnable()
    {
        getPlayerInfo();
    }
	// Update is called once per frame
	void Update () 
    {
        // In the XianFu_XT scene the label is refreshed every frame, and elsewhere it is refreshed
        // only once.
        if (this.Is_ || Application.loadedLevelName == "XianFu_XT")
        {
            this.Is_ = false;
            getPlayerInfo();
        }
    }

    //获取玩家数据
    public void getPlayerInfo()
    {
        // With no data available, the label keeps its current text.
        if (script_DBMangaer == null || script_DBMangaer.m_PlayerDB == null)
        {
            return;
        }


        switch (m_showPlayerInfo)
        {
            case EM_PlayerInfo.Gold:
                m_strInfo = script_DBMangaer.m_PlayerDB.F_getPlayerGold().ToString();
                break;
            case EM_PlayerInfo.Cash:
                m_strInfo = script_DBMangaer.m_PlayerDB.F_getPlayerCash().ToString();
                break;
            case EM_PlayerInfo.Level:
                m_strInfo = script_DBMangaer.m_PlayerDB.F_getPlayerLv().ToString();
                break;
            case EM_PlayerInfo.BoxCount:
                m_strInfo = script_DBMangaer.m_PlayerDB.F_getPlayerBoxCount().ToString();
                break;
            case EM_PlayerInfo.NiceName:
                m_strInfo = script_DBMangaer.m_LoginDB.F_GetLoginValue().m_strName;
                break;
            // Any other value leaves m_strInfo as it was last set, so the label shows the previous
            // text.
            default:
                break;
        }

        //更新数值
        m_ThisLab.text = m_strInfo;
    }
}
