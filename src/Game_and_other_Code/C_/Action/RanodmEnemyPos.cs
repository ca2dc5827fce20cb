/*
 * Hands out 24 fixed enemy seats in the scene. Start gathers the 24 inspector-assigned position
 * objects into arrObj in index order, so a seat number equals its list index. randomPos picks a
 * free seat, marks it occupied through its EnemyPosInfo, and publishes its local x and y and its
 * index in f_PosX, f_PosY and n_SeatNum. setSeatEmpty and setAllSeatEmpty release seats. Callers
 * must wait until Start has run, and should read the three public fields right after randomPos.
 */
using UnityEngine;
using System.Collections;

public class RanodmEnemyPos : MonoBehaviour {

	public GameObject								obj_Pos00;
	public GameObject								obj_Pos01;
	public GameObject								obj_Pos02;
	public GameObject								obj_Pos03;
	
	public GameObject								obj_Pos04;
	public GameObject								obj_Pos05;
	public GameObject								obj_Pos06;
	public GameObject								obj_Pos07;
	
	public GameObject								obj_Pos08;
	public GameObject								obj_Pos09;
	public GameObject								obj_Pos10;
	public GameObject								obj_Pos11;
	
	public GameObject								obj_Pos12;
	public GameObject								obj_Pos13;
	public GameObject								obj_Pos14;
	public GameObject								obj_Pos15;
	
	public GameObject								obj_Pos16;
	public GameObject								obj_Pos17;
	public GameObject								obj_Pos18;
	public GameObject								obj_Pos19;
	
	public GameObject								obj_Pos20;
	public GameObject								obj_Pos21;
	public GameObject								obj_Pos22;
	public GameObject								obj_Pos23;


	/// <summary>
	/// Hold the result of the last successful randomPos; when every seat is taken they keep their
	/// previous values.
	/// </summary>
	public float									f_PosX;
	public float									f_PosY;
	public int										n_SeatNum;

	public ArrayList								arrObj;



	// Use this for initialization
	void Start () 
	{
		// The order of the Add calls fixes the seat numbers that setSeatEmpty and n_SeatNum use.
		arrObj	=	new ArrayList();
		
		arrObj.Add(obj_Pos00);
		arrObj.Add(obj_Pos01);
		arrObj.Add(obj_Pos02);
		arrObj.Add(obj_Pos03);
		arrObj.Add(obj_Pos04);
		arrObj.Add(obj_Pos05);
		arrObj.Add(obj_Pos06);
		arrObj.Add(obj_Pos07);
		arrObj.Add(obj_Pos08);
		arrObj.Add(obj_Pos09);
		arrObj.Add(obj_Pos10);
		arrObj.Add(obj_Pos11);
		arrObj.Add(obj_Pos12);
		arrObj.Add(obj_Pos13);
		arrObj.Add(obj_Pos14);
		arrObj.Add(obj_Pos15);
		arrObj.Add(obj_Pos16);
		arrObj.Add(obj_Pos17);
		arrObj.Add(obj_Pos18);
		arrObj.Add(obj_Pos19);
		arrObj.Add(obj_Pos20);
		arrObj.Add(obj_Pos21);
		arrObj.Add(obj_Pos22);
		arrObj.Add(obj_Pos23);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void randomPos()
	{
		int		i			=	0;
		int		num			=	0;
		bool 	b_Run		=	true;

		// The integer overload excludes the maximum, so the start seat is 0 to 23.
		num	=	Random.Range(0,24);

		// Probes linearly from the random start and wraps to 0. For example, starting at 22 with
		// seats 22 and 23 taken, seat 0 is checked next. After 24 checks with no free seat, it
		// returns without changing anything.
		for(i = 0; i < 24;i++)
		{
			GameObject obj = (GameObject) arrObj[num];
			
			if(obj.GetComponent<EnemyPosInfo>().b_IsEmpty == true)
			{
				obj.GetComponent<EnemyPosInfo>().b_IsEmpty = false;
				f_PosX						=	obj.transform.localPosition.x;
				f_PosY						=	obj.transform.localPosition.y;
				n_SeatNum					=	num;
				break;
			}
			
			num++;
			
			if(num >= 24)
			{
				num	=	0;
			}
		}
	}
	
	/// <summary>
	/// n_seat must be 0 to 23, normally a value earlier read from n_SeatNum.
	/// </summary>
	public void setSeatEmpty(int n_seat)
	{
		GameObject obj = (GameObject) arrObj[n_seat];
		obj.GetComponent<EnemyPosInfo>().b_IsEmpty = true;
	}
	
	/// <summary>
	/// Marks every listed seat free, whatever its current state.
	/// </summary>
	public void setAllSeatEmpty()
	{
		for(int i = 0;i < arrObj.Count;i++)
		{
			GameObject obj = (GameObject)arrObj[i];
			obj.GetComponent<EnemyPosInfo>().b_IsEmpty = true;
		}
	}
}
