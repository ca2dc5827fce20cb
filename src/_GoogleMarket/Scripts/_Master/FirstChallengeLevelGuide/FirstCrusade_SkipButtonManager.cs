/*
 * Skips the crusade beginner guide when its button is clicked. It fires Task_Action 3, marks
 * crusade as finished, saves the Cursade guide as done and resets the guide scene ID to 0. Only
 * after all of that does it change to the XianFu_XT scene with the ShouYe bottom button type.
 */
using UnityEngine;

public class FirstCrusade_SkipButtonManager : MonoBehaviour {

	
    // Button on click
    void OnClick()
    {
        GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.Task_Action, 3, null);
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.CrusadeFinishStatus, true);
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Cursade);
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID, 0);
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }
}
