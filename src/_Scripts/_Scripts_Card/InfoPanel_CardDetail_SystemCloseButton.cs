/*
 * Forwards a click to the card detail panel's close handler only while n_CloseFunctionAcviteStatus
 * is true.
 */
using UnityEngine;

public class InfoPanel_CardDetail_SystemCloseButton : MonoBehaviour
{
	public CardDetail_InfoPanelManager n_CardDetailInfoPanelManager;
	public bool n_CloseFunctionAcviteStatus;
	
	private void OnClick ()
	{
		if(n_CloseFunctionAcviteStatus){
			n_CardDetailInfoPanelManager.F_CloseButton();
		}
	}
}
