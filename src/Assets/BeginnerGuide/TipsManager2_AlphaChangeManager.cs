/*
 * Fades a tip's background, button and label together. F_ResetAlpha sets all three to zero and
 * enters the fade-in phase, and each F_UpdateAlpha call then steps all three alphas by nSpeed.
 */
using UnityEngine;

public class TipsManager2_AlphaChangeManager : MonoBehaviour
{
    public UISprite n_BGSprite;
    public UISprite n_ButtonSprite;
    public UILabel n_LableSprite;
    public CustomDelegate.AppDelegate n_TipsAnimationFinishDelegate = null;
    private bool n_AlphaAnimationFinishStatus = false;

    public void F_SetStopDelegate(CustomDelegate.AppDelegate nTipsAnimationDelegate)
    {
        this.n_TipsAnimationFinishDelegate = nTipsAnimationDelegate;
    }

    public void F_UpdateAlpha(float nSpeed = 0.5f)
    {
        this.n_BGSprite.alpha += nSpeed;
        this.n_ButtonSprite.alpha += nSpeed;
        this.n_LableSprite.alpha += nSpeed;
        // In the fade-in phase, the background reaching 1 clamps all three and ends the phase.
        // After that, only reaching 0 (which takes a negative nSpeed) clamps them and calls the
        // finish delegate. Example: the default 0.5 goes 0, 0.5, 1, then switches phase.
        if (this.n_AlphaAnimationFinishStatus)
        {
            if (this.n_BGSprite.alpha >= 1f)
            {
                this.n_BGSprite.alpha = 1f;
                this.n_ButtonSprite.alpha = 1f;
                this.n_LableSprite.alpha = 1f;
                this.n_AlphaAnimationFinishStatus = false;
            }
        }
        else if (this.n_BGSprite.alpha <= 0f)
        {
            this.n_BGSprite.alpha = 0f;
            this.n_ButtonSprite.alpha = 0f;
            this.n_LableSprite.alpha = 0f;
            this.n_TipsAnimationFinishDelegate();
        }
    }

    public void F_ResetAlpha()
    {
        this.n_BGSprite.alpha = 0f;
        this.n_ButtonSprite.alpha = 0f;
        this.n_LableSprite.alpha = 0f;
        this.n_AlphaAnimationFinishStatus = true;
    }
}
