/*
 * Plays a boss-defeat effect in stages and then destroys itself. PlayAnimate stores the finish
 * callback, shows stars up to starCount and starts the frame animation. When that ends,
 * PlayParticleAnimate plays the particle sequence and schedules HideAllWidgets after 4 seconds; a
 * click can trigger it sooner. HideAllWidgets fades the widgets over 0.5 seconds, then Destruct
 * runs the callback and destroys the object.
 */
using System;
using UnityEngine;

public class KOBossEffectMgr : MonoBehaviour
{
    public AnimationSequence animate;
    public AnimationSequence particle;
    public GameObject tweenActions;
    public GameObject[] stars;
    public UISprite[] starBgs;
    public BoxCollider blockCollider;
    private CustomDelegate.AppDelegate m_AnimFinishDelegate;
    private bool isEnd;

    public void ClickCallBack()
    {
        print("F_Invoke<ClickCallBack>()");
        if (!this.isEnd)
        {
            this.HideAllWidgets();
        }
    }

    public void Destruct(DelayAction d)
    {
        if (this.m_AnimFinishDelegate != null)
        {
            this.m_AnimFinishDelegate();
            // Cleared after the call so the callback runs at most once.
            this.m_AnimFinishDelegate = null;
        }
        UnityEngine.Object.Destroy(base.gameObject);
        Trashcan.trash();
    }

    private void HideAllWidgets()
    {
        this.isEnd = true;
        print("F_Invoke<HideAllWidgets>()");
        // Fades only the last entry of animate.Animats, together with the widgets under
        // tweenActions.
        GameObject go = this.animate.Animats[this.animate.Animats.Length - 1].gameObject;
        TweenAlpha alpha = TweenAlpha.Begin(go, 0.5f, 0f);
        alpha.from = 1f;
        UIWidget[] componentsInChildren = this.tweenActions.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            TweenAlpha alpha2 = TweenAlpha.Begin(componentsInChildren[i].gameObject, 0.5f, 0f);
            alpha2.from = 1f;
        }
        // The 0.5-second delay matches the fade duration, so the object is destroyed once the
        // fades are done.
        DelayAction.create(0.5f, base.gameObject, new DelayBehaviour.Do(this.Destruct), true);
    }

    public void HideAnimatTouchBlock()
    {
        if (this.blockCollider)
        {
            this.blockCollider.enabled = false;
        }
        this.particle.gameObject.SetActive(false);
    }

    public void PlayAnimate(int starCount, CustomDelegate.AppDelegate _appDele)
    {
        this.m_AnimFinishDelegate = _appDele;
        this.starCount = starCount;
        Debug.LogWarning("第一阶段播放刀剑缤纷帧动画");
        if (this.animate != null)
        {
            this.animate.PlayAnimat();
            // The next stage is named as a string, so it must match the method name
            // PlayParticleAnimate.
            this.animate.callWhenFinished = "PlayParticleAnimate";
            this.animate.go = base.gameObject;
        }
        if ((this.stars != null) && (this.stars.Length > 0))
        {
            for (int i = 0; i < this.stars.Length; i++)
            {
                // For example, starCount 2 with three stars shows the first two and hides the
                // third.
                if (i < starCount)
                {
                    this.stars[i].SetActive(true);
                }
                else
                {
                    this.stars[i].SetActive(false);
                }
            }
        }
        if (this.tweenActions != null)
        {
            // Switching it off and on again makes its components receive OnDisable and OnEnable,
            // even if it was already active.
            this.tweenActions.SetActive(false);
            this.tweenActions.SetActive(true);
        }
    }

    private void PlayParticleAnimate()
    {
        Debug.LogWarning("第二阶段播放粒子光效动画1,2,3");
        if (this.particle != null)
        {
            this.particle.GetComponentsInChildren<UISprite>()[0].enabled = true;
            this.particle.PlayAnimat();
            this.particle.callWhenFinished = "HideAnimatTouchBlock";
            this.particle.go = base.gameObject;
        }
        // Invoke finds the method by its string name.
        base.Invoke("HideAllWidgets", 4f);
    }

    private int starCount { get; set; }
}
