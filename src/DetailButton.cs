/*
 * Handles a press on one of the four equipment-type buttons inside a popup. It tells the list UI
 * which kind of list to build, removes the popup, resets the alert result and empties the bag data
 * set. It then hands off to DetailButtonManager, which switches the formation screen to the list
 * view and shows the list. The list type is set first, before the hand-off that shows the list.
 */
using UnityEngine;

/// <summary>
/// 细节按钮功能逻辑脚本 WeaponButton ArmorButton MountsButton TreasureButton
/// </summary>
public class DetailButton : MonoBehaviour
{
		//按钮类型
		public DetailButtonManager.DetailButtonType n_DetailButtonType;


		/// <summary>
		/// n_DetailButtonType is set on the component and picks both the list type below and the
		/// branch that DetailButtonManager takes. NGUI sends true on press and false on release, so
		/// only the press runs the sequence.
		/// </summary>
		void OnPress (bool bePress)
		{
				if (bePress) {
						GameObject tFormationManager = GameObject.FindGameObjectWithTag ("FormationManager");
			
						//参数1：改变创建列表的列表类型
						switch (n_DetailButtonType) {
						case DetailButtonManager.DetailButtonType.WeaponButton:
								tFormationManager.GetComponent
                        <FormationUIManager> ().n_ListUI
                        .GetComponent<CreateListCellManager> ().F_SetCreateListType (CreateListCellManager.CreateListType.WeaponListType);
								break;
			
						case DetailButtonManager.DetailButtonType.ArmorButton:
								tFormationManager.GetComponent
                        <FormationUIManager> ().n_ListUI
                        .GetComponent<CreateListCellManager> ().F_SetCreateListType (CreateListCellManager.CreateListType.ArmorListType);
								break;
			
			
						case DetailButtonManager.DetailButtonType.MountsButton:
								tFormationManager.GetComponent
                        <FormationUIManager> ().n_ListUI
                        .GetComponent<CreateListCellManager> ().F_SetCreateListType (CreateListCellManager.CreateListType.MountsListType);
								break;
			
			
						case DetailButtonManager.DetailButtonType.TreasureButton:
								tFormationManager.GetComponent
                        <FormationUIManager> ().n_ListUI
                        .GetComponent<CreateListCellManager> ().F_SetCreateListType (CreateListCellManager.CreateListType.TreatureListType);
								break;
						}
			
						// Destroy only takes effect at the end of the frame, so the calls after it
						// still run on this component. The object removed is the button's
						// grandparent, the popup root.
						GameObject tEventManager = GameObject.FindGameObjectWithTag ("EventManager");
			
			
						//参数2：删除子弹图层
						Destroy (gameObject.GetComponent<Transform> ().parent.parent.gameObject);
			
						//参数3：将弹出窗口返回值置空
						tEventManager.GetComponent<AlertMgr> ().F_SetAlertRetVal (AlertMgr.EM_AlertRetVal.OK, string.Empty);
			
			
						//清除装备数据集
						GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ().m_BagDB.F_ClearDataArr ();
			
			
						//参数4：调用详细的武器按钮逻辑脚本，创建列表
						tFormationManager.GetComponent<FormationUIManager> ().n_DetailUI.GetComponent<DetailButtonManager> ().F_ButtonFunction (n_DetailButtonType);
			
			
				}
		}


}
