/*
 * Forwards a click on a personal-item cell's button to its button manager, but only while the
 * item-sign sprite of the cell manager three parents up is disabled.
 */
using UnityEngine;

public class Shop_ListCell_IndividualButton : MonoBehaviour {

public Shop_ListCell_IndividualButtonManager.ButtonType n_ButtonType;

void OnClick()
{
    if (transform.parent.parent.parent.GetComponent<Shop_ListCell_IndividualManager>().n_ImageManager.n_SignItem.enabled==false)
        transform.parent.GetComponent<Shop_ListCell_IndividualButtonManager>().F_ButtonFunction(this.n_ButtonType);
}
}
