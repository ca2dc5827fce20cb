/*
 * Skips the guide: raises Task_Action with 1, sets the stored guide scene step to 0, then switches
 * to the XianFu_XT scene with the ShouYe button type.
 */
using UnityEngine;

public class BeginnerGuide_TipsSkipButton : MonoBehaviour
{
    private void OnClick()
    {
        //引导状态设置
        GameObject gameObject = GameObject.FindGameObjectWithTag("NetManager");
        gameObject.GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.Task_Action, 1);

        GameObject dBManager = GameObject.FindGameObjectWithTag("DBManager");
        dBManager.GetComponent<DBManager>().m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID, 0);

        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }
}
