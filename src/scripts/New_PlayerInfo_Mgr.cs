/*
 * Rolls the player's attack and defense once in Awake from ranges read from the player database,
 * then lets other code read them or lower defense.
 */
using UnityEngine;

//------------玩家属性管理器
public class New_PlayerInfo_Mgr : MonoBehaviour {

    private DBManager m_DBMgr;

    [System.Serializable]
    public struct PlayerInfo
    {
        public int Attact;
        public int Defense;
    }

    private PlayerInfo m_PlayerInfo = new PlayerInfo();

    void Awake()
    {
        m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        Init();
    }
    private void Init()
    {
        int tmp_Max = 0;
        int tmp_Min = 0;
        int tmp_Rand = 0;
        tmp_Max = m_DBMgr.m_PlayerDB.F_getAllAtkMax();
        tmp_Min = m_DBMgr.m_PlayerDB.F_getAllAtkMin();
        // The int overload of Random.Range excludes its upper bound, so the +1 makes max
        // reachable: min 5 and max 8 give 5 to 8.
        tmp_Rand = Random.Range(tmp_Min, tmp_Max + 1);

        m_PlayerInfo.Attact = tmp_Rand;

        tmp_Max = m_DBMgr.m_PlayerDB.F_getAllDefMax();
        tmp_Min = m_DBMgr.m_PlayerDB.F_getAllDefMin();
        tmp_Rand = Random.Range(tmp_Min, tmp_Max + 1);

        m_PlayerInfo.Defense = tmp_Rand;
    }
    //------------获得玩家属性信息
    public PlayerInfo F_getPlayerInfo()
    {
        // PlayerInfo is a struct, so callers get a copy, and changing that copy leaves this
        // manager's values unchanged.
        return m_PlayerInfo;
    }
    //------------减少玩家属性
    public void F_Minus_PlayerInfo_Defense(int _Num)
    {
        m_PlayerInfo.Defense -= _Num;
    }
    //---------------掏怪兽系统
    public void F_SildeTheBoomMonster()
    {
        // Takes 20% truncated toward zero, but at least 1. Defense 12 loses 2 and drops to 10;
        // defense 4 loses 0, then 1, and drops to 3.
        int tmp_Num = (int)(m_PlayerInfo.Defense * 0.2f);
        m_PlayerInfo.Defense -= tmp_Num;
        if (tmp_Num == 0)
        {
            m_PlayerInfo.Defense -= 1;
        }
    }
}
