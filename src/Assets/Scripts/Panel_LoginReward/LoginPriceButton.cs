/*
 * Reward-wheel button: a click starts the turn, and F_SetButtonBG hides the button.
 */
using UnityEngine;

public class LoginPriceButton : MonoBehaviour {

	#region 变量
	public LoginRewardPanelManager n_LoginRewardPanelManager;
	public UILabel n_SpriteButtonLable1;
	public UILabel n_SpriteButtonLable2;
	#endregion
	void OnClick()
	{
		n_LoginRewardPanelManager.F_StartTurn ();
	}
	public void F_SetButtonBG()
	{
		gameObject.SetActive (false);
	}
}
