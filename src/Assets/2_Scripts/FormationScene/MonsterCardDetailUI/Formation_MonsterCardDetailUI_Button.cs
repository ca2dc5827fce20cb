/*
 * Forwards a click on this object to the detail UI manager, passing the button type set in the
 * Inspector.
 */
using UnityEngine;

public class Formation_MonsterCardDetailUI_Button : MonoBehaviour {
    public Formation_MonsterCardDetailUI_Manager    n_DetailUIManager;
    public DetailSystemButtonManager.DetailSystemButtonType nButtonType;
    
    void OnClick(){
        n_DetailUIManager.F_ButtonFunction(nButtonType);
    }
}
