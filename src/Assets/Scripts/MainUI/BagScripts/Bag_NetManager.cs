/*
 * Fetches the bag's card, equipment and item lists from the game server, parses each XML reply and
 * keeps the result in one shared list that the UI reads through F_GetDataArr. F_InitScript must
 * run first, because every request goes through the NetManager it looks up. F_SendNetRequest
 * remembers the tab type so that F_SendCheckNetDataRequest can send a matching probe for a further
 * page. The probe's reply only sets the more-button flag and leaves the shared list untouched.
 * Item replies also build a key-to-index map, which the item-use reply later uses to write back
 * remaining counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class Bag_NetManager : MonoBehaviour {
	private DBManager n_DBManager;															//总数据
	private NetManager n_NetManager;														//网络管理

	private CustomDelegate.ReqAsyncDelegate n_GodListDataReqDelegate;						//武将卡列表数据获取回调
	private CustomDelegate.ReqAsyncDelegate n_EquListDataReqDelegate;						//装备列表数据获取回调
	private CustomDelegate.ReqAsyncDelegate n_ItemListDataReqDelegate;						//物品列表数据获取回调

	private CustomDelegate.ReqAsyncDelegate n_CheckGodListDataReqDelegate;					//武将卡列表更多按钮检测
	private CustomDelegate.ReqAsyncDelegate n_CheckEquListDataReqDelegate;					//装备列表更多按钮检测
	/// <summary>
	/// True only after a probe reply contained at least one entry; forced back to false whenever
	/// the item tab is requested.
	/// </summary>
	private bool n_CheckListDataStatus = false;												//更多按钮状态监测

	/// <summary>
	/// Decides which probe F_SendCheckNetDataRequest sends; overwritten on every F_SendNetRequest
	/// call.
	/// </summary>
	private Bag_TabButtonManager.TabButtonType n_LastButtonType;							//上次创建的类型

	private CustomDelegate.ReqAsyncDelegate n_UseItemReqAsyncDelegate;						//物品使用的数据回调

	/// <summary>
	/// Holds the entries of whichever list reply arrived last. Card, equipment and item replies
	/// each clear it before refilling, so after one reply it holds one kind only.
	/// </summary>
	private ArrayList n_DataArr = new ArrayList();											//列表数据
	/// <summary>
	/// Maps the raw baseProps attribute text of an item to the position of its first entry in
	/// n_DataArr; filled only by item replies.
	/// </summary>
	private Dictionary<string, int> n_DataIndexDic = new Dictionary<string, int>();			//数据和下标的对应

	/// <summary>
	/// 初始化
	/// </summary>
	public void F_InitScript() {
		// If no object carries the tag, the lookup yields null and the GetComponent call here
		// throws.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
	}

	/// <summary>
	/// 发送网络请求
	/// </summary>
	/// <param name='nButtonType'>
	/// 点击按钮类型
	/// </param>
	/// <param name='nPostValue'>
	/// POST参数
	/// </param>
	/// <param name='nAppDelegate'>
	/// 数据回调
	/// </param>
	public void F_SendNetRequest(Bag_TabButtonManager.TabButtonType nButtonType, string nPostValue = "", CustomDelegate.AppDelegate nAppDelegate = null) {
		n_LastButtonType = nButtonType;												//设置最后点击的类型
		switch(nButtonType) {
		case Bag_TabButtonManager.TabButtonType.Card:
			if(n_GodListDataReqDelegate == null) {									//武将卡列表数据
				// The handler delegate is created once and reused for every later card request.
				n_GodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetGodListDataDelegate);
			}

			// The two branches differ only in the third argument, which is null in both when
			// nAppDelegate is null; nPostValue is appended to the command text unchanged.
			if(nAppDelegate == null) {													//发送背包列表请求
				n_NetManager.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_GodListDataReqDelegate, null, false, 0, true);
			}
			else {
				n_NetManager.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_GodListDataReqDelegate, nAppDelegate, false, 0, true);
			}
			break;
		// All four equipment tabs send the same HAS_EQUIPMENT_LIST command and differ only by what
		// the caller puts in nPostValue.
		case Bag_TabButtonManager.TabButtonType.Weapon:
		case Bag_TabButtonManager.TabButtonType.Armor:
		case Bag_TabButtonManager.TabButtonType.Mounts:
		case Bag_TabButtonManager.TabButtonType.Treatrue:
			if(n_EquListDataReqDelegate == null) {									//装备卡列表数据
				n_EquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetEquListDataDelegate);
			}
			
			if(nAppDelegate == null) {													//发送背包列表请求
				n_NetManager.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_EquListDataReqDelegate, null, false, 0, true);
			}
			else {
				n_NetManager.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_EquListDataReqDelegate, nAppDelegate, false, 0, true);
			}
			break;
		case Bag_TabButtonManager.TabButtonType.Item:
			// Items have no page probe, so the more-button flag is turned off here.
			n_CheckListDataStatus = false;											//没有数据返回时重制列表状态
			if(n_ItemListDataReqDelegate == null) {									//物品列表数据
				n_ItemListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetItemListDataDelegate);
			}
			
			if(nAppDelegate == null) {													//发送背包列表请求
				// nPostValue is not appended for items, so every item request sends the same text.
				n_NetManager.F_SendGameRequestAsync("HAS_PROPS_LIST", n_ItemListDataReqDelegate, null, false, 0, true);
			}
			else {
				n_NetManager.F_SendGameRequestAsync("HAS_PROPS_LIST", n_ItemListDataReqDelegate, nAppDelegate, false, 0, true);
			}
			break;
		}
	}

	/// <summary>
	/// 获取武将卡列表回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetGodListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
		// Clearing first means an empty or fully skipped reply leaves an empty list rather than
		// the previous tab's data.
		if(n_DataArr == null) {															//数据回调清楚之前数据
			n_DataArr = new ArrayList();
		}
		else {
			n_DataArr.Clear();
		}

		XmlDocument tXmlDoc = new XmlDocument();										//XML解析
		// LoadXml throws on malformed text; in that case the list stays cleared and nAppDelegate
		// is not called.
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/hascard");							//XML解析

		if(tXNL.Count > 0) {															//解析正确数据为0时不进行操作
			foreach(XmlNode tXN in tXNL) {												
				CardDB.HasHumanCard tHasHumanCardInfo = new CardDB.HasHumanCard();		//保存获取的数据
				// Each attribute is read by name. A missing attribute or a non-numeric value
				// throws and stops the loop partway, with the earlier cards already added.
				tHasHumanCardInfo.id = long.Parse(tXN.Attributes["id"].Value);					//获取已经拥有的武将卡存储id
				tHasHumanCardInfo.level = int.Parse(tXN.Attributes["lv"].Value);			//获取已经拥有的武将卡级数
				tHasHumanCardInfo.Exp = int.Parse(tXN.Attributes["exp"].Value);				//获取已经拥有的武将卡进阶数
				tHasHumanCardInfo.ReincarSkill = int.Parse(tXN.Attributes["zsSkill"].Value);//获取已经拥有的武将技能等级
				tHasHumanCardInfo.ReLifeTime = int.Parse(tXN.Attributes["Reincar"].Value);	//获取已经拥有的武将卡转世数
				// Only the value 1 counts as in use; any other number gives false.
				tHasHumanCardInfo.isUse = int.Parse(tXN.Attributes["use"].Value) == 1 ? true : false; //获取已经拥有的武将卡使用状态
				int tCardIndex = int.Parse(tXN.Attributes["baseCardId"].Value);			//获取已经拥有的武将卡基础存储id
				tHasHumanCardInfo.baseInfo = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(tCardIndex); //读取武将卡基础数据
				// Cards whose base id has no config entry are dropped, so the list can be shorter
				// than the reply; for example, three hascard nodes with one unknown baseCardId
				// yield two entries.
				if(tHasHumanCardInfo.baseInfo != null) {								//判断基础数据是否读取为空
					n_DBManager.m_CardDB.CountHumCardInfo(tHasHumanCardInfo);			//计算武将属性加成
					n_DataArr.Add(tHasHumanCardInfo);									//保存数据
				}
			}
		}

		// The caller's callback runs only after the list is filled, so it can read F_GetDataArr
		// directly.
		if(nAppDelegate != null) {													//数据回调
			nAppDelegate();
		}
	}
	
	/// <summary>
	/// 获取装备列表回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetEquListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
		// Follows the same flow as the card handler, but reads hasEqu nodes and parses the
		// baseEquId attribute as a long.
		if(n_DataArr == null) {															//数据回调清楚之前数据
			n_DataArr = new ArrayList();
		}
		else {
			n_DataArr.Clear();
		}
		
		XmlDocument tXmlDoc = new XmlDocument();										//XML解析
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/hasEqu");							//XML解析
		
		if(tXNL.Count > 0) {															//解析正确数据为0时不进行操作
			foreach(XmlNode tXN in tXNL) {												
				CardDB.HasEquCard tHasHumanCardInfo = new CardDB.HasEquCard();			//保存获取的数据
				tHasHumanCardInfo.id = long.Parse(tXN.Attributes["id"].Value);					//获取已经拥有的装备存储id
				tHasHumanCardInfo.level = int.Parse(tXN.Attributes["lv"].Value);			//获取已经拥有的装备卡级数
				tHasHumanCardInfo.Exp = int.Parse(tXN.Attributes["exp"].Value);				//获取已经拥有的装备卡进阶数
				tHasHumanCardInfo.isUse = int.Parse(tXN.Attributes["use"].Value) == 1 ? true : false; //获取已经拥有的装备使用状态
				tHasHumanCardInfo.baseInfo = n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(tXN.Attributes["baseEquId"].Value)); //读取装备基础数据
				// Equipment with no config entry is skipped, as for cards.
				if(tHasHumanCardInfo.baseInfo != null) {								//判断基础数据是否读取为空
					n_DBManager.m_CardDB.CountEquCardInfo(tHasHumanCardInfo);			//计算装备属性加成
					n_DataArr.Add(tHasHumanCardInfo);									//保存数据
				}
			}
		}
		
		if(nAppDelegate != null) {													//数据回调
			nAppDelegate();
		}
	}
	
	/// <summary>
	/// 获取物品列表回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetItemListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
		if(n_DataArr == null) {															//数据回调清楚之前数据
			n_DataArr = new ArrayList();
		}
		else {
			n_DataArr.Clear();
		}

		// The index map is rebuilt together with the list so that its positions stay in step with
		// n_DataArr.
		if(n_DataIndexDic == null) {													//声明对应关系数组
			n_DataIndexDic = new Dictionary<string, int>();
		}
		else {
			n_DataIndexDic.Clear();
		}
		
		XmlDocument tXmlDoc = new XmlDocument();										//XML解析
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/hasProp");							//XML解析
		
		if(tXNL.Count > 0) {															//解析正确数据为0时不进行操作
			foreach(XmlNode tXN in tXNL) {												
				PropsDB.hasProps tPropInfo = new PropsDB.hasProps();					//声明自定义物品数据
				// Here id is the base prop id, not a per-entry storage id as for cards and
				// equipment.
				tPropInfo.id = int.Parse(tXN.Attributes["baseProps"].Value);			//设置物品数据
				tPropInfo.num = int.Parse(tXN.Attributes["num"].Value);
				tPropInfo.propBase = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(tPropInfo.id); //设置物品基础数据
				// Unlike cards and equipment, an item with no config entry is still added, only
				// without a name and description.
				if(tPropInfo.propBase != null) {										//判断数据是否为空
					tPropInfo.name = n_DBManager.F_GetStrById(tPropInfo.propBase.nameId);
					tPropInfo.desc = n_DBManager.F_GetStrById(tPropInfo.propBase.desc);
				}
				// Only the first position of a repeated baseProps value is kept. For example,
				// values 5, 7, 5 give the map {5:0, 7:1} and a list of three entries, and later
				// updates for id 5 reach only entry 0.
				if(!n_DataIndexDic.ContainsKey(tXN.Attributes["baseProps"].Value)) {	//数据对应关系数组添加自定义的物品下标
					// n_DataArr.Count, taken before the Add below, equals the index the new entry
					// will occupy.
					n_DataIndexDic.Add(tXN.Attributes["baseProps"].Value, n_DataArr.Count);
				}
				n_DataArr.Add(tPropInfo);												//数据保存
			}
		}
		
		if(nAppDelegate != null) {													//数据回调
			nAppDelegate();
		}
	}
	
	/// <summary>
	/// 发送请求背包第二页检测（获取当前请求的数据长度）
	/// </summary>
	/// <param name='nPostValue'>
	/// 参数
	/// </param>
	/// <param name='nAppDelegate'>
	/// 回调
	/// </param>
	public void F_SendCheckNetDataRequest(string nPostValue = "", CustomDelegate.AppDelegate nAppDelegate = null) {
		// Chooses the probe from the tab last passed to F_SendNetRequest, not from an argument.
		switch(n_LastButtonType) {
		case Bag_TabButtonManager.TabButtonType.Card:
			if(n_CheckGodListDataReqDelegate == null) {								//声明网络数据回调
				n_CheckGodListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckGodListDataDelegate);
			}

			// The reply goes to a separate handler that only sets the more-button flag, so the
			// list on screen is not replaced.
			n_NetManager.F_SendGameRequestAsync("HAS_GOD_LIST" + nPostValue, n_CheckGodListDataReqDelegate, nAppDelegate, false, 0, true); //发送请求
			break;
		case Bag_TabButtonManager.TabButtonType.Weapon:
		case Bag_TabButtonManager.TabButtonType.Armor:
		case Bag_TabButtonManager.TabButtonType.Mounts:
		case Bag_TabButtonManager.TabButtonType.Treatrue:
			if(n_CheckEquListDataReqDelegate == null) {	                            //声明网络数据回调
				n_CheckEquListDataReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCheckEquListDataDelegate);
			}
			
			n_NetManager.F_SendGameRequestAsync("HAS_EQUIPMENT_LIST" + nPostValue, n_CheckEquListDataReqDelegate, nAppDelegate, false, 0, true); //发送请求
			break;
		// Nothing is sent for items, so nAppDelegate is never invoked in this case.
		case Bag_TabButtonManager.TabButtonType.Item:
			//理论不存在第二页
			break;
		}
	}

	/// <summary>
	/// 获取武将卡请求数量回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetCheckGodListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
		XmlDocument tXmlDoc = new XmlDocument();										//XML解析
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/hascard");							//XML解析
		
		// Any hascard node in the probe reply means another page exists; zero nodes turns the more
		// button off.
		if(tXNL.Count > 0) {															//设置按钮状态（大于0表示有数据，只针对第二页计数长度判断）
			n_CheckListDataStatus = true;
		}
		else {
			n_CheckListDataStatus = false;
		}

		if(nAppDelegate != null) {														//测试回调
			nAppDelegate();
		}
	}

	/// <summary>
	/// 获取装备请求数量回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetCheckEquListDataDelegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
		XmlDocument tXmlDoc = new XmlDocument();										//XML解析
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/hasEqu");							//XML解析
		
		// Follows the same rule as the card probe, counting hasEqu nodes.
		if(tXNL.Count > 0) {															//设置按钮状态（大于0表示有数据，只针对第二页计数长度判断）
			n_CheckListDataStatus = true;
		}
		else {
			n_CheckListDataStatus = false;
		}
		
		if(nAppDelegate != null) {														//测试回调
			nAppDelegate();
		}
	}

	/// <summary>
	/// 更多按钮检测
	/// </summary>
	public bool F_GetCheckListDataStatus() {
		return n_CheckListDataStatus;
	}

	/// <summary>
	/// 获取数据
	/// </summary>
	public ArrayList F_GetDataArr() {
		// Returns the live list, so a later reply that clears and refills it changes what earlier
		// callers hold.
		return n_DataArr;
	}
	
	/// <summary>
	/// 清楚列表数据
	/// </summary>
	void F_ClearDataArr() {
		n_DataArr.Clear();
	}
	
	/// <summary>
	/// 物品使用网络请求
	/// </summary>
	/// <param name='nItemID'>
	/// 物品ID
	/// </param>
	/// <param name='nAppDelegate'>
	/// 数据回调
	/// </param>
	public void F_SendUseItemRequest(long nItemID, int Count = 1, CustomDelegate.AppDelegate nAppDelegate = null) {
		if(n_UseItemReqAsyncDelegate == null) {												//回调声明
			n_UseItemReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetItemUseRequestData);
		}
		
		if(nAppDelegate == null) {															//发送请求
			// Builds the command text from the arguments; for example, id 1001 and Count 3 give
			// USE_PROPS&cnumber=1001&num=3.
			n_NetManager.F_SendGameRequestAsync("USE_PROPS&cnumber=" + nItemID + "&num=" + Count, n_UseItemReqAsyncDelegate, null, false, 0, true);
		}
		else {
			n_NetManager.F_SendGameRequestAsync("USE_PROPS&cnumber=" + nItemID + "&num=" + Count, n_UseItemReqAsyncDelegate, nAppDelegate, false, 0, true);
		}
	}

	/// <summary>
	/// 物品使用回调
	/// </summary>
	/// <param name='XML'>
	/// 背包或仓库的列表数据XML
	/// </param>
	void F_GetItemUseRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null) { 
		// Each flag turns true when its node type is absent from the reply, and only both together
		// trigger the empty-reply log.
		bool tIsHaveTimeData = false;																//接口错误时检查数据的情况（解决接口问题返回空数据导致删除本地数据）
		bool tIsHavePropData = false;																//接口错误时检查数据的情况（解决接口问题返回空数据导致删除本地数据）

		XmlDocument tXmlDoc = new XmlDocument();													//XML解析
		tXmlDoc.LoadXml(XML);
		XmlNodeList tXNL = tXmlDoc.SelectNodes("Data/prop");										//XML解析

		// If no prop nodes come back, no local counts are changed.
		if(tXNL.Count > 0) {
			//返回-1时不做任何操作
			int tCount = 0;
			long tID = 0;
			foreach(XmlNode tXN in tXNL) {
				tID = int.Parse(tXN.Attributes["cnumber"].Value); 									//获取使用的物品id
				tCount = int.Parse(tXN.Attributes["num"].Value); 									//获取使用物品的剩余数量
				// A remaining count of -1 leaves the local entry as it was; any other value,
				// including 0, is written back.
				if(tCount != -1){
					// The id is parsed again as a long for the update. It must match the baseProps
					// text used as the map key in the last item list.
					F_ChangeItemUseData(long.Parse(tXN.Attributes["cnumber"].Value), int.Parse(tXN.Attributes["num"].Value));	//数据改变
				}
			}
		}
		else {
			tIsHavePropData = true;
		}

		tXNL = tXmlDoc.SelectNodes("Data/time");											        //XML解析
		if(tXNL.Count > 0) {
			int ttime = 0;
			foreach(XmlNode ttXN in tXNL) {
				// With several time nodes, each value is passed on in turn, so the last node's
				// value is the final call.
				ttime = int.Parse(ttXN.Attributes["safe"].Value);								    //取值总会有的
				n_DBManager.m_PlayerDB.CD_countdownMgr.F_setMianZhangRTime(ttime);
			}
		}
		else {
			tIsHaveTimeData = true;
		}

		if(tIsHaveTimeData && tIsHavePropData) {
			Debug.Log("使用道具接口：当前收到空数据包，可能是没有道具或者网络有问题");
		}
		
		if(nAppDelegate != null) {														//数据回调
			nAppDelegate();
		}
	}

	/// <summary>
	/// 更改数据库的物品使用状态
	/// </summary>
	/// <param name='nItemID'>
	/// 物品ID
	/// </param>
	/// <param name='Count'>
	/// 剩余的数量
	/// </param>
	void F_ChangeItemUseData(long nItemID, int Count) {
		// Ids not in the map, such as ones absent from the last item list, are ignored.
		if(n_DataIndexDic.ContainsKey(nItemID.ToString())) {
			int tIndex = n_DataIndexDic[nItemID.ToString()];
			// The cast expects n_DataArr to still hold the item list the map was built from.
			PropsDB.hasProps tPropInfo = (PropsDB.hasProps)n_DataArr[tIndex];
			tPropInfo.num = Count;
		}
	}
}
