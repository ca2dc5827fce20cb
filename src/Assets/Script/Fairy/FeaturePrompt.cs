/// <summary>
/// class:FeaturePrompt
/// desc:功能开启的提示信息配置，包括功能开启的提示文本和图标
/// </summary>
public class FeaturePrompt
{
    public int type;

    public string desp;

    public string icon;

    /// <summary>
    /// Indexed by type - 1, so type 1 uses the first name and valid types run 1 to 9.
    /// </summary>
    public static string[] iconNames = new string[]
    {
        "fenxian_btn", 
        "pag_btn_big", 
        "shopMall_btn", 
        "zhengrong_btn", 
        "taofa_btn", 
        "paihang_btn_big",
        "duobao_btn", 
        "activity_fb_btn", 
        "hero_fb_btn"
    };

    public FeaturePrompt(int type)
    {
        this.type = type;
        // Text comes from the string table at 5000 + type, so type 3 reads 5003.
        this.desp = DBManager.getInstance().F_GetStrById(5000 + type);
        this.icon = iconNames[type - 1];
    }
}
