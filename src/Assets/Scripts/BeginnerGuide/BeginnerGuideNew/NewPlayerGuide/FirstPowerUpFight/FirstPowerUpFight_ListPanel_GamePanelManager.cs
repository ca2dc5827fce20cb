/*
 * Shows or hides the list screen game panel's background and button panels together.
 */
using UnityEngine;

public class FirstPowerUpFight_ListPanel_GamePanelManager : MonoBehaviour {
	
	public GameObject						n_BGPanel;
	public GameObject						n_ButtonPanel;
	
	public void F_SetPanelStatus(bool nbeShow)
	{
			n_BGPanel.SetActiveRecursively(nbeShow);
		n_ButtonPanel.SetActiveRecursively(nbeShow);
	}
}
