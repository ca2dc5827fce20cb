/*
 * Front for the formation part of the guide. Each setter forwards to one helper: finger, tip box,
 * cover, tip text, tip position, main-UI icons or list icons. Two methods swap which formation
 * sub-panels are visible. F_ResetAniamtoin clears the finger, tip-box and cover animations
 * together by passing each helper its Null value.
 */
using UnityEngine;

public class BeginnerGuide_FormationUIPanelManager : MonoBehaviour 
{
	/// <summary>
	/// 布阵UI
	/// </summary>
	public GameObject n_FormationUIPanel;
	
	/// <summary>
	/// 布阵UI主界面
	/// </summary>
	public GameObject n_FormationMainUIPanel;
	
	/// <summary>
	/// 布阵UI列表界面
	/// </summary>
	public GameObject n_FormationListUIPanel;
	
	/// <summary>
	/// 布阵UI详细界面
	/// </summary>
	public GameObject n_FormationDetailUIPanel;
	
	/// <summary>
	/// 指示动画
	/// </summary>
	public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
	
	/// <summary>
	/// 提示框动画
	/// </summary>
	public BeginnerGuide_TipsBoxAnimationManager n_TipsBoxAnimationManager;
	
	/// <summary>
	/// 遮罩
	/// </summary>
	public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
	
	/// <summary>
	/// 提示文字
	/// </summary>
	public BeginnerGuide_TipsManager n_TipsManager;
	
	/// <summary>
	/// 提示文字宝箱版
	/// </summary>
	public BeginnerGuide_TipsManager2 n_TipsManager2;
	
	/// <summary>
	/// 提示文字
	/// </summary>
	public BeginnerGuide_FormationTipsManager n_FormationTipsManager;
	
	/// <summary>
	/// 底部按钮类
	/// </summary>
	public BeginnerGuide_BottomBarButton n_ButtonBarButton;
	
	/// <summary>
	/// Receives the icon state changes made through F_SetMainUIStatus.
	/// </summary>
	public FirstFormation_MainUIManager n_FirstFormation_MainUIManager;
	
	/// <summary>
	/// Receives the list icon changes made through F_SetListUIStatus.
	/// </summary>
	public FirstFormation_ListUIManager n_FirstFormation_ListUIManager;
	
	/// <summary>
	/// 指示动画控制
	/// </summary>
	/// <param name="nAnimation">送进序号，序号参照 （枚举Animation）</param>
	public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)
	{
		n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
	}
	
	/// <summary>
	/// 提示框动画控制
	/// </summary>
	/// <param name="nAnimation">提示框动画枚举值</param>
	public void F_SetTipsBoxAnimation(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation nAnimation)
	{
		n_TipsBoxAnimationManager.F_TipsBoxAniamtion(nAnimation);
	}
	
	/// <summary>
	/// 遮罩动画控制
	/// </summary>
	/// <param name="nAnimation">遮罩动画枚举值</param>
	public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
	}
	
	/// <summary>
	/// 设置提示文字 - ID
	/// </summary>
	/// <param name="nTextID">数据库提供的文本ID</param>
	public void F_SetTipsText(int nTextID)
	{
		// Both text overloads go to the chest-style tip manager n_TipsManager2, not to
		// n_TipsManager.
		n_TipsManager2.F_ChangeText(nTextID);
	}
	
	/// <summary>
	/// 设置提示文字
	/// </summary>
	/// <param name="nText">文本</param>
	public void F_SetTipsText(string nText = "")
	{
		n_TipsManager2.F_ChangeText(nText);
	}
	
	/// <summary>
	/// 设置主UI按钮
	/// </summary>
	public void F_SetMainUIButtonType()
	{
		// Changes what the bottom bar button sends on its next click, so its receiver then gets
		// MainUIButton.
		n_ButtonBarButton.n_ButtonType = BeginnerGuide_ButtonType.ButtonType.MainUIButton;
	}
	
	/// <summary>
	/// 重设所有动画
	/// </summary>
	public void F_ResetAniamtoin()
	{
		// For the finger helper, AnimationNull hides every animation object, as long as the array
		// has ten or fewer entries.
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
		n_TipsBoxAnimationManager.F_TipsBoxAniamtion(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation.TipsBoxAnimationNull);
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
	}
	
	public void F_ErrorTips()
	{
	}
	
	public void F_SetTipsPosition(int nPositionY)
	{		
		// The offset is passed on unchanged; the tips helper divides it by 474 to get the world y.
		n_FormationTipsManager.F_SetPosition(nPositionY);
	}
	
	/// <summary>
	/// 设置主UI栏图标的状态
	/// </summary>
	public void F_SetMainUIStatus(FirstFormation_MainUIManager.ChangeMainUIIconStatusType nType = 0)
	{
		n_FirstFormation_MainUIManager.F_ChangeMainUIIconStatus(nType);
	}
	
	public void F_SetFormationUIPanelShowStatus(bool nStatus = true)
	{
		// Both are hidden first, so exactly one of main and list ends up active: true shows main,
		// false shows list.
		n_FormationMainUIPanel.SetActiveRecursively(false);
		n_FormationListUIPanel.SetActiveRecursively(false);
		
		if(nStatus)
		{
			n_FormationMainUIPanel.SetActiveRecursively(true);
		}
		else
		{
			n_FormationListUIPanel.SetActiveRecursively(true);
		}
	}
	
	public void F_SetDetailUIPanelShowStatus(bool nStatus = true)
	{
		// The detail panel is toggled on its own, apart from the main and list panels.
		n_FormationDetailUIPanel.SetActiveRecursively(nStatus);
	}
	
	public void F_SetListUIStatus(FirstFormation_ListUIManager.ListUIType nType = 0)
	{
		// The default 0 passes the list type's zero value.
		n_FirstFormation_ListUIManager.F_ChangeListUIIconStatus(nType);
	}
}
