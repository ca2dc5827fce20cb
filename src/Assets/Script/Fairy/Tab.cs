/*
 * A tab button that, when clicked, marks itself selected among its siblings and forwards its
 * indexs array to target via SendMessage; a locked tab only sends lockFunctionName and changes no
 * selection.
 */
using UnityEngine;

/**
*class: Tab
*desc:页签按钮，点击时选中自己、取消同组页签，并把下标发给目标（锁定时发锁定消息）
*/
public class Tab : UIButton
{
    public GameObject target;                           // 接收消息的对象
    public string functionName = "OnClickTab";          // 点击时调用，参数为indexs
    public string lockFunctionName = "OnClickLockTab";  // 锁定时点击调用，参数为indexs
    public int[] indexs = new int[] { 0 };              // 页签下标
    public bool isLock;                                 // 是否锁定
    public GameObject selectedObj;                      // 选中时显示

    void OnClick()
    {
        if (isLock)
        {
            if (target != null)
            {
                // DontRequireReceiver lets a target without the method be skipped without an
                // error.
                target.SendMessage(lockFunctionName, indexs, SendMessageOptions.DontRequireReceiver);
            }
            return;
        }
        // 同组的页签只选中一个
        Tab[] group = transform.parent != null ? transform.parent.GetComponentsInChildren<Tab>() : new Tab[] { this };
        foreach (Tab tab in group)
        {
            if (tab.selectedObj != null)
            {
                tab.selectedObj.SetActiveRecursively(tab == this);
            }
        }
        if (target != null)
        {
            target.SendMessage(functionName, indexs, SendMessageOptions.DontRequireReceiver);
        }
    }
}
