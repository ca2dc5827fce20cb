/*
 * Lets the guide drive the card list screen during the power-up fight step. F_SetPanelStatus shows
 * or hides the background, list view, tab background and tab buttons, then passes the same flag to
 * the nested game panel so the whole screen switches together. The remaining methods forward
 * animation requests to the finger, tips box and tips cover managers, or toggle the selected-card
 * sign.
 */
using UnityEngine;

public class FirstPowerUpFight_ListPanelManager : MonoBehaviour {
	
	public BeginnerGuide_FingerAniamtionManager 	n_FingerAnimationManager;
	public BeginnerGuide_TipsBoxAnimationManager 	n_TipsBoxAnimationManager;
	public BeginnerGuide_TipsCoverManager 			n_TipsCoverManager;
	public GameObject								n_BackGroundPanel;
	public GameObject								n_ListViewPanel;
	public GameObject								n_TabBackGroudnPanel;
	public GameObject								n_TabButtonPanel;
	
	public FirstPowerUpFight_ListPanel_GamePanelManager n_GamePanelManager;
	
	public UIFilledSprite			n_SelCardSign;
	
	public void F_SetPanelStatus(bool nbeShow)
	{
		n_BackGroundPanel.SetActiveRecursively(nbeShow);
		n_ListViewPanel.SetActiveRecursively(nbeShow);
		n_TabBackGroudnPanel.SetActiveRecursively(nbeShow);
		n_TabButtonPanel.SetActiveRecursively(nbeShow);
		// Passes the same flag down so the game panel's background and buttons match the rest of
		// the screen.
		n_GamePanelManager.F_SetPanelStatus(nbeShow);
	}
	
	public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)             //请求动画
	{
		n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
	}
	
	public void F_SetTipsBoxAnimation(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation nAnimation)            //动画
	{
		n_TipsBoxAnimationManager.F_TipsBoxAniamtion(nAnimation);
	}

	public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)   //请求提示框
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
	}
	
	public void F_SetTipsText(int nTextID)
	{
		
	}
	public void F_SetTipsPositionY(int nPositionY)
	{
	
	}
	
	/// <summary>
	/// Clears only the finger and cover animations; the tips box animation keeps its current state.
	/// </summary>
	public void F_ResetAniamtoin(bool nbeShow = true)
	{
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
	}

	public void F_ShowTips(bool nbeShow)
	{

	}
	public void F_ErrorTips()
	{
		
	}
	
	public void F_SetSelCardSign(bool nStatus = true)
	{
		// Toggles just the sprite component, so the sign's GameObject stays active.
		n_SelCardSign.enabled = nStatus;
	}
}
