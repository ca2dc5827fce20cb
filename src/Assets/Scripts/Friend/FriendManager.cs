/*
 * Holds the main friend panel reference and can deactivate every object in m_CloseObj.
 */
using UnityEngine;

public class FriendManager : MonoBehaviour {
	
	public GameObject n_MainUIPanel;

	public GameObject[] m_CloseObj;

	private void ResetPanel(){
		foreach(GameObject temp in m_CloseObj){
			temp.SetActiveRecursively(false);
		}
	}

}
