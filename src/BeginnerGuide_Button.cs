/*
 * Moves the beginner guide to its configured step when clicked, through the guide UI manager found
 * on the object tagged DataManager.
 */
using UnityEngine;

public class BeginnerGuide_Button : BeginnerGuideDataType 
{
	public BeginnerGuideDataType.BeginnerGuideStep n_ButtonType;
	
	private BeginnerGuide_UIManager n_UIManager;
	
	void Start()
	{
		n_UIManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>();
	}
	
	void OnClick()
	{
		n_UIManager.F_SetGameGuideStep(n_ButtonType);
	}
}
