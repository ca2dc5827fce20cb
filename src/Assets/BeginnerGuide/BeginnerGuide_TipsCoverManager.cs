/*
 * Shows one cover animation object at a time, picked by the TipsCoverAnimation value, after
 * deactivating every entry in the array.
 */
using UnityEngine;

public class BeginnerGuide_TipsCoverManager : MonoBehaviour
{
    public GameObject[] n_TipsCoverAnimation;

    public void F_TipsCoverAniamtion(TipsCoverAnimation nAnimationType)
    {
        for (int i = 0; i < this.n_TipsCoverAnimation.Length; i++)
        {
            GameObject tipAni = this.n_TipsCoverAnimation[i];
            tipAni.SetActiveRecursively(false);
        }
        // An index at or past the array length shows nothing. With ten entries,
        // TipsCoverAnimationNull (10) hides them all, which is how F_ResetAniamtoin clears them.
        if ((int)nAnimationType < this.n_TipsCoverAnimation.Length)
        {
            GameObject tipsAni = this.n_TipsCoverAnimation[(int)nAnimationType];
            tipsAni.SetActiveRecursively(true);
        }
    }

    public enum TipsCoverAnimation
    {
        TipsCoverAnimation1,
        TipsCoverAnimation2,
        TipsCoverAnimation3,
        TipsCoverAnimation4,
        TipsCoverAnimation5,
        TipsCoverAnimation6,
        TipsCoverAnimation7,
        TipsCoverAnimation8,
        TipsCoverAnimation9,
        TipsCoverAnimation10,
        TipsCoverAnimationNull
    }
}
