/*
 * Keeps the arrays of regular monsters, the boss and two groups of special monsters. It launches
 * the special monsters one at a time in round-robin order and resets the regular monsters and the
 * boss on request.
 */
using UnityEngine;

//---------怪兽层管理器
public class MonstListMgr : MonoBehaviour
{
    public MonstEnemy_ByNewXianFuMgr[] MonstEnemy_ByNewXianFu;          // 怪兽信息
    public BossEnemy_ByNewXianFuMgr BossEnemy_ByNewXianFu;              // BOSS信息
    public Special_Monster_ByNewXianFuMgr[] Special_Monster_ByNewXianFu_Gold;          // 特殊怪兽信息
    public Special_Monster_ByNewXianFuMgr[] Special_Monster_ByNewXianFu_Boom;          // 特殊怪兽信息

    private int Index;
    private int Index_ByGold;
    private int Index_ByBoom;

    private DBManager m_DBMgr;
    void Awake()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    //-----------创建怪兽
    public void F_CreateMonster()
    {
    }
    public void F_CreateBoss()
    {
    }
    public void F_Create_Special_Monster_Gold()
    {
        // Launches the next gold monster, then wraps the index back to 0 after the last one. The
        // array must be non-empty.
        Special_Monster_ByNewXianFu_Gold[Index_ByGold].F_RunPath();
        Index_ByGold++;
        if (Index_ByGold >= Special_Monster_ByNewXianFu_Gold.Length)
        {
            Index_ByGold = 0;
        }
    }
    public void F_Create_Special_Monster_Boom()
    {
        // Same round-robin launch as the gold group, using its own separate index.
        Special_Monster_ByNewXianFu_Boom[Index_ByBoom].F_RunPath();
        Index_ByBoom++;
        if (Index_ByBoom >= Special_Monster_ByNewXianFu_Boom.Length)
        {
            Index_ByBoom = 0;
        }
    }

    //-----------重置所有
    public void F_ReSetAll()
    {
        // Resets every regular monster and then the boss; the special monsters are not reset here.
        for (int i = 0; i < MonstEnemy_ByNewXianFu.Length; i++)
        {
            MonstEnemy_ByNewXianFu[i].F_ReSet_Type();
        }
        BossEnemy_ByNewXianFu.F_ReSet_Type();
    }
}
