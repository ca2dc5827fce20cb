/*
 * Sets the image parts of a shop cell: the item icon loaded through AtlasManager, a Hot, Off or
 * Recommend sign, and a cash or gold currency icon. F_InitSign and F_InitIcon only turn sprites
 * on. F_SetEnable is the only method here that switches both currency icons on or off together.
 */
using UnityEngine;

public class Shop_ListCell_LuckyPoke_ImageManager : MonoBehaviour {
	
	public UIFilledSprite n_ImageIcon;
	public UIFilledSprite n_SignHot;
	public UIFilledSprite n_SignOff;
	public UIFilledSprite n_SignOffLine;
	public UIFilledSprite n_SignRecommend;
	public UIFilledSprite n_IconCash;
	public UIFilledSprite n_IconGold;
	
	public UIFilledSprite n_SignItem;
	
	public void F_InitImage(string ImageURL = "WQ_0022.png")
	{
		AtlasManager n_AtlasManger = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		print("F_Invoke<F_InitImage>(ImageURL = " + ImageURL + ")");
		// Loads the picture from the card icon atlas into the existing filled sprite object, so no
		// new object is created.
		n_AtlasManger.F_ChangeCardAtlas(n_ImageIcon.transform.gameObject, ImageURL, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
	}
	public void F_InitCustonImage(string ImageURL = "WQ_0022.png")
	{
		AtlasManager n_AtlasManger = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		// Unlike F_InitImage, this uses a general image atlas with a fixed 128 by 128 source
		// rectangle.
		n_AtlasManger.F_ChangeImageAtlas(n_ImageIcon.transform.gameObject, ImageURL, new Rect(0, 0, 128, 128), AtlasManager.SpriteType.FilledSprite);
	}
	
	public void F_InitSign(ShopConfigDB.ShopItemStatus n_ShopItemStatus, float Off = 0.7f)
	{
		switch(n_ShopItemStatus)
		{
		case ShopConfigDB.ShopItemStatus.Hot:
			n_SignHot.enabled = true;
			break;
		case ShopConfigDB.ShopItemStatus.Off:
			n_SignOff.enabled = true;
			n_SignOffLine.enabled = true;
			// Appends Off multiplied by ten as text, so the discount must produce a string that
			// matches a sprite name in the atlas.
			n_SignOff.spriteName = "shangcheng_XT_huodong_" + (Off * 10);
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
	
	public void F_SetEnable(bool _isEnable)
	{
		n_IconCash.enabled = _isEnable;
		n_IconGold.enabled = _isEnable;
	}
	
	public void F_InitItem(bool nStatus)
	{
		n_SignItem.enabled = nStatus;
	}
}
