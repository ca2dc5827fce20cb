/*
 * Runs the power-up fight part of the beginner guide. Start sets the enemy background and asks the
 * bag DB for a card list. An outside caller then drives F_SetGameGuideStep, where only steps Five,
 * Twelve, Thirteen and Seventeen do any work. Five shows the formation's first card, derives boss
 * values from the player's total attack and plays the fight alert. Twelve picks the first bag card
 * as material and writes the power-up summary, Thirteen sends the power-up and lowers the
 * displayed cash, and Seventeen replays the fight with Five's values. These steps share
 * tmpCardData, tmpCardData_SC and the boss fields, so Five must run before Twelve and Seventeen,
 * and Twelve before Thirteen.
 */
using UnityEngine;

public class TrueData_FirstPowerUpFightMgr : BeginnerGuideDataType
{
	public GameObject enemy;
	public GameObject n_FightAnimation ;
	public GameObject Card_Img;
	public GameObject Card_Name;
	public GameObject Label_Atk;
	public GameObject Label_Def;
	
	//要吃几张牌
	public UILabel Lab_UpdateInfo;
	/// <summary>
	/// Its integer text is read and lowered by 30 in step Thirteen.
	/// </summary>
	public UILabel Lab_PlayerCash;
	
    private DBManager n_DBManager;
    private AtlasManager n_AtlasManager;
    private AlertMgr n_AlertMgr;
	
	/// <summary>
	/// Set in step Five to the player's total attack min and max plus 5, and reused in step
	/// Seventeen.
	/// </summary>
	private int boss_Def_Min;
	private int boss_Def_Max;
	
	// 升级的星符
	private CardDB.HasHumanCard tmpCardData_SC;
	//主战士的信息
	private FormationNetDataType.FormationCardData tmpCardData;
	
	#region 系统函数
	// Use this for initialization
	void Start () 
	{
        Find_DbB();
		
		//set the background picture
        n_AtlasManager.F_ChangeCardAtlas(enemy , "JS_0041.png" ,
            AtlasManager.ImageType.Background , AtlasManager.SpriteType.FilledSprite , false , false);
		
		// No callback is passed; the reply only fills the bag DB, which step Twelve reads later.
		n_DBManager.m_BagDB.F_SendNetRequest(
					Bag_TabButtonManager.TabButtonType.Card, 
							"&star=1,2,3,4,5&order=2&type=2&field=1&index=1", null);
	}
	
    private void Find_DbB()
    {
        if(n_AtlasManager == null)
        {
            n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertMgr == null)
        {
            n_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>(); 
        }
    }
	#endregion
	#region 接口 
    /// <summary>
    /// Every call first logs the step. Only Five, Twelve, Thirteen and Seventeen act; the other
    /// cases just break.
    /// </summary>
    public void F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep nStep)
{       UnityEngine.Debug.LogError("xxx = " + nStep);
        switch(nStep)
        {
            case BeginnerGuideDataType.BeginnerGuideStep.One:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Two:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Three:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Four:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Five:
				n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PowerUpFight, -1);
				
				// The card ID string is parsed to int for the config lookup and to long for the
				// card DB lookup.
				tmpCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1];
				
                string pictureInfo = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById( int.Parse(tmpCardData.n_CardID ) ).pic;
	
        		n_AtlasManager.F_ChangeCardAtlas(Card_Img, pictureInfo, 
            		AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
	
				// Attack and defence ranges come from the card DB's detail entry for this card ID,
				// formatted as "min - max".
				string strATKInfo = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(tmpCardData.n_CardID)).end_minAtk.ToString() + " - " + 
					n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(tmpCardData.n_CardID)).end_maxAtk.ToString();

				Label_Atk.GetComponent<UILabel>().text = strATKInfo;
				
				strATKInfo = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(tmpCardData.n_CardID)).end_minDef.ToString() + " - " + 
					n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(tmpCardData.n_CardID)).end_maxDef.ToString();
				Label_Def.GetComponent<UILabel>().text = strATKInfo;
				Card_Name.GetComponent<UILabel>().text = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(tmpCardData.n_CardID )).name);
				
				// Example: a total attack of 300–360 gives boss values 305 and 365.
				boss_Def_Min = n_DBManager.m_PlayerDB.F_getAllAtkMin()+5;
				
									  
                boss_Def_Max = n_DBManager.m_PlayerDB.F_getAllAtkMax()+5;
				
				// Starts with 0 (step Seventeen sends 1), followed by the two boss values and
				// fixed trailing fields. No target object or method is passed.
				string strInfo = "0," + boss_Def_Min.ToString() + "," + boss_Def_Max.ToString() + ",1, 0, 60140";
				n_AlertMgr.F_ShowAlert(n_FightAnimation, strInfo, null, string.Empty, string.Empty);
				
				//向服务器告知可以领取了
				n_DBManager.m_StoryObstacleDB.UpdateKillMonstToServer(5, 1, null);
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Six:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Seven:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Eight:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Nine:
				break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Ten:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Eleven:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Twelve:
				// Expects the bag list loaded in Start to hold a HasHumanCard at index 0;
				// otherwise the index or the cast throws.
				tmpCardData_SC = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[0];
				
				//打开的时候设置吃几张牌
				NeedExp();				
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Thirteen:
				//星符强化
				//主战士
				FormationNetDataType.FormationCardData cardInfo2 = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1];

				// The main card is read again from formation key 1, and the material's id is
				// passed as the second argument, with "0" and no callback.
				n_DBManager.m_CardDB.F_SendPowerUpCardRequest(cardInfo2.n_CardGID, tmpCardData_SC.id.ToString(), "0", null);
				
				//扣除金额
				Debug.LogError("::::::   " +  Lab_PlayerCash.text);
				// int.Parse throws if the label text is not an integer.
				int nowPlayCash = int.Parse( Lab_PlayerCash.text);
				Debug.LogError("::::::   " +  nowPlayCash);
				// A fixed cost of 30 is taken off locally and floored at 0: "100" becomes 70, "25"
				// becomes 0. No server reply is awaited.
				nowPlayCash -= 30;
				
				Debug.LogError("::::::   " +  nowPlayCash);
				if(nowPlayCash<0){
					nowPlayCash = 0;
				}
				Debug.LogError("::::::   " +  nowPlayCash);
				
				Lab_PlayerCash.text = nowPlayCash.ToString();
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Fourteen:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Fifteen:
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Sixteen:
				break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Seventeen:
				//再次FIGHT
				string strInfo_quhuang = "1," + boss_Def_Min.ToString() + "," + boss_Def_Max.ToString() + ",1, 0, 60140";
				
				n_AlertMgr.F_ShowAlert(n_FightAnimation, strInfo_quhuang, null, string.Empty, string.Empty);
                break;
				
            case BeginnerGuideDataType.BeginnerGuideStep.Eighteen:
                break;

            case BeginnerGuideDataType.BeginnerGuideStep.Nineteen:
                break;
        };				
}	
	#endregion
	
	#region 私有函数
	
	/// <summary>
	/// 牌的增加经验
	/// </summary>
	/// <returns>The add exp.</returns>
	/// <param name="cardInfo">Card info.</param>
	private string CostCardAddExp(CardDB.HasHumanCard cardInfo)
	{
		// Returns the experience range "min-max" that feeding cardInfo gives. Both ends start from
		// the star's min and max give-exp in the game config.
		int mincardExp = 0;
		int maxcardExp = 0;
		float tmpCardExp = 0;
		string retCardExp = string.Empty;
		
		int mainCardStart = 0;
		int hasCardlv = 0;
		int tmpHasCardLvExp = 0;
		float flagFloat = 0;
		
		mainCardStart = cardInfo.baseInfo.start;
		hasCardlv = cardInfo.level;
		tmpHasCardLvExp = cardInfo.Exp;
		flagFloat = IsSpecialSkill(cardInfo);
		
		//卡牌吸收的经验 = 消耗卡牌的（消耗卡牌的当前总经验  + 【吸收星级对应的基础经验值】） x 被吸收卡牌等级配置系数
		mincardExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMinExp(mainCardStart);
		maxcardExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMaxExp(mainCardStart);
		
		// The shared part is (total exp for the card's level + its current Exp) × 0.6. Example:
		// level total 200 and Exp 50 give 250 × 0.6 = 150.
		tmpCardExp = (float)((n_DBManager.m_ConfigDB.m_GameConfig.F_GetAllCardLvExp(hasCardlv) + 
				         						tmpHasCardLvExp)*0.6);
		
		//当被吸收的卡牌的主动技能为“炖煮”的情况，卡牌的额外吸收经验＝【被吸收卡牌（消耗卡牌的当前总经验 + 【吸收星级对应的基础经验值】）x被吸收卡牌等级配置系数】 x 主动技能参数
		if(flagFloat > 0){
			tmpCardExp *= flagFloat;
		}
		
		// Casting to int drops the fraction. With star exp 100 and 150 and a shared part of 150,
		// the result is "250-300".
		mincardExp  += (int)tmpCardExp;
		maxcardExp += (int)tmpCardExp;
		
		retCardExp = mincardExp.ToString() + "-" + maxcardExp.ToString();
		return retCardExp;
	}
		
		
		
	
	/// <summary>
	/// 需要消耗的金钱
	/// </summary>
	/// <returns>The card need gold.</returns>
	/// <param name="mainCardStart">Main card start.</param>
	private string CostCardNeedGold(int mainCardStart)
	{
		//客户端使用对应配置表中的品阶对应数据
		string retCardNeedGold = string.Empty;
		// The cost comes straight from the game config for the given star and is returned as text.
		retCardNeedGold = n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartQHCost(mainCardStart).ToString();
		
		return retCardNeedGold;
	}
	#endregion

	/// <summary>
	/// Checks skill_1 through skill_5 in order, skipping -1 IDs and skills the config does not
	/// return, and gives back the value of the first one whose effect type is
	/// PowerUpMaterialEffectType. If none match it returns -1, which CostCardAddExp treats like 0:
	/// no factor.
	/// </summary>
	private float IsSpecialSkill(CardDB.HasHumanCard HumCard)
	{
		SkillConfigDB.SkillData tmpSkillInfo = null;
		if(HumCard.baseInfo.skill_1 != -1)
		{
			tmpSkillInfo = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_1);
			if(tmpSkillInfo != null)
			{
				if(tmpSkillInfo.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType)
				{
					return tmpSkillInfo.m_strValue;
				}
			}
		}
		if(HumCard.baseInfo.skill_2 != -1)
		{
			tmpSkillInfo = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_2);
			if(tmpSkillInfo != null)
			{
				if(tmpSkillInfo.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType)
				{
					return tmpSkillInfo.m_strValue;
				}
			}
		}
		if(HumCard.baseInfo.skill_3 != -1)
		{
			tmpSkillInfo = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_3);
			if(tmpSkillInfo != null)
			{
				if(tmpSkillInfo.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType)
				{
					return tmpSkillInfo.m_strValue;
				}
			}
		}
		if(HumCard.baseInfo.skill_4 != -1)
		{
			tmpSkillInfo = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_4);
			if(tmpSkillInfo != null)
			{
				if(tmpSkillInfo.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType)
				{
					return tmpSkillInfo.m_strValue;
				}
			}
		}
		if(HumCard.baseInfo.skill_5 != -1)
		{
			tmpSkillInfo = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_5);
			if(tmpSkillInfo != null)
			{
				if(tmpSkillInfo.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType)
				{
					return tmpSkillInfo.m_strValue;
				}
			}
		}
		
		
		return -1f;
	}
	
	#region 新手引导UI流程
	private void NeedExp()
	{
		// Reads the main card's detail through tmpCardData, which step Five must have set.
		CardDB.HasHumanCard cardInfo = n_DBManager.m_CardDB.F_GetCardDetailDataForID( long.Parse( tmpCardData.n_CardID ) );
		int starNum = -1;
		int needExpNum = -1;
		int haveExpNum = -1;
		
		int playLv = -1;
		
		starNum = cardInfo.baseInfo.start;
		needExpNum = cardInfo.NeedExp;
		haveExpNum = cardInfo.Exp;
		playLv = cardInfo.level;
			
		// The card counts as capped when its level is at least star × 10. A 3-star card at level
		// 30 shows only text 35; at level 29 it shows the full summary.
		if((starNum*10)<=playLv)
		{
			Lab_UpdateInfo.text = n_DBManager.F_GetStrById(35);
		}
		else
		{
			//1需要升级 ： 1次
			string pepoleinfo = n_DBManager.F_GetStrById(31);
			// Each line fills one placeholder in a config text: a fixed 1, the missing exp
			// (NeedExp − Exp, e.g. 500 − 320 = 180), the material's exp range, and the gold cost
			// for the material's star.
			string str_need = string.Format(pepoleinfo, 1);
			str_need += "\n";
			
			//还需提升的经验
			pepoleinfo = n_DBManager.F_GetStrById(32);
			
			str_need += string.Format(pepoleinfo, (needExpNum - haveExpNum));
			str_need += "\n";
	
			//需要吃 3张牌
			pepoleinfo = n_DBManager.F_GetStrById(33);

			str_need += string.Format(pepoleinfo, CostCardAddExp(tmpCardData_SC));
			str_need += "\n";
	
			//消耗30元宝
			pepoleinfo = n_DBManager.F_GetStrById(34);
			
			str_need += string.Format(pepoleinfo, CostCardNeedGold(tmpCardData_SC.baseInfo.start));

			// The gold stored in the bag DB is worked out from the main card's star, parsed back
			// to int.
			n_DBManager.m_BagDB.F_SetPowerUpCardNeedGold(int.Parse(CostCardNeedGold(starNum)));
			Lab_UpdateInfo.text = str_need;
		}
		
	}
	#endregion
}
