/// <summary>
/// Declares plain enumerations for game options, sales channels, config file kinds, UI tabs,
/// sounds, equipment bonuses and game events; none of them holds logic. A member without an
/// explicit value takes the previous value plus one, so EM_preType runs from 1 to 4. Inserting or
/// reordering a member therefore shifts every later number.
/// </summary>
public enum EM_preType
{
	ChuQiKaiFang = 1,	//初期开放
	genJuId,			//等级Id
	genJuLv,			//等级
	genJuTime, //时间
}

public enum EM_configDB : int
{
	none = 0,
	equDB,
	generalDB,
	propsDB,
	shatterDB,
}

public enum EM_XianFuProps
{
	none = 0,
	unlimitMp,			//消除体力上限
	aoeClear,			//清场道具
	duobledGold,		//金币双倍
	duobledExp,			//经验双倍
	spikeMonster,		//刺杀怪物
	addMp,				//增减体力
	minusMp,			//增减体力
	addHp,				//增加回复体力
	minusHp,			//增加回复体力
	goldTree,			//摇钱树
}

public enum android_channel
{
    local = 0,
    qihoo360 =1,    //360手机助手
	enduo=2,				//森果
	nearme = 3,		    //oppo
    wdj = 4, //豌豆荚
    uc = 5, //uc
    /// <summary>
    /// other follows uc = 5, so it is 6.
    /// </summary>
    other,
}

public enum EM_GameVerType
{
    testLocal = 1, //本地
    Web91, //IOS
    apple, //EN
    Wan37,
    /// <summary>
    /// Counting up from testLocal = 1, Web91 is 2, apple is 3, Wan37 is 4 and android_standard is
    /// 5.
    /// </summary>
    android_standard, //安卓
}

public enum EM_ConfigFileType
{
    gameFile = 0,				//游戏层级配置
    stringFile,					//stirng配置
    generalFile,				//武将设定
    weaponFile ,				//武器设定
    skillFile  ,				//技能设定
    PropsFile  ,				//道具
    LimeFile,					//限次活动
    ReLiftFile,					//限时活动
    compos ,					//合成配置
    Shop,						//商城配置
    Task,						//任务
    Clearance ,					//翻牌通关
    TuJian ,					//图鉴、套装附加属性
    illegalString,				//关键词过滤
    StoryObstacle ,				//情节关卡
    EnemyInfo,				    //敌人信息
    MonsterPath,				//怪物移动路径
    Arena,
    /// <summary>
    /// Values run from gameFile = 0 to imgFile = 18 in declaration order, so a file kind's number
    /// is its position in this list.
    /// </summary>
    imgFile,
}

public enum EM_GlobalKey
{
	isQiangHua = 0,//是否是强化类的副本
	BossMode = 1,//1是进入Boss战
	BossIfThere = 2,//当前章节有没有BOSS
	BossIfDeath = 3,//是否已经死亡 当玩家点击下一章的时候 置为0
	ChuangGuanFriend = 4,// 玩家创关好友Id
	CCboxCount = 5, //玩家创关每小时发送宝箱最大数量
	KillEnemyCountMutual = 6,////杀怪数量用于好友之间助战次数的差别
	LoginDuoBaoSceneViewId = 7, //最后登录夺宝的排名
}

public enum EM_GameNetType
{
	LocalHost = 0,			//本机
	WebHost91,				//91正式
	Test,					//测试服务器
	AppStore,				//appStore
	Wan37,
	AppStoreBig,			//appStore
	Android_Test,			//测试服务器
	Normal,
}

#region PATTERN
public enum EM_UnderBarUI
{
    ShouYe = 0,
    XianFu ,
    QiangHua ,
    Taofa,
    ZhenRong,
	ShangCheng,
	PaiHangBang,//排名按钮
}

// 界面查看 信息类型
public enum EM_SHOWINFO
{
    hasInfo = 0,	//1、空信息  2、查看信息 
    listInfo,		//装备信息列表
    selMainCard,	//主将界面功能按钮调用 
    selUseCard_hum,	//武将替换 
    selUseCard_equ,	//武器替换
    selUseCard_faBao,//法宝替换 
    selUseCard_props,  //道具替换
    selUseCard_DuoBao,
    tuJianInfo,
    HAS_HUMCARD,
    cardInfo,
}
#endregion

#region 60
public enum EM_ZBStyle
{
    WuQi = 11,
    FangJu = 12,//防具  
    ZuoQi = 13,//坐骑
    FaBao = 14,//法宝
}
#endregion

#region music
public enum music_DaZhao
{
	QingLong = 0,//东 FireMagicHit
	BaiHu = 1,	//西 WaterBombHit
	ZhuQue = 2,	//南 forceLigthningHit
	XuanWu = 3,	//北 堕入地狱
}

public enum music_EnviSound
{
    none = -1,
    /// <summary>
    /// refresh_town is 0 because none takes -1, so the first real sound shares the enum's default
    /// value.
    /// </summary>
    refresh_town,
    refresh_stage,//地图刷新
    moduleChangeSE,//场景切换
    recharge ,
}

public enum music_EnviAdderSound
{
    none = -1,
    /// <summary>
    /// Numbering restarts at 1 here, so 0 names no member and TownSE_SeaTown is 4.
    /// </summary>
    TownSE_CloudTown = 1,
    TownSE_Hell,
    TownSE_SnowMountain,
    TownSE_SeaTown
}

public enum music_CeleEffect
{
	none = 0,
	Celebrate = 1,
	Celebrate_boss,		//打BOSS通关
	Celebrate_Ex,		//打隐藏BOSS通关
	Celebrate_GuanQia,	//普通关通关音效
}

public enum music_ComAction
{
	none = -1,
	GetExp = 0,
	UpLevel ,
	Mail ,
}

public enum music_btnEffectType
{
	none = 0,
	Buy,
	ClickCancel,
	ClickOK_fail,
	ClickOK_success,
	Lottery,
	MultipleChoice,
	NavigateBar,
	Unlock,
	UseItem,
	Recharge,
}

public enum music_AnimSound
{
	none = -1,
	strengthen = 0,
	expedition ,
	compound ,
	getTreasure ,
	goldTreeShake ,
}

public enum music_BossSound
{
	none = -1,
	Boss_Come = 1,
	Boss_Death = 2,
}
#endregion

public enum EM_EquAddType
{
	addMaxAtk = 1,
	addMaxDef,
	addMinAtk,
	addMinDef,
	MaxDefProbability,
	MaxAtkProbability,
	addGold,
	addExp,
	MPResume,
	TiLiResume,
	/// <summary>
	/// addHp is pinned to 12 while TiLiResume counts up to 10, so 11 has no member.
	/// </summary>
	addHp = 12,
}

public enum EM_GAMEEVENT
{
	/// <summary>
	/// Only the first event has an explicit value and each later one is its position from 0, so
	/// Task_Action is 14; moving a line renumbers every event below it.
	/// </summary>
	ConfigInfoDown = 0,
	ImgZipDown,
	TepImgZipDown,
	DownLoading,
	DownLoadFinsh,
	LoadDBFinsh,
	NeedReLogin,
	TryAgain,
	PlayerInfoChange,
	CardInfoChange,
	TimeCountDown,
	FightingInfo,
	PropsChange,
	TuJianChange,
	Task_Action,
	Task_PlayerDB,
	Task_CheckPointDB,
	Task_FriendDB,
	Task_Illustrations,
	Task_ContinuousLanding,
	Task_StateInfo,
	Boss_LeaveTimeCD,
	AsyncWait_TaoFa,
	AsyncWait_Task,
	AsyncWait_OpenBox_XianFu,
	AsyncWait_HitBoss_XianFu,
	MianZhan_DuoBao,
	gameVer_91,
	login_91,
	loginOut_91,
	loginTimeout_91,
	payInfo_91,
	payAsk_91,
	OpenPlayerBox,
	AddMonster,
	AddBox,
	XianFuMode,
	MonsterMode,
	SynPlayerData,
	AddXianFuProps,
	TopRefView,
	Add_GoldNum,
	Add_ExpNum,
	AppearGoldTree,
	IsAdd_GoldNum_ByGoldTree,
	IsClearChuangGuanFriend,
	IsCloseChuangGuanFriend,
	IsCheckCardInfo,
	IsALL_MESSAGE_COUNT,
	Change_ShouShi_Effect,
	Change_ReSet_ShouShi_Effect,
	Change_GuanQia_YaoCount,
	PlayGuanQiaShouYe_Anim,
}

public enum EM_GuanQiaRatings
{
	none = 0,
	/// <summary>
	/// S through C take 1 to 4, leaving 0 for none.
	/// </summary>
	S,
	A,
	B,
	C,
}

public enum EM_JNStyle
{
	ShenJiang = 0,
	ZhuanSheng,
}

public enum EM_SJStyle
{
	Ren = 1,
	Xian,
	Yao,
	fo,
}

public enum pay_type
{
	/// <summary>
	/// pay_type numbers sit one above android_channel's for the same names, with uc being 6 here
	/// but 5 there, so casting between the two enums does not match by name.
	/// </summary>
	unknown = -1,
	appStore = 0,
	wiipay,
	qihoo360,
	enduo,
	nearme,
	wdj,
	uc,
	/// <summary>
	/// null_ is an alias with the same value -1 as unknown, so the two compare equal.
	/// </summary>
	null_ = unknown,
}

public enum qihoo_login_type
{
	login = 0,
	switching,
}
