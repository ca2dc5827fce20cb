/*
 * Sends its stored cell index to a delegate when NGUI reports a click, but only once a delegate
 * and an index other than -1 have been set.
 */
using UnityEngine;

public class ZZ_Help_ListCellButton : MonoBehaviour {

	private CustomDelegate.ReturnCellIndex n_Delegate = null;

	private int n_Index = -1;
	
	public void F_SetDelegateAndIndex (CustomDelegate.ReturnCellIndex nDelegate = null, int nIndex = -1) {
		n_Delegate = nDelegate;
		n_Index = nIndex;
	}

	void OnClick () {
		if(n_Delegate != null && n_Index != -1){
			n_Delegate(n_Index);
		}
	}
}
