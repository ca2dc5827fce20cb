using UnityEngine;

public class Friend_MessageListCell_Item_System_UIManager : MonoBehaviour 
{
    public Friend_MessageListCell_Item_System_LableManager n_LableManager;
    public Friend_MessageListCell_Item_System_Button n_Button;
    public MenuShow n_MenuShowManager;
    public Friend_MessageListCell_Item_DropDownMenu_HideMenuButton n_HideMenuButton;

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    /// <param name="nData"></param>
    public void F_InitData(FriendNetDataType.FriendMessageData nData, int nIndex)
    {
        n_Button.F_SetMessageData(nData.n_MessageID, nIndex);
		n_HideMenuButton.F_SetButtonIndex(nIndex);
        n_LableManager.F_InitData(nData.n_Description, nData.n_Time);
    }

    /// <summary>
    /// 移动下拉菜单函数实现
    /// </summary>
    /// <param name="nMoveDistance"></param>
    public void F_MenuMoveFunction(float nMoveDistance)
    {
        n_MenuShowManager.F_MoveMenuFunction(nMoveDistance);
    }
}
