/*
 * Forwards a detail-UI system button click to the special panel manager. The exception is a
 * power-up button whose child sprite carries the GrayBtn tag: it shows a tip whose text comes from
 * the CardDetailInfoPanel's words and returns without forwarding.
 */
using UnityEngine;
public class ZZ_Help_DetailUI_SystemButton : MonoBehaviour {

	//特殊面板管理脚本
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;

	public DetailSystemButtonManager.DetailSystemButtonType n_DetailSystemButtonType;

	private DBManager n_DBManager;

	void OnClick () {	
		// Only the first UISprite found among the children is checked for the tag.
		if (n_DetailSystemButtonType == DetailSystemButtonManager.DetailSystemButtonType.PowerUpButton && transform.GetComponentInChildren<UISprite>().gameObject.tag == "GrayBtn"){
			Debug.LogWarning("Hero `s level is max, button closed!");
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			n_DBManager.n_InitTipsManager.F_InitTipsPanel();
			string word =  GameObject.FindGameObjectWithTag("CardDetailInfoPanel").GetComponent<CardDetail_InfoPanelManager>().words;
			n_DBManager.n_InitTipsManager.F_InitTips(n_DBManager.n_TipsPrefab,word,-70,false,null);
			return;
		}
		n_SpecialPanelManager.F_DetailUI_SystemButtonFunction(n_DetailSystemButtonType);
			

	}
}
