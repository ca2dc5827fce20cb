/*
 * Shows the part of the given name before its first comma, or the whole string when there is no
 * comma; for example "abc,3" shows "abc".
 */
using UnityEngine;

public class Friend_MainUI_SendMessage_LableManager : MonoBehaviour {

    public UILabel n_LableBoxTitle;
    public UILabel n_LableNameTitle;
    public UILabel n_LableName;

    public void F_InitData(string nName)
    {
        string[] strs = nName.Split(',');
        n_LableName.text = strs[0];
    }
}
