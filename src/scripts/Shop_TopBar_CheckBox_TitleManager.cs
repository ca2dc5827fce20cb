/*
 * Sets three top-bar tab titles at Start from DBManager strings with IDs 75, 76 and 77.
 */
using UnityEngine;

public class Shop_TopBar_CheckBox_TitleManager : MonoBehaviour {

public UILabel n_LableHot;
public UILabel n_LableLuckyPoke;
public UILabel n_LableItem;
public UILabel n_LableIndiviDual;
private DBManager n_DBManager;
// Use this for initialization
void Start () {
	
	// The DBManager reference is looked up by tag only if it is not already set.
	if(n_DBManager == null)
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	
	n_LableHot.text = n_DBManager.F_GetStrById(75);
	n_LableLuckyPoke.text = n_DBManager.F_GetStrById(76);
	n_LableItem.text = n_DBManager.F_GetStrById(77);
	
}
}
