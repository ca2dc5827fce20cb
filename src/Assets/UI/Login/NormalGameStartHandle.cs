/*
 * Picks which of two start buttons the login screen shows, based on the account held in the
 * DBManager's login data. With no stored account it shows the input button and hides the account
 * group. Otherwise it shows the enter button and displays the account. Awake publishes a static
 * instance. OnMyAccountLabel is also called by LastAccountPanelHandle to wipe the account.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalGameStartHandle : MonoBehaviour
{
		public GameObject[] myLoginButtons;
		public UILabel myAccountLabel;
		public GameObject accountGroup;
		private DBManager dataManager;
		private string[] myLoginButtonNames;
		/// <summary>
		/// Filled in Awake, keyed by "Enter" and "Inputer"; later code looks up both keys directly.
		/// </summary>
		private Dictionary<string, GameObject> myLoginButtonHash = new Dictionary<string, GameObject> ();

		static NormalGameStartHandle instance;

		public static NormalGameStartHandle getInstance ()
		{
				return instance;
		}

		private void Awake()
		{
				instance = this;
				// Names are paired with myLoginButtons by index, so that array must hold exactly
				// two entries, the Enter button first and then Inputer.
				myLoginButtonNames = new string[] { "Enter", "Inputer" };
				for (int i = 0; i < myLoginButtons.Length; i++) {
						myLoginButtonHash.Add (myLoginButtonNames [i], myLoginButtons [i]);
				}

				// Music and channel login start only on Android or in the Windows editor.
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
						DeviceAndroidMonoFunction.getInstance ().OnMusicStart ();
						DeviceAndroidMonoFunction.getInstance ().OnChannelLogin ();
				}
		}

		private void OnEnable ()
		{
				if (dataManager == null) {
						// The manager is found by tag once and then cached for later enables.
						dataManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
				}
				OnAccountExist ();
		}

		private void OnAccountExist ()
		{
				if (dataManager == null) {
						dataManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
				}
				//账户判断
				if (string.IsNullOrEmpty (dataManager.m_LoginDB.F_GetLoginValue ().m_strAccount) || dataManager.m_LoginDB.F_GetLoginValue ().m_strAccount.Equals ("0")) {
						myLoginButtonHash ["Inputer"].SetActiveRecursively (true);
						myLoginButtonHash ["Enter"].SetActiveRecursively (false);
						OnMyAccountLabel (true);
				} else {
						Debug.LogWarning ("LastGamePlayerAccount = " + dataManager.m_LoginDB.F_GetLoginValue ().m_strAccount);
						myLoginButtonHash ["Inputer"].SetActiveRecursively (false);
						myLoginButtonHash ["Enter"].SetActiveRecursively (true);
						OnMyAccountLabel (false);
				}
		}

		/// <summary>
		/// Passing true clears the label, writes an empty account through F_UpdateAccount, hides
		/// the account group and, if Inputer is not already active, swaps Enter for Inputer.
		/// Passing false shows the stored account and the group but leaves the buttons alone. If no
		/// label is assigned it returns before touching storage.
		/// </summary>
		public void OnMyAccountLabel (bool empty)
		{
				if (myAccountLabel == null) {
						return;
				}
				if (empty) {
						myAccountLabel.text = string.Empty;
						dataManager.m_LoginDB.F_UpdateAccount (string.Empty);
						accountGroup.SetActiveRecursively (false);
						if (!myLoginButtonHash ["Inputer"].activeSelf) {
								myLoginButtonHash ["Inputer"].SetActiveRecursively (true);
								myLoginButtonHash ["Enter"].SetActiveRecursively (false);
						}
				} else {
						myAccountLabel.text = dataManager.m_LoginDB.F_GetLoginValue ().m_strAccount;
						accountGroup.SetActiveRecursively (true);
				}
		}
	
}
