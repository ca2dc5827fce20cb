/*
 * Drives one entry in a list of helper players. Clicking the entry asks the server to pick that
 * player as a helper, and clicking the card icon requests the player's formation details. The
 * network callbacks only set flags (nSetFriendHlepSuccess with result, and
 * isCardDetailRespondent). Update polls those flags, then either records the helper as the story
 * obstacle DB's CurrentFriend and moves on to battle, or creates detailPrefab as a card details
 * panel. Setting nCD shows a rest overlay with the remaining time, and while that overlay is
 * enabled a click only shows lockTip.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

public class HelpPlayerInfo : MonoBehaviour {
	
	public GameObject detailPrefab;
	
	public string nPlayerName{ get; set; }		// 玩家昵称
	public string nPlayerHeroName{ get; set; }	// 玩家英雄名字
	public string nCardImgFile{ get; set; }		// 玩家形象
	
	public string nFriendAccount{ get; set; }	// 玩家帐号	
	
	
	public UISprite nIsFriendSprite;			// 是否已经是好友图片
	public UISprite nCardSprite;				// 卡牌图片
	public UISprite nCardFrame;					// 卡牌头像圈
	
	public UISprite nRestSprite;				// 头像遮罩
	public UILabel nPlayerLVLabel;				// 玩家级别
	public UILabel nCardLVLabel;				// 卡牌级别
	public UILabel nPlayerNameLabel;			// 玩家昵称
	
	public UILabel nCDHourLabel;
	public UILabel nCDMinLabel;
	public UILabel nCDSplit;
	public UILabel nRestLabel;
	private int mCD;
	/// <summary>
	/// Setting this refreshes the overlay through IfShowCD. A value of zero or less leaves the
	/// overlay as it was; nothing here hides it.
	/// </summary>
	public int nCD
	{
		get
		{
			return mCD;
		}
		set
		{
			mCD = value;
			IfShowCD(mCD);
		}
	}
	
	
	
	public int mCardID{ get; set; }
	public int mMinAtk{ get; set; }
	public int mMaxAtk{ get; set; }
	public int mMinDef{ get; set; }
	public int mMaxDef{ get; set; }
	public int mPassivityID{ get; set; }
	
	public string lockTip;
	
	public bool isGuide { get; set; }
	
	private int result;
	
	/// <summary>
	/// The enabled rest overlay doubles as the lock flag. When the newbie status result parses
	/// below 5, the method skips the server and feeds a local reply with result 1 straight to the
	/// callback.
	/// </summary>
	public void F_OnClick()
	{
		if( nRestSprite.enabled ){
			DBManager.getInstance().n_InitTipsManager.F_InitTipsPanel();
			DBManager.getInstance().n_InitTipsManager.F_InitTips(DBManager.getInstance().n_TipsPrefab,lockTip,-70,false,null);
			return;
		}
		
		nSetFriendHlepDelegate = new CustomDelegate.ReqAsyncDelegate(SetFriendHlepCallFun);
		print( "F_Invoke<F_OnClick>()" );
		if( ServerNewerStatusHandle.getInstance() != null && int.Parse(ServerNewerStatusHandle.getInstance().result)<5)
		{
			string _temStr = "<Data><info result='1' /></Data>";
			SetFriendHlepCallFun(_temStr);
		}else{
			GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_StoryObstacleDB.SetFriendHlepForServer(nSetFriendHlepDelegate,nFriendAccount);		
		}
	}
	
	private CustomDelegate.ReqAsyncDelegate nSetFriendHlepDelegate;
	private bool nSetFriendHlepSuccess = false;
	GuanQiaCEOMgr GuanQiaCEO;
	
	private CustomDelegate.AppDelegate n_AppDelegate;
	private bool isCardDetailRespondent;
	
	private GameObject generalDetailInfoCard;
	
	/// <summary>
	/// The delegate is created once and reused. The request asks for slot 1 of the friend's
	/// formation, and the response handler only raises a flag for Update.
	/// </summary>
	public void F_OnClickCardIcon()
	{
		if( isGuide == true )
		{
			return;
		}
		if (n_AppDelegate == null){
			n_AppDelegate = new CustomDelegate.AppDelegate( OnCardDetailResponse );
		}		
		// 准备入参
		FriendDB n_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
		n_FriendDB.F_SetPostValue( "&friendAccount="+ nFriendAccount + "&slot=" + 1 );
		n_FriendDB.F_SendRequestAsync( FriendDB.RequestType.FriendFormationDetail, n_AppDelegate );
	}
	
	void ShowGeneralCard()
	{
		// The panel goes under this entry's grandparent rather than under the entry itself, at
		// local z -270.
		generalDetailInfoCard = (GameObject)Instantiate(detailPrefab);
		generalDetailInfoCard.transform.parent = transform.parent.parent;
		generalDetailInfoCard.transform.localPosition = new Vector3(0, 0, -270);
		generalDetailInfoCard.transform.localScale = new Vector3(1, 1, 1);
		
		FriendNetDataType.FriendFormationCardData g_Card;
		g_Card = new FriendNetDataType.FriendFormationCardData();
		g_Card.n_CardID = mCardID.ToString();
		// Ranges are sent as text: mMinAtk 80 and mMaxAtk 110 give "80-110".
		g_Card.n_ATKCount = mMinAtk + "-" + mMaxAtk;
		g_Card.n_DEFCount = mMinDef + "-" + mMaxDef;

		System.Collections.ArrayList data = new System.Collections.ArrayList();
		data.Add(g_Card);
		
		generalDetailInfoCard.GetComponent<Friend_MainUI_TipsPanel>().F_InitData(data);
	}
	
	/// <summary>
	/// With several info nodes the last result wins; with none, result stays 0. The success flag is
	/// set in every case, but Update acts only when result is also 1.
	/// </summary>
	void SetFriendHlepCallFun( string XML, CustomDelegate.AppDelegate nAppDelegate = null ){
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(XML);
		XmlNodeList rankinglist = xml.SelectNodes("Data/info");
		result = 0;
		
		if( rankinglist.Count > 0){
			foreach (XmlNode nod in rankinglist){
				result = int.Parse(nod.Attributes["result"].Value);
			}
		} 	  
		nSetFriendHlepSuccess = true; 
	}
	
	void OnCardDetailResponse()
	{
		isCardDetailRespondent = true;
	}
	
	void RecordFriend()
	{
		// When a CurrentFriend already exists, that object is reused and its fields are
		// overwritten.
		StoryObstacleDB.HelpPlayer tp1 = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_StoryObstacleDB.CurrentFriend;
		if(tp1 == null){
			tp1 = new StoryObstacleDB.HelpPlayer();
		}				
		tp1.account = nFriendAccount;
		tp1.name = nPlayerName;
		
		tp1.cardID = mCardID;  
		tp1.minAtk = mMinAtk;
		tp1.maxAtk = mMaxAtk;
		tp1.minDef = mMinDef;
		tp1.maxDef = mMaxDef;
		tp1.generalName = nPlayerHeroName;
		tp1.imgPath = nCardImgFile;
		tp1.level = nPlayerLVLabel.text;
		// 是否已经是好友图片 Friend.png
		tp1.isNewFriend = nIsFriendSprite.spriteName.Equals("Friend") ? false : true; 
		tp1.passivityID = mPassivityID;
		
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_StoryObstacleDB.CurrentFriend = tp1;
		if( GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_StoryObstacleDB.CurrentFriend == null ){
			Debug.LogWarning("_________!!!,not set current friend !");
		} else {
			Debug.LogWarning("_________!!!,set current friend !");
			Debug.LogWarning("_________!!!,set current friend is new ? "+tp1.isNewFriend);
		}
	}
	
	/// <summary>
	/// min is in minutes: 125 gives the hour label "02" and the minute label "05".
	/// </summary>
	void IfShowCD( int min )
	{
		if( min > 0 )
		{
			nRestSprite.enabled = true;
			nCDHourLabel.enabled = true;
			nCDMinLabel.enabled = true;
			nCDSplit.enabled = true;
			nRestLabel.enabled = true;
			
			nCardLVLabel.enabled = false;
			nCardLVLabel.transform.parent.FindChild("LVLabel_Desp").GetComponent<UILabel>().enabled = false;
			int t = min/60;
			nCDHourLabel.text = t < 10 ? "0" + t.ToString() : t.ToString();
			
			int m = min%60;
			nCDMinLabel.text = m < 10 ? "0" + m.ToString() : m.ToString();
		}
	}
	
	void Update()
	{
		// result is cleared along with the flag, so one reply cannot start the battle twice.
		if( nSetFriendHlepSuccess == true && result == 1 )
		{
			nSetFriendHlepSuccess = false;
			result = 0;
			RecordFriend();
			ShowBattleScene();
		}
		
		if (isCardDetailRespondent){
			isCardDetailRespondent = false;
			ShowGeneralCard();
	    }
	}
	
	void ShowBattleScene()
	{
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal( AlertMgr.EM_AlertRetVal.Cancel, string.Empty );
		GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
	 	GuanQiaCEO.F_ChangeLayer( GuanQiaCEOMgr.GuanQiaCEOMgr_Type.XianFuPanel, false );
		
		// 推进新手引导
		if( ServerNewerStatusHandle.getInstance() != null )
			ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage( 5 );

     	DBManager.getInstance().OnLevelWasLoaded(1);	//	跳转到战斗场景
		
		CommonTool.SendNotifyRequest( "ENTER_HURDLES", "&hurdlesId=" + 
			DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), null );
	}
}
