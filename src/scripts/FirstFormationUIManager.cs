/*
 * Runs the formation tutorial one step at a time. Start looks up shared managers by tag and enters
 * step One. After that, each call to F_SetGameGuideStep stores the step and reconfigures the guide
 * panel: it sets the finger animation, tip cover and tip text, and chooses which formation,
 * detail, list and main-UI views show. Steps One to Nine change only UI and alert state. Step Ten
 * also writes completion data through the login data and clicks the lineup button. The managers
 * are assigned only in Start, so a step set before Start has run finds them unset.
 */
using UnityEngine;

public class FirstFormationUIManager : MonoBehaviour {
	/// <summary>
	/// Assigned in the Inspector, because nothing in this class sets it; every step's UI changes go
	/// through this panel manager.
	/// </summary>
	public BeginnerGuide_FormationUIPanelManager n_BeginnerGuideFormationUIPanelManager;
	
	private AlertMgr n_AlertManager;
	private DBManager n_DBManager;
	private EventManager n_EventManager;
	private BeginnerGuide_Manager n_BeginnerGuide_Manager;
	private DelegateMgr n_DelegateMgr;
	
	private BeginnerGuideDataType.BeginnerGuideStep n_BeginnerGuideStep;//引导步骤
	
	void Start () {
		// FindGameObjectWithTag returns null when no object carries the tag, so a missing
		// "EventManager" or "NetManager" object makes these GetComponent calls throw a
		// NullReferenceException; AlertMgr and EventManager share one object, and the guide and
		// delegate managers share the "NetManager" one.
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_EventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
		n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();
		n_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		
		n_BeginnerGuideStep = BeginnerGuideDataType.BeginnerGuideStep.One;
		// Besides storing the step, this call applies step One's layout, which is what first shows
		// the guide.
		F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.One);
	}
	
	/// <summary>
	/// 设置新手引导步骤
	/// </summary>
	/// <param name="nStep"></param>
	public void F_SetGameGuideStep( BeginnerGuideDataType.BeginnerGuideStep nStep ){
		// Stored before any side effects, so F_Get_N_BeginnerGuideStep already reports the new
		// step while that step's UI is being built.
		n_BeginnerGuideStep = nStep;
		
		// Step Ten runs twice in effect: this block makes the Formation guide request with -1 and
		// a log request, and then the switch case below saves completion and navigates away.
		if(nStep == BeginnerGuideDataType.BeginnerGuideStep.Ten){
			n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Formation, -1);
			CommonTool.SendLogRequest(110);
		}
		
		switch(nStep){
			case BeginnerGuideDataType.BeginnerGuideStep.One:{//阵容UI出来时的状态
				// Every visible step starts with F_ResetAniamtoin, which clears the previous
				// step's animations before the new finger and cover are set.
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(418);
				n_BeginnerGuideFormationUIPanelManager.F_SetMainUIStatus(FirstFormation_MainUIManager.ChangeMainUIIconStatusType.Old);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Two:{//点击开启下个位置的按钮
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				
				// Step Two only clears animations and hides the second tip panel, leaving the tip
				// text from the last step in place; step Four turns that panel back on.
				n_BeginnerGuideFormationUIPanelManager.n_TipsManager2.gameObject.SetActiveRecursively(false);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Three:{//点击开启下个位置的按钮
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Four:{//出提示你开启成功的消息框(确定按钮所在位置)
				// The alert result is set to OK with an empty string before the guide highlights
				// the confirm button.
				n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation3);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(420);
				n_BeginnerGuideFormationUIPanelManager.n_TipsManager2.gameObject.SetActiveRecursively(true);
				
				n_BeginnerGuideFormationUIPanelManager.F_SetMainUIStatus(FirstFormation_MainUIManager.ChangeMainUIIconStatusType.OpenNewSlotAfter);
				
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Five:{//点击卡牌1指引
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation4);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation4);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(421);
				// Hiding the formation panel and showing the card list puts the list in front for
				// the card-selection hint; step Six brings the formation panel back.
				n_BeginnerGuideFormationUIPanelManager.F_SetFormationUIPanelShowStatus(false);
				n_BeginnerGuideFormationUIPanelManager.F_SetListUIStatus(FirstFormation_ListUIManager.ListUIType.CardList);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Six:{//点击兵种1指引
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation5);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation5);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(422);
				n_BeginnerGuideFormationUIPanelManager.F_SetFormationUIPanelShowStatus(true);
				n_BeginnerGuideFormationUIPanelManager.F_SetMainUIStatus(FirstFormation_MainUIManager.ChangeMainUIIconStatusType.ChangeSlotAfter);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Seven:{//点击装备指引
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation6);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation6);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(423);
				// The detail panel opened here is closed again in step Eight, which also hides the
				// formation panel and swaps to the weapon list.
				n_BeginnerGuideFormationUIPanelManager.F_SetDetailUIPanelShowStatus(true);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Eight:{//点击兵餐1装备指引
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation7);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation7);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(424);
				
				n_BeginnerGuideFormationUIPanelManager.F_SetDetailUIPanelShowStatus(false);
				n_BeginnerGuideFormationUIPanelManager.F_SetFormationUIPanelShowStatus(false);
				n_BeginnerGuideFormationUIPanelManager.F_SetListUIStatus(FirstFormation_ListUIManager.ListUIType.WeaponList);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Nine:{//指引完成
				n_BeginnerGuideFormationUIPanelManager.F_ResetAniamtoin();
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation8);
				// Text 425 is fetched and every "{0}" in it is replaced by the logged-in player's
				// name, so a text of "Done, {0}" with the name Player1 becomes "Done, Player1";
				// this uses the string overload of F_SetTipsText rather than an id.
				string tempStr = n_DBManager.F_GetStrById(425).Replace("{0}", n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
				n_BeginnerGuideFormationUIPanelManager.F_SetTipsText(tempStr);
				
				n_BeginnerGuideFormationUIPanelManager.F_SetFormationUIPanelShowStatus(true);
				n_BeginnerGuideFormationUIPanelManager.F_SetMainUIStatus(FirstFormation_MainUIManager.ChangeMainUIIconStatusType.ChangeSlotAfter);
				break;
			}
			case BeginnerGuideDataType.BeginnerGuideStep.Ten:{//记录完成
				// Marks the formation guide finished, sets the guide scene id to 0 and saves the
				// Formation guide status, in that order, before leaving the guide.
				n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.FormationFinishStatus, true);
				n_DBManager.m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID, 0);
				n_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Formation);
				// Requires a UnderBarNew_BtnMgr on this same GameObject, because GetComponent
				// returns null otherwise and the call would throw.
				gameObject.GetComponent<UnderBarNew_BtnMgr>().F_Click_Zhengrong();
				break;
			}
		}
	}
	
	/// <summary>
	/// 获得设置的引导步骤
	/// </summary>
	/// <returns></returns>
	public int F_Get_N_BeginnerGuideStep(){
	    // Returns the enum's underlying integer, so callers must compare it against
	    // BeginnerGuideStep's numeric values.
	    return (int)n_BeginnerGuideStep;
	}
}
