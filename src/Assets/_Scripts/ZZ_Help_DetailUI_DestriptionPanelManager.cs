/*
 * Sets the label's text to the given string, which is empty by default.
 */
using UnityEngine;
public class ZZ_Help_DetailUI_DestriptionPanelManager : MonoBehaviour {
	
	public UILabel n_Lable;
	
	public void F_SetDestriptionText(string nText = ""){
		n_Lable.text = nText;
	}
}
