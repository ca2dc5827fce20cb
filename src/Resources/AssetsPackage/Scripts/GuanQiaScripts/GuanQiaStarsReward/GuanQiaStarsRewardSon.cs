/*
 * Fills in and drives one row of a chapter's cumulative-star reward list, where each row shows a
 * star threshold, currency amounts, up to two reward items and a claim button. Init must run
 * first, because it stores the chapter, the row's zero-based index and the owning manager, and it
 * looks up the DB and atlas managers that SetRwThings and ClickCardBtn use. The setters turn plain
 * strings into label text, sprite names and collider state. A claim click sends a server request
 * whose callback only raises a flag. The next Update consumes that flag, marks the row as claimed,
 * reports it to the manager and shows a success tip.
 */
using UnityEngine;

/*
 * GuanQiaStarsRewardSon.cs
 * 章节累计星奖励结算框子列表中每一块的脚本
 */
public class GuanQiaStarsRewardSon : MonoBehaviour
{
    public UILabel titleStarsNum;
    public UILabel yuanbaoLabel;
    public UILabel coinLabel;

    public UILabel statusLabel;
    public UISprite statusBtnBg;

    public GameObject[] rwThings;
    public UILabel[] rwLabels;

    public string[] statusText;

    /// <summary>
    /// The chapter is passed straight to the server request, and index is sent as index + 1 but
    /// reported to the manager unchanged.
    /// </summary>
    int chapter,index;
    BoxCollider mCollider;
	DBManager script_DBManager;
	AtlasManager script_AtlasManager;
    GuanQiaStarsRewardMgr mgr;
    CustomDelegate.AppDelegate getChapterStarsRewardDelegate;
    /// <summary>
    /// The server callback sets this flag and Update reads and clears it, so the follow-up UI work
    /// runs during a frame update rather than inside the callback.
    /// </summary>
    bool nIsGetChapterStarsRewardServerFinish = false;


    public void Init(int chapter,int _index, GuanQiaStarsRewardMgr mgr)
    {
        print("initialization for RewardSon!");
        this.mgr = mgr ;
		// The null checks keep components found by an earlier Init. Both lookups go through the
		// object tagged "DBManager".
		if (script_DBManager == null) {
            script_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		}
		if (script_AtlasManager == null) {
			script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (script_DBManager == null)
        {
            Debug.LogError("can not get DB!");
        }
        this.chapter = chapter;
        index = _index;
        
    }

    public void SetTitleStarsNum(string number)
    {
        // The space in the template is the placeholder: number "3" gives "累计3星奖励".
        titleStarsNum.text = "累计 星奖励";
        string tmp = titleStarsNum.text;
        titleStarsNum.text = tmp.Replace(" ",number);
        Debug.LogWarning("need start = " + number);
    }

    public void SetYuanbaoLabel(string number)
    {
        yuanbaoLabel.text = number;
    }

    public void SetCoinLabel(string number)
    {
        coinLabel.text = number;
    }

    
    /// <summary>
    /// "3", "2" and "1" pick statusText[0], [1] and [2]. Only "2" enables the button's collider, so
    /// only that state can be clicked. Any other string changes nothing visible, though the
    /// collider is still fetched from the label's parent.
    /// </summary>
    public void SetStatusGroup(string style)
    {
        
        Debug.Log("SetTabStatus("+index+")="+style);

        mCollider = statusLabel.transform.parent.GetComponent<BoxCollider>();
        switch (style)
        {
            case "3":
                statusLabel.text = statusText[0];
                statusBtnBg.spriteName = "P_PurpleBtnBG";
                mCollider.enabled = false;
                break;
            case "2":
                statusLabel.text = statusText[1];
                statusBtnBg.spriteName = "P_OrangeBtnBG";
                mCollider.enabled = true;
                break;
            case "1":
                statusLabel.text = statusText[2];
                statusBtnBg.spriteName = "P_GrayBtnBG";
                mCollider.enabled = false;
                break;
        }
    }

    public void SetRwCount(string str)
    {
        // str holds one or two comma-separated counts, e.g. "100,-1" gives "* 100" on the first
        // label and a hidden second label.
        string[] rwCount = str.Split(',');
        for (int i = 0; i < 2; i++)
        {
            // Both labels are re-enabled first because an earlier call may have hidden one.
            rwLabels[i].enabled = true;
        }
        if (rwCount.Length == 1)
        {
            rwLabels[1].enabled = false;
        }

        if (rwCount.Length >= 1)
        {
            rwLabels[0].text = "* " + rwCount[0];
        }

        if (rwCount.Length == 2)
        {
            rwLabels[1].text = "* " + rwCount[1];
        }

        for (int i = 0; i < rwCount.Length; i++)
        {
            Debug.LogWarning("星级奖励的个数显示[" + i + "]" + rwCount[i]);
            // This takes the first UISprite on the label's parent or its children, so it is hidden
            // or shown together with the count.
            UISprite multiply = (rwLabels[i].transform.parent.GetComponentInChildren<UISprite>() as UISprite);
            // Any entry containing "-1" hides both its label and its sprite. This also catches
            // values like "-10".
            if (rwCount[i].Contains("-1"))
            {
                multiply.enabled = false;
                rwLabels[i].enabled = false;
            }
            else
            {
                multiply.enabled = true;
                rwLabels[i].enabled = true;
            }
        }
    }

	public void SetRwThings(string _Str)
	{
		// _Str holds one or two comma-separated card ids. The first id fills rwThings[0] and the
		// name label rwLabels[2], and the second fills rwThings[1] and rwLabels[3]. int.Parse
		// throws on a non-numeric id.
		string[] rwtmp = _Str.Split(',');
        for (int i = 0; i < 2; i++)
        {
            rwThings[i].SetActive(true);
        }
		if (rwtmp.Length == 1)
		{
			rwThings[1].SetActive(false);
		}
        
		if (rwtmp.Length >= 1)
		{
			print("pic_1:"+rwtmp[0]);
			string pic =GetPicPathByCardId(int.Parse(rwtmp[0]));
			script_AtlasManager.F_ChangeCardAtlas(rwThings[0],pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite,false,false);
			rwLabels[2].text = script_DBManager.GetItemNmaeByCardId(int.Parse(rwtmp[0]));
			rwLabels[2].enabled = true;
		}
		else 
		{
			rwLabels[2].enabled = false ;
		}
        
		if (rwtmp.Length == 2)
		{
			
			string pic =GetPicPathByCardId(int.Parse(rwtmp[1]));
			script_AtlasManager.F_ChangeCardAtlas(rwThings[1],pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite,false,false);
			rwLabels[3].text = script_DBManager.GetItemNmaeByCardId(int.Parse(rwtmp[1]));
			rwLabels[3].enabled = true;
		}
		else 
		{
			rwLabels[3].enabled = false;
		}

	}


    public void ClickCardBtn()
    {
        nIsGetChapterStarsRewardServerFinish = false;
        print("click btn!");
        if (getChapterStarsRewardDelegate == null)
        {
            getChapterStarsRewardDelegate = new CustomDelegate.AppDelegate(F_GetChapterStarsRewardServerFinishDelegate);
        }
		// The delegate is built once and reused on later clicks. The server takes the row number
		// counted from 1.
		script_DBManager.m_StoryObstacleDB.GetStoryObstacleStarsRewardForServer(chapter, index + 1, getChapterStarsRewardDelegate);

    }

    private void F_GetChapterStarsRewardServerFinishDelegate()
    {
        nIsGetChapterStarsRewardServerFinish = true;
    }

    private void Update()
    {
        if (nIsGetChapterStarsRewardServerFinish)
        {
            nIsGetChapterStarsRewardServerFinish = false;
            // Style "1" greys the button and turns its collider off, so the reward cannot be
            // claimed twice from this row.
            SetStatusGroup("1");
            mgr.SetReceiveStats(index, 1);

            string tips = "获取奖励成功！";

            GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>().F_ShowTip(tips);
        }
    }

    /// <summary>
    /// The general, weapon, props and shatter configs are checked in that order and the first match
    /// supplies the picture. An id found in none of them keeps the default "JS_0020.png".
    /// </summary>
    private string GetPicPathByCardId(int nCardId)
    {
        string strPic = "JS_0020.png";
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            strPic = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            strPic = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            strPic = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if(script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            strPic = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }
        return strPic;
    }
	


}
