/*
 * Fills the pre-fight comparison screen for the player and an opponent. Start caches the DBManager
 * object and the FightingAllViewCtrl on Anim_Fighting, then writes the summary labels and both
 * leader icons. F_getCompStrength, called separately, fills the detailed panels and twenty general
 * slots per side. Player values come from DBManager data, while the opponent summary values in
 * getBasicInfo come from FightingAllViewCtrl by index.
 */
using UnityEngine;

public class FightingView : MonoBehaviour {
	/// <summary>
	/// 角色的级别
	/// </summary>
	public GameObject lab_PlayerLv;
	/// <summary>
	/// 角色攻击范围
	/// </summary>
	public GameObject lab_PlayerAtkRange;
	/// <summary>
	/// 角色上阵将领数量
	/// </summary>
	public GameObject lab_PlayerBattleGnlCount;
	/// <summary>
	/// 对手级别
	/// </summary>
	public GameObject lab_OpponentLv;
	/// <summary>
	/// 对手防御范围
	/// </summary>
	public GameObject lab_OpponentDefRange;
	/// <summary>
	/// 对手上阵将领数量
	/// </summary>
	public GameObject lab_OpponentBattleGnlCount;


	//玩家信息面板
	public GameObject lab_PlayerNickName;
	/// <summary>
	/// These comparison-panel labels are filled only by F_getCompStrength, not by Start.
	/// </summary>
	public GameObject lab_PlayerLv_pro;
	public GameObject lab_PlayerAllAtk;
	public GameObject lab_PlayerBasicAtk;
	//对手信息面板
	public GameObject lab_OpponentNickName;
	public GameObject lab_OpponentLv_pro;
	public GameObject lab_OpponentAllDef;
	public GameObject lab_OpponentBasicDef;

	public GameObject Player_Icon;
	public GameObject Opponent_Icon;

	/// <summary>
	/// This holds the tagged GameObject rather than the component, so each use calls
	/// GetComponent&lt;DBManager&gt; again.
	/// </summary>
	private GameObject m_DBManager = null;

	/// <summary>
	/// Each array is expected to hold at least 20 objects with a CompStrength_Fight component,
	/// because both loops index slots 0 to 19.
	/// </summary>
	public GameObject[] CompGnl_Player;
	public GameObject[] CompGnl_Opponent;

	public GameObject Anim_Fighting;
	FightingAllViewCtrl script_FightingAllViewCtrl;
	// Use this for initialization
	void Start () {
		// This must run first, because getBasicInfo and initPic read both cached references.
		Find_DBManager ();
		getBasicInfo ();
		initPic ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 获取基本信息，设置label
	/// </summary>
	private void getBasicInfo()
	{
		//玩家的基本信息
		//玩家级别
		lab_PlayerLv.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_PlayerDB.F_getPlayerLv().ToString();
		//玩家攻击随机范围
		//最小攻击值既为自己的综合攻击最小值
		//最大攻击值既为对方的综合防御最大值
		lab_PlayerAtkRange.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_PlayerDB.F_getAllAtkMin().ToString() + " - " + m_DBManager.GetComponent<DBManager> ().m_PlayerDB.F_getAllDefMax().ToString();
		//玩家上阵将领数量
		lab_PlayerBattleGnlCount.GetComponent<UILabel> ().text =
			1 + " / " + 20;
				
		//对手的基本信息
		//1.对手级别
		lab_OpponentLv.GetComponent<UILabel> ().text = 
			script_FightingAllViewCtrl.F_getPlayerUIInfo (0).ToString ();
		//2 对方防守的随机范围
		//最小既为为对手的综合防御的最小值
		//最大既为对方
		lab_OpponentDefRange.GetComponent<UILabel> ().text = 
			script_FightingAllViewCtrl.F_getPlayerUIInfo ( 1).ToString() + " - " + 
				script_FightingAllViewCtrl.F_getPlayerUIInfo(2).ToString();
		// Index 3 of F_getPlayerUIInfo feeds the opponent's general count, shown against 20, the
		// slot count F_getCompStrength loops over. Indices 0 to 2 above feed the level and the two
		// ends of the defence range.
		lab_OpponentBattleGnlCount.GetComponent<UILabel> ().text =
			script_FightingAllViewCtrl.F_getPlayerUIInfo(3) + " / " + 20;
	}

	/*
	 * 更新对比面板信息
	 */ 
	public void F_getCompStrength()
	{
		//玩家信息面板
		lab_PlayerNickName.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getPlayer_NickName();
		// Unlike the summary labels, both panels read from m_FightingDB, including the opponent's
		// values.
		lab_PlayerLv_pro.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getPlayer_Level ().ToString ();
		lab_PlayerAllAtk.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getPlayer_AllAtk ().ToString ();
		lab_PlayerBasicAtk.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getPlayer_BasicAtk ().ToString ();
		//对手信息面板
		lab_OpponentNickName.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getOpponent_NickName ();
		lab_OpponentLv_pro.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getOpponent_Level ().ToString ();
		lab_OpponentAllDef.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getOpponent_AllDef ().ToString ();
		lab_OpponentBasicDef.GetComponent<UILabel> ().text = 
			m_DBManager.GetComponent<DBManager> ().m_FightingDB.F_getOpponent_BasicDef ().ToString ();



		//头像信息
		int count = 0;
		// count decides how many slots show a general. For example, count 3 fills slots 0 to 2
		// with data and calls F_Init(false, 0, 0, 0, 0) on slots 3 to 19.
		count = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_Count(FightingDB.OppType.Player);

		// A count above 20 is cut off, so only the first 20 generals are shown.
		for(int i=0;i<20;i++)
		{
			int PicId = 0;
			int Restraint = 0;
			int BeRestraint = 0;
			int AttOrDef = 0;

			if(i<count)
			{
				PicId = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_PicId(FightingDB.OppType.Player,i);
				Restraint = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_Restraint(FightingDB.OppType.Player,i);
				BeRestraint = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_BeRestraint(FightingDB.OppType.Player,i);
				AttOrDef = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_AttOrDef(FightingDB.OppType.Player,i);
				CompGnl_Player[i].GetComponent<CompStrength_Fight>().F_Init(true,PicId,Restraint,BeRestraint,AttOrDef);
			}
			else
			{
				CompGnl_Player[i].GetComponent<CompStrength_Fight>().F_Init(false,0,0,0,0);
			}
		}

		//头像信息
		count = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_Count(FightingDB.OppType.Opponent);
		
		// The opponent side is filled the same way, with count re-read for OppType.Opponent.
		for(int i=0;i<20;i++)
		{
			int PicId = 0;
			int Restraint = 0;
			int BeRestraint = 0;
			int AttOrDef = 0;
			
			if(i<count)
			{
				PicId = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_PicId(FightingDB.OppType.Opponent,i);
				Restraint = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_Restraint(FightingDB.OppType.Opponent,i);
				BeRestraint = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_BeRestraint(FightingDB.OppType.Opponent,i);
				AttOrDef = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_AttOrDef(FightingDB.OppType.Opponent,i);
				CompGnl_Opponent[i].GetComponent<CompStrength_Fight>().F_Init(true,PicId,Restraint,BeRestraint,AttOrDef);
			}
			else
			{
				CompGnl_Opponent[i].GetComponent<CompStrength_Fight>().F_Init(false,0,0,0,0);
			}
		}


	}

	
	/// <summary>
	/// Finds the Datebase Manager.
	/// </summary>
	private void Find_DBManager() 
	{
		// Each lookup happens only once; later calls keep the cached references.
		if (m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		if (script_FightingAllViewCtrl == null)
		{
			script_FightingAllViewCtrl = Anim_Fighting.GetComponent<FightingAllViewCtrl>();
		}
	}
	/// <summary>
	/// The player's leader picture comes from the general config, using slot 0's PicId from the
	/// fighting data. The opponent's leader id comes from FightingAllViewCtrl and can be a general
	/// card or an equipment card, each with its own config.
	/// </summary>
	void initPic()
	{
		int PicId = 0;
		string picId = string.Empty;
		//主将的图标
		PicId = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_PicId(FightingDB.OppType.Player, 0);
		picId = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(PicId).pic;
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(Player_Icon.gameObject, picId,
		                                                           AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite,false,false);
		
		//对手主将
		PicId = script_FightingAllViewCtrl.F_getOpponentGnlCardId(0);
		
		// The id is tested as a general card before it is tested as an equipment card. A null
		// config entry only logs a warning with the id.
		if (m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(PicId))
		{
			GeneralConfigDB.generalBase generalBaseData;
			
			//得到英雄配置
			generalBaseData = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(PicId);
			if (generalBaseData != null)
			{
				picId = generalBaseData.pic;
			}
			else
			{
				Debug.LogWarning("没有拿到图片信息01" + PicId);
			}
		}
		else if (m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(PicId))
		{
			WeaponConfigDB.EquBase eqData;
			eqData = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(PicId);
			if (eqData != null)
			{
				picId = eqData.pic;
			}
			else
			{
				Debug.LogWarning("没有拿到图片信息02" + PicId);
			}
		}
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(Opponent_Icon.gameObject, picId,
		                                                           AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite,false,false);
	}
}
