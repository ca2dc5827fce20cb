using UnityEngine;

/// <summary>
/// 系统消息条目 (类型 1, 5, 6, 7, 8): 显示标题与时间; 点开后的下拉内容
/// 没有奖励时是文字内容, 有奖励 (经验, 金钱, 元宝, 卡牌) 时是奖励板 MsgCardDropDownBoard
/// </summary>
public class Friend_MessageListCell_Item_SystemX_UIManager : MonoBehaviour 
{
    public UILabel n_LableTitle;
    public UILabel n_LableTime;
    /// <summary>
    /// 下拉内容: 0 文字内容, 1 奖励板 (MsgCardDropDownBoard)
    /// </summary>
    public GameObject[] n_DropDownGroups;

    private FriendNetDataType.FriendMessageData n_MessageData;

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    /// <param name="nData">消息数据</param>
    /// <param name="nIndex">条目在列表里的序号</param>
    public void F_InitData(FriendNetDataType.FriendMessageData nData, int nIndex)
    {
        n_MessageData = nData;
        n_LableTitle.text = nData.n_Title;
        n_LableTime.text = nData.n_Time;

        bool b_HasReward = F_HasValue(nData.exp) || F_HasValue(nData.gold) || F_HasValue(nData.money)
            || (!string.IsNullOrEmpty(nData.cardString) && nData.cardString != "0,0,0");

        n_DropDownGroups[0].SetActive(!b_HasReward);
        n_DropDownGroups[1].SetActive(b_HasReward);
        if (b_HasReward)
        {
            n_DropDownGroups[1].GetComponent<MsgCardDropDownBoard>().InitContent(nData.n_Title, nData.n_Description,
                new string[] { nData.exp, nData.gold, nData.money }, nData.cardString, nData.cardCount);
        }
        else
        {
            UILabel m_ContentLabel = n_DropDownGroups[0].GetComponentInChildren<UILabel>();
            if (null != m_ContentLabel)
            {
                m_ContentLabel.text = nData.n_Description;
            }
        }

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

    private bool F_HasValue(string nValue)
    {
        return !string.IsNullOrEmpty(nValue) && nValue != "0";
    }
}
