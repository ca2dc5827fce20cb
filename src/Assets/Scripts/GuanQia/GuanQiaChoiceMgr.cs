/*
 * Shows one chapter's child levels as a list of instantiated entries and drives the star-reward
 * chest for that chapter. InitData must run first to fetch the config and story databases from the
 * object tagged DBManager. selectStoryObstacle then rebuilds the entries, loads the chapter's star
 * rewards and asks the server to sync the chapter's levels. Server callbacks only raise flags, and
 * Update acts on them later: it totals stars, shows the reached entries and requests reward
 * status. The XML reply to that request sets step, and the next Update refreshes the chest and the
 * chapter's star label. totalStars, fullStars, step and nLevelStarReward carry state between these
 * stages.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class GuanQiaChoiceMgr : MonoBehaviour
{
    public UILabel TitleFont;
    public GameObject GuanQiaChoiceSonPre;
    public GameObject SonPreList;
    public GameObject Lock_Pic;
    public UILabel totalStarsFont;
    public UILabel clickHint;
    public UISprite rewardCountBg;
    public UILabel rewardCountLb;
    public UISprite chestShine;
    public UISprite chest;
    public GameObject rewardsBoard;
    public UISprite titleFrame;
    public UITexture background;
    public UISprite returnBtnBg;
    public List<Material> mats;
    public List<string> typeNames;
    /// <summary>
    /// Entry objects keyed by child level id. CreatSonPre fills it and ClearGuanQiaChoiceSonList
    /// empties it. Update walks it in key order to total stars and to place the entries.
    /// </summary>
    private Dictionary<int, GameObject> dic_GuanQiaChoiceSonList = new Dictionary<int, GameObject>();
    private GameObject m_DBManager;
    private FairyMapActivity.ViewType viewType;
    private DBManager script_DBManager;
    private StoryObstacleConfigDB m_StoryObstacleConfigDB;
    private StoryObstacleDB m_StoryObstacleDB;
    private StoryObstacleConfigDB.LevelStarReward nLevelStarReward;
    /// <summary>
    /// Chapter id currently shown. selectStoryObstacle clamps it to at least 1, and the server
    /// requests and config lookups here all use it.
    /// </summary>
    private int CruChapter = 1;
    CustomDelegate.AppDelegate n_GetStoryObstacleInfoForServerFinishDelegate;
    CustomDelegate.ReqAsyncDelegate n_GetStoryObstacleRewardStatsCallFun;
    GuanQiaStarsRewardMgr nGuanQiaStarsRewardMgr = null;
    /// <summary>
    /// Raised by the sync callback so that Update handles the reply on the next frame. Update
    /// clears it at the end of that pass, so each reply is processed once.
    /// </summary>
    private bool m_GetStoryObstacleInfoForServerFinish = false;
    /// <summary>
    /// Raised by F_GetStoryObstacleRewardStats. Update consumes it to refresh the chest and the
    /// reward board, and SendRequestForReward clears it before each new request.
    /// </summary>
    bool IsGetStoryObstacleRewardStatsDelegate = false;

    public Dictionary<int, GameObject> GetSonList()
    {
        return dic_GuanQiaChoiceSonList;
    }

    private int BigPoints;

    private float SonStartPosY;

    private bool isRewarding;
    /// <summary>
    /// The setter writes only on a change. SetIsRewarding and SetChestStatus use the backing field
    /// directly.
    /// </summary>
    public bool IsRewarding
    {
        get { return isRewarding; }
        set
        {
            if (isRewarding != value)
            {
                  isRewarding = value;
            }
        }
    }

    private int totalStars;

    /// <summary>
    /// Set in Update to three per entry, e.g. 8 entries give 24. It is the denominator of the
    /// chest's star label.
    /// </summary>
    private int fullStars;

    /// <summary>
    /// Number of reward tiers that totalStars reaches, minus the tiers the server reports as
    /// claimed. For example, 2 tiers reached with "1" claimed gives 1. This value drives
    /// isRewarding and the chest's count label.
    /// </summary>
    private int step;

    /// <summary>
    /// 获取当前章节总的星级
    /// </summary>
    /// <returns></returns>
    public int GetTotalStars()
    {
        return totalStars;
    }

    /// <summary>
    /// Must run before selectStoryObstacle, because SetTitleFont and the entry setup read
    /// m_StoryObstacleConfigDB. It also resets the sync flag so that a pending old reply is not
    /// processed.
    /// </summary>
    public void InitData()
    {
        m_GetStoryObstacleInfoForServerFinish = false;
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        script_DBManager = m_DBManager.GetComponent<DBManager>();
        m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;
        m_StoryObstacleDB = script_DBManager.m_StoryObstacleDB;
    }

    #region Button Function

    private void OnReturn()
    {
        Destroy(this.gameObject);
    }

    #endregion

    private void Update()
    {
        // Runs once per sync reply, because the flag is cleared near the end of this block.
        if (m_GetStoryObstacleInfoForServerFinish)
        {
            Dictionary<int, GameObject>.KeyCollection _keyCol = dic_GuanQiaChoiceSonList.Keys;

            int _lastId = 0;
            totalStars = 0;

            fullStars = _keyCol.Count * 3;

            int _firstId = 0;
            int _billboardCount = 0;
            int _opCount = 0;
            foreach (int _n in _keyCol)
            {
                // Refreshes the entry's progress marker and stars, and adds its star score to the
                // chapter total.
                dic_GuanQiaChoiceSonList[_n].GetComponent<GuanQiaChoiceSonMgr>().SetLbl_PointsFinished();
                totalStars += dic_GuanQiaChoiceSonList[_n].GetComponent<GuanQiaChoiceSonMgr>().SetAndGetSprite_Stars();

                Debug.LogWarning("小关卡星级评分[" + _n + "]" + m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(_n).m_playerStarScore);
                // Looks up the parent chapter of this child level. When that chapter's m_isLock is
                // above 3, the entry is neither shown, hidden nor counted.
                StoryObstacleConfigDB.storyObstacleConfigBasic _id = m_StoryObstacleConfigDB.GetStoryObstacleInfo(m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(_n).m_bigID);
                if (_id.m_isLock > 3)
                {
                }
                else
                {
                    Debug.LogWarning("解析关卡开启=" + m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(_n).m_IsFinishLevel);
                    // Only entries whose m_IsFinishLevel is 2 are shown. _lastId ends as the last
                    // shown id in key order, and _firstId as the first id counted.
                    if (m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(_n).m_IsFinishLevel == 2)
                    {
                        dic_GuanQiaChoiceSonList[_n].SetActiveRecursively(true);
                        _opCount++;
                        _lastId = _n;
                        Debug.LogWarning("开启n="+_n);
                    }
                    else
                    {
                        dic_GuanQiaChoiceSonList[_n].SetActiveRecursively(false);
                        Debug.LogWarning("关闭n=" + _n);
                        
                    }

                    if (_firstId == 0)
                    {
                        _firstId = _n;
                    }

                    _billboardCount++;
                }
            }
            Debug.LogWarning("_lastId_________:" + _lastId);

            Debug.LogWarning("_endId_________:" + _lastId);
            Debug.LogWarning("_opCount_________:" + _opCount);


            // When some entry was counted and the count differs from _lastId, one more entry is
            // revealed. That is the first id if none were shown, otherwise _lastId + 1. For
            // example, with ids 1 to 5 and only 1 and 2 shown, the count 5 differs from 2, so
            // entry 3 is revealed.
            if (_firstId > 0 && _billboardCount != _lastId && _billboardCount != _lastId)
            {
                if (_lastId == 0)
                {
                    _lastId = _firstId;
                }
                else
                {
                    _lastId += 1;
                }
                if (dic_GuanQiaChoiceSonList.ContainsKey(_lastId))
                {
                    dic_GuanQiaChoiceSonList[_lastId].SetActiveRecursively(true);
                    _opCount++;
                }
            }
            print("op item count:" + _opCount);

            // Number of hidden entries. Each visible entry moves up 101 units per hidden entry,
            // which matches the 101-unit row spacing in CreatSonPre. For example, 10 entries with
            // 4 shown move every visible entry up by 606.
            int CurrentOpChallengeCount = _keyCol.Count - _opCount;
            foreach (int _n in _keyCol)
            {
                if (dic_GuanQiaChoiceSonList[_n].activeSelf)
                {
                    Transform _t = dic_GuanQiaChoiceSonList[_n].transform;
                    _t.localPosition = new Vector3(_t.localPosition.x, _t.localPosition.y + (CurrentOpChallengeCount) * 101, _t.localPosition.z); 
                    // Challenge counts are filled only for visible entries.
                    dic_GuanQiaChoiceSonList[_n].GetComponent<GuanQiaChoiceSonMgr>().F_SetChallengeCount();
                }
            }

            script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentChapter(CruChapter);
            m_GetStoryObstacleInfoForServerFinish = false;

            nGuanQiaStarsRewardMgr = rewardsBoard.GetComponent<GuanQiaStarsRewardMgr>();
            // The reward-status request is scheduled through DelayDo with 0.1. Its reply is
            // handled by F_GetStoryObstacleRewardStats.
            DelayDo.Do(0.1f, SendRequestForReward);
        }

        if (IsGetStoryObstacleRewardStatsDelegate)
        {
            // Applies the reward reply: step decides isRewarding, the board refreshes its claim
            // states and the chest shows totalStars.
            SetIsRewarding(step);
            Debug.Log("Is Get Story = " + IsGetStoryObstacleRewardStatsDelegate);
            IsGetStoryObstacleRewardStatsDelegate = false;
            if (nGuanQiaStarsRewardMgr != null)
            {
                nGuanQiaStarsRewardMgr.UpdateReceiveStats();
            }
            SetChestStatus(totalStars);
        }
    }

    /// <summary>
    /// Re-requests reward status and opens the board. The board's states are set locally at once,
    /// then corrected by the server reply.
    /// </summary>
    public void OnClickChest()
    {
        if (rewardsBoard != null)
        {
            Debug.Log("_________Button_GuanQiaRewards");
            SendRequestForReward();
            EnabelrewardsBoard();
        }
    }

    private void SendRequestForReward()
    {
        // The callback delegate is created once and reused for later requests.
        if (n_GetStoryObstacleRewardStatsCallFun == null)
        {
            n_GetStoryObstacleRewardStatsCallFun = new CustomDelegate.ReqAsyncDelegate(this.F_GetStoryObstacleRewardStats);
        }
        // Cleared so that Update acts only on the reply to this request.
        IsGetStoryObstacleRewardStatsDelegate = false;
        script_DBManager.m_StoryObstacleDB.GetStoryObstacleRewardStatsForServer(CruChapter, n_GetStoryObstacleRewardStatsCallFun);
    }

    /// <summary>
    /// Shows the board at z -660 and builds one parameter dictionary for each of three reward
    /// tiers, which UpdateUIWidget receives together with the chapter.
    /// </summary>
    private void EnabelrewardsBoard()
    {
        rewardsBoard.SetActiveRecursively(true);
        rewardsBoard.transform.localPosition = new Vector3(rewardsBoard.transform.localPosition.x,
                rewardsBoard.transform.localPosition.y, -660);
        

        nGuanQiaStarsRewardMgr = rewardsBoard.GetComponent<GuanQiaStarsRewardMgr>();

        List<Dictionary<string, string>> rewardList = new List<Dictionary<string, string>>();
        for (int i = 0; i < 3; ++i)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Status 2 when totalStars reaches the tier's star threshold, otherwise 3. The server
            // reply later marks claimed tiers as 1.
            int _getStatus = totalStars >= nLevelStarReward.m_RewardDataList[i].m_TotalStar ? 2 : 3;
            nGuanQiaStarsRewardMgr.SetReceiveStats(i, _getStatus);
                
            if (i < nLevelStarReward.m_RewardDataList.Count)
            {
                param.Add("titleNum", nLevelStarReward.m_RewardDataList[i].m_TotalStar.ToString());
            }
            param.Add("yuanBao", nLevelStarReward.m_RewardDataList[i].m_money.ToString());
            param.Add("coin", nLevelStarReward.m_RewardDataList[i].m_gold.ToString());
            // m_goodsStr is split on commas. Elements 0 and 2 go into props and elements 1 and 3
            // into propCount, e.g. "a,1,b,2" gives "a,b" and "1,2".
            string[] goodsList = nLevelStarReward.m_RewardDataList[i].m_goodsStr.Split(',');

            param.Add("props", goodsList[0] + "," + goodsList[2]);
            param.Add("propCount", goodsList[1] + "," + goodsList[3]);

            rewardList.Add(param);
        }
        nGuanQiaStarsRewardMgr.UpdateUIWidget(rewardList, CruChapter, this);
    }

    /// <summary>
    /// Handles the reward-status reply. step starts as the number of the three tiers whose
    /// threshold totalStars reaches. Each tier number in the numbers attribute subtracts one and
    /// marks that tier as 1 on the board. For example, 25 stars with thresholds 10, 20 and 30 and
    /// numbers "1" leave step at 1.
    /// </summary>
    private void F_GetStoryObstacleRewardStats(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        //收到的Xml例子
        //<Data>
        //    <info numbers="1,3" words="成功" />
        //</Data>

        XmlDocument _doc = new XmlDocument();
        _doc.XmlResolver = null;
        _doc.LoadXml(XML);
       
        Debug.Log("Get Reward Status = " + XML);
        XmlNodeList _NodeList = _doc.SelectNodes("Data/info");
         
        Debug.Log("Is Rewarding1 = " + isRewarding);

        step = 0;

        for (int i = 0; i < 3; ++i)
        {
            if (totalStars >= nLevelStarReward.m_RewardDataList[i].m_TotalStar)
            {
                step++;
            }
        }

        Debug.Log("local step = " + step);
        // Raised before parsing, so a reply with no info node or with empty numbers still
        // refreshes the chest using the local step.
        IsGetStoryObstacleRewardStatsDelegate = true;

        if (_NodeList.Count > 0)
         {
             if (!string.IsNullOrEmpty(_NodeList[0].Attributes["numbers"].Value))
             {
                 Debug.Log("NodeList.Count = " + _NodeList.Count);
                 foreach (XmlNode xn in _NodeList)
                 {
                     string _numbers = xn.Attributes["numbers"].Value;
                     if (_numbers.Length == 0)
                         continue;
                     string[] strs = _numbers.Split(new char[] { ',' });
                     Debug.Log("str count=" + strs.Length);
                     // A first item that joins digits, such as "12" or "231", is expanded into the
                     // separate tier numbers "1","2" or "1","2","3". Any other items are used as
                     // the split produced them.
                     if (strs[0] == "12" || strs[0] == "21")
                     {
                         strs = new string[] { "1", "2" };
                     }
                     else if (strs[0] == "123" || strs[0] == "132" || strs[0] == "321" || strs[0] == "312" || strs[0] == "213" || strs[0] == "231")
                     {
                         strs = new string[] { "1", "2", "3" };
                     }
                    
                     foreach (string str in strs)
                     {
                         step--;
                         Debug.Log("server step = " + step);
                         // Tier number n maps to board index n-1, so "1" to "3" give indexes 0 to
                         // 2.
                         nGuanQiaStarsRewardMgr.SetReceiveStats(int.Parse(str) - 1, 1);
                     }
                    }
                 IsGetStoryObstacleRewardStatsDelegate = true;
             }
         }
    }

    /// <summary>
    /// 设置是否可领取宝箱收益
    /// </summary>
    private void SetIsRewarding(int step)
    {
        // A positive step means at least one reached tier is still unclaimed.
        if (step > 0)
        {
            isRewarding = true;
        }
        else
        {
            isRewarding = false;
        }
        Debug.Log("Is Rewarding2 = " + isRewarding);
    }

    public void F_Init(int nBigPoints)
    {
        BigPoints = nBigPoints;
    }

    public void F_SetLock_Pic(bool b)
    {
        bool _b = b;
        Lock_Pic.SetActiveRecursively(_b);
    }

    private void SetTitleFont()
    {
        string _string = string.Empty;
        _string = m_StoryObstacleConfigDB.GetStoryObstacleInfo(CruChapter).m_name;
        TitleFont.text = _string;
        // viewType indexes both typeNames and mats, so each list needs an entry for every view
        // type passed in.
        titleFrame.spriteName = typeNames[(int)viewType] + "_btn_frame";
        background.material = mats[(int)viewType];
        returnBtnBg.spriteName = typeNames[(int)viewType] + "_return";
    }

    /// <summary>
    /// Sets the chest widgets from isRewarding. It then writes totalStars into the cached chapter
    /// data for the current view type and copies the star label text to the map's chapter item.
    /// </summary>
    public void SetChestStatus(int totalStars)
    {
        if (isRewarding)
        {
            clickHint.enabled = true;
            totalStarsFont.text = totalStars.ToString() + "/" + fullStars.ToString();
            chestShine.enabled = true;
            chest.enabled = false;
            rewardCountBg.enabled = true;
            rewardCountLb.enabled = true;
            // Shows how many reached tiers remain unclaimed.
            rewardCountLb.text = step.ToString();
            totalStarsFont.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            clickHint.enabled = false;
            totalStarsFont.text = totalStars.ToString() + "/" + fullStars.ToString();
            chestShine.enabled = false;
            chest.enabled = true;
            rewardCountBg.enabled = false;
            rewardCountLb.enabled = false;
        }
        if (FairyData.getInstance() != null && FairyData.getInstance().isDataExsit)
        {
            switch (viewType)
            {
                case FairyMapActivity.ViewType.OrdinaryLevelMap:
                    if (FairyData.getInstance().ordinaryChapterDict.ContainsKey(CruChapter))
                    {
                        // The entry is read, its m_star is set and it is stored back under the
                        // same chapter key.
                        StoryObstacleConfigDB.storyObstacleConfigBasic data = FairyData.getInstance().ordinaryChapterDict[CruChapter];
                        data.m_star = totalStars;
                        FairyData.getInstance().ordinaryChapterDict[CruChapter] = data;
                        if (FairyMapActivity.getInstance() != null && 
                            FairyMapActivity.getInstance().chapterItemDict != null && 
                            FairyMapActivity.getInstance().chapterItemDict.Count > 0 && 
                            FairyMapActivity.getInstance().chapterItemDict.ContainsKey(CruChapter) && 
                            FairyMapActivity.getInstance().chapterItemDict[CruChapter].starsLabel != null)
                        {
                            FairyMapActivity.getInstance().chapterItemDict[CruChapter].starsLabel.text = totalStarsFont.text;
                        }
                    }
                    break;
                case FairyMapActivity.ViewType.HeroLevelMap:
                    if (FairyData.getInstance().heroChapterDict.ContainsKey(CruChapter))
                    {
                        StoryObstacleConfigDB.storyObstacleConfigBasic data = FairyData.getInstance().heroChapterDict[CruChapter];
                        data.m_star = totalStars;
                        FairyData.getInstance().heroChapterDict[CruChapter] = data;
                        if (FairyMapActivity.getInstance() != null && 
                            FairyMapActivity.getInstance().chapterItemDict != null && 
                            FairyMapActivity.getInstance().chapterItemDict.Count > 0 && 
                            FairyMapActivity.getInstance().chapterItemDict.ContainsKey(CruChapter) && 
                            FairyMapActivity.getInstance().chapterItemDict[CruChapter].starsLabel != null)
                        {
                            FairyMapActivity.getInstance().chapterItemDict[CruChapter].starsLabel.text = totalStarsFont.text;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Instantiates one entry under SonPreList at y = 295 - 101 * seat (seat 0 at 295, seat 3 at
    /// -8) and registers it by child id. A duplicate id makes Dictionary.Add throw.
    /// </summary>
    private void CreatSonPre(int _id, int nSeatNum)
    {
        Debug.LogWarning("______nSeatNum:::   " + nSeatNum);
        GameObject temp = Instantiate(GuanQiaChoiceSonPre) as GameObject;
        temp.transform.parent = SonPreList.GetComponent<Transform>();
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.transform.localPosition = new Vector3(0, 295f - 101f * nSeatNum, 1);
        SonStartPosY = temp.transform.localPosition.y;
        GuanQiaChoiceSonMgr _mgr = temp.GetComponent<GuanQiaChoiceSonMgr>();
        _mgr.F_init(CruChapter, _id, (int)viewType);
        dic_GuanQiaChoiceSonList.Add(_id, temp);
    }

    /// <summary>
    /// Destroys the registered entries, then any GuanQiaChoiceSonMgr children still under
    /// SonPreList, and resets the drag panel's position.
    /// </summary>
    private void ClearGuanQiaChoiceSonList()
    {
        Dictionary<int, GameObject>.KeyCollection _keyCol = dic_GuanQiaChoiceSonList.Keys;

        foreach (int _n in _keyCol)
        {
            DestroyImmediate(dic_GuanQiaChoiceSonList[_n]);
        }
        dic_GuanQiaChoiceSonList.Clear();

        GuanQiaChoiceSonMgr[] _SonPreList = SonPreList.GetComponentsInChildren<GuanQiaChoiceSonMgr>();
        if (_SonPreList != null)
        {
            foreach (GuanQiaChoiceSonMgr _Son in _SonPreList)
            {
                DestroyImmediate(_Son.gameObject);
            }
        }
        SonPreList.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    /// <summary>
    /// The server callback only sets a flag, and Update does the work.
    /// </summary>
    private void F_GetStoryObstacleInfoForServerFinish()
    {
        m_GetStoryObstacleInfoForServerFinish = true;
    }

    /// <summary>
    /// Rebuilds the list for one chapter. viewType and CruChapter must be set before SetTitleFont
    /// and CreatSonPre read them. nLevelStarReward must be loaded before the sync reply reaches
    /// Update, which reads it.
    /// </summary>
    public void selectStoryObstacle(int _bigID = 1, FairyMapActivity.ViewType viewType = FairyMapActivity.ViewType.OrdinaryLevelMap)
    {
        this.viewType = viewType;
        if (_bigID <= 0)
        {
            _bigID = 1;
        }
        CruChapter = _bigID;

        SetTitleFont();

        ClearGuanQiaChoiceSonList();

        Dictionary<int, StoryObstacleConfigDB.ChildObstacleConfigBasic> _dict = new Dictionary<int, StoryObstacleConfigDB.ChildObstacleConfigBasic>(m_StoryObstacleConfigDB.GetAllChildObstacle(CruChapter));
        Dictionary<int, StoryObstacleConfigDB.ChildObstacleConfigBasic>.KeyCollection _keyCol = _dict.Keys;

        // Seats count down, so the first key gets the highest seat and the lowest position. For
        // example, 5 entries get seats 4 down to 0.
        int _seatNum = _keyCol.Count - 1;

        foreach (int _n in _keyCol)
        {
            int _id = _n;
            CreatSonPre(_id, _seatNum--);
        }

        _dict.Clear();
        _dict = null;

        // The lock picture shows only when the chapter's m_isLock is exactly 4.
        F_SetLock_Pic(m_StoryObstacleConfigDB.GetStoryObstacleInfo(_bigID).m_isLock == 4 ? true : false);

        this.nLevelStarReward = m_StoryObstacleConfigDB.GetLevelStarReward(CruChapter);

        // The sync callback delegate is created once and reused on later chapter selections.
        if (n_GetStoryObstacleInfoForServerFinishDelegate == null)
        {
            print("For Server!");
            n_GetStoryObstacleInfoForServerFinishDelegate = new CustomDelegate.AppDelegate(this.F_GetStoryObstacleInfoForServerFinish);
        }

        //同步服务器本章节所有小关卡的数据
        Debug.LogWarning("同步服务器本章节所有小关卡的数据:GET ALL StoryObstacle!");
        m_StoryObstacleDB.GetStoryObstacleInfoForServer(_bigID, n_GetStoryObstacleInfoForServerFinishDelegate);
    }
}
