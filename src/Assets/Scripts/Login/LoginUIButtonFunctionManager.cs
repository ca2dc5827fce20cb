/*
 * Runs the login, registration and server-entry screens. F_ButtonFunction turns a button ID into a
 * screen switch or a request string sent through NetManager. Each request carries a callback that
 * parses the XML reply into an ArrayList field and raises a matching bool flag. Update polls those
 * flags, clears each one and runs its handler, which writes account data into LoginDB, remembers
 * the last server in PlayerPrefs and picks the next screen through LoginUIButtonManager. Entering
 * a server waits for three separate replies, counted by three gate flags. Handlers read the lists
 * by fixed index, so parser layouts and handlers must change together.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;

public class LoginUIButtonFunctionManager : MonoBehaviour
{   
	#region Static
	
    /// <summary>
    /// Set in Awake, so getInstance returns null until this component has awoken. If a second
    /// instance is in the scene, the one that wakes last replaces the first.
    /// </summary>
    private static LoginUIButtonFunctionManager instance;

    public static LoginUIButtonFunctionManager getInstance()
    {
        return instance;
    }

	#endregion
	

	#region Data	

		

    #region ButtonData

    //Script

    private LoginUIButtonManager n_LoginUIButtonManager;
    /// <summary>
    /// Manager references are resolved lazily by tag in F_InitScript. Every request is sent from
    /// F_ButtonFunction after F_InitScript has run, so the reply handlers that Update calls later
    /// find these set.
    /// </summary>
    private GamePanelManager n_GamePanelManamager;
    private NetManager n_NetManager;
    private GameSoundManager n_GameSoundManager;

    //Prefab
    public GameObject n_TipsPrefab;
    /// <summary>
    /// Prefab for the confirm alert that F_FirstButtonFunction shows when the reply's session field
    /// is "0" or "1". The instance is kept in alert so that InputLastAccount can destroy it.
    /// </summary>
    public GameObject n_AlertBox;

    //Text
    public string[] n_ShowTexts;

    //InitTipsManager
    private InitTipsManager n_InitTipsManager;

    //requestDelegate
    private CustomDelegate.ReqAsyncDelegate n_CheckNameFunctionReqDelegate;
    /// <summary>
    /// There is one delegate per request kind. Each is created on first use and the same instance
    /// is passed on every later send, so every reply of that kind reaches its parser callback.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_UpdatePassWordFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_FirstButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_NormalRegisterButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_SelectServiceFunctionReqDelegate;
    /// <summary>
    /// Public, unlike its siblings, and its target F_GetLoginButtonFunctionRequestData is public as
    /// well. Code outside this class can therefore reach the login reply path.
    /// </summary>
    public CustomDelegate.ReqAsyncDelegate n_LoginButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_RandomNameFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_ModifyNamePassWordButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_BindEmailButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_SelectCharacterButtonFunctionReqDelegate;
    private CustomDelegate.ReqAsyncDelegate n_GetPassWordButtonFunctionReqDelegate;
    /// <summary>
    /// Created in both the NormalButton case and BandingButtonFunc with
    /// F_GetFirstButtonFunctionRequestData as its target. Those replies therefore pass through the
    /// first-button parser and through F_FirstButtonFunction.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_NormalLoginButtonFunctionReqDelegate;

    //ReponseXMLData
		public class UCPlayerInfo
		{
				/// <summary>
				/// Filled by F_ParserXMLForUCPlayer from the id, accountId and nickname attributes.
				/// F_LoginButtonFunction passes it to AndroidApi.setUCPlayerData at the end.
				/// </summary>
				public string uid;
				public string accountId;
				/// <summary>
				/// nickName becomes "???" when the attribute is missing or empty, because
				/// F_GetNetData substitutes that for the nickname key. uid and accountId become
				/// empty strings instead. All three stay null when no node matched at all.
				/// </summary>
				public string nickName;				
		}
	
    /// <summary>
    /// Server list parsed from Data/Server nodes by the login and register callbacks. It holds
    /// GameDataManager.ServerData items and is pushed into GameDataManager before a handler
    /// switches screens.
    /// </summary>
    private ArrayList n_ServiceDataArr;
		/// <summary>
		/// Starts with null fields. It is replaced on every login reply whose text does not contain
		/// "Error".
		/// </summary>
		private UCPlayerInfo ucPlayerInfo = new UCPlayerInfo ();
    /// <summary>
    /// Holds the single Result string of a nickname check, which F_CheckNameFunction reads at index
    /// 0.
    /// </summary>
    private ArrayList n_CheckNameDataArr;
    private ArrayList n_UpdatePassWordDataArr;
    /// <summary>
    /// Holds eight strings per Row: nickname, account, password, email, microBlog, sessionId,
    /// isUpdatedPassword, bandingaccount. Handlers read indexes 0 to 7, so only the first Row
    /// counts. The normal-login and binding replies fill this list too.
    /// </summary>
    private ArrayList n_FirstButtonDataArr;
    /// <summary>
    /// Same eight-field layout as n_FirstButtonDataArr, filled from the reply to a USER_REGISTER
    /// request with typed account and password.
    /// </summary>
    private ArrayList n_NormalRegisterButtonDataArr;
    /// <summary>
    /// Layout from parser case 3: isUpdateNickname, isGetFirstCard, nickname, GameGuideSecenID,
    /// GameGuideStep. F_SelectServiceButtonFunction reads indexes 0 to 2.
    /// </summary>
    private ArrayList n_SelectServiceButtonDataArr;
    /// <summary>
    /// Records which entry screen started the latest request. Reply handlers pass it to
    /// F_SelectChangeUI and use it to choose flows: NormalGameUI sends a reply without an updated
    /// password to the binding form. RegisterUI or FirstGameUI make the callbacks wipe the stored
    /// last server.
    /// </summary>
    public GamePanelManager.LoginUIType lastLoginType
    {
        get;
        set;
    }
    /// <summary>
    /// Same eight-field layout as n_FirstButtonDataArr, filled by
    /// F_GetLoginButtonFunctionRequestData. It is left empty when the reply text contains "Error".
    /// </summary>
    private ArrayList n_LoginButtonDataArr;
    /// <summary>
    /// Index 0 holds the name taken from the Name attribute of the /Data/Text node of a
    /// GET_NICKNAME reply.
    /// </summary>
    private ArrayList n_RandomNameButtonDataArr;
    /// <summary>
    /// Index 0 holds the Result of UPDATE_NICKNAME. F_ModifyNamePassWordButtonFunction treats "1"
    /// as success and "0" as a refusal.
    /// </summary>
    private ArrayList n_ModifyNamePassWordButtonDataArr;
    /// <summary>
    /// Index 0 holds the BIND_EMAIL Result. "1" and "0" show different tips, and any other value
    /// shows nothing.
    /// </summary>
    private ArrayList n_BindEmailButtonDataArr;
    /// <summary>
    /// Holds the lowercase result attribute at index 0, which is later parsed as an int, and GodId
    /// at index 1.
    /// </summary>
    private ArrayList n_SelectCharacterButtonDataArr;
    /// <summary>
    /// Holds the RECOVER_PASSWORD Result at index 0. "1" moves on to ForgetPassWordUI2, while "0"
    /// or "2" show a tip.
    /// </summary>
    private ArrayList n_GetPassWordButtonDataArr;
    /// <summary>
    /// F_NormalButtonFunction reads index 5 without a count check, so this list must hold a parsed
    /// Row before that handler runs.
    /// </summary>
    private ArrayList n_NormalLoginButtonDataArr;

    //GetNetStatus
    private bool n_CheckNameFunctionNetStatus;
    private bool n_UpdatePassWordFunctionNetStatus;
    /// <summary>
    /// Set true only by F_ModifyNamePassWordButtonFunction on a "1" result. It is reset when a
    /// nickname request starts outside update-password mode. F_UpdatePassWordFunction branches on
    /// it.
    /// </summary>
    private bool n_beModifyNameSuccess;
    private bool n_beModifyPassWordSuccess;
    /// <summary>
    /// Three gate flags guard entering a server, each set by its own reply.
    /// F_GetServerAndPlayerInfoDataStatus goes on only when all three are true, then clears them.
    /// </summary>
    private bool n_beGetPlayerDataStatus;
    private bool n_beGetServerDataStatus;
    private bool n_beGetFormationDataStatus;

    //Delegate
    private CustomDelegate.AppDelegate n_PlayerInfoDataAppDelegate;
    /// <summary>
    /// Callbacks for the player-info and formation requests sent by ServiceButton. They feed two of
    /// the three gate flags above.
    /// </summary>
    private CustomDelegate.AppDelegate n_FormationInfoDataAppDelegate;

    //FunctionNetStatus
    private bool n_FirstButtonFunctionNetStatus;
    /// <summary>
    /// Each flag is raised by a reply callback and polled by Update, which clears it before calling
    /// the matching handler. The handler therefore runs in a later Update call on Unity's main
    /// loop, not inside the callback.
    /// </summary>
    private bool n_NormalRegisterButtonFunctionNetStatus;
    private bool n_SelectServiceButtonFunctionNetStatus;
    private bool n_LoginButtonFunctionNetStatus;
		/// <summary>
		/// Raised instead of the login flag when the login reply text contains "Error". Update then
		/// calls OnChannelLogin on DeviceAndroidMonoFunction.
		/// </summary>
		private bool n_ucLoginedError;
    private bool n_RandomNameButtonFunctionNetStatus;
    private bool n_ModifyNamePassWordButtonFunctionNetStatus;
    private bool n_BindEmailButtonFunctionNetStatus;
    private bool n_SelectCharacterButtonFunctionNetStatus;
    private bool n_GetPassWordButtonFuntionNetStatus;
    private bool n_NormalLoginButtonFunctionNetStatus;
    #endregion


    #endregion

    #region Functions
    /// <summary>
    /// Awake runs before any Start in the loaded scene, so other components can call getInstance
    /// from their Start onward.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The last chosen server, read back from PlayerPrefs just before the first-button, register,
    /// login and normal-login handlers run. The first-button and login handlers push it into
    /// GameDataManager.
    /// </summary>
    private GameDataManager.ServerData n_LastServiceData = new GameDataManager.ServerData();
    /// <summary>
    /// Found by tag in F_InitScript only if nothing has assigned it yet. The public setter lets
    /// another component supply it instead.
    /// </summary>
    public DBManager n_DBManager { get;set;}

    void Update()
    {
        // The deletion runs before the first-button and register checks below. When its flag and
        // theirs arrive in the same frame, those handlers read an empty store and
        // F_GetLastServiceDataFromStore returns a default ServerData.
        if (isDeleteLastServiceStoreData)
        {
            isDeleteLastServiceStoreData = false;
            F_DeleteLastServiceStoreData();
        }

        // Each flag is cleared before its handler runs, so an exception in the handler does not
        // repeat it every frame. Flags raised in the same frame are served in this fixed order.
        if (n_FirstButtonFunctionNetStatus)
        {
            n_FirstButtonFunctionNetStatus = false;
            // The last server is reloaded from PlayerPrefs right before the handler, because
            // F_FirstButtonFunction hands it on to GameDataManager.
            n_LastServiceData = F_GetLastServiceDataFromStore();
            F_FirstButtonFunction(ButtonID.FirstButton);
        }

        if (n_NormalRegisterButtonFunctionNetStatus)
        {
            n_NormalRegisterButtonFunctionNetStatus = false;
            n_LastServiceData = F_GetLastServiceDataFromStore();
            F_NormalRegisterButtonFunction(ButtonID.NormalRegisterButton);
        }

            

        // Raised only by F_GetServerAndPlayerInfoDataStatus, once all three server-entry replies
        // are in. Index 0 is passed along.
        if (n_SelectServiceButtonFunctionNetStatus)
        {
            n_SelectServiceButtonFunctionNetStatus = false;
            F_SelectServiceButtonFunction(ButtonID.ServiceButton, 0);  
        }

        if (n_LoginButtonFunctionNetStatus)
        {
            n_LoginButtonFunctionNetStatus = false;
            n_LastServiceData = F_GetLastServiceDataFromStore();
            F_LoginButtonFunction(ButtonID.LoginButton);
        }
			
        // Error path of the login reply: control goes back to the device channel login instead of
        // running F_LoginButtonFunction.
        if (n_ucLoginedError)
        {
            n_ucLoginedError = false;
						DeviceAndroidMonoFunction.getInstance().OnChannelLogin();
        }

        if (n_RandomNameButtonFunctionNetStatus)
        {
            n_RandomNameButtonFunctionNetStatus = false;
            F_RandomNameButtonFunction(ButtonID.RandomNameButton);
        }

        if (n_CheckNameFunctionNetStatus)
        {
            n_CheckNameFunctionNetStatus = false;
            F_CheckNameFunction();
        }

        if (n_ModifyNamePassWordButtonFunctionNetStatus)
        {
            n_ModifyNamePassWordButtonFunctionNetStatus = false;
            F_ModifyNamePassWordButtonFunction(ButtonID.ModifyNamePassWordButton);
        }

        // Also raised directly by F_ModifyNamePassWordButtonFunction with no reply behind it.
        // F_UpdatePassWordFunction then runs one Update after a successful nickname change.
        if (n_UpdatePassWordFunctionNetStatus)
        {
            n_UpdatePassWordFunctionNetStatus = false;
            F_UpdatePassWordFunction();
        }

        if (n_BindEmailButtonFunctionNetStatus)
        {
            n_BindEmailButtonFunctionNetStatus = false;
            F_BindEmailButtonFunction(ButtonID.BindEmailButton);
        }

        if (n_SelectCharacterButtonFunctionNetStatus)
        {
            n_SelectCharacterButtonFunctionNetStatus = false;
            F_SelectCharaterButtonFunction(ButtonID.SelectCharaterButton);
        }

        if (n_GetPassWordButtonFuntionNetStatus)
        {
            n_GetPassWordButtonFuntionNetStatus = false;
            F_GetPassWordButtonFunction(ButtonID.GetPassWordButton);
        }

        if (n_NormalLoginButtonFunctionNetStatus)
        {
            n_NormalLoginButtonFunctionNetStatus = false;
            n_LastServiceData = F_GetLastServiceDataFromStore();
            F_NormalButtonFunction(ButtonID.NormalButton);
        }

        #region selectCharaterButtonFix

        // Cooldown timer for SelectCharaterButton. F_ButtonFunction sets it to 1 and ignores
        // presses while it is above zero. At 60 frames per second, about 60 Update calls pass
        // before the next press is accepted.
        if (f_SelectCharaterButton > 0.0f)
        {
            f_SelectCharaterButton -= Time.deltaTime;
        }
        else
        {
            // Clamps any overshoot to zero on a later frame. For example, 0.01 minus a 0.016 frame
            // leaves -0.006, and the next Update sets it to 0.
            f_SelectCharaterButton = 0f;
        }

        #endregion
    }

    /// <summary>
    /// Inits the script.
    /// </summary>
    public void F_InitScript()
    {
				
        // Each reference is looked up only while it is null, so repeated calls cost little after
        // the first. If no object carries the tag, FindGameObjectWithTag returns null and the
        // chained GetComponent call throws.
        if (n_GamePanelManamager == null)
        {
            n_GamePanelManamager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GamePanelManager>();
        }
        if (n_LoginUIButtonManager == null)
        {
            n_LoginUIButtonManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<LoginUIButtonManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
        if (n_InitTipsManager == null)
        {
            n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        }
        if (n_GameSoundManager == null)
        {
            // GameSoundManager is taken from the object tagged NetManager, the same object that
            // provides NetManager.
            n_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
			
    }

    /// <summary>
    /// Fs the button function.
    /// </summary>
    /// <param name='n_ButtonID'>
    /// N_ button I.
    /// </param>
    /// <param name='nIndex'>
    /// N index.
    /// </param>
    public void F_ButtonFunction(LoginUIButtonFunctionManager.ButtonID n_ButtonID, int nIndex = 0)
    {		
        // Every press runs F_InitScript again and copies ServerStatus from GameDataManager. nIndex
        // is read only by the ServiceButton case.
        Debug.LogWarning("n_ButtonID:::    " + n_ButtonID);

        F_InitScript();

        // Parser case 2 indexes ServerStatus by the numeric status attribute, so it must be set
        // before any reply with a Data/Server list is parsed. Every request below is sent after
        // this line.
        ServerStatus = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GameDataManager>().ServerStatus;

        switch (n_ButtonID)
        {
            // It is running first button.
            case ButtonID.FirstButton:
                if (n_FirstButtonFunctionReqDelegate == null)
                {
                    // Registers with an empty account and password. The reply goes to
                    // F_GetFirstButtonFunctionRequestData.
                    n_FirstButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFirstButtonFunctionRequestData);
                }
                #region FirstGame
                // Setting RegisterUI makes the reply callback wipe the stored last server.
                // F_FirstButtonFunction then opens SelectServiceUI whatever the password flag
                // says, since only NormalGameUI leads to the binding form.
                lastLoginType = GamePanelManager.LoginUIType.RegisterUI;
                n_NetManager.F_SendLoginRequestAsync("USER_REGISTER&account=&password="
                                                                    , n_FirstButtonFunctionReqDelegate);
                #endregion
                Debug.LogWarning("FirstButton Click");
                break;

            case ButtonID.FirstChangeAccountButton:
                // Changing account only switches screens. lastLoginType records which entry screen
                // LoginUI was opened from, so later replies can tell the flows apart.
                lastLoginType = GamePanelManager.LoginUIType.FirstGameUI;
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.LoginUI,
                                                                            GamePanelManager.LoginUIType.FirstGameUI);
                break;

            case ButtonID.NormalChangeAccountButton:
                lastLoginType = GamePanelManager.LoginUIType.NormalGameUI;
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.LoginUI,
                                                                            GamePanelManager.LoginUIType.NormalGameUI);
                break;

            // It is running normal button.
            case ButtonID.NormalButton:
                // 判断是否已经处于登录状态，防止用户重复登录
            		Debug.Log("QQ = "+n_NetManager.IsLogining);
            		Debug.Log("LastLoginType="+lastLoginType);
            		Debug.Log("n_NetManager.IsLogining____:"+n_NetManager.IsLogining);
            		// Blocks a second login while one is running, unless the running one also came
            		// from NormalGameUI. IsLogining is cleared in
            		// F_GetFirstButtonFunctionRequestData when the reply arrives.
            		if (n_NetManager.IsLogining && lastLoginType != GamePanelManager.LoginUIType.NormalGameUI) {
                		return;
            		}

                // The request uses the account and password stored in LoginDB, not text typed on
                // screen.
                LoginDB.LoginType loginType = n_DBManager.m_LoginDB.F_GetLoginValue();

                n_NetManager.IsLogining = true;
                {
                    if (n_NormalLoginButtonFunctionReqDelegate == null)
                    {
                        // The normal login reuses the first-button reply callback, so its reply
                        // fills n_FirstButtonDataArr and is handled by F_FirstButtonFunction. That
                        // handler relies on lastLoginType being NormalGameUI to open the binding
                        // form when isUpdatedPassword is not "true".
                        n_NormalLoginButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFirstButtonFunctionRequestData);
                    }
                    #region NormalButton

                    lastLoginType = GamePanelManager.LoginUIType.NormalGameUI;
                    n_NetManager.F_SendLoginRequestAsync("USER_LOGIN&account=" + loginType.m_strAccount
                                                                        + "&password=" + loginType.m_strPassWord
                                                                        , n_NormalLoginButtonFunctionReqDelegate);
                    #endregion
                }
                #region FirstGama

                // It is running the service button of FirstGameUI.
                break;

            case ButtonID.ServiceButton:

                // nIndex indexes the server list held by GameDataManager. An index past its end
                // throws ArgumentOutOfRangeException from the ArrayList.
                ArrayList serviceArr = this.GetComponent<GameDataManager>().F_GetServerDataArr();
                GameDataManager.ServerData tmpData = (GameDataManager.ServerData)serviceArr[nIndex];

                // Store last service data.
                F_StoreLastServiceData(tmpData);

                Debug.LogWarning("Enter Server, which Index = " + nIndex);
                           
                n_NetManager.F_SetGameServerPort(tmpData.n_ServerPort);
                n_NetManager.F_SetGameServerIP(tmpData.n_ServerIP);
                // Server ids count from 1 while list indexes count from 0, so the first entry
                // (nIndex 0) becomes server id 1 and the third (nIndex 2) becomes 3.
                n_NetManager.F_SetServerId(nIndex + 1);
                // Account and session come from LoginDB, which a login or register handler filled
                // before SelectServiceUI was shown.
                n_NetManager.F_SetGameAccount(n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount);
                n_NetManager.F_SetGameSessionID(n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID);
			            Debug.Log("Current selected server's n_ServerIP:" + tmpData.n_ServerIP + ", n_ServerPort:" + tmpData.n_ServerPort);
                AndroidApi.setServer(tmpData.n_ServerIP, tmpData.n_ServerPort, tmpData.n_ServerName, tmpData.n_ServerArea);


                if (n_SelectServiceFunctionReqDelegate == null)
                {
                    n_SelectServiceFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetSelectServiceButtonFunctionRequestData);
                }
                // Three requests go out together: FIRST_LOGIN_CHECK, player info and formation.
                // Replies can arrive in any order, and each sets one gate flag. Only the last to
                // arrive raises the flag that runs F_SelectServiceButtonFunction.
                n_NetManager.F_SendGameRequestAsync("FIRST_LOGIN_CHECK"
																												  , n_SelectServiceFunctionReqDelegate);

                // SelectCharaterData information.
                if (n_PlayerInfoDataAppDelegate == null)
                {
                    n_PlayerInfoDataAppDelegate = new CustomDelegate.AppDelegate(F_GetPlayerInfoData);
                }
                n_DBManager.m_LoginDB.F_SendPlayerInfoRequest(n_PlayerInfoDataAppDelegate);

                // SelectCharaterData information.
                if (n_FormationInfoDataAppDelegate == null)
                {
                    n_FormationInfoDataAppDelegate = new CustomDelegate.AppDelegate(F_GetFormationInfoData);
                }
                n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation, n_FormationInfoDataAppDelegate);

                // The feature-unlock list and last-chapter requests start at the same time.
                // Nothing in this class waits for their replies.
                NewFeaturesInspector newFeaturesInspector = NewFeaturesInspector.NewInstance();
                newFeaturesInspector.RequestNewFeatureIDList(NewFeaturesInspector.ReqType.Unlocked,null);
                newFeaturesInspector.isInitStatus=true;
                FairyNetHandle.newInstance().SendRequestForLastChapterReach();

                break;

                #endregion				
			

            #region LoginUI
            // It is running the button of LoginUI.
            case ButtonID.LoginButton:

                // Get loginUI inputs values.
                GameObject loginUI = n_GamePanelManamager.LoginUI;
                // Account and password are read from the LoginUI inputs and put into the query
                // string exactly as typed.
                GameObject n_InputAccount_login = loginUI.GetComponentInChildren<LoginUIBoxPanelManager>().n_InputAccount;
                GameObject n_InputPassWord_login = loginUI.GetComponentInChildren<LoginUIBoxPanelManager>().n_InputPassWord;

                string d_Parameter_login = "&account=" + n_InputAccount_login.GetComponent<UIInput>().text
                                                                + "&password=" + n_InputPassWord_login.GetComponent<UIInput>().text;

                if (n_LoginButtonFunctionReqDelegate == null)
                {
                    n_LoginButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetLoginButtonFunctionRequestData);
                }
                #region GamingUI

                // Unlike the register callbacks, the login reply callback never sets
                // isDeleteLastServiceStoreData, so the last chosen server survives a manual login.
                lastLoginType = GamePanelManager.LoginUIType.LoginUI;
                n_NetManager.F_SendLoginRequestAsync("USER_LOGIN" + d_Parameter_login
                                                                    , n_LoginButtonFunctionReqDelegate);						

                #endregion

                break;

            // It is running the back button of LoginUI.
            case ButtonID.BackButton:
                // Goes back to the screen recorded by GamePanelManager as the previous one,
                // passing FirstGameUI as the second argument.
                n_LoginUIButtonManager.F_SelectChangeUI(n_GamePanelManamager.F_GetLastUIType(), GamePanelManager.LoginUIType.FirstGameUI);
                break;

            case ButtonID.RandomNameButton:
                if (n_RandomNameFunctionReqDelegate == null)
                {
                    n_RandomNameFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetRandomNameButtonFunctionRequestData);
                }
                // The GET_NICKNAME reply flows to F_GetRandomNameButtonFunctionRequestData and
                // then to F_RandomNameButtonFunction. That handler fills the name input and asks
                // the server to check the name.
                n_NetManager.F_SendGameRequestAsync("GET_NICKNAME"
                                                                  , n_RandomNameFunctionReqDelegate);
                break;

            // It is running the command button of CMMssUI ~!
            case ButtonID.ModifyNamePassWordButton:

                GameObject CMMsgUI = n_GamePanelManamager.CMMsgUI;
                // Index 0 of the status array is the nickname input's validity. Index 1 is read
                // only while composing the error tip below.
                bool[] InputStatus = CMMsgUI.GetComponent<CMMsgUIManager>().F_GetInputStatus();
                GameObject n_InputName = CMMsgUI.GetComponent<CMMsgUIManager>().GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;

                // With the update-password flag set, only the nickname is sent. Otherwise both
                // success flags are reset first, so F_UpdatePassWordFunction cannot act on an
                // earlier attempt.
                if (n_DBManager.m_LoginDB.F_GetLoginValue().m_isUpdatePassWord)
                {
                    if (InputStatus[0])
                    {
                        if (n_ModifyNamePassWordButtonFunctionReqDelegate == null)
                        {
                            n_ModifyNamePassWordButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetModifyNameButtonFunctionRequestData);
                        }
                        n_NetManager.F_SendGameRequestAsync("UPDATE_NICKNAME&nickname=" + n_InputName.GetComponent<UIInput>().text
                                                                                        , n_ModifyNamePassWordButtonFunctionReqDelegate);
                    }
                    else
                    {
                        n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(70), -130);
                    }

                }
                else
                {
                    if (InputStatus[0])
                    {
                        n_beModifyNameSuccess = false;
                        n_beModifyPassWordSuccess = false;
                        if (n_ModifyNamePassWordButtonFunctionReqDelegate == null)
                        {
                            n_ModifyNamePassWordButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetModifyNameButtonFunctionRequestData);
                        }
                        n_NetManager.F_SendGameRequestAsync("UPDATE_NICKNAME&nickname=" + n_InputName.GetComponent<UIInput>().text
                                                                                        , n_ModifyNamePassWordButtonFunctionReqDelegate);
                    }
                    else
                    {
                        // The tip text is string 70 for a bad name; string 71 is added only when
                        // no message was chosen yet. Every occurrence of n_ShowTexts[0] is then
                        // replaced by n_ShowTexts[1] before display.
                        string tmpString = string.Empty;
                        if (!InputStatus[0])
                        {
                            tmpString = n_DBManager.F_GetStrById(70);
                        }
                        if (!InputStatus[1])
                        {
                            if (tmpString.Equals(string.Empty))
                            {
                                tmpString += n_DBManager.F_GetStrById(71);
                            }
                        }
                        tmpString = tmpString.Replace(n_ShowTexts[0], n_ShowTexts[1]);
                        n_InitTipsManager.F_InitTips(n_TipsPrefab, tmpString, -130);
                    }
                }
                break;

            // It is running the command button of CMEmailUI ~!
            case ButtonID.BindEmailButton:

                GameObject CMEmailUI = n_GamePanelManamager.CMEmailUI;
                bool[] emailInputStatus = CMEmailUI.GetComponent<CMEmailManager>().F_GetInputStatus();

                // Sends only when the email input passed validation. The request carries the typed
                // address with the account and session id held in LoginDB.
                if (emailInputStatus[0])
                {
                    GameObject n_EmailInput = CMEmailUI.GetComponentInChildren<CMEmailBoxPanelManager>().n_InputEmail;
                    string d_EmailStringContent = "&email=" + n_EmailInput.GetComponent<UIInput>().text
                                                        + "&account=" + n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount
                            + "&sessionId=" + n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID;

                    if (n_BindEmailButtonFunctionReqDelegate == null)
                    {
                        n_BindEmailButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_BindEmailButtonFunctionRequestData);
                    }
                    n_NetManager.F_SendLoginRequestAsync("BIND_EMAIL" + d_EmailStringContent
                                                                         , n_BindEmailButtonFunctionReqDelegate);
                }
                else
                {
                if (!emailInputStatus[0])
                {
                    n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(25), -110);
                }
                }

                break;

            // It is running the command button of CMEmailUI ~!
            case ButtonID.NotBindEmailButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, GamePanelManager.LoginUIType.CMEmailUI);
                break;
		
            case ButtonID.SelectCharaterButton:
                // Presses within the one-second cooldown return early, so CREATE_ROLE is not sent
                // twice within that time. Update counts the timer down.
                if (f_SelectCharaterButton > 0.0f)
                {
                    return;
                }
                f_SelectCharaterButton = 1f;
                GameObject SelectCharaterUI = n_GamePanelManamager.SelectCharaterUI;
                // The chosen card id comes from SelectCharaterUIManager and is the only parameter
                // of CREATE_ROLE.
                string createRoleParameter = "&cardId=" + SelectCharaterUI.GetComponent<SelectCharaterUIManager>().F_GetCharaterID();

                Debug.Log("Post role cardid = " + createRoleParameter);

                if (n_SelectCharacterButtonFunctionReqDelegate == null)
                {
                    n_SelectCharacterButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_SelectCharacterButtonFunctionRequestData);
                }
                n_NetManager.F_SendGameRequestAsync("CREATE_ROLE" + createRoleParameter
                                                                  , n_SelectCharacterButtonFunctionReqDelegate);
                break;

            // It is running find password button of LoginUI ~!
            case ButtonID.FindPassWordButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.ForgetPassWordUI1, n_GamePanelManamager.F_GetLastUIType());
                break;

            // It is running get password button of ForgetPassWordUI1
            case ButtonID.GetPassWordButton:
                var forgetPassWord1Manager = n_GamePanelManamager.ForgetPassWordUI1.GetComponent<ForgetPassWordUI1Manager>();
                // RECOVER_PASSWORD is sent only when the user-name input passed validation;
                // otherwise the press does nothing.
                if (forgetPassWord1Manager.F_GetInputStatus()[0])
                {
                    GameObject n_InputUserName = n_GamePanelManamager.ForgetPassWordUI1.GetComponentInChildren<ForgetPassWordUI1BoxPanelManager>().n_InputUserName;
                    string d_GetPassStringContent = "&account=" + n_InputUserName.GetComponent<UIInput>().text;
                    if (n_GetPassWordButtonFunctionReqDelegate == null)
                    {
                        n_GetPassWordButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetPassWordButtonFunctionRequestData);
                    }
                    n_NetManager.F_SendLoginRequestAsync("RECOVER_PASSWORD" + d_GetPassStringContent
                                                                        , n_GetPassWordButtonFunctionReqDelegate);
                }
                break;

            // It is running back button of the ForgetPassWordUI2.
            case ButtonID.PassWord1BackButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.LoginUI, n_GamePanelManamager.F_GetLastUIType());
                break;

            // It is running sure button of the ForgetPassWordUI2.
            case ButtonID.PassWord2MarkSureButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.LoginUI, n_GamePanelManamager.F_GetLastUIType());
                break;

            // It is running register button from LoginUI.
            case ButtonID.ManualRegisterButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.RegisterUI,GamePanelManager.LoginUIType.LoginUI);
                break;

            // It is running clause button of the registerUI.
            case ButtonID.ClauseButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.ClauseUI, n_GamePanelManamager.F_GetLastUIType());
                break;

            // It is running back button of the clauseUI.
            case ButtonID.ClauseBackButton:
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.RegisterUI, n_GamePanelManamager.F_GetLastUIType());
                Debug.LogWarning("ClauseBackButton Click");
                break;
            #endregion

            #region RegisterUI

            // It is running normal, register button of the registerUI.
            case ButtonID.NormalRegisterButton:

                RegisterUIManager registerUIManager = n_GamePanelManamager.RegisterUI.GetComponent<RegisterUIManager>();
                BoxPanelManager boxPanelManager = registerUIManager.GetComponentInChildren<BoxPanelManager>();

                // All three register inputs must have passed validation. The phone number is
                // appended only when not empty: with an empty phone field, "&account=a&password=b"
                // is sent as it stands.
                if (registerUIManager.F_GetInputStatus()[0] && registerUIManager.F_GetInputStatus()[1] && registerUIManager.F_GetInputStatus()[2])
                {
                    // Two inputs is correct, check the name string is valid.
                    string d_Parameter_register = "&account=" + boxPanelManager.n_InputEmail.GetComponent<UIInput>().text
                                                            + "&password=" + boxPanelManager.n_InputPassWord1.GetComponent<UIInput>().text;

                    var phoneInputText = boxPanelManager.n_PhoneNumber.GetComponent<UIInput>().text;
                    if (!string.IsNullOrEmpty(phoneInputText))
                    {
                        d_Parameter_register = d_Parameter_register + "&phone_number=" + phoneInputText;
                    }
                    if (n_NormalRegisterButtonFunctionReqDelegate == null)
                    {
                        n_NormalRegisterButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetNormalRegisterButtonFunctionRequestData);
                    }
                    // LoginUI is not one of the types that make the register callback wipe the
                    // stored server. F_NormalRegisterButtonFunction later shows SelectServiceUI,
                    // passing this value along.
                    lastLoginType = GamePanelManager.LoginUIType.LoginUI;
                    n_NetManager.F_SendLoginRequestAsync("USER_REGISTER" + d_Parameter_register
                                                                        , n_NormalRegisterButtonFunctionReqDelegate);
                }
                else
                {
                    bool tmp = false;
                    if (!registerUIManager.F_GetInputStatus()[0])
                    {
                        tmp = true;
                    }
                    if (!tmp && !registerUIManager.F_GetInputStatus()[1])
                    {
                        tmp = true;
                    }
                    if (!tmp && !registerUIManager.F_GetInputStatus()[2])
                    {
                    }
                    break;
                }
                break;
            #endregion

        }
    }

    private void BandingButtonFunc()
    {
        // Builds the same parameters as NormalRegisterButton but sends USER_BANDING. The last
        // account and password stored in PlayerPrefs are appended, and the reply goes through the
        // first-button callback with lastLoginType set to NormalGameUI.
        RegisterUIManager registerUIManager = n_GamePanelManamager.RegisterUI.GetComponent<RegisterUIManager>();
        BoxPanelManager boxPanelManager = registerUIManager.GetComponentInChildren<BoxPanelManager>();

        if (registerUIManager.F_GetInputStatus()[0] && registerUIManager.F_GetInputStatus()[1] && registerUIManager.F_GetInputStatus()[2])
        {
            // Two inputs is correct, check the name string is valid.
            string d_Parameter_register = "&account=" + boxPanelManager.n_InputEmail.GetComponent<UIInput>().text
                                                    + "&password=" + boxPanelManager.n_InputPassWord1.GetComponent<UIInput>().text;

            var phoneInputText = boxPanelManager.n_PhoneNumber.GetComponent<UIInput>().text;
            if (!string.IsNullOrEmpty(phoneInputText))
            {
                d_Parameter_register = d_Parameter_register + "&phone_number=" + phoneInputText;
            }
            if (n_NormalLoginButtonFunctionReqDelegate == null)
            {
                n_NormalLoginButtonFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFirstButtonFunctionRequestData);
            }
            lastLoginType = GamePanelManager.LoginUIType.NormalGameUI;
            string account = PlayerPrefs.GetString("LastGamePlayerAccount");
            string password = PlayerPrefs.GetString("LastGamePlayerPassword");

            d_Parameter_register = d_Parameter_register + "&lastAccount=" + account + "&lastPassword=" + password;
            n_NetManager.F_SendLoginRequestAsync("USER_BANDING" + d_Parameter_register
                                                                , n_NormalLoginButtonFunctionReqDelegate);
        }
    }

		private UCPlayerInfo F_ParserXMLForUCPlayer (string XML, string TagPath)
		{		
		
				// When several nodes match, each one overwrites the fields, so the last node wins.
				// With no match the returned object keeps null fields.
				UCPlayerInfo tmpPlayer = new UCPlayerInfo ();
			
				XmlDocument xmlDoc = new XmlDocument ();
				// LoadXml throws XmlException on malformed text. Nothing here catches it, so it
				// propagates to the reply callback that called this parser.
				xmlDoc.LoadXml (XML);
				XmlNodeList nXmlLoginList = xmlDoc.SelectNodes (TagPath);
				if (nXmlLoginList != null && nXmlLoginList.Count > 0)
				{
						foreach (XmlNode nLoginNode in nXmlLoginList)
						{								
								tmpPlayer.uid = F_GetNetData (nLoginNode, "id");	
								tmpPlayer.accountId = F_GetNetData (nLoginNode, "accountId");	
								tmpPlayer.nickName = F_GetNetData (nLoginNode, "nickname");								
						}
				}			
				return tmpPlayer;
		}

    /// <summary>
    /// Fs the parser XM.
    /// </summary>
    /// <returns>
    /// The parser XM.
    /// </returns>
    /// <param name='XML'>
    /// XML.
    /// </param>
    /// <param name='TagPath'>
    /// Tag path.
    /// </param>
    /// <param name='n_ButtonType'>
    /// Button type.
    /// </param>
    private ArrayList F_ParserXML(string XML, string TagPath, LoginUIButtonFunctionManager.ButtonID n_ButtonType)
    {
        // Picks a field layout by button type and appends values from every node matched by
        // TagPath. A reply with no matching node gives an empty list, so handlers that index
        // without a count check need at least one node.
        ArrayList tmpArr = new ArrayList();
        // Get infomation that client is playing.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XML);
        XmlNodeList nXmlLoginList = xmlDoc.SelectNodes(TagPath);

        if (nXmlLoginList != null)
        {
            if (nXmlLoginList.Count > 0)
            {
                switch (n_ButtonType)
                {
                    // Eight values per node at fixed indexes 0 to 7. Two matching Rows would give
                    // sixteen entries, of which handlers read only the first eight.
                    case ButtonID.FirstButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: nickname.
                            tmpArr.Add(F_GetNetData(nLoginNode, "nickname"));

                            // Index = 1: account for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "account"));

                            // Index = 2: password for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "password"));

                            // Index = 3:email to send password.
                            tmpArr.Add(F_GetNetData(nLoginNode, "email"));

                            // Index = 4: bind microblog.
                            tmpArr.Add(F_GetNetData(nLoginNode, "microBlog"));

                            // Index = 5: player sessionId.
                            tmpArr.Add(F_GetNetData(nLoginNode, "sessionId"));

                            // Index = 6: is update password res.
                            tmpArr.Add(F_GetNetData(nLoginNode, "isUpdatedPassword"));
                            
                            // Index = 7: BandingAccount is the account for binding ucid
                            tmpArr.Add(F_GetNetData(nLoginNode, "bandingaccount"));
                        }
                        break;
                        
                    // These buttons only switch screens and send no request, so they give an empty
                    // list.
                    case ButtonID.FirstChangeAccountButton:
                        break;
						
                    case ButtonID.NormalChangeAccountButton:
                        break;

                    case ButtonID.NormalButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: nickname.
                            tmpArr.Add(F_GetNetData(nLoginNode, "nickname"));

                            // Index = 1: account for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "account"));

                            // Index = 2: password for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "password"));

                            // Index = 3:email to send password.
                            tmpArr.Add(F_GetNetData(nLoginNode, "email"));

                            // Index = 4: bind microblog.
                            tmpArr.Add(F_GetNetData(nLoginNode, "microBlog"));

                            // Index = 5: player sessionId.
                            tmpArr.Add(F_GetNetData(nLoginNode, "sessionId"));

                            // Index = 6: is update password res.
                            tmpArr.Add(F_GetNetData(nLoginNode, "isUpdatedPassword"));

                            // Index = 7: BandingAccount is the account for binding ucid
                            tmpArr.Add(F_GetNetData(nLoginNode, "bandingaccount"));
                        }
                        break;

                    // It is running the service button.
                    case ButtonID.ServiceButton:

                        // Each server node becomes a two-item ArrayList of its lid and cid
                        // attributes. These are read directly, so a node missing either throws
                        // NullReferenceException instead of giving an empty string.
                        foreach (XmlNode serverData in nXmlLoginList)
                        {                            
                            ArrayList serverArr = new ArrayList();
                            serverArr.Add(serverData.Attributes["lid"].Value);
                            serverArr.Add(serverData.Attributes["cid"].Value);
                            
                            tmpArr.Add(serverArr);
                        }
                        break;

                    // It is running the button from LoginUI.
                    case ButtonID.LoginButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: nickname.
                            tmpArr.Add(F_GetNetData(nLoginNode, "nickname"));

                            // Index = 1: account for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "account"));

                            // Index = 2: password for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "password"));

                            // Index = 3:email to send password.
                            tmpArr.Add(F_GetNetData(nLoginNode, "email"));

                            // Index = 4: bind microblog.
                            tmpArr.Add(F_GetNetData(nLoginNode, "microBlog"));

                            // Index = 5: player sessionId.
                            tmpArr.Add(F_GetNetData(nLoginNode, "sessionId"));

                            // Index = 6: is update password res.
                            tmpArr.Add(F_GetNetData(nLoginNode, "isUpdatedPassword"));

                            // Index = 7: BandingAccount is the account for binding ucid
                            tmpArr.Add(F_GetNetData(nLoginNode, "bandingaccount"));
                        }
                        break;

                    // It is running the button from ModifyNamePassWordUI.
                    case ButtonID.ModifyNamePassWordButton:
                        // One Result value per Text node. XML attribute names are case-sensitive,
                        // so the capital R here differs from the lowercase result read for
                        // SelectCharaterButton.
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: result.
                            tmpArr.Add(F_GetNetData(nLoginNode, "Result"));
                        }
                        break;

                    // It is running the button from BindEmailUI.
                    case ButtonID.BindEmailButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: result.
                            tmpArr.Add(F_GetNetData(nLoginNode, "Result"));
                        }
                        break;

                    // It is running the button from SelectCharater.
                    case ButtonID.SelectCharaterButton:
                        // Reads the lowercase result and GodId from each Row.
                        // F_SelectCharaterButtonFunction parses result as an int.
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: result.
                            tmpArr.Add(F_GetNetData(nLoginNode, "result"));
                            // Index = 1: god id.
                            tmpArr.Add(F_GetNetData(nLoginNode, "GodId"));
                        }
                        break;

                    // It is running the button from randomNameUI.
                    case ButtonID.RandomNameButton:
                        // The name suggestion is the Name attribute of each Text node.
                        foreach (XmlNode tmpNameNode in nXmlLoginList)
                        {
                            // Index = 0: randomName.
                            tmpArr.Add(F_GetNetData(tmpNameNode, "Name"));
                        }
                        break;

                    // It is running the button from ForgetPassWordUI1.
                    case ButtonID.GetPassWordButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            tmpArr.Add(F_GetNetData(nLoginNode, "Result"));
                        }
                        break;

                    // It is running register button from registerUI.
                    case ButtonID.NormalRegisterButton:
                        foreach (XmlNode nLoginNode in nXmlLoginList)
                        {
                            // Index = 0: nickname.
                            tmpArr.Add(F_GetNetData(nLoginNode, "nickname"));

                            // Index = 1: account for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "account"));

                            // Index = 2: password for game.
                            tmpArr.Add(F_GetNetData(nLoginNode, "password"));

                            // Index = 3:email to send password.
                            tmpArr.Add(F_GetNetData(nLoginNode, "email"));

                            // Index = 4: bind microblog.
                            tmpArr.Add(F_GetNetData(nLoginNode, "microBlog"));

                            // Index = 5: player sessionId.
                            tmpArr.Add(F_GetNetData(nLoginNode, "sessionId"));

                            // Index = 6: is update password res.
                            tmpArr.Add(F_GetNetData(nLoginNode, "isUpdatedPassword"));

                            // Index = 7: BandingAccount is the account for binding ucid
                            tmpArr.Add(F_GetNetData(nLoginNode, "bandingaccount"));
                        }
                        break;

                    // The NULL id adds nothing and gives an empty list.
                    case ButtonID.NULL:
                        break;
                }
            }
        }
        else
        {
            // Reached only when SelectNodes returns null, not when it returns an empty list.
            Debug.Log("当前收到空数据包，LoginUIButtonFunctionManager或者网络有问题??");
        }
        return tmpArr;
    }

    /// <summary>
    /// Overload keyed by an int: 0 is a nickname check, 1 a result attribute, 2 the server list and
    /// 3 player flags with guide step. Cases 4 and 5 write straight into LoginDB and return an
    /// empty list; 6 does nothing.
    /// </summary>
    private ArrayList F_ParserXML(string XML, string TagPath, int n_Status)
    {
        ArrayList tmpArr = new ArrayList();
        // Get infomation that client is playing.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XML);
        XmlNodeList nXmlLoginList = xmlDoc.SelectNodes(TagPath);

        if (nXmlLoginList != null)
        {
            switch (n_Status)
            {
                // It is running the text from checkName.
                case 0:
                    foreach (XmlNode nLoginNode in nXmlLoginList)
                    {
                        tmpArr.Add(F_GetNetData(nLoginNode, "Result"));
                    }
                    break;

                // It is running the updateing serverstatus from Server.
                case 1:
                    foreach (XmlNode serverData in nXmlLoginList)
                    {
                        // Reads result directly from Attributes, so a node without it throws
                        // NullReferenceException.
                        tmpArr.Add(serverData.Attributes["result"].Value);
                    }
                    break;

                // It is running the Server.
                case 2:
                    foreach (XmlNode serverData in nXmlLoginList)
                    {
                        // Each Server node becomes one ServerData. Missing ip, name, port or id
                        // attributes give empty strings through F_GetNetData.
                        GameDataManager.ServerData tmpServerData = new GameDataManager.ServerData();
                        tmpServerData.n_ServerIP = F_GetNetData(serverData, "ip");
                        tmpServerData.n_ServerName = F_GetNetData(serverData, "name");
                        tmpServerData.n_ServerPort = F_GetNetData(serverData, "port");
                        tmpServerData.n_ServerArea = F_GetNetData(serverData, "id");
                        string role = F_GetNetData(serverData, "role");
                        // A missing role counts as "0", and only exactly 1 marks an existing
                        // character: role="2" gives false. A non-numeric role makes int.Parse
                        // throw FormatException.
                        role = string.IsNullOrEmpty(role) ? "0" : role;
                        tmpServerData.n_ExistActer = int.Parse(role) == 1 ? true : false;
                        // Uses the overload without the nickname substitution. A missing status
                        // becomes "0".
                        string status = F_GetNetData(serverData, "status", 2);
                        status = string.IsNullOrEmpty(status) ? "0" : status;
                        // Status text is looked up by number. status="2" gives ServerStatus[2] and
                        // isOK true, while a missing status gives ServerStatus[0] and isOK false.
                        // A number past the array's end throws IndexOutOfRangeException.
                        tmpServerData.n_ServerStatus = ServerStatus[int.Parse(status)];
                        tmpServerData.isOK = int.Parse(status) != 0 ? true : false;
                        tmpArr.Add(tmpServerData);
                    }
                    break;
                case 3:
                    foreach (XmlNode nLoginNode in nXmlLoginList)
                    {
                        // Index = 0: is update playerName.
                        tmpArr.Add(F_GetNetData(nLoginNode, "isUpdateNickname"));

                        // Index = 1: has get first card.
                        tmpArr.Add(F_GetNetData(nLoginNode, "isGetFirstCard"));

                        // Index = 2: playerName.
                        tmpArr.Add(F_GetNetData(nLoginNode, "nickname"));
                        // Indexes 3 and 4 hold guide scene and step as strings. They are also
                        // parsed and the scene cast to LoginDB.GameGuideType, so both attributes
                        // must be numeric.
                        tmpArr.Add(F_GetNetData(nLoginNode, "GameGuideSecenID"));
                        tmpArr.Add(F_GetNetData(nLoginNode, "GameGuideStep"));
                        n_DBManager.m_LoginDB.F_SetBeginnerGuideValue((LoginDB.GameGuideType)
                                                                            (int.Parse(F_GetNetData(nLoginNode, "GameGuideSecenID"))),
                                                                            int.Parse(F_GetNetData(nLoginNode, "GameGuideStep")));
                    }
                    break;
                case 4:
                    foreach (XmlNode nLoginNode in nXmlLoginList)
                    {
                        // Each status becomes true only when its attribute is exactly "true",
                        // through the string overload of F_GetNetData. A missing attribute gives
                        // false.
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.CrusadeFinishStatus, 
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "Cursade")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PowerUpFightFinishStatus,
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "PowerUpFight")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PassLevelFinishStatus,
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "PassLevel")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.FormationFinishStatus,
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "Formation")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.SkillFinishStatus,
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "SkillGuide")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.EffectFinishStatus,
                                                                    F_GetNetData(F_GetNetData(nLoginNode, "EffectGuide")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.ShopFinishStatus,
                            F_GetNetData(F_GetNetData(nLoginNode, "ShopQKDStep")));
                        n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.DuoBaoFinishStatus,
                          F_GetNetData(F_GetNetData(nLoginNode, "DuoBaoFinishStatus")));
                    }
                    break;
                case 5:
                    foreach (XmlNode nLoginNode in nXmlLoginList)
                    {
                        // Maps ids to LoginDB flags: 3 to Finish1Level3, 5 to Finish1Level5, 20 to
                        // Finish4Level5, 40 to Finish6Level10, 50 to Finish7Level10 and 12 to
                        // Finish2Level2. Status "0" sets false and any other value sets true, even
                        // a missing one: id="40" without status gives true. Other ids are ignored.
                        if (F_GetNetData(nLoginNode, "id") == "3")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level3, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level3, true);
                            }
                        }
                        else if (F_GetNetData(nLoginNode, "id") == "5")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level5, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level5, true);
                            }
                        }
                        else if (F_GetNetData(nLoginNode, "id") == "20")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish4Level5, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish4Level5, true);
                            }
                        }
                        else if (F_GetNetData(nLoginNode, "id") == "40")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish6Level10, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish6Level10, true);
                            }
                        }
                        else if (F_GetNetData(nLoginNode, "id") == "50")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish7Level10, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish7Level10, true);
                            }
                        }
                        else if (F_GetNetData(nLoginNode, "id") == "12")
                        {
                            if (F_GetNetData(nLoginNode, "status") == "0")
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish2Level2, false);
                            }
                            else
                            {
                                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish2Level2, true);
                            }
                        }
                    }
                    break;
                case 6:
                    break;
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，LoginUIButtonFunctionManager或者网络有问题??");
        }
        return tmpArr;
    }

    /// <summary>
    /// Fs the first button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the first button that is click.
    /// </param>
    private void F_FirstButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Runs from Update after a first-button reply. Because of the shared callback, this also
        // covers the normal-login and binding replies.
        Debug.LogWarning("F_FirstButtonFunction~!~!");
        // The server list and last server are handed to GameDataManager even when the reply had no
        // Row.
        this.GetComponent<GameDataManager>().F_SetServerDataArr(n_ServiceDataArr);
        this.GetComponent<GameDataManager>().F_SetLastServerData(n_LastServiceData);
        // If the reply held no Row, nothing else happens, not even the AndroidApi call. IsLogining
        // was already cleared by the callback.
        if (n_FirstButtonDataArr.Count > 0)
        {        
            // Index 5 is sessionId. The values "1" and "0" count as a failed login and lead to the
            // alert branch.
            string tmpStrLogin = n_FirstButtonDataArr[5].ToString();
            if (!tmpStrLogin.Equals("1") && !tmpStrLogin.Equals("0"))
            {
                // Fourteen-entry record for LoginDB.F_SetLoginValue: nickname, account, password,
                // three "0", session id, binding account, then "1" and five "0". The reply's email
                // at index 3 is not copied here, unlike in F_NormalRegisterButtonFunction.
                string[] tmpStrArr = new string[] {
                    n_FirstButtonDataArr[0].ToString(),
                    n_FirstButtonDataArr[1].ToString(),
                    n_FirstButtonDataArr[2].ToString(),
                    "0", "0", "0",
                    n_FirstButtonDataArr[5].ToString(),
                    n_FirstButtonDataArr[7].ToString(),
                    "1", "0", "0", "0", "0", "0"
                };

                // The account is stored first and then replaced by bandingaccount whenever the
                // list has more than seven entries, which a parsed Row always gives. The password
                // is stored once.
                n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_FirstButtonDataArr[1].ToString());
                n_DBManager.m_LoginDB.F_SetLastGamePlayerPassword(n_FirstButtonDataArr[2].ToString());

                if (n_FirstButtonDataArr.Count > 7)
                {
                    n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_FirstButtonDataArr[7].ToString());
                }
                n_DBManager.m_LoginDB.GetLoginInfoInSQL();
                n_DBManager.m_LoginDB.F_SetLoginValue(tmpStrArr);
                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord
                                                                                        , F_GetNetData(n_FirstButtonDataArr[6].ToString()));

                // An isUpdatedPassword of exactly "true" goes straight to server selection.
                // Otherwise a NormalGameUI start opens RegisterUI in binding mode, and any other
                // start also goes to server selection.
                bool tmpNetData = F_GetNetData(n_FirstButtonDataArr[6].ToString());

                // Game info checked, than go to selectServiceUI.
                if (tmpNetData)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectServiceUI, lastLoginType);
                }
                else
                {
                    if (lastLoginType == GamePanelManager.LoginUIType.NormalGameUI)
                    {
                        n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.RegisterUI, lastLoginType);
                        BoxPanelManager.getInstance().IsBanding = true;
                        BoxPanelManager.getInstance().OnBanding();
                        lastLoginType = GamePanelManager.LoginUIType.NormalGameUI;
                    }
                    else
                    {
                        n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectServiceUI, lastLoginType);
                    }
                }
            }
            else
            {
                // The alert is parented under the object named Z_NormalGameStartUI. The
                // UIButtonMessage on its confirm button calls OpenLoginUIWithLastAccount on this
                // object.
                alert = InstantiateTool.InstantiateByPrefab(n_AlertBox, GameObject.Find("Z_NormalGameStartUI").transform, Vector3.one, Vector3.zero, false);
                UIAlertBox ab = alert.GetComponent<UIAlertBox>();
                ab.Show(n_DBManager.F_GetStrById(27), UIAlertBox.Style.Confirm);
                ab.confirmBtn.GetComponent<UIButtonMessage>().functionName = "OpenLoginUIWithLastAccount";
                ab.confirmBtn.GetComponent<UIButtonMessage>().target = gameObject;
            }

            // Runs after both branches and passes whatever account, session and name LoginDB holds
            // at this point.
            AndroidApi.setPlayerData(n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount,n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID,n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
        }
    }
    /// <summary>
    /// Holds the alert from the failed-session branch. InputLastAccount destroys it if it still
    /// exists.
    /// </summary>
    GameObject alert;
    /// <summary>
    /// Opens the login UI with last account.
    /// </summary>
    void OpenLoginUIWithLastAccount()
    {
        // Shows LoginUI first. InputLastAccount runs 0.6 seconds later and finds the panel with
        // GameObject.Find, which only returns active objects, so the panel must be showing by
        // then.
        n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.LoginUI, lastLoginType);
        Invoke("InputLastAccount", 0.6f);
    }

    void InputLastAccount()
    {
        Transform tmpTrans = GameObject.Find("Z_LoginUIPanel").transform.FindChild("BoxPanel");
        LoginUIBoxPanelManager tmpLogin = tmpTrans.GetComponent<LoginUIBoxPanelManager>();
        // Sets the visible label to the last account and selects the input. Unity's implicit bool
        // test on alert is false once the object has been destroyed.
        tmpLogin.n_InputAccount.GetComponent<UIInput>().label.text = n_DBManager.m_LoginDB.F_GetLastGamePlayerAccount();
        tmpLogin.n_InputAccount.GetComponent<UIInput>().selected = true;
        if (alert)
        {
            Destroy(alert);
        }
    }

    /// <summary>
    /// Fs the normal button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the normal button that is click.
    /// </param>
    private void F_NormalRegisterButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Publishes the new server list but, unlike the login handlers, not the last server.
        this.GetComponent<GameDataManager>().F_SetServerDataArr(n_ServiceDataArr);
        if (n_NormalRegisterButtonDataArr.Count > 0)
        {
            n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_NormalRegisterButtonDataArr[1].ToString());
            if (n_NormalRegisterButtonDataArr.Count > 7)
            {
                n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_NormalRegisterButtonDataArr[7].ToString());
            }
            n_DBManager.m_LoginDB.GetLoginInfoInSQL();
            // Logs every field, with indexes 2 (password) and 5 (sessionId) written as "***". Null
            // entries are logged as warnings.
            for (int index = 0; index < n_NormalRegisterButtonDataArr.Count; index++)
            {
                if (n_NormalRegisterButtonDataArr[index] != null)
                {
                    string value = (index == 2 || index == 5) ? "***" : n_NormalRegisterButtonDataArr[index].ToString();
                    Debug.Log("NormalRegisterButtonData[" + index + "] = " + value);
                }
                else
                {
                    Debug.LogWarning("NormalRegisterButtonData[" + index + "] = null");
                }
            }

            // Same fourteen-entry shape as in F_FirstButtonFunction, but the email from index 3 is
            // kept at index 3.
            string[] tmpStrArr = new string[] {
                n_NormalRegisterButtonDataArr[0].ToString(),
                n_NormalRegisterButtonDataArr[1].ToString(),
                n_NormalRegisterButtonDataArr[2].ToString(),
                n_NormalRegisterButtonDataArr[3].ToString(),
                "0", "0",
                n_NormalRegisterButtonDataArr[5].ToString(),
                n_NormalRegisterButtonDataArr[7].ToString(),
                "1", "0", "0", "0", "0", "0"
            };
            n_DBManager.m_LoginDB.F_SetLoginValue(tmpStrArr);
            n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord
                                                                                     , F_GetNetData(n_NormalRegisterButtonDataArr[6].ToString()));
            // Marks the registration in LoginDB and always goes to server selection, without the
            // session check that the login handlers make.
            n_DBManager.m_LoginDB.accountRegistSucceed = true;
            n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectServiceUI, lastLoginType);
        }

        // Called even when the reply held no Row, with whatever LoginDB currently holds.
        AndroidApi.setPlayerData(n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount,n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID,n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
    }

    /// <summary>
    /// Fs the normal button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the normal button that is click.
    /// </param>
    private void F_NormalButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Expects at least one Row, because the session id at index 5 is read directly.
        string tmpStrLogin = n_NormalLoginButtonDataArr[5].ToString();
        if (!tmpStrLogin.Equals("1") && !tmpStrLogin.Equals("0"))
        {
            n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_NormalLoginButtonDataArr[1].ToString());
            if (n_NormalLoginButtonDataArr.Count > 7)
            {
                n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_NormalLoginButtonDataArr[7].ToString());
            }
            n_DBManager.m_LoginDB.GetLoginInfoInSQL();
            n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord
                                                                        , F_GetNetData(n_NormalLoginButtonDataArr[6].ToString()));
            // On success only the session id and account are updated in LoginDB, not a full
            // record.
            n_DBManager.m_LoginDB.F_SetSessionID(n_NormalLoginButtonDataArr[5].ToString());
            n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Account, n_NormalLoginButtonDataArr[1].ToString());
            n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectServiceUI, lastLoginType);
        }
        else if (tmpStrLogin.Equals("1") || tmpStrLogin.Equals("0"))
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(27), -70);
        }
    }

    /// <summary>
    /// Deletes the last service store data.
    /// </summary>
    void F_DeleteLastServiceStoreData()
    {
        // Removes the seven keys written by F_StoreLastServiceData. Key names must stay identical
        // across the store, read and delete methods, including LastServiceIP.
        Debug.LogWarning("DeleteKey = LastService");
        if (PlayerPrefs.HasKey("LastServiceIP"))
        {
            PlayerPrefs.DeleteKey("LastServiceIP");
        }
        if (PlayerPrefs.HasKey("LastServerName"))
        {
            PlayerPrefs.DeleteKey("LastServerName");
        }
        if (PlayerPrefs.HasKey("LastServerPort"))
        {
            PlayerPrefs.DeleteKey("LastServerPort");
        }
        if (PlayerPrefs.HasKey("LastServerArea"))
        {
            PlayerPrefs.DeleteKey("LastServerArea");
        }
        if (PlayerPrefs.HasKey("LastServerStatus"))
        {
            PlayerPrefs.DeleteKey("LastServerStatus");
        }
        if (PlayerPrefs.HasKey("LastServerExistActer"))
        {
            PlayerPrefs.DeleteKey("LastServerExistActer");
        }
        if (PlayerPrefs.HasKey("LastServerOK"))
        {
            PlayerPrefs.DeleteKey("LastServerOK");
        }
    }

    /// <summary>
    /// Stores the last service data.
    /// </summary>
    /// <param name='tmpData'>
    /// Temp data.
    /// </param>
    void F_StoreLastServiceData(GameDataManager.ServerData tmpData)
    {
        Debug.LogWarning("StoreLastServiceData = LastService");
        // Booleans are saved through ToString as "True" or "False", which bool.Parse in
        // F_GetLastServiceDataFromStore accepts.
        PlayerPrefs.SetString("LastServiceIP", tmpData.n_ServerIP);
        PlayerPrefs.SetString("LastServerName", tmpData.n_ServerName);
        PlayerPrefs.SetString("LastServerPort", tmpData.n_ServerPort);
        PlayerPrefs.SetString("LastServerArea", tmpData.n_ServerArea);
        PlayerPrefs.SetString("LastServerStatus", tmpData.n_ServerStatus);
        PlayerPrefs.SetString("LastServerExistActer", tmpData.n_ExistActer.ToString());
        PlayerPrefs.SetString("LastServerOK", tmpData.isOK.ToString());
    }

    /// <summary>
    /// Gets the last service data from store.
    /// </summary>
    /// <returns>
    /// The last service data form store.
    /// </returns>
    GameDataManager.ServerData F_GetLastServiceDataFromStore()
    {
        Debug.LogWarning("GetLastService = LastService");
        // Each field is filled only if its key exists, so after F_DeleteLastServiceStoreData the
        // result is a default ServerData. A stored flag that is not a boolean string makes
        // bool.Parse throw FormatException.
        GameDataManager.ServerData tmpLastData = new GameDataManager.ServerData();
        if (PlayerPrefs.HasKey("LastServiceIP"))
        {
            tmpLastData.n_ServerIP = PlayerPrefs.GetString("LastServiceIP");
        }
        if (PlayerPrefs.HasKey("LastServerName"))
        {
            tmpLastData.n_ServerName = PlayerPrefs.GetString("LastServerName");
        }
        if (PlayerPrefs.HasKey("LastServerPort"))
        {
            tmpLastData.n_ServerPort = PlayerPrefs.GetString("LastServerPort");
        }
        if (PlayerPrefs.HasKey("LastServerArea"))
        {
            tmpLastData.n_ServerArea = PlayerPrefs.GetString("LastServerArea");
        }
        if (PlayerPrefs.HasKey("LastServerStatus"))
        {
            tmpLastData.n_ServerStatus = PlayerPrefs.GetString("LastServerStatus");
        }
        if (PlayerPrefs.HasKey("LastServerExistActer"))
        {
            tmpLastData.n_ExistActer = bool.Parse(PlayerPrefs.GetString("LastServerExistActer"));
        }
        if (PlayerPrefs.HasKey("LastServerOK"))
        {
            tmpLastData.isOK = bool.Parse(PlayerPrefs.GetString("LastServerOK"));
        }
        return tmpLastData;
    }

    /// <summary>
    /// Fs the select service button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the select service button that is click.
    /// </param>
    void F_SelectServiceButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button, int nIndex = 0)
    {
				// The nickname at index 2 is stored as the LoginDB name first. isUpdateNickname at
				// index 0 and isGetFirstCard at index 1 become true only when exactly "true".
				n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Name, n_SelectServiceButtonDataArr[2].ToString());
        bool tmpData1 = F_GetNetData(n_SelectServiceButtonDataArr[0].ToString());
        bool tmpData2 = F_GetNetData(n_SelectServiceButtonDataArr[1].ToString());
		
        // With a first card and an updated nickname, Web91 and testLocal open GameUI and other
        // types see no switch. Without an updated nickname, Web91 and Wan37 open
        // Login91ModifyNameUI and the rest open CMMsgUI.
        if (tmpData2)
        {
            if (tmpData1)
            {
                if (n_DBManager.V_GameType == EM_GameVerType.Web91)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                                    GamePanelManager.LoginUIType.SelectServiceUI);
                }
                else if (n_DBManager.V_GameType == EM_GameVerType.testLocal)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                                    GamePanelManager.LoginUIType.SelectServiceUI);
                }
            }
            else
            {
                if (n_DBManager.V_GameType == EM_GameVerType.Web91)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.Login91ModifyNameUI, GamePanelManager.LoginUIType.SelectServiceUI);
                }
                else if (n_DBManager.V_GameType == EM_GameVerType.Wan37)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.Login91ModifyNameUI, GamePanelManager.LoginUIType.SelectServiceUI);
                }
                else
                {

                    Debug.LogWarning("Enter CMMsgUI !");
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.CMMsgUI,
                                                                                GamePanelManager.LoginUIType.SelectServiceUI);
                }
            }
        }
        else
        {
            // start play story video.
            if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            {
                // Without a first card the story video plays. The audio listener is paused except
                // in the macOS and Windows editors, and F_GotoSelectCharacter unpauses it.
                AudioListener.pause = true;
            }
	
            n_DBManager.m_DeviceFun.F_PlayStoryVideo();
            if (n_DBManager.V_GameType == EM_GameVerType.Web91)
            {
                // Web91 calls the video again and makes no screen switch here. Other types switch
                // to SelectCharaterUI at once.
                n_DBManager.m_DeviceFun.F_PlayStoryVideo();
            }
            else
            {
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectCharaterUI,
                                                                            GamePanelManager.LoginUIType.SelectServiceUI);
            }
        }
    }

    public void CloseBgMusic()
    {
        // Sets effect and sound volume to 0. F_GotoSelectCharacter sets both back to 1.
        Debug.LogWarning("Close Bg Music!");
        n_GameSoundManager.F_SetEffVol(0);
        n_GameSoundManager.F_SetSoundVol(0);
    }

    /// <summary>
    /// Fs the login button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the login button that is click.
    /// </param>
    void F_LoginButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {				
        // Publishes the server list and the last server before the login result is checked, so
        // both are set even when the login fails.
        this.GetComponent<GameDataManager>().F_SetServerDataArr(n_ServiceDataArr);
        this.GetComponent<GameDataManager>().F_SetLastServerData(n_LastServiceData);
				
        // Index 5 is read before the count check below, so the list must hold a Row. A session id
        // of "0" or "1" leads to tip 27.
        string tmpStrLogin = n_LoginButtonDataArr[5].ToString();
        if (!tmpStrLogin.Equals("1") && !tmpStrLogin.Equals("0"))
        {
            if (n_LoginButtonDataArr.Count > 0)
            {    		    			      
                n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_LoginButtonDataArr[1].ToString());
                if (n_LoginButtonDataArr.Count > 7)
                {
                    n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_LoginButtonDataArr[7].ToString());
                }
                n_DBManager.m_LoginDB.GetLoginInfoInSQL();
                GameObject loginUI = n_GamePanelManamager.LoginUI;
                // While LoginUI is open, the typed account and password are stored; otherwise the
                // account and password from the reply are used.
                if (loginUI.activeSelf)
                {
                    GameObject n_InputAccount_login = loginUI.GetComponentInChildren<LoginUIBoxPanelManager>().n_InputAccount;
                    GameObject n_InputPassWord_login = loginUI.GetComponentInChildren<LoginUIBoxPanelManager>().n_InputPassWord;

                    n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Account, n_InputAccount_login.GetComponent<UIInput>().text);
                    n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.PassWord, n_InputPassWord_login.GetComponent<UIInput>().text);
                }
                else
                {
                    n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Account, n_LoginButtonDataArr[1].ToString());
                    n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.PassWord, n_LoginButtonDataArr[2].ToString());
                }
                n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord
                                                            , F_GetNetData(n_LoginButtonDataArr[6].ToString()));
                n_DBManager.m_LoginDB.F_SetSessionID(n_LoginButtonDataArr[5].ToString());

                // If LoginDB already has a record for this account, an eight-entry array is
                // written from its stored values with the reply's binding account at index 7.
                // Otherwise a new fourteen-entry record is built as in F_FirstButtonFunction.
                if (n_DBManager.m_LoginDB.F_CheckDataStatus("LoginDB", n_LoginButtonDataArr[1].ToString()))
                {
                    n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Account, n_LoginButtonDataArr[1].ToString());
                    LoginDB.LoginType tmpLogin = n_DBManager.m_LoginDB.F_GetLoginValue();
                    n_DBManager.m_LoginDB.F_SetLoginValue(new string[] {tmpLogin.m_strName, tmpLogin.m_strAccount, tmpLogin.m_strPassWord, tmpLogin.m_strEmail, tmpLogin.m_strServiceAddress, tmpLogin.m_strLoginCount, tmpLogin.m_strSessionID, n_LoginButtonDataArr[7].ToString()});
                }
                else
                {
                    string[] tmpStrArr = new string[] {n_LoginButtonDataArr[0].ToString(),
                                                    n_LoginButtonDataArr[1].ToString(),
                                                    n_LoginButtonDataArr[2].ToString(),
                                                    "0", "0", "0",
                                                    n_LoginButtonDataArr[5].ToString(),
                                                    n_LoginButtonDataArr[7].ToString(),
                                                    "1", "0", "0", "0", "0", "0"};
                    n_DBManager.m_LoginDB.F_SetLoginValue(tmpStrArr);
                    n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord
                                                                , F_GetNetData(n_LoginButtonDataArr[6].ToString()));
                }
                // On success SelectServiceUI is always shown with LoginUI as the second argument,
                // regardless of lastLoginType.
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectServiceUI, GamePanelManager.LoginUIType.LoginUI);
            }
        }
        else if (tmpStrLogin.Equals("1") || tmpStrLogin.Equals("0"))
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(27), -70);
        }
		
        // Runs on both branches. Afterwards ucPlayerInfo, parsed from /Data/UcLoginInfo in the
        // reply callback, goes to setUCPlayerData.
        AndroidApi.setPlayerData(n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount,n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID,n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);

				AndroidApi.setUCPlayerData(ucPlayerInfo.uid,ucPlayerInfo.accountId,ucPlayerInfo.nickName);
    }

    /// <summary>
    /// Fs the random name button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the randomName button that is click.
    /// </param>
    void F_RandomNameButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        GameObject CMMsgUI = n_GamePanelManamager.CMMsgUI;
        // Does nothing when no reply list exists or it is empty.
        if (n_RandomNameButtonDataArr != null)
        {
            if (n_RandomNameButtonDataArr.Count > 0)
            {
                CMMsgUI.GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName.GetComponent<UIInput>().text = n_RandomNameButtonDataArr[0].ToString();
                // The name is placed in the input before the check. Only a name passing
                // F_CheckUserNameString goes to CHECK_NICKNAME, and its result comes back through
                // F_GetCheckNameButtonFunctionRequestData and F_CheckNameFunction. Otherwise tip
                // 15 is shown.
                if (F_CheckUserNameString(n_RandomNameButtonDataArr[0].ToString()))
                {
                    if (n_CheckNameFunctionReqDelegate == null)
                    {
                        n_CheckNameFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckNameButtonFunctionRequestData);
                    }
                    n_NetManager.F_SendGameRequestAsync("CHECK_NICKNAME&nickname=" + n_RandomNameButtonDataArr[0].ToString()
                                                                    , n_CheckNameFunctionReqDelegate);
                }
                else
                {
                    n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(15), -130);
                }
            }
        }
    }

    /// <summary>
    /// Fs the modify name pass word button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the modifyNamePassWord button that is click.
    /// </param>
    void F_ModifyNamePassWordButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        GameObject CMMsgUI = n_GamePanelManamager.CMMsgUI;
        // In update-password mode, "1" stores the typed name and opens GameUI for Web91 or
        // testLocal. "0" shows tip 69, and other values do nothing.
        if (n_DBManager.m_LoginDB.F_GetLoginValue().m_isUpdatePassWord)
        {
            string tmpStrData = n_ModifyNamePassWordButtonDataArr[0].ToString();
            if (tmpStrData.Equals("1"))
            {
                GameObject n_InputName = CMMsgUI.GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;
                n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Name, n_InputName.GetComponent<UIInput>().text);
                if (n_DBManager.V_GameType == EM_GameVerType.Web91)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                                GamePanelManager.LoginUIType.CMMsgUI);
                }
                else if (n_DBManager.V_GameType == EM_GameVerType.testLocal)
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                                GamePanelManager.LoginUIType.CMMsgUI);
                }
            }
            else if (tmpStrData.Equals("0"))
            {
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(69), -130);
            }
        }
        else
        {
            // Outside that mode, "1" sets n_beModifyNameSuccess and raises
            // n_UpdatePassWordFunctionNetStatus directly. F_UpdatePassWordFunction then runs on
            // the next Update without another request, while any other Result leaves the flags as
            // F_ButtonFunction reset them.
            string tmpStrData = n_ModifyNamePassWordButtonDataArr[0].ToString();
            if (tmpStrData.Equals("1"))
            {
                n_beModifyNameSuccess = true;
                n_UpdatePassWordFunctionNetStatus = true;
            }
            if (n_UpdatePassWordFunctionReqDelegate == null)
            {
                n_UpdatePassWordFunctionReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetUpdatePassWordFunctionRequestData);
            }
        }
    }

    /// <summary>
    /// Fs the bind email button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the bindEmail button that is click.
    /// </param>
    void F_BindEmailButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Index 0 must exist. "1" shows tip 207, stores the email and opens GameUI, while "0"
        // shows tip 72.
        string bindingEmail = n_BindEmailButtonDataArr[0].ToString();
        if (bindingEmail.Equals("1"))
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(207), -110);

            GameObject CMEmailUI = n_GamePanelManamager.CMEmailUI;
            GameObject n_EmailInput = CMEmailUI.GetComponentInChildren<CMEmailBoxPanelManager>().n_InputEmail;
            // The email stored in LoginDB is read from the input field, not from the reply.
            n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Email, n_EmailInput.GetComponent<UIInput>().text);
            n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                        GamePanelManager.LoginUIType.CMEmailUI);
        }
        else if (bindingEmail.Equals("0"))
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(72), -110);
        }    
    }

    /// <summary>
    /// Fs the select charater button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the selectCharater button that is click.
    /// </param>
    void F_SelectCharaterButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Returns on a missing or empty reply list. Index 0 must be numeric, because int.Parse
        // runs on it.
        if (n_SelectCharacterButtonDataArr == null || n_SelectCharacterButtonDataArr.Count <= 0)
		{
			return ;		
		}
        string tmpStrData = n_SelectCharacterButtonDataArr[0].ToString();
        // Only result 1 moves on to CMMsgUI and sends the account and session to
        // F_SendDomobRequest. Other results change nothing, and the cooldown simply runs out.
        if (int.Parse(tmpStrData) == 1)
        {
            n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.CMMsgUI,
                                                                        GamePanelManager.LoginUIType.SelectCharaterUI);

            n_DBManager.m_DeviceFun.F_SendDomobRequest( n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount, 
                                                                        n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID);
        }
    }

    /// <summary>
    /// Fs the get pass word button function.
    /// </summary>
    /// <param name='n_Button'>
    /// the getPassWord button that is click.
    /// </param>
    void F_GetPassWordButtonFunction(LoginUIButtonFunctionManager.ButtonID n_Button)
    {
        // Index 0 must exist. "1" opens ForgetPassWordUI2, "0" or "2" show tip 73, and other
        // values are ignored.
        if (n_GetPassWordButtonDataArr[0].ToString().Equals("1"))
        {
            n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.ForgetPassWordUI2, 
                                                                        n_GamePanelManamager.F_GetLastUIType());
        }
        else if (n_GetPassWordButtonDataArr[0].ToString().Equals("0") || n_GetPassWordButtonDataArr[0].ToString().Equals("2"))
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(73), -110);
        }    
    }

    /// <summary>
    /// Fs the _ check user name string.
    /// </summary>
    /// <returns>
    /// The _ check user name string.
    /// </returns>
    /// <param name='UserName'>
    /// User name.
    /// </param>
    protected bool F_CheckUserNameString(string UserName)
    {
        bool bResult = false;
        string pattern = @"";
        //创建一个表达式来实现这个验证功能    
        Regex reg = new Regex(pattern);
        if (reg.IsMatch(UserName))
        { //有效    
            bResult = true;
        }
        return bResult;
    }

    /// <summary>
    /// Fs the check name function.
    /// </summary>
    void F_CheckNameFunction()
    {
        // Result "1" sets the Name input status on CMMsgUIManager to valid. Any other value shows
        // tip 16.
        string tmpStrData = n_CheckNameDataArr[0].ToString();
        if (tmpStrData.Equals("1"))
        {
            GameObject CMMsgUI = n_GamePanelManamager.CMMsgUI;
            CMMsgUI.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, true);
        }
        else
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(16), -130);
        }
    }

    /// <summary>
    /// Fs the update pass word function.
    /// </summary>
    void F_UpdatePassWordFunction()
    {
        Debug.Log("n_beModifyNameSuccess_________________:"+n_beModifyNameSuccess);
        // On success the typed name is stored and GameUI opens for Web91, testLocal and apple, one
        // type more than the update-password branch of F_ModifyNamePassWordButtonFunction. Failure
        // shows tip 69.
        if (n_beModifyNameSuccess)
        {
            GameObject CMMsgUI = n_GamePanelManamager.CMMsgUI;
            GameObject n_InputName = CMMsgUI.GetComponent<CMMsgUIManager>().GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;
            n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Name, n_InputName.GetComponent<UIInput>().text);
            if (n_DBManager.V_GameType == EM_GameVerType.Web91)
            {
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                            GamePanelManager.LoginUIType.CMMsgUI);
            }
            else if (n_DBManager.V_GameType == EM_GameVerType.testLocal)
            {
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                            GamePanelManager.LoginUIType.CMMsgUI);
            }
            else if (n_DBManager.V_GameType == EM_GameVerType.apple)
            {
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI, 
                                                                            GamePanelManager.LoginUIType.CMMsgUI);
            }
        }
        else
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(69), -130);
        }
    }

    /// <summary>
    /// Fs the get net data.
    /// </summary>
    /// <returns>
    /// The get net data.
    /// </returns>
    string F_GetNetData(XmlNode nXmlNode, string nKey)
    {
        // A missing attribute gives an empty string. For the nickname key an empty or missing
        // value becomes "???": nickname="" returns "???" while email="" returns an empty string.
        string nTmpString = string.Empty;
        if (nXmlNode.Attributes[nKey] != null)
        {
            if (nXmlNode.Attributes[nKey].Value != null)
            {
                nTmpString = nXmlNode.Attributes[nKey].Value;
            }
        }
        if (nKey == "nickname")
        {
            if (string.IsNullOrEmpty(nTmpString))
            {
                nTmpString = "???";
            }
        }
        return nTmpString;
    }

    string F_GetNetData(XmlNode nXmlNode, string nKey, int type)
    {
        // The int argument only selects this overload, which never substitutes "???". Parser case
        // 2 uses it for status.
        string nTmpString = string.Empty;
        if (nXmlNode.Attributes[nKey] != null)
        {
            if (nXmlNode.Attributes[nKey].Value != null)
            {
                nTmpString = nXmlNode.Attributes[nKey].Value;

            }

        }
        return nTmpString;
    }

    /// <summary>
    /// Fs the get net data.
    /// </summary>
    /// <returns>
    /// The get net data.
    /// </returns>
    bool F_GetNetData(string nKey)
    {
        // An exact, case-sensitive match: "true" gives true, while "True", "1" or a missing value
        // give false.
        bool nTmpBool = false;
        if (nKey == "true")
        {
            nTmpBool = true;
        }
        return nTmpBool;
    }

    /// <summary>
    /// Fs the get server and player info data status.
    /// </summary>
    void F_GetServerAndPlayerInfoDataStatus()
    {
        // Goes on only after the FIRST_LOGIN_CHECK, player-info and formation callbacks have all
        // reported, in any order. It clears the three flags so the next server choice starts a new
        // count, then raises the flag that Update turns into F_SelectServiceButtonFunction.
        if (n_beGetServerDataStatus && n_beGetPlayerDataStatus && n_beGetFormationDataStatus)
        {
            n_beGetServerDataStatus = false;
            n_beGetPlayerDataStatus = false;
            n_beGetFormationDataStatus = false;
            n_SelectServiceButtonFunctionNetStatus = true;
        }
    }
	
    /// <summary>
    /// Status names are copied from GameDataManager on every button press. The server-list parser
    /// indexes them by the numeric status attribute.
    /// </summary>
    public string[] ServerStatus { get; set; }
    /// <summary>
    /// Raised by the first-button and register callbacks when the request started from RegisterUI
    /// or FirstGameUI. Update clears it and deletes the stored last server before running the
    /// handlers.
    /// </summary>
    bool isDeleteLastServiceStoreData;

    /// <summary>
    /// Fs the get first button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XM.
    /// </param>
    void F_GetFirstButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Shared by the first-button, normal-login and binding requests. It parses /Data/Row into
        // n_FirstButtonDataArr and Data/Server into n_ServiceDataArr, then clears IsLogining and
        // raises the first-button flag.
        Debug.LogWarning("GetFirstButtonFunctionRequestData____________!!!");

        if (n_FirstButtonDataArr == null)
        {
            n_FirstButtonDataArr = new ArrayList();
        }
        else
        {
            n_FirstButtonDataArr.Clear();
        }
        if (n_ServiceDataArr == null)
        {
            n_ServiceDataArr = new ArrayList();
        }
        else
        {
            n_ServiceDataArr.Clear();
        }
        // For a new registration or first game, the previously chosen server is wiped so it is not
        // offered again as the last server.
        if (lastLoginType == GamePanelManager.LoginUIType.RegisterUI || 
            lastLoginType == GamePanelManager.LoginUIType.FirstGameUI)
        {
            isDeleteLastServiceStoreData = true;
        }
        // Both paths find children of the root element Data: the Row path is absolute, and the
        // Server path is resolved relative to the document node.
        n_FirstButtonDataArr = F_ParserXML(XML, "/Data/Row", ButtonID.FirstButton);
        n_ServiceDataArr = F_ParserXML(XML, "Data/Server", 2);
        Debug.Log("FirstXML received.");
        // Cleared here so that the NormalButton guard in F_ButtonFunction lets the next login
        // through.
        n_NetManager.IsLogining = false;
        // The flag is raised last, after both lists are assigned, so the handler that Update runs
        // finds complete data.
        n_FirstButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get normal register button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    void F_GetNormalRegisterButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Same pattern as the first-button callback, but it leaves IsLogining alone and raises the
        // register flag.
        Debug.Log("NormalRegister received.");

        if (n_NormalRegisterButtonDataArr == null)
        {
            n_NormalRegisterButtonDataArr = new ArrayList();
        }
        else
        {
            n_NormalRegisterButtonDataArr.Clear();
        }
        if (n_ServiceDataArr == null)
        {
            n_ServiceDataArr = new ArrayList();
        }
        else
        {
            n_ServiceDataArr.Clear();
        }
        if (lastLoginType == GamePanelManager.LoginUIType.RegisterUI || 
            lastLoginType == GamePanelManager.LoginUIType.FirstGameUI)
        {
            isDeleteLastServiceStoreData = true;
        }
        n_NormalRegisterButtonDataArr = F_ParserXML(XML, "/Data/Row", ButtonID.NormalRegisterButton);
        n_ServiceDataArr = F_ParserXML(XML, "Data/Server", 2);
        Debug.Log("NormalRegisterXML parsed.");
        n_NormalRegisterButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get select service button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XM.
    /// </param>
    void F_GetSelectServiceButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_SelectServiceButtonDataArr == null)
        {
            n_SelectServiceButtonDataArr = new ArrayList();
        }
        else
        {
            n_SelectServiceButtonDataArr.Clear();
        }
        // Case 3 fills the list read by F_SelectServiceButtonFunction. Case 4 writes guide
        // statuses into LoginDB, and its returned list is discarded.
        n_SelectServiceButtonDataArr = F_ParserXML(XML, "/Data/Row", 3);
        F_ParserXML(XML, "/Data/GuideStatus", 4);
        n_beGetServerDataStatus = true;
        // Marks the FIRST_LOGIN_CHECK reply as arrived and tests whether the other two replies are
        // already in.
        F_GetServerAndPlayerInfoDataStatus();
    }
			
    /// <summary>
    /// Fs the get login button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    public void F_GetLoginButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
				Debug.Log("Login response received.");

        if (n_LoginButtonDataArr == null)
        {
            n_LoginButtonDataArr = new ArrayList();
        }
        else
        {
            n_LoginButtonDataArr.Clear();
        }
        if (n_ServiceDataArr == null)
        {
            n_ServiceDataArr = new ArrayList();
        }
        else
        {
            n_ServiceDataArr.Clear();
        }
				
				// Any occurrence of "Error" in the reply text, even inside a value, takes the
				// error path. The lists stay empty, ucPlayerInfo keeps its earlier value and only
				// n_ucLoginedError is raised.
				if(XML.Contains("Error"))
				{
						n_ucLoginedError = true;
						return;
				}		
				
				// ucPlayerInfo, the Row list and the server list are all parsed before the login
				// flag is raised, so F_LoginButtonFunction sees all three.
				ucPlayerInfo = F_ParserXMLForUCPlayer (XML, "/Data/UcLoginInfo");			
				n_LoginButtonDataArr = F_ParserXML(XML, "/Data/Row", ButtonID.LoginButton);
        print("LoginButton.GetData = 1!");
        n_ServiceDataArr = F_ParserXML(XML, "Data/Server", 2);
        print("LoginButton.GetData = 2!");

			
				

        n_LoginButtonFunctionNetStatus = true;


    }

    /// <summary>
    /// Fs the get random name button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XML.
    /// </param>
    void F_GetRandomNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_RandomNameButtonDataArr == null)
        {
            n_RandomNameButtonDataArr = new ArrayList();
        }
        else
        {
            n_RandomNameButtonDataArr.Clear();
        }
        // Parses /Data/Text with the RandomNameButton layout, so index 0 is the suggested name.
        n_RandomNameButtonDataArr = F_ParserXML(XML, "/Data/Text", ButtonID.RandomNameButton);
        n_RandomNameButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get modify name button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    void F_GetModifyNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("UpdateName = " + XML);

        if (n_ModifyNamePassWordButtonDataArr == null)
        {
            n_ModifyNamePassWordButtonDataArr = new ArrayList();
        }
        else
        {
            n_ModifyNamePassWordButtonDataArr.Clear();
        }
        // Parses /Data/Text with the ModifyNamePassWordButton layout, so index 0 is the Result
        // read by F_ModifyNamePassWordButtonFunction.
        n_ModifyNamePassWordButtonDataArr = F_ParserXML(XML, "/Data/Text", ButtonID.ModifyNamePassWordButton);
        n_ModifyNamePassWordButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get bind email button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    void F_BindEmailButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_BindEmailButtonDataArr == null)
        {
            n_BindEmailButtonDataArr = new ArrayList();
        }
        else
        {
            n_BindEmailButtonDataArr.Clear();
        }
        // Index 0 becomes the BIND_EMAIL Result that F_BindEmailButtonFunction compares with "1"
        // and "0".
        n_BindEmailButtonDataArr = F_ParserXML(XML, "/Data/Text", ButtonID.BindEmailButton);
        n_BindEmailButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the select character button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    void F_SelectCharacterButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("SelectCharaterXML = " + XML);
        if (n_SelectCharacterButtonDataArr == null)
        {
            n_SelectCharacterButtonDataArr = new ArrayList();
        }
        else
        {
            n_SelectCharacterButtonDataArr.Clear();
        }
        // Raising the flag runs F_SelectCharaterButtonFunction on the next Update, which returns
        // early if no Row was parsed.
        n_SelectCharacterButtonDataArr = F_ParserXML(XML, "/Data/Row", ButtonID.SelectCharaterButton);
        n_SelectCharacterButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get pass word button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLR.
    /// </param>
    void F_GetPassWordButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("PassWordButton = " + XML);

        if (n_GetPassWordButtonDataArr == null)
        {
            n_GetPassWordButtonDataArr = new ArrayList();
        }
        else
        {
            n_GetPassWordButtonDataArr.Clear();
        }
        // Index 0 becomes the Result that F_GetPassWordButtonFunction compares with "1", "0" and
        // "2".
        n_GetPassWordButtonDataArr = F_ParserXML(XML, "/Data/Text", ButtonID.GetPassWordButton);
        n_GetPassWordButtonFuntionNetStatus = true;
    }

    /// <summary>
    /// Fs the normal login button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XML.
    /// </param>
    void F_NormalLoginButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Parses like the login reply into n_NormalLoginButtonDataArr and the server list, then
        // raises the flag that runs F_NormalButtonFunction.
        if (n_NormalLoginButtonDataArr == null)
        {
            n_NormalLoginButtonDataArr = new ArrayList();
        }
        else
        {
            n_NormalLoginButtonDataArr.Clear();
        }
        if (n_ServiceDataArr == null)
        {
            n_ServiceDataArr = new ArrayList();
        }
        else
        {
            n_ServiceDataArr.Clear();
        }
        n_NormalLoginButtonDataArr = F_ParserXML(XML, "/Data/Row", ButtonID.NormalButton);
        n_ServiceDataArr = F_ParserXML(XML, "Data/Server", 2);
        n_NormalLoginButtonFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the check name button function request data.
    /// </summary>
    /// <param name='XML'>
    /// XM.
    /// </param>
    void F_GetCheckNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_CheckNameDataArr == null)
        {
            n_CheckNameDataArr = new ArrayList();
        }
        else
        {
            n_CheckNameDataArr.Clear();
        }
        // Case 0 collects the Result of each Text node, and F_CheckNameFunction reads index 0.
        n_CheckNameDataArr = F_ParserXML(XML, "/Data/Text", 0);
        n_CheckNameFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get update pass word function request data.
    /// </summary>
    /// <param name='XML'>
    /// XMLD.
    /// </param>
    void F_GetUpdatePassWordFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_UpdatePassWordDataArr == null)
        {
            n_UpdatePassWordDataArr = new ArrayList();
        }
        else 
        {
            n_UpdatePassWordDataArr.Clear();
        }
        // Parsed with the ModifyNamePassWordButton layout, so index 0 is Result. The raised flag
        // runs F_UpdatePassWordFunction, which checks n_beModifyNameSuccess rather than this list.
        n_UpdatePassWordDataArr = F_ParserXML(XML, "/Data/Text", ButtonID.ModifyNamePassWordButton);
        n_UpdatePassWordFunctionNetStatus = true;
    }

    /// <summary>
    /// Fs the get player info data.
    /// </summary>
    void F_GetPlayerInfoData()
    {
        // The player-info reply counts only when LoginDB reports its player data ready. Otherwise
        // the gate stays closed until this callback runs again with a ready status.
        if (n_DBManager.m_LoginDB.F_GetPlayerInfoDataStatus())
        {
            n_beGetPlayerDataStatus = true;
            F_GetServerAndPlayerInfoDataStatus();
        }
    }

    /// <summary>
    /// Fs the get formation info data.
    /// </summary>
    void F_GetFormationInfoData()
    {
        // The formation reply counts as soon as it arrives, with no status check.
        n_beGetFormationDataStatus = true;
        F_GetServerAndPlayerInfoDataStatus();
    }
	
    void F_GotoSelectCharacter()
    {
        // Undoes CloseBgMusic and the listener pause from F_SelectServiceButtonFunction, then
        // shows SelectCharaterUI.
        n_GameSoundManager.F_SetEffVol(1f);
        n_GameSoundManager.F_SetSoundVol(1f);

        AudioListener.pause = false;

        n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectCharaterUI, GamePanelManager.LoginUIType.SelectServiceUI);
    }

    #endregion

	#region//选择角色按钮点击时间间隔控制		
		/// <summary>
		/// Seconds left on the character-button cooldown. F_ButtonFunction sets it to 1 and Update
		/// counts it down to 0.
		/// </summary>
		float f_SelectCharaterButton = 0f;
	#endregion

    #region Enum

    /// <summary>
    /// This is button ID in the login UI in game, which saved as a enumed type.
    /// And the button list that will find in gamepanel that is a empty object have 
    /// all loginUI buttons. The method is write as below:
    /// Gamepanel.LoginUI.FirstGameUI.FirstButton
    /// Gamepanel.LoginUI.FirstGameUI.FirstChangeButton 
    /// Gamepanel.LoginUI.LoginUI.LoginButton
    /// Gamepanel.LoginUI.LoginUI.BackButton 
    /// Gamepanel.LoginUI.NormalGameUI.NormalButton
    /// Gamepanel.LoginUI.NormalGameUI.NormalChangeButton
    /// Gamepanel.LoginUI.SelectServiceUI.ServiceButton
    /// Gamepanel.LoginUI.CMMsgUI.RandomNameButton
    /// Gamepanel.LoginUI.CMMsgUI.ModifyNamePassWordButton
    /// Gamepanel.LoginUI.CMBindEmailUI.BindEmailButton
    /// Gamepanel.LoginUI.CMBindEmailUI.NotBindEmailButton
    /// Gamepanel.LoginUI.SelectCharaterUI.SelectCharaterButton
    /// Gamepanel.LoginUI.ForgetPassWordUI1.FindPassWordButton
    /// Gamepanel.LoginUI.ForgetPassWordUI1.GetPassWordButton
    /// Gamepanel.LoginUI.ForgetPassWordUI2.PassWord1MarkSureButton.
    /// </summary>
    public enum ButtonID
    {
        // The button is first button.
        FirstButton,

        // The button is firstChangeAccountButton.
        FirstChangeAccountButton,

        // The button is NormalButton.
        NormalButton,

        // The button is NormalChangeAccountButton.
        NormalChangeAccountButton,

        // The button is NormalRegisterButton.
        NormalRegisterButton,

        // The button is ServiceButton.
        ServiceButton,

        // The button is LoginButton.
        LoginButton,

        // The button is BackButton.
        BackButton,

        // The button is RandomNameButton.
        RandomNameButton,

        // The button is ModifyNamePassWordButton.
        ModifyNamePassWordButton,

        // The button is BindEmailButton.
        BindEmailButton,

        // The button is NotBindEmailButton.
        NotBindEmailButton,

        // The button is SelectCharaterButton.
        SelectCharaterButton,

        // The button is FindPassWordButton.
        FindPassWordButton,

        // The button is GetPassWordButton.
        GetPassWordButton,

        // The button is PassWord1BackButton.
        PassWord1BackButton,

        // The button is PassWord2MarkSureButton.
        PassWord2MarkSureButton,

        // The button is ManualRegisterButton.
        ManualRegisterButton,

        // The button is ClauseButton.
        ClauseButton,

        // The button is ClauseBackButton.
        ClauseBackButton,

        // The button is RegisterUIBackButton.
        RegisterUIBackButton,

        // The button is NULL from inching tests.
        NULL,
    }
    #endregion
}
