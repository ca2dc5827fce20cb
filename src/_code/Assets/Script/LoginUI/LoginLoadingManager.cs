/*
 * Loading indicator that steps a sprite through a fixed list of four names while shown.
 * F_PlayAnimation enables the UIPanel and starts the cycle, and F_StopAnimation disables both.
 * Update advances one step each time more than 0.2 seconds of Time.fixedTime have passed since the
 * last step.
 */
using UnityEngine;

/// <summary>
/// 加载页面管理类
/// </summary>

public class LoginLoadingManager : MonoBehaviour {

    public GameObject AnimationObj;

    private string[] AnimationNameList = new string[] { "Arimo14", "Arimo18", "Arimo20", "Button" };

    private int AnimationNameIndex;
    private float AnimationUpdateTime;
    private bool beAnimationPlay;
    // Use this for initialization
    void Start()
    {
        AnimationUpdateTime = Time.fixedTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.fixedTime moves in fixed-step increments, so a step lands on the first fixed tick
        // past 0.2 s. After index 3 the counter wraps: it rises to 4, which is past the last slot,
        // and is reset to 0.
        if (beAnimationPlay && Time.fixedTime - AnimationUpdateTime > 0.2f)
        {
            AnimationUpdateTime = Time.fixedTime;
            AnimationNameIndex++;
            if (AnimationNameIndex > AnimationNameList.Length - 1)
            {
                AnimationNameIndex = 0;
            }
            AnimationObj.GetComponent<UIFilledSprite>().spriteName = AnimationNameList[AnimationNameIndex];
        }
    }

    public void F_PlayAnimation()
    {
        // Neither the index nor the timer is reset. Playing again resumes from the last sprite,
        // and after a long pause the first step comes on the next frame.
        gameObject.GetComponent<UIPanel>().enabled = true;
        beAnimationPlay = true;
    }
    public void F_StopAnimation()
    {
        gameObject.GetComponent<UIPanel>().enabled = false;
        beAnimationPlay = false;
    }
}
