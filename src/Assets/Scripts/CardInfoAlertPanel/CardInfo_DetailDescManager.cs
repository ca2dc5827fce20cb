/*
 * Shows the detail alert for a card, equipment piece, prop or codex entry, and lets the user swipe
 * between codex entries. Init parses a comma-separated alert parameter. It loads the card's stats,
 * sets up the bottom buttons and records the card's category. Then it hands a normalised parameter
 * string to CardDetailManager. Start and Reset read that state to pick which detail sub-panel is
 * shown, and Start also sets the navigation arrows. OnPress, OnFingerSwipe and OnLeftBtn work out
 * a neighbouring card id and call Init again, so Init must work when called more than once on the
 * same object.
 */
using UnityEngine;



public class CardInfo_DetailDescManager : MonoBehaviour
{
	//宝物或者卡片详细信息
    public GameObject m_CardDetailObj;

    /// <summary>
    /// Swipe navigation and the arrows are active only when this is true. Init sets it for panel
    /// types 1 and 8, and nothing in this class sets it back to false.
    /// </summary>
    private bool isDragMove = false;


    /// <summary>
    /// Card id that OnPress steps from. 0 means not yet set, and Init then fills it with the first
    /// card it shows.
    /// </summary>
    private long nBeginCardId = 0;

    //卡牌DB
    private CardDB.HasHumanCard m_CardInfo;
    private CardDB.HasEquCard m_equInfo;
    private PropsConfigDB.propsBase m_propsBase;
    private ShatterConfigDB.ShatterBasic m_shatterBase;
    //事件管理DB
    private AlertMgr m_eventMgr;
    private DBManager m_dbMgr;
    
    //底部按钮
    public GameObject m_LeftBtnObj;
    public GameObject m_MidBtnObj;
    public GameObject m_rightBtnObj;

    public GameObject m_LeftBtnLableObj, m_MidBtnLableObj, m_RightBtnLableObj;

    //卡牌详细描述Panel
    public GameObject m_MonsterDetailPanelObj;      //怪物型详细面板
    public GameObject m_NormalDetailPanelObj;       //普通详细面板
    //事件 ―― 关闭面板
    private int m_ClickBtnIndex = 0;

    /// <summary>
    /// Stats of the displayed card, filled by GetCardInfoToSDB. The value -1 means no data, and
    /// Init then writes zeros into the parameter string instead.
    /// </summary>
    private int m_lv = -1;
    private int m_exp = -1;
    private int m_endMaxAtk = -1;
    private int m_endMinAtk = -1;
    private int m_endMaxDef = -1;
    private int m_endMinDef = -1;
    private long m_hasId = -1;
    /// <summary>
    /// The rebirth skill and card GID are passed to the monster detail panel. Their "-1" defaults
    /// are used when Init never sets them.
    /// </summary>
    private string m_RebirthSkill = "-1";
    private string m_CardGID = "-1";

    //卡片详细面板按钮显示 1:底部一个按钮（绿色关闭按钮） 2:底部两个按钮（左边、右边） 3:右下显示更多，
    private int m_BtnType = 1;
    //卡片详细面板显示 1:显示卡片详细面板 2:显示符文卡片详细面播 3:道具详细面板
    private int m_CardType = 1;

    //是否是图鉴星将卡
    private bool m_isSuperCard = false;

    /// <summary>
    /// Star count of the current codex card, read by TuJian_SetBtn.
    /// </summary>
    private int m_tuJianCardStart = 0;

    /// <summary>
    /// Card that the left button opens in codex mode. -1 means there is no target.
    /// </summary>
    private int m_TuJianNextCardId = -1;

    /// <summary>
    /// Pointer position captured when a press starts, compared on release in OnPress.
    /// </summary>
    private Vector3 nStartPoint;

    public GameObject nArrowObj_left, nArrowObj_right;

    /// <summary>
    /// Set to 8 only by the codex branch of Init. OnLeftBtn then navigates to another card instead
    /// of closing with OK.
    /// </summary>
    private int m_Type;

    /// <summary>
    /// Number of entries in the current card's category list, used to detect the last index. Only
    /// the four-field branch of Init sets it.
    /// </summary>
    private int m_CardMaxNum = 0;

    private bool nIsRight = false;

    /// <summary>
    /// Fills the two managers only when they are still null, so calling it again costs nothing. If
    /// no object carries the tag, the lookup returns null and GetComponent then throws.
    /// </summary>
    void FindDB()
    {
        if (m_eventMgr == null)
        {
            m_eventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (m_dbMgr == null)
        {
            m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start reads m_BtnType, m_CardType and m_hasId. If Init has not run by then, the defaults
        // apply: only the middle button, the monster panel, and id -1.
        FindDB();

        Debug.Log("CardInfo_DetailDescManager say : BtnType = " + this.m_BtnType);
        // Button type 1 keeps only the middle (close) button. Any other type hides the middle
        // button and keeps the left and right ones.
        if (this.m_BtnType == 1)
        {
            m_LeftBtnObj.SetActive(false);
            m_rightBtnObj.SetActive(false);
        }
        else
        {
            m_MidBtnObj.SetActive(false);
        }

        // Type 1 (human card) feeds the monster panel with id, rebirth skill and GID. Type 2 feeds
        // the normal panel with the id only. Type 3 or anything else hides both sub-panels.
        if (m_CardType == 1)
        {
            this.m_NormalDetailPanelObj.SetActive(false);
            this.m_MonsterDetailPanelObj.GetComponent<CardDetail_MonsterDetailPanelManager>().F_SetCardDetailID(this.m_hasId.ToString(),
                this.m_RebirthSkill, this.m_CardGID);
        }
        else if (m_CardType == 2)
        {
            this.m_MonsterDetailPanelObj.SetActive(false);
            this.m_NormalDetailPanelObj.GetComponent<CardDetail_NormalDetailPanelManager>().F_SetCardDetailID(this.m_hasId.ToString());
        }
        else
        {
            this.m_NormalDetailPanelObj.SetActive(false);
            this.m_MonsterDetailPanelObj.SetActive(false);
        }


        // Finds the card's position within its category list, so the arrows can show whether
        // earlier or later entries exist.
        if (isDragMove)
        {
            int index = -1;

            // When the id matches none of the three categories, index stays -1.
            if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId((int)m_hasId))
            {
                EM_SJStyle style = m_dbMgr.m_CardDB.F_GetStyleByCardId((int)m_hasId);
                index = m_dbMgr.m_CardDB.F_GetIndexByCardId((int)m_hasId, style);             
            }
            else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId((int)m_hasId))
            {
                EM_ZBStyle style = m_dbMgr.m_CardDB.F_GetEquStyleByCardId((int)m_hasId);
                index =  m_dbMgr.m_CardDB.F_GetEquIndexByCardId((int)m_hasId,style);
               
            }
            else if(m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill((int)m_hasId))
            {
                EM_JNStyle style = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillStyleByCardId((int)m_hasId);
                index = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillIndexByCardId((int)m_hasId,style);
            }

            // Index 0 or below, which includes the -1 no-category case, counts as the first entry:
            // only the right arrow shows. The last index shows only the left arrow, and anything
            // in between shows both.
            if(index <= 0)
            {
                nArrowObj_left.SetActive(false);
                nArrowObj_right.SetActive(true);
                return;
            }
            else if(index == m_CardMaxNum -1)
            {
                nArrowObj_left.SetActive(true);
                nArrowObj_right.SetActive(false);
                return;
            }
                
            nArrowObj_left.SetActive(true);
            nArrowObj_right.SetActive(true);
            
        }
        else
        {
            nArrowObj_left.SetActive(false);
            nArrowObj_right.SetActive(false);
        }
    }


    /// <summary>
    /// Repeats the button and sub-panel part of Start without the arrows. OnPress calls it after
    /// Init so the sub-panel follows the new m_CardType.
    /// </summary>
    private void Reset()
    {
        if (this.m_BtnType == 1)
        {
            m_LeftBtnObj.SetActive(false);
            m_rightBtnObj.SetActive(false);
        }
        else
        {
            m_MidBtnObj.SetActive(false);
        }

        if (m_CardType == 1)
        {
            this.m_NormalDetailPanelObj.SetActive(false);
            this.m_MonsterDetailPanelObj.GetComponent<CardDetail_MonsterDetailPanelManager>().F_SetCardDetailID(this.m_hasId.ToString(),
                this.m_RebirthSkill, this.m_CardGID);
        }
        else if (m_CardType == 2)
        {
            this.m_MonsterDetailPanelObj.SetActive(false);
            this.m_NormalDetailPanelObj.GetComponent<CardDetail_NormalDetailPanelManager>().F_SetCardDetailID(this.m_hasId.ToString());
        }
        else
        {
            this.m_NormalDetailPanelObj.SetActive(false);
            this.m_MonsterDetailPanelObj.SetActive(false);
        }
    }

	/// <summary>
	/// 初始化面板
	/// </summary>
	/// <param name="_alertParameter">Alert参数</param>
	public void Init(string _alertParameter)
	{
        // Branches on the number of comma-separated fields. Any non-numeric id or type field makes
        // long.Parse throw.
        FindDB();

		Debug.Log(_alertParameter);
		string[] nPar = _alertParameter.Split(',');
		Debug.LogWarning("Alert Parameter Length = " + nPar.Length);

		//其他界面    //卡片ID,卡片身份ID（如果有的话），伙伴最小攻击值，伙伴最大攻击值，伙伴最小防御值，伙伴最大防御值
		if (nPar.Length == 2)
		{
			// Stats must be loaded before the string is built. Otherwise the previous card's
			// values would be appended.
			GetCardInfoToSDB(long.Parse(nPar[0]));
			m_hasId = long.Parse(nPar[0]);
			_alertParameter = _alertParameter + "," + m_endMinAtk + "," + m_endMaxAtk + "," + m_endMinDef + "," + m_endMaxDef + ",," + m_lv + "," + m_exp;
			this.m_CardGID = nPar[1];
           

            m_MidBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
            m_MidBtnObj.GetComponent<UIButtonMessage>().functionName = "OnCloseClick";
            m_BtnType = 1;

        }
        else if (nPar.Length == 4)
		{
			m_hasId = long.Parse(nPar[0]);
			GetCardInfoToSDB(long.Parse(nPar[0]));

			//卡片面板类型。
			if (long.Parse(nPar[3]) == 1)
			{
                isDragMove = true;
				//1:右下角无按钮（绿色关闭按钮）
				this.m_BtnType = 1;

				// Keeps only the id and GID and rebuilds the stats from the DB. When the card had
				// no record (min attack -1), every stat is sent as 0.
				_alertParameter = nPar[0] + "," + nPar[1] +  "," + m_endMinAtk+ "," + m_endMaxAtk + "," + m_endMinDef + "," + m_endMaxDef + ",," + m_lv+ "," + m_exp;
				if (m_endMinAtk < 0)
				{
					_alertParameter = nPar[0] + "," + nPar[1] + "," + 0 + "," + 0 +  "," + 0 + "," + 0 + ",," + 0 + "," + 0;
				}
				m_MidBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_MidBtnObj.GetComponent<UIButtonMessage>().functionName = "OnCloseClick";
                this.m_CardGID = nPar[1];
            }
            else if (long.Parse(nPar[3]) == 8)//图鉴同种卡牌列表
            {
                isDragMove = true;
                //2:右下角有2按钮（左边、右边）
                this.m_BtnType = 2;

                // Marks codex mode so OnLeftBtn navigates instead of closing.
                this.m_Type = 8;

                _alertParameter = nPar[0] + "," + nPar[1] +  "," + m_endMinAtk + "," + m_endMaxAtk + "," + m_endMinDef + "," + m_endMaxDef + ",," + m_lv + "," + m_exp;
                    
                if (m_endMinAtk < 0)
                {
                    _alertParameter = nPar[0] + "," + nPar[1] + "," + 0 + "," + 0 + "," +
                    0 + "," + 0 + ",," + 0 + "," + 0;
                }

                // In this branch each button is wired only if it is assigned, unlike the other
                // branches.
                if (m_LeftBtnObj != null)
                {
                    this.m_LeftBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                    this.m_LeftBtnObj.GetComponent<UIButtonMessage>().functionName = "OnLeftBtn";
                }
                if (m_rightBtnObj != null)
                {
                    this.m_rightBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                    this.m_rightBtnObj.GetComponent<UIButtonMessage>().functionName = "OnRightBtn";
                }

                // Needs m_hasId already set above, because it reads that card's star and group.
                TuJian_SetBtn();
                
                this.m_CardGID = nPar[1];
            }
            else if (long.Parse(nPar[3]) == 7)
            {
               
                //2:右下角有2按钮（左边、右边）
                this.m_BtnType = 2;
                
                _alertParameter = nPar[0] + "," + nPar[1] + "," + m_endMinAtk + "," + m_endMaxAtk + "," + m_endMinDef + "," + m_endMaxDef + ",," + m_lv + "," + m_exp;
                if (m_endMinAtk < 0)
                {
                    _alertParameter = nPar[0] + "," + nPar[1] + "," + 0 + "," + 0 + "," +
                    0 + "," + 0 + ",," + 0 + "," + 0;
                }
                
                m_LeftBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_LeftBtnObj.GetComponent<UIButtonMessage>().functionName = "OnLeftBtn";
                m_rightBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_rightBtnObj.GetComponent<UIButtonMessage>().functionName = "OnRightBtn";

                m_LeftBtnLableObj.GetComponent<UILabel>().text = "夺宝";
                m_RightBtnLableObj.GetComponent<UILabel>().text = "关闭";

                this.m_CardGID = nPar[1];
            }
            // Runs for every four-field parameter, whatever the panel type. It records the size of
            // the card's category list for the last-index arrow check.
            if(m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId((int)m_hasId))
            {
                EM_SJStyle style = m_dbMgr.m_CardDB.F_GetStyleByCardId((int)m_hasId);

                m_CardMaxNum = m_dbMgr.m_CardDB.F_TuJianHumanListNum(style);
            }
            else if(m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId((int)m_hasId))
            {
                EM_ZBStyle style = m_dbMgr.m_CardDB.F_GetEquStyleByCardId((int)m_hasId);
                m_CardMaxNum = m_dbMgr.m_CardDB.F_TuJianEquListNum(style);
            }
            else if (m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill((int)m_hasId))
            {
                EM_JNStyle style = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillStyleByCardId((int)m_hasId);
                m_CardMaxNum = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillNum(style);
            }
        }
        else if (nPar.Length == 3)
        {
		
            this.m_hasId = long.Parse(nPar[0]);
            GetCardInfoToSDB(long.Parse(nPar[0]));

            this.m_CardGID = nPar[1];
            //底部按钮,#2，右边按钮是关闭，左边按钮是强化
            this.m_BtnType = 2;
            
            _alertParameter = nPar[0] + "," + nPar[1] +  "," + m_endMinAtk + "," + m_endMaxAtk + "," + m_endMinDef + "," + m_endMaxDef + ",," + m_lv + "," + m_exp;
            if (m_endMinAtk < 0)
            {
                _alertParameter = nPar[0] + "," + nPar[1] + "," + 0 + "," + 0 + "," +
                0 + "," + 0 + ",," + 0 + "," + 0;
            }
            this.m_BtnType = 2;
            m_LeftBtnLableObj.GetComponent<UILabel>().text="强化";
            m_RightBtnLableObj.GetComponent<UILabel>().text="关闭";
            m_LeftBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
            m_LeftBtnObj.GetComponent<UIButtonMessage>().functionName = "OnLeftQianHua";
            m_rightBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
            m_rightBtnObj.GetComponent<UIButtonMessage>().functionName = "OnCloseClick";

        }
        else
        {
			
            this.m_hasId = long.Parse(nPar[0]);
            this.CheckCardType(long.Parse(nPar[0]));
            this.m_CardGID = nPar[1];
            //底部按钮,#0右边按钮是关闭，左边按钮是强化
            if (long.Parse(nPar[2]) == 0)
            {
                this.m_BtnType = 2;
                m_LeftBtnLableObj.GetComponent<UILabel>().text="强化";
                m_RightBtnLableObj.GetComponent<UILabel>().text="关闭";
                m_LeftBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_LeftBtnObj.GetComponent<UIButtonMessage>().functionName = "OnLeftQianHua";
                m_rightBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_rightBtnObj.GetComponent<UIButtonMessage>().functionName = "OnCloseClick";

                this.GetCardInfoToSDB(long.Parse(nPar[0]));

                //给卡片详细面板ID赋值

                if (nPar.Length == 10)//带重生技能  处理
                {
                    // Reorders the fields: "a,b,c,d,e,f,g,h,i,j" becomes "a,b,e,d,g,f,c,h,i,j". So
                    // fields four and five swap, six and seven swap, and the mode moves to the
                    // seventh slot.
                    _alertParameter = nPar[0] + "," + nPar[1] + "," + nPar[4] + "," +
                                        nPar[3] + "," + nPar[6] + "," + nPar[5] + "," + nPar[2] + "," + nPar[7] + "," + nPar[8]
                                        + ","+ nPar[9];
                    // Only this ten-field case sets a rebirth skill for mode 0.
                    this.m_RebirthSkill = nPar[9];
                }
            }
            else if (long.Parse(nPar[2]) == 3)
            {
                this.m_BtnType = 1;

                m_MidBtnObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                m_MidBtnObj.GetComponent<UIButtonMessage>().functionName = "OnCloseClick";
                //给卡片详细面板ID赋值
                this.GetCardInfoToSDB(long.Parse(nPar[0]));
                // Same reordering as mode 0, except the seventh slot is left empty and the tenth
                // field is kept out of the string and stored separately.
                _alertParameter = nPar[0] + "," + nPar[1] + "," + nPar[4] + "," + 
                                nPar[3] + "," + nPar[6] + "," + nPar[5] + ",," + nPar[7] + "," + nPar[8];
                this.m_RebirthSkill = nPar[9];
			}
		}

        // Records the first card shown, so swipes in OnPress start from it. OnPress sets this
        // field before it calls Init, so the check does not overwrite it there.
        if (this.nBeginCardId == 0)
            nBeginCardId = m_hasId;

        // Classifies the id once more, so m_CardType (read by Start and Reset) matches the card
        // just loaded.
        this.CheckCardType(long.Parse(nPar[0]));
        //给卡片详细面板赋值
        this.m_CardDetailObj.GetComponent<CardDetailManager>().F_InitPanel(_alertParameter);
    }

    /// <summary>
    /// Sets up the left button for codex cards by star count. For example, a 3-star card whose next
    /// group card has 4 stars gets the label "人劫预览". A 5-star card gets "天劫预览" unless it has no
    /// next card.
    /// </summary>
    private void TuJian_SetBtn()
    {
        GeneralConfigDB.generalBase cardBase = m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(m_hasId);
        m_tuJianCardStart = cardBase.start;

        Debug.Log("TuJian_SetBtn -> Card Star = " + m_tuJianCardStart);

        // Only cards of 3 stars or more have a preview target within their group.
        if (m_tuJianCardStart > 2)//>= 3
        {
            int grpId = cardBase.groupId;
            m_TuJianNextCardId = m_dbMgr.m_CardDB.F_TuJianGetNextGrpCard(grpId, this.m_hasId);

            if (m_tuJianCardStart == 5)
            {
                m_LeftBtnLableObj.GetComponent<UILabel>().text = "天劫预览";
                // This flag is stored here, but nothing else in this class reads it.
                m_isSuperCard = m_dbMgr.m_CardDB.F_IsSuper5StartCard(grpId, this.m_hasId);
            }
            else if (m_TuJianNextCardId != -1)
            {
                GeneralConfigDB.generalBase _cardBase2 = m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(m_TuJianNextCardId);
                Debug.LogError("___cardBase2:::  "+_cardBase2.start);
                
                if(_cardBase2.start ==4 )
                {
                    m_LeftBtnLableObj.GetComponent<UILabel>().text = "人劫预览";
                }
                else if (_cardBase2.start == 5)
                {
                    m_LeftBtnLableObj.GetComponent<UILabel>().text = "地劫预览";
                }
            }

            // With no next card in the group, the target wraps to the group's first card and the
            // label becomes "原将预览". This overrides the 5-star label set above.
            if (m_TuJianNextCardId == -1)
            {
				m_LeftBtnLableObj.GetComponent<UILabel>().text = "原将预览";
                m_TuJianNextCardId = m_dbMgr.m_CardDB.F_TuJianGetFirstGrpCard(grpId);
            }
            
            m_LeftBtnObj.SetActive(true);
            ModifyRightBtnPosition();
        }
        else
        {
            Debug.Log("HideLefBtn");
            // Hiding is deferred 0.1 seconds through Invoke, which finds the method by its name
            // string. The right button is shifted sideways, and clearing the target stops
            // OnLeftBtn from navigating.
            Invoke("HideLefBtn", 0.1f);
            m_rightBtnObj.transform.localPosition = new Vector3(4.25f, m_rightBtnObj.transform.localPosition.y, m_rightBtnObj.transform.localPosition.z);
            m_TuJianNextCardId = -1;
        }
       
        m_RightBtnLableObj.GetComponent<UILabel>().text = "关闭";
        
       
    }

    /// <summary>
    /// Called by name through Invoke from TuJian_SetBtn. It calls itself again while activeSelf
    /// still reports true.
    /// </summary>
    private void HideLefBtn()
    {
        Debug.LogWarning("m_LeftBtnObj.SetActive(false)");
        m_LeftBtnObj.SetActive(false);

        if(m_LeftBtnObj.activeSelf)
        {
            HideLefBtn();
        }
    }

    /// <summary>
    /// Fixed local position for the right button when the left button is visible. The else branch
    /// of TuJian_SetBtn uses a different x.
    /// </summary>
    private void ModifyRightBtnPosition()
    {
        m_rightBtnObj.transform.localPosition = new Vector3(150,-420,-10);
    }
	/// <summary>
	/// 关闭按钮事件
	/// </summary>
	void OnCloseClick()
	{
        // Reached through UIButtonMessage by the method name set in Init. It reports the alert as
        // forgone and resets the bag's power-up card data to "-1" values with no tab.
        Debug.Log("OnCloseClick________________");
        m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        m_dbMgr.m_BagDB.F_SetPowerUpCardData("-1", "-1", "-1", "-1", "-1", "-1", "-1", "-1", null, null, Bag_TabButtonManager.TabButtonType.Null);
        
	}

	/// <summary>
	/// 强化按钮
	/// </summary>

	void OnLeftQianHua()
	{
        // -1 is the default id, meaning Init never set a card.
        if (m_hasId != -1)
        {
            // A first child sprite tagged "GrayBtn" marks the strengthen action as unavailable. A
            // tip is shown with the text from the card info panel, and the screen does not change.
            if(((UISprite)m_LeftBtnObj.GetComponentInChildren<UISprite>()).gameObject.tag == "GrayBtn")
            {    
                Debug.LogWarning("Hero `s level is max, button closed!");
               

                m_dbMgr.n_InitTipsManager.F_InitTipsPanel();

                string leveUpWord = GameObject.FindGameObjectWithTag("CardDetailInfoPanel").GetComponent<CardDetail_InfoPanelManager>().words;
                m_dbMgr.n_InitTipsManager.F_InitTips(m_dbMgr.n_TipsPrefab,leveUpWord, -70, false);

                
            }
            else
            {
                // The card to strengthen is stored in PlayerPrefs before switching to the
                // strengthen state, so it is in place when the state changes.
                PlayerPrefs.SetInt("isQiangHua", 1);
                PlayerPrefs.SetString("UseCardId", m_hasId.ToString());
                PlayerPrefs.SetString("UseMutliCardId", "-1");
                m_dbMgr.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
            }
        }
        else
        {
            Debug.Log("not hasID");
        }
	}

    /// <summary>
    /// Sets m_CardType to 1 for human cards, 3 for props, and 2 for equipment, codex skills or
    /// shatter ids, checked in that order. For an id matching none of these, the previous value is
    /// kept.
    /// </summary>
    void CheckCardType(long _Cardid)
    {
        GameObject dbMgrObj = GameObject.FindGameObjectWithTag("DBManager");
        if (dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(_Cardid))
        {
            m_CardType = 1;
        }
        else if (dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(_Cardid))
        {
            m_CardType = 2;
        }
        else if (dbMgrObj.GetComponent<DBManager>().m_PropsDB.F_IdIsHasProp(_Cardid))
        {
            m_CardType = 3;
        }
        else if (dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(_Cardid))
        {
            m_CardType = 2;
        }
        else if(dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(_Cardid))
        {
            m_CardType = 2;
        }
    }
    /// <summary>
    /// 左边按钮
    /// </summary>
    void OnLeftBtn()
    {
        // In codex mode the left button replaces the shown card with m_TuJianNextCardId. It passes
        // that id as both the id and the GID, and the stats go through without the zero fallback
        // Init uses.
        if (m_Type == 8)//图鉴中切换
        {
            if (m_TuJianNextCardId != -1)
            {
                GetCardInfoToSDB(m_TuJianNextCardId);
                string par = m_TuJianNextCardId.ToString() + "," + m_TuJianNextCardId.ToString()
                     + "," + m_endMinAtk
                     + "," + m_endMaxAtk + "," + m_endMinDef
                     + "," + m_endMaxDef + ",," + m_lv + "," + m_exp;
                this.m_CardDetailObj.GetComponent<CardDetailManager>().F_InitPanel(par);
                // m_hasId must change before TuJian_SetBtn runs, because that method reads the new
                // card's star and group to pick the next target and label.
                m_hasId = m_TuJianNextCardId;
                
                TuJian_SetBtn();
               
            }
        }
        else
        {
            // Outside codex mode the left button closes the alert with OK.
            this.m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
        }
    }




    /// <summary>
    /// 右边按钮
    /// </summary>
    void OnRightBtn()
    {
        // Wired to the right button by name in the four-field branches of Init. It closes the
        // alert as forgone.
        this.m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }


    /// <summary>
    /// Classifies the id in the same order as CheckCardType and copies level, exp and end attack
    /// and defence into the stat fields. A human card with no record resets them to -1. A missing
    /// equipment record, or a prop, skill or shatter id, leaves the previous card's values in
    /// place.
    /// </summary>
    void GetCardInfoToSDB(long _Cardid)
    {
        GameObject dbMgrObj = GameObject.FindGameObjectWithTag("DBManager");
        if (dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(_Cardid))
        {
            this.m_CardType = 1;
            this.m_CardInfo = dbMgrObj.GetComponent<DBManager>().m_CardDB.F_GetCardDetailDataForID(_Cardid);
            Debug.LogWarning("F_IsHumanCardId = " + m_CardType);
            if (this.m_CardInfo != null)
            {
                Debug.LogWarning("m_CardInfo.level = " + m_CardInfo.level);
                this.m_lv = this.m_CardInfo.level;
                this.m_exp = this.m_CardInfo.Exp;
                this.m_endMaxAtk = this.m_CardInfo.end_maxAtk;
                this.m_endMinAtk = this.m_CardInfo.end_minAtk;
                this.m_endMaxDef = this.m_CardInfo.end_maxDef;
                this.m_endMinDef = this.m_CardInfo.end_minDef;
            }
            else
            {
                this.m_lv = -1;
                this.m_exp = -1;
                this.m_endMaxAtk = -1;
                this.m_endMinAtk = -1;
                this.m_endMaxDef = -1;
                this.m_endMinDef = -1;
            }
        }
        else if(dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(_Cardid))
        {
            this.m_CardType = 2;
            this.m_equInfo = dbMgrObj.GetComponent<DBManager>().m_CardDB.F_GetEquDetailDataForID(_Cardid);
            if (this.m_equInfo != null)
            {
                this.m_lv = this.m_equInfo.level;
                this.m_exp = this.m_equInfo.Exp;
                this.m_endMaxAtk = this.m_equInfo.end_maxAtk;
                this.m_endMinAtk = this.m_equInfo.end_minAtk;
                this.m_endMaxDef = this.m_equInfo.end_maxDef;
                this.m_endMinDef = this.m_equInfo.end_minDef;
            }
        }
        else if(dbMgrObj.GetComponent<DBManager>().m_PropsDB.F_IdIsHasProp(_Cardid))
        {
            this.m_CardType = 3;
            PropsDB.hasProps propBase = dbMgrObj.GetComponent<DBManager>().m_PropsDB.F_GetPropInfoById((_Cardid));         
        }
        else if(dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(_Cardid))
        {
            this.m_CardType = 2;
           
        }
        else if (dbMgrObj.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(_Cardid))
        {
            m_CardType = 2;   
        }
    }

    /// <summary>
    /// Drag navigation, driven by the OnPress message sent to this object. A release less than 10
    /// pixels from the press point horizontally is ignored. Otherwise, moving right goes to the
    /// previous entry and moving left to the next.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (!isDragMove)
            return;

        if(isDown)
        {
            nStartPoint = Input.mousePosition;
        }
        else
        {

            if(System.Math.Abs(Input.mousePosition.x - nStartPoint.x)<10)
            {
               return;
            }

            Debug.Log("Input.mousePosition.x___:" + Input.mousePosition.x + "__nStartPoint.x__:"+nStartPoint.x);
            if (Input.mousePosition.x > nStartPoint.x)
            {
                nIsRight = true;
            }
            else
            {
                 nIsRight = false;
            }


            int cardid = 0;
            int index = -1;
            // Steps from nBeginCardId, the last card reached by navigation, rather than from
            // m_hasId.
            m_hasId = nBeginCardId;
            if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId((int)m_hasId))
            {
                EM_SJStyle style = m_dbMgr.m_CardDB.F_GetStyleByCardId((int)m_hasId);
                index = m_dbMgr.m_CardDB.F_GetIndexByCardId((int)m_hasId, style);
                // The index is changed in place, so the arrow check below sees the new position.
                // For example, a card at index 3 dragged right becomes index 2 and loads the card
                // stored there.
                if (nIsRight)
                {
                    cardid = m_dbMgr.m_CardDB.F_TuJianHumanList(--index, style);
                }
                else
                {
                    cardid = m_dbMgr.m_CardDB.F_TuJianHumanList(++index, style);
                }
            }
            else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId((int)m_hasId))
            {
                EM_ZBStyle style = m_dbMgr.m_CardDB.F_GetEquStyleByCardId((int)m_hasId);
                index =  m_dbMgr.m_CardDB.F_GetEquIndexByCardId((int)m_hasId,style);
                if (nIsRight)
                {
                    cardid = m_dbMgr.m_CardDB.F_TuJianEquList(--index, style);
                }
                else
                {
                    cardid = m_dbMgr.m_CardDB.F_TuJianEquList(++index, style);
                }
            }
            else if (m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill((int)m_hasId))
            {
                EM_JNStyle style = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillStyleByCardId((int)m_hasId);
                index = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillIndexByCardId((int)m_hasId,style);
                if (nIsRight)
                {
                    cardid = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(--index,style);
                }
                else
                {
                    cardid = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(++index, style);
                }
            }

            
            // Builds a four-field parameter. Human cards use panel type 8, the codex layout with
            // preview buttons. Equipment and skills use panel type 1, close only.
            string par = string.Empty;
            if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardid))
            {
                par = cardid.ToString() + ",1,0," + 8.ToString();
            }
            else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardid))
            {
                par = cardid.ToString() + ",1,0," + 1.ToString();
            }
            else if(m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(cardid))
            {
                par = cardid.ToString() + ",1,0," + 1.ToString();
            }

            // When the target id is in no category, navigation stops here. At this point m_hasId
            // has already been set back to nBeginCardId.
            if(par.Length == 0)
                return;

            // Updated before Init, so the zero check in Init leaves it alone.
            nBeginCardId = cardid;

            Debug.Log("_indexCard______:" + index);

            if (index <= 0)
            {
                nArrowObj_left.SetActive(false);
                nArrowObj_right.SetActive(true);
            }
            else if (index == m_CardMaxNum - 1)
            {
                nArrowObj_left.SetActive(true);
                nArrowObj_right.SetActive(false);
            }
            else
            {
                nArrowObj_left.SetActive(true);
                nArrowObj_right.SetActive(true);
            }

            // Init rebuilds buttons and data, and Reset then applies the sub-panel for the new
            // m_CardType.
            Init(par);
            Reset();
        }

    }

    /// <summary>
    /// Swipe callback from FingerGestures. A RIGHT swipe goes to the previous list entry and LEFT
    /// to the next. Unlike OnPress, it steps from m_hasId, leaves the arrows and nBeginCardId
    /// alone, and does not call Reset.
    /// </summary>
    void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (!isDragMove)
            return;

        // Stays 0 for any direction other than LEFT or RIGHT, or when the current id fits no
        // category. The parameter is then empty and the method returns.
        int cardid = 0;

        if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId((int)m_hasId))
        {
            if( direction == FingerGestures.SwipeDirection.RIGHT)
            {
                EM_SJStyle style = m_dbMgr.m_CardDB.F_GetStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_CardDB.F_TuJianHumanList(m_dbMgr.m_CardDB.F_GetIndexByCardId((int)m_hasId,style) - 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
            else if( direction == FingerGestures.SwipeDirection.LEFT)
            {
                EM_SJStyle style = m_dbMgr.m_CardDB.F_GetStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_CardDB.F_TuJianHumanList(m_dbMgr.m_CardDB.F_GetIndexByCardId((int)m_hasId,style) + 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
        }
        else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId((int)m_hasId))
        {
            if (direction == FingerGestures.SwipeDirection.RIGHT)
            {
                EM_ZBStyle style = m_dbMgr.m_CardDB.F_GetEquStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_CardDB.F_TuJianEquList(m_dbMgr.m_CardDB.F_GetEquIndexByCardId((int)m_hasId,style) - 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
            else if (direction == FingerGestures.SwipeDirection.LEFT)
            {
                EM_ZBStyle style = m_dbMgr.m_CardDB.F_GetEquStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_CardDB.F_TuJianEquList(m_dbMgr.m_CardDB.F_GetEquIndexByCardId((int)m_hasId,style) + 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
        }
        else if (m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill((int)m_hasId))
        {
            if (direction == FingerGestures.SwipeDirection.RIGHT)
            {
                EM_JNStyle style = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillIndexByCardId((int)m_hasId,style) - 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
            else if (direction == FingerGestures.SwipeDirection.LEFT)
            {
                EM_JNStyle style = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillStyleByCardId((int)m_hasId);
                cardid = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillIndexByCardId((int)m_hasId,style) + 1, style);
                Debug.LogError("_cardid______:" + cardid);
            }
        }

        // Uses the same four-field parameter format as OnPress: panel type 8 for human cards and 1
        // for equipment and skills.
        string par = string.Empty;
        if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardid))
        {
            par = cardid.ToString() + ",1,0," + 8.ToString();
        }
        else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardid))
        {
            par = cardid.ToString() + ",1,0," + 1.ToString();
        }
        else if (m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(cardid))
        {
            par = cardid.ToString() + ",1,0," + 1.ToString();
        }
        Debug.LogError("___Par___" + par);
        if (par.Length == 0)
        {
            return;
        }

        Init(par);
    
    }

   
}
