/*
 * Sets up the tips panel when the settings panel starts; ResetPanel deactivates every assigned
 * object in m_CloseObj and skips null entries.
 */
using UnityEngine;

//用于设置面板管理

public class SettingManager : MonoBehaviour 
{
    //设置面板中间的框“管理者”
    public GameObject n_MainBox;

    //需要粘贴预制体提示的管理者
    private InitTipsManager n_InitTipsManager;

    //主面板下掉节点所关闭
    public GameObject[] m_CloseObj;

    void Start()
    {
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        // Runs once at start, through the InitTipsManager on the EventManager object.
        n_InitTipsManager.F_InitTipsPanel();
    }

    void ResetPanel()
    {
        for (int i = 0; i < m_CloseObj.Length; ++i)
        {
            if (m_CloseObj[i] != null)
            {
                m_CloseObj[i].SetActiveRecursively(false);
            }
        }
    }

}
