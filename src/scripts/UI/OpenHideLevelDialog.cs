/*
 * On click, reports a Confirm result to the AlertMgr on the object tagged EventManager.
 */
using UnityEngine;

public class OpenHideLevelDialog : MonoBehaviour {
	void OnClick_OK () {
		GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm, string.Empty);
	}
}
