/*
 * Sets the text of one assigned NGUI label, defaulting to empty.
 */
using UnityEngine;

public class BeginnerGuideTips3_LablePanelManager : MonoBehaviour {
    public UILabel n_Lable;

    /// <summary> 设置文字 </summary>
    public void F_SetLableText(string nText = "")
    {
        n_Lable.text = nText;
    }
}
