/*
 * When its checkbox turns on, sends FunctionName with the sale type to RecvTarget, which defaults
 * to this GameObject in Start. An empty FunctionName sends nothing, and a missing receiver raises
 * no error.
 */
using UnityEngine;

public class Shop_SelectSaleTypeComponent : MonoBehaviour {

public ShopConfigDB.SaleType n_UIType = 0;	
public GameObject RecvTarget = null;
public string FunctionName = null;
// Use this for initialization
void Start () {

	if (RecvTarget == null)
	{
		RecvTarget = gameObject;
	}
	
}

void OnActivate (bool mCheckMark) {
	
	if (mCheckMark == true && RecvTarget != null && string.IsNullOrEmpty(FunctionName) == false)
	{
		RecvTarget.SendMessage(FunctionName,n_UIType, SendMessageOptions.DontRequireReceiver);
	}
}

}
