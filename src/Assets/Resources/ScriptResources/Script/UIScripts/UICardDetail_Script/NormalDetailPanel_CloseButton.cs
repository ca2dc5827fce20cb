/*
 * Click handler for the normal detail panel: Show opens and Hide closes the detail through its
 * manager, and Null does nothing. It also defines ButtonType, which the monster detail button
 * reuses.
 */
using UnityEngine;

public class NormalDetailPanel_CloseButton : MonoBehaviour {

    public CardDetail_NormalDetailPanelManager n_CardDetailNormalDetailPanelManager = null;        //DetailPanel面板显示Manager类；

    public enum ButtonType  //按钮类型；
    {
        Null = 0,
        Show = 1,
        Hide = 2,
    }
    public ButtonType n_ButtonType = ButtonType.Null;     //按钮类型；

    void OnClick()
    {
        if (n_ButtonType == ButtonType.Show)
        {
            n_CardDetailNormalDetailPanelManager.F_SetDetailShowStatus(true);
        }
        else if (n_ButtonType == ButtonType.Hide)
        {
            n_CardDetailNormalDetailPanelManager.F_SetDetailShowStatus(false);
        }
    }
}
