/*
 * Spawns monsters on a timer in three parts of ten ticks each, then starts a boss round. Start
 * finds the DBManager, Init loads the per-part monster counts and the interval from the current
 * obstacle config, and only then does Update begin counting down.
 */
using UnityEngine;

//------------关卡系统流程管理器
public class New_GuanQiaGameMgr : MonoBehaviour
{
    public MonstListMgr Script_MonstListMgr;                // 怪兽管理器

    private bool Is_BossRound;                              // BOSS关卡标识
    private int Total_Round = 30;                           // 总回合数
    private System.Collections.Generic.List<int> CreateMonsterCount_ByRound;                // 每回合出多少怪兽
    private float CreateMonster_DicTime;
    private float Tmp_CreateMonster_DicTime;

    private int Round_Part;                                  // 回合标识 0当前回合数  ：  正常怪
    /// <summary>
    /// Starts at 10, so each part spawns 10 batches before Round_Part advances.
    /// </summary>
    private int Part_Run_CurCount = 10;                      // 回合标识  出怪兽时数量为0时 -> 出 BOSS
    private DBManager m_DBMgr;
    private bool IsStar_Create;

	// Use this for initialization
	void Start ()
	{
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        Init();
        // Set after Init so Update never reads the count list before it is loaded.
        IsStar_Create = true;
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

	// Update is called once per frame
	void Update ()
	{
        if (IsStar_Create == false)
        {
            return;
        }
        if (Is_BossRound == false)
        {
            Tmp_CreateMonster_DicTime -= Time.deltaTime;
            // The countdown starts at 0, so the first batch spawns on the first frame.
            if (Tmp_CreateMonster_DicTime <= 0)
            {
                Tmp_CreateMonster_DicTime = CreateMonster_DicTime;
                if (Part_Run_CurCount == 0)
                {
                    Part_Run_CurCount = 10;
                    Round_Part++;
                    if (Round_Part >= 3)
                    {
                        Round_Part = 0;
                        // While this flag is true no further ticks run, though this tick still
                        // spawns a part-0 batch below.
                        Is_BossRound = true;
                        Script_MonstListMgr.F_CreateBoss();

                    }
                }
                Part_Run_CurCount--;
                // Round_Part stays within 0 to 2, so the list needs at least three entries.
                int tmp_CreateCount = CreateMonsterCount_ByRound[Round_Part];
                for (int i = 0; i < tmp_CreateCount; i++)
                {
                    Script_MonstListMgr.F_CreateMonster();
                }
            }
        }

    }
    //-------------初始化层信息
    private void Init()
    {
        if (CreateMonsterCount_ByRound == null)
        {
            CreateMonsterCount_ByRound = m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_monstNumListInt;
        }
        // The interval is stored in milliseconds: 1500 becomes 1.5 seconds.
        CreateMonster_DicTime = m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_RefreshMonstInterval / 1000f;
        Test();
    }
    private void Test()
    {
    }

    private void ReSet()
    {

    }

}
