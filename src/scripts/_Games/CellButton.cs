/*
 * Handles a click on one bag cell of the formation screen. OnClick reads the bag entry at the
 * index that F_SetCellTagIndex stored, takes its ids from a human or equipment card, and then
 * either opens a detail alert or posts a slot change. When that request completes, F_GetChangeData
 * checks the result and has the main UI reload the formation, which then calls F_ChangeFinish.
 */
using UnityEngine;

/// <summary>
/// 阵容列表cell上的按钮：图标按钮查看卡牌详细，更换按钮把这张卡换到点中的阵位
/// </summary>
public class CellButton : MonoBehaviour
{
	public enum CellButtonType
	{
		IconButton,
		ChangeButton,
	}

	public CellButtonType n_CellButtonType = CellButtonType.IconButton;
	private int n_TagIndex = 0;										//cell在背包数据中的下标
	private DBManager n_DBManager;
	private FormationUIManager n_FormationUIManager;
	private CustomDelegate.AppDelegate n_ChangeDelegate;
	private CustomDelegate.AppDelegate n_UpdateDelegate;

	public void F_SetCellTagIndex(int TagIndex)
	{
		n_TagIndex = TagIndex;
	}

	void OnClick()
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_FormationUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
		// An index at or past the bag's count, e.g. 5 with five entries, ends the click with
		// nothing done.
		if (n_TagIndex >= n_DBManager.m_BagDB.F_GetDataArr().Count)
		{
			return;
		}

		long tGID = 0;
		long tBaseID = 0;
		CardDB.HasHumanCard tHumanCard = n_DBManager.m_BagDB.F_GetDataArr()[n_TagIndex] as CardDB.HasHumanCard;
		CardDB.HasEquCard tEquCard = n_DBManager.m_BagDB.F_GetDataArr()[n_TagIndex] as CardDB.HasEquCard;
		// An entry of neither type leaves both ids at 0, and they are still used below.
		if (tHumanCard != null)
		{
			tGID = tHumanCard.id;
			tBaseID = tHumanCard.baseInfo.id;
		}
		else if (tEquCard != null)
		{
			tGID = tEquCard.id;
			tBaseID = tEquCard.baseInfo.id;
		}

		if (n_CellButtonType == CellButtonType.IconButton)
		{
			GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, tBaseID + "," + tGID);
			return;
		}

		//更换：阵位从1开始
		int tSlot = n_FormationUIManager.n_MainUI.GetComponent<MainUIButtonManager>().F_GetOnPressButtonIndex() + 1;
		// The query is stored before the request that sends it; e.g. slot 2, gid 15, base 300
		// gives "&cbit=2&gid=15&cnumber=300".
		n_DBManager.m_FormationDB.F_SetPostValue("&cbit=" + tSlot + "&gid=" + tGID + "&cnumber=" + tBaseID);
		if (n_ChangeDelegate == null)
		{
			n_ChangeDelegate = new CustomDelegate.AppDelegate(F_GetChangeData);
		}

		if (tHumanCard != null)
		{
			// A human card that fails F_CheckCardLimit sends no request; equipment is not checked.
			if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckCardLimit((int)tBaseID, n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic(), tGID))
			{
				n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.CardUpdate, n_ChangeDelegate);
			}
		}
		else
		{
			n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate, n_ChangeDelegate);
		}
	}

	//更换成功后刷新阵容，刷新完回到阵容主界面
	private void F_GetChangeData()
	{
		// Only a result of "1" goes on; the bag is then requested again with no callback.
		if (n_DBManager.m_FormationDB.F_GetOnFormationUpdateResult().Equals("1"))
		{
			if (n_UpdateDelegate == null)
			{
				n_UpdateDelegate = new CustomDelegate.AppDelegate(F_ChangeFinish);
			}
			n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Item);
			n_FormationUIManager.n_MainUI.GetComponent<MainUIManager>().F_UpdateFormationData(n_UpdateDelegate);
		}
	}

	private void F_ChangeFinish()
	{
		n_FormationUIManager.n_ListUI.GetComponent<ListUIManager>().F_SetChangeScene(true);
	}
}
