/*
 * Sends a click on the select-all button to the power-up panel's PUR_Manager.
 */
using UnityEngine;

public class PUR_ListPanel_AllSelectButton : MonoBehaviour 
{
	void OnClick()
	{
		GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>().F_AllSelectButton();
	}
}
