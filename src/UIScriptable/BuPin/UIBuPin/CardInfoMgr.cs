/*
 * Fills a card-info panel's NGUI widgets for a human card, equipment, prop or shard. Each public
 * setter first finds the object tagged "DBManager". It then sorts the id into a kind by asking the
 * config or DB lookups in a fixed order. It copies level, exp, star count, name, picture, type,
 * attack/defense ranges, hp and job into private fields, builds the attack/defense texts and calls
 * ShowCardInfo. ShowCardInfo and its helpers read only those fields. The fields persist between
 * calls, so if no branch matches, or a branch's lookup returns null, the previous card's values
 * are drawn again.
 */
using UnityEngine;

public class CardInfoMgr : MonoBehaviour {
	/// <summary>
	/// Inspector-assigned objects; the display code fetches UILabel or UIFilledSprite from them
	/// with GetComponent on every redraw, so each must carry the component it is used as.
	/// </summary>
	public GameObject CardName;
	public GameObject CardNameBack;
	public GameObject CardLevel;
	public GameObject CardExp;
	public GameObject CardType;
	public GameObject CardBack;
	public GameObject CardItem;
	public UISprite CardAtkImg;
	public GameObject CardAtk;
	public UISprite CardDefImg;
	public GameObject CardDef;
	public UISprite CardAtkDefBackImg;
	public UISprite CardHpIco;
	public UISprite CardJobIco;
	public UILabel CardHp;
	public UILabel CardJob;
	/// <summary>
	/// Star sprites; restStart disables all five, then StartN is enabled when m_start is greater
	/// than N-1.
	/// </summary>
	public GameObject Start1;
	public GameObject Start2;
	public GameObject Start3;
	public GameObject Start4;
	public GameObject Start5;
	/// <summary>
	/// Background atlases chosen by ShowCardItemBack for m_start 1 to 5 in that order.
	/// </summary>
	public UIAtlas one_back;
	public UIAtlas two_back;
	public UIAtlas sec_back;
	public UIAtlas fou_back;
	public UIAtlas fiv_back;
	/// <summary>
	/// Icon atlases that ShowDescInfo swaps onto CardAtkImg and CardDefImg, depending on the card
	/// kind and the equipment bonus kind.
	/// </summary>
	public UIAtlas Ico_GongJi;
	public UIAtlas Ico_FangYu;
	public UIAtlas Ico_getGold;
	public UIAtlas Ico_getExp;
	public UIAtlas Ico_getFaLi;
	public UIAtlas Ico_getTiLi;

	private string m_nameStr = string.Empty;
	private string m_pic = string.Empty;
	/// <summary>
	/// Texts for the attack and defense labels: "min-max" from two setters, verbatim from the
	/// string overload, and replaced by a bonus line for type 13 and 14 equipment.
	/// </summary>
	private string m_AtkStr = string.Empty;
	private string m_DefStr = string.Empty;

    /// <summary>
    /// Records which branch filled the fields; ShowStartNum hides stars for props and Shatter, and
    /// ShowDescInfo branches on equ and Shatter.
    /// </summary>
    private enum EM_InfoStyle
    {
        human,

        equ,

        props,

        Shatter,
    }

    private EM_InfoStyle m_infoStyle;
    private CardDB.HasHumanCard m_CardInfo;
    /// <summary>
    /// Read by ShowDescInfo whenever m_infoStyle is equ, for growValue, AddValue, AddType and type.
    /// </summary>
    private CardDB.HasEquCard m_equInfo;
    private PropsConfigDB.propsBase m_propsBase;
    private ShatterConfigDB.ShatterBasic m_shatterBase;

	/// <summary>
	/// The long id is narrowed to int by a plain cast.
	/// </summary>
	private int cardID; //卡牌ID

	private int m_lv;
	private int m_exp;
	private int m_needExp;
	/// <summary>
	/// Star count; drives name colour, name backing sprite, stars and background atlas. Props and
	/// shards always get 5.
	/// </summary>
	private int m_start;
	/// <summary>
	/// Type code selecting the type icon: 1-4 and 11-14 come from card config, 100 is set for props
	/// and 101 for shards.
	/// </summary>
	private int m_type;
	private int m_endMaxAtk;
	private int m_endMinAtk;
	private int m_endMaxDef;
	private int m_endMinDef;
	/// <summary>
	/// Zero hp or job hides the matching widgets in ShowDescInfo.
	/// </summary>
	private int m_hp;
	private int m_job;

	// Use this for initialization
	void Start () {
	
	}

	//设置显示信息
	public void F_SetCardInfo(long cardId, int nATKMax = -1, int nATKMin = -1, 
	                        	         int nDEFMax = -1, int nDEFMin = -1, 
	                        	         int nLevel = -1, int nExp = -1)
	{
        // Shows a card the player owns, read from CardDB by id. Each optional argument uses -1 for
        // "not given". The four attack/defense overrides are applied together, keyed on nATKMax
        // alone, so giving nATKMax without the others copies -1 into the remaining fields.
        Debug.Log("---------------------------------设置显示卡牌基础信息，包括攻击力等(nLevel)=" + nLevel);
        // Looked up by tag on every call; the chained GetComponent calls assume the object exists
        // and carries DBManager.
        GameObject DBManager = GameObject.FindGameObjectWithTag("DBManager");
        cardID = (int)cardId;
        // Kinds are tried in order human, equipment, owned prop; this method has no shard branch.
        // For an id that matches none, only the strings are rebuilt from the old ranges and
        // redrawn.
        if (DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId) == true)
        {
            m_CardInfo = DBManager.GetComponent<DBManager>().m_CardDB.F_GetCardDetailDataForID(cardId);

            if (m_CardInfo != null)
            {
                m_infoStyle = EM_InfoStyle.human;
                // A level override also feeds the HP formula below, so HP follows the level shown
                // rather than the stored one.
                m_lv = (nLevel != -1) ? nLevel : m_CardInfo.level;
                Debug.Log("______Current Lev = "+m_lv);
                m_exp = m_CardInfo.Exp;
                m_needExp = m_CardInfo.NeedExp;
                m_start = m_CardInfo.baseInfo.start;
                m_nameStr = m_CardInfo.CardName;
                m_pic = m_CardInfo.baseInfo.pic;
                m_type = m_CardInfo.baseInfo.type;
                // HP grows linearly with level, and the float product is truncated toward zero.
                // Example: Hp 100, Hp_grow 12.5, level 3 gives 100 + (int)25.0 = 125; at level 1
                // only the base Hp remains.
                m_hp = m_CardInfo.baseInfo.Hp + (int)((float)m_CardInfo.baseInfo.Hp_grow * (float)(m_lv - 1));
                m_job = m_CardInfo.baseInfo.Job_type;
                Debug.Log("______Current Hp_grow = "+m_CardInfo.baseInfo.Hp_grow);
                Debug.LogWarning("______Current Hp = " + m_hp);
                if (nATKMax == -1)
                {
                    m_endMaxAtk = m_CardInfo.end_maxAtk;
                    m_endMinAtk = m_CardInfo.end_minAtk;
                    m_endMaxDef = m_CardInfo.end_maxDef;
                    m_endMinDef = m_CardInfo.end_minDef;
                }
                else
                {
                    m_endMaxAtk = nATKMax;
                    m_endMinAtk = nATKMin;
                    m_endMaxDef = nDEFMax;
                    m_endMinDef = nDEFMin;
                }
                // Assigns the same level already chosen above.
                if (nLevel != -1)
                {
                    m_lv = nLevel;
                }
                else
                {
                    m_lv = m_CardInfo.level;
                }
                // Only exp is overridden; m_needExp stays the stored value, so the exp bar shows
                // nExp against the card's own requirement.
                if (nExp != -1)
                {
                    m_exp = nExp;
                }
            }
        }
        else if (DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId) == true)
        {
            m_equInfo = DBManager.GetComponent<DBManager>().m_CardDB.F_GetEquDetailDataForID(cardId);

            if (m_equInfo != null)
            {
                m_infoStyle = EM_InfoStyle.equ;
                m_lv = m_equInfo.level;
                m_exp = m_equInfo.Exp;
                m_needExp = m_equInfo.NeedExp;
                m_start = m_equInfo.baseInfo.start;
                m_nameStr = m_equInfo.CardName;
                m_pic = m_equInfo.baseInfo.pic;
                m_type = m_equInfo.baseInfo.type;
                // Equipment has no HP or job; zeros make ShowDescInfo hide those widgets.
                m_hp = 0;
                m_job = 0;
                m_endMaxAtk = m_equInfo.end_maxAtk;
                m_endMinAtk = m_equInfo.end_minAtk;
                m_endMaxDef = m_equInfo.end_maxDef;
                m_endMinDef = m_equInfo.end_minDef;

                if (nATKMax == -1)
                {
                    m_endMaxAtk = m_equInfo.end_maxAtk;
                    m_endMinAtk = m_equInfo.end_minAtk;
                    m_endMaxDef = m_equInfo.end_maxDef;
                    m_endMinDef = m_equInfo.end_minDef;
                }
                else
                {
                    m_endMaxAtk = nATKMax;
                    m_endMinAtk = nATKMin;
                    m_endMaxDef = nDEFMax;
                    m_endMinDef = nDEFMin;
                }
                if (nLevel != -1)
                {
                    m_lv = nLevel;
                }
                if (nExp != -1)
                {
                    m_exp = nExp;
                }
            }
        }
        else if (DBManager.GetComponent<DBManager>().m_PropsDB.F_IdIsHasProp(cardId) == true)
        {
            // Props are resolved from the owned-props DB here, and the display name is looked up
            // from a string id.
            PropsDB.hasProps tempPropInfo = DBManager.GetComponent<DBManager>().m_PropsDB.F_GetPropInfoById(cardId);
            if (tempPropInfo != null)
            {
                m_infoStyle = EM_InfoStyle.props;
                m_nameStr = DBManager.GetComponent<DBManager>().F_GetStrById(tempPropInfo.propBase.nameId);
                // Props get fixed values: need 100, 5 stars, type 100 and zero ranges. The exp bar
                // therefore shows nExp/100, or empty when no nExp is given.
                m_lv = (nLevel != -1) ? nLevel : 1;
                m_exp = (nExp != -1) ? nExp : 0;
                m_needExp = 100;
                m_endMaxAtk = 0;
                m_endMinAtk = 0;
                m_endMaxDef = 0;
                m_endMinDef = 0;
                m_pic = tempPropInfo.propBase.pic;
                m_start = 5;
                m_type = 100;
                m_hp = 0;
                m_job = 0;
            }
        }
        // Example: min 30 and max 45 give "30-45"; props give "0-0".
        m_AtkStr = m_endMinAtk + "-" + m_endMaxAtk;
        m_DefStr = m_endMinDef + "-" + m_endMaxDef;
        ShowCardInfo();
	}
	
	/// <summary>
	/// Shows a card from static config, not from the player's collection. It builds a fresh card
	/// object, sets the given level and exp, and lets CardDB compute the derived stats. Unlike
	/// F_SetCardInfo, it sets m_infoStyle before checking the lookup result, resolves props from
	/// config and handles shards.
	/// </summary>
	public void F_SetBaseCardInfo(long baseCardId, int cardLv = 1, int cardExp = 0)
    {
		GameObject DBManager = GameObject.FindGameObjectWithTag ("DBManager");

		m_lv = cardLv;
		m_exp = cardExp;
		cardID = (int)baseCardId;

		if (DBManager.GetComponent<DBManager> ().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId (baseCardId) == true) {
            m_infoStyle = EM_InfoStyle.human;

			// Replaces m_CardInfo with a new object. level and Exp are set before CountHumCardInfo
			// runs, and NeedExp, CardName and the end_ ranges are read only after that call.
			m_CardInfo =  new CardDB.HasHumanCard();		
			m_CardInfo.baseInfo = DBManager.GetComponent<DBManager> ().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById (baseCardId);
			
			if(m_CardInfo.baseInfo != null)
			{
				m_CardInfo.level = cardLv;
				m_CardInfo.Exp = cardExp;
				DBManager.GetComponent<DBManager>().m_CardDB.CountHumCardInfo(m_CardInfo);
				
				m_needExp = m_CardInfo.NeedExp;
				m_start = m_CardInfo.baseInfo.start;
				m_nameStr = m_CardInfo.CardName;
				m_pic = m_CardInfo.baseInfo.pic;
				m_type = m_CardInfo.baseInfo.type;
				m_endMaxAtk = m_CardInfo.end_maxAtk;
                m_endMinAtk = m_CardInfo.end_minAtk;
                m_endMaxDef = m_CardInfo.end_maxDef;
                m_endMinDef = m_CardInfo.end_minDef;
                m_hp = m_CardInfo.baseInfo.Hp + (int)((float)m_CardInfo.baseInfo.Hp_grow * (float)(m_CardInfo.level - 1));
                m_job = m_CardInfo.baseInfo.Job_type;
			}
		}
		else if (DBManager.GetComponent<DBManager> ().m_ConfigDB.m_WeaponConfig.F_IsEquCardId (baseCardId) == true) {
            m_infoStyle = EM_InfoStyle.equ;

			// Same pattern for equipment, with CountEquCardInfo run after level and Exp are set.
			m_equInfo =  new CardDB.HasEquCard();
			m_equInfo.baseInfo = DBManager.GetComponent<DBManager> ().m_ConfigDB.m_WeaponConfig.F_GetEquInfoById (baseCardId);
			
			if(m_equInfo.baseInfo != null)
			{
				m_equInfo.level = cardLv;
				m_equInfo.Exp = cardExp;
				DBManager.GetComponent<DBManager>().m_CardDB.CountEquCardInfo(m_equInfo);
				
				m_needExp = m_equInfo.NeedExp;
				m_start = m_equInfo.baseInfo.start;
				m_nameStr = m_equInfo.CardName;
				m_pic = m_equInfo.baseInfo.pic;
				m_type = m_equInfo.baseInfo.type;
                m_endMaxAtk = m_equInfo.end_maxAtk;
                m_endMinAtk = m_equInfo.end_minAtk;
                m_endMaxDef = m_equInfo.end_maxDef;
                m_endMinDef = m_equInfo.end_minDef;
				
				m_hp = 0;
				m_job = 0;
			}
		}
        else if (DBManager.GetComponent<DBManager>().m_ConfigDB.m_PropsConfig.F_IsPropsId(baseCardId))
        {
            m_infoStyle = EM_InfoStyle.props;

            m_propsBase = DBManager.GetComponent<DBManager>().m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(baseCardId);

            if (m_propsBase != null)
            {
                m_needExp = 100;
                m_start = 5;
                m_nameStr = DBManager.GetComponent<DBManager>().F_GetStrById(m_propsBase.nameId);
                m_pic = m_propsBase.pic;
                m_type = 100;
                m_endMaxAtk = 0;
                m_endMinAtk = 0;
                m_endMaxDef = 0;
                m_endMinDef = 0;

                m_hp = 0;
                m_job = 0;
            }
        }else if(DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(baseCardId))
        {
            m_infoStyle = EM_InfoStyle.Shatter;

            m_shatterBase = DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getShatterById(baseCardId);

            if (m_shatterBase != null)
            {
                m_needExp = 100;
                m_start = 5;
                m_nameStr = DBManager.GetComponent<DBManager>().F_GetStrById(m_shatterBase.nShatterNameId);
                m_pic = m_shatterBase.strPicName;
                m_type = 101;
                m_endMaxAtk = 0;
                m_endMinAtk = 0;
                m_endMaxDef = 0;
                m_endMinDef = 0;

                m_hp = 0;
                m_job = 0;
            }

        }
		m_AtkStr = m_endMinAtk + "-" + m_endMaxAtk;
		m_DefStr = m_endMinDef + "-" + m_endMaxDef;
		
		ShowCardInfo ();
	}

	//根据静态卡信息攻防值读取
	public void F_SetBaseCardInfo(long baseCardId, int cardLv, int cardExp, string nCardATK, string nCardDEF)
    {
		// Same lookup and computation as the overload above, but the caller supplies the attack
		// and defense label texts. The computed ranges are still stored, and cardID is left as it
		// was.
		GameObject DBManager = GameObject.FindGameObjectWithTag ("DBManager");
		
		m_lv = cardLv;
		m_exp = cardExp;
		
		if (DBManager.GetComponent<DBManager> ().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId (baseCardId) == true) {
			m_infoStyle = EM_InfoStyle.human;
			
			m_CardInfo = new CardDB.HasHumanCard ();
			m_CardInfo.baseInfo = DBManager.GetComponent<DBManager> ().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById (baseCardId);
			
			if (m_CardInfo.baseInfo != null) {
				m_CardInfo.level = cardLv;
				m_CardInfo.Exp = cardExp;
				DBManager.GetComponent<DBManager> ().m_CardDB.CountHumCardInfo (m_CardInfo);
				
				m_needExp = m_CardInfo.NeedExp;
				m_start = m_CardInfo.baseInfo.start;
				m_nameStr = m_CardInfo.CardName;
				m_pic = m_CardInfo.baseInfo.pic;
				m_type = m_CardInfo.baseInfo.type;
				m_endMaxAtk = m_CardInfo.end_maxAtk;
                m_endMinAtk = m_CardInfo.end_minAtk;
                m_endMaxDef = m_CardInfo.end_maxDef;
                m_endMinDef = m_CardInfo.end_minDef;
                m_hp = m_CardInfo.baseInfo.Hp + (int)((float)m_CardInfo.baseInfo.Hp_grow * (float)(m_CardInfo.level - 1));
                m_job = m_CardInfo.baseInfo.Job_type;
			}
		}
		else if (DBManager.GetComponent<DBManager> ().m_ConfigDB.m_WeaponConfig.F_IsEquCardId (baseCardId) == true) {
			m_infoStyle = EM_InfoStyle.equ;
			
			m_equInfo = new CardDB.HasEquCard ();
			m_equInfo.baseInfo = DBManager.GetComponent<DBManager> ().m_ConfigDB.m_WeaponConfig.F_GetEquInfoById (baseCardId);
			
			if (m_equInfo.baseInfo != null) {
				m_equInfo.level = cardLv;
				m_equInfo.Exp = cardExp;
				DBManager.GetComponent<DBManager> ().m_CardDB.CountEquCardInfo (m_equInfo);
				
				m_needExp = m_equInfo.NeedExp;
				m_start = m_equInfo.baseInfo.start;
				m_nameStr = m_equInfo.CardName;
				m_pic = m_equInfo.baseInfo.pic;
				m_type = m_equInfo.baseInfo.type;
                m_endMaxAtk = m_equInfo.end_maxAtk;
                m_endMinAtk = m_equInfo.end_minAtk;
                m_endMaxDef = m_equInfo.end_maxDef;
                m_endMinDef = m_equInfo.end_minDef;
				
				m_hp = 0;
				m_job = 0;
			}
		}
        else if (DBManager.GetComponent<DBManager>().m_ConfigDB.m_PropsConfig.F_IsPropsId(baseCardId))
        {
            m_infoStyle = EM_InfoStyle.props;

            m_propsBase = DBManager.GetComponent<DBManager>().m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(baseCardId);

            if (m_propsBase != null)
            {
                m_needExp = 100;
                m_start = 5;
                m_nameStr = DBManager.GetComponent<DBManager>().F_GetStrById(m_propsBase.nameId);
                m_pic = m_propsBase.pic;
                m_type = 100;
                m_endMaxAtk = 0;
                m_endMinAtk = 0;
                m_endMaxDef = 0;
                m_endMinDef = 0;

                m_hp = 0;
                m_job = 0;
            }
        }
        else if (DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(baseCardId))
        {
            m_infoStyle = EM_InfoStyle.Shatter;

            m_shatterBase = DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getShatterById(baseCardId);

            if (m_shatterBase != null)
            {
                m_needExp = 100;
                m_start = 5;
                m_nameStr = DBManager.GetComponent<DBManager>().F_GetStrById(m_shatterBase.nShatterNameId);
                m_pic = m_shatterBase.strPicName;
                m_type = 101;
                m_endMaxAtk = 0;
                m_endMinAtk = 0;
                m_endMaxDef = 0;
                m_endMinDef = 0;

                m_hp = 0;
                m_job = 0;
            }
        }
		// Used verbatim, with no "min-max" formatting; type 13 and 14 equipment still overwrites
		// these in ShowDescInfo.
		m_AtkStr = nCardATK;
		m_DefStr = nCardDEF;
		
		ShowCardInfo ();
	}

	//显示卡牌信息
	void ShowCardInfo()
	{
		// Refreshes every widget from the fields. ShowDescInfo runs last because it can overwrite
		// m_AtkStr and m_DefStr and toggles widgets that other steps leave alone.
		CardName.GetComponent<UILabel>().text = m_nameStr;
		// Stars 2, 4 and 5 give a plain black name. Any other value, including 1, 3 and 0, gives
		// white text with a black outline.
		if(m_start == 2 || m_start == 4 || m_start == 5)
		{			
			CardName.GetComponent<UILabel>().color = new Color(0f,0f,0f,1);
			CardName.GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
		}
		else{
			CardName.GetComponent<UILabel>().color = new Color(1f,1f,1f,1);
			CardName.GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
			CardName.GetComponent<UILabel>().effectColor = new Color(0f,0f,0f,1);
		}

		SetNameBackImg();

		CardLevel.GetComponent<UILabel>().text = m_lv.ToString();
		
		SetExpBar();
		
		SetCardTypeImg();
		
		ShowStartNum();
		
		ShowCardItem();
		
		ShowCardItemBack();
		
		ShowDescInfo();
	}
	
	//设置背景图片
	void SetNameBackImg()
	{
		// The sprite name is the prefix plus the star number, so 3 stars give
		// "Ui_ShenJiang_01_kaibian_03".
		string spriteName = "Ui_ShenJiang_01_kaibian_0";
		spriteName += m_start.ToString();
		
		CardNameBack.GetComponent<UIFilledSprite>().spriteName = spriteName;
	}
	
	//显示星级
	void ShowStartNum()
	{
		// All stars are cleared first, so going from 5 stars to 2 leaves only two lit.
		restStart();
		// Props and shards show no stars even though their m_start is 5.
		if (m_infoStyle != EM_InfoStyle.props && m_infoStyle != EM_InfoStyle.Shatter)
        {
            if (m_start > 0)
            {
                Start1.GetComponent<UIFilledSprite>().enabled = true;
            }
            if (m_start > 1)
            {
                Start2.GetComponent<UIFilledSprite>().enabled = true;
            }
            if (m_start > 2)
            {
                Start3.GetComponent<UIFilledSprite>().enabled = true;
            }
            if (m_start > 3)
            {
                Start4.GetComponent<UIFilledSprite>().enabled = true;
            }
            if (m_start > 4)
            {
                Start5.GetComponent<UIFilledSprite>().enabled = true;
            }
        }
	}
	void restStart()
	{
		Start1.GetComponent<UIFilledSprite>().enabled = false;
		Start2.GetComponent<UIFilledSprite>().enabled = false;
		Start3.GetComponent<UIFilledSprite>().enabled = false;
		Start4.GetComponent<UIFilledSprite>().enabled = false;
		Start5.GetComponent<UIFilledSprite>().enabled = false;
	}
	
	//设置经验条
	void SetExpBar()
	{
		// Float division: exp 30 with need 120 fills 0.25. A need of 0 gives Infinity or NaN
		// instead of throwing.
		float fillAmout = (float)m_exp / (float)m_needExp;
	
		CardExp.GetComponent<UIFilledSprite>().fillAmount = fillAmout;
		
	}
	
	//设置卡牌类型图标
	void SetCardTypeImg()
	{
		// Unlisted type codes leave the name empty, so the type sprite is set to "".
		string spriteName = string.Empty;
		
		switch(m_type)
		{
		case 1:
			spriteName = "Ui_ShenJiang_01_ren";
			break;
		case 2:
			spriteName = "Ui_ShenJiang_01_shen";
			break;
		case 3:
			spriteName = "Ui_ShenJiang_01_yao";
			break;
		case 4:
			spriteName = "Ui_ShenJiang_01_fo";
			break;
		case 11:
			spriteName = "Ui_ShenJiang_01_wuqi";
			break;
		case 12:
			spriteName = "Ui_ShenJiang_01_fangju";
			break;
        case 13:
            spriteName = "Ui_ShenJiang_01_zuoqi";
            break;
        case 14:
            spriteName = "Ui_ShenJiang_01_fabao";
            break;
        case 100:
            spriteName = "Ui_ShenJiang_01_daoju";
            break;
        //碎片
        case 101:
            spriteName = "Ui_ShenJiang_01_shuipian";
            break;
		}
		
		CardType.GetComponent<UIFilledSprite>().spriteName = spriteName;
	}
	
	//显示卡牌图片
	void ShowCardItem()
	{
		GameObject DBManager = GameObject.FindGameObjectWithTag ("DBManager");
		// The picture name is resolved through AtlasManager on the same tagged object, which
		// places it on CardItem as a filled sprite.
		DBManager.GetComponent<AtlasManager> ().F_ChangeCardAtlas (CardItem, m_pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite,false, false);
	}
	
	//显示卡牌背景
	void ShowCardItemBack()
	{
		// Star values outside 1 to 5 leave CardBack's current atlas unchanged.
		switch(m_start)
		{
		case 1:
			CardBack.GetComponent<UIFilledSprite>().atlas = one_back;
			break;
		case 2:
			CardBack.GetComponent<UIFilledSprite>().atlas = two_back;
			break;
		case 3:
			CardBack.GetComponent<UIFilledSprite>().atlas = sec_back;
			break;
		case 4:
			CardBack.GetComponent<UIFilledSprite>().atlas = fou_back;
			break;
		case 5:
			CardBack.GetComponent<UIFilledSprite>().atlas = fiv_back;
			break;
		}
	}
	
	//显示卡牌说明
	void ShowDescInfo()
	{
		// Re-enabled on every redraw because a previous shard display may have disabled them.
		CardAtk.GetComponent<UILabel>().enabled = true;
		CardDef.GetComponent<UILabel>().enabled = true;
		CardAtkImg.enabled = true;
		CardAtkDefBackImg.enabled = true;
		// Only equipment takes this branch; human cards, props and shards all go to the else
		// branch.
		if (m_infoStyle == EM_InfoStyle.equ) 
        {
            // Bonus percent = (growValue * (level - 1) + AddValue) * 100, rounded up. Example:
            // growValue 0.25, AddValue 0.5 and level 3 give (0.5 + 0.5) * 100 = 100.
            float addValue = m_equInfo.baseInfo.growValue * (m_lv - 1) + m_equInfo.baseInfo.AddValue;
            addValue *= 100;
            addValue = (float)System.Math.Ceiling(addValue);//参数为double ，传float会隐式转换 如果考虑精度可以自己再调用一个函数返回处理值
            // Types 13 and 14 show one bonus line in the attack slot and blank the defense slot.
            // Cases that set no atlas keep whatever atlas CardAtkImg already has.
            if (m_equInfo.baseInfo.type == 13 || m_equInfo.baseInfo.type == 14)
            {
                switch (m_equInfo.baseInfo.AddType)
                {
                    case EM_EquAddType.addMaxAtk:
                        m_AtkStr = "Max  +" + addValue + "%";
                        break;
                    case EM_EquAddType.addMinAtk:
                        m_AtkStr = "Min  +" + addValue + "%";
                        break;
                    case EM_EquAddType.addMaxDef:
                        m_AtkStr = "Max  +" + addValue + "%";
                        CardAtkImg.atlas = Ico_FangYu;
                        break;
                    case EM_EquAddType.addMinDef:
                        m_AtkStr = "Min  +" + addValue + "%";
                        CardAtkImg.atlas = Ico_FangYu;
                        break;
                    case EM_EquAddType.addExp:
                        m_AtkStr = "+" + addValue + "%";
                        CardAtkImg.atlas = Ico_getExp;
                        break;
                    case EM_EquAddType.addGold:
                        m_AtkStr = "+" + addValue + "%";
                        CardAtkImg.atlas = Ico_getGold;
                        break;
                    case EM_EquAddType.MPResume:
                        m_AtkStr = "+" + addValue + "%";
                        CardAtkImg.atlas = Ico_getFaLi;
                        break;
                    case EM_EquAddType.TiLiResume:
                        m_AtkStr = "+" + addValue + "%";
                        CardAtkImg.atlas = Ico_getTiLi;
                        break;
                    case EM_EquAddType.MaxAtkProbability:
                        m_AtkStr = "+" + addValue + "%";
                        break;
                    case EM_EquAddType.MaxDefProbability:
                        m_AtkStr = "+" + addValue + "%";
                        CardAtkImg.atlas = Ico_FangYu;
                        break;
                }
                // Resizes the icon to the native size of the atlas chosen above.
                CardAtkImg.MakePixelPerfect();
                CardAtk.GetComponent<UILabel>().text = m_AtkStr;

                m_DefStr = string.Empty;
                CardDefImg.enabled = false;
                CardDef.GetComponent<UILabel>().text = m_DefStr;
            }
            else
            {
                CardAtk.GetComponent<UILabel>().text = m_AtkStr;
                CardDef.GetComponent<UILabel>().text = m_DefStr;
                CardAtkImg.enabled = true;
                CardDefImg.enabled = true;
                CardAtkImg.atlas = Ico_GongJi;
                CardDefImg.atlas = Ico_FangYu;
                if (m_infoStyle == EM_InfoStyle.Shatter)
                {
                    CardAtk.GetComponent<UILabel>().enabled = false;
                    CardDef.GetComponent<UILabel>().enabled = false;
                    CardAtkImg.enabled = false;
                    CardDefImg.enabled = false;
                    CardAtkDefBackImg.enabled = false;
                }
            }  

            // Equipment never shows HP or job, and the backing shrinks to height 45.
            CardHpIco.enabled = false;
            CardHp.text = string.Empty;

            CardJobIco.enabled = false;
            CardJob.enabled = false;

            // Only the y scale changes; x is kept and z is forced to 1.
            CardAtkDefBackImg.transform.localScale = new Vector3(CardAtkDefBackImg.transform.localScale.x,
                45f,
                1f);
        }
        else   //英雄牌
        {

            // Human cards, props and shards; props show their "0-0" ranges with the default icons.
            CardAtk.GetComponent<UILabel>().text = m_AtkStr;
            CardDef.GetComponent<UILabel>().text = m_DefStr;
            CardAtkImg.enabled = true;
            CardDefImg.enabled = true;
            CardAtkImg.atlas = Ico_GongJi;
            CardDefImg.atlas = Ico_FangYu;
            CardAtkImg.MakePixelPerfect();
            // Shards hide the whole attack/defense block, including its backing.
            if (m_infoStyle == EM_InfoStyle.Shatter)
            {
                CardAtk.GetComponent<UILabel>().enabled = false;
                CardDef.GetComponent<UILabel>().enabled = false;
                CardAtkImg.enabled = false;
                CardDefImg.enabled = false;
                CardAtkDefBackImg.enabled = false;
            }

            //血量
            CardHp.text = (m_hp > 0) ? m_hp.ToString() : string.Empty;
            CardHpIco.enabled = (m_hp > 0) ? true : false;
            Debug.Log("______Current Hp = "+m_hp);

            //职业
            CardJob.enabled = (m_job > 0) ? true : false;
            CardJobIco.enabled = (m_job > 0) ? true : false;            

            // Job numbers 1 to 5 map to fixed labels. Other values keep the previous text, but the
            // label is disabled when m_job is 0 or less.
            switch (m_job)
            {
                case 1:
                    CardJob.text = "盾战";
                    break;
                case 2:
                    CardJob.text = "刺客";
                    break;
                case 3:
                    CardJob.text = "射手";
                    break;
                case 4:
                    CardJob.text = "药师";
                    break;
                case 5:
                    CardJob.text = "巫师";
                    break;
            }

            // The job icon sprite is named by the job number itself, e.g. job 3 uses sprite "3".
            CardJobIco.spriteName = m_job.ToString();
            CardJobIco.MakePixelPerfect();
             
            // The backing stretches to height 90 only when HP is shown; otherwise it keeps its
            // current scale, so it stays at 45 after an equipment card.
            CardAtkDefBackImg.transform.localScale = (m_hp > 0 ) ? 
                                                     new Vector3(CardAtkDefBackImg.transform.localScale.x,
                                                                    90f,
                                                                    1f)
                                                        :
                                                    CardAtkDefBackImg.transform.localScale;
        }
	}
}
