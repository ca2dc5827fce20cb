// Stands in for NGUI 2.x (the UI asset-store package): TweenScale, which scales
// transform.localScale from "from" to "to". The game plays it from the scene's settings.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = factor >= 1f ? to : from * (1f - factor) + to * factor;
	}
}
