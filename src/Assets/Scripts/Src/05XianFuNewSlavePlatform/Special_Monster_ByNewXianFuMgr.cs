/*
 * Drives a gold or bomb special monster. It walks a list of path transforms through chained iTween
 * moves and loses one life for each finger drag that enters its rect and then leaves it. Init sets
 * the sprite, the halo animation and the life, which is 1 for a bomb and 10 for gold. It also
 * stores the start position and a screen-centre offset. At zero life, a bomb plays a full-screen
 * flash and calls F_SildeTheBoomMonster. Either type then goes back to its start position with its
 * life restored.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
/*
 * 炸弹脚本
 */
public class Special_Monster_ByNewXianFuMgr : MonoBehaviour {
	
	
	//特殊怪物的类型
	public enum SpecialMonster_Type{
		none = 0,
		Gold,	//金币
		Boom,	//炸弹
	}
	public SpecialMonster_Type m_SpecialMonster_Type;	
#region 部分变量的引用
	
	private MonstPath_PointMgr Script_MonstPath_PointMgr;
	private GoldListMgr  Script_GoldListMgr;
	private BoxListMgr  Script_BoxListMgr;
	private AtlasManager	script_AtlasManager;
	private New_PlayerInfo_Mgr Script_New_PlayerInfo_Mgr;
	private Break_GlassMgr Script_Break_GlassMgr;
#endregion
#region 判断是否划过此对象的参数
	
	Vector2 m_StP;
	Vector2 m_EnP;
	Rect ItemRect;
	float mIwith;
	float mIheight;
	/// <summary>
	/// The two flags go from neither set, to In (the drag entered the rect), to In and Out (the
	/// drag left it). The next drag event outside the rect then counts one hit.
	/// </summary>
	bool b_HitSignPointIn ; 
	bool b_HitSignPointOut ; 
#endregion	
	
	public int m_life;
	private GameSoundManager.EM_FightEff m_FightType;
	//用于UI上的显示和判断
	public GameObject Pic;
	//如果是炸弹类型时光圈显示
	public GameObject Boom_Anim;
	
	
#region Private
	//移动的第几位置
	private int	Path_Index ;
	//移动速度
	private float	Path_Speed = 1;
	/// <summary>
	/// This is the local position taken in Init, which ReSet_Type moves the monster back to.
	/// </summary>
	Vector3  ReadyPos = new Vector3();
	private List<Transform> Path_List = new List<Transform>();
#endregion
	
	

	void Start () {
		Script_MonstPath_PointMgr = GameObject.Find("MonstPath_Point").GetComponent<MonstPath_PointMgr>();
		Script_New_PlayerInfo_Mgr = GameObject.Find("02GameMgr").GetComponent<New_PlayerInfo_Mgr>();	
		Init();
	}
#region FingerDownDetectable
	/// <summary>
	/// Drags are heard only while the object is enabled, because OnDisable unsubscribes again.
	/// </summary>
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
		
		
		
		// The rect is rebuilt on every drag so that it follows the moving monster. It is anchored
		// at the local position, with a width of half the Pic's x scale and a height of its y
		// scale.
		ItemRect = new Rect(gameObject.transform.localPosition.x,
		                    gameObject.transform.localPosition.y
		                    , Pic.transform.localScale.x/2,
		                    Pic.transform.localScale.y);
		// This shifts the screen point by the offsets from Init. For example, with a screen 960
		// wide and a rect 50 wide, mIwith is 480 - 25 = 455, so a finger at x=480 becomes 25.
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
				
				if(b_HitSignPointIn && b_HitSignPointOut){
					
					if(m_life>0){
						
						m_life-=1;
						
						Debug.LogError("m_life::________      "+m_life);
							
						// Clearing the flags means the next hit needs a new enter and leave.
						b_HitSignPointIn = false;
						b_HitSignPointOut = false;
						
						if(m_life <=0){
							
							Debug.LogError("__________!!!_______");
							
							if(m_SpecialMonster_Type == SpecialMonster_Type.Boom){
								//屏幕出现闪屏效果
								GameObject Anim = GameObject.Find("Boom_QuanPingEff");
								Anim.GetComponent<UISprite>().enabled = true;
								Anim.GetComponent<GuqnQia_AnimMgr>().Play();
								
								//杀死所有的怪物
								Script_New_PlayerInfo_Mgr.F_SildeTheBoomMonster();
							}else if(m_SpecialMonster_Type == SpecialMonster_Type.Gold){
								
								
							}
							
							
							// The life and position are reset before iTween.Stop ends the path
							// movement.
							ReSet_Type();
							
							iTween.Stop(gameObject);
						}
					}
				}
					
			}
			
			
		}
		
		
	}
		#endregion
#endregion

#region 初始化界面
	void Init(){
		
		if(m_SpecialMonster_Type == SpecialMonster_Type.Boom){
			
			//显示图片
			Pic.GetComponent<UISprite>().spriteName = "Boom";
			//炸弹爆炸动画开启
			Boom_Anim.SetActive(true);
			//开启炸弹光圈动画
			gameObject.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		
			m_life = 1;
			
		}else if(m_SpecialMonster_Type == SpecialMonster_Type.Gold){
			
			//显示图片
			Pic.GetComponent<UISprite>().spriteName = "Gold";
			//先隐藏炸弹
			Boom_Anim.SetActive(false);
			//关闭炸弹的光圈动画
			gameObject.GetComponent<GuqnQia_AnimMgr>().F_Stop_LoopTrue();
			
			m_life = 10;
		}else{
			Debug.LogError("Special_Monster_ByNewXianFuMgr_____Init");
			
		}
		
		ReadyPos.Set(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		
		ItemRect = new Rect(gameObject.transform.localPosition.x,
		                    gameObject.transform.localPosition.y
		                    , Pic.transform.localScale.x/2,
		                    Pic.transform.localScale.y);
		
		float Iwith = ItemRect.width;
		float Iheight = ItemRect.height;
		// The offsets use the rect size at Init only. Later changes to the Pic's scale do not
		// update them.
		mIwith = Screen.width/2- Iwith/2;
		mIheight = Screen.height/2- Iheight/2;
		
	}
#endregion	
	
	//回到初始位置
	private void ReSet_Type(){
		
		Path_Index = 0;
		
		gameObject.transform.localPosition = ReadyPos;
		
		if(m_SpecialMonster_Type == SpecialMonster_Type.Gold){
			m_life = 10;
		}else if(m_SpecialMonster_Type == SpecialMonster_Type.Boom){
			m_life = 1;
		}
	}
	

#region 
	

	private void CallBack_Fun(){
		Path_Index++;
		F_RunPath();
		
	}
	

	public void F_RunPath(){
		
		
		// Past the last point, the warning blink is turned off and the monster is reset to index 0
		// at its start. No new move is started here.
		if(Path_Index > Path_List.Count-1){

			Pic.GetComponent<MonstEnemy_Anim>().F_Set_IsAttackWarning(false);
			
			ReSet_Type();
			
			
			return ;
		}
		
		// This holds only on the move to the last point. For example, with 3 points, index 2 turns
		// the warning on and index 3 resets.
		if(Path_Index > Path_List.Count - 2){
			Pic.GetComponent<MonstEnemy_Anim>().F_Set_IsAttackWarning(true);
		}
		
		Hashtable args = new Hashtable();
		
		args.Add("speed",Path_Speed);
		// Passing the Transform makes iTween move toward that point's position.
		args.Add("position",Path_List[Path_Index]);
		args.Add("easetype",iTween.EaseType.linear);
		// On arrival, iTween calls CallBack_Fun on this object, which increments Path_Index and
		// calls F_RunPath again, chaining the moves.
		args.Add("oncompletetarget",gameObject);
		args.Add("oncomplete","CallBack_Fun");	
		iTween.MoveTo(gameObject, args);
		
		
		
	}
#endregion	
}
