/*
 * One row in the feature-unlock prompt list. OnCreate fills the label and icon and remembers the
 * feature type and the owning FeaturesOpenActivity. A click opens the matching screen, then tells
 * the activity to close.
 */
using UnityEngine;

/// <summary>
/// class:FeatureItem
/// desc:功能提示规则项
/// </summary>
public class FeatureItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel desp;
    public UIAtlas extendAtlas;
    private int featureType;
    private FeaturesOpenActivity activity;

    public void OnCreate(string desp, string iconName, int type, FeaturesOpenActivity activity)
    {
        this.desp.text = desp;
        // 获取现有的图集的信息
        UIAtlas.Sprite sprite = icon.atlas.GetSprite(iconName);
        // 如果成功获取到了
        if (sprite != null)
        {
            // 使用现有图集
            icon.spriteName = iconName;
        }
        else
        {
            // 切换到扩展的图集
            icon.atlas = extendAtlas;
            // Reached when the icon's current atlas has no sprite of that name. Only this path
            // resizes the icon to the sprite's pixel size.
            icon.spriteName = iconName;
            icon.MakePixelPerfect();
        }
        this.featureType = type;
        this.activity = activity;
    }

    void OnClick()
    {
        // Types 1 to 7 go through UnderBar_ScrollMgr. Types 8 and 9 simulate a click on the
        // FairyMenu tab at index 2 or 1 of the open FairyMapActivity, and do nothing when none
        // exists. Any other type only closes.
        switch (featureType)
        {
            case 1: UnderBar_ScrollMgr.getInstance().Click_QIangHua(); break; //强化
            case 2: UnderBar_ScrollMgr.getInstance().Click_BeiBao(); break; //背包
            case 3: UnderBar_ScrollMgr.getInstance().Click_ShangChen(); break; //商城
            case 4: UnderBar_ScrollMgr.getInstance().Click_ZhengRong(); break;  //整容
            case 5: UnderBar_ScrollMgr.getInstance().Click_TaoFa(); break; //讨伐
            case 6: UnderBar_ScrollMgr.getInstance().Click_PaiHangBang(); break; //排行榜
            case 7: UnderBar_ScrollMgr.getInstance().Click_DuoBao(); break; //夺宝
            case 8: 
                if (FairyMapActivity.getInstance() != null)
                {
                    FairyMapActivity.getInstance().GetComponent<FairyMenu>().tabArray[2].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); 
                }
                break; //活动副本
            case 9:
                if (FairyMapActivity.getInstance() != null)
                {
                    FairyMapActivity.getInstance().GetComponent<FairyMenu>().tabArray[1].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                break; //精英副本
        }
        // Runs after every type, so a click always confirms the unlock and closes the prompt.
        activity.SendMessage("OnReturn");
    }
}
