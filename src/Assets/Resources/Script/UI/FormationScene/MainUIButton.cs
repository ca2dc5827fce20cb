/*
 * Click handler for a formation slot button. It stores the slot's tag and captain indices, then on
 * click either hands them to the captain-switching flow or records the slot on MainUIButtonManager
 * and runs the action for its button type.
 */
using UnityEngine;

public class MainUIButton : MonoBehaviour {

	public MainUIButtonManager.MainUIButtonType n_MainUIButtonType  = MainUIButtonManager.MainUIButtonType.ChangeButton;
	private int n_TagIndex = 0;
	public int n_CaptainIndex;
	
	public int TagIndex
	{
		get{return n_TagIndex;}
	}
	
	public void F_SetIconTagIndex(int TagIndex, int CaptainIndex)
	{
		n_TagIndex = TagIndex;
		n_CaptainIndex = CaptainIndex;
	}
	
	void OnClick()
	{
		// While a captain switch is in progress, the click is consumed here and the normal button
		// action below never runs.
		if (CreateIconManager.getInstance() != null && CreateIconManager.getInstance().isCaptainSwitching)
		{
			IconManager im = transform.parent.parent.GetComponent<IconManager>();
			if (im != null)
			{
				CreateIconManager.getInstance().OnClickIconWhileSwitching(n_TagIndex, n_CaptainIndex);
			}
			return;
		}

		GameObject FormationManager = GameObject.FindGameObjectWithTag("FormationManager");
		if(n_MainUIButtonType.Equals(MainUIButtonManager.MainUIButtonType.ChangeButton))
		{
            FormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>().F_SetCreateListType(CreateListCellManager.CreateListType.MonsterListType);
		}
		FormationManager.GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIButtonManager>().F_SetOnPressButtonIndex(n_TagIndex);
		FormationManager.GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIButtonManager>().F_ButtonFunction(n_MainUIButtonType);
	}
}
