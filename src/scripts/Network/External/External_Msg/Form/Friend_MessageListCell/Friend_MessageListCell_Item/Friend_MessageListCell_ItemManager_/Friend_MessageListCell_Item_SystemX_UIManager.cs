/*
 * Fills one message list item. The ID and index go to the button and the hide-menu button, and the
 * text goes to the labels. Which of two drop-down groups is shown depends on whether the message
 * carries a reward.
 */
using UnityEngine;

public class Friend_MessageListCell_Item_SystemX_UIManager : MonoBehaviour 
{
    public Friend_MessageListCell_Item_System_LableManager n_LableManager;
    public Friend_MessageListCell_Item_System_Button n_Button;
    public MenuShow n_MenuShowManager;
    public Friend_MessageListCell_Item_DropDownMenu_HideMenuButton n_HideMenuButton;
    /// <summary>
    /// 下拉内容: 0 文字内容, 1 奖励板 (MsgCardDropDownBoard)
    /// </summary>
    public GameObject[] n_DropDownGroups;

    /// <summary>
    /// Kept so F_GetMessageData can hand the message back later.
    /// </summary>
    private FriendNetDataType.FriendMessageData n_MessageData;

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    /// <param name="nData"></param>
    public void F_InitData(FriendNetDataType.FriendMessageData nData, int nIndex)
    {
        n_Button.F_SetMessageData(nData.n_MessageID, nIndex);
		n_HideMenuButton.F_SetButtonIndex(nIndex);
        n_LableManager.F_InitData(nData.n_Description, nData.n_Time);
        n_MessageData = nData;

        // Any nonzero exp, gold or money counts as a reward, and so does any card string other
        // than empty or "0,0,0". Example: exp "0", gold "", money "50" gives true.
        bool b_HasReward = F_HasValue(nData.exp) || F_HasValue(nData.gold) || F_HasValue(nData.money)
            || (!string.IsNullOrEmpty(nData.cardString) && nData.cardString != "0,0,0");
        // Exactly one of the two groups is active: the plain text group or the reward board.
        n_DropDownGroups[0].SetActive(!b_HasReward);
        n_DropDownGroups[1].SetActive(b_HasReward);
        if (b_HasReward)
        {
            n_DropDownGroups[1].GetComponent<MsgCardDropDownBoard>().InitContent(nData.n_Title, nData.n_Description,
                new string[] { nData.exp, nData.gold, nData.money }, nData.cardString, nData.cardCount);
        }
        // The list item component is optional; the flag is set only if it is present.
        Friend_ListItem m_ListItem = GetComponent<Friend_ListItem>();
        if (null != m_ListItem)
        {
            m_ListItem.HasReward = b_HasReward;
        }
    }

    /// <summary>
    /// 得到消息数据
    /// </summary>
    public FriendNetDataType.FriendMessageData F_GetMessageData()
    {
        return n_MessageData;
    }

    /// <summary>
    /// Null, "" and "0" all mean no value; any other string, even "00", counts as a value.
    /// </summary>
    private bool F_HasValue(string nValue)
    {
        return !string.IsNullOrEmpty(nValue) && nValue != "0";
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
