/*
 * Carries out the action behind a detail-system button. Change returns the formation screen to the
 * list scene and rebuilds the list after emptying the bag data set and removing the old cells.
 * Power-up takes the formation slot pressed on the main UI, stores that card's ids in PlayerPrefs,
 * loads its stats into the bag data for the power-up tab and hides the under-bar button. Close
 * does nothing here.
 */
using UnityEngine;

public class DetailSystemButtonManager : MonoBehaviour {
	public enum DetailSystemButtonType : int
	{
		ChangeButton	= 0,
		PowerUpButton	= 1,
		CloseButton		= 2,
	};
	
	public void F_ButtonFunction(DetailSystemButtonType n_DetailSystemButtonType)
	{
		switch (n_DetailSystemButtonType)
		{
			case DetailSystemButtonType.ChangeButton :
				F_ChangeButton();
				break;
			case DetailSystemButtonType.PowerUpButton :
				F_PowerUpButton();
				break;
			case DetailSystemButtonType.CloseButton :
				F_CloseButton();
				break;
		}
	}
	
	private void F_ChangeButton()
	{
		GameObject tFormationManager = GameObject.FindGameObjectWithTag("FormationManager");
		tFormationManager.GetComponent<FormationUIManager>().F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
		
		DBManager tDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		tDB.m_BagDB.F_ClearDataArr();		//清除装备数据集
		
		// The write index is reset to 0 and the old cells are cleared before F_ShowListCellMessage
		// runs, so the new list is stored from its first slot.
		tFormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent
                <CreateListCellManager>().F_SetDataIndex(0);		//从列表第0项开始存

		//删除之前装备
		tFormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>().F_ClearAllCell();

		//创建列表
		tFormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
	}
	
	private void F_PowerUpButton()
	{
		GameObject tFormationManager = GameObject.FindGameObjectWithTag("FormationManager");
		
		MainUIButtonManager tMainUIButtonManager = tFormationManager.GetComponent
                <FormationUIManager>().n_MainUI.GetComponent<MainUIButtonManager>();
		DBManager tDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		//得到你点击按钮的格子号
		int n_index = tMainUIButtonManager.F_GetOnPressButtonIndex();
		
		// The pressed-button index is shifted by one to form the dictionary key; for example,
		// button index 2 reads key 3.
		FormationNetDataType.FormationCardData tempCardData;

		//将目标位置的ID传进去
		tempCardData = tDB.m_FormationDB.F_GetOnFormationCardDataDic()[n_index + 1];
		//根据当前转换窗口，发送协议查询列表数据
		//告诉系统要使用GDI祭炼
		PlayerPrefs.SetInt ("isQiangHua",1);
		//设置下需要用到的卡牌到内存里面
		PlayerPrefs.SetString("UseCardId",tempCardData.n_CardGID);



		// These PlayerPrefs values persist beyond this scene until they are overwritten. The card
		// id string used below must parse as a long, or long.Parse throws.
		PlayerPrefs.SetString("UseMutliCardId","-1");

		//获取到船由的数据，弹出界面，设置；
		CardDB.HasHumanCard tempCardInfo = tDB.m_CardDB.F_GetCardDetailDataForID(long.Parse(tempCardData.n_CardID));
		//获取玩家的升级数据
		tDB.m_BagDB.F_SetPowerUpCardData(tempCardData.n_CardID, tempCardData.n_CardGID,tempCardData.n_CardATKMax,
		                                 tempCardData.n_CardATKMin,tempCardData.n_CardDEFMax,tempCardData.n_CardDEFMin,
		                                 tempCardData.n_CardLevel,tempCardData.n_CardExp,
		                                 tempCardInfo,null,Bag_TabButtonManager.TabButtonType.PowerUpCard);


		//隐藏下排菜单
		tDB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
	}
	
	private void F_CloseButton()
	{
		//cancel
	}
}
