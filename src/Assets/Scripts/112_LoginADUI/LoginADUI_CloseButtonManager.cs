/*
 * On click, reports OK with an empty message to the AlertMgr on the object tagged EventManager.
 * Then, if an object named ShouYeRightList exists, it enables that object's animation timer and
 * flags the ad as closed.
 */
using UnityEngine;

public class LoginADUI_CloseButtonManager : MonoBehaviour {

    //点击关闭按钮
    private void OnClick()
    {
        AlertMgr alertInstance = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        alertInstance.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);//暂时为重载此返回值

        //如果在首页，获得右侧功能列表实例，并开启动画
        if (GameObject.Find("ShouYeRightList") != null)
        {
            GameObject n_ShouYeRightList = GameObject.Find("ShouYeRightList");
            n_ShouYeRightList.GetComponent<ShouYeRightList_AnimMgr>().F_TimeController_Enable(true);
            n_ShouYeRightList.GetComponent<ShouYeRightList_AnimMgr>().F_IsCloseAD_SetTrue();
        }
    }

}
