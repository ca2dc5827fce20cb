using UnityEngine;

/// <summary>
/// 基础层级 - 底部按钮交互
/// </summary>
public class BeginnerGuide_BottomBarManager : BeginnerGuide_ButtonType 
{
	/// <summary>
	/// UI控制类
	/// </summary>
	public BeginnerGuide_UIManager n_UIManager;
	
	/// <summary>
	/// 按钮响应调用函数
	/// </summary>
	/// <param name="nButtonType"> 按钮枚举 </param>
	public void F_ButtonFunction(ButtonType nButtonType)
	{
		switch(nButtonType)
		{
			case ButtonType.MainUIButton:
			break;
			case ButtonType.FormationButton:
				n_UIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Five);
			break;
		}
	}
}
