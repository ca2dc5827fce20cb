/*
 * Runs the real-data part of the first challenge-level guide: Start resolves the managers by tag,
 * requests the small hurdle list for id 1 and reports the PassLevel guide stage with -1.
 * F_SetGameGuideStep acts only on steps Four and Six; every other step does nothing.
 */
using UnityEngine;

public class TrueData_FirstChallengeLevelGuideMgr : BeginnerGuideDataType {
	private DBManager n_DBManager;
	private AlertMgr m_AlertMgr;
	private NetManager m_NetMgr;
	
	public GameObject n_FightAnim;
	public GameObject LifeFont;
	
	void Start()
	{
		FindDB();
		m_NetMgr.F_SendGameRequest("SMALLHURDLES_LIST&id=" + 1);
		n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PassLevel, -1);
	}
	
	private void FindDB()
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(m_AlertMgr == null)
		{
			m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		
		
		if(m_NetMgr == null)
		{
			m_NetMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
		}
	}

	public void F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep nStep)
	{
		switch (nStep)
		{
		case BeginnerGuideDataType.BeginnerGuideStep.One:

			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Two:
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Three:
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Four:
			// Step Four sends an update request for hurdle id 4.
			string s = "UPDATE_HURDLES&id=" + 4;
			m_NetMgr.F_SendGameRequest(s);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Five:
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Six:
			// Builds a comma-separated string led by the player level, e.g. level 7 gives
			// 7,340,520,1,1,60200, and shows it in an alert built from n_FightAnim.
			string s2 = n_DBManager.m_PlayerDB.F_getPlayerLv() + "," + 340 + "," + 520 + "," 
				+ 1+ "," + 1 + "," + 60200;
			
			m_AlertMgr.F_ShowAlert(n_FightAnim, s2, null,string.Empty,string.Empty);
			// Sets the LifeFont bar's fill amount to 0.66.
			LifeFont.GetComponent<UIFilledSprite>().fillAmount = 0.66f;
			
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
			break;
		}
		
	}
}
