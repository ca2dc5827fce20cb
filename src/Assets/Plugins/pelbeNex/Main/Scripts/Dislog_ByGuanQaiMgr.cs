/*
 * Runs a two-sided dialogue box that plays a queue of dialogue ids, switching the speaking side
 * between left and right on each step. Callers fill the queue with AddDialogueData and may set a
 * finish callback before Start runs. Start looks up the atlas and database components, hides the
 * panels and shows the first entry. Each SetData call consumes the head id, writes its text, sets
 * the portraits and names and flags which side to highlight, and Update applies that flag on the
 * next frame. When the queue is empty the box destroys itself and fires the delegate and the
 * SendMessage callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class Dislog_ByGuanQaiMgr : MonoBehaviour {
	
	/// <summary>
	/// Each side array is used by position: 0 is the portrait sprite, 2 holds a UILabel for the
	/// name, and 1 is shown or hidden with the name. Both arrays need at least three entries.
	/// </summary>
	public GameObject[] Obj_Left;
	public GameObject[] Obj_Right;	
	public GameObject NeiRong;

	
	#region -----参数列表------
	System.Timers.Timer m_Ctrler;
	Vector3 Pic_Vec = new Vector3(0,0,0);
	/// <summary>
	/// Pending highlight request, stored as an int ShowLOrR value; Update applies it once and
	/// resets it to none.
	/// </summary>
	int IsShowLeft = 0; 
	/// <summary>
	/// Side that spoke last; SetData flips it before showing each entry.
	/// </summary>
	int IsShowLeftEx = 0; 
	public enum ShowLOrR{		
		none = 0,		
		Left ,		
		Right,			
	}
	int  NextDislogShow = 1000; //1000毫秒=1s
	AtlasManager script_AtlasManager;
	DBManager script_DBManager;
	List<int> m_dialogueListId = new List<int>();	
	/// <summary>
	/// Id of the previous left-side entry, kept so the next right-side step can redraw the player
	/// portrait. 0 means none, and AddDialogueData never queues 0.
	/// </summary>
	int n_lastId;
	CustomDelegate.AppDelegate m_AppDelegate;
	#endregion
	
	
	
	 
	#region  ---成员接口---
	public GameObject evenReceiver;
	public string callWhenFinished;
	#endregion
		
	#region  ---系统接口---
	void Start () {
		// Both managers are taken from the one object tagged DBManager.
		script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();	
		
		if(script_DBManager == null)
		{script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();}
		Init();	
		// Starting from Right makes the first SetData flip to Left, so the first entry is always
		// shown on the player side.
		IsShowLeftEx = 2;
		NextDislog();
	}
	
	void Update () {				
		if (IsShowLeft == (int)ShowLOrR.Left) {
			IsShowLeft = (int)ShowLOrR.none;
			F_ShowLeftOrRight(ShowLOrR.Left);			
		} else if (IsShowLeft == (int)ShowLOrR.Right) {
			IsShowLeft = (int)ShowLOrR.none;
			F_ShowLeftOrRight(ShowLOrR.Right);			
		}
	}	
	
	void OnDestroy(){
		if (m_Ctrler != null) {
			m_Ctrler.Stop();	
		}
	}
	#endregion
	
		
	#region -----	 函数调用------
	void Init(){		
		for(int i=0;i<Obj_Left.Length;i++){
				Obj_Left[i].SetActiveRecursively(false);
		}
		for(int i=0;i<Obj_Right.Length;i++){
				Obj_Right[i].SetActiveRecursively(false);
		}
		Obj_Left[0].SetActiveRecursively(false);		
		Obj_Right[0].SetActiveRecursively(false);
		NeiRong.SetActiveRecursively(true);	
		
		// Only the left portrait's scale is recorded, and both ShowSpr_L and ShowSpr_R scale from
		// it, so the two portraits should share a base size.
		Pic_Vec = new Vector3(Obj_Left[0].transform.localScale.x,Obj_Left[0].transform.localScale.y,Obj_Left[0].transform.localScale.z);
	}
	
	void SetName(int PlayerId,int NpcId){		
		string str;
		str = CheckCardIdBy_returnName(PlayerId);
		Obj_Left[2].GetComponent<UILabel>().text = str;
		
		str = CheckCardIdBy_returnName(NpcId);
		Obj_Right[2].GetComponent<UILabel>().text = str;
	}

	/// <summary>
	/// 是否显示左底图
	/// </summary>
	/// <param name="IsShow">true设底图为正常值false为缩小值，并且遮住左底图</param>
	void ShowSpr_L(bool IsShow){	
		if(IsShow){
			Obj_Left[0].transform.localScale = new Vector3(Pic_Vec.x*(1f),Pic_Vec.y*(1f),1);
		}else{
			// The dimmed side shrinks to 80 percent, e.g. a base scale of (200,300) becomes
			// (160,240); z is forced to 1 either way.
			Obj_Left[0].transform.localScale = new Vector3(Pic_Vec.x*(0.8f),Pic_Vec.y*(0.8f),1);			
		}	
		Obj_Left[1].SetActiveRecursively(IsShow);
		Obj_Left[2].SetActiveRecursively(IsShow);
	}
	
	/// <summary>
	/// 是否显示右底图
	/// </summary>
	/// <param name="IsShow">true设底图为正常值false为缩小值，并且遮住右底图</param>
	void ShowSpr_R(bool IsShow){	
		if(IsShow){
			Obj_Right[0].transform.localScale = new Vector3(Pic_Vec.x*(1f),Pic_Vec.y*(1f),1);
		}else{
			Obj_Right[0].transform.localScale = new Vector3(Pic_Vec.x*(0.8f),Pic_Vec.y*(0.8f),1);
		}		
		Obj_Right[1].SetActiveRecursively(IsShow);
		Obj_Right[2].SetActiveRecursively(IsShow);	
	}
	/// <summary>
	/// 设置Player端的精灵贴图
	/// </summary>
	/// <param name="nCardId">精灵Id</param>
	void SetSprite_Player(int nCardId){
		string name = CheckCardIdBy(nCardId);
		script_AtlasManager.F_ChangeCardAtlas(Obj_Left[0],name,AtlasManager.ImageType.Background,AtlasManager.SpriteType.FilledSprite,false,false);							
		UnityEngine.Debug.Log("leftname==========="+  nCardId);
		string str;
		str = CheckCardIdBy_returnName(nCardId);
		Obj_Left[2].GetComponent<UILabel>().text = str;
		Obj_Left[0].SetActiveRecursively(true);
		
	}
	/// <summary>
	/// 设置Npc端的精灵贴图
	/// </summary>
	/// <param name="nCardId">精灵Id</param>
	void SetSprite_Npc(int nCardId){		
		string name = CheckCardIdBy(nCardId);
		script_AtlasManager.F_ChangeCardAtlas(Obj_Right[0],name,AtlasManager.ImageType.Background,AtlasManager.SpriteType.FilledSprite,false,false);								
		UnityEngine.Debug.Log("rightname==========="+  nCardId);
		string str;
		str = CheckCardIdBy_returnName(nCardId);
		// SetData passes -1 to hide the right name and portrait instead of showing a card.
		if (nCardId == -1) {
			Obj_Right[2].SetActiveRecursively(false);
			Obj_Right[0].SetActiveRecursively(false);
		} else {
			Obj_Right[2].GetComponent<UILabel>().text = str;		
			Obj_Right[0].SetActiveRecursively(true);			
		}				 
	}
	
	 
	
	
	/// <summary>
	/// On the first enable this runs before Start, while script_DBManager is still null, so only
	/// later re-enables advance the dialogue here.
	/// </summary>
	void OnEnable(){
		IsShowLeft = (int)ShowLOrR.Right;
		if(script_DBManager != null)
		{
			NextDislog();
		}
	}
	
	
	/// <summary>
	/// Trace with queue [a,b,c]. The first call shows a on the left with lord(a), previews lord(b)
	/// on the right and stores a. The second shows b on the right and redraws lord(a) on the left
	/// from n_lastId. The third shows c on the left and, since c is last, sets lord(c) again. The
	/// fourth finds the queue empty and ends the dialogue.
	/// </summary>
	void SetData(){			 
		if(m_dialogueListId.Count > 0){
			if(IsShowLeftEx == (int)ShowLOrR.Right){
					IsShowLeftEx = (int)ShowLOrR.Left;
			}else{
				IsShowLeftEx = (int)ShowLOrR.Right;
			}			
			IsShowLeft = IsShowLeftEx;

			StoryObstacleConfigDB.dialogueConfigBasic m_dialogueConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.Getdialoguestr(m_dialogueListId[0]);
			F_SetNeiRong(m_dialogueConfigBasic.m_dialogueStr);
			if(IsShowLeftEx == (int)ShowLOrR.Left){
				SetSprite_Player(m_dialogueConfigBasic.m_lordID);					
			}else{	
				SetSprite_Npc(m_dialogueConfigBasic.m_lordID);		
			}	

			// A single-entry queue with no earlier left entry leaves the right side empty and
			// removes the entry itself.
			if(m_dialogueListId.Count == 1 && n_lastId == 0){
				SetSprite_Npc(-1);
				m_dialogueListId.RemoveAt(0);
				return;
			}

			// On a left step with more entries waiting, the right portrait previews the next
			// entry's speaker.
			if(IsShowLeft == (int)ShowLOrR.Left && m_dialogueListId.Count > 1){
				m_dialogueConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.Getdialoguestr(m_dialogueListId[1]);
				SetSprite_Npc(m_dialogueConfigBasic.m_lordID);
				n_lastId = m_dialogueListId[0];
			}else if (m_dialogueListId.Count == 1){
				m_dialogueConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.Getdialoguestr(m_dialogueListId[0]);
				SetSprite_Player(m_dialogueConfigBasic.m_lordID);
			}else{
				m_dialogueConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.Getdialoguestr(n_lastId);
				SetSprite_Player(m_dialogueConfigBasic.m_lordID);
			}
				 
			m_dialogueListId.RemoveAt(0);				 
		}else{
			SkipDialogue();
		}
	}
	
	public void SkipDialogue(){		
		// Destroy takes effect at the end of the frame, so the delegate and message below still
		// run.
		Destroy(gameObject);	
		if(m_AppDelegate != null){
			m_AppDelegate();
		}	
		if(evenReceiver && !string.IsNullOrEmpty(callWhenFinished)){
			evenReceiver.SendMessage(callWhenFinished);					
		}
	}
	
	void NextDislog(){		
		// Both portraits are hidden first; SetSprite_Player and SetSprite_Npc re-enable the ones
		// the new entry uses.
		Obj_Left[0].SetActiveRecursively(false);		
		Obj_Right[0].SetActiveRecursively(false);
			SetData();
	}
	
	
	/// <summary>
	/// 检测对应的Cardid是什么卡牌或者道具或者武器或者碎片
	/// </summary>
	/// <param name="nCardId">N card identifier.</param>
	string CheckCardIdBy(int nCardId){
		string strPicName = null;
		// Categories are tested in this order and the first match wins; props read the picture
		// from m_PropsDB rather than from the config.
		if(script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId)){
			strPicName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById (nCardId).pic; 
		}else if(script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId)){
			strPicName = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic; 
		}else if(script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId)){
			strPicName = script_DBManager.m_PropsDB.F_GetPropInfoById (nCardId).propBase.pic;			
		}else if(script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId)){
			strPicName = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName; 
		}
		
		
		// An id that matches no category logs an error and falls back to a fixed sprite name.
		if(strPicName == null)
		{		
			UnityEngine.Debug.LogError ("______CheckCardIdBy______:::  " + nCardId);
			return "JS_0007.png";
		}
		return strPicName;	
	}
	
	
	/// <summary>
	/// 检测对应的Cardid是什么卡牌或者道具或者武器或者碎片
	/// </summary>
	/// <param name="nCardId">N card identifier.</param>
	string CheckCardIdBy_returnName(int nCardId){
		int nNameId = 0;
		string strName = null;
		if(script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId)){
			nNameId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById (nCardId).name;
		}else if(script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId)){
			nNameId = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).name;
		}else if(script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId)){
			nNameId = script_DBManager.m_PropsDB.F_GetPropInfoById (nCardId).propBase.nameId;			
		}else if(script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId)){
			nNameId = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).nShatterNameId;
		}
		 
		
		// An id that matches no category keeps nNameId at 0 and yields the text "Loading".
		if(nNameId > 0)		
		{
			strName = script_DBManager.F_GetStrById (nNameId); 
			// This name id is replaced by the logged-in player's name from the login data.
			if(nNameId == 60400){
				strName = script_DBManager.m_LoginDB.F_GetLoginValue().m_strName;
			}
		}else{
			strName = "Loading";
		}		
		return strName;	
	}
	
	/// <summary>
	/// 设置Dialogdata内容
	/// </summary>
	/// <param name="_str">_str.</param>
	public void F_SetNeiRong(string _str){
		NeiRong.GetComponent<UILabel>().text = _str;
	}
	
	public void F_ShowLeftOrRight(ShowLOrR n_ShowLOrR){
		// Passing none changes neither side.
		if (n_ShowLOrR == ShowLOrR.Left) {
			ShowSpr_L(true);
			ShowSpr_R(false);
		}else if (n_ShowLOrR == ShowLOrR.Right) {
			ShowSpr_L(false);
			ShowSpr_R(true);
		}
	}
	
	public void AddDialogueData(int _id){
		// Ids of zero or below are dropped, which keeps 0 free as the "none" value of n_lastId.
		if(_id > 0)
			m_dialogueListId.Add(_id);		 
	}
	
	/// <summary>
	/// Calling with no argument clears any earlier callback.
	/// </summary>
	public void SetCallFun(CustomDelegate.AppDelegate _nAppDelegate = null){
		m_AppDelegate = _nAppDelegate;
	}
	
	/// <summary>
	/// If the list is cleared before the next SetData, that call ends the dialogue at once through
	/// SkipDialogue.
	/// </summary>
	public void ClearDialogueList(){
		m_dialogueListId.Clear();
	}
	
	#endregion
	
	
	
	
}
