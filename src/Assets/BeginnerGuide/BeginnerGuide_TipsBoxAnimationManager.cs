/*
 * Shows one tips-box animation object at a time: it deactivates every entry, then activates the
 * one at the enum's index if that index is in range.
 */
using UnityEngine;

public class BeginnerGuide_TipsBoxAnimationManager : MonoBehaviour
{
    public GameObject[] n_TipsBoxAnimation;

    public void F_TipsBoxAniamtion(TipsBoxAnimation nAnimationType)
    {
        for (int i = 0; i < this.n_TipsBoxAnimation.Length; i++)
        {
            GameObject tipAni = this.n_TipsBoxAnimation[i];
            tipAni.SetActiveRecursively(false);
        }
        // With three entries, TipsBoxAnimationNull (3) fails this bound check, so all entries stay
        // hidden.
        if ((int)nAnimationType < this.n_TipsBoxAnimation.Length)
        {
            GameObject tipsAni = this.n_TipsBoxAnimation[(int)nAnimationType];
            tipsAni.SetActiveRecursively(true);
        }
    }

    public enum TipsBoxAnimation
    {
        TipsBoxAnimation1,
        TipsBoxAnimation2,
        TipsBoxAnimation3,
        TipsBoxAnimationNull
    }
}
