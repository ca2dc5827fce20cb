/*
 * Sends a click to the Shop_NotEnoughTipsButtonManager two levels up with this button's type and
 * stored index, which stays 0 unless F_SetButtonIndex is called.
 */
using UnityEngine;

public class Shop_NotEnoughTipsButton : MonoBehaviour 
{
    public Shop_NotEnoughTipsButtonManager.ButtonType n_ButtonType;

    private int n_Index;

    void OnClick()
    {
        gameObject.GetComponent<Transform>().parent.parent.GetComponent<Shop_NotEnoughTipsButtonManager>().F_ButtonFunction(n_ButtonType, n_Index);
    }

    public void F_SetButtonIndex(int Index)
    {
        n_Index = Index;
    }
}
