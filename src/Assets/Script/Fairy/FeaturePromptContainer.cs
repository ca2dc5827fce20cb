/*
 * Keeps the feature prompts received per feature type in a lazily created shared instance, and
 * returns the text to show when a feature is still locked. GetFeatureAlertWord maps a login flag
 * to a feature type through F_GetFeatureType. It returns empty text for unmapped flags, and
 * otherwise uses the stored prompt or a newly built FeaturePrompt for that type.
 */
using System.Collections.Generic;

/// <summary>
/// class:FeaturePromptContainer
/// desc:功能开启提示信息的容器, 保存服务器通知的可开启功能, 并给出未开启功能的提示文本
/// </summary>
public class FeaturePromptContainer
{
    private static FeaturePromptContainer instance;

    //可开启功能的提示信息 key:功能类型
    public Dictionary<int, FeaturePrompt> featurePromptDict = new Dictionary<int, FeaturePrompt>();

    public static FeaturePromptContainer getInstance()
    {
        if (instance == null)
        {
            instance = new FeaturePromptContainer();
        }
        return instance;
    }

    public void AddFeaturePrompt(int type, FeaturePrompt prompt)
    {
        // Indexer assignment, so a second prompt for the same type replaces the first instead of
        // throwing.
        featurePromptDict[type] = prompt;
    }

    /// <summary>
    /// 功能未开启时的提示文本, 即该功能开启的提示信息
    /// </summary>
    public string GetFeatureAlertWord(LoginDB.LoginDataType dataType)
    {
        int type = F_GetFeatureType(dataType);
        // F_GetFeatureType returns 0 for any flag not listed in its switch, giving empty text.
        if (type <= 0)
        {
            return string.Empty;
        }
        if (featurePromptDict.ContainsKey(type))
        {
            return featurePromptDict[type].desp;
        }
        // Built each time and not stored, so the dictionary holds only prompts added through
        // AddFeaturePrompt.
        return new FeaturePrompt(type).desp;
    }

    /// <summary>
    /// 登录信息中的功能开启标记对应的功能类型(与NewFeaturesInspector一致)
    /// </summary>
    private int F_GetFeatureType(LoginDB.LoginDataType dataType)
    {
        switch (dataType)
        {
            case LoginDB.LoginDataType.Finish1Level3: return 1;         //强化
            case LoginDB.LoginDataType.PackageUnlock: return 2;         //背包
            case LoginDB.LoginDataType.ShopUnlock: return 3;            //商城
            case LoginDB.LoginDataType.Finish1Level5: return 4;         //整容
            case LoginDB.LoginDataType.Finish4Level5: return 5;         //讨伐
            case LoginDB.LoginDataType.Finish6Level10: return 6;        //排行榜
            case LoginDB.LoginDataType.Finish7Level10: return 7;        //夺宝
            case LoginDB.LoginDataType.ActivityLevelsUnlock: return 8;  //活动副本
            case LoginDB.LoginDataType.HeroLevelsUnlock: return 9;      //精英副本
            default: return 0;
        }
    }
}
