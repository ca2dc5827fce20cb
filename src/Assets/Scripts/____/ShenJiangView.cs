/*
 * Fills in a card-detail screen for a card chosen on an earlier screen, which passes its choice
 * through the PlayerPrefs keys ShowInfoStyle and ShowInfoId. Awake reads these keys. For an owned
 * human card it fetches the card record from DBManager, and ShowCardInfo then copies its name,
 * level, experience, type, star count, attack, defense and description into the assigned UI
 * objects. The object tagged DBManager provides both the string and card databases and the
 * AtlasManager.
 */
using UnityEngine;

public class ShenJiangView : MonoBehaviour {
    GameObject m_DBManager;
    CardDB.HasHumanCard m_CardInfo;

	public GameObject CardName;
    public GameObject CardNameBack;
	public GameObject CardLevel;
	public GameObject CardExp;
	public GameObject CardType;
	public GameObject CardBack;
    public GameObject CardItem;
    public GameObject CardAtk;
    public GameObject CardDef;
    public GameObject CardDesc;

    public GameObject Start1;
    public GameObject Start2;
    public GameObject Start3;
    public GameObject Start4;
    public GameObject Start5;

    public GameObject Skill_1;
    public GameObject Skill_2;
    public GameObject Skill_3;

    EM_SHOWINFO m_showInfoStyle;
    int m_showId;
    // Use this for initialization
    void Awake() {
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        // GetInt returns 0 for a missing key, so with no saved choice the style is whatever the
        // enum value 0 is and the ID is 0.
        m_showInfoStyle = (EM_SHOWINFO)PlayerPrefs.GetInt("ShowInfoStyle");
        m_showId = PlayerPrefs.GetInt("ShowInfoId");
        Debug.Log("ShowInfoStyle:" + m_showInfoStyle +"ShowInfoId:" + m_showId);
        if(m_showInfoStyle==EM_SHOWINFO.HAS_HUMCARD)
        {
            ShowHasCardInfo();
        }
        else
        {
            ShowCardList();
        }
    }

    /// <summary>
    /// m_CardInfo must already be set, which ShowHasCardInfo does before calling this.
    /// </summary>
    void ShowCardInfo()
    {
        CardName.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().F_GetStrById(m_CardInfo.baseInfo.name);
        SetNameBackImg();
        CardLevel.GetComponent<UILabel>().text = m_CardInfo.level.ToString();
        SetExpBar();
        SetCardTypeImg();
        ShowStartNum();
        ShowCardItemBack();
        CardAtk.GetComponent<UILabel>().text = m_CardInfo.End_Atk;
        CardDef.GetComponent<UILabel>().text = m_CardInfo.End_Def;
        CardDesc.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().F_GetStrById(m_CardInfo.baseInfo.desc);
        ShowSkillInfo();
    }

    void SetNameBackImg()
    {
        // The star count is appended as digits; for example, start 3 gives
        // Ui_ShenJiang_01_kaibian_03.
        string spriteName = "Ui_ShenJiang_01_kaibian_0";
        spriteName += m_CardInfo.baseInfo.start.ToString();

        CardNameBack.GetComponent<UIFilledSprite>().spriteName = spriteName;
    }

    void ShowStartNum()
    {
        // All five stars are cleared first, so a card with fewer stars than the one shown before
        // does not keep the extra ones.
        restStart();
        // Each threshold lights one more star. For example, start 3 activates Start1 to Start3;
        // values above 5 show all five and values of 0 or below show none.
        if(m_CardInfo.baseInfo.start > 0)
        {
            Start1.SetActiveRecursively(true);
        }
        if (m_CardInfo.baseInfo.start > 1)
        {
            Start2.SetActiveRecursively(true);
        }
        if (m_CardInfo.baseInfo.start > 2)
        {
            Start3.SetActiveRecursively(true);
        }
        if (m_CardInfo.baseInfo.start > 3)
        {
            Start4.SetActiveRecursively(true);
        }
        if (m_CardInfo.baseInfo.start > 4)
        {
            Start5.SetActiveRecursively(true);
        }
    }

    void restStart()
    {
        Start1.SetActiveRecursively(false);
        Start2.SetActiveRecursively(false);
        Start3.SetActiveRecursively(false);
        Start4.SetActiveRecursively(false);
        Start5.SetActiveRecursively(false);
    }

    void SetExpBar()
    {
        // Float division, e.g. Exp 30 over NeedExp 120 gives 0.25. A NeedExp of 0 yields infinity
        // or NaN rather than throwing.
        var expRacio = (float)m_CardInfo.Exp / (float)m_CardInfo.NeedExp;

        CardExp.GetComponent<UIFilledSprite>().fillAmount = expRacio;
    }

    void SetCardTypeImg()
    {
        string spriteName = string.Empty;
        // The case labels cast values from two enums to int, which the compiler requires to be
        // distinct. A type that matches none of them leaves the sprite name empty.
        switch(m_CardInfo.baseInfo.type)
        {
            case (int)EM_SJStyle.Ren:
                spriteName = "Ui_ShenJiang_01_ren";
                break;
            case (int)EM_SJStyle.Xian:
                spriteName = "Ui_ShenJiang_01_shen";
                break;
            case (int)EM_SJStyle.Yao:
                spriteName = "Ui_ShenJiang_01_yao";
                break;
            case (int)EM_SJStyle.fo:
                spriteName = "Ui_ShenJiang_01_fo";
                break;
            case (int)EM_ZBStyle.WuQi:
                spriteName = "Ui_ShenJiang_01_wuqi";
                break;
            case (int)EM_ZBStyle.FangJu:
                spriteName = "Ui_ShenJiang_01_fangju";
                break;
            case (int)EM_ZBStyle.ZuoQi:
                spriteName = "Ui_ShenJiang_01_zuoqi";
                break;
            case (int)EM_ZBStyle.FaBao:
                spriteName = "Ui_ShenJiang_01_fabao";
                break;
        }
        CardType.GetComponent<UIFilledSprite>().spriteName = spriteName;
    }

    void ShowCardItem()
    {
        m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CardItem, m_CardInfo.baseInfo.pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);   
    }

    void ShowCardItemBack()
    {
        string matName = string.Empty;

        // A star count outside the five cases leaves the material name empty.
        switch(m_CardInfo.baseInfo.start)
        {
            case (int)EM_CARD_START.ONE_START:
                matName = "UI_ShenJiang_02";
                break;
            case (int)EM_CARD_START.TWO_START:
                matName = "UI_ShenJiang_03";
                break;
            case (int)EM_CARD_START.THREE_START:
                matName = "UI_ShenJiang_04";
                break;
            case (int)EM_CARD_START.FOUR_START:
                matName = "UI_ShenJiang_05";
                break;
            case (int)EM_CARD_START.FIVE_START:
                matName = "UI_ShenJiang_06";
                break;
        }

        // This renames the sprite material of the atlas used by CardBack.
        CardBack.GetComponent<UIFilledSprite>().atlas.spriteMaterial.name = matName;
    }

    void ShowSkillInfo()
    {
    }

    void OnCloseClick()
    {
        // Returns to the card list by loading the scene at that build index.
        Application.LoadLevel((int)GAME_LEVEL.CARD_LIST);
    }

    void ShowHasCardInfo()
    {
        // Human cards are fetched and shown only when the lookup returns a record. An equipment ID
        // matches the second branch, which shows nothing, and any other ID also leaves the screen
        // as it is.
        if (m_DBManager.GetComponent<DBManager>().m_CardDB.F_IdIsHumCard(m_showId))
        {
            m_CardInfo = m_DBManager.GetComponent<DBManager>().m_CardDB.F_GetHumCardById(m_showId);
            if (m_CardInfo != null)
            {
                ShowCardInfo();
            }
        }
        else if (m_DBManager.GetComponent<DBManager>().m_CardDB.F_IdIsEquCard(m_showId))
        {

        }
    }

    void ShowCardList()
    {

    }
}
