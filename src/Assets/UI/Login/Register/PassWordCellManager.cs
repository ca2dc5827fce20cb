/*
 * At start, hides the password title, input and background unless the stored login value has
 * m_isUpdatePassWord set.
 */
using UnityEngine;

public class PassWordCellManager : MonoBehaviour
{
		public GameObject n_LablePassWordTitle;
		public GameObject n_InputPassWord;
		public GameObject n_InputPassWordBG;
		DBManager n_DBManager;
    
		private void Start()
		{
				// The lookup and the hiding run only when no manager is cached yet.
				if (n_DBManager == null) {
						n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
						if (!n_DBManager.m_LoginDB.F_GetLoginValue ().m_isUpdatePassWord) {
								n_LablePassWordTitle.active = false;
								n_InputPassWord.active = false;
								n_InputPassWordBG.active = false;
						}
				}
    }
}
