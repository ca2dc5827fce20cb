/*
 * Manages the row of tab buttons above the gallery list. F_SetTabStyle is the entry point. On the
 * first call only, it fills the sprite-name lists and clones four buttons from Btn_pre; it then
 * selects the requested tab. Selecting a tab redraws every button, places them left to right by
 * image width and gives the chosen one its highlighted sprite. It then passes ListMgr a category
 * number that MatchIndex derives from the style and the tab index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 图鉴系统，页签Mgr
/// </summary>
public class TuJianTabMgr : MonoBehaviour
{
    private TuJianView.EM_TuJianStyle m_TabStyle;//当前页签类型
    private List<string> m_humanSprName = new List<string>();
    private List<string> m_EquSprName = new List<string>();
    private List<string> m_SkillSprName = new List<string>();

    public GameObject Btn_pre;

    /// <summary>
    /// Index of the highlighted tab. -1 means none, so selecting any index 0 or above next will
    /// always redraw.
    /// </summary>
    private int m_selIndex = -1;
    private int m_wantSelIndex = -2;

    /// <summary>
    /// Number of buttons cloned and laid out; it must not exceed the length of m_TabBtnList.
    /// </summary>
    private int m_TabMaxBtnNum = 4;
    private GameObject[] m_TabBtnList = new GameObject[4];

    /// <summary>
    /// Local x of the first button. Each later button is offset by the summed image widths of the
    /// buttons before it.
    /// </summary>
    private float m_leftPosX = -280f;
    public TuJianListMgr ListMgr;

    public void F_SetTabStyle(TuJianView.EM_TuJianStyle style, int nSelIndex = 0)
    {
        // Reset so that OnClickTabBbtn below always redraws and notifies ListMgr, even when
        // nSelIndex equals the previous selection.
        m_selIndex = -1;
        m_TabStyle = style;
        m_wantSelIndex = nSelIndex;
        InitTabBtnSpr();

        OnClickTabBbtn(m_wantSelIndex);
    }

    /// <summary>
    /// 初始化页签图片列表
    /// </summary>
    private void InitTabBtnSpr()
    {
        m_selIndex = -1;
        // Only the first call fills the lists and clones buttons, because m_humanSprName is never
        // cleared; later calls reuse the same four buttons.
        if (m_humanSprName.Count == 0)
        {
            m_humanSprName.Add("Tujian_XT_02_ren");
            m_humanSprName.Add("Tujian_XT_02_xian");
            m_humanSprName.Add("Tujian_XT_02_yao");
            m_humanSprName.Add("Tujian_XT_02_fo");

            m_EquSprName.Add("Tujian_XT_02_wuqi");
            m_EquSprName.Add("Tujian_XT_02_fangju");
            m_EquSprName.Add("Tujian_XT_02_zuoqi");
            m_EquSprName.Add("Tujian_XT_02_fabao");

            m_SkillSprName.Add("Tujian_XT_02_zhuanshenjineng");
            m_SkillSprName.Add("Tujian_XT_02_shenjiangjineng");

            CreatBtnObj();
        }
    }

    private void CreatBtnObj()
    {
        for (int i = 0; i < m_TabMaxBtnNum; i++)
        {
            m_TabBtnList[i] = (GameObject)Object.Instantiate(Btn_pre);
            // A reparented clone keeps its world scale, so its local scale is reset to 1 under
            // this object.
            m_TabBtnList[i].transform.parent = transform;
            m_TabBtnList[i].transform.localScale = new Vector3(1f, 1f, 1f);
            // Each clone drops the UIPanel component it inherits from the prefab.
            Destroy(m_TabBtnList[i].GetComponent<UIPanel>());
        }
    }


    private void OnClickTabBbtn(int nIndex)
    {
        // Choosing the tab that is already selected does nothing, so ListMgr is not asked to
        // reload.
        if (m_selIndex != nIndex)
        {
            m_selIndex = nIndex;

            ShowTabBtn();

            ListMgr.F_ClickTabChange(MatchIndex(m_TabStyle, m_selIndex));
        }
    }


    private void ShowTabBtn()
    {
        List<string> sprNameList = null;
        switch (m_TabStyle)
        {
            case TuJianView.EM_TuJianStyle.human:
                sprNameList = m_humanSprName;
                break;
            case TuJianView.EM_TuJianStyle.equ:
                sprNameList = m_EquSprName;
                break;
            case TuJianView.EM_TuJianStyle.skill:
                sprNameList = m_SkillSprName;
                break;
        }

        string strSprName = string.Empty;

        float nextPosX = 0f;

        for (int i = 0; i < m_TabMaxBtnNum; ++i)
        {
            // The skill style has only two sprite names, so buttons 2 and 3 are hidden and skipped
            // before sprNameList would be indexed past its end.
            if (m_TabStyle == TuJianView.EM_TuJianStyle.skill)
            {
                if (i > 1)
                {
                    m_TabBtnList[i].SetActiveRecursively(false);
                    continue;
                }
            }
            else
            {
                m_TabBtnList[i].SetActiveRecursively(true);
            }

            TuJianTabBtn script = m_TabBtnList[i].GetComponent<TuJianTabBtn>();

            if (script != null)
            {
                script.TagObj = transform.gameObject;

                // The selected tab uses the same sprite name with "2" appended; index 1 in equ
                // style gives Tujian_XT_02_fangju2.
                if (m_selIndex == i)
                {
                    strSprName = sprNameList[i] + "2";
                }
                else
                {
                    strSprName = sprNameList[i];
                }
                script.F_SetBtnInfo(i, strSprName);

                // The collider matches the image size and is shifted right by half its width, so
                // it spans from the button's origin across the image.
                m_TabBtnList[i].GetComponent<BoxCollider>().size = new Vector3(script.F_GetImgW(), script.F_GetImgH(), 0f);
                m_TabBtnList[i].GetComponent<BoxCollider>().center = new Vector3(script.F_GetImgW() / 2, 0f, 0f);
                // Buttons sit at y 370, z -1. With widths 100 and 120, the first lands at x -280
                // and the second at -180.
                m_TabBtnList[i].transform.localPosition = new Vector3(m_leftPosX + nextPosX, 370f, -1f);

                nextPosX += script.F_GetImgW();
            }
        }
    }

    /// <summary>
    /// 把ViewMgr中的枚举值，匹配成GalleryMgr的值
    /// </summary>
    /// <param name="style">图鉴显示的Style,人、装备、技能</param>
    /// <param name="nIndex">页签序号</param>
    /// <returns>返回匹配后的值</returns>
    private int MatchIndex(TuJianView.EM_TuJianStyle style, int nIndex)
    {
        // Human tabs 0-3 become 1-4, equ tabs 0-3 become 11-14, and skill tabs 0-1 pass through
        // unchanged; any other style returns -1.
        int nWantIndex = -1;
        switch (style)
        {
            case TuJianView.EM_TuJianStyle.human:
                {
                    nWantIndex = nIndex + 1;
                    break;
                }
            case TuJianView.EM_TuJianStyle.equ:
                {
                    nWantIndex = nIndex + 11;
                    break;
                }
            case TuJianView.EM_TuJianStyle.skill:
                {
                    nWantIndex = nIndex;
                    break;
                }
        }

        return nWantIndex;
    }
}
