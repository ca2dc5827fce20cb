/*
 * Runs the network side of a resource update. It fetches a version XML, then downloads a database
 * zip, a run of numbered image zips and an ad zip, and reports progress through one shared
 * progress delegate. Each completion delegate passed to NetManager only sets a bool flag. Update
 * polls these flags, clears each one, and calls the step delegate the caller stored, passing the
 * next CheckResouresUpdate step. F_InitData must run before any request. F_GetAllFileSize must run
 * after the version data is parsed and before the downloads, because every progress share is
 * divided by its total.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckResouresNet : MonoBehaviour {
	/// <summary>
	/// Bound to F_GetUpdateVersionData, which NetManager runs with the version response text.
	/// </summary>
	CustomDelegate.ReqAsyncDelegate n_GetUpdateVersionDataReqDelegate;	
	CustomDelegate.AppDelegate n_GetUpdateVersionDataAppDelegate; 

	CustomDelegate.AppDelegate n_GetDataBaseAppDelegate; 
	CustomDelegate.AppDelegate n_GetImageResouresAppDelegate; 
	CustomDelegate.AppDelegate n_GetADResourcesAppDelegate; 

	//這個才是error負責下好資料後要做的事情
	CustomDelegate.AppStepDelegate n_GetUpdateVersionDataAppStepDelegate;
	/// <summary>
	/// Each F_Send...Request call stores one of these, and Update invokes it once the matching flag
	/// is seen.
	/// </summary>
	CustomDelegate.AppStepDelegate n_GetDataBaseAppStepDelegate;
	CustomDelegate.AppStepDelegate n_GetImageResouresAppStepDelegate;
	CustomDelegate.AppStepDelegate n_GetADImageResourcesAppStepDelegate;

	CustomDelegate.ProgressDelegate n_AppUpdateProgressDelegate;
	
	DBManager n_DBManager = null;
	NetManager n_NetManager = null;
	
	string n_FTPURL = string.Empty;
	
	CheckResouresLocal.ResouresVersionType n_VersionData;

	/// <summary>
	/// Set from the completion callbacks and reset in Update, so one completion triggers its step
	/// exactly once.
	/// </summary>
	bool n_GetVersionDataFinishStatus = false;
	bool n_GetDataBaseDataFinishStatus = false;
	bool n_GetImageResouresFinishStatus = false;

	/// <summary>
	/// Filled by F_GetDownLoadFileSize; used as this file's share of n_DownLoadAllFileSize.
	/// </summary>
	float n_DataBaseFileSize = 0;

	//存圖片下載的動做	
	bool n_DownLoadImageResouresFinishStatus = false;
	/// <summary>
	/// Index of the next image zip, incremented after every F_DownLoadImageResoures call.
	/// </summary>
	int n_DownLoadImageResouresIndex = 0;
	/// <summary>
	/// Sum of all pending downloads and the divisor of every progress share; stays 0 until
	/// F_GetAllFileSize runs.
	/// </summary>
	float n_DownLoadAllFileSize = 0;
	/// <summary>
	/// Maps a zero-based offset from the local image version to that zip's size; its Count sets how
	/// many image zips are fetched.
	/// </summary>
	Dictionary<int,float> n_ImageResouresSizeDic = new Dictionary<int, float>();

	//存真人廣告下載的動作	
	float n_ADResourcesFileSize = 0;
	bool  n_DownLoadADResourcesFinishStatus = false;
	
	bool debug = false;

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		if(n_GetVersionDataFinishStatus){
			n_GetVersionDataFinishStatus = false;

			// The parsed data goes to CheckResouresLocal before the step callback, so the next
			// step can compare versions.
			GetComponent<CheckResouresLocal>().F_SetUpdateNetData(n_VersionData);
			
			n_GetUpdateVersionDataAppStepDelegate(CheckResouresUpdate.CheckResouresUpdateStep.CheckUpdateStatus);//看是否有後續動作要處理 
		}
		
		if(n_GetDataBaseDataFinishStatus){			
			n_GetDataBaseDataFinishStatus = false;
			
			n_GetDataBaseAppStepDelegate(CheckResouresUpdate.CheckResouresUpdateStep.CheckUpdateImageResouresStatus);
		}
		
		if(n_GetImageResouresFinishStatus){
			n_GetImageResouresFinishStatus = false;

			n_GetImageResouresAppStepDelegate(CheckResouresUpdate.CheckResouresUpdateStep.CheckUpdateADResourcesStatus);
		}

		// By this point the index was already advanced after the previous request, so this call
		// fetches the next zip. Once the index reaches the dictionary Count, the image finish flag
		// is set instead and handled on a later frame.
		if(n_DownLoadImageResouresFinishStatus){//拿到圖 1~8
			n_DownLoadImageResouresFinishStatus = false;
			F_DownLoadImageResoures(n_DownLoadImageResouresIndex);//再把值 +1 傳下去	
		}

		if(n_DownLoadADResourcesFinishStatus){
			n_DownLoadADResourcesFinishStatus = false;
			n_GetADImageResourcesAppStepDelegate(CheckResouresUpdate.CheckResouresUpdateStep.UpdateFinish);
		}
	}

	/// <summary>
	/// Must be called before any request, since the requests use n_NetManager and the delegates
	/// built here.
	/// </summary>
	public void F_InitData(){
		F_InitScript();
		F_InitReqDelegate();
		F_InitAppDelegate();
		F_InitProgressDelegate();
	}

	private void F_InitScript(){
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
	}

	private void F_InitReqDelegate(){
		// These null checks keep the existing delegates when F_InitData runs again.
		if(n_GetUpdateVersionDataReqDelegate ==null){
			n_GetUpdateVersionDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetUpdateVersionData);//挺用仿法 下面F_GetUpdateVersionData註冊到n_GetUpdateVersionDataReqDelegate
		}
	}

	private void F_InitAppDelegate(){
		if(n_GetUpdateVersionDataAppDelegate == null){
			n_GetUpdateVersionDataAppDelegate = new CustomDelegate.AppDelegate(F_GetUpdateVersionDataFinishFunction);
		}
		
		if(n_GetDataBaseAppDelegate == null){
			n_GetDataBaseAppDelegate = new CustomDelegate.AppDelegate(F_GetDataBaseDataFinishFunction);
		}

		if(n_GetImageResouresAppDelegate == null){
			n_GetImageResouresAppDelegate = new CustomDelegate.AppDelegate(F_GetDownLoadImageResouresFinishFunction);
		}

		if(n_GetADResourcesAppDelegate == null){
			n_GetADResourcesAppDelegate = new CustomDelegate.AppDelegate(F_GetDownLoadADResourcesFinishFunction);//自定下載完畢function
		}
	}

	private void F_InitProgressDelegate(){
		if(n_AppUpdateProgressDelegate ==null){
			// Progress reports go to F_SetProgressBar on the CheckResouresLocal of this same
			// GameObject.
			n_AppUpdateProgressDelegate = new CustomDelegate.ProgressDelegate(GetComponent<CheckResouresLocal>().F_SetProgressBar);
		}
	}

	public void F_SendUpdateVersionDataRequest(CustomDelegate.AppStepDelegate nAppStepDelegate = null){

		// F_GetUpdateVersionData parses the response and then calls the app delegate, which sets
		// the version flag.
		n_NetManager.F_SendHttpRequestAsync2(n_NetManager.F_GetVerURL(), n_GetUpdateVersionDataReqDelegate, n_GetUpdateVersionDataAppDelegate, false);
		n_GetUpdateVersionDataAppStepDelegate = nAppStepDelegate;
	}
	
	public void F_SendGetDataBaseDataRequest(CustomDelegate.AppStepDelegate nAppStepDelegate = null){
		
		// The database share of the total, for example 30 of 120 gives 0.25. The string round trip
		// rounds it to two decimals, and a 0 result becomes 0.01 so the stage still gets a share.
		float nFileSizePercent = n_DataBaseFileSize / n_DownLoadAllFileSize;
		nFileSizePercent = float.Parse(nFileSizePercent.ToString("0.00"));
		if(nFileSizePercent == 0){
			nFileSizePercent = 0.01f;
		}

		if (debug) {
			Debug.LogWarning("nFileSizePercent = " + nFileSizePercent);
		}
		GetComponent<CheckResouresLocal>().F_SetBaseProgressValue(GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue(),nFileSizePercent);
		// The expected size is passed along with the local file name AssetsGame.zip.
		n_NetManager.F_HttpDownLoad2(n_FTPURL + "/DataBase/AssetsGame.zip","AssetsGame.zip",n_GetDataBaseAppDelegate,n_AppUpdateProgressDelegate, false, n_DataBaseFileSize);
		Debug.Log("FTPURL6669999_______________ " + n_FTPURL);
		n_GetDataBaseAppStepDelegate = nAppStepDelegate;
	}

	//FTP讀取檔案 下載圖片
	//current Progress = 目前進度
	//nFileSizePercent = 此文件佔的比例
	public void F_SendGetImageResourcesRequest(CustomDelegate.AppStepDelegate nAppStepDelegate = null){
		// The index is reset so that repeated update runs start again from the first image zip.
		n_DownLoadImageResouresIndex = 0;
		F_DownLoadImageResoures(0); //默認0
		n_GetImageResouresAppStepDelegate = nAppStepDelegate;
	}

	private void F_DownLoadImageResoures(int nIndex = 0){
		float nFileSizePercent = 0;
		// This image's share of the total, for example 40 of 200 gives 0.2; a missing key leaves
		// the share at 0.
		if(n_ImageResouresSizeDic.ContainsKey(nIndex)){
			nFileSizePercent = n_ImageResouresSizeDic[nIndex] / n_DownLoadAllFileSize;
			nFileSizePercent = float.Parse(nFileSizePercent.ToString("0.00"));
		}
		// The check uses the field rather than nIndex; the two match because every caller passes
		// the field's value.
		if(n_DownLoadImageResouresIndex < n_ImageResouresSizeDic.Count){
			
			// On the last image, the zip keeps its own share if an ad download follows. Otherwise
			// it gets all remaining progress, for example 1 - 0.83 = 0.17, so the bar ends full.
			if(n_DownLoadImageResouresIndex == n_ImageResouresSizeDic.Count - 1){
				
				if(GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus()){
					GetComponent<CheckResouresLocal>().F_SetBaseProgressValue(GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue(),nFileSizePercent);
				}else{
					GetComponent<CheckResouresLocal>().F_SetBaseProgressValue(GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue(),1 - GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue());
				}
				
			}else{
				GetComponent<CheckResouresLocal>().F_SetBaseProgressValue(GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue(),nFileSizePercent);
			}
			// The file name is nIndex + 1 + the local image version. With local version 3, index 0
			// fetches 4.zip and index 1 fetches 5.zip.
			n_NetManager.F_HttpDownLoad2(n_FTPURL + "/ImageResources/" + (nIndex + 1 + float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.LocalImageVersion))).ToString() + ".zip" , (nIndex + 1 + float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.LocalImageVersion))).ToString() + ".zip",n_GetImageResouresAppDelegate,n_AppUpdateProgressDelegate, false, n_ImageResouresSizeDic[nIndex]);
			
		}else{//讀的圖片結束後 開始讀廣告
			// Index past the last entry: this marks the image stage as finished, and Update then
			// moves to the ad step.
			F_GetImageResouresFinishFunction();
		}
		// The increment runs in both branches, so after the finish branch the index is greater
		// than Count.
		n_DownLoadImageResouresIndex++;

	}


	public void F_SendGetADResourcesRequest(CustomDelegate.AppStepDelegate nAppStepDelegate = null){
		
		//現在下載真人廣告
		GetComponent<CheckResouresLocal>().F_SetBaseProgressValue(GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue(),1 - GetComponent<CheckResouresLocal>().F_GetCurrentProgressValue());
		// The ad zip is the last stage, so it gets all remaining progress. Its local name keeps
		// the /AD/ prefix.
		n_NetManager.F_HttpDownLoad2(n_FTPURL + "/AD/ADImage.zip","/AD/ADImage.zip",n_GetADResourcesAppDelegate,n_AppUpdateProgressDelegate, true, n_ADResourcesFileSize);
		n_GetADImageResourcesAppStepDelegate = nAppStepDelegate;
	}


	//得到版本資訊 之後 決定要不要更新 以及得到FTP位置，寫成函數Invoke
	private void F_GetUpdateVersionData(string nXML = "",CustomDelegate.AppDelegate nAppDelegate = null){
		if(debug){
			Debug.LogWarning("Get VersionData From Server nXML = " + nXML);
		}

		// Parsing runs before nAppDelegate, so the flag is set only after n_VersionData has been
		// overwritten.
		F_ParserXML(nXML,"/data/Ver",0);
		
		if(nAppDelegate !=null){
			nAppDelegate();//函數指標放在這 或是寫在外面i 放外面主cpu可能還沒data置換完就執行
		}
	}

	//下載數據庫資料
	private void F_GetDataBaseData(string nXML = "",CustomDelegate.AppDelegate nAppDelegate = null){
		// The XML text is ignored; this only forwards completion to the delegate.
		if(nAppDelegate !=null){
			nAppDelegate();
		}
	}

	//下載圖片資料
	private void F_GetImageResources(string nXML = "",CustomDelegate.AppDelegate nAppDelegate = null){
		if(nAppDelegate !=null){
			nAppDelegate();
		}
	}

	/*得到data xml時 的處理過程*/
	private void F_ParserXML(string XML,string TagPath,int nRequestType = 0){
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		// A null resolver stops XmlDocument from fetching external DTDs or entities while loading.
		doc.XmlResolver = null;
		doc.LoadXml(XML);
		System.Xml.XmlNodeList xmlNodeList = doc.SelectNodes(TagPath);
		// Every matching Ver node overwrites n_VersionData, so the last node wins.
		if(xmlNodeList!=null && xmlNodeList.Count >0){
			foreach(System.Xml.XmlNode xmlNode in xmlNodeList){
				switch(nRequestType){
					case 0://取得版本資訊以及FTP位置
					
						n_VersionData.n_DataBaseVersion = xmlNode.Attributes["DataBaseVer"].Value;
						n_VersionData.n_ImageVersion = xmlNode.Attributes["ImageResourceVer"].Value;
						n_VersionData.n_ADVersion = xmlNode.Attributes["ADVer"].Value;
						n_VersionData.n_AppVersion = xmlNode.Attributes["AppVersion"].Value;		
					// NeedUpdateApp is optional and defaults to 0.
					if(xmlNode.Attributes["NeedUpdateApp"]!=null){

						n_VersionData.n_NeedUpdateApp = int.Parse(xmlNode.Attributes["NeedUpdateApp"].Value);

					}else{

						n_VersionData.n_NeedUpdateApp = 0;

					}
					// When ImageAllSize is present, per-image sizes are read from ImageSize1 up to
					// ImageSizeN, where N is ImageResourceVer. For example, version 3 fills list
					// indexes 0 to 2.
					if(xmlNode.Attributes["ImageAllSize"]!=null){
						n_VersionData.n_ImageSize = new List<int> ();
						 
						for(int i = 1 ; i < int.Parse(n_VersionData.n_ImageVersion)+1 ; i++){//從第1張開始 +1
							n_VersionData.n_ImageSize.Add(int.Parse(xmlNode.Attributes["ImageSize" + i.ToString()].Value));							
						}

						n_VersionData.n_ImageAllSize = float.Parse(xmlNode.Attributes["ImageAllSize"].Value);	
						n_VersionData.n_ADSize = float.Parse(xmlNode.Attributes["ADSize"].Value);	
						n_VersionData.n_DataBaseSize = float.Parse(xmlNode.Attributes["DataBaseSize"].Value);	
					}else{
						// Zero sizes make F_GetDownLoadFileSize ask the FTP server for each file
						// size instead.
						n_VersionData.n_ImageAllSize = 0;
						n_VersionData.n_ADSize = 0;	
						n_VersionData.n_DataBaseSize = 0;	
					}
						// Base for every download URL: the FTP value, a slash, then FTPPath.
						n_FTPURL = xmlNode.Attributes["FTP"].Value + "/" + xmlNode.Attributes["FTPPath"].Value;
						break;
					case 1:
					
						break;
				}
	
			}
		}
	}
	
	
	//callback -->  next callback ~~~~~~~~設置某階段的finish status == true///////////////////////
	private void F_GetUpdateVersionDataFinishFunction(){
		n_GetVersionDataFinishStatus = true;
	}
	
	private void F_GetDataBaseDataFinishFunction(){
		n_GetDataBaseDataFinishStatus = true;
	}
	
	private void F_GetImageResouresFinishFunction(){
		n_GetImageResouresFinishStatus = true;
	}
	
	private void F_GetDownLoadImageResouresFinishFunction(){
		n_DownLoadImageResouresFinishStatus = true;
	}
	
	private void F_GetDownLoadADResourcesFinishFunction(){
		n_DownLoadADResourcesFinishStatus = true;
	}
	
	/// <summary>
	/// Requires parsed version data and the update checks in CheckResouresLocal, since it decides
	/// which stages to count from them.
	/// </summary>
	public void F_GetAllFileSize(){
		n_DownLoadAllFileSize = F_GetDownLoadFileSize();
		if (debug) {
			Debug.LogWarning("全部文件的大小" + n_DownLoadAllFileSize);		
		}
	}

	private float F_GetDownLoadFileSize(){
		// Clearing first stops Add from throwing on duplicate keys when the sizes are recomputed.
		n_ImageResouresSizeDic.Clear();
		float tmpSize = 0;

		if(GetComponent<CheckResouresLocal>().F_CheckUpdateDataBaseStatus()){			
			if(n_VersionData.n_DataBaseSize > 0){
				tmpSize += n_VersionData.n_DataBaseSize;				
			}else{
				tmpSize += GetComponent<CommonFunction>().F_CheckFTPFileSize(n_FTPURL + "/DataBase/AssetsGame.zip");
			}				
			// tmpSize is still only the database size here, because it starts at 0.
			n_DataBaseFileSize = tmpSize ;
		}		
		
		if(GetComponent<CheckResouresLocal>().F_CheckUpdateImageStatus()){			
			// Number of image zips to fetch, for example new version 5 minus local version 3 gives
			// 2.
			float leftImageSize = float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.NewImageVersion)) - float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.LocalImageVersion));			
			if(n_VersionData.n_ImageAllSize > 0){
				for(int i = 0 ; i < leftImageSize ; i++){
					
					// The list index is offset by the local version. With local version 3, i = 0
					// reads n_ImageSize[3], which holds ImageSize4 and matches file 4.zip.
					float filesize = n_VersionData.n_ImageSize [ i + (int)float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.LocalImageVersion))];
					tmpSize += filesize;
					n_ImageResouresSizeDic.Add(i,filesize);
				}
			}else{		
				for(int i = 0 ; i < leftImageSize; i++){					
					// Fallback that asks the FTP server for each zip's size, using the same naming
					// as the download.
					float tmpFileSize = GetComponent<CommonFunction>().F_CheckFTPFileSize(n_FTPURL + "/ImageResources/" + (i + 1 + float.Parse(GetComponent<CheckResouresLocal>().F_GetVersionInfo(CheckResouresLocal.VersionType.LocalImageVersion))).ToString() + ".zip");
					tmpSize += tmpFileSize;				
					n_ImageResouresSizeDic.Add(i,tmpFileSize);
				}	
			}
		}
		
		//Real人廣告比例
		if(GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus()){
			if(n_VersionData.n_ADSize > 0){
				n_ADResourcesFileSize = n_VersionData.n_ADSize;
			}else{
				n_ADResourcesFileSize = GetComponent<CommonFunction>().F_CheckFTPFileSize(n_FTPURL + "/AD/ADImage.zip");			
			}
			tmpSize += n_ADResourcesFileSize ;		
		}
		
		return tmpSize;
	}

	/// <summary>
	/// Empty until version data has been parsed.
	/// </summary>
	public string F_GetFTPURL(){
		return n_FTPURL;
	}
}
