/*
 * Shows the label panel only while one of the five material list tabs is active, and hides it for
 * every other tab type. Each call also writes the type to the Unity log.
 */
using UnityEngine;

public class PUR_ListPanel_TopBarUIManager : MonoBehaviour
{
	public GameObject  n_LablePanel;
	/// <summary>
	/// With no argument, the type defaults to PowerUpMaterialCard, so calling without an argument
	/// shows the panel.
	/// </summary>
	public void F_SetLabelPanelShowStatus(Bag_TabButtonManager.TabButtonType nType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard)
	{
		switch(nType)
		{
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
			n_LablePanel.SetActiveRecursively(true);
			break;
		default:
			n_LablePanel.SetActiveRecursively(false);
			break;
		}
		Debug.Log("Status = " + nType);
	
	}
}
