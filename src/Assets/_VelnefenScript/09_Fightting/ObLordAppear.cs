/*
 * Snaps the object's local x to f_LordPostionX while keeping its local y and z.
 */
using UnityEngine;

//主将出场后的位置：对决前移到对决的起点（LordMoveTo 从这里开始走）
public class ObLordAppear : MonoBehaviour {
	
	public float f_LordPostionX;	//对决起点的 x
	
	public void setLordPostionX()
	{
		Vector3 v_Pos = transform.localPosition;
		transform.localPosition = new Vector3(f_LordPostionX, v_Pos.y, v_Pos.z);
	}
}
