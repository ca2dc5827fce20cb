/*
 * Drives the beginner-guide panel for the first skill: it forwards tip, cover and finger-animation
 * requests to its assigned managers, hands monster removal to the monster panel, and spawns the
 * skill effect under BGPanel. F_InitScript must run before F_UseSkill or the numeric F_SetTipsText
 * overload, because both read n_DBManager, which only F_InitScript assigns. Delegates and step
 * values passed in are not used here but handed on unchanged to the manager doing the work.
 */
using UnityEngine;

public class FirstSkill_BGPanelManager : MonoBehaviour {
	public FirstSkill_MonsterPanelManager n_FirstSkillMonsterPanelManager;
	public BeginnerGuideTips3Manager n_Tips3Manager;
	public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
	public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
	public GameObject n_DaZhao_All;
	public GameObject BGPanel;
	public GuanQia_DaZhaoMgr n_GuanQiaDaZhaoMgr;
	public UIFilledSprite n_KillMonsterProgress;
	public UILabel n_KillMonsterLable;
	private DBManager n_DBManager;

	public void F_InitScript() {
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}

	public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation) {
		n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
	}

	public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation) {
		n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
	}

	/// <summary>
	/// Clears both overlays at once by switching the tips cover and the finger to their Null
	/// animations.
	/// </summary>
	public void F_ResetAniamtoin() {
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
	}

	//怪物 消失
	public void F_DestroyAllMonster(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null) {
		n_FirstSkillMonsterPanelManager.F_DestroyAllMonster(nDelegate, nStep);
	}
	public void F_UseSkill(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null) {
		// The clone is reparented under BGPanel, and BGPanel is activated so the effect can show
		// even if the panel was hidden.
		GameObject daLongXiang2 = Instantiate(n_DaZhao_All) as GameObject;
		daLongXiang2.transform.parent = BGPanel.gameObject.transform;
		daLongXiang2.transform.parent.gameObject.SetActive(true);
		daLongXiang2.GetComponent<DaZhao_All_NewMgr>().F_SetMonsterX(Ohter_EffectMgr.EM_Monster.QingLong, nDelegate, nStep);
		// Position and scale are reset after reparenting because Unity keeps the world transform
		// when the parent changes; this puts the effect at the panel origin at unit scale.
		daLongXiang2.transform.localPosition = new Vector3(0, 0, 0);
		daLongXiang2.transform.localScale = new Vector3(1, 1, 1);
		// Reports the skill use through the DaoGuanXT data layer with no callback.
		n_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.DaZhao, null);
	}

	public void F_SetSkillShowStatus(bool nStatus = true) {
		// SetActiveRecursively switches the object and all of its children.
		n_GuanQiaDaZhaoMgr.gameObject.SetActiveRecursively(nStatus);
	}

	public void F_SetTipsPositionY(int nPositionY) {
		// Only Y is replaced; the current local X and Z are kept.
		n_Tips3Manager.gameObject.transform.localPosition = new Vector3(n_Tips3Manager.gameObject.transform.localPosition.x, nPositionY, n_Tips3Manager.gameObject.transform.localPosition.z);
	}
	public void F_SetTips3ShowStatus(bool nStatus = true) {
		n_Tips3Manager.gameObject.SetActiveRecursively(nStatus);
	}

	public void F_SetTipsText(string nText = "") {
		n_Tips3Manager.F_SetLableTextData(nText);
	}
	public void F_SetTipsText(int nTextID = 10) {
		// Looks up the text by id through DBManager, so F_InitScript must have run first.
		n_Tips3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(nTextID));
	}

	//错误提示
	public void F_ErrorTips() {

	}

	//提示像面板的数据
	public void F_SetTipsCoverPanelStatus(bool nStatus = true) {
		n_Tips3Manager.F_SetCoverPanelStatus(nStatus);
	}

	//提示像面板的数据
	public void F_SetTipsCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null) {
		n_Tips3Manager.F_SetCoverPanelData(nDelegate, nStep);
	}

	//提示3 icon图标
	public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left) {
		n_Tips3Manager.F_SetIconShowStatus(nStatus);
	}

	void Update() {

		F_UpdateKillMonsterData();
	}

	public void F_UpdateKillMonsterData() {
	}
}
