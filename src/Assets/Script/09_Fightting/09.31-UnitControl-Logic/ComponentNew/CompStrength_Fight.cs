/*
 * Fills or hides one card's strength widget in the fight view. F_Init takes the icon from the
 * general config or, failing that, the weapon config, then writes the card name and the attack or
 * defence number and turns the restraint and be-restraint markers on or off. With bShow false it
 * only deactivates the whole object.
 */
using UnityEngine;

public class CompStrength_Fight : MonoBehaviour {

	public GameObject CardId_Pic;
	public GameObject CardId_Name;
	public GameObject Restraint;
	public GameObject BeRestraint;
	public GameObject AtkOrDef;

	GameObject m_DBManager;
	void Start () {
		Find_m_DBManager();
	}


	public void F_Init(bool bShow, int nCardId, int nRestraint, int nBeRestraint, int nAtkOrDef)
	{
		// F_Init can be called before Unity has run Start on this component, so the DBManager
		// lookup is repeated here; once the field is set the lookup does nothing.
		Find_m_DBManager();
		
		string PicStr = string.Empty;
		if(bShow)
		{
			// A card id that is neither a general nor an equipment id leaves the icon as it was
			// but still gets its name written below.
			if(m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
			{
				PicStr = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
				
				m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CardId_Pic.gameObject,
					PicStr,
					AtlasManager.ImageType.Icon,
					AtlasManager.SpriteType.FilledSprite,
					false,
					false);
			}
			else if(m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
			{
				PicStr = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
				m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CardId_Pic.gameObject,
					PicStr,
					AtlasManager.ImageType.Icon,
					AtlasManager.SpriteType.FilledSprite,
					false,
					false);
			}
			CardId_Name.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().F_GetStrById(nCardId);
			// Each restraint flag accepts only 1 (show marker) or 0 (hide marker); any other value
			// logs an error and leaves that marker in its current state.
			if(nRestraint == 1)
			{
				Restraint.SetActiveRecursively(true);
			}
			else if(nRestraint == 0)
			{
				Restraint.SetActiveRecursively(false);
			}
			else
			{
				Debug.LogError(0);
			}
			
			if(nBeRestraint == 1)
			{
				BeRestraint.SetActiveRecursively(true);
			}
			else if(nBeRestraint == 0)
			{
				BeRestraint.SetActiveRecursively(false);
			}
			else
			{
				Debug.LogError(0);
			}
		
			AtkOrDef.GetComponent<UILabel>().text = nAtkOrDef.ToString();
		}
		else
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		


	}
	
	
	 
	void Find_m_DBManager()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
}
