/*
 * Passes an NGUI click on the More button to the delegate the list builder set, if one has been
 * set.
 */
using UnityEngine;

public class ZZ_Help_MoreButtonManager : MonoBehaviour {
	
	private CustomDelegate.AppDelegate n_MoreButtonDelegate = null;
	
	public void F_SetMoreButtonDelegate (CustomDelegate.AppDelegate nDelegate = null) {
		n_MoreButtonDelegate = nDelegate;
	}
	
	void OnClick () {
		if(n_MoreButtonDelegate != null){
			n_MoreButtonDelegate();
		}
	}
}
