/*
 * On click, finds the panel tagged "MessageListCreatePanel" and asks its list manager to load the
 * next page.
 */
using UnityEngine;

public class Friend_MessageListCell_Ietm_MoreButton : MonoBehaviour 
{
	private void OnClick()
	{
		GameObject l_Object = GameObject.FindGameObjectWithTag("MessageListCreatePanel");
		l_Object.GetComponent<Friend_MessageCreateListCellManager>().F_MoreButton();
	}
}
