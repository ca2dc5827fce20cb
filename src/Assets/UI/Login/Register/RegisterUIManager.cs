/*
 * Records the pass or fail of each registration field in a slot of the inherited n_InputStatus
 * array, one slot per field type.
 */
using UnityEngine;

public class RegisterUIManager : InputStatusManager
{
	public GameObject TipsPanel;

	public override void F_SetInputStatus (InputStatusType n_InputStatusType, bool n_Status)
	{
		switch (n_InputStatusType) {
		case InputStatusType.Account:
			n_InputStatus.SetValue (n_Status, 0);
			break;
		case InputStatusType.PassWord:
			n_InputStatus.SetValue (n_Status, 1);
			break;
		case InputStatusType.Name:
			n_InputStatus.SetValue (n_Status, 2);
			break;
		// Name and PassWord2 both write slot 2, so whichever was checked last decides that slot.
		case InputStatusType.PassWord2:
			n_InputStatus.SetValue (n_Status, 2);
			break;
		case InputStatusType.PhoneNumber:
			n_InputStatus.SetValue (n_Status, 3);
			break;
		}
	} 
}
