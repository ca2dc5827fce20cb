/*
 * Shows newly obtained cards one at a time as a rising popup. F_Add_list_CardId queues an id, and
 * checkOpenSwitch activates the object and shows the head of the queue through changerView.
 * checkId_BelongDB checks the general, weapon, props and shatter configs in that order; the first
 * one that recognises the id supplies the icon, set through AtlasManager, and the name string.
 * Update raises the popup for 40 frames, then drops the head and shows the next id or hides the
 * object. OnEnable also sends a bag item-count request.
 */
using UnityEngine;
using System.Collections.Generic; 
public class OpenPlayerBoxPre: MonoBehaviour {
		
	

	private DBManager script_DBManager;
	private AtlasManager script_AtlasManager;
	private DelegateMgr script_DelegateMgr;
	public GameObject pic;
	public UILabel lbl;
	private bool IsSwitch;
	private int n_TimeCtl;
	 
	private int n_CID;
	
	/// <summary>
	/// Pending card ids in arrival order. Index 0 is the one currently on screen.
	/// </summary>
	private List<long> list_CardId = new List<long>();
	
	private ThreadSafeHandle n_Handle;
	
	public OpenPlayerBoxPre()
	{
	}
	
	
	public void F_Init(int nCardId)
	{
		n_CID = nCardId;
	}
	
	public void changerView(int nCardId)
	{
		n_CID = nCardId;
		
		FindDB();
		
		// This turns the int into a long through its text form. The number itself does not change.
		long nCardIdLong = long.Parse(nCardId.ToString());
		checkId_BelongDB (nCardIdLong);
		
	}
	
	/// <summary>
	/// If no config recognises the id, the picture and label keep whatever they showed before.
	/// </summary>
	private void checkId_BelongDB(long tmpCardID)
	{
		if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(tmpCardID))
		{
			string n_PicName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(tmpCardID).pic;
			script_AtlasManager.F_ChangeCardAtlas(pic,n_PicName, AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite, false,false);
			int nameId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(tmpCardID).name;
			lbl.text = script_DBManager.F_GetStrById(nameId);
			
		}else if(script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(tmpCardID))
		{
			string n_PicName = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(tmpCardID).pic;
			script_AtlasManager.F_ChangeCardAtlas(pic,n_PicName, AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite, false,false);
			int nameId = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(tmpCardID).name;
			lbl.text = script_DBManager.F_GetStrById(nameId);
			
		}else if(script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(tmpCardID))
		{
			string n_PicName = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(tmpCardID).pic;
			script_AtlasManager.F_ChangeCardAtlas(pic,n_PicName, AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite, false,false);
			int nameId = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(tmpCardID).nameId;
			lbl.text = script_DBManager.F_GetStrById(nameId);
			
		}else if(script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(tmpCardID))
		{
			string n_PicName = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(tmpCardID).strPicName;
			script_AtlasManager.F_ChangeCardAtlas(pic,n_PicName, AtlasManager.ImageType.Icon,AtlasManager.SpriteType.FilledSprite, false,false);
			int nameId = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(tmpCardID).nShatterNameId;
			lbl.text = script_DBManager.F_GetStrById(nameId);
			
		}
		
	}
	
	//检查跳动开关
	private void checkOpenSwitch()
	{
		if (list_CardId.Count > 0) 
		{
			IsSwitch = true;
			gameObject.SetActiveRecursively(true);
			
			// Only the head is shown. It stays on screen until Update removes it.
			changerView((int)list_CardId[0]);
		}else
		{
			IsSwitch = false;
			gameObject.SetActiveRecursively(false);
		}
	}
 
	public void F_Add_list_CardId(long nCardId)
	{
		// n_CID is set before checkOpenSwitch activates the object. Otherwise the OnEnable that
		// activation triggers would see no card and hide it again.
		n_CID = (int)nCardId;
		list_CardId.Add(nCardId);
		checkOpenSwitch();
	}
	
	void Start () 
	{
		FindDB();
	}
	
	
	
	void OnEnable()
	{
		FindDB();
		
		if (script_DBManager != null)
		{
			// The request passes a callback taken from ThreadSafeHandle, found on the NetManager
			// object.
			script_DBManager.m_BagDB.F_SendItemCountRequest(n_Handle.F_GetShowBagCapacityFullAppDelegate());
		}
		
		// An object enabled without a positive card id hides itself straight away.
		if (n_CID <= 0)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	
	void OnDisable()
	{
		// Clearing the id means a later enable needs a fresh card before it stays visible.
		n_CID = 0;
	}
	
	void Update () 
	{
		if (IsSwitch)
		{
			gameObject.transform.Translate(Vector3.up * Time.deltaTime * 0.02f);
			
			n_TimeCtl ++;
			if (n_TimeCtl >= 40)
			{
				n_TimeCtl = 0;
				
				// Removes the card that has just been shown, then checkOpenSwitch decides whether
				// another follows.
				list_CardId.RemoveAt(0);
				checkOpenSwitch();
				
				// Puts the popup back at its start point after moving it, so the next card rises
				// from (0, -255, -10).
				gameObject.transform.localPosition = new Vector3(0,-255,-10);
			}
			
		}
	}
	
	
	
	private void FindDB()
	{
		// With no DBManager-tagged object, every reference stays null. OnEnable's null check then
		// skips the bag request.
		if(GameObject.FindGameObjectWithTag("DBManager") == null)
		return;
		
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(script_AtlasManager == null)
		{	
			script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		
		if(script_DelegateMgr == null)
		{
			script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
		
		if(n_Handle == null)
		{
			n_Handle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
		}
	}
	
	
}
