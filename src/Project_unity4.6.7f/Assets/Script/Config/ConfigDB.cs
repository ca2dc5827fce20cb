/*
 * Coordinates the game's configuration tables and downloadable resources. The constructor creates
 * one ConfigDBBase subclass per EM_ConfigFileType and registers each in m_configDBDic. It also
 * finds the DBManager, NetManager and EventManager objects by tag. F_InitAllConfig then makes sure
 * the verDB table exists and initialises every registered table. Resource updating runs
 * separately: CheckResVer reads the local versions from ver.bin and fetches the server versions,
 * F_StartDownRes starts downloads and raises events, and the download callbacks write the new
 * versions back to ver.bin.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Xml;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

public class ConfigDB
{
    /// <summary>
    /// Client program version, compared against GAMES_SERVER in CheckResVer.
    /// </summary>
    private const int GAMES_VERSION = 1;
    //本地配置数据库的版本号，从版本文件中读取保存
    private int DATABASE_VERSION;
    //图片资源包的版本号，从版本文件中读取保存
    private int IMG_VERSION;
    //服务器配置数据库的版本号
    private int DATABASE_SERVER;
    //服务器资源包的版本号
    private int IMG_SERVER;

    /// <summary>
    /// Set only in F_StartDownRes, when both the database and image versions already match the
    /// server.
    /// </summary>
    private bool m_isNotNeedUpdateRes = false;


    private DBManager m_DBMgr;
    private NetManager m_NetMgr;
    private EventManager m_EventMgr;
    //下载管理类
    private ResourcesDownConfig m_downLoad;
    /// <summary>
    /// Appended straight to V_ResPath; the file holds one line of the form
    /// "databaseVersion,imageVersion".
    /// </summary>
    private string m_verFileName = "ver.bin";
    //保存所有配置文件的基类
    private Dictionary<EM_ConfigFileType, ConfigDBBase> m_configDBDic = new Dictionary<EM_ConfigFileType, ConfigDBBase>(); 


    #region//存储所有的配置文件
    //多语言
    public LanguageStrConfigDB m_LanguageConfig;
    //普通武器配置文件
    public GeneralConfigDB m_GeneralConfig;
    //QTE配置文件
    public WeaponConfigDB m_WeaponConfig;
    //自动技能配置文件
    public SkillConfigDB m_skillConfig;
    //道具配置文件
    public PropsConfigDB m_PropsConfig;
    //游戏登录信息表
    public GameConfigDB m_GameConfig;
    //重生点
    public ReLifeConfigDB m_ReLifeConfig;
    //合成配置表
    public ShatterConfigDB m_ShatterConfigDB;
    //商店配置表
    public ShopConfigDB m_ShopConfig;
    //任务配置表
    public TaskConfigDB m_TaskConfigDB;
    //关卡配置表
    public ClearanceConfigDB m_ClearanceConfig;
    //图鉴配置表
    public TuJianConfigDB m_TuJianConfig;
    //非法字符表
    public StringConfigDB m_StringConfigDB;
    //剧情主线表
    public StoryObstacleConfigDB m_StoryObstacleConfigDB;
    //敌人配置信息表
    public EnemyInfo_ConfigDB m_EnemyInfo_ConfigDB ;
    //怪物路径配置表
    public MonsterPathConfigDB m_MonsterPathConfigDB;
    //竞技场排名奖励
    public ArenaConfigDB m_ArenaConfigDB;
    #endregion
    #region//资源服务器下载的版本信息，包括客户端本身已有的信息
    //程序的版本控制
    //游戏程序本身的版本控制跟配置文件的版本控制统一,从服务器上返回
    private int GAMES_SERVER = GAMES_VERSION;
    //游戏资源包的下载路径，从服务器返回
    private string m_DownSerAddress = string.Empty;

    //配置文件在服务器的版本信息
    private Dictionary<EM_ConfigFileType, int> m_SerVer = new Dictionary<EM_ConfigFileType, int>();
    #endregion

    //需要判断是否解压的文件列表
    private List<string> m_selfZipList = new List<string>();

    /// <summary>
    /// safeUseMgr runs inside the constructor, so the tagged manager objects must already exist in
    /// the scene when ConfigDB is created.
    /// </summary>
    public ConfigDB()
    {
        m_downLoad = new ResourcesDownConfig();
        m_LanguageConfig = new LanguageStrConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.stringFile, m_LanguageConfig);
        m_GeneralConfig = new GeneralConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.generalFile, m_GeneralConfig);
         m_WeaponConfig = new WeaponConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.weaponFile, m_WeaponConfig);
        m_skillConfig = new SkillConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.skillFile, m_skillConfig);
        m_GameConfig = new GameConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.LimeFile, m_GameConfig);
        m_PropsConfig = new PropsConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.PropsFile, m_PropsConfig);
        m_ReLifeConfig = new ReLifeConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.ReLiftFile, m_ReLifeConfig);
        m_ShatterConfigDB = new ShatterConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.compos, m_ShatterConfigDB);
        m_ShopConfig = new ShopConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.Shop, m_ShopConfig);
        m_TaskConfigDB = new TaskConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.Task, m_TaskConfigDB);
        m_ClearanceConfig = new ClearanceConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.Clearance, m_ClearanceConfig);
        m_TuJianConfig = new TuJianConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.TuJian, m_TuJianConfig);
        m_StringConfigDB = new StringConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.illegalString, m_StringConfigDB);
        m_StoryObstacleConfigDB = new StoryObstacleConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.StoryObstacle, m_StoryObstacleConfigDB);
        m_EnemyInfo_ConfigDB = new EnemyInfo_ConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.EnemyInfo, m_EnemyInfo_ConfigDB);
        m_MonsterPathConfigDB = new MonsterPathConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.MonsterPath, m_MonsterPathConfigDB);
        m_ArenaConfigDB = new ArenaConfigDB();
        m_configDBDic.Add(EM_ConfigFileType.Arena, m_ArenaConfigDB);
        AddNeedUnZipFile();
        safeUseMgr();
    }
    private void safeUseMgr()
    {
        // FindGameObjectWithTag yields null when no object has the tag, and the GetComponent call
        // then throws.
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
    }
    /// <summary>
    /// Reads the stored version for one table type from verDB; with several rows, the last one read
    /// wins. -1 marks that no row was found. In that case a row with version 0 is inserted and 0 is
    /// returned, so F_SetAppVersionInfo later has a row to update.
    /// </summary>
    public int F_GetAppVersionInfo(EM_ConfigFileType configType)
    {
        string sqlSelect = "select ver from verDB where type=" + (int)configType;
        int ver = -1;
        SqliteDataReader m_sqLiteReader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlSelect);
        while (m_sqLiteReader.Read())
        {
            ver = m_sqLiteReader.GetInt32(m_sqLiteReader.GetOrdinal("ver")); ;

        }
        //如果查询不到版本信息，设置为0
        if (ver == -1)
        { 
            string query = "INSERT INTO verDB(type,ver) VALUES (" + (int)configType + ",0);";
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
            ver = 0;
        }
        m_sqLiteReader.Close();
        return ver;
    }
    public void F_SetAppVersionInfo(EM_ConfigFileType configType, int NewVer)
    {
        // UPDATE changes nothing when no row for the type exists; F_GetAppVersionInfo is what
        // creates that row.
        string sqlQuery = "UPDATE verDB SET ver = " + (NewVer) + " WHERE type = " + (int)configType;

        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlQuery);
    }

    //获取服务器的配置信息版本
    private void GetServerVer()
    {
        // Fetches the version table and fills m_SerVer through recv_VerInfo.
        string xml = m_NetMgr.F_SendResourcesRequest("VERSION_INFO_TABLE");
        recv_VerInfo(xml);
    }
    private void recv_VerInfo(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        // Every version/file node overwrites the same m_SerVer entries, so with several nodes the
        // last one wins. EnemyInfo, MonsterPath and Arena get no entry here.
        XmlNodeList xmlNodeList = xmlDoc.SelectNodes("version/file");
        if (xmlNodeList != null)
        {
            foreach (XmlNode node in xmlNodeList)
            {
                m_SerVer[EM_ConfigFileType.generalFile] = int.Parse(node.Attributes["generalFile"].Value);
                m_SerVer[EM_ConfigFileType.skillFile] = int.Parse(node.Attributes["skillFile"].Value);
                m_SerVer[EM_ConfigFileType.stringFile] = int.Parse(node.Attributes["stringFile"].Value);
                m_SerVer[EM_ConfigFileType.weaponFile] = int.Parse(node.Attributes["weaponFile"].Value);
                m_SerVer[EM_ConfigFileType.PropsFile] = int.Parse(node.Attributes["propsFile"].Value);
                m_SerVer[EM_ConfigFileType.LimeFile] = int.Parse(node.Attributes["limeFile"].Value);
                m_SerVer[EM_ConfigFileType.ReLiftFile] = int.Parse(node.Attributes["relife"].Value);
                m_SerVer[EM_ConfigFileType.compos] = int.Parse(node.Attributes["compos"].Value);
                m_SerVer[EM_ConfigFileType.Shop] = int.Parse(node.Attributes["Shop"].Value);
                m_SerVer[EM_ConfigFileType.Task] = int.Parse(node.Attributes["task"].Value);
                m_SerVer[EM_ConfigFileType.Clearance] = int.Parse(node.Attributes["clear"].Value);
                m_SerVer[EM_ConfigFileType.TuJian] = int.Parse(node.Attributes["tujian"].Value);
                m_SerVer[EM_ConfigFileType.illegalString] = int.Parse(node.Attributes["illegalString"].Value);
                //剧情主线版本号3写死在客户端
                m_SerVer[EM_ConfigFileType.StoryObstacle] = 3;
            }
        }

    }
    //防止本地数据库被删除，第一次进行查询
    private void F_isExitConfigTable()
    {
        // Creates verDB when it is absent, so version reads and inserts have a table;
        // F_InitAllConfig calls this before any table initialises.
        if (!m_DBMgr.m_SQLBaseHandle.isTableExist("verDB"))
        {
            string query = "CREATE TABLE verDB (type int, ver int)";
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(query);
        }
    }
    //返回是否需要去下载资源
    public bool V_isNotNeedUpdate
    {
        get { return m_isNotNeedUpdateRes; }
    }



    //必须在进人战斗之前初始化完毕
    #region//通用方法
    //配置表初始化
    public bool F_InitAllConfig()
    {
        F_isExitConfigTable();
        foreach (var vdb in m_configDBDic)
        {
            // Each table receives its own EM_ConfigFileType key, and the loop follows the
            // dictionary's enumeration order. The method then returns true in every case.
            vdb.Value.InitConfigDB(vdb.Key);
        }
        return true;
    }
    //返回需要初始化的配置数量
    public int F_GetNeedLoadFileNum()
    {
        return m_configDBDic.Count;
    }
    //返回需要更新资源包的容量
    public int F_GetNeedDownImgNum()
    {
        return m_downLoad.F_GetDownLoadImgNum();
    }
    
    #endregion
   
    #region//ZIP包下载解压方法
    //判断本地资源文件包是否存在
    private bool isLocalDBFileExit()
    {
        string localPath = m_DBMgr.V_ResPath + "/AssetsGame.db";

        return File.Exists(localPath);
    }
    public int F_GetNeedDownTepImgNum()
    {
        return m_downLoad.F_GetDownLoadTepImgNum();

    }
    /// <summary>
    /// 第一步，和服务器通讯，获取服务端的文件版本
    /// </summary>
    /// <returns>客户端程序版本是否可用</returns>
    public bool CheckResVer()
    {
        // LoadResVer must run first so the local versions are read, or ver.bin created, before the
        // server values arrive. Only the program version decides the result: GAMES_VERSION 1
        // against a server game value of 2 returns false.
        LoadResVer();
        GetResVerFromServer();
        if (GAMES_VERSION < GAMES_SERVER)
        {
            //服务器版本号大于客户端版本号，就弹出窗口提示下载新客户端
            return false;
        }
        
        return true;
    }
    public bool F_NeedUpdateRes()
    {        
            // True when either the image or the database version is behind the server, e.g. local
            // 3,7 against server 3,8.
            if (IMG_VERSION < IMG_SERVER ||DATABASE_VERSION < DATABASE_SERVER)
            {
                return true;
            }
            return false;

    }
    //开始下载(包括下载最新的资源包和图片包)
    public void F_StartDownRes()
    {
        // isneed records that the database is current; together with the image check it sets
        // m_isNotNeedUpdateRes.
        bool isneed = false;
        Debug.LogError("当前数据库db版本号为：" + DATABASE_VERSION + "服务器版本号为：" + DATABASE_SERVER);
        if ( DATABASE_VERSION < DATABASE_SERVER)
        {
            m_EventMgr.SendEvent(EM_GAMEEVENT.ConfigInfoDown, null, null);
            // AppStore builds download AppStoreAssetsGame.zip; every other net type downloads
            // AssetsGame.zip from the same server path.
            if (m_DBMgr.V_NetType == EM_GameNetType.AppStore)
            {
                m_downLoad.F_DownDBFile(m_DownSerAddress + "/AppStoreAssetsGame.zip");          
            }
            else
            {
                m_downLoad.F_DownDBFile(m_DownSerAddress + "/AssetsGame.zip");
            }
        }
        else
        {
            isneed = true;
        }
        if (IMG_VERSION < IMG_SERVER)
        {

            m_downLoad.F_DownImgFile(IMG_VERSION, m_DownSerAddress);
            m_EventMgr.SendEvent(EM_GAMEEVENT.ImgZipDown, null, null);
        }
        else if(isneed)
        {
            //现在配置资源文件版本号一致，游戏资源文件版本号一致
            m_isNotNeedUpdateRes = true;
        }

        // The temporary-image request runs on every call, whatever the versions. DownLoadFinsh is
        // raised only when it reports no packages; otherwise TepImgZipDown is raised.
        m_downLoad.F_DownTepImgFile(m_DownSerAddress);
        Debug.Log("m_EventMgr.SendEvent(EM_GAMEEVENT.TepImgZipDown)");
        if (F_GetNeedDownTepImgNum() > 0)
        {
            m_EventMgr.SendEvent(EM_GAMEEVENT.TepImgZipDown, null, null);
        }
        else
        {
            m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadFinsh, null, null); 
        }
    }  
    //按下标下载图片
    public void F_DownImgZipByIndex(int index)
    {
        Debug.Log("===================" + index);
        m_downLoad.F_DownLoadFileByIndex(index);

        // Only indexes above 0 record progress: the finished zip's version is taken from
        // m_downLoad and written to ver.bin.
        if (index > 0)
        {
            Debug.Log("=================1111111111111==" + index);
            IMG_VERSION = m_downLoad.F_GetDownFinshZipVer(false);
            SaveResVer();
        }
    }
    public void F_DownTepImgZipByIndex(int index)
    {
        Debug.Log("===================" + index);
        m_downLoad.F_DownLoadTepFileByIndex(index);

    }
    private void GetResVerFromServer()
    {
        Debug.Log(m_NetMgr.V_VerUrl);
        string res = m_NetMgr.F_SendHttpRequest(m_NetMgr.V_VerUrl,false);
        Debug.LogError("发送资源请求，返回为："+res);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(res);
        XmlNodeList xmlNodeList = xmlDoc.SelectNodes("data/ver");
        if (xmlNodeList != null)
        {
            foreach (XmlNode node in xmlNodeList)
            {
                // Outside the Test net type, all four values come from the data/ver attributes
                // game, config, img and url. In Test they are fixed: game 0 lets CheckResVer pass,
                // config 0 never exceeds a non-negative stored database version, and img 1 asks
                // for images only while the local image version is 0.
                if (m_DBMgr.V_NetType != EM_GameNetType.Test)
                {
                    GAMES_SERVER = int.Parse(node.Attributes["game"].Value);
                    DATABASE_SERVER = int.Parse(node.Attributes["config"].Value);
                    IMG_SERVER = int.Parse(node.Attributes["img"].Value);
                    m_DownSerAddress = node.Attributes["url"].Value;
                    Debug.Log("IMG_SERVER1:" + IMG_SERVER);
                }
                else
                {
       
                    GAMES_SERVER = 0;
                    DATABASE_SERVER = 0;
                    IMG_SERVER = 1;
                    Debug.Log("IMG_SERVER:" + IMG_SERVER);
                    m_DownSerAddress = "ftp://203.0.113.10/resources";                
                }
            }
        }
    }
    #endregion

    #region//保存资源版本方法
    private void LoadResVer()
    {
        // Rewrites ver.bin from the values currently held when the file is missing or its first
        // line does not split into exactly two parts. For example, "3,7" sets database 3 and image
        // 7. A non-numeric part makes int.Parse throw.
        string localFile = m_DBMgr.V_ResPath + m_verFileName;
        if (!File.Exists(localFile))
        {
            SaveResVer();
        }
        else
        {
            StreamReader sr = new StreamReader(localFile, false);
            // An empty file gives a null first line; it becomes an empty string, so Split still
            // works and the length check fails.
            localFile = sr.ReadLine() ?? string.Empty;
            sr.Close();
            string[] sArray = localFile.Split(new Char[] { ',' });
            if (sArray.Length == 2)
            {                
                DATABASE_VERSION = int.Parse(sArray[0]);
                IMG_VERSION = int.Parse(sArray[1]);
            }
            else
            {
                SaveResVer();
            }
        }
    }
    /// <summary>
    /// 为了防止资源文件被删除，要在第一个到达的场景重新加载资源版本号
    /// </summary>
    private void SaveResVer()
    {
        string localFile = m_DBMgr.V_ResPath + m_verFileName;
        // The false argument overwrites the file, so it holds a single line.
        StreamWriter sw = new StreamWriter(localFile, false);
        localFile = DATABASE_VERSION.ToString() + "," + IMG_VERSION.ToString();
        sw.WriteLine(localFile);
        sw.Close();
    }
    /// <summary>
    /// Called when a download finishes. An image download takes its version from m_downLoad, and a
    /// database download adopts DATABASE_SERVER; both then rewrite ver.bin.
    /// </summary>
    public void F_DownLoadCompletFile(bool isDownImg)
    {
        if (isDownImg)
        {
            IMG_VERSION = m_downLoad.F_GetDownFinshZipVer(true);
            Debug.Log("写入已经下载完成的图片包版本号：" + IMG_VERSION);
        }
        else
        {
            DATABASE_VERSION = DATABASE_SERVER;
        }
        SaveResVer();
    }
    //版本文件不存在时为第一次进入游戏，需要解压
    public bool F_IsNeedUseSelfZip()
    {
        // True only while ver.bin is missing. LoadResVer creates that file, so this must be asked
        // before CheckResVer to detect a first run.
        string ResVerFile = m_DBMgr.V_ResPath + m_verFileName;
        Debug.Log("xxxddd = " + m_DBMgr.V_ResPath + m_verFileName);
        if (File.Exists(ResVerFile))
        {
            return false;
        }
        return true;
    }
    private void AddNeedUnZipFile()
    {
    }
    public void F_UnZipSelf()
    {
        // Each listed zip is looked up under the streaming path. On Android the streaming assets
        // sit inside the APK, so existence is checked through WWWExt rather than File.Exists. A
        // found zip is unpacked into V_ResPath, and the part of its name before the first dot
        // becomes the image version, saved to ver.bin at once; e.g. 5.zip sets 5.
        Decompression decompress = new Decompression(); 
        string zipPath = string.Empty;
        for (int i = 0; i < m_selfZipList.Count; i++)
        {
            zipPath = Path.Combine(m_DBMgr.V_StreamPath, m_selfZipList[i]);

            bool isexit = false;
            //友情提示，要先发布到SD卡上，电脑版的无法检查文件是否存在
            if (Application.platform == RuntimePlatform.Android)
            {
                isexit = WWWExt.Exists(zipPath);
            }
            else
            {
                isexit = File.Exists(zipPath);
            }
            if (isexit)
            {
                decompress.F_Decompress(zipPath, m_DBMgr.V_ResPath, false);
                string[] sArray = m_selfZipList[i].Split(new Char[] { '.' });
                IMG_VERSION = int.Parse(sArray[0]);
                SaveResVer();
            }
        }
    }
    #endregion
}
