/*
 * Fills a card detail panel for whatever kind of card an ID names: character, equipment, prop,
 * fragment or illustrated-handbook skill. F_CardDetailInfo is the only public way in that fills
 * it. It looks up the DBManager, AtlasManager and AlertMgr components by tag and sorts the ID into
 * m_infoStyle. It then calls the private F_Set* helpers, and each of those queries the config
 * tables again by ID to fill its own widgets. Widgets that do not apply to a kind are hidden
 * through Invoke with a 0.05 s delay, so those hides land after the whole call has finished. The
 * star count found along the way drives the max-level check that greys or colours the optional
 * strengthen button, whose text colour is applied later through DelayAction.
 */
using UnityEngine;

public class CardDetail_InfoPanelManager : MonoBehaviour {
    public UILabel n_CardNameLable;
    public UILabel n_CardLevelLable;

    public UISprite n_CardATKTitleIco;
    public UISprite n_CardDEFTitleIco;
    public UILabel n_CardATKTitleLable;
    public UILabel n_CardDEFTitleLable;
    public UILabel n_CardATKLable;
    public UILabel n_CardDEFLable;

    public UISprite n_CardJOBTitleIco;
    public UISprite n_CardHPTitleIco;
    public UILabel n_CardJOBLabel;
    public UILabel n_CardHPLabel;

    public UISprite n_CardImageSprite;
    public UISprite n_CardBoxStyleSprite;
    public UISprite n_CardPropertySprite;
    public UISprite n_CardBGSprite;
    public UIFilledSprite n_CardExpSprite;

    public UISprite[] n_StarSpriteArr;


    /// <summary>
    /// Raw strings from the last F_CardDetailInfo call; ATK and DEF are shown as text without
    /// parsing, and the level is parsed again for the strengthen-button check.
    /// </summary>
    private string n_CardID;
    private string n_CardATK;
    private string n_CardDEF;
    private string n_CardLevel;
    private string n_CardExp;



    /// <summary>
    /// Found by tag on every F_CardDetailInfo call; every private setter and F_CloseButton
    /// dereference these, so F_CardDetailInfo must run before any of them.
    /// </summary>
    private DBManager n_DBManager;
    private AtlasManager n_AtlasManager;
    private AlertMgr n_AlertManager;

    /// <summary>
    /// Set first in F_CardDetailInfo and then reassigned by F_SetCardName, which tests equipment
    /// before fragments and leaves the value untouched when no table matches the ID.
    /// </summary>
    private EM_InfoStyle m_infoStyle;

	public string words = "等级已满,可到通过转生获得更高等级";
    /// <summary>
    /// Star count of the shown card, -1 until F_SetCardStarAndBoxStyle runs and 0 for kinds with no
    /// star data; skill cards skip that method, so the max-level check then sees -1 or the previous
    /// card's count.
    /// </summary>
    private int nDataStar = -1;

    /// <summary>
    /// Optional; when it is null, or the level is 0, the strengthen-button block at the end of
    /// F_CardDetailInfo is skipped.
    /// </summary>
    public UISprite strengthenSprite;

    /// <summary>
    /// Chooses which widget rows stay visible; the member comments list what each kind shows.
    /// </summary>
    private enum EM_InfoStyle
    {
        human = 0,  //高阶角色卡，攻击防御值
        equ,        //装备卡，攻击防御值,如果特殊属性 显示特殊属性
        props,      //道具卡，没有攻击防御值
        Shatter,    //碎片卡，没有攻击防御值
        Skill       //图鉴-技能，没有攻击防御值，没有经验条
    }

    /// <summary>
    /// Called only through Invoke by its string name for non-character kinds, so the name must
    /// match the string passed to Invoke or the HP and job row stays visible.
    /// </summary>
    private void InvokeHideCardHPJOB()
    {
        n_CardHPTitleIco.gameObject.SetActive(false);
        n_CardJOBTitleIco.gameObject.SetActive(false);

        n_CardHPLabel.gameObject.SetActive(false);
        n_CardJOBLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke when the defence row does not apply: for mount or treasure
    /// equipment and for props, fragments and skills.
    /// </summary>
    private void InvokeHideCardDEF()
    {
        n_CardDEFTitleIco.gameObject.SetActive(false);
        n_CardDEFTitleLable.gameObject.SetActive(false);
        n_CardDEFLable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke, only for props, fragments and skills, which show no attack
    /// row.
    /// </summary>
    private void InvokeHideCardATK()
    {
        n_CardATKTitleIco.gameObject.SetActive(false);
        n_CardATKTitleLable.gameObject.SetActive(false);
        n_CardATKLable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Parses the ID and level with int.Parse and the exp with float.Parse, so non-numeric text
    /// throws a FormatException part way through filling; ATK and DEF strings such as "1-2" are
    /// displayed as given.
    /// </summary>
    public void F_CardDetailInfo(string nCardID = "60001", string nCardATK = "1-2", string nCardDEF = "1-2", string nCardLevel = "1", string nCardEXP = "1")
    {
        n_CardID = nCardID;
        n_CardATK = nCardATK;
        n_CardDEF = nCardDEF;
        n_CardLevel = nCardLevel;
        n_CardExp = nCardEXP;

        // The title icons are reactivated on every call because an earlier call for another kind
        // may have hidden them through the delayed hide methods.
        n_CardDEFTitleIco.gameObject.SetActive(true);
        n_CardATKTitleIco.gameObject.SetActive(true);

        // DBManager and AtlasManager must both sit on the object tagged "DBManager"; if no object
        // carries a tag, FindGameObjectWithTag returns null and GetComponent throws a
        // NullReferenceException.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

        // Tests character, then fragment, then equipment, then prop; an ID in none of these tables
        // becomes Skill without the handbook table being checked.
        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(int.Parse(nCardID)))
        {
            m_infoStyle = EM_InfoStyle.human;
        }
        else if (n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(int.Parse(nCardID)))
        {
            m_infoStyle = EM_InfoStyle.Shatter;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(int.Parse(nCardID)))
        {
            m_infoStyle = EM_InfoStyle.equ;
        }
        else if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(int.Parse(nCardID)))
        {
            m_infoStyle = EM_InfoStyle.props;
        }
        else
        {
            m_infoStyle = EM_InfoStyle.Skill;
        }

        // Logs the chosen kind on every call.
        Debug.Log("m_infoStyle = " + m_infoStyle);

        // The HP and job row is hidden 0.05 s later, after this call and all the setters below
        // have run.
        if (m_infoStyle != EM_InfoStyle.human)
        {
            this.Invoke("InvokeHideCardHPJOB", 0.05f);
        }

        // Besides the name, this may reassign m_infoStyle, and the branches below read the
        // reassigned value.
        F_SetCardName(n_CardID);

        // Characters show the ATK and DEF strings as passed in, plus job and HP computed from the
        // config at the given level.
        if (m_infoStyle == EM_InfoStyle.human)
        {
            F_SetCardATK("攻击", n_CardATK);
            F_SetCardDEF("防御", n_CardDEF);

            F_SetCardJOBHP(int.Parse(nCardID), int.Parse(nCardLevel));
        }
        else if (m_infoStyle == EM_InfoStyle.equ)
        {
            CardDB.HasEquCard equCard = n_DBManager.GetComponent<DBManager>().m_CardDB.F_GetEquDetailDataForID(long.Parse(nCardID));
            int lev = int.Parse(nCardLevel);
            Debug.Log("当前装备类型为：" + equCard.baseInfo.type + " Level = " + (lev - 1));
            // The bonus grows by growValue for each level above 1 on top of AddValue and is then
            // turned into a percent. With growValue 0.25, AddValue 0.5 and level 3: 0.25*2+0.5 =
            // 1.0, times 100 = 100, shown as +100%.
            float tmpValue = equCard.baseInfo.growValue * (lev - 1) + equCard.baseInfo.AddValue;
            tmpValue = tmpValue * 100;
            // Ceiling rounds any fractional percent up, so a raw 12.1 is shown as 13.
            tmpValue = (float)System.Math.Ceiling(tmpValue);
            // Types 13 and 14 (mount and treasure in F_SetCardProperty's table) show one bonus
            // line in the attack slot instead of attack and defence; AddType values with no case
            // leave the attack row as it was.
            if (equCard.baseInfo.type == 13 || equCard.baseInfo.type == 14)
            {
                this.Invoke("InvokeHideCardDEF", 0.05f);

                Debug.Log("当前装备属性为：" + equCard.baseInfo.AddType);
                switch (equCard.baseInfo.AddType)
                {
                    case EM_EquAddType.addMaxAtk:
                        // The attack, defence, rate and HP bonuses put spaces before the value,
                        // while the exp, silver, mana and stamina bonuses do not; F_SetCardATK
                        // hides the title icon for every one of these captions and shows the title
                        // label instead.
                        string sAdd = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("最大攻击", sAdd);
                        break;
                    case EM_EquAddType.addMinAtk:
                        string sAdd2 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("最小攻击", sAdd2);
                        break;
                    case EM_EquAddType.addMaxDef:
                        string sAdd3 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("最大防御", sAdd3);
                        break;
                    case EM_EquAddType.addMinDef:
                        string sAdd4 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("最小防御", sAdd4);
                        break;
                    case EM_EquAddType.addExp:
                        string sAdd5 = "+" + tmpValue.ToString() + "%";
                        F_SetCardATK("经验", sAdd5);
                        break;
                    case EM_EquAddType.addGold:
                        string sAdd6 = "+" + tmpValue.ToString() + "%";
                        F_SetCardATK("银两", sAdd6);
                        break;
                    case EM_EquAddType.MPResume:
                        string sAdd7 = "+" + tmpValue.ToString() + "%";
                        F_SetCardATK("法力", sAdd7);
                        break;
                    case EM_EquAddType.TiLiResume:
                        string sAdd8 = "+" + tmpValue.ToString() + "%";
                        F_SetCardATK("体力", sAdd8);
                        break;
                    case EM_EquAddType.MaxAtkProbability:
                        string sAdd9 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("攻击率", sAdd9);
                        break;
                    case EM_EquAddType.MaxDefProbability:
                        string sAdd10 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("防御率", sAdd10);
                        break;
                    case EM_EquAddType.addHp:
                        string sAdd11 = "         +" + tmpValue.ToString() + "%";
                        F_SetCardATK("血量", sAdd11);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Equipment of other types shows the passed ATK and DEF strings, like a character
                // card.
                F_SetCardATK("攻击", n_CardATK);
                F_SetCardDEF("防御", n_CardDEF);
            }
        }
        else
        {
            // Props, fragments and skills lose both stat rows; the delay lets these hides take
            // effect after the title icons were reactivated at the top of this method.
            this.Invoke("InvokeHideCardDEF", 0.05f);
            this.Invoke("InvokeHideCardATK", 0.05f);
        }

        // Skill cards skip level, exp, stars, box style and property, and their level is forced to
        // "1" so the level label stays enabled.
        if (m_infoStyle != EM_InfoStyle.Skill)
        {
            F_SetCardLevel(n_CardLevel);
            F_SetCardExp(nCardID, n_CardExp);
            F_SetCardStarAndBoxStyle(nCardID);
            F_SetCardProperty(nCardID);
        }
        else { F_SetCardLevel("1"); }
        // Image and background lookups run for every kind.
        F_SetCardImage(nCardID);
        F_SetCardBGImage(nCardID);

        //只有灰色按钮状态是tag.Graybtn
        if (strengthenSprite != null && int.Parse(n_CardLevel) > 0)
        {
            // The tag acts as the button's state flag. Unity throws when a tag missing from the
            // project's tag list is assigned, so "GrayBtn" must be defined there.
            strengthenSprite.tag =  n_DBManager.m_CardDB.F_IsMaxLev(nDataStar, int.Parse(n_CardLevel)) ? "GrayBtn" : "Untagged";
            // The background swap only happens when the button's atlas contains the grey sprite;
            // otherwise only the tag changes and the text colour is left alone.
            if (strengthenSprite.atlas.GetSprite("P_GrayBtnBG") != null)
            {
                strengthenSprite.spriteName = strengthenSprite.tag == "GrayBtn" ? "P_GrayBtnBG" : "P_OrangeBtnBG";
                // The text colour is handed to DelayAction.create with a .1f delay, and at that
                // point it is chosen from spriteName rather than from the tag.
                DelayAction.create(.1f, this.gameObject, SetStrengthenTextColor);
            }
        }          
    }

    /// <summary>
    /// 设置强化文本的颜色
    /// </summary>
    void SetStrengthenTextColor(DelayAction d)
    {
        // Grey background gets grey text (85,85,85) with a dark outline (44,51,66); anything else
        // gets orange text (186,93,0) with a white effect at alpha 173/255, about 0.68. Only the
        // first UILabel under the button's parent is recoloured, and nothing happens while that
        // parent is inactive.
        if (strengthenSprite.spriteName == "P_GrayBtnBG")
        {
            if ((strengthenSprite.transform.parent as Transform).gameObject.activeSelf)
            {
                (strengthenSprite.transform.parent as Transform).GetComponentInChildren<UILabel>().color = new Color(85 / 255.0f, 85 / 255.0f, 85 / 255.0f, 255 / 255.0f);
                (strengthenSprite.transform.parent as Transform).GetComponentInChildren<UILabel>().effectColor = new Color(44 / 255.0f, 51 / 255.0f, 66 / 255.0f, 255 / 255.0f);
            }

        }
        else
        {
            if ((strengthenSprite.transform.parent as Transform).gameObject.activeSelf)
            {
                (strengthenSprite.transform.parent as Transform).GetComponentInChildren<UILabel>().color = new Color(186 / 255.0f, 93 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                (strengthenSprite.transform.parent as Transform).GetComponentInChildren<UILabel>().effectColor = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 173 / 255.0f);
            }

        }        
    }

    /// <summary>
    /// Character and equipment names come straight from CardDB detail data, while props, fragments
    /// and skills store a string id that F_GetStrById resolves. Also reassigns m_infoStyle in this
    /// test order.
    /// </summary>
    private void F_SetCardName(string nCardID = "")
    {
        long cardId = long.Parse(nCardID);
        string cardName = string.Empty;

        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            m_infoStyle = EM_InfoStyle.human;
            cardName = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).CardName;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            m_infoStyle = EM_InfoStyle.equ;
            cardName = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).CardName;
        }
        else if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(cardId))
        {
            m_infoStyle = EM_InfoStyle.props;
            cardName = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).nameId);
        }
        else if (n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(cardId))
        {
            m_infoStyle = EM_InfoStyle.Shatter;
            cardName = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).nShatterNameId);
        }
        else if (n_DBManager.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(cardId))
        {
            m_infoStyle = EM_InfoStyle.Skill;
            TuJianConfigDB.TuJianSkillBase _SkillInfo = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId);
            // A handbook skill without info leaves the name empty.
            if (null != _SkillInfo)
            {
                cardName = n_DBManager.F_GetStrById(_SkillInfo.name);
            }
        }
        // An ID found in no table ends up with an empty name label.
        n_CardNameLable.text = cardName;
    }

    /// <summary>
    /// "攻击" and "防御" only swap the icon sprite. Every other recognised caption disables the icon
    /// and shows the title label with a longer caption at full alpha. An unrecognised caption
    /// leaves the icon and the title label as they were, but the value is still written.
    /// </summary>
    private void F_SetCardATK(string _TitleStr, string nCardATK = "1-2")
    {
        if (_TitleStr == "攻击")
        {
            n_CardATKTitleIco.spriteName = "AttackIco";
        }
        else if (_TitleStr == "防御")
        {
            n_CardATKTitleIco.spriteName = "defenseIco";
        }
        else if (_TitleStr == "攻击率")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最大攻击率";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "防御率")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最大防御率";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "最大攻击")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最大攻击力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "最大防御")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最大防御力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "最小攻击")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最小攻击力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "最小防御")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "最小防御力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "体力")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "体力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "法力")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "法力";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "银两")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "银两";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "经验")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "经验";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }
        else if (_TitleStr == "血量")
        {
            n_CardATKTitleIco.enabled = false;
            n_CardATKTitleLable.text = "血量";
            n_CardATKTitleLable.alpha = 1;
            n_CardATKTitleLable.enabled = true;
        }



        // The value label is always written and activated, even for captions that matched nothing.
        n_CardATKLable.text = nCardATK;
        n_CardATKLable.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only swaps the icon sprite; there is no title-label path here, and an unrecognised caption
    /// keeps the current icon.
    /// </summary>
    private void F_SetCardDEF(string _TitleStr, string nCardDEF = "1-2")
    {
        if (_TitleStr == "攻击")
        {
            n_CardDEFTitleIco.spriteName = "AttackIco";
        }
        else if (_TitleStr == "防御")
        {
            n_CardDEFTitleIco.spriteName = "defenseIco";
        }
        else if (_TitleStr == "体力")
        {
            // Stamina and exp share the "XpIco" sprite.
            n_CardDEFTitleIco.spriteName = "XpIco";
        }
        else if (_TitleStr == "法力")
        {
            n_CardDEFTitleIco.spriteName = "FaIco";
        }
        else if (_TitleStr == "银两")
        {
            n_CardDEFTitleIco.spriteName = "GoldIco";
        }
        else if (_TitleStr == "经验")
        {
            n_CardDEFTitleIco.spriteName = "XpIco";
        }

        n_CardDEFLable.text = nCardDEF;
        n_CardDEFLable.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns without any change when either icon reference is unassigned.
    /// </summary>
    private void F_SetCardJOBHP(int cardID, int lev = 1)
    {
        if (null == n_CardJOBTitleIco || null == n_CardHPTitleIco)
        {
            return;
        }

        GeneralConfigDB.generalBase baseInfo = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(cardID);

        int jobType = baseInfo.Job_type;
        // Job types 1 to 5 map to icon sprites named "1" to "5" with a class caption; any other
        // value keeps the previous icon and caption.
        switch (jobType)
        {
            case 1:
                n_CardJOBTitleIco.spriteName = "1";
                n_CardJOBLabel.text = "盾战";
                break;
            case 2:
                n_CardJOBTitleIco.spriteName = "2";
                n_CardJOBLabel.text = "刺客";
                break;
            case 3:
                n_CardJOBTitleIco.spriteName = "3";
                n_CardJOBLabel.text = "射手";
                break;
            case 4:
                n_CardJOBTitleIco.spriteName = "4";
                n_CardJOBLabel.text = "药师";
                break;
            case 5:
                n_CardJOBTitleIco.spriteName = "5";
                n_CardJOBLabel.text = "巫师";
                break;
        }

        n_CardHPTitleIco.enabled = true;
        n_CardJOBTitleIco.enabled = true;

        // The growth term is truncated before the multiplier and the product is truncated again.
        // For example Hp 100, Hp_grow 10.5 and level 3 give (int)21.0 = 21, so 121, and with
        // Hp_AddValue 2 the label reads 242.
        n_CardHPLabel.text = ((int)((baseInfo.Hp + (int)(baseInfo.Hp_grow * (lev - 1))) * baseInfo.Hp_AddValue)).ToString();
    }

    private void F_SetCardLevel(string nCardLevel = "1")
    {
        // Level 0 disables the label, but the text is still written.
        n_CardLevelLable.enabled = int.Parse(nCardLevel) == 0 ? false : true;
        n_CardLevelLable.text = nCardLevel;
    }

    private void F_SetCardExp(string nCardID = "60001", string nCardExp = "1")
    {
        // Kinds other than character and equipment keep the fixed divisor of 100.
        long cardId = long.Parse(nCardID);
        int needExp = 100;

        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            needExp = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).NeedExp;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            needExp = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).NeedExp;
        }


        // Fill is current exp divided by exp needed: 30 of 120 gives 0.25, and a prop with "50"
        // fills half the bar.
        n_CardExpSprite.fillAmount = float.Parse(nCardExp) / needExp;
    }

    private void F_SetCardStarAndBoxStyle(string nCardID = "60001")
    {
        // Reset to 0 so that kinds with no star data show no stars.
        long cardId = long.Parse(nCardID);
        nDataStar = 0;

        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            nDataStar = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.start;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            nDataStar = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.start;
        }
        // Clears five star sprites before lighting nDataStar of them, so n_StarSpriteArr needs at
        // least five entries and at least as many as the star count, or the indexing throws
        // IndexOutOfRangeException.
        for (int i = 0; i < 5; i++)
        {
            n_StarSpriteArr[i].enabled = false;
        }
        for (int j = 0; j < nDataStar; j++)
        {
            n_StarSpriteArr[j].enabled = true;
        }

        // One and two stars share the first frame; 0 or counts above five leave the frame from the
        // previous card.
        switch (nDataStar)
        {
            case 1:
            case 2:
                n_CardBoxStyleSprite.spriteName = "cardInfo_bg01";
                break;
            case 3:
                n_CardBoxStyleSprite.spriteName = "cardInfo_bg02";
                break;
            case 4:
                n_CardBoxStyleSprite.spriteName = "cardInfo_bg03";
                break;
            case 5:
                n_CardBoxStyleSprite.spriteName = "cardInfo_bg04";
                break;
        }
    }


    private void F_SetCardProperty(string nCardID = "60001")
    {
        long cardId = long.Parse(nCardID);
        // The default 1 gives the people icon to an ID that is in no table.
        int type = 1;

        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            //卡牌本身的属性类型为第一位
            type = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.type;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            type = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.type;
        }
        else if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(cardId))
        {
            // Props (100) and fragments (101) both map to the fragment sprite below.
            type = 100;
        }
        else if (n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(cardId))
        {
            type = 101;
        }

        // Types with no case leave the property sprite from the previous card.
        switch (type)
        {
            case 1://人
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_People";
                break;
            case 2://仙
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_God";
                break;
            case 3://鬼
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Ghost";
                break;
            case 4://佛
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Buddha";
                break;
            case 11://道具--武器(此处是具体的装备卡的属性)
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Weapon";
                break;
            case 12://道具--防具
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Armor";
                break;
            case 13://道具--坐骑
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Mounts";
                break;
            case 14://道具--宝物
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Treasure";
                break;
            case 100:
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Shatter";
                break;
            case 101:
                n_CardPropertySprite.spriteName = "CardDetailBG_Pro_Shatter";
                break;
        }
    }

    private void F_SetCardImage(string nCardID = "60001")
    {
        // When no table matches, the image gets an empty sprite name, offset 0,0 and scale 1.
        long cardId = long.Parse(nCardID);
        
        string spriteName = string.Empty;
        int offsetX = 0;
        int offsetY = 0;
        float scale = 1f;

        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            spriteName = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.pic;
            offsetX = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.ImgOffSetX;
            offsetY = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.ImgOffSetY;
            scale = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.ImgSize;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            spriteName = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.pic;
            offsetX = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.ImgOffSetX;
            offsetY = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.ImgOffSetY;
            scale = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.ImgSize;
        }
        else if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(cardId))
        {
            spriteName = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).pic;
            offsetX = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).ImgOffSetX;
            offsetY = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).ImgOffSetY;
            scale = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).ImgSize;
        }
        else if (n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(cardId))
        {
            spriteName = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).strPicName;
            offsetX = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).ImgOffSetX;
            offsetY = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).ImgOffSetY;
            scale = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).ImgSize;
        }
        else if (n_DBManager.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(cardId))
        {
            TuJianConfigDB.TuJianSkillBase _SkillInfo = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId);
            if (null != _SkillInfo)
            {
                spriteName = _SkillInfo.pic;
            }
            offsetX = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId).ImgOffSetX;
            offsetY = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId).ImgOffSetY;
            scale = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId).ImgSize;
        }
        // The picture is loaded through AtlasManager as a background image on a filled sprite.
        n_AtlasManager.F_ChangeCardAtlas(n_CardImageSprite.gameObject, spriteName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);
        // Scale and offset are applied to the image's parent transform, not the sprite: the same
        // scale on x and y, and z is kept.
        n_CardImageSprite.transform.parent.localScale = new Vector3(scale, scale, 1);
        n_CardImageSprite.transform.parent.localPosition = new Vector3(offsetX, offsetY, n_CardImageSprite.transform.parent.localPosition.z);
    }

    private void F_SetCardBGImage(string nCardID = "60001")
    {
        long cardId = long.Parse(nCardID);

        string spriteName = string.Empty;
        if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
        {
            spriteName = n_DBManager.m_CardDB.F_GetCardDetailDataForID(cardId).baseInfo.ImgName;
        }
        else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
        {
            spriteName = n_DBManager.m_CardDB.F_GetEquDetailDataForID(cardId).baseInfo.ImgName;
        }
        else if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(cardId))
        {
            spriteName = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(cardId).ImgName;
        }
        else if (n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(cardId))
        {
            spriteName = n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(cardId).ImgName;
        }
        else if (n_DBManager.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(cardId))
        {
            TuJianConfigDB.TuJianSkillBase _SkillInfo = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(cardId);
            if (null != _SkillInfo)
            {
                spriteName = _SkillInfo.ImgName;
            }
        }
    }

    /// <summary>
    /// Destroys the whole panel object this component sits on.
    /// </summary>
    public void F_CloseButton_Destroy()
    {
        Object.Destroy(this.gameObject);
    }
    public void F_CloseButton()
    {
        // Unity names instantiated copies with a "(Clone)" suffix, so only the formation-detail
        // panel created from that prefab destroys itself here.
        if (this.name == "New_Friend_MainUI_FormationDetail_ThirdPanel(Clone)")
        {
            Object.Destroy(this.gameObject);
        }
        else
        {
            // Every other panel reports forgo with empty text to the AlertMgr, which is only set
            // once F_CardDetailInfo has run.
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        }
    }

}
