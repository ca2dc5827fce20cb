/*
 * Abstract base for the battle's tappable items and monsters. It holds life, maximum HP and a
 * monster flag. Subclasses supply tap and swipe hit tests, setup by seat number, death handling
 * with a drop type, and killing with an MP restore.
 */
using UnityEngine;
//仙府之战，道具预制体基类
public abstract class XianFuItemBasicPre: MonoBehaviour {
		
	public enum DropType
	{
		DropGold = 0,
		DropBox = 1,
		None = 2
	}
	public int m_life = 1; 			//阿福头上的生命条属性
	public int m_HpMax = 1;
	public bool Is_Monster = true;

	//判断怪物是否被点中
	public abstract bool F_CheckIsHitByDown(Vector2 vec_Point);

	//判断怪物是否被滑过
	public abstract bool F_CheckIsHitByMove(Vector2 vec_Point);
	 

	//怪物死亡时候执行的逻辑，_type是特殊的道具类型
	public abstract void F_MonstIsDead(DropType _type = DropType.None);  
	
	//初始化函数，通过nSeat确定具体是什么道具
	public abstract void F_init(int nSeat);
	

	
	//杀掉怪物接口，_addMp是死亡后恢复的Mp
	public abstract void F_KillDeadMonst( int _addMp = 0);


}
