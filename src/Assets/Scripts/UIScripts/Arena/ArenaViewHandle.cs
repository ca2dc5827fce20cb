/*
 * Coordinates the arena screen. Show requests data for a ViewType from m_ArenaDB, and the response
 * callback sets a flag that Update consumes to build either the battler or rank list through
 * creater or the reward card through rewardCreater. A static instance set in Awake gives the other
 * arena scripts access to the shared DBManager, status board and creators. Disabling and
 * destroying the object reset arena state for the next visit.
 */
using UnityEngine;

public class ArenaViewHandle : MonoBehaviour {

	private static ArenaViewHandle view;

    public DBManager script_DBManager { get; set; }

	public ArenaPlayerStatusBoard statusBoard;
	public ArenaItemCreater creater;
	public ArenaRewardCreater rewardCreater;

	public Transform battleViewLayer;

	public enum ViewType
	{
		ArenaBattler,
		ArenaRank,
		ArenaReward,
		ArenaCost,
		ArenaRegainTime,
        ArenaChallengeCount,
		ArenaChallengeCheck
	}

	public ViewType type;

	private CustomDelegate.AppDelegate n_AppDelegate;
	bool isRankResponse = false;
	bool isRewardResponse = false;
	
	/// <summary>
	/// Returns null until Awake has run.
	/// </summary>
	public static ArenaViewHandle getInstance()
	{
		return view;
	}
	
	void Awake()
	{
        view = this;
	}

	public void Show(ViewType type)
	{
		if (script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		UnityEngine.Debug.Log("ArenaViewHandle.Say: **** " + type.ToString());
		this.type = type;
		RequestArenaData(type);

        if (creater.itemParent.parent.gameObject.tag == "Untagged")
        {
            creater.itemParent.parent.gameObject.tag = "ClipPanel";
        }

	}

	void Update()
	{
		if (isRankResponse)
		{
			isRankResponse = false;
			// The response callbacks only set flags; the build happens here in Update, and each
			// flag is cleared first so that one response builds once.
			OnCreate();			
		}

		if (isRewardResponse)
		{
			isRewardResponse = false;
			OnRewardCreate();
		}
	}
	
	private void OnCreate()
	{
        creater.Create(type, script_DBManager);
	}
	private void OnRewardCreate()
	{
		rewardCreater.Create();
	}
	
	private void RequestArenaData(ViewType type)
	{
		if (type == ViewType.ArenaBattler || type == ViewType.ArenaRank)
		{
			n_AppDelegate = new CustomDelegate.AppDelegate (OnResponse);
            bool isInArenaTemp = script_DBManager.m_ArenaDB.SendRequestAsync(type, n_AppDelegate, string.Empty);
			// When SendRequestAsync returns false, no callback is awaited, so the list is built at
			// once from the current m_ArenaDB contents.
			if (!isInArenaTemp)
			{
				OnCreate();
			}
		}
		else
		{
			n_AppDelegate = new CustomDelegate.AppDelegate (OnRewardResponse);
			bool isInArenaReward = script_DBManager.m_ArenaDB.SendRequestAsync(type, n_AppDelegate, string.Empty);
			if (!isInArenaReward)
			{
				OnRewardCreate();
			}
		}
	}
	
	private void OnResponse()
	{
		isRankResponse = true;
	}

	private void OnRewardResponse()
	{
		isRewardResponse = true;
	}

	void OnDisable()
	{
		
        if (script_DBManager.m_ArenaDB.payToChallenge == 1)
        {
            script_DBManager.m_ArenaDB.payToChallenge = 0;
            script_DBManager.m_PlayerDB.F_SendPlayerInfoRequest();
		}
	}
	
	void OnDestroy()
	{
        script_DBManager.m_ArenaDB.InitRank();
        statusBoard.regainReset = false;
        script_DBManager.m_ArenaDB.rewardGroup = -1;
	}
}
