/*
 * Forwards a click to the assigned PUR_Manager's F_ListPanel_SortButton.
 */
using UnityEngine;

public class PUR_ListPanel_SortButton : MonoBehaviour {

    public PUR_Manager n_PUR_Manager;

	void OnClick () {
        n_PUR_Manager.F_ListPanel_SortButton();
	}
}
