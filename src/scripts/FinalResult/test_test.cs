/*
 * Switches scene on click. The m_Type chosen in the inspector picks a scene name that matches the
 * enum member's name, and that name is passed to DBManager.F_ChangeScence together with the ShouYe
 * button type in every case. The DBManager is looked up by tag in Start, so it must exist and
 * carry that tag before this object is clicked.
 */
using UnityEngine;

public class test_test : MonoBehaviour
{

	/// <summary>
	/// Each member's name is used verbatim as the scene name in OnClick, so renaming a member here
	/// needs the matching string there changed too.
	/// </summary>
	public enum EM_TypeScene
    {
        FirstBeginnerGuide,     // 初心者導引
        FirstEffect,            // 第一次接受回饋卡
        FirstSkill,             // 第一次接觸技能
        FirstCrusade,           // 第一次任務點擊
        FirstPowerUpFight,      // 第一次能量提升戰
        FirstFormation,         // 第一次陣型
        FirstChallengeLevelGuide,         // 第一次挑戰
        Shop,                   // 購物車
        FirstShop,              // 第一次購物
    }

	public EM_TypeScene m_Type;
	
	DBManager n_DBManager;

	// Use this for initialization
	void Start () 
	{
		n_DBManager = GameObject.FindGameObjectWithTag(Tags.DBManager).GetComponent<DBManager>();
	}

	private void OnClick()
	{
		switch (m_Type)
        {
			case EM_TypeScene.FirstBeginnerGuide:
				n_DBManager.F_ChangeScence("FirstBeginnerGuide", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;
			
            case EM_TypeScene.FirstEffect:
				n_DBManager.F_ChangeScence("FirstEffect", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstSkill:
				n_DBManager.F_ChangeScence("FirstSkill", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstCrusade:
				n_DBManager.F_ChangeScence("FirstCrusade", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstPowerUpFight:
				n_DBManager.F_ChangeScence("FirstPowerUpFight", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstFormation:
				n_DBManager.F_ChangeScence("FirstFormation", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstChallengeLevelGuide:
				n_DBManager.F_ChangeScence("FirstChallengeLevelGuide", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.Shop:
				n_DBManager.F_ChangeScence("Shop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;

            case EM_TypeScene.FirstShop:
				n_DBManager.F_ChangeScence("FirstShop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;
			
			// Every member is handled above, so this branch only runs for a value outside the
			// declared members.
			default :
				break;
		}
	}
}
