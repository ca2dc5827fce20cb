/*
 * Fills a reward item's label and icon from a RewardData. For card rewards the ID is parsed as a
 * long and checked against the general, weapon, props and shatter configs in that order. F_SetIcon
 * changes the sprite through AtlasManager only when a picture name is found.
 */
using UnityEngine;

public class LoginPriceItemManager : MonoBehaviour {

	#region 变量
	public UILabel n_Lable;
	public UIFilledSprite n_SpriteIcon;
	#endregion
	
	/// <summary>
	/// long.Parse throws if n_RewardID is not a number. Each matching check overwrites careerName,
	/// so if an ID matched several configs, the last one (shatter) would decide the label.
	/// </summary>
	public void F_SetLable(LoginDB.RewardData nData)
	{
		if (nData.n_RewardType == LoginDB.RewardType.Card)
		{
			//卡片
			DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			string careerName = string.Empty;
			
			if (m_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(nData.n_RewardID)) == true)
			{
				careerName = m_DBManager.F_GetStrById(184);
			}
			if (m_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(nData.n_RewardID)) == true)
			{
				WeaponConfigDB.EquBase equ = m_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(nData.n_RewardID));
				
				// An equipment type other than the three listed leaves careerName as set by the
				// earlier check, or empty.
				switch(equ.type)
				{
				case (int)(WeaponConfigDB.E_EQUSLOT.WEAPON):
					careerName = m_DBManager.F_GetStrById(185);
					break;
				case (int)(WeaponConfigDB.E_EQUSLOT.COSMIC):
					careerName = m_DBManager.F_GetStrById(186);
					break;
				case (int)(WeaponConfigDB.E_EQUSLOT.MIRACLE):
					careerName = m_DBManager.F_GetStrById(187);
					break;
				}
			}
			if (m_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(nData.n_RewardID)) == true)
			{			
				//物品
				PropsConfigDB.propsBase props = m_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById( long.Parse(nData.n_RewardID) );
				// Prop 80011 gets its own string; every other prop shares one.
				if (props.id == 80011)
				{
					careerName = m_DBManager.F_GetStrById(190);
				}else{
					careerName = m_DBManager.F_GetStrById(189);
				}
			}
			if (m_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(long.Parse(nData.n_RewardID)) == true)
			{
				careerName = m_DBManager.F_GetStrById(188);
			}
			
			n_Lable.text = careerName;
		}else if(nData.n_RewardType == LoginDB.RewardType.QianKunDai)
		{
			n_Lable.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetStrById(80053);
		}else{
			// Cash, gold, EXP and other non-card types show the numeric reward value instead of a
			// name.
			n_Lable.text = nData.n_RewardValue.ToString();
		}
	}

	public void F_SetIcon(LoginDB.RewardData nData)
	{
		DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		if (nData.n_RewardType == LoginDB.RewardType.Card)
		{
			//卡片
			string picName = string.Empty;
			
			// As in F_SetLable, later matches overwrite picName, and an ID found in no config
			// leaves it empty so the atlas call below is skipped.
			if (m_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(nData.n_RewardID)) == true)
			{
				GeneralConfigDB.generalBase general = m_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(nData.n_RewardID));
				picName = general.pic;
			}
			if (m_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(nData.n_RewardID)) == true)
			{
				WeaponConfigDB.EquBase equ = m_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(nData.n_RewardID));
				picName = equ.pic;
			}
			if (m_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(nData.n_RewardID)) == true)
			{			
				//物品
				PropsConfigDB.propsBase props = m_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById( long.Parse(nData.n_RewardID) );
				picName = props.pic;
			}
			if (m_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(long.Parse(nData.n_RewardID)) == true)
			{
				ShatterConfigDB.ShatterBasic equ = m_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(long.Parse(nData.n_RewardID));
				picName = equ.strPicName;
			}
			//判断卡牌应该用哪个Atlas
			if(!picName.Equals(string.Empty)){
				m_DBManager.gameObject.GetComponent<AtlasManager>().F_ChangeCardAtlas(n_SpriteIcon.gameObject, picName,
				                                                                      AtlasManager.ImageType.Icon,
				                                                                      AtlasManager.SpriteType.FilledSprite,
				                                                                      false);
			}

		}else if(nData.n_RewardType == LoginDB.RewardType.QianKunDai)
		{	
			string picName = string.Empty;
			//物品
			PropsConfigDB.propsBase props = m_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(long.Parse(nData.n_RewardID));
			picName = props.pic;
			if(!picName.Equals(string.Empty)){
				m_DBManager.gameObject.GetComponent<AtlasManager>().F_ChangeCardAtlas(n_SpriteIcon.gameObject, picName,
				                                                                      AtlasManager.ImageType.Icon,
				                                                                      AtlasManager.SpriteType.FilledSprite,
				                                                                      false);
			}
		}
	}
}
