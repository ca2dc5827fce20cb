/*
 * Holds the main panel manager and a button handler that takes a button type.
 */
using UnityEngine;

public class BeginnerGuide_CoverButtonManager : BeginnerGuide_ButtonType 
{
	/// <summary>
	/// 主界面控制对象
	/// </summary>
	public BeginnerGuide_MainUIPanelManager n_MainUIPanelManager;
	
	public void F_ButtonFunction(ButtonType nButtonType)
	{
			
	}
}
