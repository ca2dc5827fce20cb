/*
 * Drives one selectable cell in the material list. F_SetItemInfo fills the labels, star icons,
 * level text and in-use badge, then reads from the bag database whether this card id is already
 * selected. A click toggles that selection in the bag database, using the power-up lists when the
 * main panel's last tab was PowerUp and the rebirth lists otherwise. It will not add beyond the
 * database's maximum. F_SetItemInfo must run before any click, because it sets the DBManager
 * reference and the card id.
 */
using UnityEngine;

public class PUR_ListPanel_PowerUpMaterialCellManager : MonoBehaviour
{
    public GameObject Lab_name;
    public GameObject Lab_lv;
    public GameObject Lab_levelStr;
    public GameObject Lab_start;
    public GameObject img_head;
    public GameObject start;
    public GameObject img_backGround;
    public GameObject img_Check;
    public GameObject img_isUse;


    private string Lv_Str = string.Empty;
    private long m_id;
    private int m_startNum;
    private DBManager m_DBManager;
    private bool m_isCheck;
    private GameObject m_panel;
    private int m_maxNum;

    private bool n_beOnFormation;
    private bool n_beOnFormationEqu;
    /// <summary>
    /// Base id sent with the card id when the card is added to a selection list; F_SetItemInfo
    /// overwrites it.
    /// </summary>
    private long n_CardBaseID = 60001;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 设置单元的信息 这个用于放置足迹里设置单元信息。‘名字’‘星级’‘等级’‘头图片名’‘dbid’
    /// </summary>
    /// <param name="name"></param>
    /// <param name="startNum"></param>
    /// <param name="lv"></param>
    /// <param name="pic"></param>
    /// <param name="id"></param>
    /// <param name="nbeFormationEqu">true已装备，相反</param>
    public void F_SetItemInfo(string name, int startNum, int lv, string pic, long id, bool nbeOnFormation = false, bool nbeFormationEqu = false, long nBaseID = 60001)
    {
        
        
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

        n_beOnFormation = nbeOnFormation;
        n_beOnFormationEqu = nbeFormationEqu;
        n_CardBaseID = nBaseID;

        m_id = id;
        Lab_levelStr.GetComponent<UILabel>().text = m_DBManager.F_GetStrById(501);
        Lab_start.GetComponent<UILabel>().text = m_DBManager.F_GetStrById(502);
        Lab_name.GetComponent<UILabel>().text = name;
        // m_startNum must be set before ShowStart and ShowLvText, which both read it, and m_id
        // must be set before CheckIsSelect.
        m_startNum = startNum;
        ShowStart();
        ShowLvText(lv);
        showIsUseImg();
        //经验素材卡---------------------
        m_panel = this.transform.parent.gameObject;

        CheckIsSelect();

        showCheck();
    }

    private void ShowStart()
    {
        // GetComponentsInChildren also returns the star container's own transform at index 0,
        // which the loop skips. Children past m_startNum are destroyed: for example, five star
        // children with m_startNum 3 leave the first three. Destroy is permanent, so the cell
        // cannot later show more stars.
        Transform[] nStartAry = start.GetComponentsInChildren<Transform>();

        ///摧毁多余的星星
        for (int i = 1; i < nStartAry.Length; i++)
        {
            if (i > m_startNum)
            {
                Destroy(nStartAry[i].gameObject);
            }
        }
    }

    private void ShowLvText(int n_lv)
    {
        // Builds level/(stars × 10): for example, lv 12 with 3 stars gives "12/30". The text is
        // appended to Lv_Str, which starts empty.
        Lv_Str = Lv_Str + n_lv.ToString() + "/" + (m_startNum * 10).ToString();
        Lab_lv.GetComponent<UILabel>().text = Lv_Str;
    }

    private void showCheck()
    {
        
        img_Check.SetActiveRecursively(m_isCheck);
    }

    void OnClick()
    {
        PUR_Manager nQianhuaManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();

        if(nQianhuaManager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
        {
            //进化处理
            if (m_isCheck)
            {
                m_isCheck = false;
                m_DBManager.m_BagDB.F_RemovePowerUpMaterialCardGID(m_id.ToString());
            }
            else
            {
                // When the selection is already at its maximum, for example 5 of 5, the cell stays
                // unchecked and its id goes to the remove call instead.
                if (m_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < m_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount())
                {
                    m_isCheck = true;
                    m_DBManager.m_BagDB.F_AddPowerUpMaterialCardGID(m_id.ToString(), n_CardBaseID.ToString());
                }
                else
                {
                    m_isCheck = false;
                    m_DBManager.m_BagDB.F_RemovePowerUpMaterialCardGID(m_id.ToString());
                }
                
            }
        }
        else
        {
            //重生处理
            if (m_isCheck)
            {
                m_isCheck = false;
                m_DBManager.m_BagDB.F_RemoveRebirthMaterialCardGID(m_id.ToString());
            }
            else
            {
                // Same cap rule as the power-up branch, checked against the rebirth count and
                // maximum.
                if (m_DBManager.m_BagDB.F_GetRebirthMaterialCardCount() < m_DBManager.m_BagDB.F_GetRebirthMaterialCardMaxCount())
                {
                    m_isCheck = true;
                    m_DBManager.m_BagDB.F_AddRebirthMaterialCardGID(m_id.ToString(), n_CardBaseID.ToString());
                }
                else
                {
                    m_isCheck = false;
                    m_DBManager.m_BagDB.F_RemoveRebirthMaterialCardGID(m_id.ToString());
                }

            }

        }


        //服务端新增加一个需求 当进入经验升级界面后会自动帮助选择n个卡片 因此进入之后再次点选某个必须把该卡点亮。
        img_Check.SetActiveRecursively(m_isCheck);
        nQianhuaManager.F_UpdateSelCardLable();
    }
    
    /// <summary>
    /// 设置是否已经上阵了
    /// </summary>
    private void showIsUseImg()
    {
        // The equipment flag is tested second, so when both flags are true its sprite wins; the
        // sprite is enabled if either flag is true.
        bool nShow = false;
        if (n_beOnFormation)
        {
            nShow = n_beOnFormation;
            img_isUse.GetComponent<UIFilledSprite>().spriteName = "UI_ZhenRong_PaiXu02_yishangzhen";
        }
        if (n_beOnFormationEqu)
        {
            nShow = n_beOnFormationEqu;
            img_isUse.GetComponent<UIFilledSprite>().spriteName = "UI_ZhenRong_PaiXu02_yizhuangbei";
        }

        img_isUse.GetComponent<UIFilledSprite>().enabled = nShow;
    }

    /// <summary>
    /// 查找选中状态
    /// </summary>
    private void CheckIsSelect()
    {
        // If no QianhuaPanel-tagged object exists, m_isCheck keeps its previous value, which is
        // false on a fresh cell.
        if (GameObject.FindGameObjectWithTag("QianhuaPanel") != null)
        {
            PUR_Manager nQianhuaManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
            if (nQianhuaManager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
            {
                m_isCheck = m_DBManager.m_BagDB.F_CheckPowerUpmaterialCardGID(m_id.ToString());
            }
            else
            {
                m_isCheck = m_DBManager.m_BagDB.F_CheckRebirthMaterialCardForGID(m_id.ToString());
            }
        }
    }

    /// <summary>
    /// Re-reads this cell's selection from the bag database and redraws the check mark, so the cell
    /// reflects selections not made through its own OnClick.
    /// </summary>
    public void F_SetMarkStatus()
    {
        CheckIsSelect();
        showCheck();
    }

}
