using UnityEngine;

/// <summary>
/// 第一次打击按钮类
/// </summary>
public class FirstEffectButton : BeginnerGuideDataType
{
	/// <summary>
	/// FirstEffectManager
	/// </summary>
	public FirstEffectManager n_FirstEffectManager;
	/// <summary>
	///  步骤
	/// </summary>
	public BeginnerGuideStep n_Step;
	/// <summary>
	/// 点击
	/// </summary>
	void OnClick()
	{
		n_FirstEffectManager.F_SetGameGuideStep(n_Step);
	}
}
