/*
 * Static helpers that send a user-action log request and a notify request through NetManager, the
 * latter calling an app delegate back when the server answers with result 1.
 */
using UnityEngine;
using System.Xml;

public class CommonTool {
	public CommonTool(){

	}

	public static void SendLogRequest(int id)
	{
		if(Application.platform == RuntimePlatform.Android && Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}

		// For id 7 this builds user_action?type=send&start_action_type=7&start_times=1.
		string requestStr = "user_action?type=send&start_action_type="+id+"&start_times=1";

		Debug.LogWarning("F_Invoke<SendLogRequest>().Log = "+requestStr);
		
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(requestStr, true);	
	}
	
	public static void SendNotifyRequest(string commonValue, string postValue="", CustomDelegate.AppDelegate nAppDelegate = null)
	{
		CustomDelegate.ReqAsyncDelegate nDelegateNotify=new CustomDelegate.ReqAsyncDelegate(OnNotifyResult);
		
		(Object.FindObjectOfType(typeof(NetManager)) as NetManager).F_SendGameRequestAsync(commonValue+postValue, nDelegateNotify, nAppDelegate, true, 0, true);	
	}
	
	static void OnNotifyResult(string XML, CustomDelegate.AppDelegate nAppDelegate)
	{
		Debug.LogWarning("OnNotifyResult="+XML);
		
		XmlDocument xDoc = new XmlDocument();
		
		xDoc.LoadXml (XML);
		
		string RequestResult = string.Empty;
		
		XmlNodeList NodeList = xDoc.SelectNodes ("Data/result");

		
		// With several Data/result nodes the last one's value wins; with none, RequestResult stays
		// empty and int.Parse throws a FormatException.
		if(NodeList.Count>0)
		{
			foreach(XmlNode child in NodeList)
			{
				RequestResult = child.Attributes["value"].Value;
			}
		}
		
		// nAppDelegate is only invoked for a result of exactly 1.
		if(int.Parse(RequestResult).Equals(1))
		{
			if(nAppDelegate!=null)
			{
				nAppDelegate();
			}	
		}
	}
}
