/*
 * Hops one coin sprite. F_PlayAnim shows the sprite, starts the looping animation on
 * GuqnQia_AnimMgr and tweens up by Height_Tmp. iTween then calls CallBack_OneTongQian to tween
 * back down by the same amount, and CallBack_OneTongQian2 stops the loop and hides the sprite.
 */
using UnityEngine;

//---------------铜钱动画管理器
public class Gold_AnimMgr : MonoBehaviour
{
    public float Height_Tmp = 0.38f;                                            // 显示高度

    public void F_PlayAnim()
    {
        this.gameObject.GetComponent<UISprite>().enabled = true;
        this.gameObject.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
        // iTween finds the callbacks by string name on this object, so renaming them breaks the
        // chain.
        iTween.MoveBy(this.gameObject, iTween.Hash("y", Height_Tmp, "speed", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "CallBack_OneTongQian", "easetype", iTween.EaseType.easeOutCubic));


    }
    /// <summary>
    ///  上移完成回调，开始下落
    /// </summary>
    void CallBack_OneTongQian()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("y", -Height_Tmp, "speed", 0.7f, "oncompletetarget", this.gameObject, "oncomplete", "CallBack_OneTongQian2", "easetype", iTween.EaseType.easeInOutQuart));
    }
    /// <summary>
    ///  下落完成回调
    /// </summary>
    void CallBack_OneTongQian2()
    {
        this.gameObject.GetComponent<GuqnQia_AnimMgr>().F_Stop_LoopTrue();
        this.gameObject.GetComponent<UISprite>().enabled = false;
    }

}
