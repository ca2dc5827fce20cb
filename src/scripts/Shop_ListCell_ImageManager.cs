/*
 * Sets up the pictures on a shop list cell: the item icon from the card atlas, a currency icon for
 * the price type, and a hot, discount or recommend badge. Each method only turns sprites on, so a
 * status or price type outside its switch leaves every sprite as it was.
 */
using UnityEngine;

public class Shop_ListCell_ImageManager : MonoBehaviour {
public UIFilledSprite n_ImageIcon;
public UIFilledSprite n_SignHot;
public UIFilledSprite n_SignOff;
public UIFilledSprite n_SignOffLine;
public UIFilledSprite n_SignRecommend;
public UIFilledSprite n_IconCash;
public UIFilledSprite n_IconGold;

public void F_InitImage(string ImageURL = "WQ_0022.png")
{
	// The atlas manager is looked up by tag on every call rather than cached.
	AtlasManager n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
	n_AtlasManager.F_ChangeCardAtlas(n_ImageIcon.gameObject, ImageURL, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
}

public void F_InitSign(ShopConfigDB.ShopItemStatus n_ShopItemStatus,float Off=0.7f)
{
	switch(n_ShopItemStatus)
	{
		case ShopConfigDB.ShopItemStatus.Hot:
			n_SignHot.enabled = true;
			break;
		case ShopConfigDB.ShopItemStatus.Off:
			n_SignOff.enabled = true;
			n_SignOffLine.enabled = true;
            // The discount factor times ten names the badge sprite, so the default 0.7 selects the
            // one ending in 7.
            n_SignOff.spriteName = "shangcheng_XT_huodong_" + Off * 10;
			break;
		case ShopConfigDB.ShopItemStatus.Recommend:
			n_SignRecommend.enabled = true;
			break;
	}
}

public void F_InitIcon(ShopConfigDB.PriceType n_PriceType)
{
	switch(n_PriceType)
	{
		case ShopConfigDB.PriceType.Cash:
			n_IconCash.enabled = true;
			break;
		case ShopConfigDB.PriceType.Gold:
			n_IconGold.enabled = true;
			break;
	}
}
}
