/*
 * Arena top menu. Tab clicks switch the arena view, taking the first int as the view type. The
 * detail button spawns a board whose button message targets this menu, and closing destroys the
 * clicked button's parent object.
 */
using UnityEngine;

public class ArenaMainMenu : MonoBehaviour
{
	//-------------------------------------------------
	public GameObject detailBoardPrefab;
	public Transform detailPanel;
	//-------------------------------------------------
	public ArenaViewHandle handle;

	//-------------------------------------------------
	public void OnClickTab(int[] indexs)
	{
		// Only the first value in the array is used; it is cast directly to
		// ArenaViewHandle.ViewType.
		handle.Show((ArenaViewHandle.ViewType)indexs[0]);
	}
		
	//-------------------------------------------------
	public void OnClickDetail()
	{
		GameObject detailBoard = InstantiateTool.InstantiateByPrefab(detailBoardPrefab,detailPanel,Vector3.one,Vector3.zero,false);
		UIButtonMessage message = detailBoard.GetComponentInChildren<UIButtonMessage>();
		message.target = gameObject;
	}
	
	//-------------------------------------------------
	public void OnClickClose(GameObject button)
	{
		Destroy(button.transform.parent.gameObject);
	}
}
