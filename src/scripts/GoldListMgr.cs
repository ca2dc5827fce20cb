/*
 * Cycles through a pool of coin objects, moving the next one to the drop point and starting its
 * DropItem_GoldMgr animation.
 */
using UnityEngine;

public class GoldListMgr : MonoBehaviour
{

    public GameObject[] DropItem_Gold;       // 10 new
    private DBManager m_DBMgr;
    private ChildObstacle_Monster_ConfigDB.ChildObstacle_Monster m_ChildObstacle_Monster;

    private int Cur_Index;
    private int dropGold;
    // Use this for initialization
    void Start()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        dropGold = m_ChildObstacle_Monster.dropGold;
    }
    public void F_SetDropItem_Gold_Pos(Vector3 _Vec)
    {
        // Z is kept from the coin itself, so only x and y follow the drop point.
        DropItem_Gold[Cur_Index].transform.localPosition =
            new Vector3(_Vec.x, _Vec.y, DropItem_Gold[Cur_Index].transform.localPosition.z);
        DropItem_Gold[Cur_Index].GetComponent<DropItem_GoldMgr>().F_CreateDropGold(_Vec);

        Cur_Index++;
        // The index runs from 0 to 9, so DropItem_Gold needs at least 10 entries.
        if (Cur_Index >= 10)
        {
            Cur_Index = 0;
        }

    }
}
