/*
 * An enemy moves point by point along Path_List with iTween and loses health when a finger drag
 * passes through it. Start finds the scene managers and records the spawn position. F_InitMonst,
 * which needs the DBManager found in Start, sets stats and the card sprite. F_RunPath and
 * CallBack_Fun chain the iTween moves until the last point. At that point the enemy returns to its
 * spawn position and MonsterAttack_Succ damages the player. On death, gold and a box drop, the
 * enemy returns to the spawn position and its tween stops.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


/*
 * 怪物本体脚本
 **/

public class MonstEnemy_ByNewXianFuMgr : MonoBehaviour {
	

#region Inspector

	// 怪物的
	public int m_life;
	public int m_Atk;
	public int m_HpMax;
	public int m_CardId;
	//怪物走的速度
	private float	Path_Speed ;
	private GameSoundManager.EM_FightEff m_FightType;
	
	// 需要下载的图片
	public GameObject enemy;

	// 用来判断是否划过此对象
	Vector2 m_StP;
	Vector2 m_EnP;
	Rect ItemRect;
	/// <summary>
	/// Screen-centre offsets set in Init and subtracted from finger positions so they can be
	/// compared with the local-position rect.
	/// </summary>
	float mIwith;
	float mIheight;
	/// <summary>
	/// Drag state: In is set when a drag first enters the rect and Out once it leaves afterwards;
	/// both are cleared after each hit.
	/// </summary>
	bool b_HitSignPointIn ; 
	bool b_HitSignPointOut ; 
#endregion
	
	
#region Private
	//怪物走的步骤
	private int	Path_Index ;
	/// <summary>
	/// Spawn position captured in Init; the enemy is moved back here on death and on reset.
	/// </summary>
	Vector3  ReadyPos = new Vector3();
	private List<Transform> Path_List = new List<Transform>();
	private MonstPath_PointMgr Script_MonstPath_PointMgr;
	private GoldListMgr  Script_GoldListMgr;
	private BoxListMgr  Script_BoxListMgr;
	private AtlasManager	script_AtlasManager;
	private New_PlayerInfo_Mgr Script_New_PlayerInfo_Mgr;
	private Break_GlassMgr Script_Break_GlassMgr;
	
	DBManager	m_DBMgr;
	private New_PlayerInfo_Mgr.PlayerInfo	m_PlayerInfo;
#endregion

	
	
#region FingerDownDetectable
	void OnEnable()
	{
		FingerGestures.OnDragMove += HandleOnDragMove;
	}

		#region 用来判断是否划过此对象

	void OnDisable()
	{
		FingerGestures.OnDragMove -= HandleOnDragMove;
	}

	void HandleOnDragMove (Vector2 fingerPos, Vector2 delta)
	{
	
		// Rebuilt on every drag event so the hit box follows the moving enemy; its corner is the
		// local position, with half the sprite's x scale as width.
		ItemRect = new Rect(gameObject.transform.localPosition.x,
		                    gameObject.transform.localPosition.y
		                    , enemy.transform.localScale.x/2,
		                    enemy.transform.localScale.y);
		
		// Converts the screen-space finger position to the rect's space, e.g. on a 1024-wide
		// screen with a 50-wide rect, mIwith is 512-25=487, so finger x 600 becomes 113.
		float Iwith = fingerPos.x - mIwith;
		float Iheight = fingerPos.y - mIheight;
		fingerPos.Set(Iwith, Iheight);
		if(ItemRect.Contains(fingerPos)){
			if(!b_HitSignPointIn && !b_HitSignPointOut){
				b_HitSignPointIn = true;
			}
		}else{
			if(b_HitSignPointIn && !b_HitSignPointOut){
				b_HitSignPointOut = true;
			}else{
				// Damage is applied on the first drag event outside the rect after In and Out are
				// both set, so one full pass in and out counts as one hit. With m_life 10 and
				// Attact 4, three passes give 6, 2, then -2, which is clamped to 0.
				if(b_HitSignPointIn && b_HitSignPointOut){
					if(m_life>0){
						
						m_life -= m_PlayerInfo.Attact;	
						
						b_HitSignPointIn = false;
						b_HitSignPointOut = false;
						
						if(m_life <=0){
							Script_GoldListMgr.F_SetDropItem_Gold_Pos(gameObject.transform.localPosition);
							Script_BoxListMgr.F_SetDropItem_Box_Pos_ByRandom(gameObject.transform.localPosition);
							gameObject.transform.localPosition = ReadyPos;
							
							m_life = 0;
							iTween.Stop(gameObject);
						}
					}
					
					
				}
			}		
		}
		
	}

	
		#endregion	
#endregion

#region Init

	void Start () {
		Script_MonstPath_PointMgr = GameObject.Find("MonstPath_Point").GetComponent<MonstPath_PointMgr>();
		Script_GoldListMgr = GameObject.Find("GoldList").GetComponent<GoldListMgr>();	
		Script_BoxListMgr = GameObject.Find("BoxList").GetComponent<BoxListMgr>();	
		Script_New_PlayerInfo_Mgr = GameObject.Find("02GameMgr").GetComponent<New_PlayerInfo_Mgr>();	
		Script_Break_GlassMgr = GameObject.Find("Break_Glass").GetComponent<Break_GlassMgr>();	
		
		script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		
		if (m_DBMgr == null)
		{
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		Init();
		
	}

	void Init(){
		m_PlayerInfo = 	Script_New_PlayerInfo_Mgr.F_getPlayerInfo();
		
		// Must run before the enemy moves, since ReadyPos becomes the return point.
		ReadyPos.Set(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		
		ItemRect = new Rect(gameObject.transform.localPosition.x,
		                    gameObject.transform.localPosition.y
		                    , enemy.transform.localScale.x/2,
		                    enemy.transform.localScale.y);
		float Iwith = ItemRect.width;
		float Iheight = ItemRect.height;
		mIwith = Screen.width/2-Iwith/2;
		mIheight = Screen.height/2-Iheight/2;
	}

	#region 从服务器读取怪物表进行初始化
	/// <summary>
	/// _Def becomes both the maximum HP and the current life, so a fresh monster starts at full
	/// health.
	/// </summary>
	public void F_InitMonst(int _Atk,int _Def,int _CId,float _MoveSpeed){
		
		m_Atk = _Atk;
		m_HpMax = _Def;
		m_CardId = _CId;
		Path_Speed = _MoveSpeed;
		
		GeneralConfigDB.generalBase p_genertalbase;
		
		p_genertalbase = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(_CId);
		
		script_AtlasManager.F_ChangeCardAtlas(enemy.gameObject, p_genertalbase.pic,
		                                      AtlasManager.ImageType.Background,
		                                      AtlasManager.SpriteType.FilledSprite,
		                                      false,
		                                      false);
		//初始化hp值
		m_life = m_HpMax;
		
	}

	#endregion
	#region 从服务器读取怪物表进行初始化
	
	/// <summary>
	/// Leaves m_life at 1 and rewinds the path index, so the next F_RunPath starts from the first
	/// point.
	/// </summary>
	public void F_ReSet_Type(){
		iTween.Stop(gameObject);
		Path_Index = 0;
		gameObject.transform.localPosition = ReadyPos;
		m_life = 1;
	}

	#endregion
	


#endregion
#region 
	
	
	
	/// <summary>
	/// iTween calls this by its string name through "oncomplete", so renaming it stops the path
	/// chain.
	/// </summary>
	private void CallBack_Fun(){
		Path_Index++;
		F_RunPath();
		
	}

	/// <summary>
	///  怪物开始走的位置
	/// </summary>
	public void F_RunPath(){
		
		// With 3 points, index 2 turns the warning on and moves to the last point; its callback
		// raises the index to 3, which resets the enemy and damages the player.
		if(Path_Index > Path_List.Count-1){
			enemy.GetComponent<MonstEnemy_Anim>().F_Set_IsAttackWarning(false);
			F_ReSet_Type();
			
			//怪物走到终点，制造伤害
			MonsterAttack_Succ();
			return ;
		}
		
		if(Path_Index > Path_List.Count - 2){
			enemy.GetComponent<MonstEnemy_Anim>().F_Set_IsAttackWarning(true);
		}
		
		Hashtable args = new Hashtable();
		
		args.Add("speed",Path_Speed);
		args.Add("position",Path_List[Path_Index]);
		args.Add("easetype",iTween.EaseType.linear);
		args.Add("oncompletetarget",gameObject);
		args.Add("oncomplete","CallBack_Fun");	
		iTween.MoveTo(gameObject, args);
		
		
		
	}
#endregion
	/// <summary>
	/// 怪物走到终点
	/// </summary>
	private void MonsterAttack_Succ(){
		
		//减少玩家血量
		Script_New_PlayerInfo_Mgr.F_Minus_PlayerInfo_Defense(m_Atk);
		
		//制造一个碎裂的玻璃
		Script_Break_GlassMgr.F_CreateGlass();
	}
}
