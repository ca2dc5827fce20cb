/*
 * Starts three rows of objects rising in looping iTween moves, staggered within each row. F_Play
 * builds one countdown list per row: row 0 is spaced 1.2 s apart and rows 1 and 2 are spaced 0.2 s
 * apart, and index 0 of each row starts at once. Update counts the other entries down by frame
 * time and starts each move when its entry drops below zero. UseTime[0], [1] and [2] set each
 * row's loop duration, and F_Stop hides the sprites and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossAppearAnimMgr : MonoBehaviour {

	public GameObject[] Line_0;
	public GameObject[] Line_1;
	public GameObject[] Line_2;
	public float[] UseTime;
	public UISprite[] list_UISpr;

	private List<float> List_TimeCtrl_0;
	private List<float> List_TimeCtrl_1;
	private List<float> List_TimeCtrl_2;
	private bool Is_Update = true;

	// Use this for initialization
	void Start () {

		for(int i = 0;i < list_UISpr.Length;i ++)
		{
			list_UISpr[i].enabled = false;
		}
		F_Play();
	}
	
	// Update is called once per frame
	void Update () {

		// Nothing is counted until F_Play has built the lists, so Update is idle before that.
		if(Is_Update == false || List_TimeCtrl_0 == null)
		{
			return ;
		}

		for(int i =0 ; i< List_TimeCtrl_0.Count;i ++)
		{
			if(List_TimeCtrl_0[i] > 0)
			{
				List_TimeCtrl_0[i] -= Time.deltaTime;
			}
			// Trace: an entry at 0.05 with a deltaTime of 0.1 becomes -0.05, is reset to 0 and its
			// move starts. From then on 0 is neither above nor below zero, so each move starts
			// once.
			if(List_TimeCtrl_0[i] < 0 )
			{
				List_TimeCtrl_0[i] = 0;
				moveBy(Line_0[i],UseTime[0]);
			}
		}

		for(int i =0 ; i< List_TimeCtrl_1.Count;i ++)
		{
			if(List_TimeCtrl_1[i] > 0)
			{
				List_TimeCtrl_1[i] -= Time.deltaTime;
			}
			if(List_TimeCtrl_1[i] < 0 )
			{
				List_TimeCtrl_1[i] = 0;
				moveBy(Line_1[i],UseTime[1]);
			}
		}

		for(int i =0 ; i< List_TimeCtrl_2.Count;i ++)
		{
			if(List_TimeCtrl_2[i] > 0)
			{
				List_TimeCtrl_2[i] -= Time.deltaTime;
			}
			if(List_TimeCtrl_2[i] < 0 )
			{
				List_TimeCtrl_2[i] = 0;
				moveBy(Line_2[i],UseTime[2]);
			}
		}
	}

	/// <summary>
	/// Moves the object up 3 units at constant speed over _UseTime seconds, and the loop type
	/// repeats the move from its starting point.
	/// </summary>
	private void moveBy(GameObject _Obj,float _UseTime)
	{
		Hashtable table = new Hashtable();
		table.Add("easeType",iTween.EaseType.linear);
		table.Add("time",_UseTime);
		
		table.Add("looptype",iTween.LoopType.loop);
		table.Add("y",3f);
		
		iTween.MoveBy(_Obj,table);
	}

	public void F_Play()
	{
		for(int i = 0;i < list_UISpr.Length;i ++)
		{
			list_UISpr[i].enabled = true;
		}

		// The null checks mean a second F_Play call only re-enables the sprites and does not
		// restart the moves.
		if(List_TimeCtrl_0 == null)
		{
			List_TimeCtrl_0 = new List<float>();
			for(int i=0;i<Line_0.Length;i++){
				List_TimeCtrl_0.Add(1.2f*i);
				// Only index 0 gets a zero delay (0 × spacing), so only that object starts here.
				if(List_TimeCtrl_0[i] == 0f){
					moveBy(Line_0[i],UseTime[0]);
				}
			}
		}
	
		if(List_TimeCtrl_1 == null)
		{
			List_TimeCtrl_1 = new List<float>();
			for(int i=0;i<Line_1.Length;i++){
				List_TimeCtrl_1.Add(0.2f*i);
				if(List_TimeCtrl_1[i] == 0f){
					moveBy(Line_1[i],UseTime[1]);
				}
			}
		}
	
		if(List_TimeCtrl_2 == null)
		{
			List_TimeCtrl_2 = new List<float>();
			for(int i=0;i<Line_2.Length;i++){
				List_TimeCtrl_2.Add(0.2f*i);
				if(List_TimeCtrl_2[i] == 0f){
					moveBy(Line_2[i],UseTime[2]);
				}
			}
		}
	}

	public void F_Stop()
	{
		for(int i = 0;i < list_UISpr.Length;i ++)
		{
			list_UISpr[i].enabled = false;
		}
		// Destroying the GameObject also stops this component's Update.
		Destroy(this.gameObject);
	}

}
