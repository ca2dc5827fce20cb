/*
 * Exposes the buy button so Shop_BuyTipsButtonManager can give it its index.
 */
using UnityEngine;

public class Shop_BuyTipsBtnObjManager : MonoBehaviour 
{
    public GameObject n_ButtonBuy;
}
