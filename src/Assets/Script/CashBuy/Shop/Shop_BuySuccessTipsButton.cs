/*
 * Closes the purchase-success tip on click by reporting OK with an empty value to the alert
 * manager.
 */
using UnityEngine;

public class Shop_BuySuccessTipsButton : MonoBehaviour 
{
    void OnClick()
    {
        GameObject nEventObj = GameObject.FindGameObjectWithTag("EventManager");
		nEventObj.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);	
    }
}
