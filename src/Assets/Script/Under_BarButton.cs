/*
 * Handles a click on a bottom-bar button: m_ButtonTybe picks the action, and each action calls the
 * DBManager component on the object tagged "DBManager" to load a scene or change state.
 */
using UnityEngine;

public class Under_BarButton : MonoBehaviour {

	public enum EM_ButtonType{
		Home,
		StrongThan,
		Fighting,
		BattleArray,
		Store
	}
	public EM_ButtonType m_ButtonTybe;
	private AtlasManager n_AtlasManager;
	
	void Start () {
		if(null == n_AtlasManager){
			n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
	}
	
	void OnPress(bool b_Switch){
	}
	
	void OnClick () {
		switch (m_ButtonTybe) {
		case EM_ButtonType.Home:
			GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("XianFu_XT",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			print("Home");
			break;
		case EM_ButtonType.StrongThan:
			// Sets the isQiangHua flag and resets both card ids to "-1" in PlayerPrefs before
			// changing state.
			PlayerPrefs.SetInt("isQiangHua", 1);
			PlayerPrefs.SetString("UseCardId", "-1");
			PlayerPrefs.SetString("UseMutliCardId","-1");
			GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
			print("StrongThan");
            
			break;
		case EM_ButtonType.Fighting:
			GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("Crusade_XT",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			print("Fighting");
			break;
		case EM_ButtonType.BattleArray:
			// Formation and Shop load only when they are not already the current scene, while Home
			// and Fighting load on every click.
			if(Application.loadedLevelName != "Formation"){
				GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("Formation",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			}
			break;
		case EM_ButtonType.Store:
			if(Application.loadedLevelName != "Shop"){
				GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("Shop",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			}
			break;
		default:
			break;
		}
	}
}
