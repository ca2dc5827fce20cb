/*
 * Switches a shop cell's buy button between its paid and free objects, showing exactly one of
 * them. It can also grey the button by swapping its sprite and dimming the label to one-third
 * grey.
 */
using UnityEngine;

public class Shop_ListCell_LuckyPoke_ButtonManager : MonoBehaviour {
	
	public GameObject n_ButtonBuy;
	public GameObject n_ButtonFreeBuy;
	public UISprite n_ButtonSprite;
	public UILabel n_ButtonLable;
	
	public void F_SetButtonImage()
	{
		// No method in this class restores the normal sprite or colour.
		n_ButtonSprite.spriteName = "P_GrayBtnBG";
		n_ButtonLable.color = new Color(0.33333334f, 0.33333334f, 0.33333334f, 1);
	}
	
	public void F_SetFreeBuy(bool _isfree)
	{
		if(_isfree == true)
		{
			n_ButtonFreeBuy.SetActive(true);
			n_ButtonBuy.SetActive(false);
		}
		else
		{
			n_ButtonFreeBuy.SetActive(false);
			n_ButtonBuy.SetActive(true);
		}
	}
}
