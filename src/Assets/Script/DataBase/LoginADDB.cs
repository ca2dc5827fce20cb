///<summary>
///此类的作用  加载主界面或者登录界面的功能游戏资源,目前是加载广告
///</summary> 
///
#region 全局变量

using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
#endregion


public class LoginADDB : MonoBehaviour
{
    /// <summary>
    /// One advert entry, built field by field from an AD node's attributes in F_ParserXML and
    /// stored by n_Index.
    /// </summary>
    public struct LoginADData
    {
        public LoginADType     n_Type;
        public string          n_URL;
        public string          n_Level;
        public string          n_Index;
        public string          n_ImgName;
        public string          n_ImgWidth;
        public string          n_ImgHeight;
        public string          n_BannerImgName;
        public string          n_BannerImgWidth;
        public string          n_BannerImaHeight;
        /// <summary>
        /// The Scene attribute is parsed as an integer and cast to showBtn_type.
        /// </summary>
        public UnderBarNew_BtnMgr.showBtn_type n_Scene;       // 一场景 1首页 2太学院 3神宫府 4四方馆 5乐府 -1主要界面不做转场处理
    }
    // LoginADType
    public enum LoginADType
    {
        Null,
        ADImage,
        ADLink,
        ADLevel,
        ADEvent,
    }
    // 版本检查标记  //广告加载标记  //图片下载标记  //图片资源下载完成标记  //图片资源下载下标值
    private bool n_GetVersionDataFinishStatus, n_GetADDataFinishStatus, n_DownLoadImageFinishStatus, n_DownLoadImageResouresFinishStatus;
    /// <summary>
    /// Counts calls to F_DownLoadImageResoures: 0 starts the single download, and any later value
    /// reports completion.
    /// </summary>
    private int n_DownLoadImageResouresIndex;
    //委托声明
    private CustomDelegate.ReqAsyncDelegate n_GetUpdateVersionDataReqDelegate, n_GetADDataReqDelegate;
    private CustomDelegate.AppDelegate n_GetUpdateVersionDataAppDelegate, n_GetADDataAppDelegate, n_GetImageResouresAppDelegate, n_DownLoadADImgFinishAppDelegate;
    private NetManager n_NetManager;

    /// <summary>
    /// Both versions start at "1", so the login scene is not loaded until a version reply raises
    /// n_CheckDBVersion above n_CurrentDBVersion.
    /// </summary>
    private string n_CurrentDBVersion = "1", n_CheckDBVersion = "1";   //当前客户端资源版本  //服务器广告资源版本
    private Dictionary<string, LoginADData> n_LoginADDic = new Dictionary<string, LoginADData>();  //Login广告资源数据
    /// <summary>
    /// Base URL for the advert list and images. F_SetADImageURL must set it before
    /// F_SendLoginADRequest; otherwise the request path is just "/AD/ADData.txt".
    /// </summary>
    private string n_DownLoadImageURL = string.Empty, n_DownLoadResourcesName = string.Empty;  //资源加载URL  //当前资源加载名


    // Use this for initialization
    void Start()
    {

        // Needs a tagged NetManager object in the scene. If it is absent, this lookup throws, and
        // every request method would then fail.
        n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();

        // Delegates are created once and reused for every request.
        if (n_GetUpdateVersionDataReqDelegate == null)
        {
            n_GetUpdateVersionDataReqDelegate = F_GetUpdateVersionData;
        }
        if (n_GetUpdateVersionDataAppDelegate == null)
        {
            n_GetUpdateVersionDataAppDelegate = F_GetUpdateVersionDataFinishFunction;
        }
        if (n_GetADDataReqDelegate == null)
        {
            n_GetADDataReqDelegate = F_GetADData;
        }
        if (n_GetADDataAppDelegate == null)
        {
            n_GetADDataAppDelegate = F_GetADDataFinishFunction;
        }
        if (n_GetImageResouresAppDelegate == null)
        {
            n_GetImageResouresAppDelegate = F_GetDownLoadImageResouresFinishFunction;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Callbacks only raise flags, and the work runs here. Each flag is cleared before acting,
        // so each completion is handled once.
        if (n_GetVersionDataFinishStatus)
        {
            n_GetVersionDataFinishStatus = false;
            // Example: current "1" and server "2" means 1 < 2, so the login scene loads; equal
            // versions leave the scene as it is.
            if (F_CheckUpdateADEventResult())
            {
                Application.LoadLevel("login");//加载登录
            }
        }
        if (n_GetADDataFinishStatus)
        {
            n_GetADDataFinishStatus = false;
            if (n_DownLoadADImgFinishAppDelegate != null)
            {
                n_DownLoadADImgFinishAppDelegate();//调用图片加载完毕   
            }
        }
        // A finished image download re-enters F_DownLoadImageResoures, which now sees index 1 and
        // sets n_DownLoadImageFinishStatus. On a later frame the caller's delegate runs.
        if (n_DownLoadImageResouresFinishStatus)
        {
            n_DownLoadImageResouresFinishStatus = false;
            F_DownLoadImageResoures();
        }
        if (n_DownLoadImageFinishStatus)
        {
            n_DownLoadImageFinishStatus = false;
            if (n_DownLoadADImgFinishAppDelegate != null)
            {
                n_DownLoadADImgFinishAppDelegate();
            }
        }
    }

    #region  设置方法
    /// <summary>
    /// 设置当前资源加载版本
    /// </summary>
    /// <param name="nVersion">更新版本编号1登录页或者其他页面</param>
    public void F_SetCurrentDBVersion(string nVersion = "1")
    {
        n_CurrentDBVersion = nVersion;
    }

    /// <summary>
    /// 验证更新广告资源
    /// </summary>
    /// <returns></returns>
    private bool F_CheckUpdateADEventResult()
    {
        bool nIsValidation = false;
        // int.Parse throws if either version string is not numeric.
        if(int.Parse(n_CurrentDBVersion)<(int.Parse(n_CheckDBVersion)))
        {
            nIsValidation=true;
        }
        return nIsValidation;
    }
    #endregion
    #region 请求数据
    /// <summary>
    /// 发送更新 请求
    /// </summary>
    public void F_SendUpdateVersionDataRequest()
    {
        // The reply is parsed by F_GetUpdateVersionData, and F_GetUpdateVersionDataFinishFunction
        // then raises the flag that Update checks.
        n_NetManager.F_SendBaseRequestAsync(n_NetManager.F_GetVerURL(), n_GetUpdateVersionDataReqDelegate, n_GetUpdateVersionDataAppDelegate, false);
    }
    /// <summary>
    /// 发送 登录通告信息 请求
    /// </summary>
    public void F_SendLoginADRequest(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Cleared first because the parser uses Add, which throws on an Index already present.
        n_LoginADDic.Clear();
        // Stored so that Update can call it once the advert data or the image download finishes.
        n_DownLoadADImgFinishAppDelegate = nAppDelegate;
        n_NetManager.F_SendHttpRequestAsync2(n_DownLoadImageURL + "/AD/ADData.txt", n_GetADDataReqDelegate, n_GetADDataAppDelegate, false);
    }
    /// <summary>
    /// 下载广告资源
    /// </summary>
    private void F_DownLoadADResources()
    {
        n_DownLoadImageResouresIndex = 0;
        F_DownLoadImageResoures();
    }
    private void F_DownLoadImageResoures()
    {
            // Only the first call downloads, and it fetches the single file named in
            // n_DownLoadResourcesName. Each later call reports completion instead.
            if (n_DownLoadImageResouresIndex < 1)
            {
                n_NetManager.F_ADFtpADDownLoad(n_DownLoadImageURL + "/" + n_DownLoadResourcesName, n_DownLoadResourcesName, n_GetImageResouresAppDelegate);
            }
            else
            {
                F_DownLoadImageFinishFunction();
            }
        n_DownLoadImageResouresIndex++;
    }
    #endregion
    /// <summary>
    ///  返回资源版本
    /// </summary>
    /// <param name="value"></param>
    private void F_GetUpdateVersionData(string nXML = "" ,CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The version node path is lowercase "/data/ver", while advert data uses "/Data/AD"; XPath
        // matching is case-sensitive.
        F_ParserXML(nXML, "/data/ver", 0);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    /// <summary>
    /// 返回广告数据
    /// </summary>
    /// <param name="value"></param>
    private void F_GetADData(string nXML = "", CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Each AD node becomes a dictionary entry; a repeated Index throws partway, leaving the
        // earlier entries in place.
        F_ParserXML(nXML, "/Data/AD", 1);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    /// <summary>
    /// 解析xml
    /// </summary>
    /// <param name="XML"></param>
    /// <param name="TagPath"></param>
    /// <param name="nRequestType">请求类型，0资源版本 1广告数据 2广告资源</param>
    private void F_ParserXML(string XML,string TagPath, int nRequestType = 0)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(XML);
        XmlNodeList n_nodelist = doc.SelectNodes(TagPath);
        Debug.LogWarning("LoginADData XML = " + XML);
        // No matching nodes leaves every field unchanged. With several matches, version and
        // image-name values come from the last node.
        if (n_nodelist != null && n_nodelist.Count > 0)
        {
            foreach (XmlNode node in n_nodelist)
            {
                switch (nRequestType)
                {
                    case 0:
                        n_CheckDBVersion = node.Attributes["config"].Value;
                        break;
                    case 1:
                        // Every field of the struct local is assigned before it is stored, as C#
                        // requires for a struct used without a constructor.
                        LoginADData n_LoginADData;
                        n_LoginADData.n_Type = (LoginADType)int.Parse(node.Attributes["Type"].Value);
                        n_LoginADData.n_URL = node.Attributes["URL"].Value;
                        n_LoginADData.n_Level = node.Attributes["Level"].Value;
                        n_LoginADData.n_Index = node.Attributes["Index"].Value;
                        n_LoginADData.n_ImgName = node.Attributes["ImageName"].Value;
                        n_LoginADData.n_ImgWidth = node.Attributes["ImageWidth"].Value;
                        n_LoginADData.n_ImgHeight = node.Attributes["ImageHeight"].Value;
                        n_LoginADData.n_BannerImgName = node.Attributes["BannerImageName"].Value;
                        n_LoginADData.n_BannerImgWidth = node.Attributes["BannerImageWidth"].Value;
                        n_LoginADData.n_BannerImaHeight = node.Attributes["BannerImageHeight"].Value;
                        // The integer is cast without a range check, so any value is accepted.
                        n_LoginADData.n_Scene = (UnderBarNew_BtnMgr.showBtn_type)int.Parse(node.Attributes["Scene"].Value);
                        n_LoginADDic.Add(n_LoginADData.n_Index, n_LoginADData);
                        break;
                    case 2:
                        // This type is never passed in this class; n_DownLoadResourcesName changes
                        // only when a caller passes 2.
                        n_DownLoadResourcesName = node.Attributes["Image"].Value;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    #region 委托回调函数
    /// <summary>
    /// 版本检查结束
    /// </summary>
    private void F_GetUpdateVersionDataFinishFunction()
    {
        n_GetVersionDataFinishStatus = true;
    }
    /// <summary>
    /// 广告数据检查结束
    /// </summary>
    private void F_GetADDataFinishFunction()
    {
        n_GetADDataFinishStatus = true;
    }
    /// <summary>
    /// 广告资源下载结束
    /// </summary>
    private void F_GetDownLoadImageResouresFinishFunction()
    {
        n_DownLoadImageResouresFinishStatus = true;
    }
    /// <summary>
    /// 广告图片资源下载结束
    /// </summary>
    private void F_DownLoadImageFinishFunction()
    {
        n_DownLoadImageFinishStatus = true;
    }
    #endregion
    /// <summary>
    /// 设置广告资源下载URL 
    /// </summary>
    /// <param name="nURL"></param>
    public void F_SetADImageURL(string nURL = "")
    {
        n_DownLoadImageURL = nURL;
    }
    /// <summary>
    /// 返回广告资源数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, LoginADData> F_GetADData()
    {
        // This is the live dictionary, so callers see later changes, including the Clear at the
        // start of the next F_SendLoginADRequest.
        return n_LoginADDic;
    }
}
