/*
 * Routes the boss-fight step's guide requests to the tip box, tips cover, finger animation and
 * boss panel that are assigned in the Inspector. F_InitScript must run before the text-ID overload
 * of F_SetTipsText or F_ErrorTips, because both read strings through the DBManager it caches.
 * F_ResetAniamtoin puts the cover and the finger back to their null animations. The other methods
 * pass their arguments straight through to the tip box.
 */
using UnityEngine;

public class FirstPowerUpFight_BossFightUIPanelManager : MonoBehaviour {
	
	public BeginnerGuideTips3Manager            n_Tips3Manager;
	public BeginnerGuide_TipsCoverManager       n_TipsCoverManager;
	public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
	public GameObject                           n_BossPanel;
	/************private data ******************/
	private DBManager                  n_DBManager;
	public void F_InitScript()
	{
		// Caches the component on the object tagged "DBManager" for the ID-based lookups below.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	
	public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)             //请求动画
	{
		n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
	}
	
	public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)   //请求提示框
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
	}
	
	public void F_ResetAniamtoin()      //动画重置
	{
		n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
		n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
	}
	
	/// <summary>
	/// SetActiveRecursively affects the tip box and all its children; the default true shows it,
	/// false hides it.
	/// </summary>
	public void F_SetTips3ShowStatus(bool nStatus = true)                 //关闭提示框
	{
		n_Tips3Manager.gameObject.SetActiveRecursively(nStatus);
	}
	
	public void F_SetTipsPositionY(int nPositionY)                //设置提示框的位置
	{
		// Only Y is replaced: a local position of (120, 50, 0) with nPositionY 300 becomes (120,
		// 300, 0).
		n_Tips3Manager.transform.localPosition = new Vector3(n_Tips3Manager.transform.localPosition.x,nPositionY,n_Tips3Manager.transform.localPosition.z);
	}
	
	public void F_SetTipsText(string nText = "")                   //设置提示框文字
	{
		n_Tips3Manager.F_SetLableTextData(nText);             
	}
	
	public void F_SetTipsText(int nTextID = 10)                   //设置提示框文字
	{
		// The ID is resolved through the DBManager cached by F_InitScript, so that method must run
		// first.
		n_Tips3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(nTextID));             
	}
	
	/// <summary>
	/// Activates the tip box first so the message is visible even if the box was hidden, then loads
	/// a fixed string ID.
	/// </summary>
	public void F_ErrorTips()
	{
		F_SetTips3ShowStatus(true);
		n_Tips3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(415));           
	}
	
	public void F_SetTipsCoverPanelStatus(bool nStatus = true)        //设置非引导进度
	{
		n_Tips3Manager.F_SetCoverPanelStatus(nStatus);
	}
	
	public void F_SetTipsCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)   //设置非引导进度
	{
		// The defaults pass a null delegate and the Null step through unchanged.
		n_Tips3Manager.F_SetCoverPanelData(nDelegate,nStep);
	}
	
	public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left)  //设置隐私符号的位置
	{
		n_Tips3Manager.F_SetIconShowStatus(nStatus);
	}
	
	public void F_SetBossPanelShowStatus(bool nStatus = true)         
	{
		// Shows or hides the boss panel together with all its children.
		n_BossPanel.SetActiveRecursively(nStatus);
	}
	
}
