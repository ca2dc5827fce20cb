/*
 * Forwards a click on this object to the Friend_ListCell_ButtonManager on its parent transform.
 */
using UnityEngine;

public class Friend_ListCell_Button : MonoBehaviour {

    private void OnClick()
    {
        Transform temp = base.gameObject.GetComponent<Transform>();
        Transform parentTemp = temp.parent;
        parentTemp.GetComponent<Friend_ListCell_ButtonManager>().F_FunctionButton();
        return;
    }
}
