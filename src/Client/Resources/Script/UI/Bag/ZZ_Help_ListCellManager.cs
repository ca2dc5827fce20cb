/*
 * Holds the references for one list cell: its labels, star container, icon and two buttons. It
 * passes a delegate and the cell index to either button's ZZ_Help_ListCellButton.
 * ZZ_Help_CreateListCellManager fills these in, storing the entry's data-array position as the tag
 * index.
 */
using UnityEngine;

public class ZZ_Help_ListCellManager : MonoBehaviour {

	public UILabel n_LableName = null;
	public UILabel n_LableLevel = null;
	public GameObject n_StarManager = null;
	
	public GameObject n_BtnIcon = null;

	public ZZ_Help_ListCellButton n_ChangeButtonScript = null;
	public ZZ_Help_ListCellButton n_IconButtonScript = null;

	private int n_TagIndex = 0;

	public void F_SetCellTagIndex (int TagIndex) {
		n_TagIndex = TagIndex;
	}

	public int F_GetCellTagIndex () {
		return n_TagIndex;
	}

	public void F_SetChangeButtonDelegate (CustomDelegate.ReturnCellIndex nDelegate = null,int nIndex = 0) {
		n_ChangeButtonScript.F_SetDelegateAndIndex(nDelegate,nIndex);
	}

	public void F_SetIconButtonDelegate (CustomDelegate.ReturnCellIndex nDelegate = null,int nIndex = 0) {
		n_IconButtonScript.F_SetDelegateAndIndex(nDelegate,nIndex);
	}
}
