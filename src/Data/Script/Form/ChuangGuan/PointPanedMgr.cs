/*
 * Builds the stage layer for the current scene: one tab button per wave and a grid of monster
 * buttons, all instantiated from prefabs under this object. InitPointLayer destroys the buttons
 * from any earlier build, then reads counts and monster ids from the check DB to create new ones.
 * A monster button click, sent up as OnClickMonsterBtn, switches the view to the fight layer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 闯关的小关卡层: 当前场景每一波一个 tab (PointTabBtnGrp), 当前波的怪物按钮 (PointMonstBtn);
/// 点怪物 (OnClickMonsterBtn) 进入战斗层.
/// </summary>
public class PointPanedMgr : MonoBehaviour {

	public GameObject Pre_TabBtn;
	public GameObject Pre_MonstBtn;
	public ChuangGuanView ChuangGuan_View;

	public Vector3 TabBtnStartPos = new Vector3(-240f, 330f, 0f);
	public Vector3 TabBtnDistance = new Vector3(120f, 0f, 0f);
	public Vector3 MonstBtnStartPos = new Vector3(-160f, 160f, 0f);
	public Vector3 MonstBtnDistance = new Vector3(160f, -200f, 0f);	//x: 列距, y: 行距
	public int MonstBtnCountPerRow = 3;

	private List<GameObject> m_TabList = new List<GameObject>();
	private List<GameObject> m_MonstList = new List<GameObject>();
	private DBManager m_DBMgr;

	/// <summary>
	/// 按当前场景重建 tab 和怪物按钮
	/// </summary>
	public void InitPointLayer(){
		safeUseDb();
		// Old buttons are destroyed first so a rebuild does not stack duplicates.
		ClearList(m_TabList);
		ClearList(m_MonstList);

		int waveNum = m_DBMgr.m_checkDB.F_GetScencePointNum();
		for(int i = 0; i < waveNum; ++i)
		{
			GameObject tab = CreatBtn(Pre_TabBtn, "PointTab" + (i + 1), TabBtnStartPos + TabBtnDistance * i);
			if(tab != null)
			{
				tab.GetComponent<PointTabBtnGrp>().F_SetTabBtnInfo(i);
				m_TabList.Add(tab);
			}
		}

		// This is clamped to at least 1 so the modulo and division below never divide by zero.
		int perRow = Mathf.Max(1, MonstBtnCountPerRow);
		int monstNum = m_DBMgr.m_checkDB.F_GetScencePointMonsterNum();
		for(int i = 0; i < monstNum; ++i)
		{
			int monsterId = m_DBMgr.m_checkDB.F_GetPointWaveInfoByIndex(i);
			// Buttons fill rows of perRow from left to right. For example, with 3 per row, index 4
			// is column 1, row 1, at (-160+160, 160-200) = (0, -40).
			Vector3 pos = MonstBtnStartPos + new Vector3(MonstBtnDistance.x * (i % perRow), MonstBtnDistance.y * (i / perRow), 0f);
			GameObject btn = CreatBtn(Pre_MonstBtn, "MonstBtn" + monsterId, pos);
			if(btn != null)
			{
				PointMonstBtn monstBtn = btn.GetComponent<PointMonstBtn>();
				monstBtn.F_InitMonstBtn(monsterId);
				// Hidden buttons stay in the list so the next rebuild still destroys them.
				if(!monstBtn.V_IsCanShow)
				{
					btn.SetActive(false);
				}
				m_MonstList.Add(btn);
			}
		}
	}

	//怪物按钮点击 (PointMonstBtn 发给父物体)
	void OnClickMonsterBtn(int monsterId){
		Debug.Log("点击怪物:" + monsterId);
		ChuangGuan_View.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.fight);
	}

	GameObject CreatBtn(GameObject prefab, string name, Vector3 pos){
		if(prefab == null)
		{
			return null;
		}
		GameObject tmp = (GameObject)Instantiate(prefab);
		tmp.name = name;
		// Parenting under this object makes the start positions local to the layer.
		tmp.transform.parent = transform;
		tmp.transform.localPosition = pos;
		tmp.transform.localScale = new Vector3(1f, 1f, 1f);
		tmp.SetActive(true);
		return tmp;
	}

	void ClearList(List<GameObject> list){
		for(int i = 0; i < list.Count; ++i)
		{
			if(list[i] != null)
			{
				Destroy(list[i]);
			}
		}
		list.Clear();
	}

	void safeUseDb(){
		if(m_DBMgr == null){
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
}
