/*
 * On click, passes this button's configured tab type to PUR_Manager.F_ListPanel_TabButton.
 */
using UnityEngine;

public class PUR_ListPanel_TabButton : MonoBehaviour {

    /// <summary>
    /// 强化列表上侧页签类型
    /// </summary>
    public Bag_TabButtonManager.TabButtonType n_ButtonType;
    public PUR_Manager n_PUR_Manager;

    void OnClick()
    {
        n_PUR_Manager.F_ListPanel_TabButton(n_ButtonType);
    }
    
}
