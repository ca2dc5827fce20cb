/*
 * Runs one boss enemy on screen. F_InitBoss loads its card art, HP and leave countdown from
 * XianFuDB and shows an arrival bubble. F_CheckIsHitByDown and F_CheckIsHitByMove turn touches on
 * the boss rect into local HP loss. The last point of HP is sent to the server instead, and its
 * reply sets a flag through F_BossIFighting. Update then shows the result alert; on a win, pro_Rw
 * asks for bag item counts, and that reply leads to the consumable box and the boss's removal.
 * Update also bobs the sprite, fills the HP bar and runs the leave countdown that removes an
 * unbeaten boss.
 */
using UnityEngine;

public class BossPre : MonoBehaviour 
{
	
	private DBManager script_DBManager;
	private AtlasManager script_AtlasManager;
	private AlertMgr script_AlertMgr;
	private GameSoundManager script_GameSoundManager;		//声音管理类

	private DelegateMgr m_DelegateMgr;

	public GameObject MonstPic;
	public GameObject EnemyAndHp;	//敌人和血条的完整体

	public UIFilledSprite Hpfg;	//怪物血条
	
	/// <summary>
	/// Both start at 1, which keeps Update's fill ratio at 1 until F_InitBoss loads the stored
	/// values.
	/// </summary>
	private int m_HpNow				= 1;	// 当前hp
	private int m_HpMax				= 1;	// 最大hp
	/// <summary>
	/// The bob runs between -25 and 12 at 0.2 per frame, so one full sweep takes 37 / 0.2 = 185
	/// frames.
	/// </summary>
	private int m_MonstFloatUp		= 12;	// 怪物飘动上限
	private int m_MonstFloatDown	= -25;	// 怪物飘动下限
	private float m_MonstChangeFloat= 0.2f;	// 怪物飘动浮力
	
	// 命中消除点类型相关
	private bool b_HitSignPointIn   = false;	// 命中消除移到box中
	private bool b_HitSignPointOut	= false;	// 命中消除移出了box外

	/// <summary>
	/// Passed with the final-hit request and created once in F_InitBoss; its reply only sets
	/// IsBossIFighting.
	/// </summary>
	CustomDelegate.AppDelegate bossIFighting_AppDelegate;	// 网络代理

	/// <summary>
	/// Set by the network callback and consumed once by the next Update, which does the alert,
	/// sound and destroy work.
	/// </summary>
	private bool IsBossIFighting		= false;

	#region 战斗结果动画
	public GameObject Anim_Fighting;	//KO 或 Lose 动画
	#endregion

	#region 消耗品展示框
	public GameObject pro_ChoiceBox;	//消耗品的展示框
	#endregion

	#region 气泡对话框相关
	public GameObject BubblePop;
	#endregion
	
	private bool BossDeath				= false;
	private bool BossTall_Leave			= false;
	private int n_Boss_HpMax;
	/// <summary>
	/// Counted down in Update: at 8 or below the leave bubble appears, and at 0 the boss is removed
	/// without a result.
	/// </summary>
	private int n_BossLeaveCD;
	
	private int m_seat;

	private GameSoundManager.EM_FightEff m_FightType;	// 战斗类型
	
	private Rect ItemRect;	//物品区,Item的区域

	private CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Set by F_NetFinish when the bag item-count reply arrives and handled by Update, which calls
	/// F_ShowPriceBox.
	/// </summary>
	private bool n_NetFinish		= false;

	// 初始化Boss
	public void F_InitBoss()
	{
		// Update uses the managers that FindDB caches, so F_InitBoss needs to run before the first
		// Update.
		FindDB();	
		// The hit tests use this rect: its origin is the boss's local position, its width is half
		// of MonstPic's x scale and its height is the full y scale.
		ItemRect = new Rect(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,MonstPic.transform.localScale.x/2,MonstPic.transform.localScale.y);
		int nCardId = script_DBManager.m_XianFuDB.F_getBossCardId();
		m_HpMax = script_DBManager.m_XianFuDB.F_getBossHpMax();
		m_HpNow = script_DBManager.m_XianFuDB.F_getBossHpNow();
		Debug.Log("_____m_HpMax:: " + m_HpMax + "   ____  " + m_HpNow);

		GeneralConfigDB.generalBase generalBase =  script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId);
		if (generalBase != null)
		{
			script_AtlasManager.F_ChangeCardAtlas(MonstPic,generalBase.pic,AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);
		}
		// The delegate is built only once, so calling F_InitBoss again reuses the same callback.
		if (bossIFighting_AppDelegate == null)
		{
			bossIFighting_AppDelegate = new CustomDelegate.AppDelegate(F_BossIFighting);
		}
		script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
		n_BossLeaveCD = script_DBManager.m_XianFuDB.F_getBossLeaveCD();
		GameObject popTip = (GameObject)Instantiate(BubblePop);
		popTip.name = "popTip";
		string pin = "200," + script_DBManager.m_XianFuDB.F_getBoss_DialogueCome().ToString();
		popTip.GetComponent<TipBubblePop>().F_ShowTip(pin, null, string.Empty);
		popTip.transform.parent = transform;
		popTip.transform.localPosition = new Vector3(0f,175f,-150f);
		popTip.transform.localScale = new Vector3(1f,1f,1f);
		popTip.SetActiveRecursively(true);
		script_GameSoundManager.F_PlayBossEff(music_BossSound.Boss_Come);
	}
	//Boss死了
	void OnDestroy()
	{
	}

	// 消除点，boss是敌对类型，移动（唯一）
	public bool F_CheckIsHitByMove(Vector2 vec_Point)
	{
		bool m_HitSucMove = false;

		float width = ItemRect.width;
		float height = ItemRect.height;
		
		// The touch point is moved so the screen centre and half the rect size line up with the
		// rect's space; on an 800x480 screen with a 100x200 rect, a touch at (450,340) becomes
		// (100,200).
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
			// An outside sample with no MP returns at once and leaves the stroke flags as they
			// were.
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
				if ((m_HpNow) == 1) 
				{
					script_DBManager.m_XianFuDB.SendNet_ForHitTheBoss(m_HpMax, bossIFighting_AppDelegate);
					
					b_HitSignPointIn = false;
					b_HitSignPointOut = false;
				}
				else if ((m_HpNow) > 0) 
				{
					m_HpNow--;
					m_HitSucMove = true;
					
					b_HitSignPointIn = false;
					b_HitSignPointOut = false;
					
					if (m_HpNow > 0)
					{
						script_GameSoundManager.F_PlayFightEff(script_DBManager.m_PlayerDB.F_getEffectType());
					}
					else
					{
						script_GameSoundManager.F_PlayDeadEff(script_DBManager.m_PlayerDB.F_getEffectType());
					}
				}
			}
		}
		return m_HitSucMove;
	}
	public bool F_CheckIsHitByDown(Vector2 vec_Point)
	{
		bool m_HitSucDown = false;
		float width = ItemRect.width;
		float height = ItemRect.height;
		float X = vec_Point.x - Screen.width/2 + width/2;
		float Y = vec_Point.y - Screen.height/2 + height/2;
		vec_Point.Set(X,Y);
		if (ItemRect.Contains(vec_Point)) 
		{	
			//括号中表达式为true会启动win操作
			if ((m_HpNow) == 1) 
			{
				script_DBManager.m_XianFuDB.SendNet_ForHitTheBoss(m_HpMax, bossIFighting_AppDelegate);
			}
			else if ((m_HpNow) > 0) 
			{
				m_HpNow--;
				m_HitSucDown = true;
				
				if (m_HpNow > 0)
				{
					script_GameSoundManager.F_PlayFightEff(script_DBManager.m_PlayerDB.F_getEffectType());
				}
				else
				{
					script_GameSoundManager.F_PlayDeadEff(script_DBManager.m_PlayerDB.F_getEffectType());
				}
			}
		}	
		return m_HitSucDown;
	}
	
	void Update()
	{
		EnemyAndHp.transform.localPosition = new Vector3(EnemyAndHp.transform.localPosition.x,
			                                                EnemyAndHp.transform.localPosition.y+m_MonstChangeFloat,
			                                                EnemyAndHp.transform.localPosition.z);
		
		if (EnemyAndHp.transform.localPosition.y>=m_MonstFloatUp || EnemyAndHp.transform.localPosition.y<=m_MonstFloatDown)
		{
			m_MonstChangeFloat*=-1;
		}
		
		// Fill is current over maximum, e.g. 3 of 10 HP gives 0.3.
		Hpfg.fillAmount = (float)m_HpNow/(float)m_HpMax;
		
		if (IsBossIFighting)
		{	
			IsBossIFighting = false;
			
			int nRoleLv = script_DBManager.m_PlayerDB.F_getPlayerLv();
			int AtkPowMin = script_DBManager.m_XianFuDB.f_getBossInfo_DefMin();
			int AtkPowMax = script_DBManager.m_XianFuDB.f_getBossInfo_DefMax();
			int isBaoZ = 1;
			int IfSucceed;
			if (script_DBManager.m_XianFuDB.f_getBossFightIfSuc())
			{
				IfSucceed = 1;
			}
			else
			{
				IfSucceed =0;
				}
			int CardId = script_DBManager.m_XianFuDB.F_getBossCardId();
			
			// The alert gets six comma-separated fields: level, def min, def max, a fixed 1,
			// success as 1 or 0, and card id, e.g. "30,10,20,1,1,1005".
			string showString = nRoleLv+","+
								AtkPowMin+","+
								AtkPowMax+","+
								isBaoZ+","+
								IfSucceed+","+
								CardId;
			
			if (script_DBManager.m_XianFuDB.f_getBossFightIfSuc())
			{
				#region 死亡
				// A win keeps the boss alive and passes this object and the name pro_Rw to the
				// alert; the destroy comes later through F_ShowPriceBox.
				script_AlertMgr.F_ShowAlert(Anim_Fighting,showString,gameObject, "pro_Rw");
				m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.MonsterMode);
				script_GameSoundManager.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
				#endregion
			}
			else
			{		
				#region 失败
				// A loss ends at once: mode switch, background music reset and destroy on the same
				// frame.
				script_AlertMgr.F_ShowAlert(Anim_Fighting,showString,null);
				m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.MonsterMode);
				script_GameSoundManager.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
				GameObject.Destroy(gameObject);
				#endregion
			}
		}

		// Because of the else, removal at 0 only happens after the bubble has been shown; a
		// countdown starting at 0 shows the bubble on one frame and removes the boss on the next.
		if (n_BossLeaveCD <= 8 && !BossTall_Leave) 
		{
			script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
			GameObject popTip = (GameObject)Instantiate(BubblePop);
			popTip.name = "popTip_Leave";
			string pin = "200," + script_DBManager.m_XianFuDB.F_getBoss_DialogueLeave().ToString();
			popTip.GetComponent<TipBubblePop>().F_ShowTip(pin, null, string.Empty);
			popTip.transform.parent = transform;
			popTip.transform.localPosition = new Vector3(0f,175f,-150f);
			popTip.transform.localScale = new Vector3(1f,1f,1f);
			popTip.SetActiveRecursively(true);
			BossTall_Leave = true;
		}
		else if (n_BossLeaveCD <= 0)
		{
			m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.MonsterMode);
			script_GameSoundManager.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
			GameObject.Destroy(gameObject);
		}

		// The countdown drops by one on each Update where DelegateMgr reports the leave-time tick,
		// and stops at 0 with BossDeath set.
		if (m_DelegateMgr.F_Get_IsBoss_LeaveTimeCD())
		{
			if (n_BossLeaveCD > 0)
			{
				n_BossLeaveCD--;
			}
			else
			{
				BossDeath = true;
			}
		}

		if (n_NetFinish)
		{
			n_NetFinish = false;
			F_ShowPriceBox();
		}
	}
	
	#region 怪物死亡处理
	void MonstIsDead()
	{
		FindDB();
		Destroy(gameObject);
	}

	/// <summary>
	/// Each reference is looked up by tag only while it is still null; DBManager and AtlasManager
	/// share one tagged object, and the sound and delegate managers share another.
	/// </summary>
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_AtlasManager == null)
		{
			script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		if(script_AlertMgr == null)
		{
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		if(script_GameSoundManager == null)
		{
			script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
		if(m_DelegateMgr == null)
		{
			m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
		
	}
	#endregion

	private void F_BossIFighting()
	{
		IsBossIFighting = true;
	}

	#region 怪物被击杀
	/// <summary>
	/// Starts the reward path: the bag item-count request calls F_NetFinish when it completes.
	/// </summary>
	public void pro_Rw()
	{
		F_InitDelegate();
		script_DBManager.m_BagDB.F_SendItemCountRequest(n_AppDelegate);
	}
	#endregion

	#region 显示物品块
	private void F_ShowPriceBox()
	{
		script_AlertMgr.F_ShowAlert(pro_ChoiceBox);
		// Resets the stored boss HP in PlayerDB before this boss object is destroyed.
		script_DBManager.m_PlayerDB.F_ReSetBossHpNow();
		Destroy(gameObject);
	}
	#endregion

	#region 委托处理
	private void F_InitDelegate()
	{
		if (n_AppDelegate == null)
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
		}
	}
	private void F_NetFinish()
	{
		n_NetFinish = true;
	}
	#endregion
}
