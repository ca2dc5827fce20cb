/*
 * Writes a shop cell's title, description and price labels. For discounted items it also shows a
 * second label with the reduced price.
 */
using UnityEngine;

public class Shop_ListCell_LuckyPoke_LableManager : MonoBehaviour {

	public UILabel n_LableTitle;
	public UILabel n_LableDescription;
	public UILabel n_LableGold;
	public UILabel n_LableGoldOff;

	public void F_IniteLable(string Title, string Des, string Gold, ShopConfigDB.ShopItemStatus n_ShopItemStatus, float Off)
	{
		n_LableTitle.text = Title;
		n_LableDescription.text = Des;
		n_LableGold.text = Gold;
		if(n_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
		{
			n_LableGoldOff.enabled = true;
			// The price is parsed back from the label, so Gold must be numeric text. For example,
			// 100 with Off 0.7 shows roughly 70, formatted as a float.
			n_LableGoldOff.text = (float.Parse(n_LableGold.text) * Off).ToString();
		}
	}
	public void SetGold(string _gold)
	{
		n_LableGold.text = _gold;
	}
}
