// Stands in for NGUI 2.x (the UI asset-store package) as this game modified it:
// TweenEulerAngles, which turns transform.localEulerAngles from "from" to "to", angle by
// angle (unlike TweenRotation, which goes the short way between two rotations).
using UnityEngine;

public class TweenEulerAngles : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localEulerAngles = factor >= 1f ? to : from * (1f - factor) + to * factor;
	}

	/// <summary>Turns go from its angles now to angles (local, in degrees) over duration seconds.</summary>
	public static TweenEulerAngles Begin(GameObject go, float duration, Vector3 angles)
	{
		TweenEulerAngles comp = UITweener.Begin<TweenEulerAngles>(go, duration);
		comp.from = comp.transform.localEulerAngles;
		comp.to = angles;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
