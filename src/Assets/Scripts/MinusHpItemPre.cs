/*
 * Implements a timed pickup that sits in a numbered seat, floats up and down, and is taken by a
 * tap or by a swipe that enters and then leaves its rectangle. A hit goes through F_AnimSwitch,
 * which calls SendNet_MINUS_PHYSICAL, frees the seat and plays the effect. The effect's frame
 * callback hides the sprite, shows floating text and destroys the object. If nothing hits the
 * item, a one-second timer counts it down and Update frees the seat, calls the F_LifeCD callback
 * and destroys it.
 */
using UnityEngine;
using System.Timers;

/**
 * 减血道具
 */
public class MinusHpItemPre : XianFuItemBasicPre
{
	public  UISprite	ItemPic;
	private DBManager					script_DBManager;
	private GameSoundManager			script_GameSoundManager;
	private ItemFontList				script_ItemFontList;
	
	private int m_seat;//该对象所处的座位
	private Rect ItemRect;//道具矩形
	
	
	bool b_HitSignPointIn = false;
	bool b_HitSignPointOut = false;

	private itemShowFontPre.Em_showFont em_itemShowFontPre;

	private CustomDelegate.AppDelegate n_AppDelegate = null;
	private CustomDelegate.LifeCDDelegate m_LifeCDDelegate = null;//死亡回调函数
	private int m_ItemFloatUp = 1;//Item上浮
	private int m_ItemFloatDown = -9;//Item下浮
	private float m_ItemChangeFloat = 0.15f;//Item上下浮的变化量
	private int LifeLengthTimer = 3;//道具存在时间
	private System.Timers.Timer m_LifeLengthTimer = null;//存活时间
	
	private bool Is_Death = false;//死亡
	private bool IsAnim = false;//播放死亡动画
	public  UIAtlas[]				EffAnim;//伤害效果动画
	public  UISprite				MonstEffAnimPic;//命中显示层
	protected AnimHandle            m_playAnimHandle    =   new AnimHandle ();//特效动画

	/**
	 * 初始化道具
	 */
	public override void F_init(int  nSeat){
		FindDB ();
		Is_Monster = false;
		m_seat = nSeat;
		// The hit rectangle starts at the object's local position and is half the sprite's x scale
		// wide and its full y scale high. It is fixed at init, so the float motion of ItemPic does
		// not move it.
		ItemRect = new Rect(this.gameObject.transform.localPosition.x,
		                    this.gameObject.transform.localPosition.y,
		                    ItemPic.transform.localScale.x/2,
		                    ItemPic.transform.localScale.y); 
		
		// With a 1000 ms auto-reset timer and LifeLengthTimer at 3, the item times out about three
		// seconds after F_init.
		if(m_LifeLengthTimer==null)
		{
			m_LifeLengthTimer = new System.Timers.Timer(1000);
			m_LifeLengthTimer.Elapsed +=  new System.Timers.ElapsedEventHandler(Mud_LifeLengthTimer);
			m_LifeLengthTimer.AutoReset =  true;
			m_LifeLengthTimer.Enabled =  true;
		}
		InitAnimEff ();

		em_itemShowFontPre = script_DBManager.m_XianFuPropsDB.F_Get_Em_showFont();
	}
	
	
	
	/**
	 * 怪物死亡是否掉落物品
	 */
	public override void F_KillDeadMonst(int _addMp=0){}
	
	
	/**
	 * 道具元素存在时间
	 */
	private void Mud_LifeLengthTimer(object source, ElapsedEventArgs e)
	{
		// System.Timers.Timer raises this on a pool thread, so it only sets Is_Death and stops the
		// timer, and the Unity calls happen in Update. Once a hit has started the effect, IsAnim
		// keeps this path from freeing the seat again.
		LifeLengthTimer--;
		if(LifeLengthTimer<=0&&!IsAnim){
			Is_Death=true;
			m_LifeLengthTimer.Enabled = false;
		}
	}
	
	/**
	 * 道具元素是否存活的接口
	 */
	public void F_LifeCD(CustomDelegate.LifeCDDelegate n_LifeCDDelegate)
	{
		m_LifeCDDelegate = n_LifeCDDelegate;
	}
	
	/**
	 * 道具死亡动画表现
	 */
	public override void F_MonstIsDead(DropType _type = DropType.None)
	{
		F_PlayeAnim ();
		MonstEffAnimPic.enabled=true;
	}
	
	public override bool F_CheckIsHitByDown(Vector2 vec_Point)
	{
		FindDB ();
		if(script_DBManager.m_XianFuDB.F_getIsBossMode()){
			return false;
		}
		bool b_Switch = false;
		float width = ItemRect.width;
		float height = ItemRect.height;
		
		// Moves the screen point to centre-origin coordinates plus half the rect size. For
		// example, on a 960x640 screen with rect (100,50,40,60), a touch at (560,350) becomes
		// (100,60), which lies inside.
		float fx = vec_Point.x - Screen.width/2+width/2;
		float fy = vec_Point.y - Screen.height/2+height/2;
		vec_Point.Set(fx,fy);
		if(ItemRect.Contains(vec_Point))
		{
			if(m_life>0){
				m_life--;
			}
			b_Switch = true;
			F_AnimSwitch(true);
		}
		return b_Switch;
	}
	
	public override bool F_CheckIsHitByMove(Vector2 vec_Point)
	{
		FindDB ();
		if(script_DBManager.m_XianFuDB.F_getIsBossMode()){
			return false;
		}
		
		bool b_Switch = false;
		float width = ItemRect.width;
		float height = ItemRect.height;
		
		float fx = vec_Point.x - Screen.width/2+width/2;
		float fy = vec_Point.y - Screen.height/2+height/2;
		vec_Point.Set(fx,fy);
		if(ItemRect.Contains(vec_Point))
		{
			// Swipe state: entering sets In, the first outside sample sets Out, and a further
			// outside sample counts as the hit and clears both.
			if(!b_HitSignPointIn && !b_HitSignPointOut){
				b_HitSignPointIn = true;
			}
		}else{
	
			// With no player MP, an outside sample neither advances nor completes the swipe.
			if(script_DBManager.m_PlayerDB.F_getPlayerMp()<=0){
				return false;
			}

			if(b_HitSignPointIn && !b_HitSignPointOut){
				b_HitSignPointOut = true;
			}
			else if(b_HitSignPointIn && b_HitSignPointOut){
				if(m_life>0){
					m_life--;
				}
				b_Switch = true;
				b_HitSignPointIn = false;
				b_HitSignPointOut = false;
				F_AnimSwitch(true);
			}	
		}
		return b_Switch;
	}
	
	// Use this for initialization
	void Start () {
		FindDB ();
	}

	void OnDestroy () {
		if(m_LifeLengthTimer!=null)
		{
			m_LifeLengthTimer.Enabled = false;
			m_LifeLengthTimer.Dispose();
			m_LifeLengthTimer = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A timeout frees the seat and calls the F_LifeCD callback, which must be set by then.
		// Destroy takes effect at frame end, so the float step below still runs once.
		if(Is_Death)
		{
			Is_Death = false;
			FindDB ();
			script_DBManager.m_XianFuDB.F_changeItemCount(-1);
			script_DBManager.m_XianFuDB.F_RemoveItemInSeat(this.m_seat);
			m_LifeCDDelegate(m_seat);
			Destroy(this.gameObject);
			
		}	
		ItemPic.transform.localPosition = new Vector3(ItemPic.transform.localPosition.x,
		                                              ItemPic.transform.localPosition.y + this.m_ItemChangeFloat,
		                                              ItemPic.transform.localPosition.z);	
		// At 0.15 per frame the sprite bounces between local y 1 and -9; starting from 0 it passes
		// 1 on the seventh frame and turns down.
		if(ItemPic.transform.localPosition.y >= m_ItemFloatUp || ItemPic.transform.localPosition.y <= m_ItemFloatDown)
		{
			m_ItemChangeFloat *= -1;
		}	

		m_playAnimHandle.F_Update ();
	}
	
	/**
	 * 属性驱动动画和效果
	 */
	public void F_AnimSwitch(bool b_Switch)
	{
		// IsAnim lets a hit count only once, so the request, item count and seat are released once
		// even if taps and swipes both report.
		if(IsAnim){
			return;
		}
		if(b_Switch)
		{
			script_DBManager.m_XianFuPropsDB.SendNet_MINUS_PHYSICAL();
			script_DBManager.m_XianFuDB.F_changeItemCount(-1);
			script_DBManager.m_XianFuDB.F_RemoveItemInSeat(this.m_seat);

			IsAnim = true;
			F_MonstIsDead (DropType.None);
		}
	}
	
	void FindDB(){
		if (script_DBManager == null) {
			script_DBManager  = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager>();
		}
		if (script_GameSoundManager == null) {
			script_GameSoundManager   = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<GameSoundManager> ();	
		}
		if (script_ItemFontList == null) {
			script_ItemFontList   = GameObject.FindGameObjectWithTag ("ItemFontList").GetComponent<ItemFontList> ();	
		}
	}

	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate = null)
	{
		if(nAppDelegate != null)
			n_AppDelegate = nAppDelegate;
	}
	
	/**
	 * 播放死亡动画
	 */
	public void F_PlayeAnim(){
		m_playAnimHandle.F_StartPlayAnim(true,false,this.gameObject,"stepAnim");
	}
	void stepAnim(){
		// Effect frames drive the teardown: frame 2 hides the item, frame 5 shows the text for
		// this seat, and frame 12 destroys the object.
		if (m_playAnimHandle.AnimPlayIndex==2) {
			ItemPic.enabled=false;
		} else if (m_playAnimHandle.AnimPlayIndex==5) {
			script_ItemFontList.F_PlayAnim(m_seat,em_itemShowFontPre);
		} else if (m_playAnimHandle.AnimPlayIndex==12) {
			Destroy(this.gameObject);
		}
	}
	
	/**
	 * 初始化动画
	 */
	void InitAnimEff()
	{
		m_playAnimHandle.F_SetPlayAnimObj (MonstEffAnimPic);
		m_playAnimHandle.AnimPlaySpeed=12;
		m_playAnimHandle.F_AddAnimAtlas (EffAnim[0]);
	}
}
