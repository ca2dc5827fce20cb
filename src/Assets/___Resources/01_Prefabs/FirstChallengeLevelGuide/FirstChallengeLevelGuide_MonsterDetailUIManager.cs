/*
 * Fills the monster detail labels once, at Start, from the player and login data. F_InitDataScript
 * must run first, because every other initializer reads n_DBManager.
 */
using UnityEngine;

public class FirstChallengeLevelGuide_MonsterDetailUIManager : MonoBehaviour {

    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;

    public UILabel n_FormationATKCountAll;
    public UILabel n_FormationATKCount;
    public UILabel n_PlayerName;
    public UILabel n_FormationMember;
    public UILabel n_FormationATKPlusPercent;

    private void Start()
    {
        F_InitDataScript();
        F_InitDataFormationATKCountAll();
        F_InitDataFormationATKCount();
        F_InitDataPlayerName();
        F_InitDataFormationMember();
        F_InitDataFormationATKPlusPercent();
    }

    private void F_InitDataScript()
    {
        // The lookups happen only when the fields are still null, so references already set are
        // kept.
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
    }
    /// <summary> 初始化队伍攻击力总合 </summary>
    private void F_InitDataFormationATKCountAll()
    {
        // Shows the team's attack range as min-max; for example, a minimum of 120 and a maximum of
        // 150 gives the text "120-150".
        n_FormationATKCountAll.text = n_DBManager.m_PlayerDB.F_getAllAtkMin().ToString() + '-' + n_DBManager.m_PlayerDB.F_getAllAtkMax().ToString();
    }

    /// <summary> 队伍攻击力总合 </summary>
    private void F_InitDataFormationATKCount()
    {
        // Uses the same min-max text as the total label above.
        n_FormationATKCount.text = n_DBManager.m_PlayerDB.F_getAllAtkMin().ToString() + '-' + n_DBManager.m_PlayerDB.F_getAllAtkMax().ToString();
    }

    /// <summary> 初始化玩家名称 </summary>
    private void F_InitDataPlayerName()
    {
        n_PlayerName.text = n_DBManager.m_LoginDB.F_GetLoginValue().m_strName;
    }

    /// <summary> 初始化队伍名称 </summary>
    private void F_InitDataFormationMember()
    {
        // The member label is left blank.
        n_FormationMember.text = string.Empty;
    }

    /// <summary> 初始化要塞攻击力提升 </summary>
    private void F_InitDataFormationATKPlusPercent()
    {
        // Formats string resource 93 with 0 as its only argument, so a {0} placeholder in that
        // string becomes 0.
        n_FormationATKPlusPercent.text = string.Format(n_DBManager.F_GetStrById(93),0);
    }
}
