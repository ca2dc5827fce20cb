using UnityEngine;


#region ENUM
public enum EM_Task : int
{
	WangCheng = 1,		// 完成
	WeiWangCheng = 2,	// 未完成
	DengDai = 3,		// 等待
}

public enum EM_TaskDB_Status : int
{
	complete = 1, //完成
	notComplete = 2,//未完成
	waitting = 3, //等待
	notGetTask = 4, //未接受
}

public enum EM_TASKEVENT
{
	task_Novice = 1,    // 新手任务
	task_pushWeiBo = 8,  //分享炫耀微博的任务
	task_BindWeiBo = 10, // 绑定微博任务
	task_InviteFriends = 16,
	task_InvitationCode = 17,
	task_Crusade = 18, //参与战役任务
	task_UpLv = 2,		// 升级

	task_killEnemy = 3, // 杀怪
	task_killBoss = 4, // 杀boss

	task_chognzhi = 9, // 充值任务

	task_Checkpoints = 5,
	task_Addfriend = 6, // 添加好友
	task_strengthen = 7, // 强化装备

	task_UseItem = 11,// 使用装备
	task_Snatch = 12,// 使用夺宝一次
	task_Illustrations = 13,//图鉴任务
	task_ContinuousLanding = 14,// 连续登陆任务

	task_CollectItem = 15,   //收集道具任务
	
	task_DefHome = 19, //成功防守家园
}
#endregion
