/*
 * Removes an enemy once n_CollectAll reaches 2, which Update checks every frame. When no boss is
 * present, it adds a kill toward the boss spawn; when that count reaches its threshold, it
 * switches to boss mode and boss music. For a normal enemy, it then frees the enemy's seat,
 * updates beginner-guide kill tracking, and adds one to the experience and gold counters. For a
 * boss, it clears all seats instead. The GameObject is destroyed in both branches.
 */
using UnityEngine;

public class destroyEnemy : MonoBehaviour {

    /// <summary>
    /// Nothing in this class changes this value; Update acts once it is 2 or more.
    /// </summary>
    public int n_CollectAll=0;

    private GameObject Root=null;
    private GameObject SaveDataManager=null;
    private GameObject m_DBManager = null;
    private GameObject m_NetManager = null;
    private GameObject m_eventManager = null;

    private DBManager script_DBManager = null;

    public BeginnerGuide_UIManager n_UIManager = null;
    
    void Start () {
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        m_NetManager = GameObject.FindGameObjectWithTag("NetManager");
    }
    
    void Update () {
        if(n_CollectAll >= 2) 
        {
            Find_DBManager();
            // Global values are strings. Only the exact string "0" adds a kill; a missing key
            // returns the "-1" default and adds nothing.
            if(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere,"-1")=="0") 
            {
               script_DBManager.m_PlayerDB.F_setAddKillEnemyCount_CreatBoss(1);
            }

            if(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode,"-1")=="0") 
            {
                // Example: with BossMode "0", a count of 10 against a constant of 10 sets BossMode
                // to "1", resets the count and starts the boss music. The changed flag then skips
                // this check on later kills.
                if(script_DBManager.m_PlayerDB.F_getKillEnemyCount_CreatBoss() >=  script_DBManager.m_PlayerDB.F_getKillEnemyCount_CreatBoss_Constant())
                {
                    //boss关卡
                    script_DBManager.F_SetGlobalVal(EM_GlobalKey.BossMode,"1");
                    script_DBManager.m_PlayerDB.F_ReSet_KillEnemyCount_CreatBoss();
                    // Needs a GameSoundManager on the NetManager-tagged object found in Start.
                    m_NetManager.GetComponent<GameSoundManager>().F_PlayNewBGMusic(GameSoundManager.EM_BGMusic.BossBG);
                }
            }

            if(gameObject.GetComponent<Enemy_Info>().b_IsBoss == false) 
            {

                SaveDataManager = GameObject.FindGameObjectWithTag("SaveData");          
                // Seats are freed only outside the beginner guide.
                if(!script_DBManager.m_LoginDB.n_beBeginnerGuide)
                {
                    SaveDataManager.GetComponent<RanodmEnemyPos>().setSeatEmpty(gameObject.GetComponent<Enemy_Info>().n_Seat);
                }

                if(n_UIManager != null)
                {
                    n_UIManager.F_SetKillMonsterCount();
                    // The sign flag makes the guide advance to step Nine only once, on exactly the
                    // fifth counted kill.
                    if(n_UIManager.F_GetKillMonsterSignStatus() == false && n_UIManager.F_GetKillMonsterCount () == 5) 
                    {
                        n_UIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Nine);
                        n_UIManager.F_SetKillMonsterSignStatus(true);
                    }
                }

                // Both objects are found by name on every kill, so they must exist in the scene.
                GameObject.Find("Add_ExpNum").GetComponent<Add_ExpNum>().F_SetNum(1);
                GameObject.Find("Add_GoldNum").GetComponent<Add_GoldNum>().F_SetNum(1);
                
                Destroy(gameObject);
            }
            else 
            {
                
                SaveDataManager = GameObject.FindGameObjectWithTag("SaveData");
                // A boss kill frees every seat rather than one, and skips the guide and reward
                // updates.
                SaveDataManager.GetComponent<RanodmEnemyPos>().setAllSeatEmpty();
                Destroy(gameObject);
            }
        }       
    }

    public void destroyTaget(GameObject obj_Taget) 
    {
        Destroy(obj_Taget);
    }

    public void HideTaget(GameObject obj_Taget)
    {
        obj_Taget.SetActiveRecursively(false);
    }

    /// <summary>
    /// True swaps the enemy sprite for the two soul sprites; false restores the enemy and hides
    /// both souls.
    /// </summary>
    public void setEnemyDestroy(bool b_Switch, GameObject sprEnemy, GameObject sprSoul, GameObject sprSoul_Gold)
    {
        if(b_Switch)
        {
            sprEnemy.SetActiveRecursively(false);
            sprSoul.SetActiveRecursively(true);
            sprSoul_Gold.SetActiveRecursively(true);
        }
        else 
        {
            sprEnemy.SetActiveRecursively(true);
            sprSoul.SetActiveRecursively(false);
            sprSoul_Gold.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Fills each cached reference that is still null by a tag lookup, so repeated calls from
    /// Update do no search once all are found.
    /// </summary>
    private void Find_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }

        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }

        if(script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

    }

}
