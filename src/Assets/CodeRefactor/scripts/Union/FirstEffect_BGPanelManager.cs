using UnityEngine;

/// <summary>
/// 新手引导效果界面
/// </summary>
public class FirstEffect_BGPanelManager : MonoBehaviour
{
	/// <summary>
	/// 新手引导效果怪物 panel
	/// </summary>
	public FirstEffect_MonsterPanelManager n_FirstEffectMonsterPanelManager;
	/// <summary>
	/// 小提示
	/// </summary>
	public BeginnerGuideTips3Manager n_Tips3Manager;
	/// <summary>
	/// 提示覆盖动画管理器
	/// </summary>
	public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
	/// <summary>
	///  小手动画管理器
	/// </summary>
	public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
	/// <summary>
	/// 大招管理器
	/// </summary>
	public GuanQia_DaZhaoMgr n_GuanQiaDaZhaoMgr;
	/// <summary>
	/// 杀死怪物进度条
	/// </summary>
	public UIFilledSprite n_KillMonsterProgress;
	/// <summary>
	/// 杀死怪物数量
	/// </summary>
	public UILabel n_KillMonsterLable;
	/// <summary>
	/// 数据
	/// </summary>
	private DBManager n_DBManager;
	/// <summary>
	/// 初始化1
	/// </summary>
	public void F_InitScript()
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	/// <summary>
	/// 设置点击动画
	/// </summary>
	/// <param name="nAnimation"></param>
	public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)
	{
		n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
	}
	/// <summary>
	/// 设置提示覆盖动画
	/// </summary>
	/// <param name="nAnimation"></param>
	public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
	}

	/// <summary>
	///  重置动画
	/// </summary>
	public void F_ResetAniamtoin()
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
	}

	/// <summary>
	///  取消点击动画
	/// </summary>
	public void F_CancelFingerAnimation()
	{
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
	}

	/// <summary>
	/// 销毁所有怪物
	/// </summary>
	/// <param name="nDelegate"></param>
	/// <param name="nStep"></param>
	public void F_DestroyAllMonster(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
	{
		n_FirstEffectMonsterPanelManager.F_DestroyAllMonster(nDelegate, nStep);
	}

	/// <summary>
	/// 使用技能
	/// </summary>
	/// <param name="nDelegate"></param>
	/// <param name="nStep"></param>
	public void F_UseSkill(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
	{
		n_GuanQiaDaZhaoMgr.F_PlayDaZhaoAnim(GuanQia_DaZhaoMgr.EM_DaZhao.Lei, nDelegate, nStep);
	}

	/// <summary>
	/// 设置技能是否显示
	/// </summary>
	/// <param name="nStatus"></param>
	public void F_SetSkillShowStatus(bool nStatus = true)
	{
		n_GuanQiaDaZhaoMgr.gameObject.SetActiveRecursively(nStatus);
	}

    /// <summary>
	///  设置Tips位置
	/// </summary>
	/// <param name="nPositionY"></param>
    public void F_SetTipsPositionY(int nPositionY)
    {
        n_Tips3Manager.transform.localPosition = new Vector3(n_Tips3Manager.transform.localPosition.x, nPositionY, n_Tips3Manager.transform.localPosition.z);
    }
	/// <summary>
	/// 设置小提示是否显示
	/// </summary>
	/// <param name="nStatus"></param>
	public void F_SetTips3ShowStatus(bool nStatus = true)
	{
		n_Tips3Manager.gameObject.SetActiveRecursively(nStatus);
	}

	/// <summary>
	/// 设置小提示文字信息
	/// </summary>
	/// <param name="nText"></param>
	public void F_SetTipsText(string nText = "")
	{
		n_Tips3Manager.F_SetLableTextData(nText);
	}

	/// <summary>
	///设置小提示文字
	/// </summary>
	/// <param name="nTextID"></param>
	public void F_SetTipsText(int nTextID = 10)
	{
		n_Tips3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(nTextID));
	}
	public void F_ErrorTips()
	{
	}

	/// <summary>
	/// 设置小提示 覆盖panel 是否显示
	/// </summary>
	/// <param name="nStatus"></param>
	public void F_SetTipsCoverPanelStatus(bool nStatus = true)
	{
		n_Tips3Manager.F_SetCoverPanelStatus(nStatus);
	}

	/// <summary>
	///  设置小提示 覆盖 panel data 
	/// </summary>
	/// <param name="nDelegate"></param>
	/// <param name="nStep"></param>
	public void F_SetTipsCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
	{
		n_Tips3Manager.F_SetCoverPanelData(nDelegate, nStep);
	}

	/// <summary>
	///  设置小提示旁边图标 是否显示， 左边/右边	
	/// </summary>
	/// <param name="nStatus"></param>
	public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left)
	{
		n_Tips3Manager.F_SetIconShowStatus(nStatus);
	}
}
