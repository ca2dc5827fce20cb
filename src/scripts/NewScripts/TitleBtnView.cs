/*
 * Runs the crusade opponent screen. Refreshing asks FightingDB for an opponent list, and
 * FightingDB sets public flags that Update applies by showing or hiding the list and
 * re-initialising each opponent. Clicking an opponent opens its detail panel. Fighting sends a
 * result request whose callback sets a flag; the next Update builds a parameter string from the
 * result and opens the fight animation alert. A static instance set in Awake gives other scripts
 * access.
 */
using UnityEngine;

//讨伐界面：刷新对手列表，收到数据后显示对手，没有对手时隐藏列表
public class TitleBtnView : MonoBehaviour {

	// 第一个讨伐对手（新手引导改写它的显示）
	public GameObject CursadeOpponent00;
	// 对手列表
	public GameObject ViewContent;
	// 没有对手时的提示
	public GameObject NoneContent;
	// 对手详情（胜率、奖励），点击对手时显示
	public ProInfoOpponent ProInfo;
	// 战斗动画（FightingAllViewCtrl），战斗结果回来后弹出
	public GameObject Anim_Fighting;

	// 收到对手数据：下一帧显示对手列表（由 FightingDB 设置）
	public bool isShowViewContent = false;
	// 没有对手数据：下一帧隐藏对手列表（由 FightingDB 设置）
	public bool isHideViewContent = false;

	private static TitleBtnView instance = null;

	private DBManager script_DBManager;

	// 刷新类型（1：等级相近 2：虚弱目标 3：复仇）
	private int n_RefreshType = 1;

	// 战斗结果已收到：下一帧播放战斗动画
	private bool n_beFightNetFinish = false;

	public static TitleBtnView getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// Only this instance clears the static reference, so a newer instance is kept.
		if ( instance == this )
		{
			instance = null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Flags set by FightingDB and network callbacks are handled here, so the UI changes happen
		// inside Update.
		if ( isShowViewContent )
		{
			isShowViewContent = false;
			F_SetViewContent( true );
		}
		if ( isHideViewContent )
		{
			isHideViewContent = false;
			F_SetViewContent( false );
		}
		if ( n_beFightNetFinish )
		{
			n_beFightNetFinish = false;
			F_ShowFighting();
		}
	}

	// 刷新：重新向服务端请求对手列表
	public void F_clickTheRefresh()
	{
		if ( script_DBManager == null )
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		script_DBManager.m_FightingDB.SendNet_ForCrusadeAndRevege( n_RefreshType );
	}

	// 点击第 N 个对手（新手引导用 SendMessage 调用）：显示该对手的详情
	public void F_clickBtn01_Opponent() { F_clickOpponent( 0 ); }
	public void F_clickBtn02_Opponent() { F_clickOpponent( 1 ); }
	public void F_clickBtn03_Opponent() { F_clickOpponent( 2 ); }
	public void F_clickBtn04_Opponent() { F_clickOpponent( 3 ); }
	public void F_clickBtn05_Opponent() { F_clickOpponent( 4 ); }

	private void F_clickOpponent( int nSeatNum )
	{
		ProInfo.gameObject.SetActive( true );
		// The seat number is set after activation, so the panel is already active when it receives
		// it.
		ProInfo.F_setSeatNum( nSeatNum );
	}

	// 详情里点“战斗”（新手引导用 SendMessage 调用）：向选中的对手发战斗请求
	public void F_clickFight_Pro()
	{
		if ( script_DBManager == null )
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		// The result is reset to 0 before sending, so F_ShowFighting skips the animation unless
		// the reply sets a result.
		script_DBManager.m_FightingDB.F_setResult_WinOrLose( 0 );
		script_DBManager.m_FightingDB.SendNet_ForResultInfo( F_FightNetFinish );
	}

	private void F_FightNetFinish()
	{
		n_beFightNetFinish = true;
	}

	// 播放战斗动画：对手等级,防御下限,防御上限,上阵数,是否胜利,对手上阵卡牌
	private void F_ShowFighting()
	{
		FightingDB fightingDB = script_DBManager.m_FightingDB;
		// Nothing is shown if the result is still 0 or FightingDB flags the hit limit or online
		// state.
		if ( fightingDB.F_getResult_WinOrLose() == 0 || fightingDB.m_IsLimiteHitOpeTopNum || fightingDB.m_IsOnline )
		{
			return;
		}
		// The opponent card count is clamped to 1 to 3, e.g. 5 becomes 3 and 0 becomes 1.
		int count = Mathf.Clamp( fightingDB.F_getShangZhenGnl_Count( FightingDB.OppType.Opponent ), 1, 3 );
		// For example, level 10, defence 100 to 200, 2 cards, a win and pics 7 and 9 give
		// "10,100,200,2,1,7,9". Any result other than 1 is sent as 0.
		string par = fightingDB.F_getOpponent_Level() + "," + fightingDB.F_getOpponent_DefMin() + "," + fightingDB.F_getOpponent_DefMax() + "," + count
			+ "," + ( fightingDB.F_getResult_WinOrLose() == 1 ? 1 : 0 );
		for ( int i = 0; i < count; i++ )
		{
			par += "," + fightingDB.F_getShangZhenGnl_PicId( FightingDB.OppType.Opponent, i );
		}
		// The detail panel is hidden before the fight alert opens.
		ProInfo.gameObject.SetActive( false );
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert( Anim_Fighting, par );
	}

	private void F_SetViewContent( bool nShow )
	{
		if ( NoneContent != null )
		{
			// The empty-list hint always shows the opposite of the list.
			NoneContent.SetActive( !nShow );
		}
		if ( ViewContent == null )
		{
			return;
		}
		ViewContent.SetActive( nShow );
		if ( nShow )
		{
			// 对手没有数据时会隐藏自己，这里逐个按新数据重新显示
			CursadeOpponent[] opponents = ViewContent.GetComponentsInChildren<CursadeOpponent>( true );
			// The true argument above includes inactive opponents, which must be found before they
			// can be shown again.
			for ( int i = 0; i < opponents.Length; i++ )
			{
				opponents[i].F_OpponentInit();
			}
		}
	}
}
