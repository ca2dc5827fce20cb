/*
 * Writes the title, description, count and price texts on a shop cell, plus a discounted price
 * when the item is Off.
 */
using UnityEngine;

public class Shop_ListCell_LableManager : MonoBehaviour {

public UILabel n_LableTitle;
public UILabel n_LableDescription;
public UILabel n_LableItemCount;
public UILabel n_LableGold;
public UILabel n_LableGoldOff;

public void F_IniteLable(string Title, string Desc, string Count, string Gold, ShopConfigDB.ShopItemStatus n_ShopItemStatus,float Off)
{
	n_LableTitle.text = Title;
	n_LableDescription.text = Desc;
	n_LableItemCount.text = Count;
	n_LableGold.text = Gold;
	if (n_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
	{
		n_LableGoldOff.enabled = true;
		// Gold must be an integer string here, since int.Parse throws otherwise. For example,
		// "100" with Off 0.7 shows 70.
		int _GoldOff = (int)(int.Parse(n_LableGold.text) * Off);
		n_LableGoldOff.text = _GoldOff.ToString();
	}
}
}
