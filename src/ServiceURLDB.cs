/*
 * Caches a list of named service URLs in a local SQLite table and in memory. The constructor finds
 * the DB and net managers by tag, creates the ServiceURLDB table if it is missing, and loads its
 * rows. F_GetServiceURLDataFromServer fetches a fresh list, replaces the table contents when the
 * server sent entries, and then reloads. Readers get name and URL pairs through
 * F_GetServiceURLData, ordered by the numeric ServiceNum.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using Mono.Data.Sqlite;

public class ServiceURLDB{
	DBManager					n_DBManager;
	/// <summary>
	/// Rows held as two-item ArrayLists of name and URL; each load replaces the list with a new
	/// one, so a reference taken earlier keeps the old rows.
	/// </summary>
	ArrayList					n_ServiceDataArr;
	NetManager					n_NetManager;

	public ServiceURLDB(){
		// Both tagged objects must already exist in the scene, since a failed tag lookup leaves
		// nothing to call GetComponent on.
		n_DBManager		= GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_NetManager	= GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();

		CreateTable();

		GetServiceDataInSQL();
	}

	//	创建SQl表格
	bool CreateTable(){
		if(!n_DBManager.m_SQLBaseHandle.isTableExist("ServiceURLDB")){
			// ServiceNum is stored as text and only cast to an integer when sorting.
			string query = "CREATE TABLE ServiceURLDB (ServiceName text, ServiceURL text, ServiceNum text)" ;
			n_DBManager.m_SQLBaseHandle.ExecuteQuery(query);
			return true;
		}

		return false;
	}

	#region SQL	=======================================================================================================================
	void GetServiceDataInSQL(){
		n_ServiceDataArr = new ArrayList();

		string query = GetDataInSQL ("ServiceURLDB");
		SqliteDataReader  reader = n_DBManager.m_SQLBaseHandle.ExecuteQuery(query);
		
		while(reader.Read()){
			ArrayList item = new ArrayList();
			// ServiceNum is not read back; the row order alone carries it.
			item.Add(reader.GetString(reader.GetOrdinal("ServiceName")));
			item.Add(reader.GetString(reader.GetOrdinal("ServiceURL")));
			
			n_ServiceDataArr.Add(item);
		}
		
		reader.Close();
	}
	#endregion	============================================================================================================================
	//	从服务器获取数据，并且保存进SQL
	public void F_GetServiceURLDataFromServer(){
		// The reply comes back as a string and is parsed at once.
		string xml = n_NetManager.F_SendLoginRequest("method=show");

		ArrayList list =F_ParserXML(xml, "/Data/ServiceURL");
		// Stored rows are dropped only when the reply has at least one ServiceURL node, so an
		// empty reply keeps the cached list.
		if(list.Count > 0){
			F_ClearAllData();

			for(int i=0;i<list.Count;i++){
				ArrayList item =(ArrayList)list[i];
				// ServiceNum is the node's position: nodes a, b and c get 0, 1 and 2, which later
				// sets the sort order.
				string[] itemData = new string[]{item[0].ToString(), item[1].ToString(), i.ToString()};
				F_SetServiceURLData(itemData);
			}
		}

		GetServiceDataInSQL();
	}

	//解析XML
	//eq:	Data/NAME/ID
	private ArrayList F_ParserXML(string XML, string TagPath)
	{
		ArrayList listItem = new ArrayList();

		XmlDocument xmlDoc = new XmlDocument();        
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(XML);   
		
		XmlNodeList personList = xmlDoc.SelectNodes(TagPath);

		foreach (XmlNode personItem in personList)
		{   	
			ArrayList item = new ArrayList();

			// nameid falls back to the string 1 when absent, but url must be present.
			if(personItem.Attributes["nameid"] != null){
				item.Add(personItem.Attributes["nameid"].Value);
			}else{
				item.Add("1");
			}
			
			item.Add(personItem.Attributes["url"].Value);

			listItem.Add(item);
		}

		return listItem;
	}



	#region SQL Operation	=======================================================================================================================
	public void F_ClearAllData(){
		string query = DeleteDataQuery("ServiceURLDB");
		SqliteDataReader reader = n_DBManager.m_SQLBaseHandle.ExecuteQuery(query);
		reader.Close();
	}

	public void F_SetServiceURLData(string[] Data){
		string query = InsertDataQuery ("ServiceURLDB", Data);
		SqliteDataReader reader =n_DBManager.m_SQLBaseHandle.ExecuteQuery(query);
		reader.Close();
	}

	/// <summary>
	/// 按ServiceNum增序返回ServerURL数据
	/// </summary>
	/// <returns>
	/// ServiceName:	返回的名字			ServiceURL:		URL
	/// </returns>
	public ArrayList	F_GetServiceURLData(){
		return n_ServiceDataArr;
	}
	#endregion	============================================================================================================================



	#region 语句处理	=======================================================================================================================
	//	获取表中数据	按服务器编号升序
	string GetDataInSQL(string TableName){
		// The cast makes the sort numeric: as text 10 sorts before 9, as an integer after it.
		string query = "Select * From " + TableName + " ORDER BY CAST(ServiceNum AS INTEGER)" ;
		return query;
	}
	
	//	添加数据
	string InsertDataQuery(string TableName, string[] items) {
		// Each value is single-quoted with inner quotes doubled, so B's is written as 'B''s'.
		string insert = "INSERT INTO " + TableName +" VALUES ('" + EscapeValue(items[0]) +"'";
		
		for(int i=1; i<items.Length;i++){
			insert += ", '"+ EscapeValue(items[i]) +"'";
		}
		
		insert += ")";
		
		return insert;  
	}

	//	转义单引号
	string EscapeValue(string value) {
		if(value == null){
			// A null is passed through, and concatenating it adds nothing, so that column gets an
			// empty string.
			return value;
		}
		return value.Replace("'", "''");
	}
	
	//	删除全部数据
	string DeleteDataQuery(string TableName) {
		string delete = "DELETE FROM " + TableName;
		return delete;  
	}
	#endregion	===========================================================================================================================
}
