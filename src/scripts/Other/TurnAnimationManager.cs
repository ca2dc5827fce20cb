/*
 * Spins a UI sprite's object about the z axis with iTween, then hides the sprite and calls back
 * through a delegate set by F_SetDelegate. It also picks the sprite image for a guide type.
 */
using UnityEngine;

public class TurnAnimationManager : MonoBehaviour
{	
	public int n_TurnTime = 2;
	public int n_TurnCount = 3;
	public GameObject n_TurnObject;
	public UISprite n_AnimationSprite;
	
	
	private CustomDelegate.AppDelegate n_AppDelegate;	
	
	/// <summary>
	/// 旋轉動畫播放
	/// </summary>
	public void F_PlayAnimation()
	{
		n_AnimationSprite.enabled = true;
		// With the defaults, the target is -(360 × 3) = -1080 degrees over 2 seconds with linear
		// easing, and iTween calls F_TurnFinish by name when the turn completes.
		iTween.RotateTo(n_TurnObject,iTween.Hash("z",-(360 * n_TurnCount),"time",n_TurnTime,"oncomplete","F_TurnFinish",
            "easetype",iTween.EaseType.linear));
	}
	
	/// <summary>
	/// 設置回呼之Delegate
	/// </summary>
	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate)
	{
		n_AppDelegate = nAppDelegate;
	}
	
	/// <summary>
	/// 設置動畫類型
	/// </summary>
	/// <param name="nType">
	/// 陣型 = 提示類型.陣型
	/// 破陣所需 = 提示類型.破陣所需
	/// 討伐所需 = 提示類型.討伐所需
	/// 能量提升 = 提示類型.能量提升
	/// </param>
	public void F_SetAnimationSpriteBG(LoginDB.GameGuideType nType)
	{
		switch(nType)
		{
		case LoginDB.GameGuideType.Formation:
			n_AnimationSprite.spriteName = "Zheng4Rong3";
			break;
		// PassLevel and PowerUpFight share the same sprite name.
		case LoginDB.GameGuideType.PassLevel:
			n_AnimationSprite.spriteName = "Qiang2Hua4";
			break;
		case LoginDB.GameGuideType.Cursade:
			n_AnimationSprite.spriteName = "Tao3Fa3";
			break;
		case LoginDB.GameGuideType.PowerUpFight:
			n_AnimationSprite.spriteName = "Qiang2Hua4";
			break;
		}
	}

	private void F_TurnFinish()
	{
		n_AnimationSprite.enabled = false;
		n_AppDelegate();
	}
}
