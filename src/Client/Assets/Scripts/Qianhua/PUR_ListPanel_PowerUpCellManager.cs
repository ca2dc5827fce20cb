/*
 * Drives one cell in the power-up card list. One of two setters copies a hero card, an equipment
 * card or loose values into fields, then fills the name label, trims the star icons, writes the
 * level text and shows a badge when the card is on the formation. Either setter must run before
 * Start, because only the setters resolve the DB and alert managers that Start reads. A click
 * opens a detail alert built from the stored values and records the card as the power-up card in
 * the bag DB. The alert callback and OnUseCard write the card again and reset the panel's
 * selection to Null.
 */
using UnityEngine;

public class PUR_ListPanel_PowerUpCellManager : MonoBehaviour
{
    public GameObject Lab_name;
    public GameObject Lab_lv;
    public GameObject Lab_levelStr;
    public GameObject Lab_start;
    public GameObject img_head;
    public GameObject start;
    public GameObject img_isUse;

    private string Lv_Str = string.Empty;
    private long m_id;
    private int m_startNum;
    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;
    private CardDB.HasHumanCard n_CardData;
    private CardDB.HasEquCard n_EquData;

    private bool n_beOnFormation;
    private bool n_beOnFormationEqu;
    /// <summary>
    /// The -1 values stay for any stat the setters do not copy, such as every stat on the
    /// F_SetItemInfo path or the rebirth skill for equipment, and OnClick then sends them as -1.
    /// </summary>
    private long n_CardGID = 1;
    private long n_CardBaseID = 60001;
    private int n_Level = -1;
    private int n_Exp = -1;
    private int n_CardStar;
    private string n_DataName = string.Empty;
    private int n_ATKMax = -1;
    private int n_ATKMin = -1;
    private int n_DEFMax = -1;
    private int n_DEFMin = -1;
    private int n_RebirthSkillID = -1;
    private Bag_TabButtonManager.TabButtonType n_ButtonType;

    // Use this for initialization
    void Start()
    {
        // n_DBManager is only assigned in F_InitScript, so F_SetItemInfo or F_SetDataInfo must
        // have run before Unity calls Start. The two label texts are strings fetched by id from
        // the DB manager.
        Lab_levelStr.GetComponent<UILabel>().text = n_DBManager.F_GetStrById(501);
        Lab_start.GetComponent<UILabel>().text = n_DBManager.F_GetStrById(502);

    }

    private void F_InitScript()
    {
        // Each manager is looked up by tag only while its field is still null, so repeated setter
        // calls reuse the first lookup.
        if (n_DBManager == null)
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        if (n_AlertManager == null)
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
    }

    /// <summary>
    /// 设置单元的信息 这个用于放置足迹里设置单元信息。‘名字’‘星级’‘等级’‘头图片名’‘dbid’
    /// </summary>
    /// <param name="name"></param>
    /// <param name="startNum"></param>
    /// <param name="lv"></param>
    /// <param name="pic"></param>
    /// <param name="id"></param>
    public void F_SetItemInfo(string name, int startNum, int lv, string pic, long id, bool nbeOnFormation = false, bool nbeFormationEqu = false, long nBaseID = 60001,
                              Bag_TabButtonManager.TabButtonType nButtonType = Bag_TabButtonManager.TabButtonType.Null, CardDB.HasHumanCard nCardData = null, CardDB.HasEquCard nEquData = null)
    {
        F_InitScript();
        n_beOnFormation = nbeOnFormation;
        n_beOnFormationEqu = nbeFormationEqu;
        n_CardBaseID = nBaseID;
        n_ButtonType = nButtonType;
        n_CardData = nCardData;
        n_EquData = nEquData;

        n_Level = lv;

        // Card data overrides the level, exp and formation flag passed in, but the label still
        // shows lv, so n_Level, which OnClick sends, can differ from the level on screen.
        if (nCardData != null)
        {
            n_CardGID = nCardData.id;
            n_CardBaseID = nCardData.baseInfo.id;
            n_Level = nCardData.level;
            n_Exp = nCardData.Exp;
            n_beOnFormation = nCardData.isUse;
        }
        else if (nEquData != null)
        {
            n_Exp = nEquData.Exp;
        }

        // The id argument replaces the GID taken from nCardData, so the caller's id is what
        // OnClick and the bag DB receive.
        n_CardGID = id;
        Lab_name.GetComponent<UILabel>().text = name;
        m_startNum = startNum;
        ShowStart();

        ShowLvText(lv);
        showIsUseImg();
    }

    /**
     * 设置单元信息，这个函数用于主卡单元设置
     * @param nCardData HasHumanCard 武将卡数据
     * @param nEquData HasEquCard 装备卡数据
     * @param nButtonType Bag_TabButtonManager.TabButtonType 按钮类型
     */
    public void F_SetDataInfo(CardDB.HasHumanCard nCardData = null, CardDB.HasEquCard nEquData = null, Bag_TabButtonManager.TabButtonType nButtonType = Bag_TabButtonManager.TabButtonType.Null)
    {
        F_InitScript();
        n_CardData = nCardData;
        n_EquData = nEquData;
        n_ButtonType = nButtonType;

        // Hero data wins when both cards are given. With neither, the name and star count keep
        // their previous values, which are empty and 0 on a fresh cell, and ShowStart then removes
        // every star.
        if (nCardData != null)
        {
            n_CardGID = nCardData.id;
            n_CardBaseID = nCardData.baseInfo.id;
            n_Level = nCardData.level;
            n_Exp = nCardData.Exp;
            n_beOnFormation = nCardData.isUse;
            n_DataName = nCardData.CardName;
            n_CardStar = nCardData.baseInfo.start;
            n_ATKMax = nCardData.lv_maxAtk;
            n_ATKMin = nCardData.lv_minAtk;
            n_DEFMax = nCardData.lv_maxDef;
            n_DEFMin = nCardData.lv_minDef;
            n_RebirthSkillID = nCardData.ReincarSkill;

        }
        else if (nEquData != null)
        {
            n_CardGID = nEquData.id;
            n_CardBaseID = nEquData.baseInfo.id;
            n_Level = nEquData.level;
            n_Exp = nEquData.Exp;
            n_beOnFormationEqu = nEquData.isUse;
            n_DataName = n_EquData.CardName;
            n_CardStar = n_EquData.baseInfo.start;
            n_ATKMax = nEquData.lv_maxAtk;
            n_ATKMin = nEquData.lv_minAtk;
            n_DEFMax = nEquData.lv_maxDef;
            n_DEFMin = nEquData.lv_minDef;

        }

        Lab_name.GetComponent<UILabel>().text = n_DataName;
        m_startNum = n_CardStar;
        ShowStart();
        ShowLvText(n_Level);
        showIsUseImg();
    }

    private void ShowStart()
    {
        // GetComponentsInChildren includes start itself at index 0, so the loop starts at 1 and
        // each descendant past m_startNum is destroyed. With five star children and m_startNum 3,
        // indices 4 and 5 go. Destroyed stars cannot be shown again by a later call with a higher
        // count.
        Transform[] nStartAry = start.GetComponentsInChildren<Transform>();

        ///摧毁多余的星星
        for (int i = 1; i < nStartAry.Length; i++)
        {
            if (i > m_startNum)
            {
                Destroy(nStartAry[i].gameObject);
            }
        }
    }

    private void ShowLvText(int n_lv)
    {
        // Level 12 with 3 stars gives "12/30" on the first call. The new text is appended to
        // Lv_Str, which nothing in this class clears.
        Lv_Str = Lv_Str + n_lv.ToString() + "/" + (m_startNum * 10).ToString();
        Lab_lv.GetComponent<UILabel>().text = Lv_Str;
    }
   
    private void showIsUseImg()
    {
        bool nShow = false;

        if (n_beOnFormation)
        {
            nShow = n_beOnFormation;
            img_isUse.GetComponent<UIFilledSprite>().spriteName = "UI_ZhenRong_PaiXu02_yishangzhen";
        }

        // This flag is checked after the formation flag, so when both are true the equipment
        // sprite is the one shown.
        if (n_beOnFormationEqu)
        {
            nShow = n_beOnFormationEqu;
            img_isUse.GetComponent<UIFilledSprite>().spriteName = "UI_ZhenRong_PaiXu02_yizhuangbei";
        }

        // The badge is hidden when neither flag is set.
        img_isUse.GetComponent<UIFilledSprite>().enabled = nShow;
    }

    void OnClick()
    {
        int n_CardType = 3;

        // Ten comma-separated values in this fixed order, with the card type always 3, form the
        // parameter string for the detail alert.
        string pStrPar = n_CardBaseID + "," + n_CardGID + "," + n_CardType + "," + n_ATKMax + "," + n_ATKMin + "," + n_DEFMax + "," + n_DEFMin + "," + n_Level + "," + n_Exp + "," + n_RebirthSkillID;
        n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, pStrPar, this.gameObject, "AlertCallBack");

        // The power-up card data is stored straight away, before and regardless of the button the
        // alert later returns.
        n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardBaseID.ToString(), n_CardGID.ToString(), n_ATKMax.ToString(), n_ATKMin.ToString(), n_DEFMax.ToString(), n_DEFMin.ToString(), n_Level.ToString(), n_Exp.ToString(), n_CardData, n_EquData, n_ButtonType);

    }

    private void AlertCallBack()
    {
        // Only an OK result with the tagged panel present writes the data again and resets the
        // panel's selection to Null.
        if (n_AlertManager.F_getLastAlertRetVal() == AlertMgr.EM_AlertRetVal.OK && GameObject.FindGameObjectWithTag("QianhuaPanel") != null)
        {
            PUR_Manager nQianhuaManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
            if (nQianhuaManager != null)
            {
                n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardBaseID.ToString(), n_CardGID.ToString(), n_ATKMax.ToString(), n_ATKMin.ToString(), n_DEFMax.ToString(), n_DEFMin.ToString(), n_Level.ToString(), n_Exp.ToString(), n_CardData, n_EquData, n_ButtonType);
                nQianhuaManager.F_SelCardFunction(PUR_MainPanel_TabButtonManager.ButtonType.Null);
            }

        }
    }
    
    private void OnUseCard()
    {
        Debug.Log("F_Invoke<OnUseCard>()");
        if (GameObject.FindGameObjectWithTag("QianhuaPanel") != null)
        {
            PUR_Manager nQianhuaManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
            if (nQianhuaManager != null)
            {
                // Any last button type other than PowerUp stores the card in the rebirth slot
                // instead of the power-up slot.
                if(nQianhuaManager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
                   n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardBaseID.ToString(), n_CardGID.ToString(), n_ATKMax.ToString(), n_ATKMin.ToString(), n_DEFMax.ToString(), n_DEFMin.ToString(), n_Level.ToString(), n_Exp.ToString(), n_CardData, n_EquData, n_ButtonType);
                else
                   n_DBManager.m_BagDB.F_SetRebirthCardData(n_CardBaseID.ToString(), n_CardGID.ToString(), n_ATKMax.ToString(), n_ATKMin.ToString(), n_DEFMax.ToString(), n_DEFMin.ToString(), n_Level.ToString(), n_Exp.ToString(), n_CardData, n_EquData, n_ButtonType);    

                nQianhuaManager.F_SelCardFunction(PUR_MainPanel_TabButtonManager.ButtonType.Null);
            }

        }
    }
}
