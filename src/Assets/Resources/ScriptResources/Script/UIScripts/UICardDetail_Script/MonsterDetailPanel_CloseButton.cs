/*
 * Click handler for the monster detail panel: a button typed Show makes the manager show the
 * detail, Hide makes it hide it, and Null, the default, does nothing. It borrows its ButtonType
 * enum from NormalDetailPanel_CloseButton.
 */
using UnityEngine;

public class MonsterDetailPanel_CloseButton : MonoBehaviour {

    public CardDetail_MonsterDetailPanelManager n_CardDetailMonsterDetailPanelManager = null;        //DetailMonsterPanel显示Manager类；

    public NormalDetailPanel_CloseButton.ButtonType n_ButtonType = NormalDetailPanel_CloseButton.ButtonType.Null;     //按钮类型；

    void OnClick()
    {
        if (n_ButtonType == NormalDetailPanel_CloseButton.ButtonType.Show)
        {
            n_CardDetailMonsterDetailPanelManager.F_SetDetailShowStatus(true);
        }else if (n_ButtonType == NormalDetailPanel_CloseButton.ButtonType.Hide) {
            n_CardDetailMonsterDetailPanelManager.F_SetDetailShowStatus(false);
        }
    }	
}
