/*
 * Builds a vertical list of friend entries from prefab copies and keeps a count label ending in
 * "/5" up to date. Each added entry goes one row below the previous one. m_Tmp keeps the created
 * objects so F_Clear_GouGou can reset their check state without destroying them.
 */
using UnityEngine;
using System.Collections;

public class FriendListGrp : MonoBehaviour {
	public GameObject Pre_FriendInfo;
	
	public UILabel FriendNumLab;
	
	private DBManager m_DBMgr;
	
	int m_friendAddNum = 0;
	float m_listStartX ;
	float m_listStartY = 223f;
	float m_listH = 108f;
	private ArrayList m_Tmp = new ArrayList();
	
	private DelegateMgr m_DelegateMgr;
	
	public void F_AddFriendList(FriendNetDataType.FriendData data){
		safeUseDb();
		OnClickFriend();
		
		GameObject tmp = (GameObject)Instantiate(Pre_FriendInfo);
		tmp.name = "alertCamera";
		tmp.transform.parent = transform;
		// Row n sits at 223 - 108*n, so the third entry (n = 2) lands at y = 7, with z fixed at
		// -1.
		tmp.transform.localPosition = new Vector3 (m_listStartX, m_listStartY - m_listH * m_friendAddNum, -1f);
		tmp.transform.localScale = new Vector3 (1f, 1f, 1f);
		tmp.GetComponent<SelectFriendItem>().F_SetFriendInfo(data.n_Name,data.n_ATKCount,data.n_Account);
		
		m_friendAddNum ++;

		m_Tmp.Add(tmp);
		}
	
	public void F_CleanList(){
		m_friendAddNum = 0;
		m_Tmp.Clear();
		Transform[] _objects = gameObject.GetComponentsInChildren<Transform>();
		// Index 0 is the group's own Transform, so starting at 1 destroys only its descendants.
		for(int i = 1 ; i < _objects.Length; i++){
			Destroy(_objects[i].gameObject);
			}
	}
	
	
	
	void OnClickFriend()
	{
		// Counts the comma-separated entries stored under ChuangGuanFriend. An empty value gives 0
		// and "a,b" gives 2.
		string ClearBaseFriend = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty);
		int tmpCountFriend = 0;
		if(ClearBaseFriend!= string.Empty){
		string[] tmpFriend = ClearBaseFriend.Split(',');
		tmpCountFriend = tmpFriend.Length;
		}
		FriendNumLab.text  = m_DBMgr.F_GetStrById(86) + tmpCountFriend.ToString() + "/5" ;
	}
	
	void safeUseDb(){
		if(m_DBMgr == null){
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(m_DelegateMgr == null)
		{
			m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
	
	public void F_Clear_GouGou()
	{
		safeUseDb();
		m_friendAddNum = 0;
		// Resets the row counter, so the next added entry starts again at the top row.
		FriendNumLab.text = m_DBMgr.F_GetStrById(86) + m_friendAddNum + "/5" ;
		
		for(int i = 0 ; i < m_Tmp.Count ; i++)
		{
			GameObject tmpObj = (GameObject)m_Tmp[i];
			tmpObj.GetComponent<SelectFriendItem>().F_Clear_m_isCheck();
		}
	}
}
