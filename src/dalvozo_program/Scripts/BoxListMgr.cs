/*
 * Hands out treasure boxes from a fixed pool in turn, placing each one at the requested point and
 * starting its timed reset through DropItem_BoxMgr.
 */
using UnityEngine;

//--------------欲掉落道具系统。宝箱掉落
public class BoxListMgr : MonoBehaviour {

    public GameObject[] DropItem_Box;       // 10 new

    private DBManager m_DBMgr;
    private ChildObstacle_Monster_ConfigDB.ChildObstacle_Monster m_ChildObstacle_Monster;

    private int Cur_Index;
    private int dropBoxPrecent;
    // Use this for initialization
    void Start()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        dropBoxPrecent = m_ChildObstacle_Monster.dropBoxPrecent;
    }

    public void F_SetDropItem_Box_Pos_ByRandom(Vector3 _Vec)
    {
        // This keeps the box's own z, but F_CreateDropBox then assigns the full _Vec, z included.
        DropItem_Box[Cur_Index].transform.localPosition =
            new Vector3(_Vec.x, _Vec.y, DropItem_Box[Cur_Index].transform.localPosition.z);
        DropItem_Box[Cur_Index].GetComponent<DropItem_BoxMgr>().F_CreateDropBox(_Vec);

        Cur_Index++;
        // Wraps at 10, so DropItem_Box needs at least 10 entries; the eleventh drop reuses the
        // first box.
        if (Cur_Index >= 10)
        {
            Cur_Index = 0;
        }

    }
}
