/*
 * Builds the formation screen's grid of card icons inside a scroll panel, with card icons from a
 * slot-keyed dictionary followed by placeholder icons for slots that can still be opened.
 * F_InitIcon and F_NewIconButton both find the drag-contents object under the scroll panel and
 * retry later through Invoke when it is not there yet. They then call CreateIcon followed by
 * CreateNewIcon. F_InitIcon must run first, because it is the only place that looks up the
 * FormationUIManager and DBManager that the other methods use. Captain switching takes two clicks:
 * the first spawns a cover and remembers the current captain string, icon clicks then rewrite
 * captain entries, and the second click removes the cover and sends both strings in a
 * MODIFY_TEAM_LEADER notify request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateIconManager : MonoBehaviour
{
	
	/// <summary>
	/// Instantiated once per occupied card slot; it must carry an IconManager.
	/// </summary>
	public GameObject IconPrefab;
	/// <summary>
	/// Placeholder prefab; it must carry a NewIconManager.
	/// </summary>
	public GameObject NewIconPrefab;
	/// <summary>
	/// Grid spacing in local units, where column = index % IconRowCount and row = index /
	/// IconRowCount.
	/// </summary>
	public float	  IconDisWidth = 125f;
	public float	  IconDisHeight = 185f;
	public float	  adjDis = 45f; 			//when captain more than 9 ,some icon should move down some space.
	public GameObject CaptainSwitchCoverPrefab;
	public UISprite SwitchBtnFg;				// foreground of switch button

	public Transform SubstituteRoot;
	
	private int CanScrollDataCount = 8;		//when card count at this number ,Scroll panel drag off.
	private int IconCount = 8; 	
	/// <summary>
	/// Columns per row; with 5 columns, index 7 lands in column 2 of row 1.
	/// </summary>
	private int IconRowCount = 5;
	/// <summary>
	/// CreateNewIcon runs only while the card count is below this.
	/// </summary>
	private int IconMaxCount = 20;
	private GameObject IconParent;
	private GameObject ScrollPanel;
	private ArrayList n_IconArr;
	private ArrayList n_NewIconArr;
	private ArrayList n_IconDataArr;
	
	/// <summary>
	/// Only reset to zero by F_ClearAllIcon and logged by CreateIcon.
	/// </summary>
	private int n_CurrentIconIndex;
	/// <summary>
	/// Label text shown on a placeholder once its unlock conditions are met.
	/// </summary>
	public string newIconWord;
	
	private FormationUIManager n_FormationPanelManager;
	private DBManager n_DBManager;

	/// <summary>
	/// Non-null exactly while captain switching is active; isCaptainSwitching reads it.
	/// </summary>
	private GameObject CaptainSwitchCoverInstance;
	private string lastCaptainsString;
	
	/// <summary>
	/// Set in Awake, so getInstance returns null before any instance has awoken and returns the
	/// most recent one afterwards.
	/// </summary>
	private static CreateIconManager instance;

	public bool isCaptainSwitching
	{
		get
		{
			return CaptainSwitchCoverInstance != null;
		}
	}

	public static CreateIconManager getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// First click: changes the sprite and points the button's message at the confirm method, so
	/// the same button ends the mode on its next click. Nothing happens if a cover already exists
	/// or no cover prefab is set.
	/// </summary>
	void OnClickSwitchCaptainButton()
	{
		if (CaptainSwitchCoverPrefab && CaptainSwitchCoverInstance == null)
		{
			SwitchBtnFg.spriteName = "switch2";
			UIButtonMessage message = SwitchBtnFg.transform.parent.GetComponent<UIButtonMessage>();
			message.functionName = "OnClickSwitchCaptainButtonConfirm";
			CaptainSwitchCoverInstance = 
				(GameObject) InstantiateTool.InstantiateByPrefab(CaptainSwitchCoverPrefab, transform, 
			                                                              Vector3.one, Vector3.zero, false);
            // Captured before any captain edits so the confirm handler can report both the old and
            // the new captain string.
            lastCaptainsString=n_DBManager.m_FormationDB.F_GetOnFormationCaptainsString();
			
			// Each card icon's change button stays hidden for the duration of the mode and is
			// shown again on confirm.
			if(n_IconArr != null && n_IconArr.Count > 0)
			{
				for (int i=0; i < n_IconArr.Count; i++)
				{
					((GameObject)n_IconArr[i]).GetComponent<IconManager>().n_BtnChange.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Second click: restores the sprite and the message target, and destroys the cover so
	/// isCaptainSwitching turns false.
	/// </summary>
	void OnClickSwitchCaptainButtonConfirm()
	{
		if (CaptainSwitchCoverPrefab && CaptainSwitchCoverInstance != null)
		{
			SwitchBtnFg.spriteName = "switch1";
			UIButtonMessage message = SwitchBtnFg.transform.parent.GetComponent<UIButtonMessage>();
			message.functionName = "OnClickSwitchCaptainButton";
			GameObject.Destroy(CaptainSwitchCoverInstance);
			
			if(n_IconArr != null && n_IconArr.Count > 0)
			{
				for (int i=0; i < n_IconArr.Count; i++)
				{
					((GameObject)n_IconArr[i]).GetComponent<IconManager>().n_BtnChange.gameObject.SetActive(true);
				}
			}
			
			// destSlot carries the captains after the edits; srcSlot carries the string captured
			// when the mode began.
			CommonTool.SendNotifyRequest("MODIFY_TEAM_LEADER", "&destSlot=" + n_DBManager.m_FormationDB.F_GetOnFormationCaptainsString()
			                             + "&srcSlot=" + lastCaptainsString, null);
		}
	}
	
	/// <summary>
	/// index is the icon's tag index, which CreateIcon sets to slot key minus one, so adding one
	/// gives the slot number; for example, the slot 12 icon passes 11 and stores 12 in captain
	/// entry captainIndex.
	/// </summary>
	public void OnClickIconWhileSwitching(int index, int captainIndex)
	{
		if(n_IconArr==null || n_IconArr.Count==0){return;}
		int srcIndex = index+1;
		Debug.Log("captainIndex = " + captainIndex);
		n_DBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationCaptains[captainIndex] = srcIndex;
		 
		OnUpdateCaptainFrame(captainIndex+1);
	}
	/// <summary>
	/// Rebuilds the markers from scratch: each icon's frame and title are disabled, then enabled
	/// again if its TagIndex plus one equals any captain entry. Sprite names are left unchanged.
	/// </summary>
	void OnUpdateCaptainFrame(int iconIndex)
	{
		FormationNetDataType.FormationDataCount captains = n_DBManager.m_FormationDB.F_GetOnFormationDataCount();
		for (int k=0; k<n_IconArr.Count; k++)		//close all frame 
		{
			((GameObject)n_IconArr[k]).GetComponent<IconManager>().n_CaptainFrame.enabled= false;
			((GameObject)n_IconArr[k]).GetComponent<IconManager>().n_CaptainTitle.enabled = false;
			for (int l=0; l<captains.n_FormationCaptains.Length; l++)
			{
				if(((GameObject)n_IconArr[k]).GetComponent<IconManager>().n_BtnIcon.TagIndex+1==captains.n_FormationCaptains[l])
				{
					((GameObject)n_IconArr[k]).GetComponent<IconManager>().n_CaptainFrame.enabled= true;	
					((GameObject)n_IconArr[k]).GetComponent<IconManager>().n_CaptainTitle.enabled = true;
				}
			}
		}
	}
	
	
	//-------------- Public functions  ----------------------------------------------
	public void F_InitIcon(FormationNetDataType.FormationDataCount nFormationDataCount, Dictionary<int,FormationNetDataType.FormationCardData> nCardDataDic)
	{ 
		// Looked up by tag only on first use and cached for the other methods.
		if(n_FormationPanelManager == null)
		{
			n_FormationPanelManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
		}
		
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		IconCount = nCardDataDic.Count;
		Debug.Log("IconCount = " + IconCount);
		
		ScrollPanel = GetComponent<MainUIManager>().ScrollPanel;
		UIDragPanelContents contents = ScrollPanel.GetComponentInChildren<UIDragPanelContents>();
		if (contents != null)
		{
			IconParent = contents.gameObject;
		}
		else
		{
			// The arguments are stored so that the retry half a second later repeats the whole
			// call, and it keeps retrying until the contents appear.
			tmpFormationDataCount = nFormationDataCount;
			tmpCardDataDic = nCardDataDic;
			Invoke("ReTryInitIcon", 0.5f);
			return;
		}
		CreateIcon(nCardDataDic, nFormationDataCount);
		
		if(IconCount<IconMaxCount)
		{
			CreateNewIcon(IconCount, nFormationDataCount);
		}
	}
	// just for android and ios
	private FormationNetDataType.FormationDataCount tmpFormationDataCount;
	/// <summary>
	/// Holds the card dictionary between a deferred F_InitIcon and its retry.
	/// </summary>
	private Dictionary<int,FormationNetDataType.FormationCardData> tmpCardDataDic;
	void ReTryInitIcon()
	{
		F_InitIcon(tmpFormationDataCount, tmpCardDataDic);
	}
	
	/// <summary>
	/// Clear only drops references, so icons from an earlier build must already have been destroyed
	/// by F_ClearAllIcon.
	/// </summary>
	private void CreateIcon(Dictionary<int,FormationNetDataType.FormationCardData> nCardDataDic, FormationNetDataType.FormationDataCount nFormationDataCount)
	{
		if(n_IconArr==null)
		{
			n_IconArr = new ArrayList();
		}
		else
		{
			n_IconArr.Clear();
		}
		
		Debug.Log("CreateIcon say : CurrentIconIndex = " + n_CurrentIconIndex);
		
		foreach(KeyValuePair<int,FormationNetDataType.FormationCardData> mPair in nCardDataDic)
        {
			if(!nCardDataDic.ContainsKey(mPair.Key))
            {   
            	continue;
            }   
           
			int IconIndex = mPair.Key - 1;
			FormationNetDataType.FormationCardData n_cardData = nCardDataDic[IconIndex+1];
			// Keys 1 to 9 map to indices 0 to 8, and keys from 10 up keep their value, so cell 9
			// is never filled.
			IconIndex = mPair.Key<10?mPair.Key - 1:mPair.Key;
			GameObject n_Icon = Instantiate(IconPrefab,new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
			
			n_IconArr.Add(n_Icon);
			// Indices 10 and up are shifted by SubstituteRoot's local position plus (0,
			// 2*(185+adjDis), 0), which is 460 upward with the default adjDis.
			Vector3 adjDisPos = IconIndex >=10? SubstituteRoot.localPosition+new Vector3(0f, 185f + adjDis, 0f)*2:Vector3.zero; 
			n_Icon.transform.parent = IconParent.transform;
			n_Icon.transform.localScale = Vector3.one;
			// With integer division, key 12 gives index 12, so x = 2*125 = 250 and y = -370 before
			// the offset; key 7 gives index 6, so x = 125 and y = -185.
			n_Icon.transform.localPosition = new Vector3(IconIndex%IconRowCount*IconDisWidth, -(IconIndex/IconRowCount*IconDisHeight), 0) + adjDisPos;
			
			// A card whose slot equals captain entry i gets its frame and title enabled, using
			// sprite names for position i+1.
			for (int i=0; i<nFormationDataCount.n_FormationCaptains.Length; i++)
			{
				if(int.Parse(n_cardData.n_CardSlot)==nFormationDataCount.n_FormationCaptains[i])
				{
					n_Icon.GetComponent<IconManager>().n_CaptainFrame.enabled = true;
					n_Icon.GetComponent<IconManager>().n_CaptainTitle.enabled = true;
					n_Icon.GetComponent<IconManager>().n_CaptainFrame.spriteName = "captain"+(i+1);		
					n_Icon.GetComponent<IconManager>().n_CaptainTitle.spriteName = "captain_"+(i+1);
				}
			}

			// Slots 1 to 5 give group 0 and 6 to 9 give 1; from slot 10 the slot is divided by 5
			// without subtracting, so 10 to 14 give 2. The sprite names set below replace those
			// set in the loop above.
			int captainIndex;
			if(int.Parse(n_cardData.n_CardSlot) >= 10)
			{
				captainIndex = int.Parse(n_cardData.n_CardSlot) / 5;
			}
			else
			{
				captainIndex = (int.Parse(n_cardData.n_CardSlot) - 1) / 5;
			}
			Debug.Log ("created -> captainIndex = " + captainIndex);
			n_Icon.GetComponent<IconManager>().n_CaptainFrame.spriteName = "captain" + (captainIndex + 1);
			n_Icon.GetComponent<IconManager>().n_CaptainTitle.spriteName = "captain_" + (captainIndex + 1);

			n_Icon.GetComponent<IconManager>().F_SetIconTagIndex(mPair.Key-1, captainIndex);
			n_Icon.GetComponent<IconManager>().n_LabelLevel.text = n_cardData.n_CardLevel;
			
			GeneralConfigDB.generalBase baseInfo = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(n_cardData.n_CardID));
			// The frame level has a floor of 2: start 1 gives Frame_2, and start 4 gives Frame_4.
			int frameLevel = baseInfo.start >=2?baseInfo.start:2;
			n_Icon.GetComponent<IconManager>().n_IconFrame.spriteName = "Frame_" + frameLevel;
			
			n_DBManager.gameObject.GetComponent<AtlasManager>().
					F_ChangeCardAtlas(n_Icon.GetComponent<IconManager>().n_BtnIcon.GetComponentInChildren<UISprite>().gameObject,
									 n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(n_cardData.n_CardID)).pic,
						              AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
        }
	}

	/// <summary>
	/// Appends up to three placeholders in a fixed order, one for each description id that is not
	/// -1; each one advances adjIconIndex so the next one takes the following cell.
	/// </summary>
	private void CreateNewIcon(int n_NewIconIndex, FormationNetDataType.FormationDataCount nFormationDataCount)
	{
		if(n_NewIconArr==null)
		{
			n_NewIconArr = new ArrayList();
		}
		else
		{
			n_NewIconArr.Clear();
		}
		
		// Uses the same mapping as CreateIcon, so with 9 cards the first placeholder goes to index
		// 10, while with 8 cards it stays at 8.
		int adjIconIndex = n_NewIconIndex<9 ? n_NewIconIndex : n_NewIconIndex+1;
		Vector3 adjDisPos = adjIconIndex>=10 ? SubstituteRoot.localPosition+new Vector3(0f, 185f + adjDis, 0f)*2:Vector3.zero;		//!!!!!!!!!!!!!!!!!!!!!!!!!!!!!必须与前面部分convert完全一致
		if(nFormationDataCount.n_FormationOpenLevelDescription!=-1)
		{
			GameObject n_NewIcon = Instantiate(NewIconPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		
			n_NewIconArr.Add(n_NewIcon);
			n_NewIcon.transform.parent = IconParent.transform;
			n_NewIcon.transform.localScale = Vector3.one;
			n_NewIcon.transform.localPosition = new Vector3(adjIconIndex%IconRowCount*IconDisWidth, -(adjIconIndex/IconRowCount*IconDisHeight), 0) + adjDisPos;

			string lvTips = n_DBManager.F_GetStrById(nFormationDataCount.n_FormationOpenLevelDescription);
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconTipsLable.GetComponent<UILabel>().text = lvTips;
			
			// With 9 cards the group is 2, matching slot 10; otherwise it is count/5, so 7 cards
			// give 1.
			int adjCaptainIndex = n_NewIconIndex==9?2:n_NewIconIndex/5;
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconButton.GetComponent<MainUIButton>().F_SetIconTagIndex(1, adjCaptainIndex);
			adjIconIndex++;
			
			// The leading digits are read according to length: 4 takes one digit, 5 takes two and
			// 6 takes three. Any other length leaves 0, which every non-negative level meets, and
			// int.Parse throws if the sliced characters are not digits.
			int playerLevel = 0;
			switch (lvTips.Length)
			{
			case 4:
				playerLevel = int.Parse(lvTips.Substring(0, 1));
				break;
			case 5:
				playerLevel = int.Parse(lvTips.Substring(0, 2));
				break;
			case 6:
				playerLevel = int.Parse(lvTips.Substring(0, 3));
				break;
			}
			print ("^-^-------------get word level = " + playerLevel);
			print ("^-^-------------get player level = " + n_DBManager.m_PlayerDB.F_getPlayerLv());
			if(n_DBManager.m_PlayerDB.F_getPlayerLv() >= playerLevel)
			{
				n_NewIcon.GetComponent<NewIconManager>().n_NewIconTipsLable.GetComponent<UILabel>().text = newIconWord;
				n_NewIcon.GetComponent<NewIconManager>().n_Background.spriteName = "AddBackground";
			}
		}
		if(nFormationDataCount.n_FormationOpenFriendDescription!=-1)
		{
			// Recomputed because the previous placeholder may have moved adjIconIndex to 10 or
			// beyond.
			adjDisPos = adjIconIndex>=10 ? SubstituteRoot.localPosition+new Vector3(0f, 185f + adjDis, 0f)*2:Vector3.zero;
			GameObject n_NewIcon = Instantiate(NewIconPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			
			n_NewIconArr.Add(n_NewIcon);
			n_NewIcon.transform.parent = IconParent.transform;
			n_NewIcon.transform.localScale = Vector3.one;
			n_NewIcon.transform.localPosition = new Vector3(adjIconIndex%IconRowCount*IconDisWidth, -(adjIconIndex/IconRowCount*IconDisHeight), 0) + adjDisPos;
		
			string friendTips = n_DBManager.F_GetStrById(nFormationDataCount.n_FormationOpenFriendDescription);
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconTipsLable.GetComponent<UILabel>().text = friendTips;
			int adjCaptainIndex = n_NewIconIndex==9?2:n_NewIconIndex/5;
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconButton.GetComponent<MainUIButton>().F_SetIconTagIndex(2, adjCaptainIndex);
			adjIconIndex++;

			// Values are sliced according to length: 9 reads one digit at position 0 and one at 3,
			// 11 reads two at 0 and two at 4, and 12 reads three at 0 and two at 5. Other lengths
			// leave both values at 0.
			int playerLevel = 0;
			int friendCount = 0;
			switch (friendTips.Length)
			{
			case 9:
				playerLevel = int.Parse(friendTips.Substring(0, 1));
				friendCount = int.Parse(friendTips.Substring(3, 1));
				break;
			case 11:
				playerLevel = int.Parse(friendTips.Substring(0, 2));
				friendCount = int.Parse(friendTips.Substring(4, 2));
				break;
			case 12:
				playerLevel = int.Parse(friendTips.Substring(0, 3));
				friendCount = int.Parse(friendTips.Substring(5, 2));
				break;
			}
			// Both the player level and the friend list size must reach the parsed values.
			if(n_DBManager.m_PlayerDB.F_getPlayerLv() >= playerLevel && n_DBManager.m_FriendDB.FriendListDataArr.Count >= friendCount)
			{
				n_NewIcon.GetComponent<NewIconManager>().n_NewIconTipsLable.GetComponent<UILabel>().text = newIconWord;
				n_NewIcon.GetComponent<NewIconManager>().n_Background.spriteName = "AddBackground";
			}
			
		}
		if(nFormationDataCount.n_FormationOpenMicroBlogDescription!=-1)
		{
			// From index 9 on, the index is bumped by one more, so 10 becomes 11. This offset adds
			// (0, 370, 0) without adjDis, and the tag passes -1 as the group.
			adjIconIndex = adjIconIndex >= 9? adjIconIndex + 1 : adjIconIndex;
			adjDisPos = adjIconIndex>=10 ? SubstituteRoot.localPosition+new Vector3(0f, 185f, 0f)*2:Vector3.zero;
			GameObject n_NewIcon = Instantiate(NewIconPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			
			n_NewIconArr.Add(n_NewIcon);
			n_NewIcon.transform.parent = IconParent.transform;
			n_NewIcon.transform.localScale = Vector3.one;
			n_NewIcon.transform.localPosition = new Vector3(adjIconIndex%IconRowCount*IconDisWidth, -(adjIconIndex/IconRowCount*IconDisHeight), 0) + adjDisPos;
		
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconTipsLable.GetComponent<UILabel>().text = n_DBManager.F_GetStrById(nFormationDataCount.n_FormationOpenMicroBlogDescription);
			n_NewIcon.GetComponent<NewIconManager>().n_NewIconButton.GetComponent<MainUIButton>().F_SetIconTagIndex(3, -1);
		}	
	}
	
	/// <summary>
	/// Removes element 0 once per original entry and destroys it. The length is captured first
	/// because the list shrinks on each pass.
	/// </summary>
	public void F_ClearAllIcon()
	{
		if(n_IconArr!=null && n_IconArr.Count>0)
		{
			for(int i=0, length = n_IconArr.Count; i<length; i++)
			{
				GameObject RemoveIcon = (GameObject)n_IconArr[0];
				Destroy(RemoveIcon);
				n_IconArr.RemoveAt(0);
			}
		}
		if(n_NewIconArr!=null && n_NewIconArr.Count>0)
		{
			for(int i=0, length = n_NewIconArr.Count; i<length; i++)
			{
				GameObject RemoveIcon = (GameObject)n_NewIconArr[0];
				Destroy(RemoveIcon);
				n_NewIconArr.RemoveAt(0);
			}	
		}
		n_CurrentIconIndex = 0;
	}
	
	private void F_ClearNewIcon()
	{
		if(n_NewIconArr!=null && n_NewIconArr.Count>0)
		{
			for(int i=0, length = n_NewIconArr.Count; i<length; i++)
			{
				GameObject RemoveIcon = (GameObject)n_NewIconArr[0];
				Destroy(RemoveIcon);
				n_NewIconArr.RemoveAt(0);
			}
		}
	}
	
	// for android and ios
	void ReTryNewInitIcon()
	{
		F_NewIconButton();
	}
	/// <summary>
	/// Full rebuild from the formation database that destroys the existing icons first and retries
	/// after 0.6 seconds if the drag contents are absent. It needs the managers cached by
	/// F_InitIcon.
	/// </summary>
	public void F_NewIconButton()
	{
		F_ClearAllIcon();
		ScrollPanel = n_FormationPanelManager.n_MainUI.GetComponent<MainUIManager>().ScrollPanel;
		UIDragPanelContents contents = ScrollPanel.GetComponentInChildren<UIDragPanelContents>();
		// only in android and iOS
		if (contents != null)
		{
			IconParent = ScrollPanel.GetComponentInChildren<UIDragPanelContents>().gameObject;
		}
		else
		{
			Invoke("ReTryNewInitIcon", 0.6f);
			return;
		}
		// With the default of 8, a formation of 7 cards gets a fixed panel, while 8 or more cards
		// can be dragged.
		if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count < CanScrollDataCount)
		{
			ScrollPanel.GetComponent<UIDraggablePanel>().enabled = false;
		}
		else
		{
			ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
		}
		CreateIcon(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic(),n_DBManager.m_FormationDB.F_GetOnFormationDataCount());
		
		IconCount = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count;
		if(IconCount<IconMaxCount)
		{
			CreateNewIcon(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count, n_DBManager.m_FormationDB.F_GetOnFormationDataCount());
		}
	}
}
