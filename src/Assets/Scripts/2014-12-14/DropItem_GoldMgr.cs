/*
 * Plays a squash-and-stretch bounce on a dropped coin and then snaps it back to where it started.
 * Start records the coin's original Y scale and home position. F_CreateDropGold arms the
 * animation, and from then on Update advances PlayAnim's four-phase state machine once per frame.
 * Phases 0 and 1 each start one iTween move, first up and then down. When the last phase ends, a
 * two-second countdown begins, and once it expires Update restores the home position.
 */
using UnityEngine;
using System.Collections;

//-------------掉落道具系统。铜钱掉落
public class DropItem_GoldMgr : MonoBehaviour
{
    public int Index;

    private float localScaleY;
    private float localPosY;

    /// <summary>
    /// 0 means no tween has started yet, 1 means the last tween was the upward move and 2 means it
    /// was the downward one; this keeps a new tween from being started on every frame of the same
    /// phase.
    /// </summary>
    private int MoveBy_ByITween_Step;                       // 开始移动退回和回退标识

    /// <summary>
    /// Home position captured in Init; the coin returns here once the disappear countdown runs out.
    /// </summary>
    private Vector3 ReSet_Vec3;
    /// <summary>
    /// Current PlayAnim phase, from 0 to 3; it goes back to 0 after phase 3.
    /// </summary>
    private int n_Step;
    private bool Anim_Play;
    private Vector3 m_vec;

    /// <summary>
    /// Seconds left before the coin returns home; it is only set above zero when the animation
    /// finishes.
    /// </summary>
    private float Tmp_Time_DisAppear;                  // 显示时间控制
    private float Time_DisAppear = 2f;                  // 显示时间控制

    /// <summary>
    /// Phase end points, given as multiples of the original Y scale captured in Init.
    /// </summary>
    private float Mul_Step_01 = 1.6f;                   // 动画第一步乘数
    private float Mul_Step_02 = 0.4f;
    private float Mul_Step_03 = 1f;

    /// <summary>
    /// Scale units added or removed on each frame; this is not multiplied by deltaTime, so the
    /// animation's length depends on the frame rate.
    /// </summary>
    private float Mul_Speed = 3.8f;                         // 移动速度
    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Update()
    {
        PlayAnim();
        if (Tmp_Time_DisAppear > 0)
        {
            Tmp_Time_DisAppear -= Time.deltaTime;
            // Only the frame on which the timer crosses zero moves the coin; after that the timer
            // stays non-positive and nothing happens.
            if (Tmp_Time_DisAppear <= 0)
            {
                this.gameObject.transform.localPosition = new Vector3(ReSet_Vec3.x, ReSet_Vec3.y, ReSet_Vec3.z);
            }
        }
    }

    private void Init()
    {
        //---------偏移值  偏移高度
        localScaleY = this.gameObject.transform.localScale.y;
        localPosY = this.gameObject.transform.localPosition.y;
        if (ReSet_Vec3 == Vector3.zero)
        {
            var tmp_Vec3 = this.gameObject.transform.localPosition;
            ReSet_Vec3 = new Vector3(tmp_Vec3.x, tmp_Vec3.y, tmp_Vec3.z);
        }
    }

    //-----------创建掉落金币
    public void F_CreateDropGold(Vector3 _vec)
    {
        // Only arms the animation; phase 0 begins on the next Update.
        Anim_Play = true;
        m_vec = _vec;

    }

    //-----------播放动画
    private void PlayAnim()
    {
        if (Anim_Play == true)
        {
            if (n_Step == 0)
            {
                //--------放大 
                this.gameObject.transform.localScale =
                    new Vector3(this.transform.localScale.x - Mul_Speed, this.transform.localScale.y + Mul_Speed,
                                                                this.transform.localScale.z);
                //------移动
                MoveBy_ByITween(true);
                // With an original Y scale of 10, Y goes 13.8 then 17.6 (at least 16) in phase 0,
                // then down to 2.4 (at most 4) in phase 1, then back up to 10 in phase 2.
                if (this.gameObject.transform.localScale.y >= localScaleY * Mul_Step_01)
                {
                    n_Step++;
                }
            }
            else if (n_Step == 1)
            {
                //--------缩小 
                this.gameObject.transform.localScale =
                    new Vector3(this.transform.localScale.x + Mul_Speed, this.transform.localScale.y - Mul_Speed,
                                                                this.transform.localScale.z);

                //------移动
                MoveBy_ByITween(false);
                if (this.gameObject.transform.localScale.y <= localScaleY * Mul_Step_02)
                {
                    n_Step++;
                }
            }
            else if (n_Step == 2)
            {
                //-------重置开始
                iTween.Stop(this.gameObject);
                //--------放大 
                this.gameObject.transform.localScale =
                    new Vector3(this.transform.localScale.x - Mul_Speed, this.transform.localScale.y + Mul_Speed,
                                                                this.transform.localScale.z);
                if (this.gameObject.transform.localScale.y >= localScaleY * Mul_Step_03)
                {
                    n_Step++;
                }

            }
            else if (n_Step == 3)
            {
                //---------重置位置
                n_Step = 0;
                Anim_Play = false;
                //--------自动清除
                Tmp_Time_DisAppear = Time_DisAppear;
            }

        }
    }
    //--------------使用 Itween 上下两个动域的移动
    private void MoveBy_ByITween(bool _Up)
    {
        // Skips the call when a tween in the requested direction has already started for this
        // phase.
        if (_Up == true && MoveBy_ByITween_Step == 1 || _Up == false && MoveBy_ByITween_Step == 2)
        {
            return;
        }
        Hashtable tmp_Hash = new Hashtable();
        if (_Up == true)
        {
            MoveBy_ByITween_Step = 1;
            tmp_Hash.Add("y", 0.8f);                    // 往上移动

        }
        else
        {
            MoveBy_ByITween_Step = 2;
            tmp_Hash.Add("y", -0.8f);                    // 往下移动
        }
        tmp_Hash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveBy(this.gameObject, tmp_Hash);

    }

}
