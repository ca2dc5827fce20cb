/*
 * One row of the ranking list: it shows a player's name, value and rank, opens a detail alert for
 * that player, and handles sending a friend invite. F_Init fills the row from TopDB's content list
 * at the given index and draws the rank as prize sprites for 1 to 3, digit sprites for 4 to 20,
 * and a text label otherwise. F_getTheDetails opens the detail alert and, for other players, hands
 * it this object together with the name InitInviteFriend; it then requests the friend list. Both
 * network replies only set flags through delegates. Update does the follow-up work, showing the
 * invite result and hiding the invite control when the player is already a friend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TopItem : MonoBehaviour {

    /// <summary>
    /// Set by F_Init to match the board type read from TopDB.
    /// </summary>
    public TopDB.EM_TopType m_Type;

    public  UILabel NickName;

    public UILabel ContentTitle;

    public UILabel Content;

    public UISprite spr_BitsOnly_GYJ;

    public UISprite spr_BitsOnly;

    public UISprite spr_Bits;

    public UISprite spr_TenBits;

    public UILabel lastNo20;

    /// <summary>
    /// Index 0 is the caption for the score board and index 1 the caption for the typeFire board.
    /// </summary>
    public string[] titleTexts;

    /// <summary>
    /// Sent as the info value of the invite request.
    /// </summary>
    public string frinendInv;

    DBManager script_DBManager;

    AlertMgr script_AlertMgr;

    NetManager n_NetManager;

    public GameObject Top_MainUI_Detail;

    CustomDelegate.AppDelegate n_AppDelegate = null;
    CustomDelegate.AppDelegate n_AppFriendDelegate =null;

    /// <summary>
    /// Raised by F_GetFriendDataRequest when the friend list reply arrives, then read in Update.
    /// </summary>
    bool n_beFriendNetFinish = false;

    string nickName;
    string account;
    private Top_MainUI_DetailManager detailer;

    /// <summary>
    /// Raised by F_NetFinish when the invite reply arrives; Update clears it and reads the result.
    /// </summary>
    bool n_beNetFinish = false;

    /// <summary>
    /// Index of this row in TopDB's content list, or -1 until F_Init runs.
    /// </summary>
    private int DBListMark = -1;

    public void F_Init(string strNickName, string strContent, int nTopNum, int nDBListMark, string account) {

        this.account = account;
        this.nickName = strNickName;
        // F_Init can run before Start, so the references are looked up here as well.
        FindDB();

        NickName.text = strNickName;

        Content.text = strContent;

        // The caption follows the board type currently stored in TopDB; a type outside these five
        // leaves ContentTitle and m_Type unchanged.
        TopDB.EM_TopType mtype = script_DBManager.m_TopDB.F_get_m_EM_TopType();

        if (mtype == TopDB.EM_TopType.typeLv)
        {
            ContentTitle.text = script_DBManager.F_GetStrById(501);
            m_Type = TopDB.EM_TopType.typeLv;
        }
        else if (mtype == TopDB.EM_TopType.typeAtk)
        {
            ContentTitle.text = script_DBManager.F_GetStrById(99);
            m_Type = TopDB.EM_TopType.typeAtk;
        }
        else if (mtype == TopDB.EM_TopType.typeDef)
        {
            ContentTitle.text = script_DBManager.F_GetStrById(100);
            m_Type = TopDB.EM_TopType.typeDef;
        }
        else if (mtype == TopDB.EM_TopType.typeScore)
        {
            ContentTitle.text = titleTexts[0];
            m_Type = TopDB.EM_TopType.typeScore;
        }
        else if (mtype == TopDB.EM_TopType.typeFire)
        {
            ContentTitle.text = titleTexts[1];
            m_Type = TopDB.EM_TopType.typeFire;
        }

        DBListMark = nDBListMark;
        // The rank that gets drawn is read from the places value of the list entry at DBListMark.
        int places = script_DBManager.m_TopDB.F_getList_TopContent()[DBListMark].places;
        showPicByTopNum(places);
    }

	/// <summary>
	/// F_getTheDetails
	/// </summary>
    public void F_getTheDetails()
    {
		// The row index is passed to the detail alert as its string parameter.
		string str = DBListMark.ToString();

		GameObject target = script_AlertMgr.F_ShowAlertWithReturn(Top_MainUI_Detail, str, null, string.Empty);
        if (target != null)
        {
            detailer = target.GetComponent<Top_MainUI_DetailManager>();
            if (detailer != null)
            {

                // On the player's own row the invite button is hidden, and the method returns
                // before the friend list is requested.
                if (account == script_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount)
                {
                    //玩家自身不能添加自己为好友
                    detailer.HideInviteFriendBtn();
                    return;
                }
                else
                {
                    detailer.InitInviteFriendBtn("InitInviteFriend", this.gameObject);
                }				
            }
        }
        // The delegate is created once and reused on later clicks.
        if (n_AppFriendDelegate == null)
        {
            n_AppFriendDelegate = new CustomDelegate.AppDelegate(F_GetFriendDataRequest);

        }
        script_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendList, n_AppFriendDelegate);
		
    }
    void F_GetFriendDataRequest() {
        n_beFriendNetFinish = true;
    }

    public void InitInviteFriend()
    {
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
        }

        // The post values are set before the invite request is sent; the request call itself
        // carries only the request type and the callback.
        script_DBManager.m_FriendDB.F_SetPostValue("&playerAccount=" + account + "&info=" + frinendInv);

        script_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendInvite, n_AppDelegate);
    }

    void Start()
    {
        FindDB();
    }

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;

            try
            {
                ArrayList lists = script_DBManager.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendInviteType);

                // A first element of "1" counts as a successful invite; any other value is only
                // logged.
                if (lists[0].ToString().Equals("1"))
                {
					script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
                    Debug.Log("Invite Success");
                    n_NetManager.F_ShowAddFriendTip();
                }
                else
                {
                    Debug.Log("Invite Fail");
                }
            }
            catch (Exception)
            {
                // If reading the reply throws, the alert result is still set to OK and the
                // add-friend tip is still shown.
                script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
                n_NetManager.F_ShowAddFriendTip();
            }

        }

        if (n_beFriendNetFinish)
        {
            // The friend list is copied into a typed list and checked only when a detail manager
            // was found and still exists, because Unity's bool test on a destroyed object is
            // false.
            ArrayList arrlist = script_DBManager.m_FriendDB.FriendListDataArr;
            if (arrlist != null && arrlist.Count > 0)
            {

                List<FriendNetDataType.FriendData> list = new List<FriendNetDataType.FriendData>();

                for (int i = 0; i < arrlist.Count; i++)
                {
                    FriendNetDataType.FriendData friendData = (FriendNetDataType.FriendData) arrlist[i];
                    list.Add(friendData);
                }

                if (detailer)
                {
                    CheckCurrentFriendEsixt(list);
                }
			}
		}
		
    }
   
    void CheckCurrentFriendEsixt(List<FriendNetDataType.FriendData> myFriendList)
    {

       
        bool currentFriendExist = false;

        foreach(FriendNetDataType.FriendData data in myFriendList)
        {
            if(data.n_Account == account)
            {
                currentFriendExist = true;
                break;
            }
        }

       
        // The invite control stays visible only when this row's account is not in the friend list.
        detailer.InviteFriendMgr.SetActive(!currentFriendExist);

    }

    private void F_NetFinish()
    {
        n_beNetFinish = true;
    }

    /// <summary>
    /// AlertMgr and NetManager are needed by F_getTheDetails and Update, so F_Init or Start must
    /// run before either of them.
    /// </summary>
    void FindDB()
    {
        // 获取数据库的引用
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
    }

    private void showPicByTopNum(int n_TopNum) {

        //	名次数所对应的字母图片名字数量
        int numCount = 0;

        //	名次数的各个数字
        List<int> digitalList = new List<int>();

        //	名次是前三名的标志
        bool isTopNoOneToThree = false;

        //	用于当前切割数字的余数
        int yushu = 0;

        //	计量余数切割的倍数
        int level = 0;

        if (n_TopNum >= 1 && n_TopNum <= 20)
        {

            bool index = true;

            int inLevel = 1;

            // Counts digits by dividing by growing powers of ten: for 12, both 12/1 and 12/10 are
            // non-zero while 12/100 is zero, so numCount becomes 2.
            while (index)
            {

                if (n_TopNum / inLevel != 0)
                {

                    numCount++;

                }
                else
                {
                    index = false;
                }

                inLevel *= 10;

            }

            yushu = n_TopNum;

            // Splits the number into digits from most significant down: for 12, level 10 gives 1
            // and level 1 gives 2, so digitalList becomes [1, 2].
            for (int i = 0; i < numCount; i++)
            {
                int n = 0;

                level = (int)Mathf.Pow(10, (numCount - 1 - i));

                n = (int)(yushu / level);

                digitalList.Add(n);

                yushu = yushu - level * n;
            }


            // Ranks 1 to 3 use the single prize sprite, named No1 to No3.
            if (n_TopNum == 1 || n_TopNum == 2 || n_TopNum == 3)
            {
                isTopNoOneToThree = true;
            }

            if (isTopNoOneToThree)
            {	//	前3名
                if (n_TopNum == 1)
                {
                    //	前3名第一名
                    spr_BitsOnly_GYJ.enabled = true;
                    spr_BitsOnly_GYJ.spriteName = "No1";
                }
                else if (n_TopNum == 2)
                {
                    //	前3名第二名
                    spr_BitsOnly_GYJ.enabled = true;
                    spr_BitsOnly_GYJ.spriteName = "No2";
                }
                else if (n_TopNum == 3)
                {
                    //	前3名第三名
                    spr_BitsOnly_GYJ.enabled = true;
                    spr_BitsOnly_GYJ.spriteName = "No3";
                }

            }
            else
            {	//	非前3名的处理
                if (n_TopNum > 0 && n_TopNum < 10)
                {
                    //	单个数
                    string stringVal = n_TopNum.ToString();

                    spr_BitsOnly.enabled = true;
                    spr_BitsOnly.spriteName = stringVal;
                }
                else if (n_TopNum >= 10 && n_TopNum < 100)
                {
                    //	2个数
                    spr_Bits.enabled = true;
                    // For ranks 10 to 20 the units digit goes to spr_Bits and the tens digit to
                    // spr_TenBits, so 12 gives "2" and "1".
                    spr_Bits.spriteName = digitalList[1].ToString();

                    spr_TenBits.enabled = true;
                    spr_TenBits.spriteName = digitalList[0].ToString();
                }
            }


        }
        else
        {   //	名次不在前20名之内，以文字显示

            // Ranks outside 1 to 20 are shown as text: 21 to 99 at scale 80, and everything else,
            // including 0 and 100 or more, at scale 50.
            if (n_TopNum >= 21 && n_TopNum < 100)
            {
                lastNo20.transform.localScale = new Vector3(80, 80, 1);
            }
            else
            {
                lastNo20.transform.localScale = new Vector3(50, 50, 1);
            }

			// Above 1000 the label reads "1000+", while exactly 1000 is shown as the number.
			if (n_TopNum > 1000) {
				lastNo20.text = "1000+";
			} else {
				lastNo20.text = n_TopNum.ToString();
			}	
        }
    }
}
