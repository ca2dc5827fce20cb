/*
 * Builds an 11×11 grid of fixed positions at z = -1, then reads path strings from the monster path
 * config DB and turns each index pair into grid points. IDs 210001–210016 become sixteen ordinary
 * paths, and ID 210017 becomes the list returned as the boss path. Awake must run before any
 * getter, and the getters hand out the stored lists themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonstPath_PointMgr : MonoBehaviour
{

    private Vector3[,] nPointData;
    private List<List<Vector3>> Path_List_Package = new List<List<Vector3>>();
    private List<Vector3> Path_List_Trans = new List<Vector3>();

    private int RowCount;
    private DBManager m_DBMgr;

    public GameObject _parentObj;

    void Awake()
    {
        nPointData = new Vector3[11, 11];
        for (int WordLoop = 0; WordLoop < 11; WordLoop++)
        {
            for (int HeightLoop = 0; HeightLoop < 11; HeightLoop++)
            {
                // The first index steps x by 71 and the second steps y by 85, so [2,3] gives
                // (-214, -220, -1).
                nPointData[HeightLoop, WordLoop] = new Vector3(-356 + 71 * HeightLoop, -475 + 85 * WordLoop, -1);
            }
        }
        if (m_DBMgr == null)
        {
            // The tag lookup runs only when no manager has been assigned yet.
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        RowCount = m_DBMgr.m_ConfigDB.m_MonsterPathConfigDB.F_getDB_RowCount();
        Rec_Path_List_ToPath_List_Package();
    }

    void Rec_Path_List_ToPath_List_Package()
    {
        Path_List_Package.Clear();
        Path_List_Trans.Clear();
        for (int i = 0; i < 16; i++)
        {
            List<Vector3> _V3 = new List<Vector3>();
            // Entries are comma-separated "a@b" pairs, and each pair selects nPointData[a,b], so
            // both parts must lie in 0..10.
            string[] _Str1 = m_DBMgr.m_ConfigDB.m_MonsterPathConfigDB.F_getPathVal_ByID(210001 + i).Split(',');
            for (int ii = 0; ii < _Str1.Length; ii++)
            {
                string[] _Str2 = _Str1[ii].Split('@');
                int _index1 = int.Parse(_Str2[0]);
                int _index2 = int.Parse(_Str2[1]);
                _V3.Add(nPointData[_index1, _index2]);
            }
            Path_List_Package.Add(_V3);
        }
        string[] _str = m_DBMgr.m_ConfigDB.m_MonsterPathConfigDB.F_getPathVal_ByID(210017).Split(',');
        for (int ii = 0; ii < _str.Length; ii++)
        {
            string[] _Str2 = _str[ii].Split('@');
            int _index1 = int.Parse(_Str2[0]);
            int _index2 = int.Parse(_Str2[1]);
            Path_List_Trans.Add(nPointData[_index1, _index2]);
        }
        System.GC.Collect();
    }

    public List<Vector3> F_getPath_List()
    {
        // The int overload's upper bound is exclusive, so any stored path can be picked.
        int RandCount = Random.Range(0, Path_List_Package.Count);
        return Path_List_Package[RandCount];
    }

    public List<Vector3> F_GetPathList(int _index)
    {
        if (_index > Path_List_Package.Count - 1)
        {
            // Logging does not stop the indexer below from being reached.
            Debug.LogError("PathList_index  erro!_____" + _index);
        }
        return Path_List_Package[_index];
    }
    public List<Vector3> F_GetBossPathList()
    {
        // The caller gets the same list instance, so any change it makes is seen by later callers.
        return Path_List_Trans;
    }
}
