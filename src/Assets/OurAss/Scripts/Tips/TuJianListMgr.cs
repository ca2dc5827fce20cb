/*
 * Coordinates the gallery's tab strip and item grid for one category. F_ShowList stores the
 * category and builds its tabs with tab index 0. F_ClickTabChange clears the grid and refills it
 * for the chosen tab, using Adaptation's Tujian_count as the page size.
 */
using UnityEngine;

public class TuJianListMgr : MonoBehaviour
{
	public TuJianTabMgr TabManager;
	public TuJianListPanelMgr ListManager;
	
	private int m_showIndex;
	private TuJianView.EM_TuJianStyle m_style;
	
	protected AtlasManager m_AtlasMgr;
	
	// 显示查看武将、装备、技能等对应的button @1 ?? 很重要的函数 @1
	public void F_ShowList(TuJianView.EM_TuJianStyle style)
	{
		m_style = style;
		showTabBtn();//这里做的事情比较多@1
	}
	
	// 显示查看武将、装备、技能的信息
	private void showInfoList()
	{
		ListManager.F_ShowListInfo(m_style, 1, Adaptation.getInstance().Tujian_count);		
	}	
	// 显示查看武将、装备、技能等tab @@1
	private void showTabBtn()
	{
		TabManager.F_SetTabStyle(m_style, 0);
	}
	
	// 点击tab @1
	public void F_ClickTabChange(int showIndex)
	{
		safeUseDB();
		
		CleanListInfo();		
		// The scroll position is reset and dragging turned off before the new items are added.
		ListManager.GetComponent<UIDraggablePanel>().ResetPosition();
		ListManager.GetComponent<UIDraggablePanel>().enabled = false;

		ListManager.F_ShowListInfo(m_style, showIndex, Adaptation.getInstance().Tujian_count);
	}	
	
	// 清除之前对应的武将、装备、技能信息
	private void CleanListInfo()
	{
		Transform[] childList = ListManager.GetComponentsInChildren<Transform>();
		// Starts at 1 because GetComponentsInChildren includes the container's own Transform at
		// index 0, so only the children are destroyed.
		for(int i = 1; i < childList.Length; ++i)
		{
			Destroy(childList[i].gameObject);
		}
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().OnLevelWasLoaded(1);
	}
	// 清除之前对应的武将、装备、技能tab
	public void F_CleanTabBtn()
	{
		Transform[] childList = TabManager.GetComponentsInChildren<Transform>();
		for(int i = 1; i < childList.Length; ++i)
		{
			Destroy(childList[i].gameObject);
		}
	}
	// @1
	private void safeUseDB()
	{
		// The atlas manager is cached once; if no DBManager-tagged object exists it stays null and
		// nothing else happens.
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
