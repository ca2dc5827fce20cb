/*
 * Switches the treasure-grab screen between the main panel and the opponent-choosing panel so that
 * exactly one of the two is active. An enum value outside the two cases changes no panel and only
 * logs an error.
 */
using UnityEngine;

public class DuoBaoAllView : MonoBehaviour 
{
	//主面板所有panel
	public GameObject panel_Main;
	// 选择对手
	public GameObject panel_ChooseOpp;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	//--------------------------------------------------------
	// function	: 面板切换
	// interface: public
	// input	: EM_PANEL
	// output	: void
	// Exception: 
	//--------------------------------------------------------	
	public enum EM_PANEL
	{
		Main,
		ChooseOpp
	}
	public void F_setPanelShow(EM_PANEL em_Panel)
	{
		switch(em_Panel)
		{
		case EM_PANEL.Main:
		{
			panel_Main.SetActiveRecursively(true);
			panel_ChooseOpp.SetActiveRecursively(false);
		}
		break;
		
		case EM_PANEL.ChooseOpp:
		{
			panel_Main.SetActiveRecursively(false);
			panel_ChooseOpp.SetActiveRecursively(true);
		}
		break;
		
		default:
		{
			Debug.LogError(0);
		}
		break;
		}	
	}
}
