/*
 * Plays a frame animation from an atlas on a UI sprite, advances it in Update, and reports
 * completion through a delegate set by F_SetDelegate.
 */
using UnityEngine;

public class LightAnimationManager : MonoBehaviour
{
	public UIAtlas n_AnimRes;
	public UISprite n_AnimationObject;
	
	private AnimHandle n_AnimationPlayer = new AnimHandle();
	
	// 動畫播放速度
	private int n_AnimPlaySpeed = 15;
	private CustomDelegate.AppDelegate n_AppDelegate;
	
	
	private void Start () 
	{
		n_AnimationPlayer.F_SetPlayAnimObj(n_AnimationObject);
		n_AnimationPlayer.AnimPlaySpeed = n_AnimPlaySpeed;
		n_AnimationPlayer.F_AddAnimAtlas(n_AnimRes);	
	}
	
	private void Update () 
	{	
		n_AnimationPlayer.F_Update();
	}
	
	/// <summary>
	/// 動畫播放完之 Callback
	/// </summary>
	private void F_UpdateAnimation()
	{
		// The animation player calls this by name. Only when its play index equals 12 does it hide
		// the sprite and call the delegate, which must have been set before then.
		if(n_AnimationPlayer.AnimPlayIndex == 12)
		{
			n_AnimationObject.enabled = false;
			n_AppDelegate();
		}
	}
	
	/// <summary>
	/// 播放動畫
	/// </summary>
	public void F_PlayAnimation()
	{
		n_AnimationObject.enabled = true;
		n_AnimationPlayer.F_StartPlayAnim( isLoop:true , callObj:this.gameObject
										, callFun:"F_UpdateAnimation");
	}
	
	/// <summary>
	/// 設置回呼之Delegate
	/// </summary>
	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate)
	{
		n_AppDelegate = nAppDelegate;
	}
}
