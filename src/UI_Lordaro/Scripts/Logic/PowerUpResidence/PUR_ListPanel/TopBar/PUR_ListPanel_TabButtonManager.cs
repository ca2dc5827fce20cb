/*
 * Builds the list panel's top row of tab buttons for whichever main tab and list tab are active.
 * Each of the five sprite fields sits on a button whose parent object carries a
 * PUR_ListPanel_TabButton, and this code sets that button's visibility, sprite, slot position and
 * n_ButtonType together. One call first resets the scroll bar, panel offset and clip range, then
 * sets every button to its default look. A switch then highlights the selected tab or collapses
 * the row to fewer buttons. Nothing is cached between calls, so the result depends only on the two
 * arguments.
 */
using UnityEngine;

public class PUR_ListPanel_TabButtonManager : MonoBehaviour
{
	/// <summary>
	/// The parent of each sprite is the clickable tab button; the code reaches that button and its
	/// PUR_ListPanel_TabButton through transform.parent, so each sprite must stay a direct child of
	/// its button.
	/// </summary>
	public UISlicedSprite n_CardSprite; 
	public UISlicedSprite n_WeaponSprite;
	public UISlicedSprite n_ArmorSprite;
	public UISlicedSprite n_MountsSprite;
	public UISlicedSprite n_TreatrueSprite;
	/// <summary>
	/// Its scrollValue is set back to 0 on every call, so a newly chosen tab always opens scrolled
	/// to the start.
	/// </summary>
	public UIScrollBar n_UIScrollBar;
	public GameObject n_TabButtonPanel;
	
	/// <summary>
	/// The main tab type picks between the five-tab power-up row and a single-button row. The list
	/// tab type picks which button is highlighted and, for material tabs, how many buttons stay
	/// visible.
	/// </summary>
	public void F_ChangeButtonStatus(PUR_MainPanel_TabButtonManager.ButtonType nTabButtonType,Bag_TabButtonManager.TabButtonType nButtonType)
	{
		// The panel offset and clip range are restored before the buttons are changed, so a list
		// scrolled in an earlier view does not leave the new row shifted or clipped.
		n_UIScrollBar.scrollValue = 0;
		n_TabButtonPanel.transform.localPosition = new Vector3(0f,41,-10);
		n_TabButtonPanel.GetComponent<UIPanel>().clipRange = new Vector4(0,351,572,155);
		
		if(nTabButtonType == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
			// Every button is first shown again, because the material cases below hide some of
			// them and a later call must undo that.
			n_CardSprite.transform.parent.gameObject.SetActiveRecursively(true);
			n_WeaponSprite.transform.parent.gameObject.SetActiveRecursively(true);
			n_ArmorSprite.transform.parent.gameObject.SetActiveRecursively(true);
			n_MountsSprite.transform.parent.gameObject.SetActiveRecursively(true);
			n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(true);
		
			// Default sprites first; the switch below swaps in the "2"-suffixed sprite for the
			// selected tab only, so exactly one button looks selected.
			n_CardSprite.spriteName = "Tujian_XT_02_shen2jiang4";//神将
			n_WeaponSprite.spriteName = "Tujian_XT_02_wuqi";//武器   
			n_ArmorSprite.spriteName = "Tujian_XT_02_fangju";//防具
			n_MountsSprite.spriteName = "Tujian_XT_02_zuoqi";//坐骑
			n_TreatrueSprite.spriteName = "Tujian_XT_02_fabao";//法宝  
			
			// These default types are overwritten by the material cases below, so a material view
			// ends up with material types on its buttons.
			n_CardSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpCard;
			n_WeaponSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpWeapon;
			n_ArmorSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpArmor;
			n_MountsSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMounts;
			n_TreatrueSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpTreatrue;
			
			// The five slots are 158 units apart: x = -284, -126, 32, 190, 348, all at y 374. The
			// material cases reuse the first three x values to pack the remaining buttons to the
			// left.
			n_CardSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
			n_WeaponSprite.transform.parent.transform.localPosition = new Vector3(-126,374,-1);//武器   
			n_ArmorSprite.transform.parent.transform.localPosition = new Vector3(32,374,-1);//防具
			n_MountsSprite.transform.parent.transform.localPosition = new Vector3(190,374,-1);//坐骑
			n_TreatrueSprite.transform.parent.transform.localPosition = new Vector3(348,374,-1);//法宝  
			
			// A list tab type with no case here leaves all five buttons shown in their default
			// sprites, with none highlighted.
			switch(nButtonType)
			{
			case Bag_TabButtonManager.TabButtonType.PowerUpCard:
				n_CardSprite.spriteName = "Tujian_XT_02_shen2jiang4_2";//神将
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
				n_WeaponSprite.spriteName = "Tujian_XT_02_wuqi2";//武器   
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
				n_ArmorSprite.spriteName = "Tujian_XT_02_fangju2";//防具
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
				n_MountsSprite.spriteName = "Tujian_XT_02_zuoqi2";//坐骑
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
				n_TreatrueSprite.spriteName = "Tujian_XT_02_fabao2";//法宝  
				break;
			// Only the card button stays visible, in the leftmost slot. Its type becomes Null,
			// replacing PowerUpCard.
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
				n_CardSprite.spriteName = "Tujian_XT_02_shen2jiang4_2";//神将
				n_CardSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
				n_WeaponSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_ArmorSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_MountsSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_CardSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.Null;
				break;
			// In the material weapon, armor and mounts cases the card and treasure buttons are
			// hidden. Weapon, armor and mounts move into the first three slots. Example for
			// PowerUpMaterialWeapon: weapon goes to x -284 with its highlighted sprite, armor to
			// -126, mounts to 32, and their types become PowerUpMaterialWeapon,
			// PowerUpMaterialArmor and PowerUpMaterialMounts.
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
				n_WeaponSprite.spriteName = "Tujian_XT_02_wuqi2";//武器   
				n_CardSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(false);
				//--------------------------------
				n_WeaponSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
				n_ArmorSprite.transform.parent.transform.localPosition = new Vector3(-126,374,-1);//防具
				n_MountsSprite.transform.parent.transform.localPosition = new Vector3(32,374,-1);//坐骑
				//--------------------------------
				n_WeaponSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon;
				n_ArmorSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor;
				n_MountsSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts;
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
				n_ArmorSprite.spriteName = "Tujian_XT_02_fangju2";//防具
				n_CardSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(false);
				//--------------------------------
				n_WeaponSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
				n_ArmorSprite.transform.parent.transform.localPosition = new Vector3(-126,374,-1);//防具
				n_MountsSprite.transform.parent.transform.localPosition = new Vector3(32,374,-1);//坐骑
				//--------------------------------
			   n_WeaponSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon;
			   n_ArmorSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor;
			   n_MountsSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts;
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
				n_MountsSprite.spriteName = "Tujian_XT_02_zuoqi2";//坐骑
				n_CardSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(false);
				//--------------------------------
				n_WeaponSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
				n_ArmorSprite.transform.parent.transform.localPosition = new Vector3(-126,374,-1);//防具
				n_MountsSprite.transform.parent.transform.localPosition = new Vector3(32,374,-1);//坐骑
				//--------------------------------
				n_WeaponSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon;
				n_ArmorSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor;
				n_MountsSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts;
				break;
			// The treasure button alone stays visible and moves into the leftmost slot, -284, that
			// the card button uses in the power-up row. Its type becomes Null.
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
				n_TreatrueSprite.spriteName = "Tujian_XT_02_fabao2";//法宝  
				n_TreatrueSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
				n_CardSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_WeaponSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_ArmorSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_MountsSprite.transform.parent.gameObject.SetActiveRecursively(false);
				n_TreatrueSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.Null;
				break;
			}
		}
		else
		{
			// Any main tab other than PowerUp gets a single highlighted card button in the
			// leftmost slot, with type Null. The list tab argument is ignored on this path.
			n_CardSprite.transform.parent.gameObject.SetActiveRecursively(true);
			n_CardSprite.transform.parent.transform.localPosition = new Vector3(-284,374,-1);
			n_WeaponSprite.transform.parent.gameObject.SetActiveRecursively(false);
			n_ArmorSprite.transform.parent.gameObject.SetActiveRecursively(false);
			n_MountsSprite.transform.parent.gameObject.SetActiveRecursively(false);
			n_TreatrueSprite.transform.parent.gameObject.SetActiveRecursively(false);
			n_CardSprite.spriteName = "Tujian_XT_02_shen2jiang4_2";//神将
			
			n_CardSprite.transform.parent.GetComponent<PUR_ListPanel_TabButton>().n_ButtonType = Bag_TabButtonManager.TabButtonType.Null;
		}
	}
}
