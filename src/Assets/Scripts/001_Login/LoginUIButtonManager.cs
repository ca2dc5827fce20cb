/*
 * Switches login pages through the GamePanelManager on the same object, storing the previous page
 * before selecting the new one.
 */
using UnityEngine;

public class LoginUIButtonManager : MonoBehaviour {

    public void F_SelectChangeUI(GamePanelManager.LoginUIType n_LoginUIType,GamePanelManager.LoginUIType n_LastUIType) {
        GetComponent<GamePanelManager>().F_SetLastUIType(n_LastUIType);         //设置上次访问的页面
        GetComponent<GamePanelManager>().F_SelectUI(n_LoginUIType);             //更换当前页面
    }
}
