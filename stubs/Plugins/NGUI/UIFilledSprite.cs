// Stands in for NGUI 2.x (the UI asset-store package): UIFilledSprite, a sprite drawn
// filled up to a fraction. It keeps the fraction, from 0 to 1.
using UnityEngine;

public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
