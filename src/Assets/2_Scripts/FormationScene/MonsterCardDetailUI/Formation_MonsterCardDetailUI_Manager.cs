/*
 * Controls the monster card detail popup in the formation scene. F_InitData resolves the shared
 * managers, parses one comma-separated card record into string fields and pushes them to the info
 * and monster detail panels. The button handlers later reuse those fields. The change button
 * answers the alert with OK and hands the current formation slot's card to the bag database for
 * power-up, while the close button answers Cancel. A separate request path sends a card update
 * and, on success, refreshes formation data and lets ListUIManager switch back to the formation
 * view.
 */
using UnityEngine;

public class Formation_MonsterCardDetailUI_Manager : MonoBehaviour {
    private DBManager       n_DBManager;
    private AlertMgr        n_AlertManager;
    private CreateListCellManager   n_CreateListCellManager;
    private MainUIButtonManager     n_MainUIButtonManager;
    private MainUIManager           n_MainUIManager;
    private ListUIManager           n_ListUIManager;

    
    private CustomDelegate.AppDelegate  n_ChangeFunctionDelegate;
    private CustomDelegate.AppDelegate  n_AppDelegate;
    
    public CardDetail_InfoPanelManager          n_CardDetailInfoPanelManager;                       // 卡片信息介面
    public CardDetail_MonsterDetailPanelManager n_CardDetailMonsterDetailPanelManager;              // 寵物介面
    
    // 卡信息
    private string              n_CardID = "-1";
    /// <summary>
    /// Every card field starts as "-1" and keeps the values from the most recent F_InitData call
    /// until the next one.
    /// </summary>
    private string              n_CardGID = "-1";
    private string              n_CardATKMax = "-1";                    // 攻
    private string              n_CardATKMin = "-1";                    // 攻
    private string              n_CardDEFMax = "-1";                    // 防
    private string              n_CardDEFMin = "-1";                    // 防
    private string              n_CardLevel = "-1";                     // 等级
    private string              n_CardExp = "-1";                       // 经验
    private string              n_CardRebirthSkillID = "-1";            // 进化技能
	
	
    /// <summary>
    /// 刷新怪物資訊
    /// </summary>
    /// <param name="nData">資料</param>
    public void F_InitData(string nData){
        // 啟用數據腳本
        F_InitScriptData();

        // The record needs at least 13 fields because index 12 is read; a shorter string throws
        // IndexOutOfRangeException. Indices 1 to 4 are not read.
        string[] cStringList = nData.Split(',');
        n_CardID = cStringList[0];
        n_CardGID = cStringList[11];
        n_CardATKMax = cStringList[5];
        n_CardATKMin = cStringList[6];
        n_CardDEFMax = cStringList[7];
        n_CardDEFMin = cStringList[8];
        n_CardLevel = cStringList[9];
        n_CardExp = cStringList[10];
        n_CardRebirthSkillID = cStringList[12];
        
        // Ranges are built as min-max, so an ATK min of 10 and max of 20 display as "10-20".
        n_CardDetailInfoPanelManager.F_CardDetailInfo(n_CardID, n_CardATKMin + "-" + n_CardATKMax, n_CardDEFMin + "-" + n_CardDEFMax, n_CardLevel, n_CardExp);	// 刷新資訊介面
        n_CardDetailMonsterDetailPanelManager.F_SetCardDetailID(n_CardID, n_CardRebirthSkillID, "-1");
	}
    
    /// <summary>
    /// 啟用數據腳本
    /// </summary>
    public void F_InitScriptData(){
        // Every button handler depends on these references, so this must run before any button is
        // handled, as it does inside F_InitData. The list and main UI scripts are reached through
        // the FormationUIManager on the FormationManager-tagged object.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_CreateListCellManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>();
        n_MainUIButtonManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIButtonManager>();
        n_MainUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIManager>();
        n_ListUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_ListUI.GetComponent<ListUIManager>();
    }
    
    /// <summary>
    /// 按鈕功能
    /// </summary>
    public void F_ButtonFunction(DetailSystemButtonManager.DetailSystemButtonType nButtonType){
        // Button types other than Change and Close are ignored.
        switch(nButtonType){
        // 更換按鈕
        case DetailSystemButtonManager.DetailSystemButtonType.ChangeButton:
            F_ChangeButtonFunction();
            break;
        // 關閉按鈕
        case DetailSystemButtonManager.DetailSystemButtonType.CloseButton:
            F_CloseButtonFunction();
            break;
        }
    }
    
    /// <summary>
    /// 更換按鈕功能
    /// </summary>
    public void F_ChangeButtonFunction(){
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
      
        int cIndex = n_MainUIButtonManager.F_GetOnPressButtonIndex();
        // The formation dictionary is keyed from 1, so a pressed button index of 0 reads key 1. A
        // missing key throws KeyNotFoundException.
        FormationNetDataType.FormationCardData data = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[cIndex + 1];
        PlayerPrefs.SetInt("isQiangHua", 1);
        // The GID saved here comes from the formation slot. The values passed to
        // F_SetPowerUpCardData below come from the last F_InitData record instead.
        PlayerPrefs.SetString("UseCardId",data.n_CardGID);
        PlayerPrefs.SetString("UseMutliCardId", "-1");
        CardDB.HasHumanCard cHasHumC = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(data.n_CardID));
        n_DBManager.m_BagDB.F_SetPowerUpCardData(n_CardID, n_CardGID, n_CardATKMax, n_CardATKMin, n_CardDEFMax, n_CardDEFMin, n_CardLevel,
                n_CardExp, cHasHumC, null, Bag_TabButtonManager.TabButtonType.PowerUpCard);
        n_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
    }
    
    /// <summary>
    /// 關閉按鈕功能
    /// </summary>
    public void F_CloseButtonFunction(){
        // Closing only answers the alert with Cancel; the stored card fields are kept.
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }

    /// <summary>
    /// 更換按鈕
    /// </summary>
    private void ChangeBtnFunction(){
        // The delegate is created once and reused for later requests.
        if( n_ChangeFunctionDelegate == null ){
            n_ChangeFunctionDelegate = new CustomDelegate.AppDelegate(F_GetChangeCardData);
        }
        
        n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.CardUpdate, n_ChangeFunctionDelegate);	// 連接到伺服器
        // The alert is answered right after the asynchronous request is sent, without waiting for
        // F_GetChangeCardData.
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
    }

    /// <summary>
    /// 獲取更改卡片資料
    /// </summary>
    private void F_GetChangeCardData(){
        // Only a result string of "1" counts as success; any other value leaves formation and card
        // data untouched.
        if( n_DBManager.m_FormationDB.F_GetOnFormationUpdateResult().Equals("1") ){
            if( n_AppDelegate == null ){
                n_AppDelegate = new CustomDelegate.AppDelegate(F_CanChangeUI);
            }
            // F_CanChangeUI is passed as the callback. When it is invoked, it sets ListUIManager's
            // flag, and the next Update performs the UI switch.
            n_MainUIManager.F_UpdateFormationData(n_AppDelegate);
            CardDB.HasHumanCard cHasCard = n_DBManager.m_CardDB.F_GetHumCardByIndex(n_MainUIButtonManager.F_GetOnPressButtonIndex(), n_CreateListCellManager.F_GetSearchSQLText());
            // The slot card is written back to the player data only when the card found by button
            // index and search text is not yet in use. That card is then marked as in use.
            if(cHasCard.isUse == false)
            {
                FormationNetDataType.FormationCardData cFormationCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1];
                
                // A non-numeric ID makes int.Parse or long.Parse throw FormatException. Level and
                // experience are taken from the card looked up by its GID.
                int cCardID = int.Parse(cFormationCardData.n_CardID);
                long cCardGID = long.Parse(cFormationCardData.n_CardGID);
                CardDB.HasHumanCard TempCard = n_DBManager.m_CardDB.F_GetHumCardById(cCardGID);
                int  cCardLevel = TempCard.level;
                int  cCardExp = TempCard.Exp;
              
                n_DBManager.m_CardDB.F_UpdateCardInPlayer(cCardGID,cCardID,cCardLevel,cCardExp,0,-1,false);
                n_DBManager.m_CardDB.ResetHumanBattle(cCardGID);
                cHasCard.isUse = true;
            }
        }
    }

    /// <summary>
    /// 設置可以更換場景
    /// </summary>
    private void F_CanChangeUI(){
        n_ListUIManager.F_SetChangeScene(true);
    }
}
