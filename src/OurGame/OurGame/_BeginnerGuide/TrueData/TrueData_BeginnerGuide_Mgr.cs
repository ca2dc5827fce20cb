/*
 * Fills the first-chapter guide screen: Init finds the managers, loads the story obstacle config,
 * makes obstacle 1 current and asks the server for its story data and for the player's formation.
 * Start then writes the chapter tab title and name from the current big obstacle. The formation
 * reply only sets ChangeAnim_Obj; the next Update clears it and shows the hero card from the
 * formation entry at [1], its picture through GetPicPathByCardId and its name looked up with the
 * same id.
 */
using UnityEngine;

public class TrueData_BeginnerGuide_Mgr : MonoBehaviour {
	public UILabel ChapterNum;
	public UILabel ChapterName;
	public UILabel DegreeCompletion;
	
	public UIFilledSprite DegreeCompFG;
	
	public GameObject Item01;
	public GameObject Item02;
	
	public UILabel RW_Cash;
	public UILabel RW_Gold;
	public UILabel RW_Exp;
	
	public GameObject AnimShow_ShenJiang;
	public UILabel AnimShow_ShenJiang_Name;
	
	private DBManager script_DBManager;
	private AtlasManager script_AtlasManager;
	private AlertMgr script_AlertMgr;
	private StoryObstacleConfigDB m_StoryObstacleConfigDB;
	
	/// <summary>
	/// Created once and reused, so repeated Init calls pass the same delegate.
	/// </summary>
	private CustomDelegate.AppDelegate n_CustomDelegate;
	
	private bool ChangeAnim_Obj;

	// Use this for initialization
	void Start () {
		Init();
		SetRewardItem();
		SetRewardBasicThing();
		
		ChapterNum.text = m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_TabTitle;
		ChapterName.text = m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_name;
	}

	// Update is called once per frame
	void Update () {
		if (ChangeAnim_Obj) {
			// Cleared first so the card is set up only once per formation reply.
			ChangeAnim_Obj = false;
			
			string AnimShow_HeroCardBID = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic ()[1].n_CardID;
			
			// n_CardID is a string; int.Parse throws if it is not a plain integer.
			string CardPath = GetPicPathByCardId(int.Parse(AnimShow_HeroCardBID));
			
			script_AtlasManager.F_ChangeCardAtlas(AnimShow_ShenJiang, CardPath, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
				
				
			string HeroName = script_DBManager.F_GetStrById(int.Parse(AnimShow_HeroCardBID));
			AnimShow_ShenJiang_Name.text = HeroName;
		}
	}
	
	void Init()
	{
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		
		m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;
		
		m_StoryObstacleConfigDB.F_LoadConfig();
		
		m_StoryObstacleConfigDB.GetAllChildObstacle(1);
		
		m_StoryObstacleConfigDB.F_SetCurrentObstacleId(1);
		
		script_DBManager.m_StoryObstacleDB.GetStoryObstacleInfoForServer(1, null);
		
		if(n_CustomDelegate == null) {
			n_CustomDelegate = new CustomDelegate.AppDelegate(CallBack_GetFormationFromServer);
		}
		script_DBManager.m_FormationDB.F_GetFormationFromServer(n_CustomDelegate);
	}
	
	void CallBack_GetFormationFromServer() {
		ChangeAnim_Obj = true;
	}
	
	private void SetRewardItem()
	{
		if(m_StoryObstacleConfigDB == null)
		{
			return;
		}
		
	}
	
	private void SetRewardBasicThing()
	{
		if(m_StoryObstacleConfigDB == null)
		{
			return;
		}
		
	}
	
	private string GetPicPathByCardId(int nCardId)
	{
		string strPicName = "JS_0020.png";
		// Checks the human, weapon, props and shatter configs in that order and takes the picture
		// of the first that claims the id; an id none of them claims keeps the default name.
		if(script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId)) {
			strPicName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
		}
		else if(script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId)) {
			strPicName = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
		}
		else if(script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId)) {
			strPicName = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
		}
		else if(script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId)) {
			strPicName = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
		}
		
		return strPicName;
	}
}
