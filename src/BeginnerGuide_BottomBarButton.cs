using UnityEngine;

/// <summary>
/// 底部按钮处理类。
/// </summary>
public class BeginnerGuide_BottomBarButton : BeginnerGuide_ButtonType
{	
	/// <summary>
	/// 按钮类型
	/// </summary>
	public BeginnerGuide_ButtonType.ButtonType n_ButtonType;
	
	/// <summary>
	/// 事件处理对象
	/// </summary>
	public GameObject RecvTarget;
	
	/// <summary>
	/// 事件回调
	/// </summary>
	public string FunctionName;
	
	/// <summary>
	/// 点击事件
	/// </summary>
	void OnClick()
	{
		if (RecvTarget != null && !string.IsNullOrEmpty(FunctionName))
		{
			RecvTarget.SendMessage(FunctionName, n_ButtonType, SendMessageOptions.DontRequireReceiver);
		}
	}
}
