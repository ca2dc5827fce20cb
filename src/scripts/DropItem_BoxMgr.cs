/*
 * Places a pooled box at a drop point and, after two seconds, returns it to the local position it
 * had at Start. Calling F_CreateDropBox again inside that window restarts the full two seconds.
 */
using UnityEngine;

public class DropItem_BoxMgr : MonoBehaviour {

    public int Index;
    private Vector3 ReSet_Vec3;

    private float Tmp_Time_DisAppear;                  // 显示时间控制
    private float Time_DisAppear = 2f;                  // 显示时间控制
    // Use this for initialization
    void Start()
    {
        Init();
    }
    private void Init()
    {
        // Captured once at Start, before any drop moves the box.
        if (ReSet_Vec3 == Vector3.zero)
        {
            var tmp_Vec3 = this.gameObject.transform.localPosition;
            ReSet_Vec3 = new Vector3(tmp_Vec3.x, tmp_Vec3.y, tmp_Vec3.z);
        }
    }

    void Update()
    {
        if (Tmp_Time_DisAppear > 0)
        {
            Tmp_Time_DisAppear -= Time.deltaTime;
            // Only the frame that crosses zero resets the position; after that the timer stays
            // inactive.
            if (Tmp_Time_DisAppear <= 0)
            {
                this.gameObject.transform.localPosition = new Vector3(ReSet_Vec3.x,ReSet_Vec3.y,ReSet_Vec3.z);
            }
        }
    }

    public void F_CreateDropBox(Vector3 _vec)
    {
        Tmp_Time_DisAppear = Time_DisAppear;
        this.gameObject.transform.localPosition = _vec;
    }
}
