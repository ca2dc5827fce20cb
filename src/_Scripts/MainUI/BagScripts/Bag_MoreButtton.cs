/*
 * Forwards a click to the BagManager on the object tagged BeibaoPanelManager.
 */
using UnityEngine;

public class Bag_MoreButtton : MonoBehaviour {

	void OnClick() {
		GameObject.FindGameObjectWithTag("BeibaoPanelManager").GetComponent<BagManager>().F_MoreButton();
	}
}
