/*
 * Records whether each field is valid in n_InputStatus: the account result goes to slot 0, the
 * password result to slot 1, and other types are ignored.
 */
using UnityEngine;

public class LoginUIManager : InputStatusManager
{
	public GameObject TipsPanel;
	public GameObject n_BoxPanel;

	public override void F_SetInputStatus (InputStatusType n_InputStatusType, bool n_Status)
	{	
		switch (n_InputStatusType) {
		case InputStatusType.Account:
			n_InputStatus.SetValue (n_Status, 0);
			break;
		case InputStatusType.PassWord:
			n_InputStatus.SetValue (n_Status, 1);
			break;
		}
	}	
}
