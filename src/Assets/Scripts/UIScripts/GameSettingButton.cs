/*
 * On click, reaches the game-setting box through the settings panel's SettingManager and
 * MainBoxManager instead of its parent, then passes its type to that box's manager.
 */
using UnityEngine;

//设置面板 内按钮接口

public class GameSettingButton : MonoBehaviour 
{
    public GameSettingButtonManager.GameSettingButtonType n_ButtonType;

    void OnClick()
    {
        GameObject t_GameSettingButtonManager = GameObject.FindGameObjectWithTag("SettingPanelManager").GetComponent<SettingManager>().n_MainBox.GetComponent<MainBoxManager>().n_BoxGameSetting;
        GameSettingButtonManager n_ButtonManager = t_GameSettingButtonManager.GetComponent<GameSettingButtonManager>();
        n_ButtonManager.F_ButtonFunction(n_ButtonType);
    }
}
