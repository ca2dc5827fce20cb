/*
 * Writes the formation count, ATK and DEF strings straight into the three top-bar labels without
 * formatting.
 */
using UnityEngine;

public class Friend_MainUI_Formation_TopBarManager : MonoBehaviour {

    public UILabel n_LableFormationCount;
    public UILabel n_LableATKCount;
    public UILabel n_LableDEFCount;

    public void F_InitData(string nFormatoinCount, string nATKCount, string nDEFCount)
    {
        n_LableFormationCount.text = nFormatoinCount;
        n_LableATKCount.text = nATKCount;
        n_LableDEFCount.text = nDEFCount;
    }
}
