/*
 * Switches a shop cell's use button between an active look and a greyed, unclickable look;
 * Shop_ListCell_ItemManager picks the state from how many of the item the player owns.
 */
using UnityEngine;

public class Shop_ListCell_ButtonManager : MonoBehaviour {

public enum UseButtonStatus
{
	CanUse,
	CantUse
}

public GameObject n_ButtonUse;
public GameObject n_ButtonBuy;
public UISprite n_ButtonSprite;
public UILabel n_ButtonLable;

public void F_SetUseButtonStatus(UseButtonStatus n_UseButtonStatus)
{
	if (n_UseButtonStatus == UseButtonStatus.CanUse)
	{
		n_ButtonSprite.spriteName = "P_purpleBtnBG";
		// Each RGB channel is given on a 0–255 scale and divided by 255, because Unity's Color
		// takes values from 0 to 1.
		n_ButtonLable.color = new Color(((float)31) / ((float)255), ((float)54) / ((float)255), ((float)88) / ((float)255),1);
		n_ButtonUse.GetComponent<BoxCollider>().enabled = true;
	}
	else
	{
		n_ButtonSprite.spriteName = "P_GrayBtnBG";
		n_ButtonLable.color = new Color(((float)85) / ((float)255), ((float)85) / ((float)255), ((float)85) / ((float)255),1);
		n_ButtonUse.GetComponent<BoxCollider>().enabled = false;
	}
}
}
