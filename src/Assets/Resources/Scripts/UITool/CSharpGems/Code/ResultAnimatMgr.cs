/*
 * Drives the result screen's level-up, win and fail effects. OnEnable finds the TweenSequence
 * among the parent's children, so every Play method needs the object to have been enabled first.
 * Each Play method runs that sequence. Level-up then shows the first effect and, after
 * LevupAnimatInterval seconds, the second. Win hides both sprites and restarts their default
 * sprite animations after WinAnimatWait seconds.
 */
using UnityEngine;
using System.Collections;

public class ResultAnimatMgr : MonoBehaviour
{
	public GameObject[]		LevupAnimats;
    public UISprite[]       WinAnimats;

    private TweenSequence tweener;

	public float		LevupAnimatInterval;
    public float        WinAnimatWait;

    public void PlayLevupAnimat() 
    {
        tweener.RunSequence();
		for (int i = 0; i < LevupAnimats.Length; ++i)
			LevupAnimats[i].SetActive(false);
		// Needs at least two entries: index 0 shows now and index 1 shows in the coroutine.
		LevupAnimats[0].SetActive(true);
		StartCoroutine(PlayNextLevupAnimat(LevupAnimatInterval));
	}

	public IEnumerator PlayNextLevupAnimat(float wait) 
    {
        yield return new WaitForSeconds(wait);
		LevupAnimats[1].SetActive(true);
    }

    public void OnAnimatFinished(AnimationSequence seq) 
    {
        seq.gameObject.SetActive(false);
    }

    public void PlayFailAnimats() 
    {
        tweener.RunSequence();
    }

    public void PlayWinAnimat() 
    {
        tweener.RunSequence();
        WinAnimats[0].enabled = false;
        WinAnimats[1].enabled = false;
        StartCoroutine(OnPlayWinAnimat(WinAnimatWait));
    }

    private IEnumerator OnPlayWinAnimat(float wait) 
    {
        yield return new WaitForSeconds(wait);
        WinAnimats[0].enabled = true;
        NSpriteAnimation animate = WinAnimats[0].GetComponent<NSpriteAnimation>();
        // Any running animation is stopped first so the default animation is played afresh.
        NSpriteAnimation.UIAnimation curAnimat = animate.GetCurAnimation();
        if (curAnimat != null)
            animate.StopAnimation();
        NSpriteAnimation.UIAnimation animat = animate.PlayDefaultAnimation();
        // Only the first sprite's finish is hooked, and it hides both sprites, so the second
        // disappears when the first ends.
        animat.SetAnimationFinishedDelegate(HideWinAnimats);

        WinAnimats[1].enabled = true;
        NSpriteAnimation secondAnimate = WinAnimats[1].GetComponent<NSpriteAnimation>();
        NSpriteAnimation.UIAnimation secondCurAnimat = secondAnimate.GetCurAnimation();
        if (secondCurAnimat != null)
            secondAnimate.StopAnimation();
        secondAnimate.PlayDefaultAnimation();
    }

    private void HideWinAnimats(NSpriteAnimation whichAnimation, int oneAnimationFinishedSkillId = 0) 
    {
        WinAnimats[0].enabled = false;
        WinAnimats[1].enabled = false;
    }

    void OnEnable() 
    {
        tweener = transform.parent.GetComponentInChildren<TweenSequence>();
    }
}
