/*
 * Shows exactly one of the main and list panels; each call activates the panel matching the type
 * and deactivates the other, recursively.
 */
using UnityEngine;

public class PUR_PanelManager : MonoBehaviour
{
	public enum ShowPanelType{MainPanel = 0,ListPanel = 1}
	public GameObject n_MainPanel;			//强化、转生主界面
	public GameObject n_ListPanel;			//选卡列表界面
	
	//只显示一个界面
	public void F_SetPanelStatus(ShowPanelType nPanelType)
	{
		n_MainPanel.SetActiveRecursively(nPanelType == ShowPanelType.MainPanel);
		n_ListPanel.SetActiveRecursively(nPanelType == ShowPanelType.ListPanel);
	}
}
