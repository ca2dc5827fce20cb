/*
 * Handles a click on a change, power-up or close button in a card detail popup. If a child sprite
 * is tagged GrayBtn, the click only shows a tip with the info panel's text. Otherwise it resets
 * the alert result, destroys the popup for every type except power-up, and sets the list type to
 * monsters for change. It then forwards the type to DetailSystemButtonManager, or for close clears
 * the formation detail data instead.
 */
using UnityEngine;

public class DetailSystemButton : MonoBehaviour {
	public DetailSystemButtonManager.DetailSystemButtonType n_DetailSystemButtonType;

	DBManager n_DBManager;
	
	void OnClick()
	{
		// GetComponentInChildren also checks this object itself and returns the first UISprite it
		// finds, so the tag test depends on which sprite comes first.
		if (GetComponentInChildren<UISprite>().gameObject.tag == "GrayBtn")
		{
			Debug.LogWarning("Hero `s level is max, button closed!");

			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			n_DBManager.n_InitTipsManager.F_InitTipsPanel();
			
			string lText = GameObject.FindGameObjectWithTag("CardDetailInfoPanel").GetComponent<CardDetail_InfoPanelManager>().words;
			
			n_DBManager.n_InitTipsManager.F_InitTips
				(n_DBManager.n_TipsPrefab,
				 lText, -70, false, null);

			return;
		}

		GameObject tFormationManager = GameObject.FindGameObjectWithTag("FormationManager");
		GameObject tEventManager = GameObject.FindGameObjectWithTag("EventManager");
		
		//弹出窗口返回值置空
		tEventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
		
		//删除子弹窗口
		if (n_DetailSystemButtonType != DetailSystemButtonManager.DetailSystemButtonType.PowerUpButton)
		{
			// The popup root is three levels above the button.
			Destroy(gameObject.GetComponent<Transform>().parent.parent.parent.gameObject);
		}


		//换一个底下的状态让点击换一个刷新的时候状态停在怪物处
		if (n_DetailSystemButtonType == DetailSystemButtonManager.DetailSystemButtonType.ChangeButton)
		{
			tFormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>().F_SetCreateListType(CreateListCellManager.CreateListType.MonsterListType);
		}


		if (n_DetailSystemButtonType != DetailSystemButtonManager.DetailSystemButtonType.CloseButton)
		{
			//信息交换，调用方式
			tFormationManager.GetComponent<FormationUIManager>().n_DetailUI.GetComponent<DetailSystemButtonManager>().F_ButtonFunction(n_DetailSystemButtonType);
		}

		// Clear Data When Click Close Button.
		if (n_DetailSystemButtonType == DetailSystemButtonManager.DetailSystemButtonType.CloseButton)
		{
			GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().F_SetDetailUIData(string.Empty, string.Empty);
		}


	}
}
