/*
 * Starts the animation on the text display at a given seat index, then sets its text from the enum
 * value.
 */
using UnityEngine;

public class ItemFontList : MonoBehaviour {
	public GameObject[] itemShowFontObj;

	public void F_PlayAnim(int nSeat, itemShowFontPre.Em_showFont m_Em_showFont )
	{
		itemShowFontObj[nSeat].GetComponent<itemShowFontPre>().F_IsPlayAnim();
		itemShowFontObj[nSeat].GetComponent<itemShowFontPre>().F_SetFontText(m_Em_showFont);
	}
}
