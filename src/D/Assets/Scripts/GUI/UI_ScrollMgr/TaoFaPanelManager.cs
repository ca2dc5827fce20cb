/*
 * Switches between child panels of one screen by name. OnEnter finds the listed panel whose object
 * name matches, hides every other listed panel, shows the match and sends it ResetPanel. A static
 * instance set in Awake lets other scripts reach the manager.
 */
using UnityEngine;

/// <summary>
/// 讨伐界面的子界面管理: OnEnter(名字) 显示同名的子界面, 隐藏其他子界面
/// </summary>
public class TaoFaPanelManager : MonoBehaviour
{
    /// <summary>
    /// 讨伐界面的各子界面, 按对象名区分
    /// </summary>
    public GameObject[] n_Panels;

    private static TaoFaPanelManager instance;

    public static TaoFaPanelManager getInstance()
    {
        return instance;
    }

    private void Awake()
    {
        // The most recently awakened instance wins. OnDestroy clears it only if it still points
        // here, so a newer instance is kept.
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// 进入名为 nPanelName 的子界面; 没有这个子界面时保持当前显示
    /// </summary>
    public void OnEnter(string nPanelName)
    {
        GameObject enterPanel = null;
        for (int i = 0; i < this.n_Panels.Length; i++)
        {
            // With duplicate names, the last matching entry in the array is chosen.
            if (this.n_Panels[i] != null && this.n_Panels[i].name == nPanelName)
            {
                enterPanel = this.n_Panels[i];
            }
        }
        // An unknown name changes nothing, so the current panel stays visible.
        if (enterPanel == null)
        {
            Debug.LogWarning("TaoFaPanelManager: no panel " + nPanelName);
            return;
        }
        for (int i = 0; i < this.n_Panels.Length; i++)
        {
            if (this.n_Panels[i] != null && this.n_Panels[i] != enterPanel)
            {
                this.n_Panels[i].SetActive(false);
            }
        }
        enterPanel.SetActive(true);
        // Receivers without a ResetPanel method are not treated as an error.
        enterPanel.SendMessage("ResetPanel", SendMessageOptions.DontRequireReceiver);
    }
}
