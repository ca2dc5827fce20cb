using UnityEngine;

public class BeginnerGuide_CoverButton : MonoBehaviour 
{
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
			RecvTarget.SendMessage(FunctionName, BeginnerGuide_ButtonType.ButtonType.Null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
