/*
 * Alert popup that shows a gallery skill's name, description and large picture. F_ShowAlert parses
 * the skill id from its parameter and looks up the managers by tag. It fills the view only when
 * the id is a gallery skill that has config data, and otherwise returns false. The close button
 * reports OK to the alert manager.
 */
using UnityEngine;

public class TuJianSkillInfo : IAlertBase
{
	public UILabel skillName;
	public UIFilledSprite skillPic;
	public UILabel skillDesc;
	
	private DBManager m_DBManager;
	private AlertMgr m_AlertMgr;
	private TuJianConfigDB.TuJianSkillBase m_TuJianSkillBase;
	
	private string m_skillName;
	private string m_pic;
	private string m_desc;
	
	// 接口函数 @1
	public override bool F_ShowAlert(string par = "")
	{
		// The parameter must be a plain integer; int.Parse throws FormatException on anything
		// else, including the empty default.
		int id = int.Parse(par);
		
		m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		if (m_DBManager.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(id))
		{
			m_TuJianSkillBase = m_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(id);
			if (m_TuJianSkillBase != null)
			{
				m_skillName = m_DBManager.F_GetStrById(m_TuJianSkillBase.name);
				m_pic = m_TuJianSkillBase.pic;
				m_desc = m_DBManager.F_GetStrById(m_TuJianSkillBase.desc);
				
				showSkillInfo();
				return true;
			}
		}
		return false;
	}
	//显示详细信息 @1
	private void showSkillInfo()
	{
		skillName.text = m_skillName;
		skillDesc.text = m_desc;
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(skillPic.transform.gameObject, m_pic, 
																	AtlasManager.ImageType.Background, 
																	AtlasManager.SpriteType.FilledSprite,
																	false, false);
		// As in TuJianTabBtn, the local scale sets the sprite's pixel size, here 570 by 415.
		skillPic.transform.localScale = new Vector3(570, 415, 1);
		skillPic.transform.localPosition = new Vector3(4f, 193.5f, -3f);
	}
	
	// 关闭按钮 @1
	private void OnClick_Close()
	{
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
}
