/*
 * Passes a system message to its button and labels. The delegate and data index go only to the
 * button, which calls the delegate with that index after an add returns "1".
 */
using UnityEngine;

public class Friend_MessageListCell_ItemManager_System : MonoBehaviour 
{
    public Friend_MessageListCell_ItemButton_System n_Button;
    public Friend_MessageListCell_ItemLableManager_System n_LableManager;


	public void F_InitData(FriendNetDataType.FriendMessageData nData, CustomDelegate.ReturnCellIndex nDelegate = null, int nDataIndex = 0)
    {
		n_Button.F_SetMessageData(nData.n_Sender, nData.n_Account, nData.n_MessageID, nDelegate, nDataIndex);
        n_LableManager.F_InitData(nData.n_Sender, nData.n_Time, nData.n_Description);
    }

	/// <summary>
	/// Updates only the index the button hands back.
	/// </summary>
	public void F_SetDataIndex(int nDataIndex = 0)
	{
		n_Button.F_SetDataIndex(nDataIndex);
	}
}
