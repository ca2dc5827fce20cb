/*
 * Handles a click on the empty-list tips button. The list type stored on the parent tips manager
 * chooses which beginner progress flag is checked. When the flag is set, the click opens a screen
 * through the bottom bar; otherwise a tips panel shows a requirement message. DBManager and
 * InitTipsManager are looked up once in Start.
 */
using UnityEngine;

public class Formation_ListCellTipsButton : MonoBehaviour 
{
    private DBManager n_DBManager;
    public GameObject n_TipsPrefab;
    private InitTipsManager n_InitTipsManager;

	// Use this for initialization
	void Start () {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        
	}

    void OnClick()
    {
        // Treasure lists check a different progress flag and open a different bottom-bar screen
        // than every other list type.
        if (this.transform.parent.GetComponent<Formation_ListCellTipsManager>()._type == CreateListCellManager.CreateListType.TreatureListType)
        {
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish7Level10Stats)
            {
                // Requires an object named "UnderBar_Scroll" carrying UnderBar_ScrollMgr in the
                // scene.
                GameObject.Find("UnderBar_Scroll").GetComponent<UnderBar_ScrollMgr>().Click_DuoBao();
            }
            else
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(n_TipsPrefab, "需要完成第六章第十关", -70, false, null);
            }
        }
        else
        {
            if (n_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish4Level5Stats)
            {
                GameObject.Find("UnderBar_Scroll").GetComponent<UnderBar_ScrollMgr>().Click_TaoFa();
            }
            else
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(n_TipsPrefab, "需要完成第三章第五关", -70, false, null);
            }
        }
    }


}
