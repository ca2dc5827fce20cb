/*
 * Plays a looping sprite animation from an atlas on a UI sprite as soon as the component starts,
 * and advances its frames from Update.
 */
using System;
using UnityEngine;

public class PlusIconTipsAnimationManager : MonoBehaviour 
{
	public UIAtlas n_AnimRes;
	public UISprite n_AnimationObject;
	
	private AnimHandle n_AnimationPlayer = new AnimHandle();
	
	// 動畫播放速度
	private int n_AnimPlaySpeed = 3;
	
	// Use this for initialization
	private void Start () 
	{
		n_AnimationPlayer.F_SetPlayAnimObj(n_AnimationObject);
		n_AnimationPlayer.AnimPlaySpeed = n_AnimPlaySpeed;
		n_AnimationPlayer.F_AddAnimAtlas(n_AnimRes);
		F_PlayAnimation();
	}
	
	private void Update () 
	{		
		n_AnimationPlayer.F_Update();
	}
	
	/// <summary>
	/// 播放特效
	/// </summary>
	public void F_PlayAnimation()
	{
		n_AnimationObject.enabled = true;
		// No callback object or function name is passed, so the loop runs with no per-frame
		// notification.
		n_AnimationPlayer.F_StartPlayAnim( isLoop:true , callObj:null
										, callFun:String.Empty);
	}
}
