/*
 * Writes a description and a time string into two labels; the parameters come description first,
 * then time.
 */
using UnityEngine;

public class Friend_MessageListCell_Item_System_LableManager : MonoBehaviour 
{
    public UILabel n_LableTime;
    public UILabel n_LableDescription;

    /// <summary>
    /// 初始化显示数据
    /// </summary>
    /// <param name="nTime"></param>
    /// <param name="nDescription"></param>
    public void F_InitData(string nDescription, string nTime)
    {
        n_LableTime.text = nTime;
        n_LableDescription.text = nDescription;
    }
}
