/*
 * Fills one card-detail popup for a general, equipment, prop, shatter or atlas-skill card and
 * handles its two buttons. F_SetShowInfo parses a comma-separated string into shared fields, then
 * calls setInfoStyle, showLabInfo, showBackImg and showBtn in that order, and each step reads what
 * the earlier ones stored. Button clicks report a result through AlertMgr. The swap path sends an
 * async formation request, and its callback updates card records and refreshes the main UI. Start
 * only resolves manager references, so setInfoStyle looks up the DBManager again in case it runs
 * before Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// None of the public GameObject and UILabel fields are assigned in this class, so they must
/// already be wired on the object. The private fields carry state from one F_SetShowInfo call to
/// its display steps and to the later click handlers, so an instance reflects only the most
/// recently shown card.
/// </summary>
public class AlertInfoDetailDesc : MonoBehaviour {
    /// <summary>
    /// showBackImg swaps this object's UIFilledSprite atlas and sprite, and setInfoStyle moves
    /// Panel_CardInfo, which must carry a CardInfoMgr component.
    /// </summary>
    public GameObject img_backGround;               //背景图片主控件
    public GameObject Panel_CardInfo;               //卡牌详细信息
    
    /// <summary>
    /// showBackImg and showBtn move both buttons. F_SetLeftButtonStatus deactivates btn_left for
    /// notBtn, and showBtn also pushes it off-screen.
    /// </summary>
    public GameObject btn_left;                     //左按钮
    public GameObject btn_right;                    //右按钮
    /// <summary>
    /// setInfoStyle places the close button differently for general styles and for all other
    /// styles.
    /// </summary>
    public GameObject btn_close;                    //关闭按钮
    
    /// <summary>
    /// lab_desc shows the string for m_descId. lab_skill shows m_skillInfoStr and is enabled only
    /// on the two skill-text paths in showLabInfo.
    /// </summary>
    public GameObject lab_desc;                     //描述标签
    public GameObject lab_skill;                    //技能标签

    /// <summary>
    /// Both objects must carry a UIAtlas, which showBackImg hands to the background sprite.
    /// </summary>
    public GameObject pre_backHumanImg;             //将领背景大小图
    public GameObject pre_backEquImg;               //装备背景大小图

    //按钮的prefab
    public GameObject pre_BtnImgGeng1Huan4;
    public GameObject pre_BtnImgQiang2Huan4;
    public GameObject pre_BtnImgGuan3Bi4;
    public GameObject pre_BtnImgShi3Yong4;
    public GameObject pre_BtnImgDuo2Bao3;
    public GameObject pre_BtnImgRen2Jie2;
    public GameObject pre_BtnImgDi4Jie2;
    public GameObject pre_BtnImgTian1Jie2;
    public GameObject pre_BtnImgYuan2Jiang4;
    public GameObject Pre_BtnGuanBiSmall;
    /// <summary>
    /// ChangeBtnFunction shows this prefab through AlertMgr right after it sends a swap request.
    /// </summary>
    public GameObject n_TipsBoxPrefab;

    /// <summary>
    /// Found by the "DBManager" tag. FindGameObjectWithTag returns null when no object has that
    /// tag, so the tag must exist before these lookups run.
    /// </summary>
    private DBManager m_dbMgr;                      //数据库
    private AlertMgr m_eventMgr;                    //提示框

    /// <summary>
    /// These four stay null when no object tagged "FormationManager" exists. The swap branch of
    /// OnClick_Left and its callback dereference them, so that branch needs the formation scene
    /// present.
    /// </summary>
    private FormationUIManager n_FormationUIManager;//常用的其他UI节点
    private CreateListCellManager n_CreateListCellManager;
    private MainUIButtonManager n_MainUIButtonManager;
    private MainUIManager n_MainUIManager;
    private ListUIManager n_ListUIManager;

    /// <summary>
    /// Config (base) id. The parameter forms that carry an instance id set it to -1, and
    /// setInfoStyle then fills it from the owned-card record.
    /// </summary>
    private long m_BaseCardId;                      //要显示的卡ID

    /// <summary>
    /// Level and experience use -1 as "not supplied" until setInfoStyle or the 10-field form fills
    /// them.
    /// </summary>
    private int m_cardLv;                           //卡等级
    private int m_cardExp;                          //卡经验    
    /// <summary>
    /// Owned-card instance id. -1 sends setInfoStyle down the base-id branch.
    /// </summary>
    private long m_hasId;                           //属于角色的实例ID
    /// <summary>
    /// String-table id read by showBackImg through F_GetStrById.
    /// </summary>
    private int m_descId;                           //描述文字ID 
    /// <summary>
    /// Set only by the 3-, 7- and 10-field forms. Other forms keep the previous value, which
    /// showLabInfo compares against formation GIDs to find the card's slot.
    /// </summary>
    private long m_CardGID;                         //卡牌全局ID
    
    /// <summary>
    /// Chosen by setInfoStyle from the id kind, or passed directly as the third field of the
    /// 5-field form. Layout, button and skill-text decisions all branch on it.
    /// </summary>
    private enum EM_InfoStyle                       //显示的详细类型
    {
        human = 0,                 //显示将领详细
        equ,                       //显示装备详细    
        props,                     //显示道具详细
        Shatter,                   //显示碎片详细
        /// <summary>
        /// Only the 5-field form can set this value, and setInfoStyle leaves it in place for a
        /// general. In the cardInfo scene it gives a swap left button instead of strengthen.
        /// </summary>
        human1,                    //将领一星不显示将领的技能，没有那种星级的将领的技能。
        //不改显示逻辑，单独列出来,和human分开
        tuJianSkill,               //图鉴技能
    }

    /// <summary>
    /// showBtn picks the button pair from m_callScence. showLabInfo uses it to choose the atlas
    /// skill-text path.
    /// </summary>
    private EM_InfoStyle m_infoStyle;       //由外部设置的显示类型
    private EM_SHOWINFO m_callScence;       //由外部设置的调用场景

    

    /// <summary>
    /// OnClick_Left reads m_leftStyle again, so a click acts on whatever the last showBtn chose.
    /// </summary>
    private EM_LeftBtnStyle m_leftStyle;    //按钮的展示情况
    private EM_RightBtnStyle m_RightStyle;
    /// <summary>
    /// Each non-zero value enables exactly one left label in F_SetLeftButtonStatus. The four atlas
    /// values share one click path that reopens the popup on the next card.
    /// </summary>
    private enum EM_LeftBtnStyle
    {
        notBtn = 0,         //不显示按钮
        qiang2hua4 = 1,    //显示强化按钮
        shi3yong4 = 2,     //显式使用按钮
        duo2bao2 = 3,      //显示夺宝按钮
        geng1huan4,        //显示更换按钮
        ren2jie2 ,         //人解按钮
        di4jie2 ,          //地解按钮
        tian1jie2 ,        //天解按钮
        yuan2jiang4,       //现将或天尊将按钮
    }
    
    /// <summary>
    /// OnClick_Right acts only on guan1bi4, by reporting forgo. geng1huan4 only changes the label.
    /// </summary>
    private enum EM_RightBtnStyle
    {
        guan1bi4 = 0,       //显示关闭按钮
        geng1huan4,        //显示更换按钮
    }

    
    /// <summary>
    /// Each record is assigned only by the setInfoStyle branch of its own kind. The others keep
    /// whatever an earlier call left.
    /// </summary>
    private WeaponConfigDB.EquBase m_equBase;
    private GeneralConfigDB.generalBase m_humanBase;
    private PropsConfigDB.propsBase m_propsBase;
    private ShatterConfigDB.ShatterBasic m_shatterBase;
    private TuJianConfigDB.TuJianSkillBase m_TuJianSkillBase;       //图鉴技能
    /// <summary>
    /// Taken from paras[4] of the 5-field form. Used as a row index into the current filtered list,
    /// together with the list's search text, by both the swap click and its callback.
    /// </summary>
    private int m_ClickBtnIndex;                                    //点击换牌成功之后的UI变换的标记

    /// <summary>
    /// Set by showLabInfo on the atlas path. The atlas left button passes it back into
    /// F_SetShowInfo as the next card's base id.
    /// </summary>
    private int m_TuJianNextCardId = -1;                //图鉴里面界面中的下一穴位的牌ID
    /// <summary>
    /// Star value read from the general config. showBtn maps 3, 4 and 5 to the three step buttons.
    /// For any other value m_leftStyle keeps what the previous showBtn set.
    /// </summary>
    private int m_tuJianCardStart;                      //按照图鉴查询的结果中当前牌的星级
    /// <summary>
    /// Recomputed only when the atlas card has 5 stars. It picks yuan2jiang4 over tian1jie2.
    /// </summary>
    private bool m_isSuperCard;                         //是否必须天团将才能突破的神将
    /// <summary>
    /// Cleared at the start of every showLabInfo and written to lab_skill at its end.
    /// </summary>
    private string m_skillInfoStr = string.Empty;

    /// <summary>
    /// Created once on the first successful swap and reused after that.
    /// </summary>
    private CustomDelegate.AppDelegate n_AppDelegate;

    /// <summary>
    /// F_SetLeftButtonStatus disables all eight left labels before enabling one, so at most one
    /// shows. F_SetRightButtonStatus does the same for the two right labels.
    /// </summary>
    public UILabel n_L_Lable_qianghua;
    public UILabel n_L_Lable_shiyong;
    public UILabel n_L_Lable_duobao;
    public UILabel n_L_Lable_genghuan;
    public UILabel n_L_Lable_dijieyulan;
    public UILabel n_L_Lable_renjieyulan;
    public UILabel n_L_Lable_tianjieyulan;
    public UILabel n_L_Lable_yuanjiangjieyulan;
    public UILabel n_R_Lable_guanbi;
    public UILabel n_R_Lable_genghuan;
    
    /// <summary>
    /// Unity calls Start before the script's first frame, not at instantiation. If F_SetShowInfo
    /// runs first, m_eventMgr and the formation managers may still be null, and setInfoStyle
    /// re-resolves only m_dbMgr.
    /// </summary>
    void Start()
    {
        if (m_dbMgr == null)
        {
            m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (m_eventMgr == null)
        {
            // The "EventManager" tag must exist, for the same reason as the DBManager lookup.
            m_eventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        // Checking the tag first lets this popup work in scenes without a formation manager; the
        // four dependent fields then stay null.
        if (n_FormationUIManager == null && GameObject.FindGameObjectWithTag("FormationManager") != null)
        {
            n_FormationUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
        }

        if (n_CreateListCellManager == null && n_FormationUIManager != null)
        {
            // The list and main UI components are read from the FormationUIManager's n_ListUI and
            // n_MainUI objects.
            n_CreateListCellManager = n_FormationUIManager.n_ListUI.GetComponent<CreateListCellManager>();
        }
        if(n_MainUIManager == null && n_FormationUIManager!=null)
        {
            n_MainUIManager = n_FormationUIManager.n_MainUI.GetComponent<MainUIManager>();
        }
        if (n_MainUIButtonManager == null && n_FormationUIManager != null)
        {
            n_MainUIButtonManager = n_FormationUIManager.n_MainUI.GetComponent<MainUIButtonManager>();
        }

        if (n_ListUIManager == null && n_FormationUIManager != null)
        {
            n_ListUIManager = n_FormationUIManager.n_ListUI.GetComponent<ListUIManager>();
        }
    }

    /// <summary>
    /// Attack and defense bounds are kept as strings and passed through int.Parse in setInfoStyle.
    /// Only the 7- and 10-field forms overwrite them. Values persist across calls, so a later
    /// 2-field call reuses the previous card's numbers, or "-1" if none were ever given.
    /// </summary>
    private string n_ATKMax = "-1";
    private string n_ATKMin = "-1";
    private string n_DEFMax = "-1";
    private string n_DEFMin = "-1";

    /// <summary>
    /// Set only by the 10-field form and parsed in showLabInfo, where both -1 and 0 mean the
    /// general has no rebirth skill.
    /// </summary>
    private string n_RebirthSkillID = "-1";//转生技能的ID
    /// <summary>
    /// Entry point. The number of comma-separated fields picks the format. Lengths other than 2, 3,
    /// 4, 5, 7 or 10 change no ids, yet all four display steps still run on the previous values.
    /// </summary>
    public void F_SetShowInfo(string Parameter)
    {
        string[] paras = Parameter.Split(',');
        // Every call is written to the log at error level.
        Debug.LogError("______::::  " + Parameter);

        // 2 fields: instance id and scene. Base id, level and experience reset to -1 so
        // setInfoStyle fills them from the owned-card record. m_CardGID is left unchanged.
        if(paras.Length == 2)       //武将属性，这个才是值正确的卡牌的GID和详细的id
        {                                                      //Parameter头第一个参数是hasID 

            m_hasId = long.Parse(paras[0]);
            m_callScence = (EM_SHOWINFO)int.Parse(paras[1]);

            m_BaseCardId = -1;
            m_cardLv = -1;
            m_cardExp = -1;

        }else if (paras.Length == 3)  //召唤界面进行调用接口，传递参数类似“50011,10001,0”
        {
            m_CardGID = long.Parse(paras[1]);    //卡牌的GID
            m_hasId = long.Parse(paras[0]);   
            m_callScence = (EM_SHOWINFO)int.Parse(paras[2]);
            m_BaseCardId = -1;
            m_cardLv = -1;
            m_cardExp = -1;
        }
        else if (paras.Length == 4)//空岛召唤UI界面，上面召唤部分调用会进入这一条。
            {
            // 4 fields: instance id -1 forces the base-id branch. The base id goes through
            // int.Parse, so values outside the int range throw OverflowException. Example:
            // "1004,5,120,1" gives base id 1004, level 5, exp 120 and scene 1.
            m_hasId = -1;
            m_BaseCardId = int.Parse(paras[0]);
            m_cardLv = int.Parse(paras[1]);
            m_cardExp = int.Parse(paras[2]);
            m_callScence = (EM_SHOWINFO)int.Parse(paras[3]);
        }
        else if(paras.Length == 5)  //法宝改造界面进行调用接口，传递参数类似“50011,0,1,1004,0”
        {
            // 5 fields: the style is taken from paras[2]. setInfoStyle overwrites it unless it is
            // human1 on a general, or the id matches none of the probed kinds.
            m_hasId = long.Parse(paras[0]);

            m_callScence = (EM_SHOWINFO)int.Parse(paras[1]);

            m_infoStyle = (EM_InfoStyle)int.Parse(paras[2]);

            m_ClickBtnIndex = int.Parse(paras[4]);

            m_BaseCardId = -1;
            m_cardLv = -1;
            m_cardExp = -1;
        }
        else if (paras.Length == 7)  //干将属性召唤处传来的值，传递参数类似“50011,10001,0,1004,1005,1006,1007”
        {
            m_CardGID = long.Parse(paras[1]);    //卡牌的GID
            m_hasId = long.Parse(paras[0]);
            m_callScence = (EM_SHOWINFO)int.Parse(paras[2]);
            m_BaseCardId = -1;
            m_cardLv = -1;
            m_cardExp = -1;

            n_ATKMax = paras[3];
            n_ATKMin = paras[4];
            n_DEFMax = paras[5];
            n_DEFMin = paras[6];
        }
        else if (paras.Length == 10) //干将属性
        {
            m_CardGID = long.Parse(paras[1]);    //卡牌的GID
            m_hasId = long.Parse(paras[0]);
            m_callScence = (EM_SHOWINFO)int.Parse(paras[2]);
            m_BaseCardId = -1;
            m_cardLv = -1;
            m_cardExp = -1;

            n_ATKMax = paras[3];
            n_ATKMin = paras[4];
            n_DEFMax = paras[5];
            n_DEFMin = paras[6];

            m_cardLv = int.Parse(paras[7]);
            m_cardExp = int.Parse(paras[8]);

            n_RebirthSkillID = paras[9];
        }

        // The order is required. showLabInfo needs the style and ids from setInfoStyle. showBtn
        // needs m_tuJianCardStart and m_isSuperCard from showLabInfo. showBtn runs after
        // showBackImg so its off-screen move of the left button wins.
        setInfoStyle();

        //显示标签
        showLabInfo();
        showBackImg();
        showBtn();
    }

    /// <summary>
    /// Finds which kind of card is shown and loads its record. Instance ids are probed as general,
    /// equipment, then owned prop. Base ids are probed as general, equipment, prop, shatter, then
    /// atlas skill. The first kind that matches wins.
    /// </summary>
    private void setInfoStyle()
    {
        if (m_dbMgr == null)
        {
            m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (this.m_hasId != -1)
        {
            // Owned general. The four stat strings are parsed here, so a non-numeric value throws
            // FormatException.
            if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(m_hasId))//是否是将领
            {
                if(m_infoStyle != EM_InfoStyle.human1)
                {
                    this.m_infoStyle = EM_InfoStyle.human;
                }

                // The record is used without a null check, so the id must exist in CardDB.
                CardDB.HasHumanCard tmpHumanCardItem = m_dbMgr.m_CardDB.F_GetCardDetailDataForID(this.m_hasId);

                // CardInfoMgr receives the level and experience as they stand before this step:
                // -1, or the 10-field values. The record's values replace them only afterwards.
                Panel_CardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(m_hasId,
                    int.Parse(n_ATKMax), int.Parse(n_ATKMin), int.Parse(n_DEFMax), int.Parse(n_DEFMin),
                    m_cardLv, m_cardExp);

                m_humanBase = tmpHumanCardItem.baseInfo;
                this.m_BaseCardId = tmpHumanCardItem.baseInfo.id;
                this.m_cardLv = tmpHumanCardItem.level;
                this.m_cardExp = tmpHumanCardItem.Exp;
                this.m_descId = tmpHumanCardItem.baseInfo.desc;
            }
            else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(m_hasId))//是否是装备
            {
                m_infoStyle = EM_InfoStyle.equ;

                CardDB.HasEquCard tmpEquCardItem = m_dbMgr.m_CardDB.F_GetEquDetailDataForID(m_hasId);

                Panel_CardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(m_hasId, 
                    int.Parse(n_ATKMax), int.Parse(n_ATKMin), int.Parse(n_DEFMax), int.Parse(n_DEFMin),
                    m_cardLv, m_cardExp);

                this.m_BaseCardId = tmpEquCardItem.baseInfo.id;
                this.m_cardLv = tmpEquCardItem.level;
                this.m_cardExp = tmpEquCardItem.Exp;
                this.m_descId = tmpEquCardItem.baseInfo.desc;
            }
            else if (m_dbMgr.m_PropsDB.F_IdIsHasProp(m_hasId))//是否是道具
            {
                m_infoStyle = EM_InfoStyle.props;
                // Id 80011 switches to tuJianSkill style and forces the tuJianInfo scene. As a
                // result showBtn shows only the close button and showLabInfo hides the skill
                // label.
                if (m_hasId == 80011) //图鉴天书 显示方式变为技能表
                {
                    m_infoStyle = EM_InfoStyle.tuJianSkill;
                    m_callScence = EM_SHOWINFO.tuJianInfo;                    
                }

                var tmpPropItem = m_dbMgr.m_PropsDB.F_GetPropInfoById(m_hasId);

                m_propsBase = tmpPropItem.propBase; 
                this.m_BaseCardId = m_hasId;
                // Props are always shown as level 1 with 0 experience.
                this.m_cardLv = 1;
                this.m_cardExp = 0;
                this.m_descId = m_propsBase.desc;

                Panel_CardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(m_hasId,
                    -1, -1, -1, -1,
                    -1, -1);
            }            
        }
        else
        {
            // Base-id branch. Level and experience stay as parsed, and F_SetBaseCardInfo is called
            // even if no kind matched.
            if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(m_BaseCardId))
            {
                m_infoStyle = EM_InfoStyle.human;
                this.m_humanBase = m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(this.m_BaseCardId);
                this.m_descId = m_humanBase.desc;
            }
            else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(m_BaseCardId))
            {
                m_infoStyle = EM_InfoStyle.equ;
                this.m_equBase = m_dbMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(this.m_BaseCardId);
                this.m_descId = m_equBase.desc;
            }
            else if (m_dbMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(m_BaseCardId))
            {
                m_infoStyle = EM_InfoStyle.props;
                this.m_propsBase = m_dbMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(this.m_BaseCardId);
                this.m_descId = m_propsBase.desc;
            }
            else if (m_dbMgr.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(m_BaseCardId))
            {
                m_infoStyle = EM_InfoStyle.Shatter;
                m_shatterBase = m_dbMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(this.m_BaseCardId);
                // Shatter descriptions come from nShatterDicId rather than a desc field.
                this.m_descId = m_shatterBase.nShatterDicId;
            }
            else if (m_dbMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(m_BaseCardId))   //图鉴技能
            {
                m_infoStyle = EM_InfoStyle.tuJianSkill;
                m_TuJianSkillBase = m_dbMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(this.m_BaseCardId);
                this.m_descId = m_TuJianSkillBase.desc;
            }
            Panel_CardInfo.GetComponent<CardInfoMgr>().F_SetBaseCardInfo(m_BaseCardId, m_cardLv, m_cardExp);
        }

        // General styles get one close-button and panel position. Every other style, including
        // tuJianSkill, gets the other.
        if (m_infoStyle == EM_InfoStyle.human || m_infoStyle == EM_InfoStyle.human1)
        {
            btn_close.transform.localPosition = new Vector3(281, 439, -5);
            Panel_CardInfo.transform.localPosition = new Vector3(0, 0, -1);
        }
        else
        {
            btn_close.transform.localPosition = new Vector3(284, 384, -5);
            Panel_CardInfo.transform.localPosition = new Vector3(5, -51, -1);
        }
    }

    /// <summary>
    /// Chooses the background atlas and sprite by style. Only the non-general layout also places
    /// both buttons at y -238 and moves the description label lower.
    /// </summary>
    private void showBackImg()
    {
        if (m_infoStyle == EM_InfoStyle.human || m_infoStyle == EM_InfoStyle.human1)
        {
            img_backGround.GetComponent<UIFilledSprite>().atlas = pre_backHumanImg.GetComponent<UIAtlas>();
            img_backGround.GetComponent<UIFilledSprite>().spriteName = "UI_ShenJiang_07_bg";

            lab_desc.transform.localPosition = new Vector3(-223, -35, -1);
        }
        else
        {
            img_backGround.GetComponent<UIFilledSprite>().atlas = pre_backEquImg.GetComponent<UIAtlas>();
            img_backGround.GetComponent<UIFilledSprite>().spriteName = "Ui_Shenjiang_10_01";

            btn_left.transform.localPosition = new Vector3(-130, -238, -10);
            btn_right.transform.localPosition = new Vector3(130, -238, -10);
            lab_desc.transform.localPosition = new Vector3(-216, -89, -1);
        }

        // If setInfoStyle matched no kind, m_descId still holds the previous card's id and that
        // text is shown.
        lab_desc.GetComponent<UILabel>().text = m_dbMgr.F_GetStrById(m_descId);

        // NGUI's MakePixelPerfect resizes the sprite to the newly assigned sprite's native size,
        // which is why it runs after the atlas and sprite swap.
        img_backGround.GetComponent<UIFilledSprite>().MakePixelPerfect();
    }

    /// <summary>
    /// Maps the scene, and in two scenes also the style, to a button pair. Every listed scene sets
    /// the right button to guan1bi4. A scene not listed here keeps both styles from the previous
    /// call.
    /// </summary>
    private void showBtn()
    {
        if (m_callScence == EM_SHOWINFO.cardInfo)                                                                    //将领详细界面会调用此接口
        {
            if (m_infoStyle == EM_InfoStyle.props)
            {
                m_leftStyle = EM_LeftBtnStyle.shi3yong4;
                m_RightStyle = EM_RightBtnStyle.guan1bi4;
            }
            else if (m_infoStyle == EM_InfoStyle.human1)
            {
                m_leftStyle = EM_LeftBtnStyle.geng1huan4;
                m_RightStyle = EM_RightBtnStyle.guan1bi4;
            }
            else
            {
                m_leftStyle = EM_LeftBtnStyle.qiang2hua4;
                m_RightStyle = EM_RightBtnStyle.guan1bi4;
            }
        }
        else if (m_callScence == EM_SHOWINFO.listInfo)                                                          //列表界面会调用此接口
        {
            m_leftStyle = EM_LeftBtnStyle.notBtn;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.selMainCard)                                                            //调用直接强化，是将领
        {
            m_leftStyle = EM_LeftBtnStyle.notBtn;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.selUseCard_hum)                                                         //列表或者是阵法调用更换将领命令，会调用此接口
        {
            m_leftStyle = EM_LeftBtnStyle.notBtn;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.selUseCard_equ)                                                        //列表或者单纯点击装备，会调用此接口
        {            
            m_leftStyle = EM_LeftBtnStyle.notBtn;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.selUseCard_props)                                                        //点击道具界面是调用此接口
        {
            m_leftStyle = EM_LeftBtnStyle.notBtn;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.selUseCard_DuoBao)                                                      //夺宝使用道具界面调用此接口，左侧有夺宝按钮
        {
            m_leftStyle = EM_LeftBtnStyle.duo2bao2;
            m_RightStyle = EM_RightBtnStyle.guan1bi4;
        }
        else if (m_callScence == EM_SHOWINFO.tuJianInfo)                                                             //点击图鉴调用此接口
        {
            //显示方式为技能的时候  只有关闭按钮
            if (m_infoStyle == EM_InfoStyle.tuJianSkill)
            {
                m_leftStyle = EM_LeftBtnStyle.notBtn;
                m_RightStyle = EM_RightBtnStyle.guan1bi4;
            }
            else
            {
                // Atlas general with 3, 4 or 5 stars: one step button each, with 5 split by
                // m_isSuperCard.
                if (m_tuJianCardStart == 3)
                {
                    m_leftStyle = EM_LeftBtnStyle.ren2jie2;
                }
                else if (m_tuJianCardStart == 4)
                {
                    m_leftStyle = EM_LeftBtnStyle.di4jie2;
                }
                else if (m_tuJianCardStart == 5)
                {
                    if (m_isSuperCard)
                    {
                        m_leftStyle = EM_LeftBtnStyle.yuan2jiang4;
                    }
                    else
                    {
                        m_leftStyle = EM_LeftBtnStyle.tian1jie2;
                    }
                }
                    
                m_RightStyle = EM_RightBtnStyle.guan1bi4;
            }                        
        }

        // Styles are applied to the labels and sprites before the layout check below, which reads
        // the same two fields.
        F_SetLeftButtonStatus(m_leftStyle);
        F_SetRightButtonStatus(m_RightStyle);

        // With only a close button, the left button is pushed to x -10000 and the right one is
        // centered at x 0, keeping their y and z.
        if (m_leftStyle == EM_LeftBtnStyle.notBtn && m_RightStyle == EM_RightBtnStyle.guan1bi4)//按钮隐藏的处理
        {
            btn_left.transform.localPosition = new Vector3(-10000, btn_left.transform.localPosition.y, btn_left.transform.localPosition.z);
            btn_right.transform.localPosition = new Vector3(0, btn_right.transform.localPosition.y, btn_right.transform.localPosition.z);  
        }
    }

    /// <summary>
    /// Builds the skill text in one of three ways. An atlas general shows descriptions from config.
    /// An owned general shows skill names, each coloured by equipment and team checks. Every other
    /// style hides the label.
    /// </summary>
    private void showLabInfo()//计算显示技能的标签
    {
        m_skillInfoStr = string.Empty;
        if (m_callScence == EM_SHOWINFO.tuJianInfo && m_infoStyle != EM_InfoStyle.tuJianSkill)                  //界面=图鉴，样式！=图鉴技能
        {
            // The atlas path reads the general config by m_BaseCardId, so it expects that id to be
            // a general.
            GeneralConfigDB.generalBase tmpGeneralCfgItem = m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(m_BaseCardId);
            m_tuJianCardStart = tmpGeneralCfgItem.start;
            // Above 2 stars the next card in the same group is looked up. A -1 from that lookup
            // falls back to the group's first card.
            if (m_tuJianCardStart > 2)
            {
                int tmpGroupID = tmpGeneralCfgItem.groupId;
                m_TuJianNextCardId = m_dbMgr.m_CardDB.F_TuJianGetNextGrpCard(tmpGroupID, this.m_BaseCardId);
                if (m_TuJianNextCardId == -1)
                {
                    m_TuJianNextCardId = m_dbMgr.m_CardDB.F_TuJianGetFirstGrpCard(tmpGroupID);
                }
                if (m_tuJianCardStart == 5)
                {
                    m_isSuperCard = m_dbMgr.m_CardDB.F_IsSuper5StartCard(tmpGroupID, this.m_BaseCardId);
                }
                else
                {
                    m_isSuperCard = false;
                }
            }
            else
            {
                // At 2 stars or fewer there is no next card, and m_isSuperCard keeps its previous
                // value.
                m_TuJianNextCardId = -1;
            }

            lab_skill.GetComponent<UILabel>().enabled = true;

            // Each non-zero skill slot adds a description line, and lookups returning null are
            // skipped. Only skill_1 is added without a leading "\n". Example: if skill_1 is 0 and
            // skill_2 is found, the text starts with a newline.
            if (tmpGeneralCfgItem.skill_1 != 0)
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpGeneralCfgItem.skill_1);
                if (skillShowData != null)
                {
                    m_skillInfoStr = string.Empty + m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);
                }
            }
            if (tmpGeneralCfgItem.skill_2 != 0)
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpGeneralCfgItem.skill_2);
                if (skillShowData != null)
                {
                    m_skillInfoStr = m_skillInfoStr + "\n" + m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);
                }
            }
            if (tmpGeneralCfgItem.skill_3 != 0)
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpGeneralCfgItem.skill_3);
                if (skillShowData != null)
                {
                    m_skillInfoStr = m_skillInfoStr + "\n" + m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);
                }
            }
            if (tmpGeneralCfgItem.skill_4 != 0)
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpGeneralCfgItem.skill_4);
                if (skillShowData != null)
                {
                    m_skillInfoStr = m_skillInfoStr + "\n" + m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);
                }
            }
            if (tmpGeneralCfgItem.skill_5 != 0)
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(tmpGeneralCfgItem.skill_5);
                if (skillShowData != null)
                {
                    m_skillInfoStr = m_skillInfoStr + "\n" + m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);
                }
            }
        }
        else if (m_infoStyle == EM_InfoStyle.human || m_infoStyle == EM_InfoStyle.human1)                       //现在的界面是将领
        {
            lab_skill.GetComponent<UILabel>().enabled = true;
            // The record comes from m_hasId and is dereferenced without a check, so this path
            // needs an owned general.
            CardDB.HasHumanCard tmpHumanCardItem = m_dbMgr.m_CardDB.F_GetCardDetailDataForID(m_hasId);

            GeneralConfigDB.generalBase humanConfig = tmpHumanCardItem.baseInfo;

            // int.Parse of the default "-1" gives -1, which the next test treats as no rebirth
            // skill.
            int ReSkillID = int.Parse(n_RebirthSkillID);                //转生技能

            string ReSkillName = string.Empty;                          //转生技能的名字

            // When the general has a rebirth skill, its description string and id are stored on
            // tmpHumanCardItem so the rebirth block below can show and check it.
            if (ReSkillID != -1 && ReSkillID != 0)                      //那种有转生技能的将领
            {
                SkillConfigDB.SkillData skillShowData = m_dbMgr.m_ConfigDB.m_skillConfig.F_GetSkillData(ReSkillID);
                ReSkillName = m_dbMgr.F_GetStrById(skillShowData.m_strDescriptionID);

                tmpHumanCardItem.ReSkillName = ReSkillName;
                tmpHumanCardItem.ReincarSkill = ReSkillID;
            }


            // Finds the card's formation slot by scanning keys 1 to Count, which assumes the keys
            // are consecutive from 1. The last match wins. Example: three cards keyed 1, 2 and 3,
            // with the GID at key 2, give slot 2.
            int nFormationIndex = 0;   //前阵的位置初始化，从1-15，0就代表不在阵法里面
            for (int i = 0; i < m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic().Count; i++)
            {  
                FormationNetDataType.FormationCardData tmpCardItem = m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic()[i + 1];

                if (long.Parse(tmpCardItem.n_CardGID) == m_CardGID)
                {
                    nFormationIndex = i + 1;
                }
            }

            //装备技能集合
            ArrayList arrEquSkillID = new ArrayList();//技能集合

            // The slot's four item ids are collected in the order weapon, armor, mount, treasure.
            // If the slot has no item group, which includes slot 0, four 0 entries are used
            // instead.
            if (m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(nFormationIndex))//当卡牌的位置在id里面的时候
            {
                FormationNetDataType.FormationItemGroupData equItemGroupData = m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic()[nFormationIndex];
                arrEquSkillID.Add(equItemGroupData.n_WeaponData.n_ItemID);//武器ID  字符串  0或者-1代表无这个装备
                arrEquSkillID.Add(equItemGroupData.n_WearingData.n_ItemID);//防具ID
                arrEquSkillID.Add(equItemGroupData.n_MountData.n_ItemID);//坐骑ID
                arrEquSkillID.Add(equItemGroupData.n_TreasureData.n_ItemID);//宝物ID
            }
            else//但卡牌不在id里面的时候，全部的装备ID都为0
            {
                for (int i = 0; i < 4; i++)
                {
                    arrEquSkillID.Add(0);
                }
            }

            //装备技能集合
            if (m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic().Count > 0)
            {
                // Collects the group id of every formation card, again through keys 1 to Count.
                // F_CheckDifferentCardTeam uses this list below.
                ArrayList tmpArrGroupID = new ArrayList();
                for (int i = 0; i < m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic().Count; i++)
                {
                    FormationNetDataType.FormationCardData tmpCardItemData = m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic()[i + 1];
                    GeneralConfigDB.generalBase tmpGeneralBaseData = m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(tmpCardItemData.n_CardID));
                    tmpArrGroupID.Add(tmpGeneralBaseData.groupId);
                }

                string showStr = string.Empty;

                // A named skill is wrapped in NGUI colour markup "[000000]...[-]" when both
                // F_CheckItem, given the slot's four item ids, and F_CheckDifferentCardTeam, given
                // the group ids and isUse, return false. Otherwise it uses the label's own colour.
                // Only the first skill has no leading newline.
                if (!tmpHumanCardItem.skill1Name.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(humanConfig.skill_1, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(humanConfig.skill_1, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "[000000]" + tmpHumanCardItem.skill1Name + "[-]";
                    }
                    else
                    {
                        showStr = showStr + tmpHumanCardItem.skill1Name;
                    }
                }
                if (!tmpHumanCardItem.skill2Name.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(humanConfig.skill_2, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(humanConfig.skill_2, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "\n" + "[000000]" + tmpHumanCardItem.skill2Name + "[-]";
                    }
                    else
                    {
                        showStr = showStr + "\n" + tmpHumanCardItem.skill2Name;
                    }
                }
                if (!tmpHumanCardItem.skill3Name.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(humanConfig.skill_3, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(humanConfig.skill_3, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "\n" + "[000000]" + tmpHumanCardItem.skill3Name + "[-]";
                    }
                    else
                    {
                        showStr = showStr + "\n" + tmpHumanCardItem.skill3Name;
                    }
                }
                if (!tmpHumanCardItem.skill4Name.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(humanConfig.skill_4, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(humanConfig.skill_4, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "\n" + "[000000]" + tmpHumanCardItem.skill4Name + "[-]";
                    }
                    else
                    {
                        showStr = showStr + "\n" + tmpHumanCardItem.skill4Name;
                    }
                }
                if (!tmpHumanCardItem.skill5Name.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(humanConfig.skill_5, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(humanConfig.skill_5, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "\n" + "[000000]" + tmpHumanCardItem.skill5Name + "[-]";
                    }
                    else
                    {
                        showStr = showStr + "\n" + tmpHumanCardItem.skill5Name;
                    }
                }

                //转生技能
                if (!tmpHumanCardItem.ReSkillName.Equals(string.Empty))
                {
                    if (!m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckItem(tmpHumanCardItem.ReincarSkill, arrEquSkillID) &&
                        !m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(tmpHumanCardItem.ReincarSkill, tmpArrGroupID, tmpHumanCardItem.isUse))
                    {
                        showStr = showStr + "\n" + "[000000]" + tmpHumanCardItem.ReSkillName + "[-]";
                    }
                    else
                    {
                        showStr = showStr + "\n" + tmpHumanCardItem.ReSkillName;
                    }
                }

                m_skillInfoStr = showStr;
            }
        }
        else
        {
            // Other styles disable the label; its text is still set below to the empty string.
            lab_skill.GetComponent<UILabel>().enabled = false;
        }

        lab_skill.GetComponent<UILabel>().text = m_skillInfoStr;
    }

    //关闭按钮的事件
    void OnClick_Close()
    {
        m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);  //m_eventMgr为事件管理的一个变量
    }

    //左侧按键触发事件
    void OnClick_Left()
    {
        // Acts on the left style chosen by the last showBtn. Every style except the four atlas
        // steps ends by reporting OK below.
        switch (m_leftStyle)
        {
            case EM_LeftBtnStyle.qiang2hua4://强化的时候来的
                {
                    // Strengthen needs an owned instance. It writes three PlayerPrefs keys,
                    // reports OK, sets the bag checkbox and switches the stats view. It then
                    // returns so the generic OK at the end is not sent a second time.
                    if (this.m_hasId != -1)
                    {
                        PlayerPrefs.SetInt("isQiangHua", 1);
                        PlayerPrefs.SetString("UseCardId", this.m_hasId.ToString());
                        PlayerPrefs.SetString("UseMutliCardId", "-1");

                        m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);  //m_eventMgr为事件管理的一个变量
                        m_dbMgr.m_BagDB.F_SetCheckBoxStatus(true);

                        m_dbMgr.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
                        return;
                    }
                    else
                    {
                        // Without an instance id only a log line is written, and the generic OK at
                        // the end still closes the popup.
                        Debug.Log("not hasID");
                    }

                    break;
                }
            // Use has no action of its own; only the final OK is reported.
            case EM_LeftBtnStyle.shi3yong4://道具
                {
                    break;
                }
            // Swap: picks the card at m_ClickBtnIndex from the list type currently shown. If the
            // type matches none of the five cases, both ids stay "0".
            case EM_LeftBtnStyle.geng1huan4:// 更换武将或装备
                {
                    string postString = "0";
                    string tmpNumberStr = "0";
                    string tmpCardIDStr = "0";

                    switch (n_CreateListCellManager.F_GetCreateListType())

                    {
                        case CreateListCellManager.CreateListType.MonsterListType:
                            {
                                CardDB.HasHumanCard tmpHumCard = m_dbMgr.m_CardDB.F_GetHumCardByIndex(m_ClickBtnIndex, n_CreateListCellManager.F_GetSearchSQLText());
                                tmpNumberStr = tmpHumCard.baseInfo.id.ToString();
                                tmpCardIDStr = tmpHumCard.id.ToString();
                                break;
                            }
                        case CreateListCellManager.CreateListType.WeaponListType:
                            {
                                CardDB.HasEquCard tmpEquCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.WuQi, n_CreateListCellManager.F_GetSearchSQLText());
                                tmpNumberStr = tmpEquCard.baseInfo.id.ToString();
                                tmpCardIDStr = tmpEquCard.id.ToString();
                                break;
                            }
                        case CreateListCellManager.CreateListType.ArmorListType:
                            {
                                CardDB.HasEquCard tmpEquCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.FangJu, n_CreateListCellManager.F_GetSearchSQLText());
                                tmpNumberStr = tmpEquCard.baseInfo.id.ToString();
                                tmpCardIDStr = tmpEquCard.id.ToString();
                                break;
                            }
                        case CreateListCellManager.CreateListType.MountsListType:
                            {
                                CardDB.HasEquCard tmpEquCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.ZuoQi, n_CreateListCellManager.F_GetSearchSQLText());
                                tmpNumberStr = tmpEquCard.baseInfo.id.ToString();
                                tmpCardIDStr = tmpEquCard.id.ToString();
                                break;
                            }
                        case CreateListCellManager.CreateListType.TreatureListType:
                            {
                                CardDB.HasEquCard tmpEquCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.FaBao,n_CreateListCellManager.F_GetSearchSQLText());
                                tmpNumberStr = tmpEquCard.baseInfo.id.ToString();
                                tmpCardIDStr = tmpEquCard.id.ToString();
                                break;
                            }
                    }

                    // The slot number is the pressed button index plus 1. Example: button index 2,
                    // instance id 10001 and base id 1004 give "&cbit=3&gid=10001&cnumber=1004".
                    postString = "&cbit=" + (n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1)
                    + "&gid=" + tmpCardIDStr + "&cnumber=" + tmpNumberStr;


                    m_dbMgr.m_FormationDB.F_SetPostValue(postString);
                    // Generals must pass F_CheckCardLimit with the base id and the current
                    // formation before the request is sent. Equipment is always sent. When the
                    // check fails, no request goes out but OK is still reported below.
                    if (n_CreateListCellManager.F_GetCreateListType() == CreateListCellManager.CreateListType.MonsterListType)
                    {
                        if (m_dbMgr.m_ConfigDB.m_skillConfig.F_CheckCardLimit(int.Parse(tmpNumberStr), m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic(), 0))
                        {
                            ChangeBtnFunction();
                        }
                    }
                    else
                    {
                        ChangeBtnFunction();
                    }
                }
                break;
            case EM_LeftBtnStyle.ren2jie2://现在在人阶，点击从这个界面进入
            case EM_LeftBtnStyle.di4jie2://现在在地阶
            case EM_LeftBtnStyle.tian1jie2://现在在天阶
            case EM_LeftBtnStyle.yuan2jiang4://现在在现将或天尊将
                {
                    // Reopens this popup on the next card using the 4-field form. Example: next id
                    // 1005 gives "1005,1,0,8", which means base id 1005, level 1, experience 0 and
                    // scene 8.
                    string showString = this.m_TuJianNextCardId + ",1" + ",0," + 8;
                    this.F_SetShowInfo(showString);
                }
                break;
        }
        // The four atlas steps are excluded so the popup stays open on the card just loaded.
        if (m_leftStyle != EM_LeftBtnStyle.ren2jie2 && m_leftStyle != EM_LeftBtnStyle.di4jie2 &&
            m_leftStyle != EM_LeftBtnStyle.tian1jie2 && m_leftStyle != EM_LeftBtnStyle.yuan2jiang4)
        {
            m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
        }
    }

    //右侧按钮触发时间
    void OnClick_Right()
    {
        switch (m_RightStyle)
        {
            case EM_RightBtnStyle.geng1huan4:
                {
                    break;
                }
            case EM_RightBtnStyle.guan1bi4:
                {
                    m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
                    break;
                }
        }
    }

    /// <summary>
    /// Picks CardUpdate for the general list and ItemUpdate for equipment lists, with
    /// F_GetChangeCardData as the callback. It reports OK and shows the tips box at once, without
    /// waiting for the async reply.
    /// </summary>
    private void ChangeBtnFunction() //更换的回调函数
    {
        CustomDelegate.AppDelegate tmpCallBack = new CustomDelegate.AppDelegate(F_GetChangeCardData);

        if (n_CreateListCellManager.F_GetCreateListType() == CreateListCellManager.CreateListType.MonsterListType)
        {
            m_dbMgr.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.CardUpdate, tmpCallBack); //更换将领命令
        }
        else
        {
            m_dbMgr.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate, tmpCallBack);//更换装备命令
        }
        m_eventMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
        m_eventMgr.F_ShowAlert(n_TipsBoxPrefab, string.Empty);
    }

    /// <summary>
    /// Does anything only when the formation update result is the string "1"; any other result
    /// leaves all data unchanged.
    /// </summary>
    private void F_GetChangeCardData()
    {
        if (m_dbMgr.m_FormationDB.F_GetOnFormationUpdateResult().Equals("1"))
        {
            if (n_AppDelegate == null)
            {
                n_AppDelegate = new CustomDelegate.AppDelegate(F_CanChangeUI);
            }
            // The main UI refreshes the formation and then calls F_CanChangeUI through the cached
            // delegate.
            n_MainUIManager.F_UpdateFormationData(n_AppDelegate);  //更换完之后的UI变换

            if (n_CreateListCellManager.F_GetCreateListType() == CreateListCellManager.CreateListType.MonsterListType)//给前阵的更换的UI处理
            {
                // The chosen list card is fetched again by the same index and search text, so the
                // list must not have changed since the click.
                CardDB.HasHumanCard tmpHumCard = m_dbMgr.m_CardDB.F_GetHumCardByIndex(m_ClickBtnIndex, n_CreateListCellManager.F_GetSearchSQLText());
                // If the chosen general was not already in use, the card at the pressed slot has
                // its stored record rewritten with its own level and experience plus the fixed
                // values 0, -1 and false, and its battle data is reset. Only then is the chosen
                // card marked in use.
                if (!tmpHumCard.isUse)
                {
                    FormationNetDataType.FormationCardData tmpCard =
                    m_dbMgr.m_FormationDB.F_GetOnFormationCardDataDic()[n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1];

                    int cardBaseId = int.Parse(tmpCard.n_CardID);
                    long cardGid = long.Parse(tmpCard.n_CardGID);

                    CardDB.HasHumanCard humanCard = m_dbMgr.m_CardDB.F_GetHumCardById(cardGid);
                    int cardLevel = humanCard.level;
                    int cardExp = humanCard.Exp;

                    m_dbMgr.m_CardDB.F_UpdateCardInPlayer(cardGid, cardBaseId, cardLevel, cardExp, 0, -1, false);

                    m_dbMgr.m_CardDB.ResetHumanBattle(cardGid);
                    tmpHumCard.isUse = true;
                }
            }
            else//给装备的更新的UI处理
            {
                // Equipment changes are applied only when the pressed slot has an item group.
                if (m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1))
                {
                    FormationNetDataType.FormationItemGroupData
                    tmpCardItemInfo = m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic()[n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1];

                    int id = 0;
                    long tmpEquGID = 0;

                    int cardLevel = 0;
                    int cardExp = 0;

                    switch (n_CreateListCellManager.F_GetCreateListType())
                    {
                        // Each case reads the slot's id and GID for its own equipment kind and
                        // copies level and experience from the stored card, leaving 0 when no card
                        // is found. The record is rewritten only when that card exists, and the
                        // chosen list item is always marked in use.
                        case CreateListCellManager.CreateListType.WeaponListType:
                            {
                                id = int.Parse(tmpCardItemInfo.n_WeaponData.n_ItemID);
                                tmpEquGID = long.Parse(tmpCardItemInfo.n_WeaponData.n_ItemGID);
                                CardDB.HasEquCard tmpEquCardItem = m_dbMgr.m_CardDB.F_GetEquCardById(tmpEquGID);
                                if (tmpEquCardItem != null)
                                {
                                    cardLevel = tmpEquCardItem.level;
                                    cardExp = tmpEquCardItem.Exp;
                                }
                                CardDB.HasEquCard tmpHumCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.WuQi, n_CreateListCellManager.F_GetSearchSQLText());
                                if (tmpEquCardItem != null)
                                {
                                    m_dbMgr.m_CardDB.F_UpdateCardInPlayer(tmpEquGID, id, cardLevel, cardExp, 0, -1, false);
                                }
                                tmpHumCard.isUse = true;

                            }
                            break;
                        case CreateListCellManager.CreateListType.ArmorListType:
                            {
                                id = int.Parse(tmpCardItemInfo.n_WearingData.n_ItemID);
                                tmpEquGID = long.Parse(tmpCardItemInfo.n_WearingData.n_ItemGID);
                                CardDB.HasEquCard tmpEquCardItem = m_dbMgr.m_CardDB.F_GetEquCardById(tmpEquGID);
                                if (tmpEquCardItem != null)
                                {
                                    cardLevel = tmpEquCardItem.level;
                                    cardExp = tmpEquCardItem.Exp;
                                }
                                CardDB.HasEquCard tmpHumCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.FangJu, n_CreateListCellManager.F_GetSearchSQLText());
                                if (tmpEquCardItem != null)
                                {
                                    m_dbMgr.m_CardDB.F_UpdateCardInPlayer(tmpEquGID, id, cardLevel, cardExp, 0, -1, false);
                                }
                                tmpHumCard.isUse = true;
                            }
                            break;
                        case CreateListCellManager.CreateListType.MountsListType:
                            {
                                id = int.Parse(tmpCardItemInfo.n_MountData.n_ItemID);
                                tmpEquGID = long.Parse(tmpCardItemInfo.n_MountData.n_ItemGID);
                                CardDB.HasEquCard tmpEquCardItem = m_dbMgr.m_CardDB.F_GetEquCardById(tmpEquGID);
                                if (tmpEquCardItem != null)
                                {
                                    cardLevel = tmpEquCardItem.level;
                                    cardExp = tmpEquCardItem.Exp;
                                }
                                CardDB.HasEquCard tmpHumCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.ZuoQi, n_CreateListCellManager.F_GetSearchSQLText());
                                if (tmpEquCardItem != null)
                                {
                                    m_dbMgr.m_CardDB.F_UpdateCardInPlayer(tmpEquGID, id, cardLevel, cardExp, 0, -1, false);
                                }
                                tmpHumCard.isUse = true;
                            }
                            break;
                        case CreateListCellManager.CreateListType.TreatureListType:
                            {
                                id = int.Parse(tmpCardItemInfo.n_TreasureData.n_ItemID);
                                tmpEquGID = long.Parse(tmpCardItemInfo.n_TreasureData.n_ItemGID);
                                CardDB.HasEquCard tmpEquCardItem = m_dbMgr.m_CardDB.F_GetEquCardById(tmpEquGID);
                                if (tmpEquCardItem != null)
                                {
                                    cardLevel = tmpEquCardItem.level;
                                    cardExp = tmpEquCardItem.Exp;
                                }
                                CardDB.HasEquCard tmpHumCard = m_dbMgr.m_CardDB.F_GetEquCardByIndex(m_ClickBtnIndex, EM_ZBStyle.FaBao, n_CreateListCellManager.F_GetSearchSQLText());
                                if (tmpEquCardItem != null)
                                {
                                    m_dbMgr.m_CardDB.F_UpdateCardInPlayer(tmpEquGID, id, cardLevel, cardExp, 0, -1, false);
                                }
                                tmpHumCard.isUse = true;
                            }
                            break;
                    }
                    // The same group object goes back under the same key. Remove must come first,
                    // because Dictionary.Add throws ArgumentException when the key is still
                    // present.
                    m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1);
                    m_dbMgr.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, tmpCardItemInfo);
                }
            }
        }
    }

    /// <summary>
    /// Callback from the main UI formation refresh; it sets the list UI's change-scene flag.
    /// </summary>
    private void F_CanChangeUI()
    {
        n_ListUIManager.F_SetChangeScene(true);
    }

    /// <summary>
    /// Clears every left label, then either deactivates the button for notBtn or sets the first
    /// UISprite in its hierarchy and enables one label. Strengthen, loot and the four atlas steps
    /// use "P_OrangeBtnBG" with one label colour. Use and swap use "P_PurpleBtnBG" with another.
    /// </summary>
    private void F_SetLeftButtonStatus(EM_LeftBtnStyle nLeftButtonStatus)
    {
        n_L_Lable_qianghua.enabled = false;
        n_L_Lable_shiyong.enabled = false;
        n_L_Lable_duobao.enabled = false;
        n_L_Lable_genghuan.enabled = false;
        n_L_Lable_dijieyulan.enabled = false;
        n_L_Lable_renjieyulan.enabled = false;
        n_L_Lable_tianjieyulan.enabled = false;
        n_L_Lable_yuanjiangjieyulan.enabled = false;

        switch (nLeftButtonStatus)
        {
            case EM_LeftBtnStyle.notBtn:
                btn_left.SetActive(false);
                break;
            case EM_LeftBtnStyle.qiang2hua4:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_qianghua.enabled = true;
                n_L_Lable_qianghua.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
            case EM_LeftBtnStyle.shi3yong4:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_PurpleBtnBG";
                n_L_Lable_shiyong.enabled = true;
                n_L_Lable_shiyong.color = new Color(0.12156863f, 0.21176471f, 0.34509805f, 1);
                break;
            case EM_LeftBtnStyle.duo2bao2:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_duobao.enabled = true;
                n_L_Lable_duobao.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
            case EM_LeftBtnStyle.geng1huan4:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_PurpleBtnBG";
                n_L_Lable_genghuan.enabled = true;
                n_L_Lable_genghuan.color = new Color(0.12156863f, 0.21176471f, 0.34509805f, 1);
                break;
            case EM_LeftBtnStyle.ren2jie2:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_renjieyulan.enabled = true;
                n_L_Lable_renjieyulan.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
            case EM_LeftBtnStyle.di4jie2:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_dijieyulan.enabled = true;
                n_L_Lable_dijieyulan.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
            case EM_LeftBtnStyle.tian1jie2:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_tianjieyulan.enabled = true;
                n_L_Lable_tianjieyulan.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
            case EM_LeftBtnStyle.yuan2jiang4:
                btn_left.GetComponentInChildren<UISprite>().spriteName = "P_OrangeBtnBG";
                n_L_Lable_yuanjiangjieyulan.enabled = true;
                n_L_Lable_yuanjiangjieyulan.color = new Color(0.72156864f, 0.36470588f, 0, 1);
                break;
        }

    }

    /// <summary>
    /// Both right styles use "P_PurpleBtnBG" and the same label colour. They differ only in which
    /// of the two labels is enabled.
    /// </summary>
    private void F_SetRightButtonStatus(EM_RightBtnStyle nRightButtonStatus)
    {
        n_R_Lable_guanbi.enabled = false;
        n_R_Lable_genghuan.enabled = false;

        switch (nRightButtonStatus)
        {
            case EM_RightBtnStyle.geng1huan4:
                btn_right.GetComponentInChildren<UISprite>().spriteName = "P_PurpleBtnBG";
                n_R_Lable_genghuan.enabled = true;
                n_R_Lable_genghuan.color = new Color(0.12156863f, 0.21176471f, 0.34509805f, 1);
                break;
            case EM_RightBtnStyle.guan1bi4:
                btn_right.GetComponentInChildren<UISprite>().spriteName = "P_PurpleBtnBG";
                n_R_Lable_guanbi.enabled = true;
                n_R_Lable_guanbi.color = new Color(0.12156863f, 0.21176471f, 0.34509805f, 1);
                break;
        }
    }
}
