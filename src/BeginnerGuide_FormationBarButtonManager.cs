/*
 * Holds the formation panel manager and switches on a button type; MainUIButton is the only listed
 * case.
 */
using UnityEngine;

public class BeginnerGuide_FormationBarButtonManager : BeginnerGuide_ButtonType 
{
	/// <summary>
	/// 布阵UI操控对象
	/// </summary>
	public BeginnerGuide_FormationUIPanelManager n_FormationUIPanelManager;
	
	public void F_ButtonFunction(ButtonType nButtonType)
	{
		switch(nButtonType)
		{
			case ButtonType.MainUIButton:
			break;
		}
	}
}
