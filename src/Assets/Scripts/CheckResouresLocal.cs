/*
 * Tracks local and server resource versions and drives a download progress bar. F_InitData finds
 * the DBManager by tag, makes sure a version table exists (seeding it with "0" strings), and loads
 * the local versions; the app version is "1.0" unless the device is an iPhone. F_SetUpdateNetData
 * compares the local versions with server data, sets the update flags that the F_Check getters
 * return, and keeps the server data so F_SaveLocalData can write it back. During downloads,
 * callers set a base and span with F_SetBaseProgressValue and report bytes with F_SetProgressBar,
 * and Update pushes the computed value to the sprite and label each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CheckResouresLocal : MonoBehaviour {	
	/// <summary>
	/// Set in F_InitScript and used for every SQL call, so F_InitData must run before any other
	/// method that touches the database.
	/// </summary>
	DBManager n_DBManager = null;
	
	//版本資訊
	ResouresVersionType n_VersionData;				//本機資料	

	ResouresVersionType n_NewVersionData;			//net版本資訊

	//更新狀態
	private bool n_UpdateDataBaseStatus = false;
	private bool n_UpdateImageStatus = false;
	private bool n_UpdateADStatus = false;
	private bool n_UpdateAppStatus = false;
	/// <summary>
	/// 0 means no app update, 1 means a newer app exists, and 2 means the server marked that update
	/// as forced; the flags above are only ever set to true in this class.
	/// </summary>
	private int n_UpdateAppStatusType = 0;

	bool debug = false;

	//進度條
	float n_BaseProgress = 0;
	float n_CurrentProgress = 0;
	float n_ProgressLimitValue = 0;
	/// <summary>
	/// Sum of every limit passed to F_SetBaseProgressValue; Update stops refreshing once the
	/// current progress reaches it.
	/// </summary>
	float n_ProgressMaxLimitValue = 0;
	bool n_UpdateProgressStatus = false;

	public UIFilledSprite n_ProgressBGSprite;
	public UILabel n_UpdateProgressLable;
	public UILabel n_UpdateTipsLable;

	private float lastProgress;

	//版本資料
	public struct ResouresVersionType{
		public string n_DataBaseVersion;			//數據庫
		public string n_ImageVersion;				//背景圖
		public string n_ADVersion;					//廣告版本
		public string n_AppVersion;					//App版本
		
		public float n_ADSize;						//廣告檔案大小
		public float n_DataBaseSize;				//數據庫檔案大小
		public float n_ImageAllSize;				//背景圖總檔案 大小
		public List<int> n_ImageSize;				//背景圖個別檔案大小
		public int n_NeedUpdateApp;					//是否強制更新
	}

	public ResouresVersionType GetVersionData(){
		return n_VersionData;
	}
	
	public ResouresVersionType GetNewVersionData(){
		return n_NewVersionData;
	}

	public enum VersionType{
		Null = 0,
		LocalDataBaseVersion = 1,
		NewDataBaseVersion = 2,
		LocalImageVersion = 3,
		NewImageVersion = 4,
		LocalADVersion = 5,
		NewADVersion = 6,
	}

	public void F_InitData(){
		if(debug){
			Debug.LogWarning("检查本地资源更新");
		}		
		F_InitScript();		
		F_CreateTable();
		F_ReadLocalData();	
		
		n_UpdateTipsLable.enabled = false;		
		n_UpdateProgressLable.enabled = false;
		
		lastProgress =0.0f;
	}

	
	private void F_InitScript(){
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();				
	}

	private void F_CreateTable(){	
		// The table is created and seeded only when it is missing; the "0" seeds parse as 0 in
		// F_SetUpdateNetData, so any higher server version marks that resource for update.
		if(!n_DBManager.m_SQLBaseHandle.isTableExistForVersions("ResouresVersionDB")){
			if(debug){
				Debug.LogWarning("本地无ResouresVersionDB，初始化表");
			}
			string line = "CREATE TABLE ResouresVersionDB (DataBaseVersion text, ImageVersion text, ADVersion text)";			
			n_DBManager.m_SQLBaseHandle.ExecuteQueryForVersions (line);
			n_DBManager.m_SQLBaseHandle.ExecuteQueryForVersions ( InsertDataQuery("ResouresVersionDB", new string[]{"0", "0", "0"}) );	
		}				
	}

	private void F_ReadLocalData(){
		//DataBaseVersion 本機資料庫版本
		//ImageVersion 本機背景圖版本
		//ADVersion 本機廣告版本
		Mono.Data.Sqlite.SqliteDataReader reader = n_DBManager.m_SQLBaseHandle.ExecuteQueryForVersions("select * from ResouresVersionDB");
		// Each row overwrites the fields, so the last row wins; the seeded table holds a single
		// row.
		while(reader.Read()){			
			n_VersionData.n_DataBaseVersion = reader.GetString(reader.GetOrdinal("DataBaseVersion"));
			n_VersionData.n_ImageVersion = reader.GetString(reader.GetOrdinal("ImageVersion"));
			n_VersionData.n_ADVersion = reader.GetString(reader.GetOrdinal("ADVersion"));
		}
		if(debug){
			Debug.LogWarning("本地数据版本=" + n_VersionData.n_DataBaseVersion);
		}
		if(debug){
			Debug.LogWarning("本地图片版本=" + n_VersionData.n_ImageVersion);
		}
		
		// The default app version stays in place on every platform except iPhone.
		n_VersionData.n_AppVersion = "1.0";
	
		reader.Close();	
		
		//ios 獲取版本
		if (Application.platform == RuntimePlatform.IPhonePlayer){			
			Debug.Log("n_DBManager.m_DeviceFun.F_CheckAppVersion()____:" + n_DBManager.m_DeviceFun.F_CheckAppVersion());
			n_VersionData.n_AppVersion = n_DBManager.m_DeviceFun.F_CheckAppVersion();
		}
		
	}
	
	public void F_SaveLocalData(){		
		// No WHERE clause, so every row is updated, which fits the single-row table; quotes are
		// doubled by EscapeSqlValue, and a null version becomes empty text in the query.
		string line = "UPDATE ResouresVersionDB SET DataBaseVersion= '" + EscapeSqlValue(n_NewVersionData.n_DataBaseVersion) 
			+ "',ImageVersion='" + EscapeSqlValue(n_NewVersionData.n_ImageVersion)
			+ "',ADVersion='" + EscapeSqlValue(n_NewVersionData.n_ADVersion) + "'";
			

		
		Mono.Data.Sqlite.SqliteDataReader reader = n_DBManager.m_SQLBaseHandle.ExecuteQueryForVersions (line);
		reader.Close();
	}

	//設置要更新的檔案
	public void F_SetUpdateNetData(ResouresVersionType nData){		
		// Resource versions compare as floats, so "1.10" parses as 1.1 and is older than "1.9";
		// app versions below are compared part by part instead.
		if(float.Parse(n_VersionData.n_DataBaseVersion) < float.Parse(nData.n_DataBaseVersion)){
			n_UpdateDataBaseStatus = true;
		}
		if(float.Parse(n_VersionData.n_ImageVersion) < float.Parse(nData.n_ImageVersion)){
			n_UpdateImageStatus = true;
		}
		Debug.Log("n_VersionData.n_AppVersion___:" + n_VersionData.n_AppVersion + "_nData.n_AppVersion_:" + nData.n_AppVersion);
		// With CompareAppVersion, local "1.9" against server "1.10" compares 9 with 10 and returns
		// -1, so the app update is flagged.
		if(CompareAppVersion(n_VersionData.n_AppVersion, nData.n_AppVersion) < 0){
			n_UpdateAppStatus = true;
			n_UpdateAppStatusType = 1;
			if(nData.n_NeedUpdateApp ==1){
				n_UpdateAppStatusType = 2;//強制更新
			}

		}
		
		if(float.Parse(n_VersionData.n_ADVersion) < float.Parse(nData.n_ADVersion)){
			n_UpdateADStatus = true;
		}

		if (debug) {
			Debug.Log("n_UpdateDataBaseStatus = " + n_UpdateDataBaseStatus + " n_UpdateImageStatus = " + n_UpdateImageStatus + " n_UpdateAppStatus = " + n_UpdateAppStatus + " n_UpdateADStatus = " + n_UpdateADStatus);
		}
		// Stored after the comparisons so that F_SaveLocalData and F_GetVersionInfo use the server
		// versions.
		n_NewVersionData = nData;
	}
	
	public bool F_CheckUpdateDataBaseStatus(){
		return n_UpdateDataBaseStatus;
	}
	public bool F_CheckUpdateImageStatus(){
		return n_UpdateImageStatus;
	}
	public bool F_CheckUpdateADStatus(){
		return n_UpdateADStatus;
	}
	public bool F_CheckUpdateAppStatus(){
		return n_UpdateAppStatus;
	}
	public int F_CheckUpdateAppStatusType(){
		return n_UpdateAppStatusType;
	}

	public string F_GetVersionInfo(VersionType nType){
		// Returned unchanged for VersionType.Null.
		string nStr = "1.0";
		switch(nType){
			case VersionType.LocalDataBaseVersion:
				nStr = n_VersionData.n_DataBaseVersion;
				break;
			case VersionType.LocalImageVersion:
				nStr = n_VersionData.n_ImageVersion;
				break;
			case VersionType.LocalADVersion:
				nStr = n_VersionData.n_ADVersion;
				break;
			case VersionType.NewDataBaseVersion:
				nStr = n_NewVersionData.n_DataBaseVersion;
				break;
			case VersionType.NewImageVersion:
				nStr = n_NewVersionData.n_ImageVersion;
				break;
			case VersionType.NewADVersion:
				nStr = n_NewVersionData.n_ADVersion;
				break;			
		}
		return nStr;
	}

	//設置背景進度數值 更新進度條(要記住當前進度)
	public void F_SetBaseProgressValue(float nValue = 0,float nLimitValue = 0){
		n_BaseProgress = nValue;
		n_ProgressLimitValue = nLimitValue;
		// The maximum accumulates across calls instead of being replaced, so each download stage
		// extends the point at which Update stops.
		n_ProgressMaxLimitValue +=n_ProgressLimitValue;
		n_UpdateProgressStatus = true;
	}

	//設置進度條值	
	public void F_SetProgressBar(float nByte = 0,float nFileSize = 10){
		
		//nByte fileSize 兩個相除得到 文件下載長度比   x 0初始進度 最大值  這樣就是 文件下載進度
		float nProgress = nByte / nFileSize;
		if(nProgress > 1){
			nProgress = 1;
		}
		// With base 0.4, limit 0.3 and 512 of 1024 bytes, the ratio is 0.5 and the result is 0.55.
		// The clamp keeps the result within base plus limit. A zero file size with bytes read
		// gives Infinity, which is clamped to 1; 0 of 0 gives NaN, which F_SetProgressValue
		// ignores.
		n_CurrentProgress = n_ProgressLimitValue * nProgress + n_BaseProgress;
		if(debug){
			Debug.LogWarning(" Byte = " + nByte + ", n_ProgressLimitValue = " + n_ProgressLimitValue + ", Progress = " + nProgress + ", CurrentProgress = " + n_CurrentProgress + ", n_BaseProgress = " + n_BaseProgress);
		}
	}
	
	private void F_SetProgressValue(float nValue = 0){
		if (float.IsNaN(nValue)) {
			return;
		}
		n_ProgressBGSprite.fillAmount = nValue;
		// Keeps the first five characters of the current label text as a prefix and appends the
		// percentage, so 0.55 shows as "55.00%".
		n_UpdateProgressLable.text = n_UpdateProgressLable.text.Substring(0,5)+ (nValue * 100).ToString("0.00") + "%";	
		n_UpdateProgressLable.enabled = true;
	}
	
	public float F_GetCurrentProgressValue(){
		return n_CurrentProgress;
	}

	public void F_SetProgressValue2(float nValue = 0){
		F_SetProgressValue(nValue);
	}

	void Update(){
		if(n_UpdateProgressStatus){		
			F_SetProgressValue(n_CurrentProgress);		
			// Refreshing stops once current progress reaches the accumulated limit; a later
			// F_SetBaseProgressValue call turns it back on.
			if(n_ProgressMaxLimitValue <= n_CurrentProgress){
				n_UpdateProgressStatus = false;
			}
		}
	}
	
	
	public void F_SetTipsLabel(string _str){
		n_UpdateTipsLable.enabled = true;
		// The tips label and the progress label are shown one at a time; F_SetTipsLableShowStatus
		// switches them back.
		n_UpdateProgressLable.enabled = false;
		n_UpdateTipsLable.text = _str;
	}
	
	public void F_SetTipsLableShowStatus(){
		n_UpdateTipsLable.enabled = false;
		n_UpdateProgressLable.enabled = true;
	}
		
	string InsertDataQuery(string TableName, string[] items) {
		// Each value is wrapped in single quotes as given; here it is only called with "0"
		// literals.
		string myquery = "INSERT INTO " + TableName + " VALUES ('" + items[0] + "'";
		for (int i = 1; i < items.Length; i++) {
			myquery = myquery + ", '" + items[i] + "'";
		}
		myquery = myquery + ")";
		return myquery;
	}

	string EscapeSqlValue(string nValue){
		if(nValue == null){
			return nValue;
		}
		return nValue.Replace("'", "''");
	}

	private int CompareAppVersion(string nLocal, string nNet){
		string[] nLocalParts = nLocal.Split('.');
		string[] nNetParts = nNet.Split('.');
		int nCount = Math.Max(nLocalParts.Length, nNetParts.Length);
		for(int i = 0; i < nCount; i++){
			// A missing part counts as 0, so "1.0" equals "1.0.0". The first part that differs
			// decides the result: -1 means the local version is older and 1 means it is newer.
			int nLocalValue = i < nLocalParts.Length ? int.Parse(nLocalParts[i].Trim()) : 0;
			int nNetValue = i < nNetParts.Length ? int.Parse(nNetParts[i].Trim()) : 0;
			if(nLocalValue != nNetValue){
				return nLocalValue < nNetValue ? -1 : 1;
			}
		}
		return 0;
	}
}
