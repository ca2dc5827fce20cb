/*
 * Shows at most one finger-pointer animation at a time. F_FingerAniamtion hides every object in
 * n_FingerAnimation, then reactivates the one whose array index equals the enum value.
 */
using UnityEngine;

public class BeginnerGuide_FingerAniamtionManager : MonoBehaviour 
{
	/// <summary>
	/// 指示动画
	/// </summary>
	public GameObject[] n_FingerAnimation;
	
	/// <summary>
	/// 枚举动画
	/// </summary>
	public enum FingerAnimation
	{
		Animation1,
		Animation2,
		Animation3,
		Animation4,
		Animation5,
		Animation6,
		Animation7,
		Animation8,
		Animation9,
		Animation10,
		AnimationNull
	}
	
	/// <summary>
	/// 指示动画动作
	/// </summary>
	/// <param name="nAnimationType">选择动画对象（枚举动画）</param>
	public void F_FingerAniamtion(FingerAnimation nAnimationType)
	{
		foreach(GameObject Animation in n_FingerAnimation)
		{
			Animation.SetActiveRecursively(false);
		}
		
		// AnimationNull is 10, so with ten objects (Length 10) it fails this check and every
		// animation stays hidden.
		if((int)nAnimationType < n_FingerAnimation.Length)
		{
			GameObject Animation = n_FingerAnimation[(int)nAnimationType];
			Animation.SetActiveRecursively(true);
		}
	}
}
