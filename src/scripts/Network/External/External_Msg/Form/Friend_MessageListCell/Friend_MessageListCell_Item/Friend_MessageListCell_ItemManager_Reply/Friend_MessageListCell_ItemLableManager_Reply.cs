/*
 * Fills a reply cell's title, time and description labels from the three strings passed in, in
 * that order.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemLableManager_Reply : MonoBehaviour 
{
    public UILabel n_LableTitle;
    public UILabel n_LableTime;
    public UILabel n_LableDescription;

    public void F_InitData(string nTitle, string nTime, string nDescription)
    {
        n_LableTitle.text = nTitle;
        n_LableTime.text = nTime;
        n_LableDescription.text = nDescription;
    }
}
