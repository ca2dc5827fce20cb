/*
 * Forwards a click to the assigned detail UI manager, passing the button type set on this
 * component.
 */
using UnityEngine;

public class Formation_ItemCardDetailUI_Button : MonoBehaviour 
{
    public Formation_ItemCardDetailUI_Manager n_DetailUIManager;
    public DetailSystemButtonManager.DetailSystemButtonType nButtonType;
    void OnClick()
    {
        n_DetailUIManager.F_ButtonFunction(nButtonType);
    }
}
