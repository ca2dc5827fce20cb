/*
 * Runs a looping carousel of three advertisement banner buttons on the login screen. After each
 * enable, the next Update destroys the old cells, resets the scroll panel and builds three cells
 * from the ad data. A one-shot 1500 ms timer then starts a repeating timer of about 60 Hz, and
 * each tick slides the panel one pixel left until 241 pixels have passed. When a slide ends, the
 * pause timer restarts and the cell that scrolled out is moved three slots ahead and shows the ad
 * three entries later, so three objects can cycle through any number of ads. Timer callbacks run
 * off the main thread and only change state fields and timers, while Update does all the Unity
 * object work.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class LoginADBannerUI_BannerManager : MonoBehaviour
{
	public GameObject n_CommonBtnPanel;

	public GameObject n_ADBannerListParent;
	public GameObject n_ADBannerListCellButtonPrefab;
	public GameObject n_ADBannerListCellImagePrefab;
	
	public GameObject n_LoginADPrefab;
	
	public GameObject n_ScrollPanel;
	public UIPanel n_ScrollPanelScript;
	/// <summary>
	/// Null means nothing is pending, Scrolling asks Update for one pixel step, and ScrollFinish
	/// asks Update to recycle the cell that has left the view.
	/// </summary>
	enum ScrollBannerStatus
	{
		Null = 0,
		Scrolling,
		ScrollFinish
	};
	/// <summary>
	/// Pixels moved per step; F_UpdateScrollPanel shifts both the panel and its clip range by this
	/// amount.
	/// </summary>
	int n_ScrollPanelSpeed = 1;
	/// <summary>
	/// Pause in milliseconds between slides.
	/// </summary>
	int n_ScrollFinsihStillLessTimer = 1500;

	/// <summary>
	/// Key of the next cell to recycle; it grows by one per finished slide, which matches the index
	/// keys that cells are re-filed under.
	/// </summary>
	int n_ADBannerScrollIndex = 0;

	float n_ImgWidth = 244;
	float n_ImgHeight = 75;
	/// <summary>
	/// Length of one slide, and also the slot spacing used when a recycled cell is placed at index
	/// × 241.
	/// </summary>
	int n_ScrollDis = 241;

	CustomDelegate.AppDelegate n_ADBannerButtonDelegate;
	/// <summary>
	/// Maps slot index to cell; recycling re-keys entries, so keys 0,1,2 become 1,2,3 after the
	/// first slide.
	/// </summary>
	Dictionary<int, GameObject> n_ADBannerListCellDic = new Dictionary<int, GameObject> ();
	
	LoginADDB n_LoginADDB;
	DBManager n_DBManager;
	AtlasManager n_AtlasManager;
	AlertMgr n_AlertManager;
	
	System.Timers.Timer n_ScrollStillLessTimer;
	System.Timers.Timer n_ScrollTimer;
	/// <summary>
	/// Written from timer threads and read by Update; Update resets it to Null before acting, so
	/// several ticks between frames add up to only one step.
	/// </summary>
	ScrollBannerStatus n_ScrollBannerType = ScrollBannerStatus.Null;
	
	void Start ()
	{
		F_InitScript ();
		F_InitDelegate ();
		F_InitStillLessTimer ();
		F_InitScrollTimer ();
	}
	
	bool n_CreateMatericaStatus = false;
	/// <summary>
	/// Only sets a flag, because on the first enable OnEnable runs before Start has looked up the
	/// managers that the rebuild in Update needs.
	/// </summary>
	void OnEnable ()
	{
		n_CreateMatericaStatus = true;
	}
	
	void OnDisable ()
	{
		// Stopping both timers keeps ticks from piling up while hidden; re-enabling rebuilds the
		// cells and restarts the pause.
		F_StopStillLessTimer ();
		F_StopScrollTimer ();
	}
	
	void Update ()
	{
		if (n_ScrollBannerType == ScrollBannerStatus.Scrolling) {
			n_ScrollBannerType = ScrollBannerStatus.Null;
			F_UpdateScrollPanel (n_ScrollPanelSpeed);
		} else if (n_ScrollBannerType == ScrollBannerStatus.ScrollFinish) {
			n_ScrollBannerType = ScrollBannerStatus.Null;
			F_ChangeBannerDetail (n_ADBannerScrollIndex);
			n_ADBannerScrollIndex++;
		}
		
		if (n_CreateMatericaStatus) {
			n_CreateMatericaStatus = false;
			foreach (int tmpKey in n_ADBannerListCellDic.Keys) {
				GameObject tmpBanner = n_ADBannerListCellDic[tmpKey];
				Destroy (tmpBanner);
			}
			n_ADBannerListCellDic.Clear ();
			n_ADBannerScrollIndex = 0;
			n_ScrollDisValue = 0;
			n_ScrollPanel.gameObject.transform.localPosition = new Vector3 (0, 0, 0);
			// Undoes the panel offset and clip shift built up by earlier slides, so the new cells
			// line up with the view window.
			n_ScrollPanelScript.clipRange = new Vector4 (1.5f, -0.1f, 227, 67.32f);
			F_CreateBanner (n_LoginADDB.F_GetADData ());
			F_StartStillLessTimer ();
		}
	}
	
	void F_InitScript ()
	{
		n_LoginADDB = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<LoginADDB> ();
		n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		n_AtlasManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<AtlasManager> ();
		n_AlertManager = GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr> ();
	}

	void F_InitDelegate ()
	{
		if (n_ADBannerButtonDelegate == null) {
			n_ADBannerButtonDelegate = new CustomDelegate.AppDelegate (F_ADBannerButtonDelegate);
		}
	}
	
	void F_CreateBanner (Dictionary<string, LoginADDB.LoginADData> nDataDic = null)
	{
		// Always builds three cells and needs at least one ad entry, since an empty dictionary
		// reaches i % 0 and throws. Keys are "1" to "n"; with two ads, i = 0, 1, 2 picks keys 1,
		// 2, 1.
		for (int i = 0; i < 3; i++) {
            int nTmp = 0;
            if (i < nDataDic.Count)
            {
                nTmp = (i + 1);
            }
            else
            {
                nTmp = (i % nDataDic.Count) + 1;
            }
			LoginADDB.LoginADData nData = nDataDic[nTmp.ToString ()];
			// Gives x = i × 242, so the cells sit at 0, 242 and 484.
			float nADBannerButtomWidth = F_CountNextADBannerWidth (nDataDic, i, n_ScrollDis + 1);
									
			
			GameObject nADBannerListCellButtonInstance = MonoBehaviour.Instantiate (n_ADBannerListCellButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			nADBannerListCellButtonInstance.transform.parent = n_ADBannerListParent.transform;
			nADBannerListCellButtonInstance.transform.localScale = Vector3.one;
			nADBannerListCellButtonInstance.transform.localPosition = new Vector3 (nADBannerButtomWidth, 0, 0);
			n_AtlasManager.F_ChangeADImageAtlas (nADBannerListCellButtonInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_BannerImgName, n_ImgWidth, n_ImgHeight, nData.n_BannerImgName);			
			nADBannerListCellButtonInstance.GetComponent<BoxCollider> ().size = new Vector3 (n_ImgWidth, n_ImgHeight, 0);
			// The ID is the zero-based ad number (key − 1), and the index is the slot position.
			nADBannerListCellButtonInstance.GetComponent<LoginADBannerUI_ADButtonManager> ().F_SetButtonID (nTmp - 1);
			nADBannerListCellButtonInstance.GetComponent<LoginADBannerUI_ADButtonManager> ().F_SetButtonIndex (i);
			nADBannerListCellButtonInstance.GetComponent<LoginADBannerUI_ADButtonManager> ().F_SetButtonDelegate (n_ADBannerButtonDelegate);
			n_ADBannerListCellDic.Add (i, nADBannerListCellButtonInstance);
		}
	}
	
	//Count ADBanner Width
	float F_CountNextADBannerWidth (Dictionary<string, LoginADDB.LoginADData> nDataDic, int nDataIndex = 0, float nDefaultWidth = 0)
	{
		float nADDisValue = 0;
		
		// Repeated addition gives nDataIndex × nDefaultWidth, so index 0 yields 0.
		for (int i = 0; i < nDataIndex; i++) {
			nADDisValue += nDefaultWidth;
		}
		
		return nADDisValue;
	}
	
	void F_InitStillLessTimer ()
	{
		if (n_ScrollStillLessTimer == null) {
			n_ScrollStillLessTimer = new System.Timers.Timer (n_ScrollFinsihStillLessTimer);
			n_ScrollStillLessTimer.Elapsed += new ElapsedEventHandler (F_ScrollStillLessFunction);
			// One-shot timer; setting Enabled here starts the count at Start, and each later Start
			// gives one 1500 ms pause.
			n_ScrollStillLessTimer.AutoReset = false;
			n_ScrollStillLessTimer.Enabled = true;
		}
	}
	
	void F_StartStillLessTimer ()
	{
		n_ScrollStillLessTimer.Start ();
	}
	
	void F_StopStillLessTimer ()
	{
		if (n_ScrollStillLessTimer != null) {
			n_ScrollStillLessTimer.Stop ();
		}
	}
	
	void F_ScrollStillLessFunction (object source, ElapsedEventArgs e)
	{
		// Runs on a timer thread, so it only arms the countdown and starts the scroll timer.
		F_SetScrollBannerStatusFunction (ScrollBannerStatus.Scrolling);
	}
	
	void F_InitScrollTimer ()
	{
		if (n_ScrollTimer == null) {
			// Ticks about 60 times per second and repeats until ScrollFinish stops it.
			n_ScrollTimer = new System.Timers.Timer (16.66666603088379);
			n_ScrollTimer.Elapsed += new ElapsedEventHandler (F_ScrollFunction);
			n_ScrollTimer.AutoReset = true;
		}
	}
	
	void F_StartScrollTimer ()
	{
		n_ScrollTimer.Enabled = true;
		n_ScrollTimer.Start ();
	}
	
	void F_StopScrollTimer ()
	{
		if (n_ScrollTimer != null) {
			n_ScrollTimer.Stop ();
		}
	}
	
	void F_ScrollFunction (object source, ElapsedEventArgs e)
	{
		n_ScrollBannerType = ScrollBannerStatus.Scrolling;
	}
	
	void F_SetScrollBannerStatusFunction (ScrollBannerStatus nStatus = ScrollBannerStatus.Null)
	{
		if (nStatus == ScrollBannerStatus.ScrollFinish) {
			F_StopScrollTimer ();
			F_StartStillLessTimer ();
			n_ScrollBannerType = nStatus;
		} else if (nStatus == ScrollBannerStatus.Scrolling) {
			// Arms a countdown of 241 one-pixel steps.
			n_ScrollDisValue = n_ScrollDis;
			F_StartScrollTimer ();
		}
	}

	//滚动图片
	int n_ScrollDisValue = 0;
	void F_UpdateScrollPanel (int nSpeed = 0)
	{
		// Moving the panel left and its clip x right by the same amount keeps the visible window
		// still while the content slides. The 241 countdown gives 241 moves, and the call that
		// sees 0 ends the slide and leaves the value at −1.
		if (n_ScrollDisValue != 0) {
			n_ScrollPanel.gameObject.transform.localPosition = new Vector3 (n_ScrollPanel.gameObject.transform.localPosition.x - nSpeed, n_ScrollPanel.gameObject.transform.localPosition.y, n_ScrollPanel.gameObject.transform.localPosition.z);
            n_ScrollPanelScript.clipRange = new Vector4(n_ScrollPanelScript.clipRange.x - nSpeed * -1, n_ScrollPanelScript.clipRange.y, n_ScrollPanelScript.clipRange.z, n_ScrollPanelScript.clipRange.w);
		} else {
			F_SetScrollBannerStatusFunction (ScrollBannerStatus.ScrollFinish);
		}
		n_ScrollDisValue--;
	}
	
	void F_ChangeBannerDetail (int nADBannerScrollIndex = 0)
	{
		if (n_ADBannerListCellDic.ContainsKey (nADBannerScrollIndex)) {
			GameObject nADBannerGO = n_ADBannerListCellDic [nADBannerScrollIndex];
			// With five ads, a cell with ID 0 and index 0 becomes ID 3, index 3, at x = 723; with
			// two ads, ID 0 becomes (0+3) % 2 = 1.
			nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_SetButtonID ((nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_GetButtonID () + 3) % n_LoginADDB.F_GetADData ().Count);
			nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_SetButtonIndex (nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_GetButtonIndex () + 3);
			
			int nTmp = nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_GetButtonID () + 1;
			// Ad keys are one-based strings, hence the +1.
			LoginADDB.LoginADData nData = n_LoginADDB.F_GetADData ()[nTmp.ToString ()];
			n_AtlasManager.F_ChangeADImageAtlas (nADBannerGO.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_BannerImgName, n_ImgWidth, n_ImgHeight, nData.n_BannerImgName);
			
			int nADButtonIndex = nADBannerGO.GetComponent<LoginADBannerUI_ADButtonManager> ().F_GetButtonIndex ();
			float nADBannerButtomWidth = nADButtonIndex * n_ScrollDis;
			nADBannerGO.transform.localPosition = new Vector3 (nADBannerButtomWidth, 0, 0);
			
			// Re-filing the cell under its new index lets the incrementing scroll index find it
			// again three slides later.
			n_ADBannerListCellDic.Remove (nADBannerScrollIndex);
			n_ADBannerListCellDic.Add (nADButtonIndex, nADBannerGO);
		}
	}

	void F_ADBannerButtonDelegate ()
	{
        Debug.LogError("______01");
        // Every banner sends the same message to the common panel, whichever ad it shows.
        n_CommonBtnPanel.SendMessage("Click_Activity");
	}
}
