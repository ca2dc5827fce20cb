using UnityEngine;

//讨伐界面：刷新对手列表，收到数据后显示对手，没有对手时隐藏列表
public class TitleBtnView : MonoBehaviour {

	// 第一个讨伐对手（新手引导改写它的显示）
	public GameObject CursadeOpponent00;
	// 对手列表
	public GameObject ViewContent;
	// 没有对手时的提示
	public GameObject NoneContent;

	// 收到对手数据：下一帧显示对手列表（由 FightingDB 设置）
	public bool isShowViewContent = false;
	// 没有对手数据：下一帧隐藏对手列表（由 FightingDB 设置）
	public bool isHideViewContent = false;

	private static TitleBtnView instance = null;

	private DBManager script_DBManager;

	// 刷新类型（1：等级相近 2：虚弱目标 3：复仇）
	private int n_RefreshType = 1;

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
		if ( instance == this )
		{
			instance = null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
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

	private void F_SetViewContent( bool nShow )
	{
		if ( NoneContent != null )
		{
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
			for ( int i = 0; i < opponents.Length; i++ )
			{
				opponents[i].F_OpponentInit();
			}
		}
	}
}
