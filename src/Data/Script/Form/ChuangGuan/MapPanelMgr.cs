/*
 * Places one button per configured scene on the map and keeps them refreshed. Start creates the
 * buttons once from ClearanceConfig, OnEnable reapplies each scene's sprite, and InitMapBtn
 * redraws their description labels. A button click selects that scene's points and asks
 * ChuangGuanView for the point layer.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapPanelMgr : EventHandler {
	
	public GameObject Pre_PointBtn;
	public ChuangGuanView ChuangGuan_View;
	
	private int scenceNum = 0;
	
	List<GameObject> m_PointList = new List<GameObject>();
	
	
	void Start () {
		scenceNum = m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetScenceNum();
		if(m_PointList.Count == 0){
		for(int i = 0; i < scenceNum; ++i)
		{
			CreatPointBtn(m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetScenceByIndex(i));
		}
		}
	}
	
	void EnableImage(){
		Debug.Log("EnableImage____________");
		// Unity runs OnEnable before Start, so on the first enable the list is still empty and
		// nothing is set. Later re-enables refresh every button's sprite.
		if(m_PointList.Count > 0){
		for(int i = 0; i < scenceNum ; ++i){
			m_PointList[i].GetComponent<CheckPointBtnGrp>().SetImage(m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetScenceByIndex(i).spr);
			}
		}
		}
	
	void OnEnable(){
		EnableImage();
	}
	
	public void InitMapBtn(){
		safeUseDB();
		m_DBMgr.m_checkDB.F_GetScenceCoolDown();
		for(int i = 0 ; i < m_PointList.Count ; ++i){
			m_PointList[i].GetComponent<CheckPointBtnGrp>().drawDescLab();
		}
	}
	
	void CreatPointBtn(ClearanceConfigDB.CheckScence scenceInfo){
		Debug.Log("scenceInfo = " + scenceInfo.spr);
		if(scenceInfo != null)
		{
			GameObject tmp = (GameObject)Instantiate(Pre_PointBtn);
			if(tmp != null)
			{
				// A scene with Id 3 yields a button named "PointBtn3", placed at the scene's
				// configured PosX and PosY.
				tmp.name = "PointBtn"+scenceInfo.Id;
			tmp.transform.parent = transform;
			tmp.transform.localPosition = new Vector3(scenceInfo.PosX, scenceInfo.PosY , 0);
			tmp.transform.localScale = new Vector3(1f,1f,1f);
			m_PointList.Add(tmp);
			tmp.GetComponent<CheckPointBtnGrp>().F_InitPointBtn(scenceInfo.Id,m_DBMgr.F_GetStrById(scenceInfo.Name),scenceInfo.spr,scenceInfo.NeedLv);
			}
			
		}
		
	}
	void OnPointBtnClick(int BtnId){
		m_DBMgr.m_checkDB.F_GetPointStyle(BtnId);
		
		ChuangGuan_View.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.point);
	}
	/// <summary>
	/// The body is empty, so any event routed here is ignored.
	/// </summary>
	public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2) {
		
	}
}
