/*
 * Writes a list cell's name and level strings into its two labels.
 */
using UnityEngine;

public class Friend_ListCell_InviteFriend_TitleManager : MonoBehaviour {

    public UILabel n_LableName;
    public UILabel n_LableLevel;
    public void F_InitTitleManager(string nName, string nLevel)
    {
        n_LableName.text = nName;
        n_LableLevel.text = nLevel;
    }
}
