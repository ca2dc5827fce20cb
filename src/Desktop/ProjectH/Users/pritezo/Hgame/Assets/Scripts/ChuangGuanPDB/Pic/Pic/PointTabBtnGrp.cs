/*
 * Sets up one wave tab by comparing its wave with V_ScencePoint. It shows a marker for waves the
 * player has already passed and colors the label of the current wave red; safeUseDb must run
 * before DrawLab reads the string table.
 */
using UnityEngine;

public class PointTabBtnGrp : MonoBehaviour
{
    //变量
    public UISprite FontImg;//唯一标志
    public UILabel PointLab;//btn文字
    int m_wave;//tab页 序号

    private DBManager m_DBMgr;//数据中心
    //*************方法
    //初始化该tab页
    public void F_SetTabBtnInfo(int wave)
    {

        m_wave = wave + 1;
        safeUseDb();
        // With V_ScencePoint 3, tab indexes 0 and 1 (waves 1 and 2) show the marker, and index 2
        // (wave 3) hides it but is drawn red.
        bool showFont = m_DBMgr.m_checkDB.V_ScencePoint > m_wave ? true : false;
        Debug.Log("当前tab波数为：" + m_wave + "当前攻打到：" + m_DBMgr.m_checkDB.V_ScencePoint);
        //确定 当前 tab 页波数是否 小于 用户闯关 波数
        if (showFont)
        {
            FontImg.enabled = true;
        }
        else {
            FontImg.enabled = false; 
        }
        DrawLab();
    }
    //绘制tab页 文字
    private void DrawLab() {
        int TabLabID = 61;//第一波的id
        // Wave 1 maps to string id 61 and wave 3 to 63. The red color is only ever set here, so a
        // tab that is not the current wave keeps whatever color it already had.
        TabLabID = TabLabID + (m_wave-1);
        PointLab.text = m_DBMgr.F_GetStrById(TabLabID);
        if (m_DBMgr.m_checkDB.V_ScencePoint == m_wave)
        {
            PointLab.color = new Color(1f, 0f, 0f);
        }

    }
    //判断db是否为空
    private void safeUseDb()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
}
