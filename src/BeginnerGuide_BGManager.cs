/*
 * Switches groups of guide scene objects on and off together, and toggles the enemy-tap and
 * blade-trail scripts with them. Callers choose a mode: all managers, the item panel, the
 * open-tips panel or a full reset. Each mode sets the background group and, in most modes, the two
 * scripts in the same call.
 */
using UnityEngine;

public class BeginnerGuide_BGManager : MonoBehaviour 
{
	/// <summary>
	/// 点击攻击敌人的脚本
	/// </summary>
	public BeginnersGuide_HitEnemy n_HitEnemyScript;
	/// <summary>
	/// 刀光脚本
	/// </summary>
	public TrailRenderer_AllEffect n_TrailRendererAllEffectScript;
	
	/// <summary>
	/// 编队按钮脚本
	/// </summary>
	public BeginnerGuide_BottomBarButton n_FormationButton;
	
	/// <summary>
	/// 布阵按钮脚本
	/// </summary>
	public BeginnerGuide_BottomBarButton n_MisstionButton;
	
	/// <summary>
	/// 背景
	/// </summary>
	public GameObject n_BGManger;
	
	/// <summary>
	/// 怪物管理
	/// </summary>
	public GameObject n_MonsterManager;
	
	/// <summary>
	/// 其他管理
	/// </summary>
	public GameObject n_OtherManager;
	
	public GameObject n_ItemManager;
	
	public GameObject n_OpenTipsManager;//点击开宝箱Object
	
	/// <summary>
	/// 脚本控制
	/// </summary>
	public void F_SetScriptController(bool nbeController)
	{
		// Both scripts follow one flag, so tapping enemies and the trail effect are always enabled
		// or disabled as a pair.
		n_HitEnemyScript.enabled = nbeController;
		n_TrailRendererAllEffectScript.enabled = nbeController;
	}
	
	public void F_SetButtonType(BeginnerGuide_ButtonType.ButtonType nButtonType)
	{
	}
	
	public void F_SetMissButtonType(BeginnerGuide_ButtonType.ButtonType nButtonType)
	{
	}
	
	public void F_SetAllManagerStatus(bool nbeOpen)
	{
		// Opening turns back on only the background and the scripts; the monster and other groups
		// are switched on again only by F_ResetMainUIPanel.
		if(nbeOpen)
		{
			n_BGManger.SetActiveRecursively(nbeOpen);
			F_SetScriptController(nbeOpen);
		}
		else
		{
			n_BGManger.SetActiveRecursively(nbeOpen);
			n_MonsterManager.SetActiveRecursively(nbeOpen);
			n_OtherManager.SetActiveRecursively(nbeOpen);
			F_SetScriptController(nbeOpen);
		}
		
	}
	
	public void F_SetItemManagerStatus(bool nStatus)
	{
		if(nStatus)
		{
			// Showing items hides monsters and other objects first; hiding items leaves those two
			// groups as they are.
			n_MonsterManager.SetActiveRecursively(false);
			n_OtherManager.SetActiveRecursively(false);
		}
		
		n_BGManger.SetActiveRecursively(nStatus);
		F_SetScriptController(nStatus);
		n_ItemManager.SetActiveRecursively(nStatus);
	}
	
	public void F_SetBox()
	{
	}
	
	public void F_SetOpenTipsStatus(bool nStatus)
	{
		n_BGManger.SetActiveRecursively(nStatus);
		F_SetScriptController(nStatus);
		
		// The item group is hidden whether nStatus is true or false, so showing the open-tips
		// group always clears the item group.
		n_ItemManager.SetActiveRecursively(false);
		n_OpenTipsManager.SetActiveRecursively(nStatus);
	}
	
	public void F_ResetMainUIPanel()
	{
		// Restores the plain main view: background, monsters and other objects on, with the tips
		// and item overlays off.
		n_BGManger.SetActiveRecursively(true);
		n_MonsterManager.SetActiveRecursively(true);
		n_OtherManager.SetActiveRecursively(true);
		
		n_OpenTipsManager.SetActiveRecursively(false);
		n_ItemManager.SetActiveRecursively(false);
	}
	
	public void F_SetFinishMainUIPanel()
	{
		n_OpenTipsManager.SetActiveRecursively(false);
	}
}
