/*
 * Runs the home screen's prompt logic. On Start it looks up the shared DBManager, AlertMgr and
 * DelegateMgr components by tag, refreshes the beginner-wizard prompt and refreshes stage monster
 * level and count from the player level. Each frame, when the delegate manager reports task state
 * info, it reads the current wizard prompt and makes the task button flash only for the
 * task-complete prompt. It also consumes a one-shot flag on the player's countdown manager to
 * re-run the wizard prompt update.
 */
using UnityEngine;

public class HomeView : MonoBehaviour 
{
	private GameObject m_DBManager;					//dbmanager
	public GameObject n_LoginRewardPrefab;			//登入奖励UI
	private DBManager  	 	script_DBManager;
	private AlertMgr        script_AlertMgr;
	private DelegateMgr 	script_DelegateMgr;		//有新消息显示脚本
	public GameObject BtnTaskMgr;					//任务按钮对象,用于外围发光显示

	// Use this for initialization
	void Start () 
	{
		// Must run first: the next two calls dereference script_DBManager, which is only assigned
		// here.
		Find_DBManager();
		script_DBManager.m_MsgDB.F_UpdateNewWizard();	//更新新手指引提示
		
		//刷新小关卡怪物等级及数量
		script_DBManager.m_XianFuDB.F_RefreshMonstTopNumByPlayerLv();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Skips frames until the database and its player data exist.
		if( script_DBManager == null || script_DBManager.m_PlayerDB == null )
			return;
		
		if(script_DelegateMgr.F_Get_IsTask_StateInfo())
		{
			MessageDB.EM_WizardPrompts PromptsType = script_DBManager.m_MsgDB.F_GetNewWizardStyle();
			
			// With no prompt, the task button keeps whatever flashing state it already has.
			if( PromptsType == MessageDB.EM_WizardPrompts.NoneWizard )
				return;
			
			// openNewCell maps to 2, completeTask to 1 and pointCoolDown to 3; any other prompt
			// type leaves 0.
			int ShowType = 0;
			//显示步骤，1是完成任务，2是开启功能，3是关卡冷却
			switch( PromptsType )
			{
			case MessageDB.EM_WizardPrompts.openNewCell: ShowType = 2; break;
			case MessageDB.EM_WizardPrompts.completeTask:
				ShowType = 1;
				break;
			case MessageDB.EM_WizardPrompts.pointCoolDown: ShowType = 3; break;
			}
			
			string ShowMsg = ShowType.ToString()+",1";
			// Only completeTask (1) turns flashing on; pointCoolDown gives 3, so flashing is
			// turned off.
			if( ShowType == 1  && BtnTaskMgr != null )
			{
				BtnTaskMgr.GetComponent<BtnTaskMgr>().F_setFlashing( true );
			}
			else if( BtnTaskMgr != null)
			{
				BtnTaskMgr.GetComponent<BtnTaskMgr>().F_setFlashing( false );
			}
		}
		
		//判断是否显示限赋小关卡提示
		if( script_DBManager.m_PlayerDB.CD_countdownMgr.Is_ShowXianFuTip )
		{
			// The flag is cleared before the update, so each time it is raised triggers exactly
			// one refresh.
			script_DBManager.m_PlayerDB.CD_countdownMgr.Is_ShowXianFuTip = false;
			script_DBManager.m_MsgDB.F_UpdateNewWizard();
		}
	}
	
	void OnDestroy()
	{
	}
	
	void Find_DBManager()
	{
		// Each lookup runs only while its field is still null, so repeated calls reuse the cached
		// components.
		if( m_DBManager == null )
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
			script_DBManager = m_DBManager.GetComponent<DBManager>();
		}
		
		if( script_AlertMgr == null )
		{
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		if( script_DelegateMgr == null )
		{
			script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
}
