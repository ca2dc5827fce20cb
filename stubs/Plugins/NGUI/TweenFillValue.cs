// Stands in for NGUI 2.x (the UI asset-store package) as this game modified it:
// TweenFillValue, which moves the fillAmount of the UIFilledSprite on its object from
// "from" to "to".
using UnityEngine;

public class TweenFillValue : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIFilledSprite mSprite;

	UIFilledSprite sprite
	{
		get
		{
			if (mSprite == null) mSprite = GetComponent<UIFilledSprite>();
			return mSprite;
		}
	}

	float fillAmount
	{
		get { return sprite != null ? sprite.fillAmount : 0f; }
		set { if (sprite != null) sprite.fillAmount = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		fillAmount = factor >= 1f ? to : Mathf.Lerp(from, to, factor);
	}

	/// <summary>Fills go's sprite from its fill now to fill over duration seconds.</summary>
	public static TweenFillValue Begin(GameObject go, float duration, float fill)
	{
		TweenFillValue comp = UITweener.Begin<TweenFillValue>(go, duration);
		comp.from = comp.fillAmount;
		comp.to = fill;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
