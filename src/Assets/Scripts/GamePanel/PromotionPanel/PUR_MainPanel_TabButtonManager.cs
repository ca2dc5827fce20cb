/*
 * Switches between the two tabs: it shows the chosen tab's highlight and button, hides the
 * other's, and asks PUR_Manager to reload card info only when the tab differs from the last one.
 */
using UnityEngine;

public class PUR_MainPanel_TabButtonManager : MonoBehaviour
{
	/// <summary>
	/// None and Null share value 0, so both compare equal and F_ButtonFunction ignores either.
	/// </summary>
	public enum ButtonType{None = 0,Null = 0,PowerUp = 1,ReBirth = 2}
	public PUR_Manager n_PUR_Manager;
	public GameObject n_PowerUpSelSprite;		//强化页签选中图
	public GameObject n_ReBirthSelSprite;		//转生页签选中图
	public GameObject n_PowerUpButton;			//强化按钮
	public GameObject n_ReBirthButton;			//转生按钮
	
	//切换强化、转生页签
	public void F_ButtonFunction(ButtonType nButtonType)
	{
		if(nButtonType == ButtonType.Null)
		{
			return;
		}
		F_SetShowStatus(n_PowerUpSelSprite, nButtonType == ButtonType.PowerUp);
		F_SetShowStatus(n_ReBirthSelSprite, nButtonType == ButtonType.ReBirth);
		F_SetShowStatus(n_PowerUpButton, nButtonType == ButtonType.PowerUp);
		F_SetShowStatus(n_ReBirthButton, nButtonType == ButtonType.ReBirth);
		
		if(n_PUR_Manager == null)
		{
			n_PUR_Manager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
		}
		//主卡、素材信息换成当前页签的
		if(n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() != nButtonType)
		{
			n_PUR_Manager.F_SelCardFunction(nButtonType);
		}
	}
	
	private void F_SetShowStatus(GameObject nObj, bool nStatus)
	{
		if(nObj != null)
		{
			nObj.SetActiveRecursively(nStatus);
		}
	}
}
