/*
 * Fades a UI sprite's alpha up to a maximum and then back down to a minimum through repeated calls
 * to F_UpdateAlpha. It signals its callers through two delegates: one when alpha nears the top and
 * one when it reaches the bottom. Update keeps the sprite enabled only while the fade has not
 * finished, and F_ResetAlpha sets alpha to zero and rearms both phases.
 */
using System.Timers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class AlphaAnimation : MonoBehaviour
{	
	public UISprite n_Sprite;
	public float n_MinAlpha;
	public float n_MaxAlpha = 1f;
	public CustomDelegate.AppDelegate n_TipsAnimationFinishDelegate;	
	public CustomDelegate.AppDelegate n_ContinueAnimationDelegate;
			
	private bool n_AlphaAnimationFinishStatus = true;
	private bool n_AlphaAnimationUpdateStatus = true;
			
	private void Update()
	{
		F_ResetSpriteStatus(n_AlphaAnimationFinishStatus);		
	}
	
	/// <summary>
	/// 設置結束後要呼叫之Delegate
	/// </summary>
	/// <param name="nTipsAnimationDelegate">回傳設置之Delegate</param>
	public void F_SetStopDelegate(CustomDelegate.AppDelegate nTipsAnimationDelegate)
	{
		n_TipsAnimationFinishDelegate = nTipsAnimationDelegate;
	}
	
	/// <summary>
	/// 設置透明度為最高時，解除阻塞的Delegate
	/// </summary>
	/// <param name="nContinueAnimationDelegate">回傳設置之Delegate</param>
	public void F_SetContinueDeleagate(CustomDelegate.AppDelegate nContinueAnimationDelegate)
	{
		n_ContinueAnimationDelegate = nContinueAnimationDelegate;
	}
	
	/// <summary>
	/// 更新相對應之透明度
	/// </summary>
	public void F_UpdateAlpha(float nSpeed = 0.5f)
	{
		// The same nSpeed is added in both phases, so alpha only falls when the caller passes a
		// negative step; the flag below only decides which bound is checked.
		n_Sprite.alpha += nSpeed;
		if(n_AlphaAnimationUpdateStatus) 
		{
			if(n_Sprite.alpha >= n_MaxAlpha)
			{
				n_Sprite.alpha = n_MaxAlpha;
				n_AlphaAnimationUpdateStatus = false;
			}
			
			// This check runs on every rising step within 0.1 of the maximum, including the step
			// that clamps. With a maximum of 1, alpha values of 0.92 and 0.96 each fire the
			// delegate, and the step that reaches 1 fires it again.
			if(n_Sprite.alpha >= n_MaxAlpha - 0.1f)
			{
				n_ContinueAnimationDelegate();
			}
		}
		else
		{
			if(n_Sprite.alpha <= n_MinAlpha)
			{
				n_Sprite.alpha = n_MinAlpha;
				// Clearing the finish flag makes the next Update disable the sprite.
				n_AlphaAnimationFinishStatus = false;
				n_TipsAnimationFinishDelegate();
			}
		}
	}
	
	/// <summary>
	/// 重置透明度
	/// </summary>
	public void F_ResetAlpha()
	{
		n_Sprite.alpha = 0;
		n_AlphaAnimationFinishStatus = true;
		n_AlphaAnimationUpdateStatus = true;
	}
	
	/// <summary>
	/// 重置該Sprite狀態，因部分腳本Disable都會暫停，故需主動轉換
	/// </summary>
	public void F_ResetSpriteStatus(bool nStatus = true)
	{
		n_Sprite.enabled = nStatus;
	}
	
	/// <summary>
	/// 設置提示類型
	/// </summary>
	/// <param name="nType">
	/// 陣型 = 提示類型.陣型
	/// 破陣所需 = 提示類型.破陣所需
	/// 討伐所需 = 提示類型.討伐所需
	/// 能量提升 = 提示類型.能量提升
	/// </param>
	public void F_SetSpriteBG(LoginDB.GameGuideType nType)
	{
		switch(nType)
		{
		case LoginDB.GameGuideType.Formation:
			n_Sprite.spriteName = "Zheng4Rong3";
			break;
		case LoginDB.GameGuideType.PassLevel:
			n_Sprite.spriteName = "Qiang2Hua4";
			break;
		case LoginDB.GameGuideType.Cursade:
			n_Sprite.spriteName = "Tao3Fa3";
			break;
		case LoginDB.GameGuideType.PowerUpFight:
			n_Sprite.spriteName = "Qiang2Hua4";
			break;
		}
	}
}
