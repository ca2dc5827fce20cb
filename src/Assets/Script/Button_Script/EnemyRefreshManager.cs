/*
 * Spawns enemies one at a time on a timer under ParentObject, swaps them for a single boss when
 * the global BossMode flag turns "1", and removes enemies that a swipe or F_UseUltimateSkill
 * kills. Update drives spawning and the boss transition through DBManager global values.
 * FingerGestures callbacks, registered in Start, collect touch points in Arr_Point and test them
 * against a screen rectangle built for each tracked enemy. ObjArr is the shared list of live enemy
 * objects, n_EnemyCount counts regular enemies, and Index tells the hit helpers which ObjArr slot
 * to remove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyRefreshManager : MonoBehaviour
{
	//相隔多长时间刷新一个新敌人(最好是能够刷新和被杀死的频率相隔不大）
	private float f_dictance = 300;
	public GameObject test_DebugLBL;

	/// <summary>
	/// Template cloned for each regular enemy; obj_EnemyBoss is cloned for the boss.
	/// </summary>
	public GameObject obj_Enemy;
	public GameObject obj_EnemyBoss;
	private float f_randomPosX;
	private float f_randomPosY;

	public GameObject ParentObject;

	//存储生成的怪物对象列表
	List<GameObject> ObjArr;
	/// <summary>
	/// Touch points of the current gesture, in screen coordinates; F_UseUltimateSkill takes their
	/// bounding box, and finger up, drag end and the ultimate skill's cleanup clear it.
	/// </summary>
	List<Vector2> Arr_Point;

	//存储要从生成的怪物对象列表删除的怪物索引
	ArrayList Arr_RecordEnemyIndex;

	//存储要从父子列表里去掉的怪物的子对象
	ArrayList Arr_Player;

	//该怪物在列表中的位置
	private int Index;

	//更新敌人间隔时间
	private float KillTime;
	//敌人数量(包括BOSS数量)
	public static int n_EnemyCount = 0;

	/// <summary>
	/// Reset on finger down and incremented once per drag event; nothing in this class reads it.
	/// </summary>
	private int n_SetOfPointsCount;

	//刷新敌人间隔时间（刷新一个A秒）
	private float f_ShowEnemyTime_enum = 1f;
	/// <summary>
	/// Starts at 0, so the first enemy appears on the first eligible frame; after that, each spawn
	/// waits f_ShowEnemyTime_enum (1 second).
	/// </summary>
	private float f_ShowEnemyTime;


	//怪物生成上限数量
	private int n_EnemyCount_enum = 8;
	//游戏起动时生成的怪物上限数量
	public int n_UnAbleMp;

	/// <summary>
	/// Field reused by F_UseUltimateSkill for each enemy's screen point; the drag handlers declare
	/// their own local of the same name.
	/// </summary>
	private Vector3 PicPosition;

	public GameObject obj_Root;
	//记录BOSS出来时间
	private float f_BossAppear;
	//怪物产生位置脚本对象
	public GameObject obj_DataGameObject;

	/// <summary>
	/// Filled by Find_DBManager through tag lookups; Update stays idle while script_DBManager or
	/// its player data is missing.
	/// </summary>
	private DBManager script_DBManager;
	private AtlasManager script_AtlasManager;
	private GameSoundManager script_GameSoundManager;
	private AlertMgr script_AlertMgr;

	//开始滑动击杀怪物的时候，敲击点坐标
	private float f_beginTouchX;
	/// <summary>
	/// Recorded on finger down and compared with the end point in F_UseUltimateSkill to measure the
	/// swipe length.
	/// </summary>
	private float f_beginTouchY;
	//滑动结束的时候，敲击点坐标
	private float f_endTouchX;
	private float f_endTouchY;

	#region 开始、销毁处理

	// Use this for initialization
	void Start ()
	{
		// FingerGestures events are static, so these handlers hold a reference to this component
		// until UnRegFinger removes them in OnDestroy.
		RegFinger ();
		Find_DBManager ();

		// The counter is static and outlives this component, so it is zeroed here before any
		// spawning.
		n_EnemyCount = 0;
		f_ShowEnemyTime = 0;
		ObjArr = new List<GameObject> ();
		Arr_Point = new List<Vector2> ();
		Arr_RecordEnemyIndex = new ArrayList ();
		Arr_Player = new ArrayList ();
	}

	void RegFinger ()
	{
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}
	void UnRegFinger ()
	{
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
	}
	#endregion

	// Update is called once per frame
	void Update ()
	{
		if (script_DBManager == null || script_DBManager.m_PlayerDB == null)
		{
			return;
		}
		// While this player flag is false, no regular enemy spawns and no boss transition happens
		// this frame.
		if (!script_DBManager.m_PlayerDB.F_getb_XianFuRef())
		{
			return;
		}
		// At the cap of 8, KillTime keeps moving forward each frame, so the next spawn comes a
		// full interval after the count drops below the cap.
		if (n_EnemyCount >= n_EnemyCount_enum)
		{
			//判断如果怪物（包括BOSS）数量等或大于规定的上限，游戏内的怪物总数时间时间递减(怪物和BOSS不同时出现）
			KillTime = Time.fixedTime;
		}
		else if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "0" &&
				 script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere) == "0" 
				)
		{
			// Example: KillTime = 10.0 and f_ShowEnemyTime = 1 spawns the next enemy once
			// fixedTime passes 11.0; this branch runs only while BossMode and BossIfThere are both
			// "0".
			if (Time.fixedTime - KillTime > f_ShowEnemyTime)
			{
				f_ShowEnemyTime = f_ShowEnemyTime_enum;
				//生成敌人的x坐标
				obj_DataGameObject.GetComponent<RanodmEnemyPos>().randomPos();
				// randomPos must run first; it fills f_PosX, f_PosY and n_SeatNum, which the next
				// lines and the seat assignment read.
				f_randomPosX = obj_DataGameObject.GetComponent<RanodmEnemyPos>().f_PosX;
				//生成敌人的Y坐标
				f_randomPosY = obj_DataGameObject.GetComponent<RanodmEnemyPos>().f_PosY;


				// Instantiated at the parent's world position and then reparented, so the local
				// position set below decides where it shows.
				GameObject obj = Instantiate(obj_Enemy, ParentObject.GetComponent<Transform>().position, 
					Quaternion.Euler(0, 0, 0)) as GameObject;
				n_EnemyCount++;

				ObjArr.Add(obj);
				KillTime = Time.fixedTime;
				
				obj.GetComponent<Enemy_Info>().n_Seat = obj_DataGameObject.GetComponent<RanodmEnemyPos>().n_SeatNum;

				//平行化父子列表
				Transform objTran = obj.transform;
				objTran.parent = ParentObject.GetComponent<Transform>();
				// The scale is reset to 1 after parenting, and local z is fixed at 1.
				objTran.localScale = new Vector3(1, 1, 1);
				objTran.localPosition = new Vector3(f_randomPosX, f_randomPosY, 1);
				//通过行数和最小站位查询该怪物卡牌ID
				int nPlayerLevel = script_DBManager.m_PlayerDB.F_getPlayerLv();
				// Level bands pick the config query: 1–10 uses (1,1), 11–30 (2,1), 31–60 (3,1), 61
				// and up (3,2). For example, level 25 queries (2,1). A level below 1 leaves the id
				// at 0.
				int nGeneralId = 0;
				if (nPlayerLevel >= 1 && nPlayerLevel <= 10)
				{
					nGeneralId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(1, 1);
				}
				else if (nPlayerLevel >= 11 && nPlayerLevel <= 30)
				{
					nGeneralId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(2, 1);
				}
				else if (nPlayerLevel >= 31 && nPlayerLevel <= 60)
				{
					nGeneralId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(3, 1);
				}
				else if (nPlayerLevel >= 61)
				{
					nGeneralId = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(3, 2);
				}

				obj.GetComponent<Enemy_Info>().CardId = nGeneralId;
				//通过怪物卡牌ID，查询该怪物ICON名字
				string strMonsterIconName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nGeneralId).pic;
				//通过怪物卡牌ID，查询该怪物初始血量
				obj.GetComponent<Enemy_Info>().StrPic = strMonsterIconName;
				// The card's start value is passed to setEnemyHpAndHpMax as the enemy's starting
				// HP.
				int nStart = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nGeneralId).start;
				obj.GetComponent<Enemy_Info>().setEnemyHpAndHpMax(nStart);

				//设置该怪物对象上的图片
				Transform[] monsterObjChild = objTran.GetComponentsInChildren<Transform>();
				// GetComponentsInChildren includes the root transform, and every transform tagged
				// Enemy_Pic gets the monster icon.
				for (int i = 0; i < monsterObjChild.Length; i++)
				{
					if (monsterObjChild[i].tag == "Enemy_Pic")
					{
						script_AtlasManager.F_ChangeCardAtlas(monsterObjChild[i].gameObject,
							   	strMonsterIconName, AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
					}
				}
			}

		}
		// Runs once per boss cycle, because BossIfThere is set to "1" inside; it records the boss
		// start time and wipes all regular enemies.
		if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode)== "1" && script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere)== "0")
		{
			//获取BOSS当前血量，如果小于0的话，告诉服务器说BOSS要出来了，BOSS血量置成他自己的血量
			//服务器如果接受了这个请求的话会把BOSS血量变成BOSS满血的血量,MAX(BOSS自己的血量，BOSS怪物的血量)
			if (script_DBManager.m_PlayerDB.F_getBossHpNow() < 0)
			{
				// The server is asked to bring the boss in only when the stored boss HP is below
				// 0.
				script_DBManager.m_PlayerDB.SendNet_BossAppear();
			}
			//BOSS出来时间记录
			f_BossAppear = Time.fixedTime;
			//如果BOSS出现标记是无的话那么也就是说BOSS本次的行为还没发生，那么把BOSS出没标记置成有
			//然后把怪物杀掉（怪物打扫干净）
			script_DBManager.F_SetGlobalVal(EM_GlobalKey.BossIfThere, "1");
			// Every regular enemy is destroyed and the list, Index and counter are reset, so
			// ObjArr then holds only the boss.
			for (int i = 0; i < ObjArr.Count; i++)
			{
				if (ObjArr[i] != null)
				{
					Destroy(ObjArr[i]);
				}

			}
			Index = 0;
			ObjArr.Clear();
			n_EnemyCount = 0;
		}

		//如果处于BOSS出现状态的话，也就是等过BOSS标志位为1的三秒的话，初始位置出来BOSS
		//如果BOSS死了以后会清除标志位，之后继续执行怪物的出现模式
		if (Time.fixedTime - f_BossAppear >= 3 && script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfDeath) == "0"  && script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode)=="1")
		{
			//BOSS出没标记置成死亡
			script_DBManager.F_SetGlobalVal(EM_GlobalKey.BossIfDeath, "1");
			//BOSS的坐标，因为本来也只有一只，暂时就写成固定的值可以了
			f_randomPosX = -40;
			f_randomPosY = 40;
			//创建BOSS
			GameObject obj = Instantiate(obj_EnemyBoss, ParentObject.GetComponent<Transform>().position, Quaternion.Euler(0, 0, 0)) as GameObject;

			// This block runs at least 3 seconds of fixedTime after f_BossAppear, while BossMode
			// is "1" and BossIfDeath is "0". Setting BossIfDeath to "1" above limits it to one
			// boss per cycle, placed at the fixed local point (-40, 40). The boss is added to
			// ObjArr but not to n_EnemyCount.
			Transform[] monsterObjChild = obj.GetComponentsInChildren<Transform>();
			//平行化父子列表
			Transform objTran = obj.transform;
			objTran.parent = ParentObject.GetComponent<Transform>();
			objTran.localScale = new Vector3(1, 1, 1);
			objTran.localPosition = new Vector3(f_randomPosX, f_randomPosY, 1);
			//怪物数列表记录
			ObjArr.Add(obj);
			// Boss HP comes from the player data's boss maximum, not from a card start value.
			obj.GetComponent<Enemy_Info>().setEnemyHpAndHpMax(script_DBManager.m_PlayerDB.F_getBossHpMax());
			//通过服务器记录的BOSS卡牌ID来查询BOSS卡牌ICON名字
			for (int i = 0; i < monsterObjChild.Length; i++)
			{
				if (monsterObjChild[i].tag == "Enemy_Pic")
				{
					// The boss card id comes from player data rather than from the level bands
					// used for regular enemies.
					int bossId = script_DBManager.m_PlayerDB.F_getBossCardId();
					obj.GetComponent<Enemy_Info>().CardId = bossId;

					string strBossIconName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(bossId).pic;
					//把BOSS卡片的ICON名字记录到怪物记录上
					obj.GetComponent<Enemy_Info>().StrPic = strBossIconName;
					script_AtlasManager.F_ChangeCardAtlas(monsterObjChild[i].gameObject,
							   	strBossIconName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
				}
			}


		}
	}

	#region 敲击怪物时候的处理
	/// <summary>
	/// Only the first finger is handled. A press starts a new point list and records the swipe
	/// start for F_UseUltimateSkill.
	/// </summary>
	void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		if (fingerIndex != 0)
		{
			return;
		}
		Arr_Point.Add(fingerPos);
		n_SetOfPointsCount = 0;

		//滑动起始点坐标
		f_beginTouchX = fingerPos.x;
		f_beginTouchY = fingerPos.y;

		//如果能拿到AlertMgr脚本，并且当前没有弹窗，那么才允许播放音效
		//这个额外判断是为了避免点击弹窗的时候，播放音效。
		if (script_AlertMgr != null)
		{
			//下面是正在玩游戏时的音效
			if (!script_AlertMgr.F_IsHasAlert())
			{
				// The slide sound plays only when AlertMgr was found and no alert is open.
				script_GameSoundManager.F_PlaySlideEff(script_DBManager.m_PlayerDB.F_getEffectType(), true);
			}
		}
		

	}
	void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (fingerIndex != 0)
		{
			return;
		}
		// Lifting the first finger ends the gesture: the points are dropped and the slide sound
		// stops.
		Arr_Point.Clear();
		if (script_GameSoundManager != null)
		{
			script_GameSoundManager.F_PlaySlideEff(script_DBManager.m_PlayerDB.F_getEffectType(), false);
		}
		
	}
	/// <summary>
	/// 敲击怪物的时候的处理
	/// </summary>
	/// <param name="fingerIndex"></param>
	/// <param name="fingerPos"></param>
	/// <param name="startPos"></param>
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if (fingerIndex != 0)
		{
			return;
		}
		if (script_AlertMgr != null)
		{
			if (!script_AlertMgr.F_IsHasAlert())
			{
				// Both the drag origin and the current point go into the gesture list.
				Arr_Point.Add(startPos);
				Arr_Point.Add(fingerPos);

				for (int j = 0; j < ObjArr.Count; j++)
				{
					GameObject enemyObj = ObjArr[j];
					if (enemyObj != null)
					{
						Transform[] monsterObjChild = enemyObj.GetComponentsInChildren<Transform>();
						for (int i = 0; i < monsterObjChild.Length; i++)
						{
							if (monsterObjChild[i].tag == "Enemy_Pic")
							{
								// The enemy's parent-local position is shifted by half the screen
								// size into a screen rectangle. Example: local (-40, 40), a
								// 640x960 screen and Enemy_Pic scale (200, 300) give Rect(280,
								// 220, 100, 300). Note that Screen.width / 2 is integer division.
								Rect Area = new Rect(enemyObj.GetComponent<Transform>().localPosition.x + Screen.width / 2,
										enemyObj.GetComponent<Transform>().localPosition.y + Screen.height / 2 - monsterObjChild[i].localScale.y,
										monsterObjChild[i].localScale.x / 2,
										monsterObjChild[i].localScale.y);
								//如果是Boss的话要缩小一半
								if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "1")
								{
									// In boss mode the rectangle moves 100 left and 150 up; its
									// size stays the same.
									Area = new Rect(enemyObj.GetComponent<Transform>().localPosition.x + Screen.width / 2 - 100,
											enemyObj.GetComponent<Transform>().localPosition.y + Screen.height / 2 - monsterObjChild[i].localScale.y + 150,
											monsterObjChild[i].localScale.x / 2,
											monsterObjChild[i].localScale.y);
								}
								Vector3 PicPosition = new Vector3(fingerPos.x, fingerPos.y, 0);
								//记录当前怪物对象列表里的下标
								Index = j;
								F_MovePositionCount(Area, PicPosition, monsterObjChild[i], enemyObj);
							}
						}
					}
					

				}
				n_SetOfPointsCount++;
			}
		}
		else
		{
			Debug.Log("开始滑动的时候，script_AlertMgr为空");
		}
	}

	// Message triggered by FingerGestures on the event of a continuous finger movement.
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		//当弹窗出现时候，也就是刚刚发生了点击的时候，该函数是不响应的
		if (script_AlertMgr != null && !script_AlertMgr.F_IsHasAlert())
		{
			// Unlike the other handlers, this one does not check fingerIndex; every move event is
			// tested while no alert is open.
			Arr_Point.Add(fingerPos);
		
			for (int j = 0; j < ObjArr.Count; j++)
			{
				GameObject enemyObj = ObjArr[j];
				if (enemyObj != null)
				{
					Transform[] monsterObjChild = enemyObj.GetComponentsInChildren<Transform>();
					for (int i = 0; i < monsterObjChild.Length; i++)
					{
						if (monsterObjChild[i].tag == "Enemy_Pic")
						{
						Rect Area = new Rect(
								enemyObj.GetComponent<Transform>().localPosition.x + Screen.width / 2,
								enemyObj.GetComponent<Transform>().localPosition.y + Screen.height / 2 - monsterObjChild[i].localScale.y,
								monsterObjChild[i].localScale.x / 2,
								monsterObjChild[i].localScale.y);
							//如果是Boss的话要缩小一半
							if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "1")
							{
							Area = new Rect(
									enemyObj.GetComponent<Transform>().localPosition.x + Screen.width / 2 - 100,
									enemyObj.GetComponent<Transform>().localPosition.y + Screen.height / 2 - monsterObjChild[i].localScale.y + 150,
									monsterObjChild[i].localScale.x / 2,
									monsterObjChild[i].localScale.y);
							}

							Vector3 PicPosition = new Vector3(fingerPos.x, fingerPos.y, 0);
							//记录当前怪物对象列表里的下标
							Index = j;
							F_MovePositionCount(Area, PicPosition, monsterObjChild[i], enemyObj);
						}
					}
				}
				

			}

			n_SetOfPointsCount++;
		}

		

	}
	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
        // The point list is cleared whether or not an alert is open.
        Arr_Point.Clear();
        if (script_AlertMgr != null && !script_AlertMgr.F_IsHasAlert())
		{

			
		}
	}
	#endregion

	#region 使用奥义
	public GameObject ultimateSkill_Effect;
    //JoystickCtrl：不是手指滑动，而是其他机关引起的一並攻擊
    public void F_UseUltimateSkill(Vector2 fingerPos,bool JoystickCtrl = false)
	{

		// Looks up managers again because this public method can run before Start has found them.
		Find_DBManager();
			
		//下面两行添加判断，求的距离----如果距离上次开始按下那次的距离太长，那么不进行点的触发
		Arr_Point.Add(fingerPos);
		f_endTouchX = fingerPos.x;
		f_endTouchY = fingerPos.y;
		float tmpFloat = 0;

		// Example: begin (100, 100) and end (280, 340) give dx 180 and dy 240, a distance of 300.
		// That is not below f_dictance, so nothing is hit unless JoystickCtrl is set.
		tmpFloat = Mathf.Abs(Mathf.Sqrt((f_endTouchY - f_beginTouchY) * (f_endTouchY - f_beginTouchY) +
		                                (f_endTouchX - f_beginTouchX) * (f_endTouchX - f_beginTouchX)));



		if (tmpFloat < f_dictance || JoystickCtrl)
		{
			//取得这条线段的范围,暂时用矩形,把这种矩形装到一个点表里去
			Rect rectArea;
            if (JoystickCtrl)
            {
                // Joystick triggers use a fixed rectangle instead of the swipe's points.
                rectArea = new Rect(-10, -16, 665, 890);
                
            }
            else
            {

                float fmax_x = 0;
                float fmin_x = 0;
                float fmax_y = 0;
                float fmin_y = 0;

                // Bounding box of every gesture point, including the one just added. Example: (10,
                // 50), (40, 20), (30, 70) give Rect(10, 20, 30, 50).
                for (int i = 0; i < Arr_Point.Count; i++)
                {
                    if (i == 0)
                    {
                        fmax_x = Arr_Point[i].x;
                        fmin_x = Arr_Point[i].x;
                        fmax_y = Arr_Point[i].y;
                        fmin_y = Arr_Point[i].y;

                    }
                    else
                    {
                        if (Arr_Point[i].x > fmax_x)
                        {
                            fmax_x = Arr_Point[i].x;
                        }
                        if (Arr_Point[i].x < fmin_x)
                        {
                            fmin_x = Arr_Point[i].x;
                        }
                        if (Arr_Point[i].y > fmax_y)
                        {
                            fmax_y = Arr_Point[i].y;
                        }
                        if (Arr_Point[i].y < fmin_y)
                        {
                            fmin_y = Arr_Point[i].y;
                        }
                    }
                }


                float rectArea_x = fmin_x;
                float rectArea_y = fmin_y;
                float rectArea_width = fmax_x - fmin_x;
                float rectArea_height = fmax_y - fmin_y;

                 rectArea = new Rect(rectArea_x, rectArea_y, rectArea_width, rectArea_height);
            }

			
			#region 遍历怪物，里外两次循环实现

			for (int j = 0; j < ObjArr.Count; j++)
			{
				GameObject enemyObj = ObjArr[j];
				if (enemyObj != null)
				{

					Transform[] monsterObjChild = enemyObj.GetComponentsInChildren<Transform>();
					for (int i = 0; i < monsterObjChild.Length; i++)
					{
						//MP攻击力相关的判断，如果小于1那么就不让杀死怪物
						if (script_DBManager.m_PlayerDB.F_getPlayerMp() <= 0)
						{
                            // Once MP is 0 or less, MP drops by one more and control jumps to
                            // Cleanup, which skips every remaining enemy.
                            script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
                            goto Cleanup;
						}



						if (monsterObjChild[i].tag == "Enemy_Pic")
						{
                            // Uses the same screen origin as the drag rectangles; only this point
                            // has to fall inside the swipe's box.
                            PicPosition = new Vector3(enemyObj.GetComponent<Transform>().localPosition.x + Screen.width / 2,
                                enemyObj.GetComponent<Transform>().localPosition.y + Screen.height / 2 - monsterObjChild[i].localScale.y, 0);

							if (rectArea.Contains(PicPosition))
							{
								ultimateSkill_Effect.GetComponent<ultimateSkill_Effect>().F_PlaySwitch();
								// Hits repeat until the enemy's HP is gone, but only while
								// BossMode parses to 0, so the boss is never hit here. int.Parse
								// throws if the flag is not numeric.
								while (enemyObj.GetComponent<Enemy_Info>().getEnemyHp() > 0 && int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode)) == 0)
								{
									if (script_DBManager.m_PlayerDB.F_getPlayerMp() > 0)
									{
										//游戏开始的时候要设置不消耗MP值
										if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "0")
										{
                                            script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
                                        }

                                        script_DBManager.m_PlayerDB.F_AddMediumMp(1);

										

										// On a kill, the slot index and the Enemy_Pic transform
										// are stored at matching positions in the two lists for
										// Cleanup.
										if (monsterObjChild[i].GetComponent<HitTheEnemy>().hitEnemy())
										{
											if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere) == "0")
											{
												n_EnemyCount--;
											}
											//记录当前要删除的怪物的下标
											Arr_RecordEnemyIndex.Add(j);
                                            //记录当前要删除的怪物的对象即该Enemy下的Pic
                                            Arr_Player.Add(monsterObjChild[i]);
										}
                                        }
								else
								{
                                    script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
                                    goto Cleanup;
                                }
							}

							}
						}
					}
				}
			
			}
			#endregion
		}

		#region 处理

		//把要删除的怪物的索引进行倒排序
		Cleanup:
		Arr_RecordEnemyIndex.Sort();
		// The indices are sorted ascending and read from the end, so higher ObjArr slots are
		// removed first and lower ones stay valid. For example, recorded [3, 1] becomes [1, 3],
		// then 3 is removed before 1. Each recorded transform that still exists gets one more
		// hitEnemy call.
		for (int i = 0; i < Arr_RecordEnemyIndex.Count; i++)
		{
			Transform trans = (Transform)Arr_Player[i];
			if (trans != null)
			{
				trans.GetComponent<HitTheEnemy>().hitEnemy();

				int index = (int)Arr_RecordEnemyIndex[Arr_RecordEnemyIndex.Count - i - 1] ;
				ObjArr.RemoveAt(index);
			}

		}

		// Reached normally and through goto; all three lists are emptied so the next gesture
		// starts fresh.
		Arr_RecordEnemyIndex.Clear();
		Arr_Player.Clear();
		Arr_Point.Clear();
		#endregion

	}
	#endregion 

	#region 检验怪物血量是否小于0的函数
	/// <summary>
	/// 检验怪物血量是否小于0的函数（之前这个函数的作用仅仅是为了操作怪物对象列表里删除不存在怪物了而已，但是现在这个函数没有必要判断血量了）
	/// </summary>
	void F_TapPositionCount(Rect Area, Vector3 Position, Transform DestroyObj)
	{
		// Same MP rules as F_MovePositionCount, but a single point inside the area counts as a
		// hit. It removes ObjArr[Index], so Index must be set before the call.
		if (Area.Contains(Position))
		{
			if (script_DBManager.m_PlayerDB.F_getPlayerMp() > 0 || script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "1")
			{

				//游戏开始的时候要设置不消耗MP值
				if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "0")
				{
                    script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
                    script_DBManager.m_PlayerDB.F_AddMediumMp(1);
                }



				if (DestroyObj.GetComponent<HitTheEnemy>().hitEnemy())
				{
					//这里删除游戏
					GameObject DebugOBJ = ObjArr[Index];
					string PicName = DebugOBJ.GetComponent<Enemy_Info>().StrPic;
					ObjArr.RemoveAt(Index);
								
					//如果是怪物的情况，则怪物数量--
					if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere) == "0")
					{
						n_EnemyCount--;
					}
							
				}

			}
			else
			{
                script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
            }

		}
		

	}

	/// <summary>
	/// 滑动到怪物时候的处理
	/// </summary>
	void F_MovePositionCount(Rect Area, Vector3 Position, Transform DestroyObj, GameObject Enemy)
	{

		#region 怪物进一次数组里外区域一次

		// Enemy_Info flags register a crossing: a point inside sets In, then a later point outside
		// sets Out. A hit needs both flags, so a resting touch never kills. Example: move 1 lands
		// inside, move 2 outside, and the flags reset and the hit fires.
		if (Area.Contains(Position) && !Enemy.GetComponent<Enemy_Info>().getSignPointInIts())
		{

			Enemy.GetComponent<Enemy_Info>().setSignPointInIts(true);
		}
		if (!Area.Contains(Position) && Enemy.GetComponent<Enemy_Info>().getSignPointInIts())
		{

			Enemy.GetComponent<Enemy_Info>().setSignPointOutIts(true);
		}
		if (Enemy.GetComponent<Enemy_Info>().getSignPointInIts() && Enemy.GetComponent<Enemy_Info>().getSignPointOutIts())
		{
			Enemy.GetComponent<Enemy_Info>().setSignPointInIts(false);
			Enemy.GetComponent<Enemy_Info>().setSignPointOutIts(false);

			// In boss mode hits are free. In normal mode a hit needs MP above 0, costs 1 MP and
			// adds 1 medium MP; with no MP, the hit is skipped and MP drops again.
			if (script_DBManager.m_PlayerDB.F_getPlayerMp() > 0 || script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "1")
			{

				//游戏开始的时候要设置不消耗MP值
				if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode) == "0")
				{
                    script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
                    script_DBManager.m_PlayerDB.F_AddMediumMp(1);
                }



				// When hitEnemy reports a kill, the entry leaves ObjArr but is not destroyed here;
				// the counter drops only outside boss mode.
				if (DestroyObj.GetComponent<HitTheEnemy>().hitEnemy())
				{
					//这里删除游戏
					GameObject DebugOBJ = ObjArr[Index];
					string PicName = DebugOBJ.GetComponent<Enemy_Info>().StrPic;
					ObjArr.RemoveAt(Index);
							
					//如果是怪物的情况，则怪物数量--
					if (script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossIfThere) == "0")
					{
						n_EnemyCount--;
					}

				}
			}
			else
			{
                script_DBManager.m_PlayerDB.F_ChangePlayerMp(-1);
            }
		}
		#endregion
	}
	#endregion

	//为纯代码部分加载类，暂时有用的有数据库管理器

	private void Find_DBManager()
	{
		GameObject tmpGameObj = null;
		// Each manager is looked up only while still null. DBManager and AtlasManager both come
		// from the object tagged "DBManager", sound from "NetManager" and alerts from
		// "EventManager".
		if (script_DBManager == null)
		{
			tmpGameObj = GameObject.FindGameObjectWithTag("DBManager");
			if (tmpGameObj != null)
			{
				script_DBManager = tmpGameObj.GetComponent<DBManager>();
			}
		}
		if (script_AtlasManager == null)
		{
			tmpGameObj = GameObject.FindGameObjectWithTag("DBManager");
			if (tmpGameObj != null)
			{
				script_AtlasManager = tmpGameObj.GetComponent<AtlasManager>();
			}
		}
		if (script_GameSoundManager == null)
		{
			tmpGameObj = GameObject.FindGameObjectWithTag("NetManager");
			if (tmpGameObj != null)
			{
				script_GameSoundManager = tmpGameObj.GetComponent<GameSoundManager>();
			}
		}
		if (script_AlertMgr == null)
		{
			tmpGameObj = GameObject.FindGameObjectWithTag("EventManager");
			if (tmpGameObj != null)
			{
				script_AlertMgr = tmpGameObj.GetComponent<AlertMgr>();
			}
		}
		
		
	}

	void OnDestroy ()
	{
		// Removes the static event handlers so a destroyed component gets no more finger
		// callbacks.
		UnRegFinger();

		Find_DBManager();
		if (script_GameSoundManager != null)
		{
			// Stops the slide sound in case the component is destroyed in the middle of a swipe.
			script_GameSoundManager.F_PlaySlideEff(script_DBManager.m_PlayerDB.F_getEffectType(), false);
		}
		
	}

	void RemoveMonsterObjByIndex(int index)
	{
		// Out-of-range indices are ignored. The object is destroyed and its slot removed, but
		// n_EnemyCount is left unchanged.
		if (index >= 0 && index < ObjArr.Count)
		{
			Destroy(ObjArr[index]);
			ObjArr.RemoveAt(index);
		}
	}
}
