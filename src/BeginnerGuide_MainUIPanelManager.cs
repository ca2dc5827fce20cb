/*
 * Drives the main guide screen. The guide step controller calls it to reset and show finger,
 * tip-box and cover animations, to set dialogue text on the third tip panel, and to switch
 * background groups through the background manager. F_InitScript must run before any text lookup
 * by ID, because that is the only place the DB manager is fetched. Most methods forward in one
 * line; F_ResetAniamtoin, F_PanelManager, F_ChangeUI and F_ResetMainUIPanel each combine several
 * calls.
 */
using UnityEngine;

public class BeginnerGuide_MainUIPanelManager : MonoBehaviour 
{
	/// <summary>
	/// 背景
	/// </summary>
	public BeginnerGuide_BGManager n_BGManager;
	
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
	/// 引导管理
	/// </summary>
	public BeginnerGuide_UIManager n_UIManager;
	
	//第3版
	public BeginnerGuideTips3Manager n_Tip3Manager;
	//第3版
	
	private DBManager n_DBManager;
	
	public void F_InitScript()
	{
		// Fetched here and not in Start, so F_SetTipsText(int) and F_KillMonsterErrorTips need
		// this method to have run first.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		// Sets the player's fight effect to the knife type while the guide runs.
		n_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.knife);
	}
	
	public void F_SetBGEffect(bool nValid)
	{
		// Toggles only the enemy-tap and trail scripts, not any object's active state.
		n_BGManager.F_SetScriptController(nValid);
	}
	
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
		string tempString = n_DBManager.F_GetStrById(nTextID);
		// The ID goes through the DB string table, and the result is shown on the third-version
		// tip panel rather than on n_TipsManager or n_TipsManager2.
		n_Tip3Manager.F_SetLableTextData(tempString);
	}
	
	/// <summary>
	/// 设置提示文字
	/// </summary>
	/// <param name="nText">文本</param>
	public void F_SetTipsText(string nText = "")
	{
		n_Tip3Manager.F_SetLableTextData(nText);
	}
	
	//第3版
	public void F_SetTipsShowStatus(bool nStatus = false)
	{
		// Shows or hides the whole tip panel object together with its children.
		n_Tip3Manager.gameObject.SetActiveRecursively(nStatus);
	}
	
	public void F_SetMainUIBGPanelStatus(bool nStatus = false)
	{
		// Toggles the background manager's own object, which is separate from the background group
		// it controls.
		n_BGManager.gameObject.SetActiveRecursively(nStatus);
	}
	//第3版
	
	/// <summary>
	/// 重设所有动画
	/// </summary>
	public void F_ResetAniamtoin()
	{
		// The reset also disables the tap and trail scripts, so they stay off until
		// F_SetBGEffect(true) or F_ResetScript runs.
		n_BGManager.F_SetScriptController(false);
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
		n_TipsBoxAnimationManager.F_TipsBoxAniamtion(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation.TipsBoxAnimationNull);
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
	}
	
	
	public void F_ErrorTips()
	{
	}
	
	public void F_KillMonsterErrorTips()
	{
		// Replaces the tip text with the DB string for ID 411, the same ID used by guide step
		// Three.
		n_Tip3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(411));
	}
	
	/// <summary>
	/// 设置编队按钮
	/// </summary>
	/// <param name="nButtonType">按钮类型枚举</param>
	public void F_SetFormationButtonType(BeginnerGuide_ButtonType.ButtonType nButtonType = BeginnerGuide_ButtonType.ButtonType.FormationButton)
	{
	}
	
	/// <summary>
	/// 界面切换
	/// </summary>
	/// <param name="nUIType">UI类型枚举</param>
	public void F_ChangeUI(BeginnerGuide_UIManager.UIType nUIType)
	{
		// Animations are cleared before the switch so none stay on the screen being left.
		F_ResetAniamtoin();
		n_UIManager.F_ChangeUI(nUIType);
	}
	
	#region  交互管理函数
	public void F_PanelManager(bool nbeShow)
	{
		// Background groups change first. On show, finger animation 5 is pointed at; on hide, the
		// chest-style tip object is hidden as well.
		n_BGManager.F_SetAllManagerStatus(nbeShow);
		
		F_SetFormationButtonType(BeginnerGuide_ButtonType.ButtonType.Null);
		n_BGManager.F_SetMissButtonType(BeginnerGuide_ButtonType.ButtonType.MissionButton);
		if(nbeShow)
		{
			F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation5);
		}
		else
		{
			n_TipsManager2.gameObject.SetActiveRecursively(nbeShow);
		}
	}
	public void F_SetBoxStatus()
	{
		n_BGManager.F_SetBox();
	}
	
	public void F_ItemPanelManagerStatus(bool nStatus)
	{
		// Showing the item panel also hides the monster and other groups, as set out in the
		// background manager.
		n_BGManager.F_SetItemManagerStatus(nStatus);
	}
	
	public void F_OpenTipsManagerStatus(bool nStatus)
	{
		// The item group is hidden whichever status is passed.
		n_BGManager.F_SetOpenTipsStatus(nStatus);
	}
	
	public void F_SetFinishMainUIPanel()
	{
		// Only the open-tips group is hidden; everything else keeps its state.
		n_BGManager.F_SetFinishMainUIPanel();
	}
	
	/// <summary>
	/// 设置提示框前置图片显示状态
	/// </summary>
	/// <param name="nStatus">显示状态</param>
	public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = 0)
	{
		n_Tip3Manager.F_SetIconShowStatus(nStatus);
	}
	#endregion
	
	/// <summary>
	/// 重置主界面
	/// </summary>
	public void F_ResetMainUIPanel()
	{
		// The panel's own object is re-enabled first so the reset below shows even if the panel
		// had been hidden.
		this.gameObject.active = true;
		n_BGManager.F_ResetMainUIPanel();
		// The finger and cover helper objects are reactivated because other steps may have hidden
		// their whole objects.
		n_FingerAnimationManager.gameObject.SetActiveRecursively(true);
		n_TipsCoverManager.gameObject.SetActiveRecursively(true);
	}
	
	public void F_ResetScript()
	{
		// Re-enables the two scripts that F_ResetAniamtoin turns off.
		n_BGManager.F_SetScriptController(true);
	}
	
	/// <summary>
	/// 设置透明度的状态
	/// </summary>
	public void F_SetTipsAlphaAnimationStatus(bool nStatus = true)
	{
		// The default true turns the tip's fading effect on.
		n_Tip3Manager.F_SetAlphaFunctionStatus(nStatus);
	}
	
	/// <summary>
	/// 重置透明度
	/// </summary>
	public void F_ResetAlphaAnimation()
	{
		n_Tip3Manager.F_ResetAlphaEffectFunction();
	}
	
	/// <summary>
	/// 设置遮罩显示状态
	/// </summary>
	public void F_SetTipsCoverStatus(bool nStatus = true)
	{
		// The default true shows the third tip panel's cover.
		n_Tip3Manager.F_SetCoverPanelStatus(nStatus);
	}
}
