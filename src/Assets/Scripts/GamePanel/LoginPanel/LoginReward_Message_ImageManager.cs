/*
 * Shows the icon and text for one login prize. For a card prize, the reward id is checked against
 * four config tables to find a picture and a name. For gold, cash and experience prizes, a type
 * sprite is turned on and the amount is shown. A pouch prize hides the text labels, and the next
 * call turns them back on.
 */
using UnityEngine;
using System;

public class LoginReward_Message_ImageManager : MonoBehaviour
{
	public UIFilledSprite n_SpriteIcon;
	public UIFilledSprite n_SpriteGold;
	public UIFilledSprite n_SpriteCash;
	public UIFilledSprite n_SpriteExp;
	public UILabel n_LableDescription;
	public UILabel n_LableFront;

	public void F_SetImageStatus(LoginDB.RewardData nData)
	{
		if(!n_LableFront.enabled)
		{
			// Restores the labels that the QianKunDai case turned off on an earlier call.
			n_LableFront.enabled = true;
			n_LableDescription.enabled = true;
		}
		
		switch(nData.n_RewardType)
		{
		case LoginDB.RewardType.Card:
			n_SpriteIcon.enabled = true;
			
			
			// Card prizes need the config tables, so the DBManager is looked up on each card prize
			// rather than cached.
			DBManager tDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			
			string tPicName = string.Empty;
			string tName = string.Empty;
			
			//human
			if(tDBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(nData.n_RewardID)))
			{
				GeneralConfigDB.generalBase tBase = tDBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(nData.n_RewardID));
				
				tPicName = tBase.pic;
				tName = tDBMgr.F_GetStrById(tBase.name);
			}
			
			//weapon
			if(tDBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(nData.n_RewardID)))
			{
				WeaponConfigDB.EquBase tBase = tDBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(nData.n_RewardID));
				
				tPicName = tBase.pic;
				tName = tDBMgr.F_GetStrById(tBase.name);
			}
			
			//props
			if(tDBMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(nData.n_RewardID)))
			{
				PropsConfigDB.propsBase tBase = tDBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(long.Parse(nData.n_RewardID));
				
				tPicName = tBase.pic;
				tName = tDBMgr.F_GetStrById(tBase.nameId);
			}
			
			//shatter
			if(tDBMgr.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(long.Parse(nData.n_RewardID)))
			{
				ShatterConfigDB.ShatterBasic tBase = tDBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(long.Parse(nData.n_RewardID));
				
				tPicName = tBase.strPicName;
				tName = tDBMgr.F_GetStrById(tBase.nShatterNameId);
			}
			
			// When no table matches, the picture and name stay empty, so the icon and description
			// keep what they showed before.
			if(!tPicName.Equals(string.Empty))
			{
				F_ChangeImage(tPicName);
			}
			
			if(!tName.Equals(string.Empty))
			{
				n_LableDescription.text = tName + "!";
			}

			break;
		case LoginDB.RewardType.Gold:
			n_SpriteGold.enabled = true;
			// A prize value of 500 shows as "500!". The cash and EXP cases below use the same
			// format.
			n_LableDescription.text = nData.n_RewardValue.ToString() + "!";
			break;
		case LoginDB.RewardType.Cash:
			n_SpriteCash.enabled = true;
			n_LableDescription.text = nData.n_RewardValue.ToString() + "!";
			break;
		case LoginDB.RewardType.EXP:
			n_SpriteExp.enabled = true;
			n_LableDescription.text = nData.n_RewardValue.ToString() + "!";
			break;
		case LoginDB.RewardType.QianKunDai:
			// Only the EXP sprite is turned off here. Sprites that earlier calls turned on stay
			// on.
			n_SpriteExp.enabled = false;
			n_LableDescription.enabled = false;
			n_LableFront.enabled = false;
			break;
		}
	}

	private void F_ChangeImage (string nImageName = "")
	{
		// Has the AtlasManager on the DBManager-tagged object swap n_SpriteIcon's picture from the
		// icon atlas, treating it as a filled sprite.
		GameObject.FindGameObjectWithTag ("DBManager").GetComponent<AtlasManager> ().F_ChangeCardAtlas (n_SpriteIcon.gameObject,
		                                                                                       nImageName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
	}
}
