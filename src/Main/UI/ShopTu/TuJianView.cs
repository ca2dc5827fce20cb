/*
 * Switches the gallery screen between the category chooser and the item list with its tab
 * switcher, and tells the list which style to show when it opens.
 */
using UnityEngine;

public class TuJianView : MonoBehaviour {

    public TuJianchoseMgr chosePanel;
    public TuJianListMgr viewPanel;
    public GameObject switchPanel;
    public enum EM_TuJianStyle
        {
            human,
            equ,
            skill,
        }

    protected AtlasManager m_AtlasMgr;//图片管理工具包
    // Use this for initialization
    void Start () {
	    
	}
    //根据不同Boolean，设定显示List容器或是图鉴总选项面板
    //根据不同的Style，显示不同的List容器
	public void F_ShowTuJian(bool IsShowList, EM_TuJianStyle style)
    {
        safeUseDB();
        if (IsShowList)
        {
            chosePanel.transform.gameObject.SetActiveRecursively(false);
            viewPanel.transform.gameObject.SetActiveRecursively(true);
            switchPanel.SetActiveRecursively(true);

            viewPanel.F_ShowList(style);
        }
        else
        {
            viewPanel.transform.gameObject.SetActiveRecursively(false);
            switchPanel.SetActiveRecursively(false);
            chosePanel.transform.gameObject.SetActiveRecursively(true);
            
        }
    }
    private void OnClickTabBbtn(int BtnStyleId)
    {
    }

    private void OnClickChooseBtn()
    {

        // Has the DBManager rerun its level-load handling with level 0 before the chooser is shown
        // again.
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().OnLevelWasLoaded(0);
        F_ShowTuJian(false, EM_TuJianStyle.human);
    }
    //安全使用DB
    private void safeUseDB()
    {
        // Caches the AtlasManager once. If no DBManager-tagged object exists yet, the field stays
        // null and the lookup is retried on the next call.
        if (m_AtlasMgr == null)
        {
            if (GameObject.FindGameObjectWithTag("DBManager") == null)
            {
                return;
            }
            m_AtlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
    }
}
