/*
 * Base for one kind of configuration data, with subclasses supplying the abstract steps for
 * checking, creating, loading, fetching and applying it. InitConfigDB reads the locally stored
 * version for its config type, then loads existing data or creates the table. F_UpDateConfig
 * compares a server version with that stored version and, when newer, fetches, applies, resets and
 * reloads, then saves the new version.
 */
using UnityEngine;
using Mono.Data.Sqlite;


public abstract class ConfigDBBase
{
    public EM_ConfigFileType m_ConfigType;
    protected DBManager m_DBMgr;
    protected NetManager m_NetMgr;
    protected ThreadSafeHandle n_ThreadSafeHandle;

    private int m_AppVer = 0;
    //清楚所有的配置文件
    //解包没有发现表的时候需要先建表
    //如果发现没有表的时候要主动加载表
    //需要重新加载的话主要是能被更新的数据更新
    public abstract void RestConfig();
    public abstract bool F_isExitConfigTable();
    public abstract void F_CreateSqlTable();

    public abstract void F_LoadConfig();

    public abstract string F_UpdataFromServer();
    //收到升级时候服务器发放的数据
    public abstract void F_RecvServerConfig(string xml);
    /// <summary>
    /// Runs before any subclass constructor body; each tag must match a scene object, or
    /// GetComponent is called on null and throws.
    /// </summary>
    public ConfigDBBase()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (m_NetMgr == null)
        {
            m_NetMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
        if (n_ThreadSafeHandle == null)
        {
            n_ThreadSafeHandle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
        }
    }

    /// <summary>
    /// Call before F_UpDateConfig; until then m_AppVer stays 0.
    /// </summary>
    public void InitConfigDB(EM_ConfigFileType ConfigType)
    {
        //获取本地保存的版本
        m_ConfigType = ConfigType;
        F_GetAppConfigVer();

        if (F_isExitConfigTable())
        {
            //加载本地的数据库
            F_LoadConfig();
        }
        else
        {
            //如果数据库丢了就要创建数据库
            F_CreateSqlTable();
        }
    }
    private void F_GetAppConfigVer()
    {
        m_AppVer = m_DBMgr.m_ConfigDB.F_GetAppVersionInfo(m_ConfigType);
    }
    public void F_UpDateConfig(int serverVer)
    {
        // Only a strictly newer server version updates: stored 3 with server 3 does nothing,
        // server 4 updates.
        if (serverVer > m_AppVer)
        {
            string xml = F_UpdataFromServer();
            F_RecvServerConfig(xml);   
            RestConfig();
            F_LoadConfig();
            // Saved last, so a throw in an earlier step leaves the old version stored.
            F_SaveAppVer(serverVer);
        }
    }
    private void F_SaveAppVer(int serverVer)
    {
        m_DBMgr.m_ConfigDB.F_SetAppVersionInfo(m_ConfigType, serverVer);
    }
}
