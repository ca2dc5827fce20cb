/*
 * Passes one message's sender, account, ID, time and description to the reply button and its
 * labels.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemManager_Reply : MonoBehaviour 
{
    public Friend_MessageListCell_ItemButton_Reply n_Button;
    public Friend_MessageListCell_ItemLableManager_Reply n_LableManager;


    public void F_InitData(FriendNetDataType.FriendMessageData nData)
    {
        n_Button.F_SetMessageData(nData.n_Sender, nData.n_Account, nData.n_MessageID);
        n_LableManager.F_InitData(nData.n_Sender, nData.n_Time, nData.n_Description);
    }
}
