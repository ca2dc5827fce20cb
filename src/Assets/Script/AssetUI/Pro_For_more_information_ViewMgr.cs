/*
 * Drives a two-page detail panel. The current page starts as Basic and Start shows it. Each title
 * click switches the page and swaps the two title backgrounds between the selected and normal
 * sprite names.
 */
using UnityEngine;

//详细信息界面：标题按钮切换“基本信息”和“战斗信息”两页
public class Pro_For_more_information_ViewMgr : MonoBehaviour {
    public enum BtnType
    {
        Basic = 1,
        Fight = 2,
    }

    public GameObject BasicView;        //基本信息页
    public GameObject FightView;        //战斗信息页
    public UISprite BasicBtn_Bg;        //基本信息标题按钮底图
    public UISprite FightBtn_Bg;        //战斗信息标题按钮底图
    public string SelectSpriteName = "lv4";     //选中的底图
    public string NormalSpriteName = "lan2";    //未选中的底图

    private BtnType m_CurBtnType = BtnType.Basic;

	// Use this for initialization
	void Start () {
        F_ShowView(m_CurBtnType);
	}

    /// <summary>
    /// 点击标题按钮：切换到对应的页
    /// </summary>
    public void F_ClickTitleBtn(BtnType nBtnType)
    {
        // Clicking the page that is already shown does nothing, not even a refresh.
        if (m_CurBtnType == nBtnType)
        {
            return;
        }
        m_CurBtnType = nBtnType;
        F_ShowView(nBtnType);
    }

    private void F_ShowView(BtnType nBtnType)
    {
        // Any value other than Basic shows the fight page.
        bool isBasic = nBtnType == BtnType.Basic;
        // Each part is optional; unassigned references are skipped.
        if (BasicView != null)
        {
            BasicView.SetActive(isBasic);
        }
        if (FightView != null)
        {
            FightView.SetActive(!isBasic);
        }
        if (BasicBtn_Bg != null)
        {
            BasicBtn_Bg.spriteName = isBasic ? SelectSpriteName : NormalSpriteName;
        }
        if (FightBtn_Bg != null)
        {
            FightBtn_Bg.spriteName = isBasic ? NormalSpriteName : SelectSpriteName;
        }
    }
}
