/*
 * Moves this holder to a point and plays coin hops on child Gold_AnimMgr scripts.
 */
using UnityEngine;

public class AllGold_AnimMgr : MonoBehaviour
{

    public Gold_AnimMgr Script_Gold_AnimMgr_One;           // 单个铜钱
    public Gold_AnimMgr[] Script_Gold_AnimMgr_Much;                  // 一大堆铜钱
    public float Height_Tmp = 0.38f;

    // Use this for initialization
    void Start()
    {
    }

    public void F_PlayAnim_MuchTongQian(Vector3 _Vec3)
    {
        this.gameObject.transform.localPosition = _Vec3;
        // F_PlayAnim also enables this sprite, so this line repeats that step.
        Script_Gold_AnimMgr_One.GetComponent<UISprite>().enabled = true;
        Script_Gold_AnimMgr_One.F_PlayAnim();
    }
    public void F_PlayAnim_OneTongQian(Vector3 _Vec3)
    {
        this.gameObject.transform.localPosition = _Vec3;
        // Starts every coin in Script_Gold_AnimMgr_Much on the same frame; an empty array plays
        // nothing.
        for (int i = 0; i < Script_Gold_AnimMgr_Much.Length; i++)
        {
            Script_Gold_AnimMgr_Much[i].F_PlayAnim();
        }
    }
}
