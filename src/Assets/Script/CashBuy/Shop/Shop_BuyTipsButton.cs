/*
 * Sends a click to the Shop_BuyTipsButtonManager two levels up, passing this button's type and the
 * index set through F_SetButtonIndex.
 */
using UnityEngine;

public class Shop_BuyTipsButton : MonoBehaviour
{
    private int n_Index;

    public Shop_BuyTipsButtonManager.ButtonType n_ButtonType;

    void OnClick()
    {
        gameObject.GetComponent<Transform>().parent.parent.GetComponent<Shop_BuyTipsButtonManager>().F_ButtonFunction(n_ButtonType, n_Index);
    }

    public void F_SetButtonIndex(int Index)
    {
        n_Index = Index;
    }
}
