/*
 * Writes the sender text, time and description of a system message into three labels.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemLableManager_System : MonoBehaviour 
{
    public UILabel n_LableText;
    public UILabel n_LableTime;
    public UILabel n_LableDescription;

    public void F_InitData(string nText, string nTime, string nDescription)
    {
        n_LableText.text = nText;
        n_LableTime.text = nTime;
        n_LableDescription.text = nDescription;
    }
}
