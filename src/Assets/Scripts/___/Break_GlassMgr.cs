/*
 * Keeps a pool of glass spawn points split into a ready list and an in-use list, both rebuilt from
 * Create_Pos at Start.
 */
using UnityEngine;

//---------------玻璃管理器
public class Break_GlassMgr : MonoBehaviour
{
    public GameObject[] Create_Pos;


    [System.Serializable]
    public struct PosInfo
    {
        public bool IsUse;
        public Transform transform_Pos;
    }

    void Start()
    {
        InitPos();
    }
    //----------初始化位置信息
    private void InitPos()
    {
        Ready_PosInfo.Clear();
        BeUse_PosInfo.Clear();
        for (int i = 0; i < Create_Pos.Length; i++)
        {
            Ready_PosInfo.Add(Create_Pos[i].transform);
        }
    }

    //-----------创建玻璃
    public void F_CreateGlass()
    {
    }
    public void F_ReSet_Ready(int _Index)
    {
        // Takes an index into Create_Pos. If that transform is not in the in-use list, Remove does
        // nothing and it is still appended, so the ready list can hold duplicates.
        BeUse_PosInfo.Remove(Create_Pos[_Index].transform);
        Ready_PosInfo.Add(Create_Pos[_Index].transform);
    }

    private System.Collections.Generic.List<Transform> Ready_PosInfo = new System.Collections.Generic.List<Transform>();
    private System.Collections.Generic.List<Transform> BeUse_PosInfo = new System.Collections.Generic.List<Transform>();
}
