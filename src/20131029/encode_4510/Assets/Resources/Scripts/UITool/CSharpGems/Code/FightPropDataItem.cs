/*
 * Shows one prop entry in a selection list. SetItemInfo fills the picture, name and price from
 * shop data, then resets the owned count to zero and turns the selected mark off, so callers must
 * set the count and selection after it. Clicking sends the stored prop ID up the hierarchy to any
 * UseProp_Btn handler, and the message is dropped if no parent has one.
 */
using UnityEngine;

/// <summary>
/// 战前道具选择框里的一个道具: 图片, 名字, 价格, 拥有数量, 是否选中;
/// 点击时把道具ID发给上层的 PropSelectDlg (UseProp_Btn).
/// </summary>
public class FightPropDataItem : MonoBehaviour {

	public GameObject m_PicObj;			//道具图
	public UILabel m_NameLabel;
	public UILabel m_PriceLabel;
	public UILabel m_NumLabel;
	public GameObject m_ActiveObj;		//选中标记

	private int n_PropID = 0;
	private int n_Num = 0;
	private bool n_IsActive = false;

	/// <summary>
	/// 设置道具信息 (商店数据和图片路径)
	/// </summary>
	public void SetItemInfo(ShopConfigDB.ShopData _data, string _picPath){
		// Finds the DBManager by tag on every call: its AtlasManager sets the icon, and its string
		// table turns the name ID into text.
		DBManager mDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_PropID = _data.m_ShopItemBaseID;
		if(m_PicObj != null){
			mDBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(m_PicObj, _picPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		}
		if(m_NameLabel != null){
			m_NameLabel.text = mDBManager.F_GetStrById(_data.m_ShopItemNameID);
		}
		if(m_PriceLabel != null){
			m_PriceLabel.text = _data.m_ShopItemPrice.ToString();
		}
		SetNum(0);
		SetActiveButton(false);
	}

	/// <summary>
	/// 拥有数量
	/// </summary>
	public void SetNum(int _num){
		n_Num = _num;
		if(m_NumLabel != null){
			// Shows the count with an x prefix, e.g. 3 becomes "x3".
			m_NumLabel.text = "x" + n_Num;
		}
	}

	public void SetActiveButton(bool _isActive){
		n_IsActive = _isActive;
		if(m_ActiveObj != null){
			m_ActiveObj.SetActive(_isActive);
		}
	}

	public bool GetActiveButton(){
		return n_IsActive;
	}

	public int GetPropID(){
		return n_PropID;
	}

	void OnClick(){
		gameObject.SendMessageUpwards("UseProp_Btn", n_PropID, SendMessageOptions.DontRequireReceiver);
	}
}
