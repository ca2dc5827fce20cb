/*
 * Holds localized strings by numeric id. The SQLite table strDB stores the Chinese and English
 * text for each id, and F_LoadConfig copies only the column for the current language into a
 * dictionary. Refreshing follows three steps: F_UpdataFromServer empties the table and the cache
 * and sends the request, F_RecvServerConfig inserts the body/text nodes, and F_LoadConfig fills
 * memory again. F_SetGameLanager switches language by clearing the cache and reloading it from the
 * table.
 */
#region namespaces
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine;
#endregion

public class LanguageStrConfigDB : ConfigDBBase
{
	public enum EM_LANAGER
	{
		CN = 0,
		EN
	};

	#region LanCn  DB  Structure
	/// <summary>
	/// Maps strid to text in the language that was current at the last load.
	/// </summary>
	private Dictionary<int, string> m_strManage = new Dictionary<int, string>();
	/// <summary>
	/// Starts as CN, the enum's zero value, so calling F_SetGameLanager(CN) before any other change
	/// does not reload.
	/// </summary>
	private EM_LANAGER gameLanager;	
	#endregion

    public LanguageStrConfigDB()
	{ 
    }

    //重置表数据
    public override void RestConfig()
    {
        m_strManage.Clear();
    }

	//是否存在配置表
    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("strDB");
    }

    //建立数据库表
    public override void F_CreateSqlTable()
    {
        //配置文件
        string sqlCreateQuery = "CREATE TABLE strDB (strid int, cn text, en text)";
        m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sqlCreateQuery);
    }

    //加载数据库表
    public override void F_LoadConfig()
    {      
		string coonditions = string.Empty;
		// Aliasing either column to langueStr lets the read loop below stay the same for both
		// languages.
		switch(gameLanager)
		{
		case EM_LANAGER.CN: 
			coonditions = "select strid, cn as 'langueStr' from strDB";						
			break;
		
		case EM_LANAGER.EN: 
			coonditions = "select strid, en as 'langueStr' from strDB";						
			break;
		}
		
		//通过SQL查询数据
		SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(coonditions);
		while (reader.Read())
		{
			int tempSql = reader.GetInt32(reader.GetOrdinal("strid"));
			// When an id repeats, the first row read is kept.
			if (!m_strManage.ContainsKey(tempSql))
			{
				string str_temp = reader.GetString(reader.GetOrdinal("langueStr"));
				m_strManage.Add(tempSql, str_temp);
			}
		}

		reader.Close();
    }

    //服务器信息更新
    public override string F_UpdataFromServer()
    { 
        if (F_isExitConfigTable())
        {
            //删除原来的数据 
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("strDB"));
            m_strManage.Clear();
        }
        return m_NetMgr.F_SendResourcesRequest("TEXT_RESOURCE_CONFIG_TABLE");
    }

    //服务器信息更新
    public override void F_RecvServerConfig(string xml)
    {
        XmlDocument xmldoc = new XmlDocument(); xmldoc.LoadXml(xml); //原文件路径	
        XmlNodeList text_list = xmldoc.SelectNodes("body/text");
		if (text_list != null)
        {
            int nId = 0;
            string CN_Str, EN_Str; CN_Str = EN_Str = string.Empty;
            string my_sqlquery_s = string.Empty;

            foreach (XmlNode x_node in text_list)
            {
                //解析字串数据
                nId   = int.Parse(x_node.Attributes["number"].Value);
                // This is checked against the cache, which this method does not fill, so after
                // F_UpdataFromServer has cleared it every node is inserted.
                if (!m_strManage.ContainsKey(nId ))
                {                
                    CN_Str = x_node.Attributes["chinese"].Value;
                    EN_Str = x_node.Attributes["english"].Value;               
                
                    // Single quotes are doubled, which is how SQL writes a quote inside a string
                    // literal, so a text containing an apostrophe stays one value.
                    my_sqlquery_s = "INSERT INTO strDB(strid,cn,en) VALUES (" + nId + ",'" + CN_Str.Replace("'", "''") + "','" + EN_Str.Replace("'", "''") + "');";               
                    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(my_sqlquery_s);
                }
            }
        }
        Debug.Log("字串文件解析读取完成");
    }

    /// <summary>
    /// Returns string.Empty for an id that is not loaded, so callers cannot tell a missing id from
    /// an empty text.
    /// </summary>
    public string F_GetStringById(int strId)
    {
        if (m_strManage.ContainsKey(strId))
        {
            return m_strManage[strId];
        }

        return string.Empty;
    }

	public void F_SetGameLanager(LanguageStrConfigDB.EM_LANAGER Lanager)
	{
		// The reload reads strDB again, so the table must already be filled for the new language
		// to show; if the language is unchanged, nothing is reloaded.
		if (gameLanager != Lanager)
		{
			this.gameLanager = Lanager;
			//重新加载数据库DB
			this.RestConfig();
			this.F_LoadConfig ();
		}
	}

    //清空数据库表
    private string DeleteDataQuery(string TableName)
    {
        // Removes every row but keeps the table, so F_CreateSqlTable does not need to run again.
        string deleteData = "DELETE FROM " + TableName;
        return deleteData;
    }
}
