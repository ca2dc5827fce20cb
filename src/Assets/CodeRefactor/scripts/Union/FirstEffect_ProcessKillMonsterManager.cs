/*
 * Detects swipes across tutorial monsters. While enabled, it listens to FingerGestures. On each
 * drag move, it tests the finger against a screen rectangle built for every part tagged Enemy_Pic.
 * A monster is struck only after the finger has entered and then left its rectangle, and only once
 * FirstEffectManager has opened the kill phase. The strike goes to HitTheEnemy with the manager's
 * step delegate and step Three.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 练功房——新手引导——怪物移动的脚本
/// </summary>
public class FirstEffect_ProcessKillMonsterManager : MonoBehaviour
{
	//声明战斗场景中的怪兽克隆体
	/// <summary>
	/// 怪物
	/// </summary>
	public GameObject[] EnemyObj; 
	
	ArrayList arr_Enemy;
	/// <summary>
	/// FirstEffectManager
	/// </summary>
	public FirstEffectManager n_FirstEffectManager;
	// Use this for initialization
	void Start ()
	{
		//创建数组
		if (arr_Enemy == null)
		{
			arr_Enemy = new ArrayList();
		}
		
		if(!(EnemyObj == null))
		{
			for(int i = 0; i< EnemyObj.Length; i++)
			{
				arr_Enemy.Add(EnemyObj[i]);
			}
		}
	}


	void OnEnable()
	{
		// Handlers added here are removed in OnDisable, so the static events stop calling this
		// object while it is disabled.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	
	
	
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
	}
	
	private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	private void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
	}
	
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
	}
	
	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{	//对ArrayList进行遍历，获取怪兽克隆体的信息//
		for(int i=0; i< arr_Enemy.Count; i++)
		{
			GameObject Ene =(GameObject)arr_Enemy[i];
			if(!(Ene == null))
			{
				// GetComponentsInChildren includes the enemy's own transform as well as its
				// descendants.
				Transform[] t = Ene.GetComponentsInChildren<Transform>();
				for(int j= 0;j < t.Length; j++)
				{
					if(t[j].tag == "Enemy_Pic")
					{
						// Example with an 800x480 screen, enemy local position (100, 50) and part
						// scale (200, 120): x = 500, y = 50 + 240 - 120 = 170, width 100, height
						// 120.
						Rect myRect = new Rect(Ene.GetComponent<Transform>().localPosition.x+(Screen.width/2),Ene.GetComponent<Transform>().localPosition.y+(Screen.height/2)-(t[j].localScale.y),t[j].localScale.x/2,t[j].localScale.y);
						Vector3 Pos = new Vector3(fingerPos.x,fingerPos.y,0);
						F_MovePositionCount(myRect,Pos, t[j],Ene);
					}
				}
			}
			
		}
	}
	
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
	}

	/// <summary>
	/// 使用大招
	/// </summary>
	/// <param name="fingerPos"></param>
	/// <param name="JoystickCtrl"></param>
	public void F_UseUltimateSkill(Vector2 fingerPos, bool JoystickCtrl = false)
	{
	}
	/// <summary>
	/// tap确定范围
	/// </summary>
	/// <param name="Area"></param>
	/// <param name="Position"></param>
	private void F_TapPositionCount( Rect Area, Vector3 Position, Transform DestroyObj)
	{
	}
	
	/// <summary>
	/// Drag确定范围
	/// </summary>
	/// <param name="Area"></param>
	/// <param name="Position"></param>
	private void F_MovePositionCount( Rect Area, Vector3 Position, Transform DestroyObj, GameObject Enemy)
	{
		
		// Enter, leave and reset use flags on Enemy_Info. Entering sets "in", leaving after
		// entering sets "out", and once both are set they are cleared and a hit is tried. With the
		// kill phase closed, a full pass still clears the flags without a hit.
		if(Area.Contains(Position) && !Enemy.GetComponent<Enemy_Info>().getSignPointInIts())
		{
			Enemy.GetComponent<Enemy_Info>().setSignPointInIts(true);
		}
		if(!Area.Contains(Position) && Enemy.GetComponent<Enemy_Info>().getSignPointInIts())
		{
			Enemy.GetComponent<Enemy_Info>().setSignPointOutIts(true);
		}
		if(Enemy.GetComponent<Enemy_Info>().getSignPointInIts()==true && Enemy.GetComponent<Enemy_Info>().getSignPointOutIts()==true)
		{
			Enemy.GetComponent<Enemy_Info>().setSignPointInIts(false);
			Enemy.GetComponent<Enemy_Info>().setSignPointOutIts(false);

			if (n_FirstEffectManager.F_GetStartKillMonsterStatus())
			{
				DestroyObj.GetComponent<HitTheEnemy>().F_hitEnemyX(n_FirstEffectManager.F_GetStepDelegate(),	BeginnerGuideDataType.BeginnerGuideStep.Three, 0);
			}
		}
	}
}
