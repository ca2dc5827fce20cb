/*
 * After playNextStep, scales the object from f_StartScale times its base scale down to the base
 * over f_PressTime seconds, then stops.
 */
using UnityEngine;

//印章落下：盖章帧动画播完后（StampOnAnim 调 playNextStep），印章从大压到原大小
public class StampOn : MonoBehaviour {
	
	public float f_StartScale = 1.3f;	//压下前的放大倍数
	public float f_PressTime = 0.1f;	//压下的秒数
	
	int n_step = 0;
	float f_Time = 0;
	Vector3 v_Scale;
	
	void Update () {
		if(n_step == 1)
		{
			f_Time += Time.deltaTime;
			// A zero or negative press time gives factor 1, landing on the base scale at once. For
			// example, 0.05 s into 0.1 s gives a scale of 1.15 times the base.
			float f_factor = f_PressTime > 0 ? Mathf.Clamp01(f_Time / f_PressTime) : 1f;
			transform.localScale = Vector3.Lerp(v_Scale * f_StartScale, v_Scale, f_factor);
			if(f_factor >= 1f)
			{
				n_step++;
			}
		}
	}
	
	public void playNextStep()
	{
		if(n_step == 0)
		{
			// The base scale is captured only on the first call, so a repeat call restarts from
			// the same base instead of an enlarged one.
			v_Scale = transform.localScale;
		}
		n_step = 1;
		f_Time = 0;
		transform.localScale = v_Scale * f_StartScale;
	}
}
