/*
 * Fills one gallery tile. It looks up the entry's name and picture from the general, equipment or
 * skill config, depending on which id test matches first. It sets the name label, shows or hides
 * the mask sprites according to whether the entry is collected, and swaps the head sprite through
 * the atlas manager. The id is kept so that a later click can open a detail alert for it, so
 * F_SetInfo must run before OnClick.
 */
using UnityEngine;

public class TuJianInfoMgr : MonoBehaviour
{
	public UIFilledSprite[] infoMask;
	public UIFilledSprite infoHead;
	public UILabel infoName;
	public GameObject Pre_SkillInfo;	
	
	private DBManager m_DBMgr;
	private AtlasManager m_AtlasMgr;
	private AlertMgr m_AlertMgr;
	private int m_BaseId;
	
	//设置图鉴信息 @1
	public void F_SetInfo(int baseId, bool isHas = false)
	{
		// Managers are looked up by tag on every call, not cached.
		FindDB();
		string str = string.Empty;
		m_BaseId = baseId;
		//判断卡牌的类型
		if(m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(baseId))
		{
			GeneralConfigDB.generalBase cardInfo = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(baseId);
			if (cardInfo != null)
			{
				infoName.text = m_DBMgr.F_GetStrById(cardInfo.name);
				str = cardInfo.pic;
			}
		}
		else if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(baseId))
		{
			WeaponConfigDB.EquBase equInfo = m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(baseId);
			if (equInfo != null)
			{
				infoName.text = m_DBMgr.F_GetStrById(equInfo.name);
				str = equInfo.pic;
			}
		}
		else
		{
			// Any id that is neither a human card nor an equipment id is treated as a skill here.
			TuJianConfigDB.TuJianSkillBase tuJianInfo = m_DBMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(baseId);
			if (tuJianInfo != null)
			{
				infoName.text = m_DBMgr.F_GetStrById(tuJianInfo.name);
				str = tuJianInfo.pic;
			}
		}
		
		//是否收集
		if (isHas)
		{
			for (int i = 0; i < infoMask.Length; ++i)
				infoMask[i].enabled = false;
		}
		else
		{
			for (int i = 0; i < infoMask.Length; ++i)
				infoMask[i].enabled = true;
			
		}
		m_AtlasMgr.F_ChangeCardAtlas(infoHead.transform.gameObject, str,
		                                AtlasManager.ImageType.Icon,
		                                AtlasManager.SpriteType.FilledSprite,
		                                false,false);
	}
	
	private void FindDB()
	{
		m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_AtlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();		
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	}
	
	private void OnClick()
	{
		string par = string.Empty;
		if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(m_BaseId))
		{
			// The alert parameter is the id, 1, 0 and a show-info mode, comma separated; human
			// cards use tuJianInfo while equipment and skills use listInfo.
			par = m_BaseId.ToString() + "," + 1.ToString() + "," + 0.ToString() + "," + ((int)EM_SHOWINFO.tuJianInfo).ToString();
			m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, par);
		}
		else if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(m_BaseId))
		{
			par = m_BaseId.ToString() + "," + 1.ToString() + "," + 0.ToString() + "," + ((int)EM_SHOWINFO.listInfo).ToString();
			m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, par);
		}
		else if (m_DBMgr.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(m_BaseId))
		{
			par = m_BaseId.ToString() + "," + 1.ToString() + "," + 0.ToString() + "," + ((int)EM_SHOWINFO.listInfo).ToString();
			m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, par);
		}
	}
}
