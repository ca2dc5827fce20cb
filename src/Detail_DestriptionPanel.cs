/*
 * Fills the description label by looking up the card's config entry, then resolving its desc id to
 * text through DBManager.
 */
using UnityEngine;

public class Detail_DestriptionPanel : MonoBehaviour {
	//描述标签
	public UILabel n_Destription;
	
	public void F_InitDestription(int n_CardBaseID)
	{
		DBManager tDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		n_Destription.text = tDBManager.F_GetStrById(tDBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_CardBaseID).desc);
	}
}
