/*
 * Runs one enemy on a level: it loads its stats and picture from the config database, walks along
 * a list of path points, takes damage from swipes and taps, plays hit or death frame sequences,
 * and attacks the player through Top_UI_Mgr. SetnPathList and SetMonstType must come before
 * F_InitMonst, because that method offsets and reads the path and branches on the type. Damage
 * goes through AttackMeEx and then PlayFightAnim. The animation handle's frame callbacks
 * (stepAnim, MonstIceAnimBeginCall) call MonstIsDead at the last death frame, and F_MonstIsDead
 * spawns drops, destroys the object and reports the seat. nMoveDir, nMoveDirTep, nIsMonstPause and
 * nReduceSpeedTime are shared by the input handlers, Update and those callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonstPre : XianFuItemBasicPre
{

    private DBManager script_DBManager;
    private AtlasManager script_AtlasManager;
    private GameSoundManager script_GameSoundManager;
    private AlertMgr script_AlertMgr;

    public UISprite MonstPic=null;//怪物图片
    public DropGoldAnim m_DropGoldAnim = null;

    /// <summary>
    /// Two-step swipe state used by F_CheckIsHitByMove. In is set when the swipe point enters the
    /// hit rect and Out when it first leaves again. The next call that is outside the rect with
    /// both set lands the hit. AttackMeEx (on a living monster) and F_InitLife clear both.
    /// </summary>
    private bool b_HitSignPointIn=false;   
    private bool b_HitSignPointOut = false; 
    
	/// <summary>
	/// Set through F_LifeCD and invoked with m_seat at the end of F_MonstIsDead for every non-Boss
	/// type, with no null check. F_LifeCD must therefore be called before such a monster can die.
	/// </summary>
	private CustomDelegate.LifeCDDelegate m_LifeCDDelegate=null;

	/// <summary>
	/// Set in Start. Update rotates m_TransformParent a little every frame to rock the picture, and
	/// knifeEffReSet reads m_Transform's position.
	/// </summary>
	public Transform m_Transform=null;
	public Transform m_TransformParent=null;

    #region 怪物运动相关
	public enum MonstType{
		Normal,//正常怪物
		Glod,//Glod,
		Bomb,
		Boss, 
	}

    /// <summary>
    /// Points in local space, held by reference from SetnPathList. F_InitMonst offsets them in
    /// place and starts the monster at element 0. Update drops the head when it is reached, while a
    /// Boss moves it to the end so its path loops.
    /// </summary>
    private List<Vector3> nPathList;								//怪物运动路径
    /// <summary>
    /// F_InitMonst multiplies this in place by the enemy's MoveSpeed, so a second F_InitMonst on
    /// the same component compounds the factor. Example: 3 × 2 gives a step of 6 units per frame
    /// toward the next point.
    /// </summary>
    private float nMoveSpeed = 3f;									//怪物运动移动速度
    /// <summary>
    /// Factor applied to nMoveDir while nReduceSpeedTime lies in the future. It is 0.4 after a
    /// swipe ice hit, 0.2 after a tap ice hit, or the value given to ActiveSpeedUp.
    /// </summary>
    private float nChangeSpeedValue = 1f;							//怪物运动移动速度改变值
    private MonstType n_MonstType{ get; set; }						//当前怪物类型
    private GameObject m_MonstAtkMask_Obj=null;                     //怪物攻击效果的全局背景
    private StoryObstacleConfigDB.ChildObstacleConfigBasic n_ChildObstacleConfigBasic;
    /// <summary>
    /// Compared with a squared distance, so 168 means within about 12.96 units of the next path
    /// point. It is reset to 168 in F_InitMonst and when a slow expires.
    /// </summary>
    private int nMaxInt = 168;										//到脚下点的距离判断
    /// <summary>
    /// Frame counter for the rocking motion. Starting at 16, the first swing turns 18 degrees, and
    /// every later swing turns 33 degrees the other way before nDirNum flips.
    /// </summary>
    private int nRotateNum = 16;									//怪物旋转
    /// <summary>
    /// Degrees added to the parent's rotation each frame, either +1 or -1.
    /// </summary>
    private int nDirNum = 1;										//怪物旋转方向判断
    /// <summary>
    /// Gives each seat its own depth. Seat 3 adds z -0.003 to every path point.
    /// </summary>
    private Vector3 nLayerOffest = Vector3.zero;					//记录线路层
	private int m_MonstFloatUp = 1;										//怪物上浮距离
	private int m_MonstFloatDown = -9;									//怪物下浮距离
	private float m_MonstChangeFloat = 0.15f;								//怪物浮动改变率
    #endregion
 

    #region 怪物相关属性
    private bool nIsUseSkill = false;
    private int m_seat=0;											//RoadManager 坐标
    private int m_PosX=0;											//RoadManager PosX
    private int m_posY=0;											//RoadManager posY
    /// <summary>
    /// Chosen in InitAnimEff and F_ResetAnimation. It picks the hit frame sequence. Mine widens
    /// swipe detection, and ice applies a slow on hit.
    /// </summary>
    private GameSoundManager.EM_FightEff m_FightType=GameSoundManager.EM_FightEff.knife;				//七种攻击动画
    private Vector2 m_StP=Vector2.zero;										//用于计算和怪物的相对坐标
    private Vector2 m_EnP=Vector2.zero;										//用于计算和Magician的相对坐标Vector2
    /// <summary>
    /// x and y are refreshed from the current local position before every hit test. Width is half
    /// the picture's x scale and height is its full y scale. Rect.Contains treats x and y as the
    /// minimum corner.
    /// </summary>
    private Rect ItemRect;										//用于记录图标的碰撞检测范围
    /// <summary>
    /// Offset subtracted from screen points before testing ItemRect. Screen.width / 2 is integer
    /// division. Example: a 640 × 960 screen and a 133.9 × 167.7 rect give mIwith 253.05 and
    /// mIheight 396.15.
    /// </summary>
    private float mIwith=0f;
    private float mIheight=0f;
    /// <summary>
    /// These counts are end indices. The frame callbacks compare AnimPlayIndex against
    /// m_NeedPlayAnimNum, which is taken from one of them.
    /// </summary>
    private int m_huoHitAnimNum = 12;						//火焰击中帧数
    private int m_huoDeadAnimNum = 36;						//火焰死亡帧数
    private int m_BingHitAnimNum = 22;						//冰冻击中帧数
    private int m_BingDeadAnimNum = 33;						//冰冻死亡帧数
    private int m_LieHitAnimNum = 12;						//落雷击中帧数
    private int m_LieDeadAnimNum = 32;						//落雷死亡帧数
    private int m_KnifeHitAnimNum = 6;						//刀光击中帧数
    private int m_KnifeDeadAnimNum = 8;						//刀光死亡帧数

    //动画相关
    public UISprite MonstEffAnimPic;								//怪物增加击中动画
    public UISprite MonstOtherEffAnimPic;								//怪物效果
    public UIAtlas[] HuoEffAnim;									//火焰攻击图片序列总数
    public UIAtlas[] BingEffAnim;									//冰冻攻击图片序列总数
    public UIAtlas[] LieEffAnim;									//落雷攻击图片序列总数
    public UIAtlas[] KnifeEffAnim;									//刀光攻击图片序列总数
    /// <summary>
    /// Index at which stepAnim or MonstIceAnimBeginCall treats the running sequence as finished.
    /// </summary>
    private int m_NeedPlayAnimNum;									//当前需要播放动画的张数
	/// <summary>
	/// MonstPic's scale captured after F_InitMonst sets it per type. The knife death squash in
	/// knifeEffStep scales from this base.
	/// </summary>
	private float knifeScealeX=0;									//刀光击中动画
	private float knifeScealeY=0;									//压扁系数
    AnimHandle m_playAnimHandle = new AnimHandle();					//动画播放类

	/// <summary>
	/// Set by Update when the monster leaves the play area or runs out of path. The next unpaused
	/// Update consumes it and calls F_MonstIsDead(DropType.None), so nothing drops.
	/// </summary>
	private bool Is_Death = false;
	private bool IsAnim = false;
    #endregion

	#region 奖励相关
	#endregion

	#region 怪物信息
	EnemyInfo_ConfigDB.EnemyInfo nMonstInfo;
	#endregion

	#region 按钮状态交互
	public TipMonstSayPop nTipBubblePop;							//提示Tips组件
	/// <summary>
	/// Frame counter for the speech bubble. Update hides the bubble once the counter passes 60,
	/// about 62 frames after SayTo.
	/// </summary>
	int nShowTipPopTime = 0;
	#endregion

	#region 唯一指定UI相关控件
	public UIFilledSprite nMonstHpCtl;								//显示怪物Hp值
	public GameObject nMonstHpObj ;									//怪物血量概念区域
    public GameObject nEffectLightObj01 = null;
    public GameObject nEffectLightObj02 = null;
    public HurtNum mHurtNum0;
    private GameObject nBombFireEffObj = null;						//告警特效
	#endregion


	#region 音效相关
	#endregion

	#region 系统交互属性
	ThreadSafeHandle n_ThreadSafeHandle;							//当前网络线程独写安全锁
	private CustomDelegate.TipsRetrunDelegate n_AppDelegate = null;	//网络监听回调
	#endregion


	Top_UI_Mgr n_Top_UI_Mgr;										//怪物控制
    private bool n_ShowNoManaTipsStatus = true;						//策划案 - 魔法不足不重新提示状态控制

	#region 方向指针区域
	/// <summary>
	/// Displacement added to the local position every frame; zero means the monster stands still.
	/// nMoveDirTep keeps the direction saved during a pause or a Glod wait so it can be restored.
	/// </summary>
	private Vector3 nMoveDir = Vector3.zero;
	private Vector3 nMoveDirTep = Vector3.zero;
	#endregion

	#region Boss行为区域
	/// <summary>
	/// Counts unpaused Update frames between Boss attacks. An attack fires each time the counter
	/// passes 90, which is every 91 frames after the first.
	/// </summary>
	private int nBossTimeAttack = 0;
	/// <summary>
	/// Raised right after each Boss AttackTo. The strike at frame 16 deals Attact × (1 + 0.1 × (n −
	/// 1)). Example: Attact 50 on the third attack deals 60.
	/// </summary>
	private int nBossAttackNum = 0;									//攻击次数
	private int nTimeOffset = 0;
	#endregion

	#region 对象控制区域
	/// <summary>
	/// nMyTransform is the root that moves along the path. nMonstTransform is what the strike pulse
	/// scales: MonstPic's transform for most types, and the root for a Boss with HuodunSkill.
	/// </summary>
	Transform nMyTransform;
	Transform nMonstTransform;
	#endregion

	/// <summary>
	/// Makes a Glod monster stop and wind up only once, the first time its path shrinks to 3
	/// points.
	/// </summary>
	private bool nIsGoldMonstWait = false;

    void Start()
    {
        // Caches the picture transform and its parent for the per-frame rotation in Update.
        m_Transform = MonstPic.transform;
        m_TransformParent = m_Transform.parent;
        n_ThreadSafeHandle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();

        if (n_AppDelegate == null)
        {
            n_AppDelegate = new CustomDelegate.TipsRetrunDelegate(F_SetNoManaTipsStatus);
        }
    }

	void OnEnable(){
        // Hides any leftover speech bubble whenever the object is enabled again.
        nTipBubblePop.gameObject.SetActive(false);
	}

    /// <summary>
    /// 随机显示怪物台词
    /// </summary>
    public void SayTo()
    {
        string str = string.Empty;
        // The card's lose field holds either one string id or a range "a-b". Random.Range with
        // ints excludes the upper bound, so "100-105" picks an id from 100 to 104. nMonstInfo must
        // already be set by F_InitMonst.
        string[] sayList = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nMonstInfo.CardId).lose.Split('-');
        if (sayList.Length > 1)
        {
            str = script_DBManager.F_GetStrById(Random.Range(int.Parse(sayList[0]), int.Parse(sayList[1])));
        }
        else
        {
            str = script_DBManager.F_GetStrById(int.Parse(sayList[0]));
        }
        nTipBubblePop.F_ShowTip(str, null, string.Empty);
        nTipBubblePop.gameObject.SetActive(true);
        // Restarts the bubble timer that Update uses to hide it.
        nShowTipPopTime = 0;
    }

    /// <summary>
    /// 时时监听魔法extra不足提示回调
    /// </summary>
    /// <param name="nTipsType"></param>
    void F_SetNoManaTipsStatus(int nTipsType)
    {
        n_ShowNoManaTipsStatus = true;
    }


    public void SetnPathList(List<Vector3> _list)
    {
        // Must run before F_InitMonst, which offsets every point in this same list and indexes
        // element 0.
        nPathList  = _list;

    }

	public void SetMonstType(MonstType _type){
		n_MonstType = _type;
	}

	public MonstType GetMonstType(){
		return n_MonstType;
	}

	public void F_InitLife(){
		// Clears the death flags and swipe state for reuse. It leaves m_life and the path
		// untouched.
		Is_Death = false;
		IsAnim = false;
		b_HitSignPointIn = false;
		b_HitSignPointOut = false;
	}


    /// <summary>
    /// 怪物初始化操作
    /// </summary>
    /// <param name="BaseId">怪物ID</param>
    /// <param name="PosX">怪物相对坐标</param>
    /// <param name="PosY">怪物相对坐标</param>
    /// <param name="seat">相对坐标</param>
    public void F_InitMonst(int BaseId, int PosX, int PosY, int seat, GameObject _obj = null, Top_UI_Mgr _Top_UI_Mgr = null)
    {
        // The managers must be found before any config lookup below.
        FindDB();
        nMonstInfo = script_DBManager.m_ConfigDB.m_EnemyInfo_ConfigDB.F_getEnemyInfo_ByEnemyId(BaseId);
        GeneralConfigDB.generalBase _baseInfo = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nMonstInfo.CardId);
        // Kept for the gold and card drop amounts used in AttackMeEx and F_MonstIsDead.
        n_ChildObstacleConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();
        Debug.Log("n_ChildObstacleConfigBasic.name___:" + n_ChildObstacleConfigBasic.m_name);
        // Mask object shown at strike frame 16 in Update. Types that attack need it set.
        m_MonstAtkMask_Obj = _obj;

		// Glod has a fixed 10 HP. Each hit in AttackMeEx removes 1 and drops gold, so ten hits
		// empty it.
		if (n_MonstType == MonstType.Glod) {
			script_AtlasManager.F_ChangeCardAtlas(MonstPic.gameObject, "JS_0129.png", AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
			m_life = 10;
			m_HpMax = 10;
			nIsGoldMonstWait = false;
			MonstPic.gameObject.transform.localScale = new Vector3 (267.8f, 167.7f, 1);
		} else if (n_MonstType == MonstType.Bomb) {
			script_AtlasManager.F_ChangeCardAtlas(MonstPic.gameObject, "JS_0130.png", AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
			m_life = 1;
			m_HpMax = 1;
			//告警特效
			nBombFireEffObj=(GameObject)Instantiate (Resources.Load ("GuanqiaOhter/Boom_Enemy_AnimSprite"));
			if (nMyTransform == null) {
				nMyTransform = this.transform;
			}
			nBombFireEffObj.transform.parent = MonstPic.transform.parent;
			nBombFireEffObj.transform.localScale = new Vector3 (50, 50, 1f);
			nBombFireEffObj.transform.localPosition = new Vector3 (-29, 61, 0f);
			MonstPic.gameObject.transform.localScale = new Vector3 (267.8f, 167.7f, 1);
			if (script_DBManager.m_SettingDB.F_GetSettingData (SettingDB.SettingDataType.SettingSound)) {
				script_GameSoundManager.F_playSoundByName (nBombFireEffObj, "Sound/Effect/zhandou/BombFire", true);
			}
		} else if (n_MonstType == MonstType.Boss) {
            print("Init BossMonst");
            script_AtlasManager.F_ChangeCardAtlas(MonstPic.gameObject, _baseInfo.pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
            // Boss HP comes from Defense, like a Normal monster, but its picture uses the
            // Background image type and a larger fixed size.
            m_life = nMonstInfo.Defense;
            m_HpMax = nMonstInfo.Defense;
            nBossAttackNum = 0;
            MonstPic.gameObject.transform.localScale = new Vector3(512, 361, 1);
            MonstOtherEffAnimPic.transform.localScale = new Vector3(310, 180, 1);
            MonstOtherEffAnimPic.transform.localPosition = new Vector3(0, -131, -86);
            nMonstHpObj.transform.localPosition = new Vector3(0, 166, 0);
            nEffectLightObj01.transform.localPosition = new Vector3(0, -129, 0);
            nEffectLightObj02.transform.localPosition = new Vector3(0, -129, 0);

            var _obstacleInfo = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();
            // Skill id 1 adds SpeedUpSkill and id 2 adds HuodunSkill. Both need at least four
            // comma-separated numbers in m_bossSkillParameter, or the indexing and Parse calls
            // throw. SpeedUpSkill takes them in the order 3, 2, 0, 1.
            if (_obstacleInfo.m_bossSkillId == 1)
            {
                SpeedUpSkill n_SpeedUpSkill = this.gameObject.AddComponent<SpeedUpSkill>();
                string[] n_Temp = _obstacleInfo.m_bossSkillParameter.Split(',');
                n_SpeedUpSkill.SetParmeter(int.Parse(n_Temp[3]), float.Parse(n_Temp[2]), int.Parse(n_Temp[0]), int.Parse(n_Temp[1]));
                nMonstTransform = MonstPic.transform;
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_bossSkillId == 2)
            {
                HuodunSkill n_HuodunSkill = this.gameObject.AddComponent<HuodunSkill>();
                string[] n_Temp = _obstacleInfo.m_bossSkillParameter.Split(',');
                n_HuodunSkill.SetParmeter(int.Parse(n_Temp[0]), int.Parse(n_Temp[1]), int.Parse(n_Temp[2]), float.Parse(n_Temp[3]));
                // With HuodunSkill, the strike pulse in Update scales the whole root instead of
                // the picture.
                nMonstTransform = this.transform; ;
            }
            else
            {
                nMonstTransform = MonstPic.transform;
            }



        } else {
			script_AtlasManager.F_ChangeCardAtlas(MonstPic.gameObject, _baseInfo.pic, AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
			m_life = nMonstInfo.Defense;
			m_HpMax = nMonstInfo.Defense;
			MonstPic.gameObject.transform.localScale = new Vector3 (267.8f, 167.7f, 1);
			nMonstTransform = MonstPic.transform;
		}

		// Depends on n_MonstType and script_DBManager, so it must follow the type branch above.
		InitAnimEff ();
		nIsMonstPause = false;

		// Read after the type branch so the knife squash uses that type's base size, for example
		// 267.8 × 167.7 or 512 × 361.
		knifeScealeX=MonstPic.transform.localScale.x;
		knifeScealeY=MonstPic.transform.localScale.y;
        m_PosX = PosX;
        m_posY = PosY;
        m_seat = seat;
        // Example: seat 2 adds z -0.002 to each point. The caller's list keeps the offset
        // afterwards.
        nLayerOffest = new Vector3(0, 0, -0.001f * m_seat);
        for (int i = 0; i < nPathList.Count; i++)
        {
            nPathList[i] += nLayerOffest;
        }

		// The start point is also the list head, so the first Update finds distance 0. It then
		// drops or rotates that point and aims nMoveDir at the next one.
		if (nMyTransform != null) {
			nMyTransform.localPosition = nPathList [0];
		} else {
			nMyTransform = this.transform;
			nMyTransform.localPosition = nPathList [0];
		}
		nMyTransform.localScale = new Vector3 (1, 1, 1);
		nMoveSpeed *= nMonstInfo.MoveSpeed;
        // For a Normal monster the rect is 133.9 wide and 167.7 high.
        ItemRect = new Rect(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, MonstPic.transform.localScale.x / 2, MonstPic.transform.localScale.y);
        float m = ItemRect.width;
        float n = ItemRect.height;
        mIwith = Screen.width / 2 - m / 2;
        mIheight = Screen.height / 2 - n / 2;
		nTipBubblePop.gameObject.SetActive(false);
		nMonstHpObj.SetActive(false);
        MonstOtherEffAnimPic.enabled = false;

		// Clears the attack phases, the red tint, any slow and the reach threshold left over from
		// earlier use of this component.
		nIsAttack = false;
		nIsAttackBefore = false;
		n_Top_UI_Mgr = _Top_UI_Mgr;
		mHurtNum0.gameObject.SetActive (false);
		MonstPic.color = new Color (1, 1, 1);

		nReduceSpeedTime = 0;						//速度恢复为0
		nMaxInt = 168;								//距离范围回归默认值	
    }


    /// <summary>
    /// 检测移动时是否划过自身
    /// </summary>
    /// <param name="vec_Point"></param>
    /// <returns></returns>
	public override bool F_CheckIsHitByMove(Vector2 vec_Point)
    {

        //因为图标是UI控件,位置相对于屏幕中点,因此用这个步骤来转换他的位置到屏幕左下角
        float m_x = vec_Point.x - mIwith;
        // vec_Point is shifted by mIwith and mIheight into the monster's local frame before
        // testing. Example: screen point (300, 500) with the numbers above becomes (46.95,
        // 103.85). The method always returns false; its effect is the damage and state changes.
        float m_y = vec_Point.y - mIheight;
        vec_Point.Set(m_x, m_y);

        ItemRect.x = nMyTransform.localPosition.x;
        ItemRect.y = nMyTransform.localPosition.y;
		// For mine, the point is also tried 100 units left, right, up and down, so a swipe that
		// passes within 100 units of the rect counts as entering. Each further try runs only if
		// the previous ones missed.
		if (m_FightType == GameSoundManager.EM_FightEff.mine) {
			Vector2 _newVec = vec_Point;
			_newVec += new Vector2 (-100, 0);
			if (ItemRect.Contains (_newVec) && !b_HitSignPointIn && !b_HitSignPointOut) {//原生rect范围
				b_HitSignPointIn = true;
			}



			if (!b_HitSignPointIn) {
				_newVec = vec_Point;
				_newVec += new Vector2 (100, 0);
				if (ItemRect.Contains (_newVec) && !b_HitSignPointIn && !b_HitSignPointOut) {//原生rect范围 右
					b_HitSignPointIn = true;
				}
			}

			if (!b_HitSignPointIn) {
				_newVec = vec_Point;
				_newVec += new Vector2 (0, 100);
				if (ItemRect.Contains (_newVec) && !b_HitSignPointIn && !b_HitSignPointOut) {//原生rect范围 
					b_HitSignPointIn = true;
				}
			}


			if (!b_HitSignPointIn) {
				_newVec = vec_Point;
				_newVec += new Vector2 (0, -100);
				if (ItemRect.Contains (_newVec) && !b_HitSignPointIn && !b_HitSignPointOut) {//原生rect范围 
					b_HitSignPointIn = true;
				}
			}
		}

        // Enter sets In and the first exit sets Out. Any later outside call with both set lands
        // the hit. An inside call with both set does nothing.
        if (ItemRect.Contains(vec_Point))
        {//原生rect范围
            if (!b_HitSignPointIn && !b_HitSignPointOut)
            {
                b_HitSignPointIn = true;
            }
        }
        else if (b_HitSignPointIn && !b_HitSignPointOut)
        {
            b_HitSignPointOut = true;
        }
        else if (b_HitSignPointIn && b_HitSignPointOut)
        {
			// On a living monster AttackMeEx clears both flags, so the next hit needs a fresh
			// enter and exit.
			AttackMeEx ();

			if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
				if (m_life <= 0) {
					// A dead monster stops moving while its death frames play.
					nMoveDir = Vector3.zero;
				}

                // While the Boss's HuodunSkill is active, every hit spawns a full-screen counter
                // animation. It is given Top_UI_Mgr, this monster, and the skill's duration and
                // damage.
                HuodunSkill n_HuodunSkill = this.gameObject.GetComponent<HuodunSkill>();
                if (n_HuodunSkill != null && n_HuodunSkill.IsUseSkill())
                {
                    Debug.LogError("n_HuodunSkill__________");
                    GameObject n_Huodun_atk_anim_prefab = (GameObject)Instantiate(Resources.Load("BossSkill/huodun_skill/huodun_atk_anim_prefab"));
                    n_Huodun_atk_anim_prefab.transform.parent = nMyTransform.parent;
                    n_Huodun_atk_anim_prefab.transform.localScale = new Vector3(640, 960, 1);
                    n_Huodun_atk_anim_prefab.transform.localPosition = new Vector3(0, 0, -5);
                    huodun_atkAnim n_huodun_atkAnim = n_Huodun_atk_anim_prefab.GetComponent<huodun_atkAnim>();
                    n_huodun_atkAnim.SetTop_UI_Mgr(n_Top_UI_Mgr);
                    n_huodun_atkAnim.SetMonstPre(this);
                    n_huodun_atkAnim.SetParmeter(n_HuodunSkill.GetAtkLastTime(), n_HuodunSkill.GetAtkValue());
                    n_Huodun_atk_anim_prefab.SetActive(true);
                }

				// Only the first ice hit in a slow window cuts nMoveDir, to 40%; later hits just
				// push the end time out. Example: a hit at t = 12.7 ends the slow at second 17,
				// because the time is truncated.
				if (m_FightType == GameSoundManager.EM_FightEff.ice) {
					if (nReduceSpeedTime == 0) {
						nChangeSpeedValue = 0.4f;		//改变速度为原速度的40%
						nMoveDir *= nChangeSpeedValue;
                        MonstOtherEffAnimPic.enabled = true;    //使用冰冻效果
                    }

					nReduceSpeedTime = (int)Time.timeSinceLevelLoad + 5;//持续5秒是效果
				}
			}
        }


        return false;
    }


    /// <summary>
    /// 检测点击是否在自身
    /// </summary>
    /// <param name="vec_Point"></param>
    /// <returns></returns>
	public override bool F_CheckIsHitByDown(Vector2 vec_Point)
    {
        //因为图标是UI控件,位置相对于屏幕中点,因此用这个步骤来转换他的位置到屏幕左下角
        float m_x = vec_Point.x - mIwith;
        // A tap uses the same coordinate shift but no enter and exit state and no mine widening.
        // Any tap inside the rect hits at once. Always returns false.
        float m_y = vec_Point.y - mIheight;
        ItemRect.x = nMyTransform.localPosition.x;
        ItemRect.y = nMyTransform.localPosition.y;

        vec_Point.Set(m_x, m_y);
        if (ItemRect.Contains(vec_Point))
        {//原生rect范围
			AttackMeEx ();
            //提示效果处理
			if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
				if (m_life <= 0) {
					nMoveDir = Vector3.zero;
				}

                HuodunSkill n_HuodunSkill = this.gameObject.GetComponent<HuodunSkill>();
                if (n_HuodunSkill != null && n_HuodunSkill.IsUseSkill())
                {
                    Debug.LogError("n_HuodunSkill__________");
                    GameObject n_Huodun_atk_anim_prefab = (GameObject)Instantiate(Resources.Load("BossSkill/huodun_skill/huodun_atk_anim_prefab"));
                    n_Huodun_atk_anim_prefab.transform.parent = nMyTransform.parent;
                    n_Huodun_atk_anim_prefab.transform.localScale = new Vector3(640, 960, 1);
                    n_Huodun_atk_anim_prefab.transform.localPosition = new Vector3(0, 0, -5);
                    huodun_atkAnim n_huodun_atkAnim = n_Huodun_atk_anim_prefab.GetComponent<huodun_atkAnim>();
                    n_huodun_atkAnim.SetTop_UI_Mgr(n_Top_UI_Mgr);
                    n_huodun_atkAnim.SetMonstPre(this);
                    n_huodun_atkAnim.SetParmeter(n_HuodunSkill.GetAtkLastTime(), n_HuodunSkill.GetAtkValue());
                    n_Huodun_atk_anim_prefab.SetActive(true);
                }

				// A tap ice hit slows to 20% rather than the swipe's 40%, with the same 5-second
				// window.
				if (m_FightType == GameSoundManager.EM_FightEff.ice) {
					if (nReduceSpeedTime == 0) {
						nChangeSpeedValue = 0.2f;		//改变速度为原速度的20%
						nMoveDir *= nChangeSpeedValue;
                        MonstOtherEffAnimPic.enabled = true;    //使用冰冻效果
                    }
					nReduceSpeedTime = (int)Time.timeSinceLevelLoad + 5;//持续5秒是效果
				}
			}
        }

        return false;
    }


	#region 战斗通知策略

	/// <summary>
	/// 释放道具攻击的特殊指定处理
	/// </summary>
	/// <param name="_addMp">Add mp.</param>
	public  override void F_KillDeadMonst(int _addMp=0)
	{
		// Kills at once without updating the HP bar. PlayFightAnim picks the death frames because
		// m_life is 0, and its callback later calls MonstIsDead.
		m_life = 0;
		PlayFightAnim(true);
		script_GameSoundManager.F_PlayDeadEff(script_DBManager.m_PlayerDB.F_getEffectType());
		// Each item kill adds one to the combo counter kept by Top_UI_Mgr.
		UpdatePlayerContinuousattacksNum (1 + n_Top_UI_Mgr.GetPlayerContinuousattacksNum ());
	}

	/// <summary>
	/// 播放死亡动画后的死亡回调通知索引位置
	/// </summary>
	/// <param name="n_LifeCDDelegate">N life CD delegate.</param>
	public void F_LifeCD(CustomDelegate.LifeCDDelegate n_LifeCDDelegate){
		// The delegate receives m_seat when a non-Boss monster is removed.
		m_LifeCDDelegate = n_LifeCDDelegate;
	}

	/// <summary>
	/// 初始化事件
	/// </summary>
	/// <param name="nSeat">N seat.</param>
	public override void F_init(int nSeat)
	{
		
	}
	#endregion

    void Update()
    {
		// Below normal time scale the whole frame is skipped, including animation, movement and
		// attacks. Only the bomb warning sound is paused.
		if (Time.timeScale < 1) {
			if (nBombFireEffObj != null) {
				AudioSource n_As = nBombFireEffObj.GetComponent<AudioSource> ();
				if (n_As != null && n_As.isPlaying) {
					n_As.Pause ();
				}
			}
			return;
		}
		// Handles the death flagged on the previous frame, with no drops.
		if (Is_Death) {
			Is_Death = false;
			nMoveDir = Vector3.zero;
			FindDB ();
			F_MonstIsDead (DropType.None);
		}
	
		// Advances the hit frames. This is where stepAnim and MonstIceAnimBeginCall get called.
		m_playAnimHandle.F_Update();

		Matrix4x4 worldToLocal = m_TransformParent.worldToLocalMatrix;
		// The rotation axis is world z converted into the parent's local space, so the picture
		// rocks in the screen plane.
		Vector3 localRotateAxis = worldToLocal.MultiplyVector(new Vector3(0, 0, 1));
		float localRotateAngle = (float)nDirNum;
		Quaternion localRotate = Quaternion.AngleAxis(localRotateAngle, localRotateAxis);
		m_TransformParent.localRotation *= localRotate;
		if (nRotateNum > 32) {
			nDirNum *= -1;
			nRotateNum = 0;
		}
		nRotateNum += 1;

        if (nPathList != null && nPathList.Count > 0)
        {

            // The bounds are in world units. A non-Boss monster outside them is flagged to die,
            // while a Boss is moved back to its current first path point.
            if (nMyTransform.position.x > 0.9f || nMyTransform.position.x < -0.9f || nMyTransform.position.y > 1.2f || nMyTransform.position.y < -1.2f)
            {
                //怪物移动到背景区域以外是，直接删除
                if (n_MonstType != MonstType.Boss)
                {
                    Is_Death = true;
                }
                else
                {
                    nMyTransform.localPosition = nPathList[0];
                }
            }

            // Squared distance is compared with nMaxInt. With 168, a point within about 12.96
            // units counts as reached.
            if ((nMyTransform.localPosition - nPathList[0]).sqrMagnitude < nMaxInt)
            {//小于显示范围后进行处理
				// While frozen, the monster returns early at a path point. This skips the tip
				// timer and attack logic as well.
				if (nIsMonstPause) {
					return;
				}
				if (n_MonstType == MonstType.Boss) {
					Vector3 _newTran = nPathList [0];
					nPathList.RemoveAt (0);
					nPathList.Add (_newTran);
				} else {
					// Normal and Glod strike logic below keys off the remaining count. A Normal
					// monster winds up when one point is left, and Glod when three are left.
					nPathList.RemoveAt (0);//到达层数中的第一层，但是层数的第一层还未被舍去，舍去层数中第一层的节点
					if (nBombFireEffObj != null) {
						AudioSource n_As = nBombFireEffObj.GetComponent<AudioSource> ();
						if (n_As != null && !n_As.isPlaying) {
							n_As.Play ();
						}
					}
				}

				if (nPathList.Count > 0) {
					// Example: the next point is 30 right and 40 up with nMoveSpeed 6, giving a
					// step of (3.6, 4.8) per frame.
					nMoveDir = (nPathList [0] - nMyTransform.localPosition).normalized * nMoveSpeed;
				}

				// nMoveDir is rebuilt at every point, so the slow factor is applied again here
				// until the stored whole second is reached. After that, the ice effect and the
				// default reach are restored.
				if (nReduceSpeedTime > 0) {
					if (nReduceSpeedTime > (int)Time.timeSinceLevelLoad) {
						nMoveDir *= nChangeSpeedValue;
					} else {
						nReduceSpeedTime = 0;
                        MonstOtherEffAnimPic.enabled = false;
						SetMaxInt (168);				//距离范围回归默认值	
					}
				}
            }
			nMyTransform.localPosition += nMoveDir;
        }
        else
        {
            // A null or empty path ends the monster on the next frame.
            Is_Death = true;
        }


		//计时提示控制区域
        if (nTipBubblePop.gameObject.activeSelf)
        {
            if (nShowTipPopTime > 60)
            {
                nTipBubblePop.gameObject.SetActive(false);
                nShowTipPopTime = 0;
            }
            else
            {
                nShowTipPopTime++;
            }
        }

		if (nIsAttackBefore) {
			if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
				// Wind-up for Normal and Boss: red on frames 0–4, white on 5–9, red on 10–14.
				// Frame 15 switches to the strike phase.
				if (nAttackFrame < 5) {
					MonstPic.color = new Color (1, 0, 0);
				} else if (nAttackFrame < 10) {
					MonstPic.color = new Color (1, 1, 1);
				} else if (nAttackFrame < 15) {
					MonstPic.color = new Color (1, 0, 0);
				} else {
					MonstPic.color = new Color (1, 1, 1);
					nIsAttack = true;
					nIsAttackBefore = false;
					nAttackFrame = 0;
				}
				nAttackFrame += 1;
			} else {
				// A Glod monster does not flash. It stands still for 61 frames and then resumes
				// the direction saved when it stopped.
				if (nAttackFrame > 60) {
					nMoveDir = nMoveDirTep;
					nMoveDirTep = Vector3.zero;
					nAttackFrame = 0;
					nIsAttackBefore = false;
				} else {
					nAttackFrame += 1;
				}
			}
		} else if (nIsAttack) {
			// The strike pulse multiplies scale by 0.6 on frames 0–4, 1.3 on 5–14 and 0.8 on
			// 15–17, a net of about 0.55, before the size is snapped back.
			if (nAttackFrame < 5) {
				if (nMonstTransform) {
					Vector3 _scale = nMonstTransform.localScale;
					nMonstTransform.localScale = new Vector3 (_scale.x * 0.6f, _scale.y * 0.6f, _scale.z);
				}
			} else if (nAttackFrame < 15) {
				if (nMonstTransform) {
					Vector3 _scale = nMonstTransform.localScale;
					nMonstTransform.localScale = new Vector3 (_scale.x * 1.3f, _scale.y * 1.3f, _scale.z);
				}
			} else if (nAttackFrame < 18) {
				// Damage is sent only once, on frame 16, and only if still alive. The effect
				// spawns at a random offset from -250 to 249 on each axis.
				if (nAttackFrame == 16 && m_life>0) {
					GameObject nMonstAtkEffObj = (GameObject)Instantiate (Resources.Load ("GuanqiaOhter/MonstAtkEff"));
					nMonstAtkEffObj.transform.parent = nMyTransform.parent.parent;
					nMonstAtkEffObj.transform.localPosition = new Vector3 (Random.Range (-250, 250), Random.Range (-250, 250), -350);
					nMonstAtkEffObj.transform.localScale = new Vector3 (512, 512, 1);
					nMonstAtkEffObj.GetComponent<MonstAtkEff> ().m_MonstAtkMask_UISprite = m_MonstAtkMask_Obj.GetComponent<UISprite> ();
					m_MonstAtkMask_Obj.SetActive (true);
					script_GameSoundManager.F_PlayMonstAtkEff ();

					if (n_MonstType == MonstType.Boss) {
						n_Top_UI_Mgr.SetAttackPlayerAnim ((int)(nMonstInfo.Attact + nMonstInfo.Attact * 0.1 * (nBossAttackNum - 1)));

					} else {
						n_Top_UI_Mgr.SetAttackPlayerAnim ((int)nMonstInfo.Attact);
					}
				}
				Vector3 _scale = nMonstTransform.localScale;
				nMonstTransform.localScale = new Vector3 (_scale.x * 0.8f, _scale.y * 0.8f, _scale.z);
			} else {
				// A Boss ends the strike here so its timer can run again. Other types only get
				// MonstPic's size back, and nIsAttack stays set.
				if (n_MonstType == MonstType.Boss) {
					nMonstTransform.localScale = new Vector3 (1, 1, 1);
                    MonstPic.gameObject.transform.localScale = new Vector3(512, 361, 1);
                    nIsAttack = false;

				} else {
					MonstPic.gameObject.transform.localScale = new Vector3 (267.8f, 167.7f, 1);
				}
			}
			nAttackFrame += 1;
		} else if (nPathList.Count == 1 && n_MonstType == MonstType.Normal) {
			AttackTo ();
		} else if (nPathList.Count == 3 && n_MonstType == MonstType.Glod && !nIsGoldMonstWait) {
			nMoveDirTep = nMoveDir;
			nMoveDir = Vector3.zero;
			nIsGoldMonstWait = true;
			AttackTo ();
		} else if (n_MonstType == MonstType.Boss && !nIsMonstPause) {
			if (nBossTimeAttack > 90) {
				AttackTo ();
				nBossTimeAttack = 0;
				nBossAttackNum += 1;
			}
			nBossTimeAttack += 1;
		}

	}

	private void MonstIsDead()
	{
		FindDB ();
		// Removes the stored seat entry before the drop logic. Bomb is routed without drops so it
		// explodes instead.
		script_DBManager.m_StoryObstacleDB.F_RemoveMonstInSeat (m_seat);//移除持久化的怪物
		if (n_MonstType == MonstType.Bomb) {
			F_MonstIsDead (DropType.None);
		} else {
			F_MonstIsDead (DropType.DropGold);
		}
	}

	/// <summary>
	/// 怪物死亡处理
	/// </summary>
	public override void F_MonstIsDead( DropType _type = DropType.None)
	{
		// Glod drops five gold animations. Other types drop one gold animation with dropGold.
		if (_type != DropType.None) {
			if (n_MonstType == MonstType.Glod) {
				for (int i = 0; i < 5; i++) {
					AddGoldAnim (n_ChildObstacleConfigBasic.m_GoldMonstDropGold);
				}
			} else {
				AddGoldAnim (n_ChildObstacleConfigBasic.dropGold);
				if (n_MonstType == MonstType.Normal) {
					// Normal monsters roll for a card only while Top_UI_Mgr holds fewer than 9.
					// Both thresholds give the same card, so the chance is list[1] + list[3]
					// percent. Example: 10 and 5 drop on rolls 0 to 14.
					if (n_Top_UI_Mgr.GetCardNumForMonst () < 9) {
						int _randNum = Random.Range (0, 100);
						Debug.LogError ("_randNum:" + _randNum);
						if (_randNum < n_ChildObstacleConfigBasic.m_dropCardList [1]) {
							AddCardAnim (1);
						} else if (_randNum < (n_ChildObstacleConfigBasic.m_dropCardList [3] + n_ChildObstacleConfigBasic.m_dropCardList [1])) {
							AddCardAnim (1);
						}
					}
				} else {
					int _randNum = Random.Range (0, 100);
					Debug.LogError ("_randNumBoss________:" + _randNum);
					// The Boss roll works the same way with the boss list, giving card animation 3
					// plus AddCard(2). The level then ends through LevelOver whatever the roll.
					if (_randNum < n_ChildObstacleConfigBasic.m_dropbossCardList [1]) {
						AddCardAnim (3);
						n_Top_UI_Mgr.AddCard (2);
					} else if (_randNum < (n_ChildObstacleConfigBasic.m_dropbossCardList [3] + n_ChildObstacleConfigBasic.m_dropbossCardList [1])) {
						AddCardAnim (3);
						n_Top_UI_Mgr.AddCard (2);
					}
                    Debug.Log("BOSS Dead");
                    n_Top_UI_Mgr.LevelOver();
                }
			}
		} else if (n_MonstType == MonstType.Bomb) {
			// A bomb explodes and hits the player only when it has been killed. One that leaves
			// the area or finishes its path still has 1 HP and just vanishes. The warning effect
			// is removed either way.
			if (m_life <= 0) {
				GameObject n_BombDeathEff = (GameObject)Instantiate (Resources.Load ("GuanqiaOhter/BombDeathAnimEff"));
				n_BombDeathEff.transform.parent = nMyTransform.parent;
				n_BombDeathEff.transform.localScale = new Vector3 (1, 1, 1);
				n_BombDeathEff.transform.localPosition = nMyTransform.localPosition;
				n_BombDeathEff.SetActive (true);
				n_Top_UI_Mgr.BombAttackAnim ();
			}
			if (nBombFireEffObj) {
				Destroy (nBombFireEffObj);
			}
		}
		if (base.gameObject) {
			// Unity defers Destroy to the end of the frame, so the seat callback below still runs.
			Destroy (base.gameObject);
		}
		if (n_MonstType != MonstType.Boss) {
			m_LifeCDDelegate (m_seat);
		}
	}

	/// <summary>
	/// 添加掉落的金币动画
	/// </summary>
	private void AddGoldAnim(int _value){
		// The drop spawns at the monster's position under the same parent, and DropGoldAnim
		// receives the amount. The gold sound plays only when the sound setting is on.
		GameObject _obj = (GameObject)Instantiate (Resources.Load ("GuanqiaOhter/DropTypeAnim"));
		_obj.transform.parent = nMyTransform.parent;
		_obj.transform.localPosition = nMyTransform.localPosition;
		_obj.transform.localScale = new Vector3(103, 107, 1) ;
		m_DropGoldAnim = _obj.GetComponent<DropGoldAnim>();
		m_DropGoldAnim.SetCallValue (_value);
		m_DropGoldAnim.SetType (DropGoldAnim.DropType.gold);
		_obj.SetActive(true);
		if (script_DBManager.m_SettingDB.F_GetSettingData (SettingDB.SettingDataType.SettingSound)) {
			script_GameSoundManager.F_playSoundByName (_obj, "Sound/Effect/zhandou/Gold", false);
		}
	}

	private void AddCardAnim(int _CardId){
		Debug.Log ("dropCardID___:" + _CardId);
		// Uses the same drop prefab in card mode with the given card id, and plays no sound.
		GameObject _obj = (GameObject)Instantiate (Resources.Load ("GuanqiaOhter/DropTypeAnim"));
		_obj.transform.parent = nMyTransform.parent;
		_obj.transform.localPosition = nMyTransform.localPosition;
		_obj.transform.localScale = new Vector3(103, 107, 1) ;
		m_DropGoldAnim = _obj.GetComponent<DropGoldAnim>();
		m_DropGoldAnim.SetCallValue (_CardId);
		m_DropGoldAnim.SetType (DropGoldAnim.DropType.card);
		_obj.SetActive(true);
	}
	#region  动画播放区   
	#region 动态图集操作

	/// <summary>
	/// 初始化动画
	/// </summary>
	public void InitAnimEff()
	{

		// Clears the handle and loads the frame atlases for the current effect type. Fire, ice and
		// mine need exactly 3 atlases and knife needs 2; otherwise it logs an error and the
		// sequence stays empty.
		m_playAnimHandle.F_StopPlayAnim();
		m_playAnimHandle.F_ReSet();
		//设置动画对象图片
		m_playAnimHandle.F_SetPlayAnimObj(MonstEffAnimPic);
		//设置动画间隔帧数
		m_playAnimHandle.AnimPlaySpeed = 12;

		if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
			//设置播放技能特效类型
			m_FightType = script_DBManager.m_PlayerDB.F_getEffectType ();
		} else {
			//其余类型 全部使用刀光特效
			m_FightType = GameSoundManager.EM_FightEff.knife;
		}
		switch (m_FightType) {
	 
		case GameSoundManager.EM_FightEff.fire:
			//检测当前动画数组是否存在最大值
			if (HuoEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [2]);
			} else {
				Debug.LogError ("火焰击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.ice:
			//检测当前动画数组是否存在最大值
			if (BingEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [2]);
			} else {
				Debug.LogError ("冰冻击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.mine:
			//检测当前动画数组是否存在最大值
			if (LieEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [2]);
			} else {
				Debug.LogError ("雷电击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.knife:
			//检测当前动画数组是否存在最大值
			if (KnifeEffAnim.Length == 2) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (KnifeEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (KnifeEffAnim [1]);
			} else {
				Debug.LogError ("刀光击打效果引用丢失");
			}
			break;
		default:
			break;
		}
		// Leaves the monster picture visible and the effect hidden until a hit.
		AnimSwitch (false);
	}

	/// <summary>
	/// 播放单次动画
	/// </summary>
	private void PlayFightAnim(bool _isFight = true)
	{
		// Hides the monster picture behind the effect and sets the end index from the effect type
		// and whether the monster is still alive.
		AnimSwitch (true);
		switch (m_FightType) {
		case GameSoundManager.EM_FightEff.fire:
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_huoHitAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_huoDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.ice:
			if (_isFight) {
				MonstEffAnimPic.enabled = false;
				MonstPic.enabled = true;
			}
			if (m_life > 0) {
				// Ice uses the death count (33) both alive and dead, so an ice hit runs far enough
				// to reach the index-23 resume in MonstIceAnimBeginCall.
				m_NeedPlayAnimNum = m_BingDeadAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_BingDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.mine:
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_LieHitAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_LieDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.knife:
			MonstEffAnimPic.enabled = true;
			MonstPic.enabled = true;
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_KnifeHitAnimNum;
			} else {
				IsAnim = true;
				m_playAnimHandle.AnimPlayIndex = m_KnifeHitAnimNum;
				// A knife death runs the 6 hit frames plus 8 death frames, ending at 14.
				m_NeedPlayAnimNum = m_KnifeHitAnimNum + m_KnifeDeadAnimNum;
			}
			break;
		default:
			break;
		}


		// If the freeze sequence is paused, a hit on a living monster changes nothing more. A kill
		// or a resume call (_isFight false) continues the paused sequence instead of restarting
		// it.
		if (m_playAnimHandle.F_IsPause ()) {
			if (_isFight && m_life > 0) {
				return ;
			}
			m_playAnimHandle.F_PlayAnim ();
			return ;
		} else {
			// Otherwise the sequence restarts from 0, except for ice when the call is a resume or
			// a sequence is already playing.
			if (_isFight && !m_playAnimHandle.F_IsPlaying ()) {
			} else {
				if (m_FightType == GameSoundManager.EM_FightEff.ice) {
					return;
				}
			}
		}
		//调用播放动画
		m_playAnimHandle.AnimPlayIndex = 0;
		// Names stepAnim as the per-frame callback on this object.
		m_playAnimHandle.F_StartPlayAnim(false, false, base.gameObject, "stepAnim");//(播放方向, 是否播放完毕后隐藏, 调用委托传递对象, 委托方法名称)
	}


	/// <summary>
	/// Freeze sequence started by PauseMonstMove. Its callback pauses on index 12 and restores
	/// movement at 23.
	/// </summary>
	private void PlayFightAnimOfIco(){
		//调用播放动画
		m_playAnimHandle.AnimPlayIndex = 0;
		AnimSwitch (true);
		switch (m_FightType) {
		case GameSoundManager.EM_FightEff.fire:
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_huoHitAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_huoDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.ice:
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_BingHitAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_BingDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.mine:
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_LieHitAnimNum;
			} else {
				IsAnim = true;
				m_NeedPlayAnimNum = m_LieDeadAnimNum;
			}
			break;
		case GameSoundManager.EM_FightEff.knife:
			MonstEffAnimPic.enabled = true;
			MonstPic.enabled = true;
			if (m_life > 0) {
				m_NeedPlayAnimNum = m_KnifeHitAnimNum;
			} else {
				IsAnim = true;
				m_playAnimHandle.AnimPlayIndex = m_KnifeHitAnimNum;
				m_NeedPlayAnimNum = m_KnifeHitAnimNum + m_KnifeDeadAnimNum;
			}
			break;
		default:
			break;
		}

		// Unlike PlayFightAnim, this always starts the sequence, and the ice end index is the hit
		// count (22).
		m_playAnimHandle.F_StartPlayAnim(false, false, base.gameObject, "MonstIceAnimBeginCall");//(播放方向, 是否播放完毕后隐藏, 调用委托传递对象, 委托方法名称)
	}


	/// <summary>
	/// 策划案要求冰冻的一帧定格
	/// </summary>
	void MonstIceAnimBeginCall(){
		// While alive, the sequence pauses on index 12 and stays there until PauseMonstMove(true)
		// resumes it through PlayFightAnim(false). At 23 the saved direction comes back and the
		// freeze ends.
		if (m_life > 0) {
			if (m_playAnimHandle.AnimPlayIndex == 12) {
				m_playAnimHandle.F_PauseAnim ();	//暂停动画播放
			} 
			if (m_playAnimHandle.AnimPlayIndex == 23) {
				//策划案要求冰冻显示一帧定格，因此在第23帧恢复移动
				MonstPic.enabled = true;
				nMoveDir = nMoveDirTep;
				nIsMonstPause = false;
			}
		}

		// At the end index, a living monster reloads its sequence and shows its picture again. A
		// dead one is removed and its picture size reset.
		if (m_playAnimHandle.AnimPlayIndex == m_NeedPlayAnimNum) {
			if (m_life > 0) {
				InitAnimEff ();
				AnimSwitch (false);
			} else {
				MonstIsDead ();
				knifeEffReSet ();
				AnimSwitch (false);
            }
		}
	}

	void stepAnim(){
		// Only the knife effect moves and squashes images per frame.
		if (m_FightType == GameSoundManager.EM_FightEff.knife) {
			knifeEffStep ();
		}
		// Same end handling as MonstIceAnimBeginCall, without reloading the sequence.
		if (m_playAnimHandle.AnimPlayIndex == m_NeedPlayAnimNum) {
			if (m_life > 0) {
				AnimSwitch (false);
			} else {
				MonstIsDead ();
				knifeEffReSet ();
				AnimSwitch (false);
            }
		}
	}

	private void AnimSwitch(bool isPlayAnim){
		if (isPlayAnim) {
			MonstEffAnimPic.enabled = true;
			MonstPic.enabled = false;
		} else {
			MonstEffAnimPic.enabled = false;
			MonstPic.enabled = true;
		}
	}

	private void knifeEffStep()//刀光动画
	{
		// While alive, frames 0–6 alternate the effect image 10 units above and below the monster,
		// giving a shake.
		if (m_life > 0) {
			if (m_playAnimHandle.AnimPlayIndex % 2 == 1 && m_playAnimHandle.AnimPlayIndex <= 6) {
				m_playAnimHandle.F_SetImgMove (MonstEffAnimPic, this.transform.position.x, this.transform.position.y + 10, this.transform.position.z,-10f, -1f, 1f, 0.4314f, 0.471f, -1f);
			} else if (m_playAnimHandle.AnimPlayIndex % 2 == 0 && m_playAnimHandle.AnimPlayIndex <= 6) {
				m_playAnimHandle.F_SetImgMove (MonstEffAnimPic, this.transform.position.x, this.transform.position.y - 10, this.transform.position.z,-10f, -1f, 1f, 1f, 1f, -1f);
			}
		} else {
			float _tempScaleX = 0;
			float _tempScaleY = 0;
			float _tempPosX = 0;
			float _tempPosY = 0;
			float _tempPosZ = 0;
			float _tempAlphy = 0;
			// The index is counted from the end of the hit frames. Frame 1 is the first death
			// frame.
			int index = m_playAnimHandle.AnimPlayIndex - m_KnifeHitAnimNum;//当前张数
            switch (index)
            {
                case 1:
                    _tempScaleX = knifeScealeX * 1f;
                    _tempScaleY = knifeScealeY * 1f;
                    _tempPosX = 1f;
                    _tempPosY = 1f;
                    _tempPosZ = 1;
                    _tempAlphy = 1f;
                    break;
                case 2:
                    _tempScaleX = knifeScealeX * 1.07f;
                    _tempScaleY = knifeScealeY * 0.85f;
                    _tempPosX = 1f;
                    _tempPosY = 0.2f;
                    _tempPosZ = 0.220F;
                    _tempAlphy = 1f;
                    break;
                case 3:
                    _tempScaleX = knifeScealeX * 1.15f;
                    _tempScaleY = knifeScealeY * 0.7f;
                    _tempPosX = 1f;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 1f;
                    break;
                case 4:
                    _tempScaleX = knifeScealeX * 1f;
                    _tempScaleY = knifeScealeY * 0.9f;
                    _tempPosX = 1f;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 0.84f;
                    break;
                case 5:
                    _tempScaleX = knifeScealeX * 0.85f;
                    _tempScaleY = knifeScealeY * 1.13f;
                    _tempPosX = 1;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 0.68f;
                    break;
                case 6:
                    _tempScaleX = knifeScealeX * 0.75f;
                    _tempScaleY = knifeScealeY * 1.35f;
                    _tempPosX = 1f;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 0.5f;
                    break;
                case 7:
                    _tempScaleX = knifeScealeX * 0.63f;
                    _tempScaleY = knifeScealeY * 1.55f;
                    _tempPosX = 1f;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 0.34f;
                    break;
                case 8:
                    // Last death frame: a 267.8 × 167.7 monster becomes about 128.5 × 293.5 at
                    // alpha 0.18.
                    _tempScaleX = knifeScealeX * 0.48f;
                    _tempScaleY = knifeScealeY * 1.75f;
                    _tempPosX = 1;
                    _tempPosY = 0.43F;
                    _tempPosZ = 0.470f;
                    _tempAlphy = 0.18f;
                    break;
                default:
                    _tempScaleX = knifeScealeX * 1f;
                    _tempScaleY = knifeScealeY * 1f;
                    _tempPosX = 1f;
                    _tempPosY = 1f;
                    _tempPosZ = 1f;
                    _tempAlphy = 1f;
                    break;
            }
            m_playAnimHandle.F_SetImgMove (MonstPic, this.transform.position.x, this.transform.position.y, this.transform.position.z,_tempScaleX, _tempScaleY, _tempPosX, _tempPosY, _tempPosZ, _tempAlphy);	//(缩放x，y,z 透明度)
        }
	}
	/// <summary>
	/// 恢复刀光效果
	/// </summary>
	private void knifeEffReSet()
	{
		// Restores the picture with the fixed sizes 206 and 129, not with knifeScealeX and
		// knifeScealeY.
		m_playAnimHandle.F_SetImgMove (MonstPic, m_Transform.position.x, m_Transform.position.y, m_Transform.position.z,206, 129, 1, 1, 1, 1);	//(缩放x，y,z 透明度)
	}
	#endregion
	#endregion


    #region View显示区
    /// <summary>
    /// 过关后资源初始化
    /// </summary>
    void FindDB()
    {
        // Each manager is looked up by tag only while its field is null. A missing tag makes
        // FindGameObjectWithTag return null, and GetComponent then throws.
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (script_AtlasManager == null)
        {
            script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }

        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }

        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

    }

    /// <summary>
    /// 改变Hp值
    /// </summary>
    void UpdateHpCtl()
    {
        // Example: 30 of 120 HP fills 0.25. The bar stays hidden from F_InitMonst until the first
        // hit shows it.
        nMonstHpCtl.fillAmount = (float)m_life / (float)m_HpMax;
        nMonstHpObj.SetActive(true);
    }

	/// <summary>
	/// 连续击杀怪物
	/// </summary>
	void UpdatePlayerContinuousattacksNum(int _value){
		// The caller passes the current count plus one; this only forwards it to Top_UI_Mgr.
		n_Top_UI_Mgr.SetPlayerContinuousattacksNum (_value);
	}
    #endregion

  

    #region 事件外部调用
	/// <summary>
	/// Same loading as InitAnimEff, but only the effect image is hidden; MonstPic's visibility is
	/// left as it is. Normal and Boss need script_DBManager already found.
	/// </summary>
	public void F_ResetAnimation(){
		m_playAnimHandle.F_StopPlayAnim();
		m_playAnimHandle.F_ReSet();
		//设置动画对象图片
		m_playAnimHandle.F_SetPlayAnimObj(MonstEffAnimPic);
		//设置动画间隔帧数
		m_playAnimHandle.AnimPlaySpeed = 12;

		if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
			//设置播放技能特效类型
			m_FightType = script_DBManager.m_PlayerDB.F_getEffectType ();
		} else {
			//其余类型 全部使用刀光特效
			m_FightType = GameSoundManager.EM_FightEff.knife;
		}
		switch (m_FightType) {

		case GameSoundManager.EM_FightEff.fire:
			//检测当前动画数组是否存在最大值
			if (HuoEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (HuoEffAnim [2]);
			} else {
				Debug.LogError ("火焰击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.ice:
			//检测当前动画数组是否存在最大值
			if (BingEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (BingEffAnim [2]);
			} else {
				Debug.LogError ("冰冻击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.mine:
			//检测当前动画数组是否存在最大值
			if (LieEffAnim.Length == 3) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [1]);
				m_playAnimHandle.F_AddAnimAtlas (LieEffAnim [2]);
			} else {
				Debug.LogError ("雷电击打效果引用丢失");
			}
			break;
		case GameSoundManager.EM_FightEff.knife:
			//检测当前动画数组是否存在最大值
            if (KnifeEffAnim.Length == 2) {
				//添加动画序列
				m_playAnimHandle.F_AddAnimAtlas (KnifeEffAnim [0]);
				m_playAnimHandle.F_AddAnimAtlas (KnifeEffAnim [1]);
			} else {
				Debug.LogError ("刀光击打效果引用丢失");
			}
			break;
		default:
			break;
		}
		MonstEffAnimPic.enabled = false;
	}


	/// <summary>
	/// 对自身进行攻击
	/// </summary>
	public void AttackTo(){
		// Only starts the wind-up; Update runs the flash and strike frames and sends the damage.
		nIsAttackBefore = true;
		nAttackFrame = 0;
	}
	/// <summary>
	/// Shared frame counter for the wind-up and strike phases. It is reset on entry to each phase.
	/// </summary>
	private int nAttackFrame = 0;
	private bool nIsAttack = false;
	private bool nIsAttackBefore = false;
	public void AttackMe(){
		if (m_life > 0) {
			// Random.Range with ints excludes the maximum, so adding 1 makes the roll run from min
			// to max inclusive.
			script_DBManager.m_PlayerDB.m_playerAttackValue = Random.Range (script_DBManager.m_PlayerDB.F_getAllAtkMin (), script_DBManager.m_PlayerDB.F_getAllAtkMax () + 1);
			// Damage is capped at the remaining life. Example: 7 HP and a roll of 12 shows -7 and
			// leaves 0.
			if (m_life < script_DBManager.m_PlayerDB.m_playerAttackValue) {
				script_DBManager.m_PlayerDB.m_playerAttackValue = m_life;
			}
			m_life -= script_DBManager.m_PlayerDB.m_playerAttackValue;
			UpdateHpCtl ();
			mHurtNum0.SetHurtValue ("-" + script_DBManager.m_PlayerDB.m_playerAttackValue.ToString ());
		}
		// Plays the hit or death frames even when the monster was already dead.
		PlayFightAnim (true);
	}


	/// <summary>
	/// 重新对自身进行设置
	/// </summary>
	public void AttackDeathEx(){
		// The combo grows on every call. Only Normal and Boss lose all remaining life here; Glod
		// and Bomb keep theirs and get the hit sound and hit frames.
		UpdatePlayerContinuousattacksNum (1 + n_Top_UI_Mgr.GetPlayerContinuousattacksNum ());

			if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
			script_DBManager.m_PlayerDB.m_playerAttackValue = m_life;
			m_life = 0;
			UpdateHpCtl ();
			mHurtNum0.SetHurtValue ("-" + script_DBManager.m_PlayerDB.m_playerAttackValue.ToString ());
		} 
		PlayFightAnim (true);
		if (m_life > 0) {
			script_GameSoundManager.F_PlayFightEff (script_DBManager.m_PlayerDB.F_getEffectType ());
		} else {
			script_GameSoundManager.F_PlayDeadEff (script_DBManager.m_PlayerDB.F_getEffectType ());
		}
	}


	/// <summary>
	/// 重新对自身进行设置
	/// </summary>
	public void AttackMeEx(){
        
		// Does nothing once dead, so extra swipes during the death frames add no combo.
		if (m_life > 0) {
			UpdatePlayerContinuousattacksNum (1 + n_Top_UI_Mgr.GetPlayerContinuousattacksNum ());
			if (n_MonstType == MonstType.Normal || n_MonstType == MonstType.Boss) {
				// The roll is scaled by m_PlayerAtkmultiple and truncated. Example: 9 × 1.5 gives
				// 13, then the cap at remaining life applies.
				script_DBManager.m_PlayerDB.m_playerAttackValue = (int)(Random.Range (script_DBManager.m_PlayerDB.F_getAllAtkMin (), script_DBManager.m_PlayerDB.F_getAllAtkMax () + 1) * script_DBManager.m_PlayerDB.m_PlayerAtkmultiple);
				if (m_life < script_DBManager.m_PlayerDB.m_playerAttackValue) {
					script_DBManager.m_PlayerDB.m_playerAttackValue = m_life;
				}
				m_life -= script_DBManager.m_PlayerDB.m_playerAttackValue;
				UpdateHpCtl ();
				mHurtNum0.SetHurtValue ("-" + script_DBManager.m_PlayerDB.m_playerAttackValue.ToString ());
			} else if (n_MonstType == MonstType.Glod) {
				// Each Glod hit drops gold and removes exactly 1 of its 10 HP.
				AddGoldAnim (n_ChildObstacleConfigBasic.m_GoldMonstDropGold);
				m_life -= 1;
				UpdateHpCtl ();
				mHurtNum0.SetHurtValue ("-1");
			} else {
				// A Bomb dies on its first hit with no drop. With life at 0 it explodes against
				// the player in F_MonstIsDead.
				m_life = 0;
				MonstIsDead ();
			}
			PlayFightAnim (true);
		
			b_HitSignPointIn = false;
			b_HitSignPointOut = false;
			if (m_life > 0) {
				script_GameSoundManager.F_PlayFightEff (script_DBManager.m_PlayerDB.F_getEffectType ());
			} else {
				script_GameSoundManager.F_PlayDeadEff (script_DBManager.m_PlayerDB.F_getEffectType ());
			}
		}
	}
	private bool nIsMonstPause = false;
	public void PauseMonstMove(bool _isMove){
		// Glod and Bomb cannot be frozen.
		if (n_MonstType == MonstType.Glod || n_MonstType == MonstType.Bomb) {
			return ;
		}
		if (_isMove) {	//true:移动程序
			if (!nIsMonstPause) {
				return ;
			}
			// Resuming only continues the paused freeze frames. Movement returns when
			// MonstIceAnimBeginCall reaches index 23.
			PlayFightAnim (false);

		} else {	//false:暂停程序
			if (nIsMonstPause) {
				return ;
			}
			// The direction is saved so the freeze callback can restore it. The nIsMonstPause
			// checks make repeated calls harmless.
			nMoveDirTep = nMoveDir;
			nMoveDir = Vector3.zero;
			nIsMonstPause = true;
			InitAnimEff ();
			PlayFightAnimOfIco ();
		}
	}
	/// <summary>
	/// Whole second since level load at which a slow ends; 0 means no slow is active.
	/// </summary>
	private int nReduceSpeedTime = 0;
	/// <summary>
	/// 改变怪物的速度，用于处理冰冻道具的
	/// </summary>
	/// <param name="_value">Value.</param>
	/// <param name="_lasttime">Lasttime.</param>
	public void ActiveSpeedUp(float _value,int _lasttime){
		// The factor hits the current step at once, and Update applies it again at each path point
		// until the end second. Example: 0.5 for 3 seconds called at t = 20.8 lasts until second
		// 23.
		nChangeSpeedValue = _value;
		nMoveDir *= nChangeSpeedValue;
		nReduceSpeedTime = (int)Time.timeSinceLevelLoad + _lasttime;
	}

	public void SetMaxInt(int _max){
		// Squared-distance reach for path points. Example: 400 means within 20 units.
		nMaxInt = _max;
	}

	public GameObject GetMonstMicObj(){
		return MonstPic.gameObject;
	}
    #endregion
}
