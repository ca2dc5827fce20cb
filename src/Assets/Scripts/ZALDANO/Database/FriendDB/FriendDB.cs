/*
 * Keeps a client-side cache of friend, mail and revenge data that comes back from the game server
 * as XML. F_SendRequestAsync sends a named command with the one-shot post value appended and
 * registers a parse callback. When the response arrives, that callback runs F_ParserXML into the
 * matching ArrayList field and then calls the caller's AppDelegate. Other classes read the results
 * through F_GetFriendSystemNetData or the per-account lookups. Adding or deleting a friend also
 * patches the cached friend list, the account dictionary and the count entry in place.
 * V_IsRealData becomes true only after both the friend list and the message count responses have
 * arrived.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Each ArrayList below is replaced whenever its response is parsed. The values they hold are the
/// FriendNetDataType structs or plain strings that the matching F_ParserXML branch builds.
/// </summary>
public class FriendDB : DataBase
{
    /// <summary>
    /// Get from Server
    /// </summary>

    private ArrayList n_FriendListCountDataArr         =null;
    /// <summary>
    /// Holds FriendData values in server order. F_AddFriendAccount and F_DeleteFriendAccount edit
    /// it in place between list reloads.
    /// </summary>
    private ArrayList n_FriendListDataArr              =null;
    /// <summary>
    /// Holds FriendDetailData rows for the card list of one player, as returned by FRIEND_DETAIL.
    /// </summary>
    private ArrayList n_FriendDetailDataArr            =null;
    private ArrayList n_FriendFormationDataArr         = null;
    private ArrayList n_FriendFormationDetailDataArr   = null;
    /// <summary>
    /// Holds FriendData rows from RANDOM_PLAYER_LIST. These rows are not added to the account
    /// dictionary.
    /// </summary>
    private ArrayList n_FriendRandomListDataArr        =null;
    private ArrayList n_FriendSearchDataArr            =null;
    /// <summary>
    /// Invite, delete and send-message responses keep only the string value of each row's Result
    /// attribute.
    /// </summary>
    private ArrayList n_FriendInviteDataArr            =null;
    private ArrayList n_FriendDeleteDataArr            =null;
    private ArrayList n_FriendSendMessageDataArr       =null;
    /// <summary>
    /// Holds Amount strings. Both the ALL_MESSAGE_COUNT and ALL_MESSAGE_DETAIL responses refill it.
    /// </summary>
    private ArrayList n_FriendMessageAmountDataArr     =null;
    /// <summary>
    /// Holds every parsed FriendMessageData. The three fields below hold the same values, split by
    /// message Type.
    /// </summary>
    private ArrayList n_FriendMessageDataArr           =null;
    private ArrayList n_FriendMessageSystemDataArr     =null;
    private ArrayList n_FriendMessageFriendDataArr     =null;
    private ArrayList n_FriendMessageFightDataArr      =null;
    /// <summary>
    /// Holds the Result strings of ADDResult nodes. F_GetFriendAddData treats the first one being
    /// "1" as success.
    /// </summary>
    private ArrayList n_FriendAddCountDataArr          =null;  
    private ArrayList n_FriendAddDataArr               =null;  
    private ArrayList n_FriendRevengeDataArr           =null;  

    /// <summary>
    /// Selects both the parse branch in F_ParserXML and the array that F_GetFriendSystemNetData
    /// returns. FriendMessageGetRewardType has no case in either switch.
    /// </summary>
    public enum ParseXMLType
    {
        FriendListCountType         = 0 ,
        FriendListType              = 1 ,
        FriendDetailType            = 2 ,
        FriendFormationType         = 3 ,
        FriendFormationDetailType   = 4 ,
        FriendRandomListType        = 5 ,
        FriendSearchType            = 6 ,
        FriendInviteType            = 7 ,
        FriendDeleteType            = 8 ,
        FriendSendMessageType       = 9 ,
        FriendMessageAmountType     = 10 ,
        FriendMessageType           = 11 ,
        FriendMessageSystemType     = 12 ,
        FriendMessageFriendType     = 13 ,
        FriendMessageFightType      = 14 ,
        FriendAddCountType          = 15 ,
        FriendAddType               = 16 ,
        FriendRevengeType           = 17 ,    
        FriendMessageGetRewardType = 18
    }

    /// <summary>
    /// Selects the server command string and the response callback in F_SendRequestAsync.
    /// </summary>
    public enum RequestType
    {
        FriendList          = 0,
        FriendDetail        = 1,
        FriendFormation     = 2,
        FriendFormationDetail = 3,
        FriendRandomList    = 4,
        FriendSearch        = 5,
        FriendInvite        = 6,
        FriendDelete        = 7,
        FriendSendMessage   = 8,
        FriendMessageAmount = 9,
        FriendMessage       = 10,
        FriendAdd           = 11,
        FriendRevenge       = 12, 
        FriendMessageReaded = 13,
        FriendMessageGetReward =14,  
    }

    //==========================================================================================
    //
    //  Delegate
    //
    //==========================================================================================
    private CustomDelegate.ReqAsyncDelegate     n_FriendListDelegate                = null;
    /// <summary>
    /// Each callback wrapper is created the first time its request is sent and then reused on later
    /// sends.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate     n_FriendDetailDelegate              = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendFormationDelegate           = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendFormationDetailDelegate     = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendRandomListDelegate          = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendSearchDelegate              = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendInviteDelegate              = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendDeleteDelegate              = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendSendMessageDelegate         = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendMessageAmountDelegate       = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendMessageDelegate             = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendAddDelegate                 = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendRevengeDelegate             = null;
    private CustomDelegate.ReqAsyncDelegate     n_FriendGetRewardDelegate = null;


    /// <summary>
    /// Text appended right after the command name. F_SendRequestAsync empties it after every send,
    /// so it applies to a single request only.
    /// </summary>
    private string                              n_PostValue = string.Empty;

    /// <summary>
    /// Account that F_DeleteFriendAccount removes from the cache once a DELETE_FRIEND response is
    /// parsed. Set it through F_SetDeleteValue before sending.
    /// </summary>
    private string                              n_DeleteFriendAccount = string.Empty;

    /// <summary>
    /// Message ID that F_DeleteAddFriendMessage searches for in the system and full message lists.
    /// </summary>
    private string                              n_AddFriendMessageID  = string.Empty;

    /// <summary>
    /// Set when the friend list response has been parsed. It is one of the two conditions
    /// CheckAllDataReal waits for.
    /// </summary>
    private bool                                n_beFriendListDataGet       = false;

    /// <summary>
    /// Set only by the ALL_MESSAGE_COUNT response; the ALL_MESSAGE_DETAIL response leaves it
    /// unchanged.
    /// </summary>
    private bool                                n_beMessageCountDataGet     = false;

    /// <summary>
    /// Maps an account to its FriendData and is filled only from FriendListType rows. It stays null
    /// until the first friend list response, so the account lookups below depend on that response.
    /// </summary>
    private Dictionary<string, FriendNetDataType.FriendData >   n_FriendListNameDataDic = null;
    
    //==========================================================================================
    //
    //  Constructure Function
    //
    //==========================================================================================
    public FriendDB() : base () {}

    //==========================================================================================
    //
    //  Property Funciton
    //
    //==========================================================================================
    public ArrayList FriendListDataArr
    {
        // Returns the live list rather than a copy, so callers see later in-place adds and
        // removes.
        get
        {
            return n_FriendListDataArr;
        }
        // Replaces only the list. The account dictionary and count entry keep the values from the
        // last parse.
        set
        {
            n_FriendListDataArr = value;
        }
    }

    //==========================================================================================
    //
    //  Public Function
    //
    //==========================================================================================
    public override void F_InitData()
    {

    }

    /// <summary>
    /// Sends the two requests whose responses set the readiness flags. They may complete in either
    /// order.
    /// </summary>
    public override void F_GetGameDataFromServer()
    {
        F_SendRequestAsync(RequestType.FriendList);
        F_SendRequestAsync(RequestType.FriendMessageAmount);
    }

    /// <summary>
    /// Clears readiness only. Cached arrays stay until the next responses overwrite them.
    /// </summary>
    public override void F_ReSetData()
    {
        V_IsRealData            = false;
        n_beFriendListDataGet   = false;
        n_beMessageCountDataGet = false;

    }

    /// <summary>
    /// Called after each of the two flagged responses. Whichever arrives second is the one that
    /// sets V_IsRealData.
    /// </summary>
    protected override void CheckAllDataReal()
    {
        if(n_beFriendListDataGet && n_beMessageCountDataGet)
        {
            V_IsRealData = true;
        }
    }
 

    /// <summary>
    /// Builds the command as the literal name plus n_PostValue and hands it, with the parse
    /// callback and optional app callback, to m_NetMgr. For example, after
    /// F_SetPostValue("&amp;id=7") a FriendSearch request sends "FRIEND_SEARCH&amp;id=7". Unknown
    /// enum values send nothing but still clear the post value.
    /// </summary>
    public void F_SendRequestAsync(RequestType nRequestType , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        switch (nRequestType)
        {
        case RequestType.FriendList:
            if(n_FriendListDelegate == null)
            {
                n_FriendListDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendListData);
            }
            Debug.LogError("________________________002");
            // FriendList and FriendMessageAmount choose the two-argument overload when no app
            // callback is given. The other cases pass a possibly null nAppDelegate straight
            // through.
            if(nAppDelegate != null)
            {
                m_NetMgr.F_SendGameRequestAsync("FRIEND_LIST" + n_PostValue , n_FriendListDelegate , nAppDelegate);
            }
            else
            {
                m_NetMgr.F_SendGameRequestAsync("FRIEND_LIST" + n_PostValue , n_FriendListDelegate );
            }
            break;
        case RequestType.FriendDetail:
            if(n_FriendDetailDelegate == null)
            {
                n_FriendDetailDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendDetailData);
            }
            m_NetMgr.F_SendGameRequestAsync("FRIEND_DETAIL" + n_PostValue , n_FriendDetailDelegate , nAppDelegate);
            break;
        case RequestType.FriendFormation:
            if(n_FriendFormationDelegate == null)
            {
                n_FriendFormationDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendFormationData);
            }
            m_NetMgr.F_SendGameRequestAsync("FRIEND_FORMATION" + n_PostValue , n_FriendFormationDelegate , nAppDelegate);
            break;
        case RequestType.FriendFormationDetail:
            if(n_FriendFormationDetailDelegate == null)
            {
                n_FriendFormationDetailDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendFormationDetailData);
            }
            m_NetMgr.F_SendGameRequestAsync("FRIEND_FORMATION_SLOT" + n_PostValue , n_FriendFormationDetailDelegate , nAppDelegate);
            break;
        case RequestType.FriendRandomList:
            if(n_FriendRandomListDelegate == null)
            {
                n_FriendRandomListDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendRandomListData);
            }
            m_NetMgr.F_SendGameRequestAsync("RANDOM_PLAYER_LIST" + n_PostValue , n_FriendRandomListDelegate , nAppDelegate);
            break;
        case RequestType.FriendSearch:
            if(n_FriendSearchDelegate == null)
            {
                n_FriendSearchDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendSearchData);
            }
            m_NetMgr.F_SendGameRequestAsync("FRIEND_SEARCH" + n_PostValue , n_FriendSearchDelegate , nAppDelegate);
            break;
        case RequestType.FriendInvite:
            if(n_FriendInviteDelegate == null)
            {
                n_FriendInviteDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendInviteData);
            }
            m_NetMgr.F_SendGameRequestAsync("INVITE_FRIEND" + n_PostValue , n_FriendInviteDelegate , nAppDelegate);
            break;
        case RequestType.FriendDelete:
            if(n_FriendDeleteDelegate == null)
            {
                n_FriendDeleteDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendDeleteData);
            }
            m_NetMgr.F_SendGameRequestAsync("DELETE_FRIEND" + n_PostValue , n_FriendDeleteDelegate , nAppDelegate);
            break;
        case RequestType.FriendSendMessage:
            if(n_FriendSendMessageDelegate == null)
            {
                n_FriendSendMessageDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendSendMessageData);
            }
            m_NetMgr.F_SendGameRequestAsync("FRIEND_CAHT" + n_PostValue , n_FriendSendMessageDelegate , nAppDelegate);
            break;
        case RequestType.FriendMessageAmount:
            if(n_FriendMessageAmountDelegate == null)
            {
                n_FriendMessageAmountDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendMessageAmountData);
            }
            if (nAppDelegate != null)
            {
                m_NetMgr.F_SendGameRequestAsync("ALL_MESSAGE_COUNT" + n_PostValue, n_FriendMessageAmountDelegate, nAppDelegate);
            }
            else
            {
                m_NetMgr.F_SendGameRequestAsync("ALL_MESSAGE_COUNT" + n_PostValue, n_FriendMessageAmountDelegate);
            }
            break;
        case RequestType.FriendMessage:
            if(n_FriendMessageDelegate == null)
            {
                n_FriendMessageDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendMessageData);
            }
            m_NetMgr.F_SendGameRequestAsync("ALL_MESSAGE_DETAIL" + n_PostValue , n_FriendMessageDelegate , nAppDelegate);
            break;
        case RequestType.FriendAdd:
            if(n_FriendAddDelegate == null)
            {
                n_FriendAddDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendAddData);
            }
            m_NetMgr.F_SendGameRequestAsync("ADD_FRIEND" + n_PostValue , n_FriendAddDelegate , nAppDelegate);
            break;
        case RequestType.FriendRevenge:
            if(n_FriendRevengeDelegate == null)
            {
                n_FriendRevengeDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendRevengeData);
            }
            m_NetMgr.F_SendGameRequestAsync("ENEMY_INFO" + n_PostValue , n_FriendRevengeDelegate , nAppDelegate);
            break;
        case RequestType.FriendMessageReaded:
            // This command is sent without any response callback, so no cached data changes when
            // it completes.
            m_NetMgr.F_SendGameRequestAsync("ISORNO_READ" + n_PostValue);
            break;
        case RequestType.FriendMessageGetReward:
            if(n_FriendGetRewardDelegate == null)
            {
                n_FriendGetRewardDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFriendRewardData);
            }
            m_NetMgr.F_SendGameRequestAsync("ISORNO_GETREWARD" + n_PostValue , n_FriendGetRewardDelegate , nAppDelegate);
            break;
        default:
            break;
        }
        // Runs after every case, including the default, so the post value cannot leak into the
        // next request.
        n_PostValue = string.Empty;
    }

    /// <summary>
    /// Call immediately before F_SendRequestAsync, because the value is consumed and cleared by
    /// that send.
    /// </summary>
    public void F_SetPostValue(string nPostValue)
    {
        n_PostValue = nPostValue;
    }

    /// <summary>
    /// Must be set before the DELETE_FRIEND response is parsed, because the cache removal reads it
    /// then.
    /// </summary>
    public void F_SetDeleteValue(string nAccount)
    {
        n_DeleteFriendAccount = nAccount;
    }

    public void F_SetAddFriendMessageID(string nMessageID)
    {
        n_AddFriendMessageID = nMessageID;
    }

    //==========================================================================================
    //
    //  Private Function
    //
    //==========================================================================================
    private void F_GetFriendListData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The old list objects are cleared before being replaced. Any reference a caller kept from
        // an earlier read becomes empty.
        if(n_FriendListDataArr == null)
        {
            n_FriendListDataArr = new ArrayList();
        }else
        {
            n_FriendListDataArr.Clear();
        }

        if(n_FriendListCountDataArr  == null)
        {
            n_FriendListCountDataArr = new ArrayList();
        }else
        {
            n_FriendListCountDataArr.Clear();
        }

        // The dictionary must exist and be empty before parsing, because the FriendListType branch
        // of F_ParserXML writes into it.
        if(n_FriendListNameDataDic == null)
        {
            n_FriendListNameDataDic = new Dictionary<string, FriendNetDataType.FriendData>();
        }else
        {
            n_FriendListNameDataDic.Clear();
        }

        n_FriendListCountDataArr = F_ParserXML(XML , "/Data/CountData" , ParseXMLType.FriendListCountType);
        n_FriendListDataArr      = F_ParserXML(XML , "/Data	/FriendData" , ParseXMLType.FriendListType);

        // The app callback runs before the readiness flag is set, so V_IsRealData may still be
        // false inside it.
        if(nAppDelegate != null)
        {
            nAppDelegate();
        }

        n_beFriendListDataGet = true;
        CheckAllDataReal();
    }

    /// <summary>
    /// Clears the previous detail rows, parses the Row nodes into FriendDetailData values, then
    /// calls the app callback.
    /// </summary>
    private void F_GetFriendDetailData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendDetailDataArr == null)
        {
            n_FriendDetailDataArr = new ArrayList();
        }else
        {
            n_FriendDetailDataArr.Clear();
        }
        n_FriendDetailDataArr = F_ParserXML(XML , "/Data/Row" , ParseXMLType.FriendDetailType);

        if(nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    private void F_GetFriendFormationData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendFormationDataArr == null)
        {
            n_FriendFormationDataArr = new ArrayList();
        }else
        {
            n_FriendFormationDataArr.Clear();
        }
        // Logs the raw response before it is parsed.
        Debug.Log("FormationDataXML = " + XML);
        n_FriendFormationDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendFormationType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    /// <summary>
    /// A response of exactly "&lt;Data&gt;&lt;/Data&gt;" is ignored. In that case the previous
    /// formation rows stay cached and the app callback is not called.
    /// </summary>
    private void F_GetFriendFormationDetailData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(!XML.Equals("<Data></Data>"))
        {
            Debug.Log("FormationDetailDataXML = " + XML);
            if(n_FriendFormationDetailDataArr == null)
            {
                n_FriendFormationDetailDataArr = new ArrayList();
            }else
            {
                n_FriendFormationDetailDataArr.Clear();
            }
            n_FriendFormationDetailDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendFormationDetailType);

            if(nAppDelegate != null)
            {
                nAppDelegate() ;
            }
        }
    }

    /// <summary>
    /// Same pattern as the other single-array handlers: clear the previous list, parse the Row
    /// nodes, then notify the caller.
    /// </summary>
    private void F_GetFriendRandomListData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendRandomListDataArr == null)
        {
            n_FriendRandomListDataArr = new ArrayList();
        }else
        {
            n_FriendRandomListDataArr.Clear();
        }
        n_FriendRandomListDataArr = F_ParserXML(XML , "/Data/Row" , ParseXMLType.FriendRandomListType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    private void F_GetFriendSearchData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendSearchDataArr == null)
        {
            n_FriendSearchDataArr = new ArrayList();
        }else
        {
            n_FriendSearchDataArr.Clear();
        }
        n_FriendSearchDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendSearchType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    private void F_GetFriendInviteData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendInviteDataArr == null)
        {
            n_FriendInviteDataArr = new ArrayList();
        }else
        {
            n_FriendInviteDataArr.Clear();
        }
        n_FriendInviteDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendInviteType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    /// <summary>
    /// Stores the Result strings, then removes n_DeleteFriendAccount from the cached list without
    /// checking what those strings say.
    /// </summary>
    private void F_GetFriendDeleteData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendDeleteDataArr == null)
        {
            n_FriendDeleteDataArr = new ArrayList();
        }else
        {
            n_FriendDeleteDataArr.Clear();
        }
        n_FriendDeleteDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendDeleteType);

        // Runs before the app callback, so the UI sees the list and count already reduced.
        F_DeleteFriendAccount();
        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    private void F_GetFriendSendMessageData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendSendMessageDataArr == null)
        {
            n_FriendSendMessageDataArr = new ArrayList();
        }else
        {
            n_FriendSendMessageDataArr.Clear();
        }
        n_FriendSendMessageDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendSendMessageType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    /// <summary>
    /// Fills the amount array from Row nodes and marks the message count as received for
    /// CheckAllDataReal.
    /// </summary>
    private void F_GetFriendMessageAmountData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendMessageAmountDataArr == null)
        {
            n_FriendMessageAmountDataArr = new ArrayList();
        }else
        {
            n_FriendMessageAmountDataArr.Clear();
        }
        n_FriendMessageAmountDataArr = F_ParserXML(XML, "/Data/Row", ParseXMLType.FriendMessageAmountType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }

        n_beMessageCountDataGet = true;
        CheckAllDataReal();
    }

    /// <summary>
    /// Reloads the amount array from Message nodes and all messages from the nodes at the path
    /// given below. Along the way, F_ParserXML sorts each message into the system, friend and fight
    /// arrays.
    /// </summary>
    private void F_GetFriendMessageData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.Log("获取所有类型的消息 = " + XML);

        if(n_FriendMessageAmountDataArr == null)
        {
            n_FriendMessageAmountDataArr = new ArrayList();
        }else
        {
            n_FriendMessageAmountDataArr.Clear();
        }

        if(n_FriendMessageDataArr == null)
        {
            n_FriendMessageDataArr = new ArrayList();
        }else
        {
            n_FriendMessageDataArr.Clear();
        }

        // These three arrays must be cleared here because F_ParserXML appends to them instead of
        // returning them. Without the clear, messages would pile up across reloads.
        if(n_FriendMessageSystemDataArr == null)
        {
            n_FriendMessageSystemDataArr = new ArrayList();
        }else
        {
            n_FriendMessageSystemDataArr.Clear();
        }

        if(n_FriendMessageFriendDataArr == null)
        {
            n_FriendMessageFriendDataArr = new ArrayList();
        }else
        {
            n_FriendMessageFriendDataArr.Clear();
        }

        if(n_FriendMessageFightDataArr == null)
        {
            n_FriendMessageFightDataArr = new ArrayList();
        }else
        {
            n_FriendMessageFightDataArr.Clear();
        }

        n_FriendMessageAmountDataArr = F_ParserXML(XML, "/Data/Message", ParseXMLType.FriendMessageAmountType);
        n_FriendMessageDataArr       = F_ParserXML(XML, "/Data/Detatil", ParseXMLType.FriendMessageType);

        if(n_FriendMessageSystemDataArr == null)
        {
            n_FriendMessageSystemDataArr = new ArrayList();
        }

        if(n_FriendMessageFriendDataArr == null)
        {
            n_FriendMessageFriendDataArr = new ArrayList();
        }

        if(n_FriendMessageFightDataArr == null)
        {
            n_FriendMessageFightDataArr = new ArrayList();
        }

        if(n_FriendMessageDataArr == null)
        {
            n_FriendMessageDataArr = new ArrayList();
        }

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    /// <summary>
    /// Parses the add result and the new friend's FriendData. On success it merges that friend into
    /// the cached list before notifying the caller.
    /// </summary>
    private void F_GetFriendAddData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendAddCountDataArr == null)
        {
            n_FriendAddCountDataArr = new ArrayList();
        }else
        {
            n_FriendAddCountDataArr.Clear();
        }

        if(n_FriendAddDataArr == null)
        {
            n_FriendAddDataArr = new ArrayList();
        }else
        {
            n_FriendAddDataArr.Clear();
        }

        n_FriendAddCountDataArr = F_ParserXML(XML, "/Data/ADDResult", ParseXMLType.FriendAddCountType);
        n_FriendAddDataArr      = F_ParserXML(XML, "/Data/FriendData", ParseXMLType.FriendAddType);

        // Requires at least one ADDResult node, since index 0 is read directly. Any value other
        // than "1" leaves the friend list unchanged.
        if(n_FriendAddCountDataArr[0].ToString().Equals("1"))
        {
            F_AddFriendAccount();
        }

        if(nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    private void F_GetFriendRevengeData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if(n_FriendRevengeDataArr == null)
        {
            n_FriendRevengeDataArr = new ArrayList();
        }else
        {
            n_FriendRevengeDataArr.Clear();
        }
        n_FriendRevengeDataArr = F_ParserXML(XML , "/Data/Row" , ParseXMLType.FriendRevengeType);

        if(nAppDelegate != null)
        {
            nAppDelegate() ;
        }
    }

    /// <summary>
    /// Applies reward totals from every Data/PlayerInfo node. Each node must carry integer exp,
    /// gold and money attributes, and money is written as cash.
    /// </summary>
    private void F_GetFriendRewardData(string XML , CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities in the response are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);

        Debug.LogWarning("GET FriendReward=" + XML);

        XmlNodeList nodeList = xmlDoc.SelectNodes("Data/PlayerInfo");
        if(nodeList.Count > 0)
        {
            foreach (XmlNode node in nodeList)
            {
                int exp  = int.Parse(node.Attributes["exp"].Value);
                int gold = int.Parse(node.Attributes["gold"].Value);
                int cash = int.Parse(node.Attributes["money"].Value);

                m_DBMgr.m_PlayerDB.F_setPlayerExp(exp);
                m_DBMgr.m_PlayerDB.F_setPlayerGold(gold);
                m_DBMgr.m_PlayerDB.F_setPlayerCash(cash);
            }
        }

        // Set even when no PlayerInfo node was found, so the player info view refreshes on every
        // reward response.
        BasicPlayerInfoMgr.getInstance().IsUpdateView = true;

        if(nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Returns the live cached ArrayList for the given type, not a copy. It returns null, after
    /// logging an error, when that response has not arrived yet or when the type has no case, such
    /// as FriendMessageGetRewardType.
    /// </summary>
    public ArrayList F_GetFriendSystemNetData(ParseXMLType nDataType)
    {
        ArrayList checkDataArr = null;
        
        switch (nDataType)
        {
        case ParseXMLType.FriendListCountType:
            checkDataArr = n_FriendListCountDataArr;
            break;
        case ParseXMLType.FriendListType:
            checkDataArr = n_FriendListDataArr;
            break;
        case ParseXMLType.FriendDetailType:
            checkDataArr = n_FriendDetailDataArr;
            break;
        case ParseXMLType.FriendFormationType:
            checkDataArr = n_FriendFormationDataArr;
            break;
        case ParseXMLType.FriendFormationDetailType:
            checkDataArr = n_FriendFormationDetailDataArr;
            break;
        case ParseXMLType.FriendRandomListType:
            checkDataArr = n_FriendRandomListDataArr;
            break;
        case ParseXMLType.FriendSearchType:
            checkDataArr = n_FriendSearchDataArr;
            break;
        case ParseXMLType.FriendInviteType:
            checkDataArr = n_FriendInviteDataArr;
            break;
        case ParseXMLType.FriendDeleteType:
            checkDataArr = n_FriendDeleteDataArr;
            break;
        case ParseXMLType.FriendSendMessageType:
            checkDataArr = n_FriendSendMessageDataArr;
            break;
        case ParseXMLType.FriendMessageAmountType:
            checkDataArr = n_FriendMessageAmountDataArr;
            break;
        case ParseXMLType.FriendMessageType:
            checkDataArr = n_FriendMessageDataArr;
            break;
        case ParseXMLType.FriendMessageSystemType:
            checkDataArr = n_FriendMessageSystemDataArr;
            break;
        case ParseXMLType.FriendMessageFriendType:
            checkDataArr = n_FriendMessageFriendDataArr;
            break;
        case ParseXMLType.FriendMessageFightType:
            checkDataArr = n_FriendMessageFightDataArr;
            break;
        case ParseXMLType.FriendAddCountType:
            checkDataArr = n_FriendAddCountDataArr;
            break;
        case ParseXMLType.FriendAddType:
            checkDataArr = n_FriendAddDataArr;
            break;
        case ParseXMLType.FriendRevengeType:
            checkDataArr = n_FriendRevengeDataArr;
            break;
        default:
            break;
        }
        if(checkDataArr == null)
        {
            Debug.LogError("FriendNetData is null ! and Check server return for all message!");
        }
        
        return checkDataArr;
    }

    /// <summary>
    /// Returns an empty string when the account is not in the friend list dictionary.
    /// </summary>
    public string F_GetFriendNameForAccount(string nAccount)
    {
        string tempName = string.Empty;
        if(n_FriendListNameDataDic.ContainsKey(nAccount))
        {
            tempName = n_FriendListNameDataDic[nAccount].n_Name;
        }
        return tempName;
    }
    /// <summary>
    /// 获取好友卡牌的战斗力
    /// </summary>
    /// <returns>The friend ATK min for account.</returns>
    /// <param name="nAccount">N account.</param>
    public int F_GetFriendATKMinForAccount(string nAccount)
    {
        // The -1 is always overwritten. An account missing from the dictionary makes the indexer
        // throw KeyNotFoundException, and a non-numeric ATKMin makes int.Parse throw.
        int tempMin = -1;
        tempMin = int.Parse(n_FriendListNameDataDic[nAccount].n_ATKMin);
        return tempMin;
    }

    /// <summary>
    /// Same lookup as the minimum, using the part of ATKCount after the dash.
    /// </summary>
    public int F_GetFriendATKMaxForAccount(string nAccount)
    {
        int tempMax = -1;
        tempMax = int.Parse(n_FriendListNameDataDic[nAccount].n_ATKMax);
        return tempMax;
    }

    //======================================================
    //
    //  XML
    //
    //======================================================
    private ArrayList F_ParserXML(string XML, string TagPath, ParseXMLType nParseXMLType)
    {
        // Parses the whole response and visits every node matching TagPath, building one entry per
        // node for the chosen type. A path that matches nothing returns an empty, non-null list.
        // Malformed XML makes LoadXml throw.
        ArrayList tempArr = new ArrayList();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);

        XmlNodeList nodeList = xmlDoc.SelectNodes(TagPath);                   
        if (nodeList != null && nodeList.Count > 0)
        {                       
            foreach (XmlNode node in nodeList)
            {
                switch (nParseXMLType)
                {
                case ParseXMLType.FriendListCountType:
                    FriendNetDataType.FriendCountData tempFrinedCountData;
                    // int.Parse throws when the attribute is missing, because F_GetNetData then
                    // returns an empty string.
                    tempFrinedCountData.n_Amount    = int.Parse(F_GetNetData(node, "FriendAmount"));
                                              
                    tempFrinedCountData.n_AmountMax = int.Parse(F_GetNetData(node , "FriendMaxAmount"));

                    tempArr.Add(tempFrinedCountData);
                    break;
                    
                case ParseXMLType.FriendListType:
                case ParseXMLType.FriendRandomListType:
                case ParseXMLType.FriendSearchType:
                case ParseXMLType.FriendAddType:
                    FriendNetDataType.FriendData tempFriendData;
                    tempFriendData.n_Name       = F_GetNetData(node, "Name");
                    tempFriendData.n_Level      = int.Parse(F_GetNetData(node, "Level"));
                    tempFriendData.n_Account    = F_GetNetData(node, "Account");
                    tempFriendData.n_ATKCount   = F_GetNetData(node, "ATKCount");
                    tempFriendData.n_DEFCount   = F_GetNetData(node, "DEFCount");
                    // ATKCount must have the form "min-max". For example, "120-340" splits into
                    // n_ATKMin "120" and n_ATKMax "340". A value without a dash throws when index
                    // 1 is read.
                    string[] tempATKStr = F_GetNetData(node , "ATKCount").Split('-');
                    tempFriendData.n_ATKMin     = tempATKStr[0];                       
                    tempFriendData.n_ATKMax     = tempATKStr[1];

                    tempArr.Add(tempFriendData);


                    // Only the real friend list feeds the dictionary, and for duplicate accounts
                    // the first row wins. Random, search and add rows are returned but not
                    // indexed.
                    if(nParseXMLType == ParseXMLType.FriendListType)
                    {
                        if(!n_FriendListNameDataDic.ContainsKey(tempFriendData.n_Account))
                        {
                            n_FriendListNameDataDic.Add(tempFriendData.n_Account , tempFriendData);
                        }
                    }
                    break;
                    
                case ParseXMLType.FriendDetailType:
                    FriendNetDataType.FriendDetailData tempFriendDetailData;
                    tempFriendDetailData.n_CardID           = F_GetNetData(node , "CardID");
                    tempFriendDetailData.n_ATKCount         = F_GetNetData(node , "ATKCount");
                    tempFriendDetailData.n_DEFCount         = F_GetNetData(node , "DEFCount");
                    tempFriendDetailData.n_OnFormation      = F_GetNetData(node , "OnFormation");
            
                    tempArr.Add(tempFriendDetailData);
                    break;
                    
                case ParseXMLType.FriendFormationType :
                    FriendNetDataType.FriendFormationCardData tempFormationCard;
                    tempFormationCard.n_CardID      = F_GetNetData(node, "CardID");
                    tempFormationCard.n_ATKCount    = F_GetNetData(node, "CardATKCount");
                    tempFormationCard.n_DEFCount    = F_GetNetData(node, "CardDEFCount");
            
                    tempArr.Add(tempFormationCard);
                    break;
                    
                // All six attributes must be numeric. The four ID fields are parsed as long.
                case ParseXMLType.FriendFormationDetailType :
                    FriendNetDataType.FriendFormationDetailData tempFormationDetailCard;
                    tempFormationDetailCard.n_Level      = int.Parse(F_GetNetData(node, "CardLevel"));
                    tempFormationDetailCard.n_Exp        = int.Parse(F_GetNetData(node , "CardExp"));
                    tempFormationDetailCard.n_WeaponID   = long.Parse(F_GetNetData(node , "WeaponID"));
                    tempFormationDetailCard.n_WearingID  = long.Parse(F_GetNetData(node , "WearingID"));
                    tempFormationDetailCard.n_MountID    = long.Parse(F_GetNetData(node , "MountID"));
                    tempFormationDetailCard.n_TreasureID = long.Parse(F_GetNetData(node , "TreasureID"));
                    tempArr.Add(tempFormationDetailCard);
                    break;
                    
                // These response types keep only each row's Result attribute as a string. The add
                // handler compares the first of these strings to "1".
                case ParseXMLType.FriendInviteType:
                case ParseXMLType.FriendDeleteType:
                case ParseXMLType.FriendSendMessageType:
                case ParseXMLType.FriendAddCountType:
                    tempArr.Add(F_GetNetData(node , "Result"));
                    break;
                case ParseXMLType.FriendMessageAmountType:
                    tempArr.Add(F_GetNetData(node , "Amount"));
                    break;
                case ParseXMLType.FriendMessageType:
                    FriendNetDataType.FriendMessageData tempMessageData;
                    // Here the struct is created with new and then assigned field by field. n_Text
                    // and n_Title both come from the Text attribute.
                    tempMessageData             = new FriendNetDataType.FriendMessageData();
                    tempMessageData.n_Type      = int.Parse(F_GetNetData(node , "Type"));
                    tempMessageData.n_Sender    = F_GetNetData(node , "Sender");
                    tempMessageData.n_Text      = F_GetNetData(node , "Text");
                    tempMessageData.n_Description = F_GetNetData(node , "Description");
                    tempMessageData.n_Time      = F_GetNetData(node , "Time");
                    tempMessageData.n_Account   = F_GetNetData(node , "PlayerAccount");
                    tempMessageData.n_MessageID = F_GetNetData(node , "ID");
                    tempMessageData.n_Title     = F_GetNetData(node, "Text");

                    tempMessageData.exp         = F_GetNetData(node,"Exp");
                    tempMessageData.money       = F_GetNetData(node,"Money");
                    tempMessageData.gold        = F_GetNetData(node,"Gold");
                    tempMessageData.cardString  = F_GetNetData(node,"CardID");
                    tempMessageData.cardCount   = F_GetNetData(node,"CardCount");

                    // Type 1 or any value of 4 and above goes to the system list, 2 goes to the
                    // friend list and 3 goes to the fight list. A Type of 0 or below lands only in
                    // the full list added next. These arrays must already exist, which the caller
                    // ensures.
                    if(tempMessageData.n_Type == 1 || tempMessageData.n_Type >= 4)
                    {
                        n_FriendMessageSystemDataArr.Add(tempMessageData);
                    }else if(tempMessageData.n_Type == 2)
                    {
                        n_FriendMessageFriendDataArr.Add(tempMessageData);
                    }else if(tempMessageData.n_Type == 3)
                    {
                        n_FriendMessageFightDataArr.Add(tempMessageData);
                    }
                    tempArr.Add(tempMessageData);
                    break;
                case ParseXMLType.FriendRevengeType:
                    FriendNetDataType.FriendRevengeMessageData tempRevengeData;
                    // XML attribute names are case-sensitive, so this reads "CardId" and not the
                    // "CardID" used by the other branches.
                    tempRevengeData.n_CardID    = F_GetNetData(node , "CardId");
                    tempRevengeData.n_ATKCount  = F_GetNetData(node , "ATKCount");
                    tempRevengeData.n_DEFCount  = F_GetNetData(node , "DEFCount");
                    tempRevengeData.n_WINGold   = F_GetNetData(node , "WINGold");
                    tempRevengeData.n_WINExp    = F_GetNetData(node , "WINExp");
                    tempRevengeData.n_LOSEGold  = F_GetNetData(node , "LOSEGold");
                    tempRevengeData.n_LOSEExp   = F_GetNetData(node , "LOSEExp");
                
                    tempArr.Add(tempRevengeData);
                    break;
                }
            }
        }

        return tempArr;
    }

    /// <summary>
    /// Returns the attribute's value, or an empty string when the node has no attribute by that
    /// name.
    /// </summary>
    private string F_GetNetData(XmlNode nXmlNode, string nKey)
    {
        string tempGetStr = string.Empty;

        if (nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null)
        {
            tempGetStr = nXmlNode.Attributes[nKey].Value;
        }
        
        return tempGetStr;
    }

    /// <summary>
    /// Returns true only for the exact lowercase string "true". "True" and "1" both return false.
    /// </summary>
    private bool F_GetNetData(string nKey)
    {
        bool tempGetBool = false;
        if(nKey == "true")
        {
            tempGetBool = true;
        }
        return tempGetBool;
    }

    //======================================================
    //
    //  Other
    //
    //======================================================
    private void F_DeleteFriendAccount()
    {
        // Linear search that starts at -1 and increments before each read, so on exit tempIndex
        // points at the first FriendData whose account matches. It does nothing when the list is
        // null or has no match.
        int tempIndex = -1;
        bool tempFind = false;
        while(!tempFind && n_FriendListDataArr != null && tempIndex + 1 < n_FriendListDataArr.Count)
        {
            tempIndex ++;
            FriendNetDataType.FriendData tempFriendData = (FriendNetDataType.FriendData)(n_FriendListDataArr[tempIndex]);
            if( tempFriendData.n_Account.Equals(n_DeleteFriendAccount) )
            {
                tempFind = true;
            }
        }

        if(tempFind)
        {
            FriendNetDataType.FriendData tempFriendData = (FriendNetDataType.FriendData)(n_FriendListDataArr[tempIndex]);
            n_FriendListNameDataDic.Remove(tempFriendData.n_Account);
            n_FriendListDataArr.RemoveAt(tempIndex);
            // FriendCountData is a struct, so unboxing yields a copy. The changed copy has to be
            // put back by clearing the list and re-adding it. For example, n_Amount 5 becomes 4.
            // This needs the count array to hold an entry from a previous list load.
            FriendNetDataType.FriendCountData tempCount = (FriendNetDataType.FriendCountData)(n_FriendListCountDataArr[0]);
            tempCount.n_Amount = tempCount.n_Amount - 1;
            n_FriendListCountDataArr.Clear();
            n_FriendListCountDataArr.Add(tempCount);
           
        }
    }

    /// <summary>
    /// Appends the first friend from the add response to the cached list and dictionary, then
    /// raises the stored count by one. Dictionary.Add throws if that account is already a key.
    /// </summary>
    private void F_AddFriendAccount()
    {
        FriendNetDataType.FriendData tempFriendData = (FriendNetDataType.FriendData)(n_FriendAddDataArr[0]);
        n_FriendListDataArr.Add(tempFriendData);
        n_FriendListNameDataDic.Add(tempFriendData.n_Account , tempFriendData);
        
        FriendNetDataType.FriendCountData tempCount = (FriendNetDataType.FriendCountData)(n_FriendListCountDataArr[0]);
        tempCount.n_Amount   = tempCount.n_Amount + 1;
        n_FriendListCountDataArr.Clear();
        n_FriendListCountDataArr.Add(tempCount);
    }

    /// <summary>
    /// Reads the first amount string, adds one and stores it back as a string. For example, "3"
    /// becomes "4". Index 0 must exist and parse as an integer.
    /// </summary>
    private void F_ReflashMessageAmount()
    {
        int tempAmount = int.Parse(n_FriendMessageAmountDataArr[0].ToString());
        tempAmount      = tempAmount + 1;

        n_FriendMessageAmountDataArr.Clear();
        n_FriendMessageAmountDataArr.Add(tempAmount.ToString());
    }

    /// <summary>
    /// Removes the message whose ID equals n_AddFriendMessageID from both the system list and the
    /// full list. If the ID appears more than once in a list, only the last match is removed,
    /// because each loop keeps overwriting the index.
    /// </summary>
    private void F_DeleteAddFriendMessage()
    {
        int tempIndex = -1;

        for(int i = 0 ; i < n_FriendMessageSystemDataArr.Count ; i ++)
        {
            FriendNetDataType.FriendMessageData tempMessageData = (FriendNetDataType.FriendMessageData)(n_FriendMessageSystemDataArr[i]);
            if(tempMessageData.n_MessageID.Equals(n_AddFriendMessageID))
            {
                tempIndex = i;
            }
        }

        if(tempIndex != -1)
        {
            n_FriendMessageSystemDataArr.RemoveAt(tempIndex);
        }

        int tempAddFriendIndex = -1;
        for(int i = 0 ; i < n_FriendMessageDataArr.Count ; i++)
        {
            if(((FriendNetDataType.FriendMessageData)(n_FriendMessageDataArr[i])).n_MessageID.Equals(n_AddFriendMessageID))
            {
                tempAddFriendIndex = i;
            }
        }
        if(tempAddFriendIndex != -1)
        {
            n_FriendMessageDataArr.RemoveAt(tempAddFriendIndex);
        }
    }
    
}
