/*
 * Holds which of two top-bar buttons, confirm or cancel, should be shown, and applies that choice
 * on request. F_SetTopBarButtonStatus only stores the type; nothing changes on screen until
 * F_SetTopBarButtonShowStatus is called.
 */
using UnityEngine;

public class PUR_ListPanel_TopBarUIButtonManager : MonoBehaviour
{
	public enum ButtonType{Null = 0,CanelButton = 1,MakeSureButton = 2}
	public GameObject n_MakeSureButton;
	public GameObject n_CancelButton;
	/// <summary>
	/// The stored choice starts as Null, so showing the buttons before any status is set hides
	/// both.
	/// </summary>
	ButtonType n_ButtonType = ButtonType.Null;
	
	public void F_SetTopBarButtonShowStatus()
	{
	   // Both buttons are hidden first, so at most one is visible afterwards; Null and any
	   // unlisted type leave both hidden.
	   n_MakeSureButton.SetActiveRecursively(false);
	   n_CancelButton.SetActiveRecursively(false);
	
	   switch(n_ButtonType)
	   {
	   case ButtonType.MakeSureButton:
	       n_MakeSureButton.SetActiveRecursively(true);
	   break;
	   case ButtonType.CanelButton:
	       n_CancelButton.SetActiveRecursively(true);
	   break;
	   }
	}
	public void F_SetTopBarButtonStatus(ButtonType nButtonType)
	{
	    n_ButtonType = nButtonType;
	}
}
