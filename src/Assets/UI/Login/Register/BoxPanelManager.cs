/*
 * Switches the registration box between a normal layout and a binding layout, depending on the
 * isBanding flag. The binding layout hides the first two buttons and the return button, shows the
 * third button, and swaps the title sprite for the binding label. OnReturn restores the normal
 * layout and clears the flag. It runs on every disable, so the flag never survives the panel being
 * hidden. ChackAllWritedown validates the email and both password fields in order and stops at the
 * first failure.
 */
using UnityEngine;

public class BoxPanelManager : MonoBehaviour
{
    
		public GameObject n_InputEmail;
		public GameObject n_InputPassWord1;
		public GameObject n_InputPassWord2;
		public GameObject n_InputUserName;
		public GameObject n_PhoneNumber;
		/// <summary>
		/// Needs at least three buttons: indices 0 and 1 belong to the normal layout and index 2 to
		/// binding.
		/// </summary>
		public GameObject[] n_Btns;
		public UISprite title;
		public UILabel titleBanding;
		public GameObject returnButton;
		private bool isBanding;
		/// <summary>
		/// Set in Awake; getInstance returns null before any instance has woken.
		/// </summary>
		static BoxPanelManager instance;

		public bool IsBanding {
				get{ return isBanding; }
				set{ isBanding = value; }
		}

		public static BoxPanelManager getInstance ()
		{
				return instance;
		}

		private void Awake()
		{
				instance = this;
		}

		public void OnBanding()
		{
				if (isBanding) {							
						n_Btns [0].SetActive (false);
						n_Btns [1].SetActive (false);
						n_Btns [2].SetActive (true);
						title.enabled = false;
						titleBanding.enabled = true;
						returnButton.SetActive (false);
				} else {										
						n_Btns [0].SetActive (true);
						n_Btns [2].SetActive (false);
						n_Btns [1].SetActive (true);
						title.enabled = true;
						titleBanding.enabled = false;
						returnButton.SetActive (true);
				}
		}

		public void OnReturn()
		{				
				n_Btns [0].SetActive (true);
				n_Btns [2].SetActive (false);
				n_Btns [1].SetActive (true);
				title.enabled = true;
				returnButton.SetActive (true);
				titleBanding.enabled = false;				
				isBanding = false;
		}

		private void OnEnable()
		{		
				// Only part of the normal layout is reset here, and nothing is changed when
				// binding. OnBanding still has to be called to apply the full layout.
				if (!isBanding) {
						n_Btns [2].SetActive (false);
						returnButton.SetActive (true);
				}
				DBManager m_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
				// Cleared on each open, so the email field is validated again until a registration
				// succeeds.
				m_DBManager.m_LoginDB.accountRegistSucceed = false;			
		}

		private void OnDisable()
		{
				OnReturn ();
		}

		public void ChackAllWritedown ()
		{
				//判断是否为注册成功后的重写
				print ("ChackAllWritedown");
				DBManager m_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
				// After a successful registration the email check is skipped, and validation
				// starts at the first password field.
				if (!m_DBManager.m_LoginDB.accountRegistSucceed) {
						// Each F_CheckMsg stores result and shows its own tip. The method returns
						// at the first field that is not StringSuccess, so the fields after it are
						// never checked.
						n_InputEmail.GetComponent<RegisterUICheckStatus> ().F_CheckMsg ();
						if (n_InputEmail.GetComponent<RegisterUICheckStatus> ().result != CMMsgManager.CheckStringResult.StringSuccess) {
								return;
						}
				}
				print ("n_InputPassWord1");
				n_InputPassWord1.GetComponent<RegisterUICheckStatus> ().F_CheckMsg ();				
				if (n_InputPassWord1.GetComponent<RegisterUICheckStatus> ().result != CMMsgManager.CheckStringResult.StringSuccess) {
						return;
				}				
				print ("n_InputPassWord2");
				n_InputPassWord2.GetComponent<RegisterUICheckStatus> ().F_CheckMsg ();				
				if (n_InputPassWord2.GetComponent<RegisterUICheckStatus> ().result != CMMsgManager.CheckStringResult.StringSuccess) {				
						return;
				}
    }

}
