/*
 * Switches the activity center between two tabs. Each click handler swaps the sprite names of the
 * two tab backgrounds, records the tab number and raises a flag. Update then asks the
 * ActivityCenter_MainMgr on TaskScene_MainMgr to rebuild its view for that number, and clears the
 * flag so the rebuild runs once per click.
 */
using UnityEngine;

public class ActivationAndAct_BtnMgr : MonoBehaviour 
{
    ////////公共方法
    #region

    private DBManager script_DBManager;

	public GameObject TaskScene_MainMgr;

    private bool Is_RefreshView;

	public DBManager Script_DBManager
	{
		get{return script_DBManager;}
	}

	public GameObject RenWuBtn_Bg;

	public UILabel TaskCount;
	public UISprite TaskCountBg;

	public GameObject HuoDongBtn_Bg;

	public UILabel HuoDongCount;
	public UISprite HuoDongCountBg;

	public UIDraggablePanel UIDraggablePanel_MainMgr;

    /// <summary>
    /// 1 selects the task list and 2 the activation-code panel, the same values
    /// ActivityCenter_MainMgr.F_RefreshView branches on.
    /// </summary>
    private int nType = 1;

	public void F_ClickActivationNum()
	{
		RenWuBtn_Bg.GetComponent<UISprite>().spriteName = "lan2";
		HuoDongBtn_Bg.GetComponent<UISprite>().spriteName = "lv4";

        nType = 2;
        Is_RefreshView = true;
		UIDraggablePanel_MainMgr.enabled = true;
		
	}
	
	public void f_ClickAtk()
	{
		RenWuBtn_Bg.GetComponent<UISprite>().spriteName = "lv4";
		HuoDongBtn_Bg.GetComponent<UISprite>().spriteName = "lan2";
		
		
		 nType = 1;
        Is_RefreshView = true;
		 
		 UIDraggablePanel_MainMgr.verticalScrollBar.scrollValue=0;

	}

    void Update()
    {
		if (Is_RefreshView) 
		{
			TaskScene_MainMgr.GetComponent<ActivityCenter_MainMgr>().F_RefreshView(nType);
            Is_RefreshView = false;
		} 
    }

    private void FindDB()
    {
		if (script_DBManager == null) 
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}		
    }

    #endregion


}
