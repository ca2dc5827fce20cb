/*
 * Abstract base for the game's data stores. The constructor looks up shared manager components by
 * tag, and each subclass supplies its own init, reset and optional server fetch. F_RefreshInfo
 * runs reset and then fetch, so data fetched for a store lands on cleared state.
 */
using UnityEngine;

/// <summary>
/// 数据基类    ----------  存储数据
/// </summary>
public abstract class DataBase 
{
    protected DBManager m_DBMgr;

    protected NetManager m_NetMgr;

    protected EventManager m_EventMgr;

    protected AlertMgr m_AlertMgr;

    protected GameSoundManager m_SoundMgr;

    protected DelegateMgr m_DelegateMgr;


    /// <summary>
    /// 是否已经获取服务器上的真实数据
    /// </summary>
    private bool m_IsDataReal;

    //-------------------------------------------------------------------
    public DataBase()
    {
        // The lookups by tag run at construction, so objects tagged DBManager, NetManager and
        // EventManager must already exist in the scene. If one is missing, FindGameObjectWithTag
        // returns null and the GetComponent call then throws.
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (m_NetMgr == null)
        {
            m_NetMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }

        if (m_EventMgr == null)
        {
            m_EventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
        }

        if (m_AlertMgr == null)
        {
            // AlertMgr is taken from the EventManager-tagged object, while the sound and delegate
            // managers are taken from the NetManager-tagged one.
            m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (m_SoundMgr == null)
        { 
            m_SoundMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }

        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
    }

    //-------------------------------------------------------------------
    public abstract void F_InitData();

    //-------------------------------------------------------------------
    public virtual void F_GetGameDataFromServer()
    {
    }

    //-------------------------------------------------------------------
    public abstract void F_ReSetData();

    //-------------------------------------------------------------------
    public bool V_IsRealData
    {
        // Changed only through this setter; no method of this class sets it.
        get { return m_IsDataReal; }
        set { m_IsDataReal = value; }
    }

    //-------------------------------------------------------------------
    protected abstract void CheckAllDataReal();

    //--------------------
    /// <summary>
    /// 更新数据， 从服务器
    /// </summary>
    public void F_RefreshInfo()
    {
        // In CheckPointDB the fetch step is empty, so refreshing that store only clears its
        // dictionaries.
        F_ReSetData();
        F_GetGameDataFromServer();
    }
}
