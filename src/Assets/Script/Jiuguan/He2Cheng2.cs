/*
 * Plays the synthesis animation once F_He2Cheng2Sucess receives a comma-separated result. Up to
 * six fragment sprites fly one by one toward a growing glow ball. The stove then plays a frame
 * sequence and shakes, a light beam widens to fill the screen, and the result item's picture
 * appears, shrinks and closes the alert with OK. Four AnimHandle objects are advanced from Update;
 * each phase restarts a handle with this object and the name of the next phase method (stepAnim,
 * step2Anim, step3Anim, EndStepAnim). m_step and m_framCount are shared across phases, and
 * OnTiaoGuo jumps straight to the final phase.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;

//合成界面
public class He2Cheng2 : MonoBehaviour
{
	public UIFilledSprite bg;
	public UIFilledSprite black;
	public UIFilledSprite eff;
	public UIAtlas blackImg;
	public UIFilledSprite Item1;
	public UIFilledSprite Item2;
	public UIFilledSprite Item3;
	public UIFilledSprite Item4;
	public UIFilledSprite Item5;
	public UIFilledSprite Item6;
	public UIFilledSprite Stove;
    public UIFilledSprite Ball; //幻灯片底
    public UIFilledSprite BallBlack; //幻灯片底上特效
	public UIAtlas BallImg_part1;
	public UIAtlas BallImg_part2;
	public UIAtlas BallImg_part3;
	public UIAtlas LightPillar;
	public UIAtlas flayImg_part1;
	public UIAtlas flayImg_part2;
	public UIAtlas flayImg_part3;
	public UIAtlas lightImg_part1;
	public UIAtlas lightImg_part2;
    public UISlicedSprite LightEff; //光亮度
	public UnityEngine.GameObject Btn_Skip;
    /// <summary>
    /// Current phase: 0 while fragments fly in (stepAnim acts only then), 1 once the stove sequence
    /// starts, 2 during step3Anim, 3 in the end sequence.
    /// </summary>
    private int m_step;
    private string m_TreasurePic = string.Empty;
	/// <summary>
	/// Callback counter of the running phase; each phase method increments it first, and it is
	/// reset to 0 before step3Anim and EndStepAnim start, so the thresholds below count from 1.
	/// </summary>
	private int m_framCount;
	/// <summary>
	/// Number of ids after the equipment id in the result string; it picks the layout and sets the
	/// length of phase 0.
	/// </summary>
	private int m_itemNum;
	/// <summary>
	/// Per-callback deltas computed by countLightChange and applied by lightBallChange.
	/// </summary>
	private float m_lightBallFram;
	private float m_BlackLightBallFram;
	private float m_BallAddPos;
    //碎片
	private int m_shatter1;
	private int m_shatter2;
	private int m_shatter3;
	private int m_shatter4;
	private int m_shatter5;
	private int m_shatter6;
	/// <summary>
	/// Index 0-5 of the fragment now flying, mapped to Item1..Item6 in moveShatter, countMoveGap
	/// and hideItem.
	/// </summary>
	private int m_shatterCount;
	/// <summary>
	/// Sub-step 0-3 of the current fragment's flight, advanced once per stepAnim callback.
	/// </summary>
	private int m_shatterMoveStep;
	private Vector2 m_BallPos;
	/// <summary>
	/// One third of the vector from the ball to the current fragment, fixed when that fragment's
	/// flight begins.
	/// </summary>
	private Vector2 m_ItemGap;
	//db
	private DBManager m_DBMgr;
	private AtlasManager m_atlasMgr;
    private AlertMgr m_AlertMgr = null;
	//anim
	private AnimHandle m_playAnimHandle = new AnimHandle();
	/// <summary>
	/// Plays the three ball atlases on eff; step2Anim reads its AnimPlayIndex.
	/// </summary>
	private AnimHandle m_playStep2Handle = new AnimHandle();
	private AnimHandle m_playFlayHandle = new AnimHandle();
	private AnimHandle m_playLightHandle = new AnimHandle();
	private int m_playSpeed = 10;
	// Use this for initialization
	void Start ()
	{
		// The sound starts when the object starts, independent of when the result string arrives;
		// the NetManager-tagged object must carry a GameSoundManager.
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_PlayAnimEff(music_AnimSound.compound);
	}

	//初始化碎片位置
	private void initItemPos()
	{
		// The flight target is set here, so countMoveGap relies on this method having run.
		m_BallPos =new Vector2(0,272);
		// Each lookup is null-checked; a missing config entry leaves that sprite's current image.
		ShatterConfigDB.ShatterBasic nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter1);
		if (nshatter != null) {
			Debug.Log("碎片1图片：" + nshatter.strPicName);
			m_atlasMgr.F_ChangeCardAtlas (Item1.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
		}
		nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter2);
		if (nshatter != null) {
			Debug.Log("碎片2图片：" + nshatter.strPicName);
			m_atlasMgr.F_ChangeCardAtlas (Item2.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
		}
		nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter3);
		if (nshatter != null) {
			Debug.Log("碎片3图片：" + nshatter.strPicName);
			m_atlasMgr.F_ChangeCardAtlas (Item3.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
		}
        // Layouts exist only for 3, 4 and 6 fragments; any other count keeps the scene positions
        // and leaves Item4-Item6 enabled.
        switch (m_itemNum)
		{
			case 3:
				Item1.transform.localPosition = new Vector3(-208, 320,Item1.transform.localPosition.z);
				Item2.transform.localPosition = new Vector3(198, 320,Item2.transform.localPosition.z);
				Item3.transform.localPosition = new Vector3(10, 411,Item3.transform.localPosition.z);
				Item4.enabled = false;
				Item5.enabled = false;
				Item6.enabled = false;
				break;
			case 4:
				Item1.transform.localPosition = new Vector3(-200, 402,Item1.transform.localPosition.z);
				Item2.transform.localPosition = new Vector3(198, 210,Item2.transform.localPosition.z);
				Item3.transform.localPosition = new Vector3(-200, 210,Item3.transform.localPosition.z);
				nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter4);
				if (nshatter != null) {
					Debug.Log("碎片4图片：" + nshatter.strPicName);
					m_atlasMgr.F_ChangeCardAtlas (Item4.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);

				}
				Item4.transform.localPosition = new Vector3(198, 402,Item4.transform.localPosition.z);
				Item5.enabled = false;
				Item6.enabled = false;
				break;
			case 6:
				Item1.transform.localPosition = new Vector3(-197, 361,Item1.transform.localPosition.z);
				Item2.transform.localPosition = new Vector3(176, 233,Item2.transform.localPosition.z);
				Item3.transform.localPosition = new Vector3(176, 361,Item3.transform.localPosition.z);
				nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter4);
				if (nshatter != null) {
					Debug.Log("碎片4图片：" + nshatter.strPicName);
					m_atlasMgr.F_ChangeCardAtlas (Item4.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);

				}
				Item4.transform.localPosition = new Vector3(-197, 233,Item4.transform.localPosition.z);
				nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter5);
				if (nshatter != null) {
					Debug.Log("碎片5图片：" + nshatter.strPicName);
					m_atlasMgr.F_ChangeCardAtlas (Item5.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);

				}
				Item5.transform.localPosition = new Vector3(-8, 402,Item5.transform.localPosition.z);
				nshatter = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(m_shatter6);
				if (nshatter != null) {
					Debug.Log("碎片6图片：" + nshatter.strPicName);
					m_atlasMgr.F_ChangeCardAtlas (Item6.transform.gameObject, nshatter.strPicName, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
				}
				Item6.transform.localPosition = new Vector3(-8, 172,Item6.transform.localPosition.z);
				break;
		}
	}
	//初始化动画管理类
	private void initAnim()
	{
		// eff is shared with m_playStep2Handle; hideItem stops this handle before that one starts.
		m_playAnimHandle.F_SetPlayAnimObj(eff);
		m_playAnimHandle.F_AddAnimAtlas(blackImg);
		m_playAnimHandle.AnimPlaySpeed = m_playSpeed;
	}
	//初始化第二步合成座动画
	private void initStep2Anim()
	{
        m_playStep2Handle.F_SetPlayAnimObj(eff);
		m_playStep2Handle.F_AddAnimAtlas(BallImg_part1);
		m_playStep2Handle.F_AddAnimAtlas(BallImg_part2);
		m_playStep2Handle.F_AddAnimAtlas(BallImg_part3);
		m_playStep2Handle.AnimPlaySpeed = m_playSpeed;
	}
	//初始化幻灯片变化动画
	private void initFlayAnim()
	{
		// A TopLeft pivot at (-320,480) with size 640x960 makes BallBlack cover a 640x960 area
		// centred on the origin; alpha is forced to 1 because lightBallChange faded it.
		BallBlack.transform.localPosition = new Vector3(-320, 480, BallBlack.transform.localPosition.z);
		BallBlack.transform.localScale = new Vector3(640, 960, 1);
		BallBlack.pivot = UIWidget.Pivot.TopLeft;
		BallBlack.color = new Color(BallBlack.color.r, BallBlack.color.g, BallBlack.color.b, 1);
		m_playFlayHandle.F_SetPlayAnimObj(BallBlack);
		m_playFlayHandle.F_AddAnimAtlas(flayImg_part1);
		m_playFlayHandle.F_AddAnimAtlas(flayImg_part2);
		m_playFlayHandle.F_AddAnimAtlas(flayImg_part3);
		m_playFlayHandle.AnimPlaySpeed = m_playSpeed;
        BallBlack.enabled = true;
		// No callback object or method is given, so this animation only draws and drives no phase
		// logic.
		m_playFlayHandle.F_StartPlayAnim(true, false, null, string.Empty);
	}
	//初始化光线变化动画
	private void initLightAnim()
	{
	    // Same full-screen setup as initFlayAnim, placed 100 units higher.
	    BallBlack.transform.localPosition = new Vector3(-320, 580, BallBlack.transform.localPosition.z);
        BallBlack.transform.localScale = new Vector3(640, 960, 1);
        BallBlack.pivot = UIWidget.Pivot.TopLeft;
        BallBlack.color = new Color(BallBlack.color.r, BallBlack.color.g, BallBlack.color.b, 1);
		m_playLightHandle.F_SetPlayAnimObj(BallBlack);
		m_playLightHandle.F_AddAnimAtlas(lightImg_part1);
		m_playLightHandle.F_AddAnimAtlas(lightImg_part2);
		m_playLightHandle.AnimPlaySpeed = m_playSpeed;
        BallBlack.enabled = true;
		m_playLightHandle.F_StartPlayAnim(true, false, null, string.Empty);
	}
	//初始化结束动画
	private void initEndAnim()
	{
		// Everything is disabled and all four handles stopped so that, whether reached from
		// step3Anim or from the skip button, no earlier phase keeps drawing or calling back.
		Item1.enabled = false;
		Item2.enabled = false;
		Item3.enabled = false;
		Item4.enabled = false;
		Item5.enabled = false;
		Item6.enabled = false;
		Stove.enabled = false;
		LightEff.enabled = true;
		// The beam starts at full-screen width so EndStepAnim only has to fade it.
		LightEff.transform.localScale = new Vector3(900, 960, 1);
		eff.enabled = false;
		Ball.enabled = false;
		BallBlack.enabled = false;
		bg.enabled = false;
		black.enabled = false;
		m_playAnimHandle.F_ControlBtnHide(Btn_Skip, false);
		m_playAnimHandle.F_StopPlayAnim();
		m_playStep2Handle.F_StopPlayAnim();
		m_playFlayHandle.F_StopPlayAnim();
		m_playLightHandle.F_StopPlayAnim();
		m_step = 3;
		m_framCount =0;
		m_playAnimHandle.F_StartPlayAnim(true, true, gameObject, "EndStepAnim");
	}
	//接受后台消息生成顺序合成座
    public void F_He2Cheng2Sucess(string nInfo)
	{
        // Expects "equipId,id1,id2,id3[,id4[,id5,id6]]"; for example "7,1,2,3,4" gives m_itemNum
        // 4. int.Parse throws on a non-numeric entry. Managers are fetched before initItemPos uses
        // them, and all init steps finish before the main handle starts, so the first stepAnim
        // finds positions and light deltas ready.
        m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        m_atlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

		string[] shatterList = nInfo.Split(',');
		int m_equipID = int.Parse(shatterList[0]);
		m_shatter1 = int.Parse(shatterList[1]);
		m_shatter2 = int.Parse(shatterList[2]);
		m_shatter3 = int.Parse(shatterList[3]);
		if(shatterList.Length > 4)
		{
			m_shatter4 = int.Parse(shatterList[4]);
		}
		if(shatterList.Length > 5)
		{
			m_shatter5 = int.Parse(shatterList [5]);
			m_shatter6 = int.Parse(shatterList [6]);
		}
		m_itemNum = shatterList.Length - 1;
		Debug.Log("碎片数目：" + m_itemNum);
        WeaponConfigDB.EquBase nEquBase =  m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(m_equipID);
        // Without an equipment entry m_TreasurePic stays empty, and EndStepAnim passes that empty
        // name on.
        if (nEquBase != null)
        {
            m_TreasurePic = nEquBase.pic;
            Debug.Log("宝物图片：" + m_TreasurePic);
        }
		initItemPos();
		initAnim();
		initStep2Anim();
		countLightChange();
		m_playAnimHandle.F_StartPlayAnim(true, true, gameObject, "stepAnim");
	}

	// Update is called once per frame
	void Update ()
	{
		// All four handles are advanced every frame whatever the phase.
		m_playAnimHandle.F_Update();
		m_playFlayHandle.F_Update ();
		m_playStep2Handle.F_Update ();
		m_playLightHandle.F_Update ();
	}

	/// <summary>
	/// Phase 0 callback: one fragment sub-step and one light-ball step each time. m_step is checked
	/// before IsMoveShatter, so the callback that hides the last fragment and sets m_step to 1
	/// still runs lightBallChange.
	/// </summary>
	private void stepAnim()
	{
		m_framCount ++;
		if (m_step == 0)
		{
			IsMoveShatter();
			lightBallChange();
		}
	}
	//小块到齐后渐变
	private void step2Anim()
	{
		// Keyed to the stove sequence's frame index: from index 2 the stove alternates between
		// 0.99 scale (even) and 1.01 scale (odd), index 11 adds the overlay animation, and index
		// 17 hands over to step3Anim on the main handle.
		if (m_playStep2Handle.AnimPlayIndex >= 2)
		{
			if (m_playStep2Handle.AnimPlayIndex % 2 == 0)
			{
				m_playStep2Handle.F_SetImgShake(Stove, 0.99f, 0.99f, 1);
			}
			else
			{
				m_playStep2Handle.F_SetImgShake(Stove, 1.01f, 1.01f, 1);
			}
			if (m_playStep2Handle.AnimPlayIndex == 17)
			{
				Debug.Log("最后一帧为：" + 17);
				eff.enabled = false;
				m_step = 2;
				m_framCount = 0;
				m_playAnimHandle.F_StartPlayAnim(true, true, gameObject, "step3Anim");
			}
			else if (m_playStep2Handle.AnimPlayIndex == 11)
			{
				Debug.Log("特效层出现");
				initFlayAnim();
			}
		}
	}
	//停顿抖动然后光亮放大
	private void step3Anim()
	{
		// Callbacks 1-4 alternate the shake (odd 1.01, even 0.99), 5-7 squash the stove to
		// 1.015x0.9, and 8-9 stretch it to 0.95x1.10. The beam appears at 7 with width 256, widens
		// to 450 at 8 and to 900 at 9, where initEndAnim takes over.
		m_framCount ++;
		if (m_framCount <= 4)
		{
			if (m_framCount % 2 == 0)
			{
				m_playAnimHandle.F_SetImgShake(Stove, 0.99f, 0.99f, 1);
			}
			else
			{
				m_playAnimHandle.F_SetImgShake(Stove, 1.01f, 1.01f, 1);
			}
		}
		else if (m_framCount <= 7)
		{
			Debug.Log("压扁拉宽");
			m_playAnimHandle.F_SetImgShake(Stove, 1.015f, 0.9f, 1);
			if (m_framCount == 7)
			{
				Debug.Log("光束出现");
				LightEff.enabled = true;
				LightEff.transform.localScale = new Vector3(256, 960, 1);
			}
		}
		else if (m_framCount <= 9)
		{
			Debug.Log("拉长压窄");
			m_playAnimHandle.F_SetImgShake(Stove, 0.95f, 1.10f, 1);
			if (m_framCount == 8)
			{
				LightEff.transform.localScale = new Vector3(450, 960, 1);
			}
			if (m_framCount == 9)
			{
				Debug.Log("光束覆盖全屏幕");
				LightEff.transform.localScale = new Vector3(900, 960, 1);
				initEndAnim();
			}
		}
	}
	//终结动画
	private void EndStepAnim()
	{
		// Callbacks 1-4 fade the beam; 2 shows the result picture; 4 hides the beam and starts the
		// light animation; 5-12 let it play; 13-16 shrink Item1 while the alert backdrop fades; 17
		// closes the alert.
		m_framCount ++;
		if (m_framCount <= 4)
		{
			// For example, callback 3 gives 1 - 3/4 = 0.25.
			float fade = 1 - m_framCount / 4f;
			m_playAnimHandle.F_SetImgShake(LightEff, 1, 1, fade);
			if (m_framCount == 2)
			{
				// Item1 is reused to display the result picture, since every fragment sprite is
				// hidden by now.
				Item1.transform.localPosition = new Vector3(14, 157, Item1.transform.localPosition.z);
				Item1.transform.localScale = new Vector3(409, 288, 1);
				m_atlasMgr.F_ChangeCardAtlas (Item1.transform.gameObject, m_TreasurePic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
				Item1.enabled = true;
			}
			else if (m_framCount % 4 == 0)
			{
				LightEff.enabled = false;
				initLightAnim();
			}
		}
		else if (m_framCount >= 13)
		{
			if (m_framCount == 13)
			{
				BallBlack.enabled = false;
				m_playLightHandle.F_StopPlayAnim();
				// Each step moves Item1 down 71.75 and sizes it to 80%, 65% and then 50% of
				// 409x288 (327.2x230.4, 265.85x187.2, 204.5x144).
				m_playLightHandle.F_SetImgMove(Item1, 14, Item1.transform.localPosition.y - 71.75f, Item1.transform.localPosition.z, 327.2f, 230.4f, -1, -1, -1, -1);
			}
			else if (m_framCount == 14)
			{
				m_playLightHandle.F_SetImgMove(Item1, 14, Item1.transform.localPosition.y - 71.75f, Item1.transform.localPosition.z, 265.85f, 187.2f, -1, -1, -1, -1);
				m_AlertMgr.F_SetAlertBackAlpha(0.75f);
			}
			else if (m_framCount == 15)
			{
				m_playLightHandle.F_SetImgMove(Item1, 14, Item1.transform.localPosition.y - 71.75f, Item1.transform.localPosition.z, 204.5f, 144, -1, -1, -1, -1);
				m_AlertMgr.F_SetAlertBackAlpha(0.5f);
			}
			else if (m_framCount == 16)
			{
				Item1.enabled = false;
				m_AlertMgr.F_SetAlertBackAlpha(0.25f);
			}
			else if (m_framCount == 17)
			{
				// Reports OK to the alert manager; later callbacks match no branch and do nothing.
				m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
			}
		}
	}
	//碎片移动
	private bool IsMoveShatter()
	{
    	// Returns false once every fragment is done. Each fragment takes four callbacks: sub-steps
    	// 0-2 call moveShatter, and sub-step 3 hides it and moves on to the next, so n fragments
    	// take 4n callbacks.
    	if (m_shatterCount >= m_itemNum)
    	{
    		return false;
    	}

		if (m_shatterMoveStep <= 2)
		{
			moveShatter();
			m_shatterMoveStep ++;
		}
		else if (m_shatterMoveStep == 3)
		{
			hideItem();
			m_shatterCount ++;
			m_shatterMoveStep =0;
		}
		return true;
	}

	private void moveShatter()
	{
		// IsMoveShatter calls this with sub-steps 0-2: sub-step 0 only fixes the gap, and the
		// fragment moves on 1 and 2.
		if (m_shatterMoveStep == 0)
		{
			countMoveGap();
		}

		UIFilledSprite Item = null;
		switch (m_shatterCount)
		{
			case 0:
			{
				Item = Item1;
				break;
			}
			case 1:
			{
				Item =  Item2;
				break;
			}
			case 2:
			{
				Item =  Item3;
				break;
			}
			case 3:
			{
				Item =  Item4;
				break;
			}
			case 4:
			{
				Item =  Item5;
				break;
			}
			case 5:
			{
				Item =  Item6;
				break;
			}
		}
		// Subtracting the fixed gap moves the fragment one third of its start distance per step.
		// For example, Item1 at (-208,320) with the ball at (0,272) has gap (-69.3,16), goes to
		// (-138.7,304) and then (-69.3,288), and is hidden one third short of the ball.
		float moveX = Item.transform.localPosition.x - m_ItemGap.x;
		float moveY = Item.transform.localPosition.y - m_ItemGap.y;
		float moveZ = Item.transform.localPosition.z;
		switch (m_shatterMoveStep)
		{
			case 1:
			{
				// The fragment shrinks and fades as it nears the ball: 152x107 at alpha 0.85, then
				// 116x82 at 0.75.
				m_playAnimHandle.F_SetImgMove(Item, moveX, moveY, moveZ, 152, 107, -1, -1, -1, 0.85f);
				break;
			}
			case 2:
			{
				m_playAnimHandle.F_SetImgMove(Item, moveX, moveY, moveZ, 116, 82, -1, -1, -1, 0.75f);
				break;
			}
			case 3:
			{
				m_playAnimHandle.F_SetImgMove(Item, moveX, moveY, moveZ, 90, 63, -1, -1, -1, 0.6f);
				break;
			}
		}
	}
	//计算碎片移动的格子
	private void countMoveGap()
	{
		float x = 0;
		float y = 0;
		switch (m_shatterCount)
		{
			case 0:
			{
				x = Item1.transform.localPosition.x;
				y = Item1.transform.localPosition.y;
				break;
			}
			case 1:
			{
				x = Item2.transform.localPosition.x;
				y = Item2.transform.localPosition.y;
				break;
			}
			case 2:
			{
				x = Item3.transform.localPosition.x;
				y = Item3.transform.localPosition.y;
				break;
			}
			case 3:
			{
				x = Item4.transform.localPosition.x;
				y = Item4.transform.localPosition.y;
				break;
			}
			case 4:
			{
				x = Item5.transform.localPosition.x;
				y = Item5.transform.localPosition.y;
				break;
			}
			case 5:
			{
				x = Item6.transform.localPosition.x;
				y = Item6.transform.localPosition.y;
				break;
			}
		}
		// Reads the fragment's position before it has moved, which is why it runs only on sub-step
		// 0.
		m_ItemGap = new Vector2((x - m_BallPos.x) / 3, (y - m_BallPos.y) / 3);
	}
	//碎片隐藏
	private void hideItem()
	{
		switch (m_shatterCount)
		{
			case 0:
			{
				Item1.enabled = false;
				break;
			}
			case 1:
			{
				Item2.enabled = false;
				break;
			}
			case 2:
			{
				Item3.enabled = false;
				break;
			}
			case 3:
			{
				Item4.enabled = false;
				break;
			}
			case 4:
			{
				Item5.enabled = false;
				break;
			}
			case 5:
			{
				Item6.enabled = false;
				break;
			}
		}
		// Hiding the last fragment ends phase 0: the main handle stops, the ball layers are
		// hidden, and eff switches to the stove sequence that calls step2Anim.
		if (m_shatterCount == m_itemNum - 1)
		{
			m_step = 1;
			m_playAnimHandle.F_StopPlayAnim();
			Ball.enabled = false;
			BallBlack.enabled = false;
			eff.enabled = true;
			m_playStep2Handle.F_StartPlayAnim(true, false, gameObject, "step2Anim");
		}
	}
	//计算光球渐变运算
	private void countLightChange()
	{
		// With N = 4 * m_itemNum - 3, 3 fragments give N = 9: each light step adds 1/9 ≈ 0.111
		// alpha to Ball, takes 0.6/9 ≈ 0.067 from BallBlack, and grows the ball by 160/9 ≈ 17.8
		// units.
		int needChangeFram = m_itemNum * 4;
		needChangeFram -= 3;
		m_lightBallFram = 1/(float)needChangeFram;
		m_BlackLightBallFram = 0.6f/(float)needChangeFram;
		m_BallAddPos = 160/(float)needChangeFram;
	}
	//光球渐变
	private void lightBallChange()
	{
		// Callback 4 shows the ball fully transparent and BallBlack at 0.6; from callback 5 on,
		// each step applies the deltas with alpha clamped to 0..1.
		if (m_framCount == 4)
		{
			Ball.enabled = true;
			Ball.color = new Color(Ball.color.r, Ball.color.g, Ball.color.b, 0);
            BallBlack.enabled = true;
			BallBlack.color = new Color(BallBlack.color.r, BallBlack.color.g, BallBlack.color.b, 0.6f);
		}
		else if(m_framCount > 4)
		{
			float alpha = Ball.color.a + m_lightBallFram;
			if (alpha > 1)
			{
				alpha = 1;
			}
			m_playAnimHandle.F_SetImgMove(Ball, Ball.transform.localPosition.x, Ball.transform.localPosition.y, Ball.transform.localPosition.z, Ball.transform.localScale.x + m_BallAddPos, Ball.transform.localScale.y + m_BallAddPos, Ball.color.r, Ball.color.g, Ball.color.b, alpha);

			alpha = BallBlack.color.a - m_BlackLightBallFram;
			if (alpha < 0)
			{
				alpha = 0;
			}
			// BallBlack takes Ball's scale as read here, so the overlay follows the growing ball.
			m_playAnimHandle.F_SetImgMove(BallBlack, BallBlack.transform.localPosition.x, BallBlack.transform.localPosition.y, BallBlack.transform.localPosition.z, Ball.transform.localScale.x, Ball.transform.localScale.y, BallBlack.color.r, BallBlack.color.g, BallBlack.color.b, alpha);
		}
	}
    //跳过
	private void OnTiaoGuo()
	{
		// initEndAnim resets all phase state, so skipping works from any phase.
		initEndAnim();
	}
}
