/*
 * Drives a lucky-draw button that is either a single draw or a ten draw. Setting cd updates the
 * countdown and, for single draws only, switches between paid and free text. Clicks go to the
 * shared button manager instance with index -1 for a single draw and -2 for a ten draw. InitData
 * must run before any click, because purchases pass the ShopData it builds.
 */
using UnityEngine;

public class LuckyPoke : MonoBehaviour {
	
	public enum Type{
		one = 1,
		ten,
	}
	
	private int currentTime;
	public int cd{
		set{
			SetFreeCD(value);
		}
		get{
			return currentTime;
		}
	}
	public UILabel priceLabel;
	public UILabel timeLabel;
	public UILabel btnFont;
	public string freeText;
	public string[] btnTest;
	public Type type;
	
	private ShopConfigDB.ShopData n_ShopData;
	
	public int cost = 280;
	private bool isFree = false;
	
	/// <summary>
	/// For a single draw, zero or less marks it free. A ten-draw button only stores the value.
	/// </summary>
	private void SetFreeCD(int cd){
		currentTime = cd;
		if(type == Type.one){
			if(cd>0){
				timeLabel.text = GetTimeData(cd);
				// btnTest needs at least two entries: index 0 is the paid text and index 1 is the
				// free text.
				btnFont.text = btnTest[0];
				isFree = false;
			}else{
				timeLabel.text = freeText;
				btnFont.text = btnTest[1];
				isFree = true;
			}
		}
	}
	
	private string GetTimeData(int cd){
		// Hours use integer division, so 150 shows 2. Unlike the cell countdown, there is no day
		// unit here.
		if(cd > 59){
			cd /= 60;
			return "免费时间：" + cd.ToString() + "小时后";
		}else{
			return "免费时间：" + cd.ToString() + "分后";
		}
	}
	
	public void OnClickButton(){
		if(type == Type.one){
			if(!isFree){
				OnBuy(-1);
			}else{
				OnFree();
			}
		}else{
			OnBuy(-2);
		}
	}
	
	public void InitData(ShopConfigDB.ShopData data,ShopConfigDB.ShopData oldData){
		// Copies oldData, then overwrites only the price and discount from data.
		n_ShopData = new ShopConfigDB.ShopData(oldData);
		n_ShopData.m_ShopItemPrice = data.m_ShopItemPrice;
		n_ShopData.m_ShopItemOff = data.m_ShopItemOff;
		if(priceLabel != null){
			priceLabel.text = n_ShopData.m_ShopItemPrice.ToString();
		}
	}
	
	#region About Button
	private void OnBuy(int index){
		Shop_ListCell_LuckyPokeButtonManager.getInstance().F_ButtonFunction(index, n_ShopData, ShopConfigDB.SaleType.LuckyPoke);
	}
	
	private void OnFree(){
		Shop_ListCell_LuckyPokeButtonManager.getInstance().F_FreeBuyButtonFunction(-1, n_ShopData, ShopConfigDB.SaleType.LuckyPoke);
		Shop_CreateListCellManager.getInstance().UpdateFreeBuyToServer();
		if(Application.loadedLevelName == "FirstShop")
		{
			GameObject.Find("00True_FirstShop").GetComponent<TrueData_FirstShopMgr>().Update_Step();
		}
	}
	#endregion
}
