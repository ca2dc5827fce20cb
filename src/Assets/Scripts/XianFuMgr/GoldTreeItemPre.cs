/*
 * Runs a short-lived gold tree item in the XianFu scene. F_init places its hit rect, starts a
 * one-second System.Timers.Timer and sets up the clear animation. A tap or a full drag stroke on
 * the rect, outside boss mode, removes the item from XianFuDB and plays the animation; at its last
 * frame stepAnim raises AppearGoldTree and destroys the object. If nothing hits it first, the
 * timer sets Is_Death, and the next Update removes the item and reports its seat through the
 * LifeCD delegate. Timer callbacks only set flags, and the Unity-side work waits for Update.
 */
using UnityEngine;
using System.Timers;

// 元宝树
public class GoldTreeItemPre : XianFuItemBasicPre 
{
	public UISprite ItemPic;
	
	private DBManager script_DBManager;
	private GameSoundManager script_GameSoundManager;		//声音管理类
	private ItemFontList script_ItemFontList;
	private DelegateMgr script_DelegateMgr;
	
	private int m_seat;
	private Rect ItemRect;										//物品区,Item的区域
	private bool b_HitSignPointIn   = false;					// 命中消除移到box中
	private bool b_HitSignPointOut	= false;					// 命中消除移出了box外
	private itemShowFontPre.Em_showFont em_itemShowFontPre;
	
	private CustomDelegate.AppDelegate n_AppDelegate;
	private CustomDelegate.LifeCDDelegate m_LifeCDDelegate;
	/// <summary>
	/// The Elapsed event of a System.Timers.Timer with no synchronizing object is raised on a
	/// thread-pool thread, which is why its handler only changes fields.
	/// </summary>
	private System.Timers.Timer m_LifeLengthTimer;			// 物品生存CD计时器
	
	// 上下移动相关
	private int m_ItemFloatUp		= 1;						// 物品飘动上限
	private int m_ItemFloatDown		= -9;						// 物品飘动下限
	private float m_ItemChangeFloat = 0.15f;					// 物品飘动浮力
	
	// 生存相关
	private int LifeLengthTimer		= 3;						// 消除物品的时间变量
	private bool Is_Death;
	/// <summary>
	/// Set when the clear animation starts; it blocks a second start and stops the timer from
	/// expiring the item.
	/// </summary>
	private bool IsAnim;
	
	// 动画资源
	public UIAtlas[] EffAnim;
	public UISprite MonstEffAnimPic;
	protected AnimHandle m_playAnimHandle = new AnimHandle();					//消除动画类
	
	// override初始化
	public override void F_init(int nSeat)
	{
		FindDB();
		Is_Monster = false;
		m_seat = nSeat;
        // The rect is built the same way as the boss rect, with half of ItemPic's x scale as its
        // width.
        ItemRect = new Rect(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, ItemPic.transform.localScale.x / 2, ItemPic.transform.localScale.y);
		
		// The timer is created once, so a repeated F_init keeps the existing timer and its
		// countdown.
		if (m_LifeLengthTimer == null)
		{
			//实例化Timer类，设置间隔时间为1000毫秒(1秒)；   
			m_LifeLengthTimer = new System.Timers.Timer(1000);
			//到达时间的时候执行事件；   
			m_LifeLengthTimer.Elapsed += new ElapsedEventHandler(Mud_LifeLengthTimer);
			//设置是执行一次（false）还是一直执行(true)；   
			m_LifeLengthTimer.AutoReset = true;
			//是否执行System.Timers.Timer.Elapsed事件；   
			m_LifeLengthTimer.Enabled = true;
		}
		
		InitAnimEff();
		em_itemShowFontPre = script_DBManager.m_XianFuPropsDB.F_Get_Em_showFont();
	}

	public override void F_KillDeadMonst (int _addMp = 0)
	{
		
	}
	#region 计时器
	private void Mud_LifeLengthTimer(System.Object source, ElapsedEventArgs e)   
	{
		LifeLengthTimer--;
		
		// When a hit has already started the animation, the ticks keep running but never set
		// Is_Death.
		if (LifeLengthTimer <= 0 && !IsAnim)
		{
			Is_Death = true;
			m_LifeLengthTimer.Enabled = false;
		}
	}

	void OnDestroy()
	{
		if (m_LifeLengthTimer != null)
		{
			// The timer is disposed here, so no ticks are raised against this object after it is
			// gone.
			m_LifeLengthTimer.Dispose();
		}
	}
	#endregion
	/// <summary>
	/// Update calls this delegate without a null check on expiry, so it must be set before the life
	/// timer runs out.
	/// </summary>
	public void F_LifeCD(CustomDelegate.LifeCDDelegate n_LifeCDDelegate)
	{
		m_LifeCDDelegate = n_LifeCDDelegate;
	}
	#region 怪物死亡处理
	public override void F_MonstIsDead(DropType _type = DropType.None)
	{
		F_PlayeAnim();
		MonstEffAnimPic.enabled = true;
	}
	#endregion
	#region 命中类型相关
	#region 消除点，物品主要消除类型（唯一）
	public override bool F_CheckIsHitByDown(Vector2 vec_Point)
	{
		FindDB();
		// In boss mode the item ignores all touches.
		if (script_DBManager.m_XianFuDB.F_getIsBossMode())
		{
			return false;
		}
		bool bIsHit = false;
		
		float width = ItemRect.width;
		float height = ItemRect.height;
		
		float X = vec_Point.x - Screen.width/2 + width/2;
		float Y = vec_Point.y - Screen.height/2 + height/2;
		
		vec_Point.Set(X,Y);

		if (ItemRect.Contains(vec_Point)) 
		{
			if (m_life > 0)
			{
				m_life--;
			}

			bIsHit = true;

			// A repeated tap still returns true, but F_AnimSwitch returns early once IsAnim is
			// set, so the item is removed from the DB only once.
			F_AnimSwitch(true);
		}
		
		return bIsHit;
	}
	#endregion
	
	#region 消除点，物品是敌对类型，移动（唯一）
	/// <summary>
	/// Same stroke rule as the boss: enter, leave, and then one more outside sample count as a hit,
	/// and a lack of MP keeps outside samples from advancing it.
	/// </summary>
	public override bool F_CheckIsHitByMove(Vector2 vec_Point)
	{	
		FindDB();
		if (script_DBManager.m_XianFuDB.F_getIsBossMode())
		{
			return false;
		}
		bool bIsHit = false;
		
		float width = ItemRect.width;
		float height = ItemRect.height;
		
		float X = vec_Point.x - Screen.width/2 + width/2;
		float Y = vec_Point.y - Screen.height/2 + height/2;
		
		vec_Point.Set(X,Y);
		
		if (ItemRect.Contains(vec_Point)) 
		{	
			//点击进入box
			if (!b_HitSignPointIn && !b_HitSignPointOut)
			{
				b_HitSignPointIn = true;
			}
		}
		else
		{
			if (script_DBManager.m_PlayerDB.F_getPlayerMp() <= 0)
			{
				return false;
			}
			
			//由box外->box内->box外,先移到box外再到box内，再到box外，说明此box属于此点
			if (b_HitSignPointIn && !b_HitSignPointOut)
			{
				// 点击移到box外
				b_HitSignPointOut = true;
			}
			else if (b_HitSignPointIn && b_HitSignPointOut)
			{
				// 点击box中再移出box外，为点击box
				if (m_life > 0)
				{
					m_life--;
				}
				
				bIsHit = true;
				
				b_HitSignPointIn = false;
				b_HitSignPointOut = false;

				F_AnimSwitch(true);
			}
		}
		
		return bIsHit;
	}
	#endregion
	#endregion
	
	#region 动画
	private void Start()
	{
		FindDB();
	}
	private void Update()
	{
		// Expiry path: the DB count and seat are cleared, the owner is told the seat through the
		// LifeCD delegate, and the object is destroyed with no animation.
		if (Is_Death)
		{
			Is_Death = false;

			FindDB();
			script_DBManager.m_XianFuDB.F_changeItemCount(-1);	// 物品总数减一
			script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);	// 包中物品信息清除
								
			m_LifeCDDelegate(m_seat);
			
			Destroy(gameObject);
		}

		ItemPic.transform.localPosition = new Vector3(ItemPic.transform.localPosition.x,
		                                                   ItemPic.transform.localPosition.y + m_ItemChangeFloat,
		                                                   ItemPic.transform.localPosition.z);
		
		if (ItemPic.transform.localPosition.y >= m_ItemFloatUp || ItemPic.transform.localPosition.y <= m_ItemFloatDown)
		{
			m_ItemChangeFloat *= -1;
		}
		
		m_playAnimHandle.F_Update();
	}
	
	#region 开箱子的动画
	public void F_AnimSwitch (bool b_Switch)
	{
		if (IsAnim)
		{
			return;
		}
		if (b_Switch)
		{	
			// The DB bookkeeping happens at hit time, before the animation plays.
			script_DBManager.m_XianFuDB.F_changeItemCount(-1);	// 物品总数减一
			script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);	// 包中物品信息清除
			
			IsAnim = true;
			F_MonstIsDead();	//物品死亡
		}
	}
	#endregion
	#endregion
	#region 找数据中心
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_GameSoundManager == null && GameObject.FindGameObjectWithTag("NetManager") != null)
		{
			script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
		if(script_ItemFontList == null && GameObject.FindGameObjectWithTag("ItemFontList") != null)
		{
			script_ItemFontList = GameObject.FindGameObjectWithTag("ItemFontList").GetComponent<ItemFontList>();
		}
		if(script_DelegateMgr == null)
		{
			script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
	#endregion

	#region 委托处理
	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate = null)
	{
		if (nAppDelegate != null)
		{
			n_AppDelegate = nAppDelegate;
		}
	}
	#endregion

	#region 粒子播放
	public void F_PlayeAnim()
	{
		// AnimHandle is given this object and the name "stepAnim", which is checked against frame
		// indices below.
		m_playAnimHandle.F_StartPlayAnim(true, false, gameObject, "stepAnim");   //动画播放的第二个参数是指循环类型，false是顺播放，为true为倒序播放
	}

	private void stepAnim()
	{
		// Frame 2 hides the item sprite so only the effect is visible; frame 12 raises
		// AppearGoldTree and ends the object.
		if (m_playAnimHandle.AnimPlayIndex == 2)
		{
			ItemPic.enabled = false;
		}
		else if (m_playAnimHandle.AnimPlayIndex == 12)
		{
			script_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AppearGoldTree);
			Destroy(gameObject);
		}
	}
	
	// 消除动画特效
	private void InitAnimEff()
	{
		m_playAnimHandle.F_SetPlayAnimObj(MonstEffAnimPic);		// 定义谁的信息控制动画
		m_playAnimHandle.AnimPlaySpeed = 12;		// 设置动画速度
		// Only the first atlas in EffAnim is loaded, at speed 12.
		m_playAnimHandle.F_AddAnimAtlas(EffAnim[0]);
	}
	#endregion
}
