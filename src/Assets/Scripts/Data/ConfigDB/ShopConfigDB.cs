/*
 * Holds the shop catalogue. It creates and fills the ShopDB SQLite table from server XML, reads
 * that table back into ShopData objects, and sorts them into per-sale-type lists and two lookup
 * dictionaries that callers query. A refresh starts with F_UpdataFromServer, which empties the
 * table and the base-ID dictionary and sends the resource request. The reply goes to
 * F_RecvServerConfig, which parses the StoreData nodes and inserts one row per node. F_LoadConfig
 * clears all cached state through RestConfig and rebuilds it from the table. The getters then read
 * a list by sale type and index, or a dictionary by name ID or base ID.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class ShopConfigDB : ConfigDBBase
{	
	#region MenberVariable
    /// <summary>
    /// Rows whose BelongType is Null are kept out of every sale list by F_LoadConfig, but they
    /// still enter the base-ID dictionary.
    /// </summary>
    public enum BelongType : int
    {
        Null = 0,//無實體
        Item = 1,//物品
        LuckyPoke = 2,//福抽卡
    }

    public enum PriceType : int
    {
        Gold = 1,//金
        Cash = 2,//現金
    }

    /// <summary>
    /// A loaded row whose own sale type is NewLuckyPoke matches no case in F_LoadConfig and lands
    /// in no list. The NewLuckyPoke list is filled instead from Hot and LuckyPoke rows with base ID
    /// 90001 or 90002.
    /// </summary>
    public enum SaleType : int
    {
        Item = 1,
        LuckyPoke = 2,
        Hot = 3,
        IndividualItem_BG = 4,
        IndividualItem_Fight = 5,
        NewLuckyPoke = 6,
    }

    /// <summary>
    /// When parsing XML, this status is read from the "SaleType" attribute, while the sale type
    /// itself comes from the "Type" attribute.
    /// </summary>
    public enum ShopItemStatus : int
    {
        Off = 1,
        Hot = 2,
        Recommend = 3,
    }

    /// <summary>
    /// One shop row. The same instance can sit in a sale list and in both dictionaries at once, so
    /// changing a field through one container is visible through the others.
    /// </summary>
    public class ShopData
    {
        public int m_ShopItemBaseID;
        public int m_ShopItemCount;
        public int m_ShopItemNameID;
        public int m_ShopItemDescriptionID;
        public int m_ShopItemPrice;//買的價格
        public PriceType m_PriceType;//付錢類別
        public BelongType m_BelongType;
        public float m_ShopItemOff;
        public SaleType m_ShopItemSaleType;
        public ShopItemStatus m_ShopItemStatus;
        public string m_ShopIndiviImageName;
        public int m_Star;
        
        public ShopData(ShopData data)
        {
            clone(data);
        }

        public ShopData()
        {
        }

        /// <summary>
        /// Copies every field one by one. Only the image-name string reference is shared, and
        /// strings cannot be changed in place.
        /// </summary>
        public void clone(ShopData data)
        {
            this.m_ShopItemBaseID = data.m_ShopItemBaseID;
            this.m_ShopItemCount = data.m_ShopItemCount;
            this.m_ShopItemNameID = data.m_ShopItemNameID;
            this.m_ShopItemDescriptionID = data.m_ShopItemDescriptionID;
            this.m_ShopItemPrice = data.m_ShopItemPrice;
            this.m_PriceType = data.m_PriceType;
            this.m_BelongType = data.m_BelongType;
            this.m_ShopItemOff = data.m_ShopItemOff;
            this.m_ShopItemSaleType = data.m_ShopItemSaleType;
            this.m_ShopItemStatus = data.m_ShopItemStatus;
            this.m_ShopIndiviImageName = data.m_ShopIndiviImageName;
            this.m_Star = data.m_Star;
        }
    }

    /// <summary>
    /// The per-sale-type lists keep table order. F_LoadConfig rebuilds them, and F_ParserXML also
    /// appends to them while parsing server XML.
    /// </summary>
    ArrayList m_HotDataArr = new ArrayList();
    ArrayList m_ItemDataArr = new ArrayList();
    ArrayList m_LuckyPokeDataArr = new ArrayList();
    ArrayList m_NewLuckyPokeDataArr = new ArrayList();
    ArrayList m_IndividualDataArr = new ArrayList();
    /// <summary>
    /// Keyed by the name ID written as decimal text. It holds only individual-item rows, and the
    /// first row read for a name ID wins.
    /// </summary>
    Dictionary<string, ShopData> m_IndividualDataDic = new Dictionary<string, ShopData>();
    /// <summary>
    /// Keyed by base ID, and the first row read for an ID wins. It covers every loaded row,
    /// whatever its sale or belong type.
    /// </summary>
    Dictionary<int, ShopData> n_ShopDataDic = new Dictionary<int, ShopData>();
    #endregion
	
    public ShopConfigDB()
    {

    }
	
    /// <summary>
    /// F_LoadConfig calls this before refilling, so every list and both dictionaries start empty on
    /// each load.
    /// </summary>
    public override void RestConfig()
    {
	    m_HotDataArr.Clear();
	    m_ItemDataArr.Clear();
	    m_LuckyPokeDataArr.Clear();
	    m_NewLuckyPokeDataArr.Clear();
	    m_IndividualDataArr.Clear();
	    m_IndividualDataDic.Clear();
	    n_ShopDataDic.Clear();
    }

    public override void F_CreateSqlTable()
    {
	    // Star is the only column with a default. F_SetShopData leaves it out of its insert, so
	    // rows that come from the server store 0.
	    string tableQuery = "CREATE TABLE ShopDB (ShopItemBaseID int, ShopItemCount int, ShopItemNameID int, ShopItemDescriptionID int, ShopItemPrice int, PriceType int, BelongType int, ShopItemOff float, ShopItemSaleType int, ShopItemStatus int, ShopIndiviImage text, Star int default 0)";
	    m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tableQuery);
    }
	
    public override bool F_isExitConfigTable()
    {
        return m_DBMgr.m_SQLBaseHandle.isTableExist("ShopDB");
    }

    public override void F_LoadConfig()
    {
        string sql = "select * from ShopDB";
        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(sql);
	    // The cache is cleared after the query has run but before the first row is read, so each
	    // load replaces the cached state rather than adding to it.
	    RestConfig();
	
        while (reader.Read()) 
        {
            ShopData n_ShopData = new ShopData();
            n_ShopData.m_ShopItemBaseID = reader.GetInt32(reader.GetOrdinal("ShopItemBaseID")); ;
            n_ShopData.m_ShopItemCount = reader.GetInt32(reader.GetOrdinal("ShopItemCount")); ;
            n_ShopData.m_ShopItemNameID = reader.GetInt32(reader.GetOrdinal("ShopItemNameID")); ;
            n_ShopData.m_ShopItemDescriptionID = reader.GetInt32(reader.GetOrdinal("ShopItemDescriptionID"));
            n_ShopData.m_ShopItemPrice = reader.GetInt32(reader.GetOrdinal("ShopItemPrice"));
            n_ShopData.m_PriceType = (PriceType)reader.GetInt32(reader.GetOrdinal("PriceType")); ;
            n_ShopData.m_BelongType = (BelongType)reader.GetInt32(reader.GetOrdinal("BelongType"));
            n_ShopData.m_ShopItemOff = reader.GetFloat(reader.GetOrdinal("ShopItemOff"));
            n_ShopData.m_ShopItemSaleType = (SaleType)reader.GetInt32(reader.GetOrdinal("ShopItemSaleType"));
            n_ShopData.m_ShopItemStatus = (ShopItemStatus)reader.GetInt32(reader.GetOrdinal("ShopItemStatus"));
            n_ShopData.m_ShopIndiviImageName = reader.GetString(reader.GetOrdinal("ShopIndiviImage"));
            // Star is read as a 16-bit value and widened to int.
            n_ShopData.m_Star = reader.GetInt16(reader.GetOrdinal("Star"));

	        // If a base ID appears twice, the first row stays in the dictionary. The later row is
	        // still routed into a list below.
	        if (!n_ShopDataDic.ContainsKey(n_ShopData.m_ShopItemBaseID))
            {
                n_ShopDataDic.Add(n_ShopData.m_ShopItemBaseID, n_ShopData);
            }

	        // Only rows whose BelongType is not Null reach a list. Sale types with no case here,
	        // such as NewLuckyPoke, are left out of every list.
	        switch(n_ShopData.m_ShopItemSaleType)
	        {
		        case SaleType.Item:
		        {
			        if (n_ShopData.m_BelongType != BelongType.Null)
				        m_ItemDataArr.Add(n_ShopData);
		        }
		        break;
		        case SaleType.Hot:
		        {
			        if (n_ShopData.m_BelongType != BelongType.Null)
                    {
                        // These two base IDs go to the NewLuckyPoke list instead of the Hot list.
                        // The LuckyPoke case below does the same.
                        if (n_ShopData.m_ShopItemBaseID == 90001 || n_ShopData.m_ShopItemBaseID == 90002)
                        {
                            m_NewLuckyPokeDataArr.Add(n_ShopData);
                        }
                        else
                        {
					        m_HotDataArr.Add(n_ShopData);
                        }
                    }
		        }
		        break;
		        case SaleType.LuckyPoke:
		        {
			        if (n_ShopData.m_BelongType != BelongType.Null)
                    {
                        if (n_ShopData.m_ShopItemBaseID == 90001 || n_ShopData.m_ShopItemBaseID == 90002)
                        {
                            m_NewLuckyPokeDataArr.Add(n_ShopData);
                        }
                        else
                        {
					        m_LuckyPokeDataArr.Add(n_ShopData);
                        }
                    }
		        }
		        break;
		        // Both individual sale types share one list and one dictionary, so callers can't
		        // tell them apart by container.
		        case SaleType.IndividualItem_BG:
		        case SaleType.IndividualItem_Fight:
		        {
			        if (n_ShopData.m_BelongType != BelongType.Null)
			        {
				        m_IndividualDataArr.Add(n_ShopData);
				        if (!m_IndividualDataDic.ContainsKey(n_ShopData.m_ShopItemNameID.ToString()))
					        m_IndividualDataDic.Add(n_ShopData.m_ShopItemNameID.ToString(), n_ShopData);
			        }
		        }
		        break;
	        }
        }
    }
	
    /// <summary>
    /// Rows are deleted only if the table exists, and only the base-ID dictionary is cleared here;
    /// the lists keep their contents until the next load. The return value is whatever the net
    /// manager gives back for the named resource request.
    /// </summary>
    public override string F_UpdataFromServer()
    {
        if (F_isExitConfigTable())
        {
            m_DBMgr.m_SQLBaseHandle.ExecuteQuery(DeleteDataQuery("ShopDB"));
            n_ShopDataDic.Clear();
        }

        return m_NetMgr.F_SendResourcesRequest("GOODS_CONFIG_TABLE");
    }

    public override void F_RecvServerConfig(string xml)
    {
        // The XPath selects StoreData elements directly under the root Data element. Each entry
        // that comes back is a list of 11 attribute strings.
        ArrayList n_LoadXMLArr = F_ParserXML(xml, "/Data/StoreData");
	    if (n_LoadXMLArr.Count > 0)
	    {
		    for(int i = 0 ; i < n_LoadXMLArr.Count;i++ )
		    {
			    ArrayList n_DataArr = (ArrayList) n_LoadXMLArr[i];
			    // The 11 values are cnumber, Count, NameID, DescriptionID, Price, PriceType,
			    // belongType, Off, Type, SaleType and itemName, in the same order as the column
			    // list in F_SetShopData.
			    string [] n_ShopData = {	n_DataArr[0].ToString(),n_DataArr[1].ToString(),
									        n_DataArr[2].ToString(),n_DataArr[3].ToString(),
									        n_DataArr[4].ToString(),n_DataArr[5].ToString(),
									        n_DataArr[6].ToString(),n_DataArr[7].ToString(),
									        n_DataArr[8].ToString(),n_DataArr[9].ToString(),
									        n_DataArr[10].ToString()};
			    F_SetShopData(n_ShopData);
			
		    }
	    }
    }

    /// <summary>
    /// Besides returning the raw attribute strings, this builds a ShopData for each node and
    /// appends it to a sale list. That path applies no BelongType filter and no 90001/90002
    /// routing, and it clears nothing first. A missing attribute makes the indexer return null, so
    /// .Value throws.
    /// </summary>
    ArrayList F_ParserXML(string XML, string TagPath)
    {
        // The whole XML text is written to the Unity log as a warning.
        Debug.LogWarning("F_Invoke<F_ParserXML(Shop)>().XML = " + XML);
        ArrayList n_DataArr = new ArrayList();
        XmlDocument xDoc = new XmlDocument();
        xDoc.LoadXml(XML);
        XmlNodeList List = xDoc.SelectNodes(TagPath);
        foreach (XmlNode node in List)
        {
	        ArrayList n_ValueArr = new ArrayList();
            n_ValueArr.Add(node.Attributes["cnumber"].Value);
            n_ValueArr.Add(node.Attributes["Count"].Value);
            n_ValueArr.Add(node.Attributes["NameID"].Value);
            n_ValueArr.Add(node.Attributes["DescriptionID"].Value);
            n_ValueArr.Add(node.Attributes["Price"].Value);
            n_ValueArr.Add(node.Attributes["PriceType"].Value);
            n_ValueArr.Add(node.Attributes["belongType"].Value);
            n_ValueArr.Add(node.Attributes["Off"].Value);
            n_ValueArr.Add(node.Attributes["Type"].Value);
            n_ValueArr.Add(node.Attributes["SaleType"].Value);
            n_ValueArr.Add(node.Attributes["itemName"].Value);
	        n_DataArr.Add(n_ValueArr);
	
	        ShopData n_ShopData = new ShopData();
            n_ShopData.m_ShopItemBaseID = int.Parse(node.Attributes["cnumber"].Value);
            n_ShopData.m_ShopItemCount = int.Parse(node.Attributes["Count"].Value);
            n_ShopData.m_ShopItemNameID = int.Parse(node.Attributes["NameID"].Value);
            n_ShopData.m_ShopItemDescriptionID = int.Parse(node.Attributes["DescriptionID"].Value);
            n_ShopData.m_ShopItemPrice = int.Parse(node.Attributes["Price"].Value);
            n_ShopData.m_PriceType = (PriceType)int.Parse(node.Attributes["PriceType"].Value);
            n_ShopData.m_BelongType = (BelongType)int.Parse(node.Attributes["belongType"].Value);
            // float.Parse without a culture argument uses the current culture, so the decimal
            // separator in Off must match it.
            n_ShopData.m_ShopItemOff = float.Parse(node.Attributes["Off"].Value);
            n_ShopData.m_ShopItemSaleType = (SaleType)int.Parse(node.Attributes["Type"].Value);
            n_ShopData.m_ShopItemStatus = (ShopItemStatus)int.Parse(node.Attributes["SaleType"].Value);
            n_ShopData.m_ShopIndiviImageName = node.Attributes["itemName"].Value;

	        // Sale type values that have no case here, such as NewLuckyPoke, add the parsed item
	        // to no list.
	        switch((SaleType)int.Parse(node.Attributes["Type"].Value))
	        {
		        case SaleType.Item:
		        {
			        m_ItemDataArr.Add(n_ShopData);
		        }
		        break;

		        case SaleType.Hot:
		        {
			        m_HotDataArr.Add(n_ShopData);
		        }
		        break;

		        case SaleType.LuckyPoke:
		        {
			        m_LuckyPokeDataArr.Add(n_ShopData);
		        }
		        break;
		
		        case SaleType.IndividualItem_BG:
		        case SaleType.IndividualItem_Fight:
		        {
			        m_IndividualDataArr.Add(n_ShopData);
		        }
		        break;
	        }
        }
        return n_DataArr;
    }
	
    /// <summary>
    /// Inserts one row from 11 strings and closes the returned reader at once.
    /// </summary>
    void F_SetShopData(string[] n_ShopData)
    {
	    string tableQuery = InsertDataQuery("ShopDB (ShopItemBaseID, ShopItemCount, ShopItemNameID, ShopItemDescriptionID, ShopItemPrice, PriceType, BelongType, ShopItemOff, ShopItemSaleType, ShopItemStatus, ShopIndiviImage)", n_ShopData);
        SqliteDataReader reader = m_DBMgr.m_SQLBaseHandle.ExecuteQuery(tableQuery);
        reader.Close();
    }

    /// <summary>
    /// Every value is quoted as text, and embedded single quotes are doubled. For example, items
    /// {"5", "O'Neil"} give INSERT INTO T VALUES ('5', 'O''Neil'). The method needs at least one
    /// item, because items[0] is read first.
    /// </summary>
    string InsertDataQuery(string TableName, string[] items)
    {
        string tableQuery = "INSERT INTO " + TableName + " VALUES (" + "'" + items[0].Replace("'", "''") + "'";
        for (int i = 1; i < items.Length; i++)
        {
            tableQuery += ", '" + items[i].Replace("'", "''") + "'";
        }
        tableQuery += ")";
        return tableQuery;
    }
	
    string DeleteDataQuery(string TableName)
    {
        // Removes every row but keeps the table and its schema.
        string tableQuery = "DELETE FROM " + TableName;
        return tableQuery;
    }

    /// <summary>
    /// The individual sale types count their shared list. Any other sale type, including
    /// NewLuckyPoke, yields 0.
    /// </summary>
    public int F_GetDataCount(SaleType n_SaleType)
    {
	    int count = 0;
	    switch(n_SaleType)
	    {
		    case SaleType.Item:
			    count = m_ItemDataArr.Count;
			    break;
		    case SaleType.Hot:
			    count = m_HotDataArr.Count;
			    break;
		    case SaleType.LuckyPoke:
			    count = m_LuckyPokeDataArr.Count;
			    break;
		    case SaleType.IndividualItem_BG:
		    case SaleType.IndividualItem_Fight:
			    count = m_IndividualDataArr.Count;
			    break;
	    }
        return count;
    }

    /// <summary>
    /// Only the upper bound is checked. An index at or past the list's count returns null, and so
    /// does a sale type with no case here.
    /// </summary>
    public ShopData F_GetDatabyIndex(int Index,SaleType n_SaleType)
    {
	    ShopData n_ShopData = null;
	    switch(n_SaleType)
	    {
		    case SaleType.Item:
			    if (Index < m_ItemDataArr.Count)
			    {
				    n_ShopData = (ShopData)m_ItemDataArr[Index];
			    }
			    break;
		    case SaleType.Hot:
			    if (Index < m_HotDataArr.Count)
			    {
				    n_ShopData = (ShopData)m_HotDataArr[Index];
			    }
			    break;
		    case SaleType.LuckyPoke:
			    if (Index < m_LuckyPokeDataArr.Count)
			    {
				    n_ShopData = (ShopData)m_LuckyPokeDataArr[Index];
			    }
			    break;
            case SaleType.NewLuckyPoke:
                if (Index < m_NewLuckyPokeDataArr.Count)
                {
                    n_ShopData = (ShopData)m_NewLuckyPokeDataArr[Index];
                }
                break;
		    case SaleType.IndividualItem_BG:
		    case SaleType.IndividualItem_Fight:
			    if (Index < m_IndividualDataArr.Count)
			    {
				    n_ShopData = (ShopData)m_IndividualDataArr[Index];
			    }
			    break;
	    }
        return n_ShopData;
    }
	
    /// <summary>
    /// Returns the dictionary field itself, so changes the caller makes show up in this cache and
    /// are wiped by the next RestConfig.
    /// </summary>
    public Dictionary<string, ShopData> F_GetIndiviDataDic()
    {
        return m_IndividualDataDic;
    }
	
    /// <summary>
    /// When the ID is missing, a new default is returned: price 0, Gold, BelongType Item, Off 1,
    /// SaleType Item, status Hot, an empty image name and m_Star left at 0.
    /// </summary>
    public ShopData F_GetShopItemDataForBaseID(int nBaseID)
    {
        ShopData nShopData = new ShopData();
        nShopData.m_ShopItemBaseID = 0;
        nShopData.m_ShopItemCount = 0;
        nShopData.m_ShopItemNameID = 0;
        nShopData.m_ShopItemDescriptionID = 0;
        nShopData.m_ShopItemPrice = 0;
        nShopData.m_PriceType = PriceType.Gold;
        nShopData.m_BelongType = BelongType.Item;
        nShopData.m_ShopItemOff = 1f;
        nShopData.m_ShopItemSaleType = SaleType.Item;
        nShopData.m_ShopItemStatus = ShopItemStatus.Hot;
        nShopData.m_ShopIndiviImageName = string.Empty;
        if (n_ShopDataDic.ContainsKey(nBaseID))
        {
            // A found ID returns the stored instance, not a copy made with clone.
            nShopData = n_ShopDataDic[nBaseID];
        }
        return nShopData;
    }
}
