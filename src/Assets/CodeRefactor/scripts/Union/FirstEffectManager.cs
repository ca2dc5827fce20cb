/*
 * Drives the training-room effect tutorial through numbered steps. Each step is reported to the
 * server, and its hints, finger and cover are switched through the BG panel manager. Start
 * resolves DBManager, initialises the panel and stores F_SetGameGuideStep as the delegate that
 * F_GetStepDelegate hands out. Step Two opens the kill phase. Kills are counted by
 * F_SetKillMonsterCount and shown by step Three, which also reveals the next hint once the count
 * has reached 5. Step Four enters the boss guide in another scene.
 */
using UnityEngine;

/// <summary>
/// 新效果管理器
/// </summary>
public class FirstEffectManager : BeginnerGuideDataType
{
	/// <summary>
	/// FirstEffect_BGPanelManager
	/// </summary>
	public FirstEffect_BGPanelManager n_FirstEffectBGPanelManager;
	/// <summary>
	/// 拖尾效果
	/// </summary>
	public TrailRenderer_AllEffect n_TrailRendererAllEffect;
	/// <summary>
	/// 步骤委托
	/// </summary>
	private CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate;
	/// <summary>
	/// DBManager
	/// </summary>
	private DBManager n_DBManager;
	/// <summary>
	/// 删除 怪物数量
	/// </summary>
	private int n_DestroyMonsterCount;
	/// <summary>
	/// 删除怪物
	/// </summary>
	private bool n_KillAllMonster = false;
	/// <summary>
	/// 显示删除怪物进度
	/// </summary>
	public UILabel n_Lable;
	/// <summary>
	/// 显示删除怪物进度
	/// </summary>
	public UIFilledSprite n_Sprite;

	//判断在第二步是否可开始杀死怪物动作
	bool n_beStartKillMonsterStatus = false;

	// Use this for initialization
	void Start ()
	{
		// F_InitScript runs before the text ID on the last line, because the panel looks text up
		// through its own DBManager.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_FirstEffectBGPanelManager.F_InitScript();

		n_BeginnerGuideStepDelegate = F_SetGameGuideStep;
		n_FirstEffectBGPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
		n_FirstEffectBGPanelManager.F_SetTipsText(472);
	}


	/// <summary>
	/// 设置 新手指引步骤
	/// </summary>
	/// <param name="nStep"></param>
	public void F_SetGameGuideStep(BeginnerGuideStep nStep)
	{
		Debug.Log("xxx = " + nStep);
		// Step Four sends -1 in place of its number; every other step sends its own value.
		if (nStep != BeginnerGuideStep.Four)
		{
		n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.EffectFinishStatus, (int)nStep);
			
		}
		else
		{
		n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.EffectFinishStatus, -1);
		}
		#region /** 切换到某一步骤 **/
		switch (nStep)
		{
			case BeginnerGuideStep.One:
				{
					n_FirstEffectBGPanelManager.F_SetTipsCoverPanelStatus(false);
					n_FirstEffectBGPanelManager.F_ResetAniamtoin();
					n_FirstEffectBGPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
					n_FirstEffectBGPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
					break;
				}
			case BeginnerGuideStep.Two:
				{
					n_FirstEffectBGPanelManager.F_SetTips3ShowStatus(false);
					n_FirstEffectBGPanelManager.F_ResetAniamtoin();
					n_FirstEffectBGPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);

					//设置滑动后新增筋斗云拖尾效果
					n_beStartKillMonsterStatus = true;
					n_TrailRendererAllEffect.F_SetOtherEffect(GameSoundManager.EM_FightEff.mine);
					break;
				}
			case BeginnerGuideStep.Three:
				{
					n_FirstEffectBGPanelManager.F_CancelFingerAnimation();
					// Each entry into step Three refreshes the counter. The follow-up hint appears
					// on the first entry after the fifth kill, and clearing n_KillAllMonster keeps
					// it from showing again.
					F_UpdateTips();
					//一旦怪物数达到5，显示第三步提示
					if (n_KillAllMonster)
					{
						n_KillAllMonster = false;
						n_FirstEffectBGPanelManager.F_SetSkillShowStatus(false);
						n_FirstEffectBGPanelManager.F_SetTips3ShowStatus(true);
						n_FirstEffectBGPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Right);
						n_FirstEffectBGPanelManager.F_SetTipsCoverPanelStatus(false);
						n_FirstEffectBGPanelManager.F_SetTipsText(473);
						
						n_FirstEffectBGPanelManager.F_ResetAniamtoin();
						n_FirstEffectBGPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
					}
					break;
				}
			case BeginnerGuideStep.Four:
				{
					n_DBManager.m_StoryObstacleDB.IsBossGuide = true;//	是否需要以BOSS场景进入战斗
					n_DBManager.F_ChangeScence("XianFu_XT",	UnderBarNew_BtnMgr.showBtn_type.XianFu);//展示练功房界面
					break;
				}
			case BeginnerGuideStep.Five:
				{
					break;
				}
		}
		#endregion
	}

	private void F_SetGameGuideStep_New()
	{
		n_FirstEffectBGPanelManager.F_SetTips3ShowStatus(false);
		F_SetGameGuideStep(BeginnerGuideStep.One);
	}

	/// <summary>
	/// 设置怪物死亡数据
	/// </summary>
	public void F_SetKillMonsterCount()
	{
		n_DestroyMonsterCount++;
		// Uses ==, so the flag is raised only at the fifth kill; a count of 6 does not raise it
		// again.
		if (n_DestroyMonsterCount == 5)
		{
			n_KillAllMonster = true;
		}
	}

	/// <summary>
	/// 获取怪物死亡数据
	/// </summary>
	public int F_GetKillMonsterCount()
	{
		return n_DestroyMonsterCount;
	}

	/// <summary>
	/// 获取委托
	/// </summary>
	public CustomDelegate.BeginnerGuideStepDelegate F_GetStepDelegate()
	{
		return n_BeginnerGuideStepDelegate;
	}

	/// <summary>
	/// 更新提示
	/// </summary>
	private void F_UpdateTips()
	{
		// Example: 3 kills show "03/06" and fill the bar to 0.5.
		n_Lable.text = "0" + n_DestroyMonsterCount + "/06";
		n_Sprite.fillAmount = (float)n_DestroyMonsterCount / 6f;
	}

	public bool F_GetStartKillMonsterStatus()
	{
		return n_beStartKillMonsterStatus;
	}

}
