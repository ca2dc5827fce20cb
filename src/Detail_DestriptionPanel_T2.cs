/*
 * Puts the given text directly into the description label.
 */
using UnityEngine;

public class Detail_DestriptionPanel_T2 : MonoBehaviour {
	//描述标签
	public UILabel n_LableDescription;

	public void F_InitData(string nText){

		n_LableDescription.text = nText;
	}
}
