/*
 * Writes formation ATK, DEF and an OnFormation/OnFormationMax count, e.g. 3 and 5 give 3/5, into
 * the TopBar's labels.
 */
using UnityEngine;

public class MainUI_BGPanelManager : MonoBehaviour {

	public GameObject TopBar;
	public void F_UpdateTopBarMessage(string ATK,string DEF,string OnFormation,string OnFormationMax){
		TopBar.GetComponent<TopBarManager> ().n_LableATK.text = ATK;
		TopBar.GetComponent<TopBarManager> ().n_LableDEF.text = DEF;
		TopBar.GetComponent<TopBarManager> ().n_LableMonsterCount.text = OnFormation + "/" + OnFormationMax;
    }
}
