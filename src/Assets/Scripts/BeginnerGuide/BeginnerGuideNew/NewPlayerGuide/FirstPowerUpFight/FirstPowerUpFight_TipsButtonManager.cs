/*
 * On click, closes out the power-up fight guide. It raises a task event, then records the guide as
 * finished in the login data and resets the guide scene step to 0. Last, it switches to the
 * "XianFu_XT" scene with the home tab.
 */
using UnityEngine;

public class FirstPowerUpFight_TipsButtonManager : MonoBehaviour {
	
	void OnClick()
	{
		GameObject nGameObject_NetManager = GameObject.FindGameObjectWithTag("NetManager");
        DelegateMgr n_DelegateMgr = nGameObject_NetManager.GetComponent<DelegateMgr>();
		n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action,2);
		
		GameObject nGameObject_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        DBManager n_DBManager = nGameObject_DBManager.GetComponent<DBManager>();
		// Completion is saved and the step is reset before F_ChangeScence runs, so the data is
		// already updated when the scene changes.
		n_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PowerUpFight);
		n_DBManager.m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID,0);
		n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PowerUpFightFinishStatus,true);
		
		n_DBManager.F_ChangeScence("XianFu_XT",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
	}
}
