/*
 * Helper checks used by the update flow: whether a local file or a database table exists, and the
 * size of a file on an FTP server. F_InitData must run first, because the table and FTP checks use
 * the managers it caches.
 */
using UnityEngine;

public class CommonFunction : MonoBehaviour {

	#region 脚本变量
	private DBManager n_DBManager;							//数据库管理
	private NetManager n_NetManager;						//网络管理
	#endregion

	#region 初始化
	//初始化所有需要的数据
	public void F_InitData()
	{
		F_InitScript ();
	}
	
	//初始化脚本变量
	void F_InitScript()
	{
		n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		n_NetManager = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<NetManager> ();
	}
	#endregion

	#region 数据库
	//检查本地是否存在此文件
	public bool F_CheckFileExists(string nFileURL = "")
	{
		bool result = false;
		if (System.IO.File.Exists (nFileURL)) 
		{//---存在
			result = true;
		}
		return result;
	}

	//检查数据库中是否存在此表
	public bool F_CheckDBTableExists(string nTableName = "")
	{
		bool result = false;
		if (n_DBManager.m_SQLBaseHandle.isTableExist (nTableName)) 
		{//存在此表
			result = true;
		}
		return result;
	}
	
	#endregion
	#region FTP
	//检查ftp服务器端的数据库文件大小
	public float F_CheckFTPFileSize(string nFTPFileURL = "")
	{
		// Sends the FTP SIZE command with credentials from NetManager and returns the reported
		// length as a float. GetResponse blocks until the server answers and throws on failure; an
		// empty URL makes the Uri constructor throw.
		float result = 0.0f;
		System.Uri FTPuri = new System.Uri(nFTPFileURL);//获取服务器端该文件的名字
		System.Net.FtpWebRequest sizerequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(FTPuri);
		sizerequest.Method = "SIZE";
		sizerequest.Credentials = new System.Net.NetworkCredential(n_NetManager.F_GetFTPUserName(), n_NetManager.F_GetFTPPassWord());
		System.Net.FtpWebResponse response = sizerequest.GetResponse() as System.Net.FtpWebResponse;
		result = response.ContentLength;
		response.Close();
		return result;
	}
	#endregion
	
}
