/*
 * Shows one cash-purchase list cell. Two labels hold the price and the cash amount as text, and a
 * marker object shows the first-purchase double bonus. The product data is passed on to the buy
 * button component.
 */
using UnityEngine;

public class ListCell_CashBuyManager : MonoBehaviour {
	
	public UILabel n_LableRMB;
	public UILabel n_LabelCash;
	public GameObject n_FirstDoubleCashObj;
	
	public CashBuyUI_BuyButton n_BuyButtonManager;
	
	public void F_SetLableText(string nRMB, string nCash)
	{
		n_LableRMB.text = nRMB;
		n_LabelCash.text = nCash;
	}
	
	public int GetRMB()
	{
		// The value is read back by parsing the label text, so the label must hold plain integer
		// digits or int.Parse throws.
		return int.Parse(n_LableRMB.text);
	}
	public int GetCash()
	{
		return int.Parse(n_LabelCash.text);
	}
	
	public void F_SetIsFirstBuyCash(bool _isFirst)
	{
		n_FirstDoubleCashObj.SetActive(_isFirst);
	}
	
	public void F_SetBuyButtonProductID(string nProductID, string nProductRMB, string nProductCash)
	{
		n_BuyButtonManager.F_SetProductID(nProductID);
        n_BuyButtonManager.F_SetProductRMBAndProductCash(nProductRMB, nProductCash);
	}
}
