/*
 * On click, writes the selected card IDs from SelPanel's SelMutilCard to PlayerPrefs, or "-1" when
 * none are selected, which SelMutilCard reads back on Awake, then has DBManager switch state back.
 */
using UnityEngine;


public class SendMutilSelCard : MonoBehaviour {

	public GameObject		SelPanel;

	void	OnClick()
	{
		string idStr = string.Empty;

		if (SelPanel.GetComponent<SelMutilCard> ().F_GetSelCardNum () > 0) {
			idStr = SelPanel.GetComponent<SelMutilCard> ().F_GetAllSelId ();
		} else {
			idStr = "-1";
		}

		PlayerPrefs.SetString ("UseMutliCardId", idStr);

		//切换回来
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
	}
}
