/*
 * Scrolls broadcast news upward in a label one line at a time. Update moves the label up until it
 * reaches the next stop position, then pauses five seconds, and repeats this for as many rows as
 * the text needs. When those rows are used up, it moves the label back to one line below its start
 * position and loads the next news item through ChangeText.
 */
using UnityEngine;

public class GuangBoTextChange : MonoBehaviour
{
    public GameObject Lab_GuangBoTextObj;
    private UILabel m_GuangBoTxt;
    private MessageDB m_msgObj;
    private DBManager m_dbmgr;
    private float m_startH = -17f;
    private float m_NextStopPosY;
    private float m_LineH = 23;
    private float m_changeSpeed = 0.06f;
    private int m_showLineNum;
    private float m_showTextDelayTime = 5;
    private bool m_IsStopToShowText;
    private float m_stopTime;
    void Start()
    {
        m_GuangBoTxt = Lab_GuangBoTextObj.GetComponent<UILabel>();
        m_dbmgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        m_msgObj = m_dbmgr.m_MsgDB;
        //认为对象都是靠左面开始显示
        m_startH = Lab_GuangBoTextObj.transform.localPosition.y - m_LineH;
    }

    void Update()
    {
        if (Lab_GuangBoTextObj.transform.localPosition.y >= m_NextStopPosY)
        {
            if (m_showLineNum <= 0)//一组的内容显示完了
            {
                // 换文本显示内容，改变对象起始位置
                Lab_GuangBoTextObj.transform.localPosition = new Vector3(Lab_GuangBoTextObj.transform.localPosition.x, m_startH, -1f);
                m_NextStopPosY = m_startH + m_LineH;
                ChangeText();
            }
            else
            {
                // Sets the next stop one line height, 23 units, above the current position.
                m_NextStopPosY = Lab_GuangBoTextObj.transform.localPosition.y + m_LineH;
                //停顿
                m_showLineNum--;
                m_IsStopToShowText = true;
                m_stopTime = Time.fixedTime;
            }
        }
        else if (m_IsStopToShowText)
        {
            if (Time.fixedTime - m_stopTime >= m_showTextDelayTime)
            {
                m_IsStopToShowText = false;
            }
        }
        else
        {
            // Scrolls at 0.06 units per second between stops.
            Lab_GuangBoTextObj.transform.Translate(Vector3.up * Time.deltaTime * m_changeSpeed);
        }
    }

    void ChangeText()
    {
        string szContent = m_msgObj.F_GetNews();
        // This row count sets how many line stops the text gets before the next item loads.
        m_showLineNum = m_dbmgr.F_GetStrRowNum(30, szContent);
        m_GuangBoTxt.text = szContent; 
    }
}
