/*
 * Runs the login screen's resource-update phase: it checks the network and resource versions,
 * downloads config data and then two series of image packages, loads the config files, and finally
 * switches to a login UI. On iPhone it first passes F_beNetFinish as a delegate to the version
 * check, and Update calls F_InitData once that flag is set. F_InitData registers for events and
 * starts a 100 ms timer that runs CheckTime once, and CheckTime either starts the resource process
 * or leaves it to the download alert. HandleEventMsg acts as a flag-driven state machine in which
 * each DownLoadFinsh moves to the next package or stage by calling itself again. Every stage
 * writes one shared value, progess, which Update pushes to the bar each frame (config 0–0.2, first
 * images 0.2–0.4, second images 0.4–0.7, config loading 0.7–1).
 */
using System;
using System.Security.Cryptography;
using UnityEngine;


public class LoginUI_Update : EventHandler
{

    public UILabel n_UpdateTips;
    public UIFilledSprite n_ProgressBG;

    /// <summary>
    /// Index of the image package being downloaded; -1 means none has started, so the first
    /// DownLoadFinsh raises it to 0.
    /// </summary>
    private int m_DownImgZipIndex = -1;
    private int m_DownTepImgZipIndex = -1;
    private GamePanelManager m_GamePanelManager;
    private bool n_CheckResult = false;
    /// <summary>
    /// Bar width for one image package. Both image stages share it, and each stage's event resets
    /// it, e.g. 4 first-stage packages give 0.2 / 4 = 0.05 each.
    /// </summary>
    private float DownImgProgess = 0;
    /// <summary>
    /// Bar width added per loaded config file, spreading 0.3 over the file count: 6 files give 0.05
    /// each, taking the bar from 0.7 to 1.0.
    /// </summary>
    private float LoadFinedProgess = 0;
    /// <summary>
    /// Overall fraction from 0 to 1, written by the event handlers and read by Update every frame.
    /// </summary>
    private float progess = 0;
    private bool m_isNeedDownImgZip = false;
    private bool m_isNeedDownTepImgZip = false;
    private bool m_isDownDBFile = false;
    private bool m_isDownImgFile = false;
    private bool m_isNeedDownFile = false;
    private bool m_isResNeedUpdate = false;
    private bool m_isNeedSelfRes = false;
    /// <summary>
    /// Stays -1 until AllResDownFinsh sets it to 0, then counts LoadDBFinsh events.
    /// </summary>
    private int m_loadConfigIndex = -1;
    /// <summary>
    /// System.Timers raises Elapsed on a thread-pool thread, not on Unity's main thread.
    /// </summary>
    private System.Timers.Timer m_Timer;
    private CustomDelegate.AppDelegate n_AppDelegate;

    /// <summary>
    /// Set by the version-check delegate and consumed and cleared in Update.
    /// </summary>
    private bool n_beNetFinish;
    private GameObject n_LoginAlertPrefab;

    //初始化
    void Start()
    {
        safeUseDB();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_DBMgr.m_LoginDB.F_GetVersion();
            if (n_AppDelegate == null)
            {
                n_AppDelegate = F_beNetFinish;
            }
            // Update calls F_InitData on the first frame after the delegate sets n_beNetFinish.
            m_DBMgr.m_LoginDB.F_CheckVersion(n_AppDelegate);
        }
        else
        {
            F_InitData();
        }
    }


    void F_beNetFinish()
    {
        n_beNetFinish = true;
    }


    void F_InitData()
    {
        // Registration happens before any download starts, so HandleEventMsg receives every
        // stage's events.
        RegisterEventHandle(EM_GAMEEVENT.ConfigInfoDown);
        RegisterEventHandle(EM_GAMEEVENT.ImgZipDown);
        RegisterEventHandle(EM_GAMEEVENT.TepImgZipDown);
        RegisterEventHandle(EM_GAMEEVENT.DownLoading);
        RegisterEventHandle(EM_GAMEEVENT.DownLoadFinsh);
        RegisterEventHandle(EM_GAMEEVENT.LoadDBFinsh);
        RegisterEventHandle(EM_GAMEEVENT.gameVer_91);
        m_GamePanelManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GamePanelManager>();

        //设置更新对话框中文字    
        if (m_DBMgr.F_GetStrById(22) != string.Empty)
        {
            n_UpdateTips.text = m_DBMgr.F_GetStrById(22);     //string元数据资源文件ID
        }


        LoadFinedProgess = 0.3f / m_DBMgr.m_ConfigDB.F_GetNeedLoadFileNum();

        if (!m_DBMgr.m_DeviceFun.Dev_IsCanConInternal(true))
        {
            // The last argument names the method the alert calls back; IsCanDownLoadRes quits the
            // app unless OK is pressed with a connection.
            m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.General, "1,没有网络连接,需要网络才能开始游戏，请连接网络后点击确定按钮重试！", this.transform.gameObject, "IsCanDownLoadRes");
        }
        else
        {
            //拷贝初始配置，存储用户数据
            if (m_DBMgr.m_ConfigDB.F_IsNeedUseSelfZip())
            {
                // The unzip itself is deferred to CheckTime.
                m_isNeedSelfRes = true;
            }
            else
            {
                //检测版本号，如果本地和服务端不一致则下载（并执行下面函数）
                Debug.Log("m_DBMgr.m_ConfigDB.CheckResVer()--------------------------1");
                m_DBMgr.m_ConfigDB.CheckResVer();
                // Setting m_isNeedDownFile makes Update call StartUpdateRes on the next frame.
                // m_isResNeedUpdate tells CheckTime not to start the download itself.
                m_isNeedDownFile = m_DBMgr.m_ConfigDB.F_NeedUpdateRes();
                m_isResNeedUpdate = m_isNeedDownFile;
            }
            m_Timer = new System.Timers.Timer(100);
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(CheckTime);
            //设置是执行一次（false）还是一直执行(true)
            m_Timer.AutoReset = true;
            //是否执行System.Timers.Timer.Elapsed事件
            m_Timer.Enabled = true;
        }


    }

    private void CheckTime(object source, System.Timers.ElapsedEventArgs e)
    {
        // The timer is disabled and disposed on its first tick, so CheckTime runs once even though
        // AutoReset is true.
        m_Timer.Enabled = false;
        m_Timer.Close();
        m_Timer.Dispose();
        // For bundled resources: unpack them first, then compare versions against the unpacked
        // data and set the same flags as F_InitData.
        if (m_isNeedSelfRes)
        {
            m_isNeedSelfRes = false;
            useSelfZip();
            m_DBMgr.m_ConfigDB.CheckResVer();
            m_isResNeedUpdate = m_DBMgr.m_ConfigDB.F_NeedUpdateRes();
            m_isNeedDownFile = m_isResNeedUpdate;
        }
        // If no update is needed the process starts here. Otherwise it starts from
        // IsCanDownLoadRes after the user presses OK.
        if (!m_isResNeedUpdate)
        {
            m_DBMgr.m_ConfigDB.F_StartDownRes();
        }
        Debug.Log("m_isNeedDownFile = " + m_isNeedDownFile);



        m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
    }

    //开始更新资源
    void Update()
    {
        if (m_isNeedDownFile)
        {
            StartUpdateRes();
            // Cleared after the call, so the download alert is shown once.
            m_isNeedDownFile = false;
        }
        F_OnSliderChange(progess);
        // n_CheckResult is not cleared here, so this block runs again on every later frame in
        // which this component still updates.
        if (n_CheckResult)
        {
            //读取本地持久化数据到游戏中
            m_DBMgr.F_InitGameDBInfo();

            //获取当前登录类型
            if (m_DBMgr.V_GameType == EM_GameVerType.Web91)
            {
                m_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.Login91UI);
            }
            else
            {
                // A stored name of "0" leads to the first-game UI, and any other name leads to the
                // normal UI.
                if (m_DBMgr.m_LoginDB.F_GetLoginValue().m_strName.Equals("0"))
                {
                    m_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.FirstGameUI);
                }
                else
                {
                    m_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.NormalGameUI);
                }
            }
        }
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // On the Test network the login operation status is not checked.
            if (m_DBMgr.V_NetType == EM_GameNetType.Test)
            {
                F_InitData();
            }
            else
            {
                if (m_DBMgr.m_LoginDB.F_GetLoginOperationStatus())
                {
                    F_InitData();
                }
                else
                {
                    m_AlertMgr.F_ShowAlert(n_LoginAlertPrefab, string.Empty, null, string.Empty, string.Empty);
                }
            }

        }

    }

    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        Debug.LogWarning("收到消息：" + EventId);
        if (EventId == EM_GAMEEVENT.ConfigInfoDown)
        {
            // A config download resets the bar and marks the config stage as active.
            progess = 0f;
            m_isDownDBFile = true;
        }
        else if (EventId == EM_GAMEEVENT.ImgZipDown)
        {
            if (m_DBMgr.m_ConfigDB.F_GetNeedDownImgNum() == 0)
            {
                m_isNeedDownImgZip = false;
            }
            else
            {
                m_isNeedDownImgZip = true;
                DownImgProgess = 0.2f / m_DBMgr.m_ConfigDB.F_GetNeedDownImgNum();
                Debug.LogWarning("每个文件下载好需要走的长度为：" + DownImgProgess);
                m_DownImgZipIndex = -1;
                // With no config download in progress, nothing else will send DownLoadFinsh, so
                // the handler sends it itself to start package 0.
                if (!m_isDownDBFile)
                {
                    HandleEventMsg(EM_GAMEEVENT.DownLoadFinsh, Parameter1, Parameter2);
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.TepImgZipDown)
        {
            if (m_DBMgr.m_ConfigDB.F_GetNeedDownTepImgNum() == 0)
            {
                m_isNeedDownTepImgZip = false;
            }
            else
            {
                m_isNeedDownTepImgZip = true;
                DownImgProgess = 0.3f / m_DBMgr.m_ConfigDB.F_GetNeedDownTepImgNum();
                Debug.LogWarning("每个文件下载好需要走的长度为：" + DownImgProgess);
                m_DownTepImgZipIndex = -1;
                if (!m_isDownDBFile)
                {
                    HandleEventMsg(EM_GAMEEVENT.DownLoadFinsh, Parameter1, Parameter2);
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.DownLoadFinsh)
        {

            // Each branch clears its own flag and calls the handler again, so one finish event
            // falls through config, then images, then second images, then AllResDownFinsh.
            if (m_isDownDBFile)
            {
                progess = 0.2f;
                m_isDownDBFile = false;
                Debug.LogWarning("配置文件下载完成");
                m_DBMgr.m_ConfigDB.F_DownLoadCompletFile(false);
                HandleEventMsg(EventId, Parameter1, Parameter2);
            }
            else if (m_isNeedDownImgZip)
            {
                Debug.Log("----------------------------------22-");
                // With 3 packages the index goes -1, 0, 1, 2; the finish after index 2 gives 2 + 1
                // >= 3 and ends the stage.
                if (m_DownImgZipIndex + 1 >= m_DBMgr.m_ConfigDB.F_GetNeedDownImgNum())
                {
                    Debug.LogWarning("图片下载完成");
                    progess = 0.4f;
                    m_isNeedDownImgZip = false;
                    m_isDownImgFile = false;
                    m_DBMgr.m_ConfigDB.F_DownLoadCompletFile(true);
                    HandleEventMsg(EventId, Parameter1, Parameter2);
                }
                else
                {
                    Debug.Log("----------------------------------999999999999999999999999999-33");
                    m_isDownImgFile = true;
                    m_DownImgZipIndex++;
                    m_DBMgr.m_ConfigDB.F_DownImgZipByIndex(m_DownImgZipIndex);
                }
            }
            else if (m_isNeedDownTepImgZip)
            {
                Debug.Log("-----------------------------------");
                if (m_DownTepImgZipIndex + 1 >= m_DBMgr.m_ConfigDB.F_GetNeedDownTepImgNum())
                {
                    Debug.LogWarning("图片下载完成");
                    progess = 0.7f;
                    m_isNeedDownTepImgZip = false;
                    //更新进度条进度
                    HandleEventMsg(EventId, Parameter1, Parameter2);
                }
                else
                {
                    Debug.Log("----------------------------------999999999999999999999999999-");
                    m_DownTepImgZipIndex++;

                    m_DBMgr.m_ConfigDB.F_DownTepImgZipByIndex(m_DownTepImgZipIndex);
                }
            }
            else
            {
                progess = 0.7f;
                AllResDownFinsh();
            }
        }
        else if (EventId == EM_GAMEEVENT.DownLoading)
        {
            if (m_isDownDBFile)
            {
                // F_GetDLProgress is taken as the current file's fraction, so config download
                // fills 0 to 0.2.
                float DbProgess = 0.2f * m_NetMgr.F_GetDLProgress();
                progess = DbProgess;
                Debug.LogWarning("下载配置文件，当前进度为：" + progess);
            }
            else if (m_isDownImgFile)
            {
                float DbProgess = DownImgProgess * m_NetMgr.F_GetDLProgress();
                // With DownImgProgess 0.05, index 2 and the file half done: 0.2 + 2 × 0.05 + 0.025
                // = 0.325.
                progess = 0.2f + m_DownImgZipIndex * DownImgProgess + DbProgess;
                Debug.LogWarning("当前进度为：" + progess +
                    "\n当前下载到第几个图片包：" + m_DownImgZipIndex +
                    "\n文件增长长度为：" + DbProgess +
                    "\n每下载一个文件增加：" + DownImgProgess +
                    "\n当前下载进度为：" + m_NetMgr.F_GetDLProgress());
            }
            else
            {
                // This branch serves the second image series, counted from 0.4 with that stage's
                // DownImgProgess.
                float DbProgess = DownImgProgess * m_NetMgr.F_GetDLProgress();
                progess = 0.4f + m_DownTepImgZipIndex * DownImgProgess + DbProgess;
                Debug.LogWarning("当前进度为：" + progess +
                    "\n当前下载到第几个图片包：" + m_DownTepImgZipIndex +
                    "\n文件增长长度为：" + DbProgess +
                    "\n每下载一个文件增加：" + DownImgProgess +
                    "\n当前下载进度为：" + m_NetMgr.F_GetDLProgress());
            }
        }
        else if (EventId == EM_GAMEEVENT.LoadDBFinsh)
        {
            // AllResDownFinsh sets the count to 0, so after N events it equals N. Six files take
            // the bar to 0.7 + 6 × 0.05 = 1.0, which is then set to exactly 1.
            m_loadConfigIndex++;
            progess = progess + LoadFinedProgess;

            if (m_loadConfigIndex >= m_DBMgr.m_ConfigDB.F_GetNeedLoadFileNum())
            {
                progess = 1f;
                Debug.LogWarning("配置文件加载完成");
                n_CheckResult = true;
            }

        }
    }

    private void AllResDownFinsh()
    {
        Debug.LogWarning("调用了初始化配置文件");
        // The count must be reset before F_InitAllConfig, because the LoadDBFinsh events it
        // triggers are counted against it.
        m_loadConfigIndex = 0;
        m_DBMgr.m_ConfigDB.F_InitAllConfig();
    }
    //更新进度条进度
    private void F_OnSliderChange(float n_SliderValue)
    {
        n_ProgressBG.GetComponent<UIFilledSprite>().fillAmount = n_SliderValue;
        string n_loadingStr = String.Format("{0:0.00} %", n_SliderValue * 100);

        // 0.325 shows the download text with "32.50 %". Values above 0.7 show the loading text,
        // and values below 0.1 show the checking text.
        if (n_SliderValue >= 0.1f && n_SliderValue <= 0.7f)
        {
            n_UpdateTips.text = m_DBMgr.F_GetStrById(23) + "下载进度:" + n_loadingStr;
        }
        else if (n_SliderValue > 0.7f)
        {
            n_UpdateTips.text = "读取配置文件中..." + n_loadingStr;
        }
        else
        {
            n_UpdateTips.text = "检查资源中...";
        }

    }



    private void StartUpdateRes()
    {
        // Update calls this while the flag is still true. From IsCanLinkNet, where the flag may
        // already be false, it runs CheckTime directly.
        if (m_isNeedDownFile)
        {
            if (m_DBMgr.m_ConfigDB.F_GetNeedDownImgNum() > 0)
            {
                // With zero packages the width is set to 0.5 instead of dividing by zero.
                DownImgProgess = 0.5f / m_DBMgr.m_ConfigDB.F_GetNeedDownImgNum();
            }
            else
            {
                DownImgProgess = 0.5f;
            }
            m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.General, "1,更新资源,准备更新资料，切换到流畅网络可以缩短下载时间。", this.transform.gameObject, "IsCanDownLoadRes");
        }
        else
        {
            CheckTime(null, null);
        }
    }

    /// <summary>
    /// Called by name from the alert: OK with a connection starts the resource download, and
    /// anything else quits.
    /// </summary>
    private void IsCanDownLoadRes()
    {
        if (m_AlertMgr.F_getLastAlertRetVal() == AlertMgr.EM_AlertRetVal.OK)
        {
            if (m_DBMgr.m_DeviceFun.Dev_IsCanConInternal(true))
            {
                m_DBMgr.m_ConfigDB.F_StartDownRes();
            }
            else
            {
                Application.Quit();
            }
        }
        else
        {
            Application.Quit();
        }

    }

    /// <summary>
    /// OK with the network reachable retries StartUpdateRes. OK without reachability does nothing,
    /// and any other answer quits.
    /// </summary>
    private void IsCanLinkNet()
    {
        if (m_AlertMgr.F_getLastAlertRetVal() == AlertMgr.EM_AlertRetVal.OK)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartUpdateRes();
            }
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Unpacks the bundled resources. CheckTime calls it before the version check.
    /// </summary>
    private void useSelfZip()
    {
        m_DBMgr.m_ConfigDB.F_UnZipSelf();
    }
}
