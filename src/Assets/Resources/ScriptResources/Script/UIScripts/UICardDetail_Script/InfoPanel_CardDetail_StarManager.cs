/*
 * Holds the star sprite array for the card detail info panel.
 */
using UnityEngine;

public class InfoPanel_CardDetail_StarManager : MonoBehaviour {

    public UISprite[] n_StarSpriteArr;      //星星切片数组;

    public void F_SetStarShowStatus(int nStar = 1)    //设置星星显示状态方法；
    {
    }
}
