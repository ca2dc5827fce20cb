using UnityEngine;

public class BeginnerGuide_ButtonType : MonoBehaviour 
{

	/// <summary>
	/// 按钮类型枚举
	/// </summary>
	public enum ButtonType
	{
		/// <summary>
		/// 空
		/// </summary>
		Null,
		/// <summary>
		/// 主界面按钮
		/// </summary>
		MainUIButton,
		/// <summary>
		/// 强化按钮
		/// </summary>
		PowerUpButton,
		/// <summary>
		/// 作战按钮
		/// </summary>
		FightButton,
		/// <summary>
		/// 编队按钮
		/// </summary>
		FormationButton,
		/// <summary>
		/// 商店按钮
		/// </summary>
		ShopButton,
		/// <summary>
		/// 设置按钮
		/// </summary>
		SettingButton,
		/// <summary>
		/// 图鉴按钮
		/// </summary>
		IllustrationsButton,
		/// <summary>
		/// 好友按钮
		/// </summary>
		FriendButton,
		/// <summary>
		/// 聊天按钮
		/// </summary>
		ChatButton,
		/// <summary>
		/// 忍者按钮
		/// </summary>
		LevelButton,
		/// <summary>
		/// 包裹按钮
		/// </summary>
		BagButton,
		/// <summary>
		/// 按钮右侧框的开启按键
		/// </summary>
		OpenSideButton,
		/// <summary>
		/// 任务列表
		/// </summary>
		MissionButton,
	}
}
