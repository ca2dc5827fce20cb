/*
 * Builds the login advertisement list from the AD data table and routes clicks on its cells. On
 * Start it finds its managers by tag, creates the three click callbacks, then lays out one cell
 * per AD entry stacked downward, binding link, level and event cells to their callbacks by 1-based
 * key. A short delay later the link content panel is hidden. Link clicks open a browser or show
 * text in place of the list; level clicks resolve a big level and hand off to an auto-clicking
 * page opener; event clicks switch the scene state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginADUI_Manager : IAlertBase
{
	public GameObject n_ADListParent;
	public GameObject n_ADListCellButtonPrefab;
	public GameObject n_ADListCellImagePrefab;
	public GameObject n_ADLinkContentParent;
	public UILabel n_ADLinkContentLabel;
	
	float n_ADListCellHDis;
	
	CustomDelegate.ReturnCellIndex n_ADButtonLinkDelegate;
	CustomDelegate.ReturnCellIndex n_ADButtonLevelDelegate;
	CustomDelegate.ReturnCellIndex n_ADButtonSceneDelegate;		
	/// <summary>
	/// Accepts every alert request; the parameter is not read.
	/// </summary>
	public override bool F_ShowAlert (string par)
	{
		return true;
	}
	
	LoginADDB n_LoginADDB;
	DBManager n_DBManager;
	AtlasManager n_AtlasManager;
	AlertMgr n_AlertManager;

	DelegateMgr m_DelegateMgr;

	public GameObject n_TipsPrefab;
	
	/// <summary>
	/// The order matters: the managers and delegates must exist before F_CreateADIcon reads the AD
	/// data and hands the delegates to the cells.
	/// </summary>
	void Start ()
	{
		F_InitScript ();
		F_InitDelegate ();
		F_CreateADIcon (n_LoginADDB.F_GetADData ());		
		// After 0.05 seconds, InitCheckContentParentActive hides the link content panel if it is
		// showing.
		DelayAction.create (0.05f, gameObject, new DelayBehaviour.Do (InitCheckContentParentActive), true);
		
		// The callback stays in a field while the lock stats request is pending;
		// F_GetStoryObstacleData clears it when it is called.
		n_appAppDelegate = new CustomDelegate.AppDelegate (F_GetStoryObstacleData);
		n_DBManager.m_StoryObstacleDB.GetAllStoryObstacleLockStats (n_appAppDelegate);
	}
	
	void InitCheckContentParentActive (DelayAction d)
	{
		if(n_ADLinkContentParent.activeSelf)
		{
			n_ADLinkContentParent.SetActive(false);
		}
	}
	
	//Start Link
	void F_InitScript ()
	{
		// LoginADDB and DelegateMgr come from the NetManager object, DBManager and AtlasManager
		// from the DBManager object, and AlertMgr from the EventManager object; each lookup
		// expects an object with that tag in the scene.
		n_LoginADDB = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<LoginADDB> ();
		n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		n_AtlasManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<AtlasManager> ();
		
		n_AlertManager = GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr> ();
		m_DelegateMgr = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<DelegateMgr> ();
	}
	
	void F_InitDelegate ()
	{
		// The null checks keep the existing delegate instances if this runs more than once.
		if (n_ADButtonLinkDelegate == null) {
			n_ADButtonLinkDelegate = new CustomDelegate.ReturnCellIndex (F_ADButtonLinkDelegate);
		}
		if (n_ADButtonLevelDelegate == null) {
			n_ADButtonLevelDelegate = new CustomDelegate.ReturnCellIndex (F_ADButtonLevelDelegate);
		}
		if (n_ADButtonSceneDelegate == null) {
			n_ADButtonSceneDelegate = new CustomDelegate.ReturnCellIndex (F_ADButtonSceneDelegate);
		}
	}
	
	void F_CreateADIcon (Dictionary<string, LoginADDB.LoginADData> nDataDic)
	{
		// Keys are read as "1", "2" and so on up to Count, so the table must use consecutive
		// 1-based string keys; a gap throws KeyNotFoundException.
		for (int i = 0; i < nDataDic.Count; i++) {
			LoginADDB.LoginADData nData = nDataDic[(i + 1).ToString ()];
			float nADButtonWidth = 562;
			float nADButtonHeight = 260;
			// The offset for cell i is i × (285 + n_ADListCellHDis); with the gap field at its
			// default 0, cell 2 sits at y = -570. The offset depends only on i, so an entry of an
			// unhandled type leaves an empty slot.
			float nADButtonDis = F_CountNextADHeight (nDataDic, i, 285);
			
			switch (nData.n_Type) {
			case LoginADDB.LoginADType.ADImage:
				// Image cells get the picture and the collider but no click callback.
				GameObject nADListImageInstance = MonoBehaviour.Instantiate (n_ADListCellImagePrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nADListImageInstance.transform.parent = n_ADListParent.transform;
				nADListImageInstance.transform.localScale = Vector3.one;
				nADListImageInstance.transform.localPosition = new Vector3 (0, -nADButtonDis, 0);
				n_AtlasManager.F_ChangeADImageAtlas (nADListImageInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_ImgName, nADButtonWidth, nADButtonHeight, nData.n_ImgName);
				// The background is shifted by (2, -11) inside the cell and scaled to 562×260, the
				// same size passed to the atlas call.
				nADListImageInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localPosition = new Vector3 (2, -11, -10);
				nADListImageInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localScale = new Vector3 (nADButtonWidth, nADButtonHeight, -10);
				nADListImageInstance.GetComponent<BoxCollider> ().size = new Vector3 (nADButtonWidth, nADButtonHeight, 0);
				// Centering the collider at y = -130 (half of 260, negated) makes the 562×260 hit
				// area run from the cell origin down to y = -260.
				nADListImageInstance.GetComponent<BoxCollider> ().center = new Vector3 (0, nADButtonHeight / 2 * -1, 0);
				break;
			case LoginADDB.LoginADType.ADLink:
				GameObject nADListCellButtonInstance = MonoBehaviour.Instantiate (n_ADListCellButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nADListCellButtonInstance.transform.parent = n_ADListParent.transform;
				nADListCellButtonInstance.transform.localScale = Vector3.one;
				nADListCellButtonInstance.transform.localPosition = new Vector3 (0, -nADButtonDis, 0);
				n_AtlasManager.F_ChangeADImageAtlas (nADListCellButtonInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_ImgName, nADButtonWidth, nADButtonHeight, nData.n_ImgName);
				nADListCellButtonInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localPosition = new Vector3 (2, -11, -10);
				nADListCellButtonInstance.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localScale = new Vector3 (nADButtonWidth, nADButtonHeight, -10);
				nADListCellButtonInstance.GetComponent<BoxCollider> ().size = new Vector3 (nADButtonWidth, nADButtonHeight, 0);
				nADListCellButtonInstance.GetComponent<BoxCollider> ().center = new Vector3 (0, nADButtonHeight / 2 * -1, 0);
				// The 1-based index i + 1 is the key the callback later uses to look up the same
				// entry.
				nADListCellButtonInstance.GetComponent<LoginADUI_ADButtonManager> ().F_SetADButtonLinkData (nData.n_Type, n_ADButtonLinkDelegate, i + 1);
				break;
			case LoginADDB.LoginADType.ADLevel:
				GameObject nADListCellButtonInstanceLevel = MonoBehaviour.Instantiate (n_ADListCellButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nADListCellButtonInstanceLevel.transform.parent = n_ADListParent.transform;
				nADListCellButtonInstanceLevel.transform.localScale = Vector3.one;
				nADListCellButtonInstanceLevel.transform.localPosition = new Vector3 (0, -nADButtonDis, 0);
				n_AtlasManager.F_ChangeADImageAtlas (nADListCellButtonInstanceLevel.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_ImgName, nADButtonWidth, nADButtonHeight, nData.n_ImgName);
				nADListCellButtonInstanceLevel.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localPosition = new Vector3 (2, -11, -10);
				nADListCellButtonInstanceLevel.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localScale = new Vector3 (nADButtonWidth, nADButtonHeight, -10);
				nADListCellButtonInstanceLevel.GetComponent<BoxCollider> ().size = new Vector3 (nADButtonWidth, nADButtonHeight, 0);
				nADListCellButtonInstanceLevel.GetComponent<BoxCollider> ().center = new Vector3 (0, nADButtonHeight / 2 * -1, 0);
				nADListCellButtonInstanceLevel.GetComponent<LoginADUI_ADButtonManager> ().F_SetADButtonLevelData (nData.n_Type, n_ADButtonLevelDelegate, i + 1);
				break;
			case LoginADDB.LoginADType.ADEvent:
				GameObject nADListCellButtonInstanceScene = MonoBehaviour.Instantiate (n_ADListCellButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nADListCellButtonInstanceScene.transform.parent = n_ADListParent.transform;
				nADListCellButtonInstanceScene.transform.localScale = Vector3.one;
				nADListCellButtonInstanceScene.transform.localPosition = new Vector3 (0, -nADButtonDis, 0);
				n_AtlasManager.F_ChangeADImageAtlas (nADListCellButtonInstanceScene.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG, n_DBManager.F_GetADResPath () + nData.n_ImgName, nADButtonWidth, nADButtonHeight, nData.n_ImgName);
				nADListCellButtonInstanceScene.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localPosition = new Vector3 (2, -11, -10);
				nADListCellButtonInstanceScene.GetComponent<LoginADUI_ADButtonUIManager> ().n_ADButtonBG.transform.localScale = new Vector3 (nADButtonWidth, nADButtonHeight, -10);
				nADListCellButtonInstanceScene.GetComponent<BoxCollider> ().size = new Vector3 (nADButtonWidth, nADButtonHeight, 0);
				nADListCellButtonInstanceScene.GetComponent<BoxCollider> ().center = new Vector3 (0, nADButtonHeight / 2 * -1, 0);
				nADListCellButtonInstanceScene.GetComponent<LoginADUI_ADButtonManager> ().F_SetADButtonEventData (nData.n_Type, n_ADButtonSceneDelegate, i + 1);
				break;
			}
		}
	}
	
	//Count ADButton Dis
	float F_CountNextADHeight (Dictionary<string, LoginADDB.LoginADData> nDataDic, int nDataIndex = 0, float nDefaultHeight = 0)
	{
		// Returns nDataIndex × (nDefaultHeight + n_ADListCellHDis) by adding one step for each
		// preceding cell; an index of 0 or less gives 0.
		float nADDisValue = 0;
		
		for (int i = 0; i < nDataIndex; i++) {
			nADDisValue += (nDefaultHeight + n_ADListCellHDis);
		}
		
		return nADDisValue;
	}
	
	//Button Delegate
	void F_ADButtonLinkDelegate (int nIndex = 0)
	{
		// Each click callback first fires the PlayGuanQiaShouYe_Anim game event through
		// DelegateMgr.
		m_DelegateMgr.F_DelegateEM (EM_GAMEEVENT.PlayGuanQiaShouYe_Anim, null, null);
		if (n_LoginADDB.F_GetADData ()[nIndex.ToString ()].n_URL.Contains ("http://")) {
			Application.OpenURL (n_LoginADDB.F_GetADData ()[nIndex.ToString ()].n_URL);
		} else {
			F_HideList ();
			F_ShowContent (n_LoginADDB.F_GetADData ()[nIndex.ToString ()].n_URL);
		}
	}
	
	void F_HideList ()
	{
		n_ADListParent.gameObject.SetActive (false);
	}
	
	void F_ShowList ()
	{
		n_ADListParent.gameObject.SetActive (true);
	}
	
	void F_ShowContent (string content)
	{
		// Null or empty content hides the panel and clears the label, so a blank panel is never
		// shown.
		if (!string.IsNullOrEmpty (content)) {
			n_ADLinkContentParent.SetActive (true);
			n_ADLinkContentLabel.text = content;
		} else {
			n_ADLinkContentParent.SetActive (false);
			n_ADLinkContentLabel.text = string.Empty;
		}
	}
	
	void F_HideContent ()
	{
		// Reverses the text-link path: it clears and hides the content, then shows the list again.
		n_ADLinkContentParent.SetActive (false);
		n_ADLinkContentLabel.text = string.Empty;
		F_ShowList ();
	}
	
	void F_ADButtonLevelDelegate (int nIndex = 0)
	{
        print("LevelDelegate");

		m_DelegateMgr.F_DelegateEM (EM_GAMEEVENT.PlayGuanQiaShouYe_Anim, null, null);
		// Sets the alert return value to OK with an empty string before navigating.
		n_AlertManager.F_SetAlertRetVal (AlertMgr.EM_AlertRetVal.OK, string.Empty);
		// int.Parse throws FormatException if the entry's n_Level is not a whole number.
		targetLev = int.Parse(n_LoginADDB.F_GetADData ()[nIndex.ToString ()].n_Level);
        
        print("targetLev = " + targetLev);

        // The parsed id becomes the current obstacle, and its config row supplies the big level id
        // (m_bigID).
        n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(targetLev);
        targetBigLev = n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId()).m_bigID;
        print("targetBigLev = " + targetBigLev);

        // A negative big id means the config gave no usable level; the tip is shown and navigation
        // continues with big level 15.
        if (targetBigLev < 0)
        {
            InitTipsManager.getInstance().F_InitTipsPanel();
            InitTipsManager.getInstance().F_InitTips(n_TipsPrefab, "Can not get this Level info from Config !", -70, false, null);
            targetBigLev = 15;
        }

	    F_ADLevelDelegate ();
	}
	
	void F_ADLevelDelegate ()
	{
        Debug.Log("F_Invoke<F_ADLevelDelegate>");

        // This method depends on targetBigLev and targetLev being set by F_ADButtonLevelDelegate.
        // An activity big level whose m_isLock equals 3 is redirected to big level 1 and shows the
        // alertWord2 tip.
        if (n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.IsActivityStoryObstacleByBigID(targetBigLev))
        {
            Debug.LogWarning("To Activity small Level = " + targetLev);
            int nLockState = n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleInfo(targetBigLev).m_isLock;
            if (nLockState == 3)
            {
                targetBigLev = 1;
                InitTipsManager.getInstance().F_InitTipsPanel();
                InitTipsManager.getInstance().F_InitTips(n_TipsPrefab, alertWord2, -70, false, null);
            }
        }

        // If activity levels are still locked for this login, it shows alertWord joined to the
        // feature prompt and returns before any navigation. This check runs after the redirect
        // above, so it also applies to the redirected level.
        if (!n_DBManager.m_LoginDB.F_GetLoginValue().m_ActivityLevelsUnlock)
        {
            string str = FeaturePromptContainer.getInstance().GetFeatureAlertWord(LoginDB.LoginDataType.ActivityLevelsUnlock);
            InitTipsManager.getInstance().F_InitTipsPanel();
            InitTipsManager.getInstance().F_InitTips(n_TipsPrefab, alertWord + ", " + str, -70, false, null);

            return;
        }

        // Loads the child obstacles of the chosen big level, then switches the stats to XianFu.
        n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(targetBigLev);
		n_DBManager.F_ChangeStats (UnderBarNew_BtnMgr.showBtn_type.XianFu, false);

        // The page opener is added to the DBManager object rather than to this one, so its
        // coroutine does not depend on this panel staying alive.
        LoginADUI_OpenActivityPage autoScriptPerform = n_DBManager.gameObject.AddComponent<LoginADUI_OpenActivityPage>();
        autoScriptPerform.Create(targetBigLev);
	}

    /// <summary>
    /// Holds the lock-stats callback until F_GetStoryObstacleData runs and clears it.
    /// </summary>
    CustomDelegate.AppDelegate n_appAppDelegate;
    private int wordID = 21;
    /// <summary>
    /// Tip texts set in the inspector. alertWord starts the activity-locked message, and alertWord2
    /// is shown when an activity level's lock state forces a redirect to big level 1.
    /// </summary>
    public string alertWord;
    public string alertWord2;
    /// <summary>
    /// Shared by F_ADButtonLevelDelegate and F_ADLevelDelegate: the small level id from the AD
    /// entry and the big level it belongs to.
    /// </summary>
    int targetBigLev, targetLev;
    void F_GetStoryObstacleData()
    {
        Debug.Log("F_Invoke<GetStoryObstacleData>");
        n_appAppDelegate = null;
    }
	
	void F_ADButtonSceneDelegate (int nIndex = 0)
	{
		m_DelegateMgr.F_DelegateEM (EM_GAMEEVENT.PlayGuanQiaShouYe_Anim, null, null);
		// The AD entry's n_Scene value is passed directly to F_ChangeStats as the new state.
		n_DBManager.F_ChangeStats (n_LoginADDB.F_GetADData ()[nIndex.ToString ()].n_Scene, false);
	}
}
