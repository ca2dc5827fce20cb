/*
 * A treasure-box item that opens once when tapped or swiped through, or expires after a short
 * countdown. F_init takes the box's seat, sets up the opening animation and its hit rectangle, and
 * starts a one-second timer. The timer runs off the main thread and only sets Is_Death; Update
 * then removes the item on the main thread. A hit starts the animation through F_AnimSwitch. At
 * frame 11, stepAnim swaps the box for its lid and tweens the lid away, and F_TurnFinish then
 * reports the opening and resets the box through F_MonstIsDead.
 */
using UnityEngine;
using System.Timers;

//箱子
public class BoxItemPre : XianFuItemBasicPre 
{
	#region Misc相关
	public GameObject Guan;	//宝箱盖子
	public UISprite BoxPic;	//箱子本体的图片
	public UIAtlas[] BoxAnimRes;
	private DBManager script_DBManager;
	private GameSoundManager script_GameSoundManager;		//声音管理类

	private int m_seat;
	private Rect ItemRect;							//物品区,Item的区域
	private bool b_HitSignPointIn   = false;		// 命中消除移到box中
	private bool b_HitSignPointOut	= false;		// 命中消除移出了box外
	private int m_AnimPlaySpeed		= 6;
	private bool Is_Open;
	private CustomDelegate.AppDelegate n_AppDelegate;
	private CustomDelegate.LifeCDDelegate m_LifeCDDelegate;
	private System.Timers.Timer m_LifeLengthTimer;	// 物品生存CD计时器
	private bool Is_Death;
	private bool IsAnim;
	#endregion
	
	#region 动画和特效打开AnimHandle处理
    private float m_GuanSpeed = 1.5f;              // 盖子打开或盖上的速度
    private AnimHandle m_playAnimHandle = new AnimHandle();
    private Vector3 pos_Ver3 = new Vector3(600f, -900f, -100f);    // 打开宝箱的按键
	#endregion
		
	#region 生存的时间
	private int LifeLengthTimer = 3;   // 消除物品的时间变量
    #endregion
	
	// override初始化
	public override void F_init(int nSeat)
	{
		Is_Monster = false;
		m_seat = nSeat;
		
		// 开宝箱动画的
		m_playAnimHandle.F_SetPlayAnimObj(BoxPic);
		m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;
		// An atlas is added only when exactly one is supplied; with any other count none is added.
		if (BoxAnimRes.Length == 1)
		{
			m_playAnimHandle.F_AddAnimAtlas(BoxAnimRes[0]);
		}

		// Width is half the sprite's x scale and height its full y scale, e.g. scale (100, 80) at
		// local (10, 20) gives a rect at (10, 20) sized 50 by 80.
		ItemRect = new Rect(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,BoxPic.transform.localScale.x/2,BoxPic.transform.localScale.y);
		
		// On re-init the existing timer is only re-enabled, so the Elapsed handler is never
		// attached twice.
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
		else
		{
			m_LifeLengthTimer.Enabled = true;
		}
	}
	
	public override void F_KillDeadMonst (int _addMp = 0)
	{
		
	}

	#region 方法们
	/// <summary>
	/// Returns the box to its unopened, reusable state: countdown back to 3 and m_life back to 1.
	/// </summary>
	private void resetBasicInfo()
	{
		Guan.GetComponent<UISprite>().enabled = false;
		gameObject.transform.localPosition = new Vector3(500.0f,500.0f,0);
		Guan.transform.localPosition = new Vector3(-4.62f,-67f,0);

		Is_Open = false;

		m_seat = 0;
		b_HitSignPointIn   = false;
		b_HitSignPointOut	= false;
		
		LifeLengthTimer	= 3;
		
		Is_Death = false;
		IsAnim = false;
		
		BoxPic.enabled = true;

		m_LifeLengthTimer.Enabled = false;

		// 宝箱动画
		m_playAnimHandle.F_StopPlayAnim();
		BoxPic.spriteName = "bao3xiang1_01";

		m_life = 1;
	}
	#endregion
	
	#region 计时器
	/// <summary>
	/// Runs on a timer thread each second. Starting from 3, the third tick sets Is_Death unless
	/// opening has begun (IsAnim), in which case the count keeps falling and the timer stays on.
	/// </summary>
	private void Mud_LifeLengthTimer(System.Object source, ElapsedEventArgs e)   
	{
		LifeLengthTimer--;
		
		if (LifeLengthTimer <= 0 && !IsAnim)
		{
			Is_Death = true;
			m_LifeLengthTimer.Enabled = false;
		}
	}
#endregion
	
#region 开宝箱的动画
	
	void stepAnim()
	{
		// Frame 11 is where the box sprite is hidden and the lid appears.
		if (m_playAnimHandle.AnimPlayIndex == 11)
		{
			BoxPic.enabled = false;
			Guan.GetComponent<UISprite>().enabled = true;
			// Each component of pos_Ver3 is divided by 948, e.g. (600, -900, -100) becomes about
			// (0.633, -0.949, -0.105).
			Vector3 pos = new Vector3((float)pos_Ver3.x / 948, (float)pos_Ver3.y / 948, (float)pos_Ver3.z / 948);
			iTween.MoveTo(Guan, iTween.Hash("position", pos, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "F_TurnFinish", "speed", m_GuanSpeed));
		}
	}
	
	/// <summary>
	/// Invoked by name from the lid tween's oncomplete. It calls the app delegate, sends the open
	/// message, lowers the item count, clears the seat, then resets.
	/// </summary>
	public void F_TurnFinish()
	{
		// 发放宝箱开过的信息给服务端
		if (n_AppDelegate != null)
		{
			n_AppDelegate();
		}
		script_DBManager.m_XianFuDB.SendNet_ForOpenPlayerBox();
		
		script_DBManager.m_XianFuDB.F_changeItemCount(-1);	// 物品总数减一
		script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);	// 包中物品信息清除
		
		F_MonstIsDead(DropType.None);	//物品死亡
	}
#endregion	
	/// <summary>
	/// Update calls this delegate without a check when the box expires, so it must be set before
	/// then.
	/// </summary>
	public void F_LifeCD(CustomDelegate.LifeCDDelegate n_LifeCDDelegate)
	{
		m_LifeCDDelegate = n_LifeCDDelegate;
	}
	#region 怪物死亡处理
	public override void F_MonstIsDead(DropType _type = DropType.None)
	{
        resetBasicInfo();
	}
	#endregion
	#region 命中类型相关
	#region 消除点，怪物主要消除类型（唯一）
	public override bool F_CheckIsHitByDown(Vector2 vec_Point)
	{
		FindDB();
		if (script_DBManager.m_XianFuDB.F_getIsBossMode())
		{
			return false;
		}
		bool bIsHit = false;
		
		float width = ItemRect.width;
		float height = ItemRect.height;

		// Converts a screen point to centre-based coords offset by half the rect: on a 1280x720
		// screen with width 50 and height 100, (700, 400) becomes (85, 90).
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

			F_AnimSwitch(true);
		}
		
		return bIsHit;
	}
	#endregion
	
	#region 消除点，物品是敌对类型，移动（唯一）
	/// <summary>
	/// Sets In on entering. The first sample outside sets Out, and the next sample outside counts
	/// as the hit and clears both flags. Outside samples do nothing while player MP is 0 or less.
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
		// Is_Death is set on the timer thread and handled here so the scene and data changes run
		// on the main thread.
		if (Is_Death)
		{
			Is_Death = false;

			FindDB();
			script_DBManager.m_XianFuDB.F_changeItemCount(-1);	// 物品总数减一
			script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);	// 包中物品信息清除

			m_LifeCDDelegate(m_seat);
			
			F_MonstIsDead();
		}

		m_playAnimHandle.F_Update();
	}

	#region 开箱子的动画
	public void F_AnimSwitch (bool b_Switch)
	{
		// Is_Open keeps repeated hits from restarting the animation.
		if (Is_Open)
		{
			return;
		}


		// IsAnim is set even when b_Switch is false, which stops the countdown from expiring the
		// box.
		IsAnim = true;

		if (b_Switch)
        {
			script_GameSoundManager.F_PlayBtnPressEff(music_btnEffectType.Unlock);

            Is_Open = true;
            m_playAnimHandle.F_StartPlayAnim(true, false, gameObject, "stepAnim");   //动画播放的第二个参数是指循环类型，false是顺播放，为true为倒序播放
        }

	}
	#endregion
	#endregion

	#region 找数据中心
	/// <summary>
	/// Lazily caches both managers, found by tag; the hit checks call it before using them.
	/// </summary>
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_GameSoundManager == null)
		{
			script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
	}
	#endregion

	#region 委托处理
	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate = null)
	{
		// Passing null keeps the delegate that was set before.
		if (nAppDelegate != null)
		{
			n_AppDelegate = nAppDelegate;
		}
	}
	#endregion
}
