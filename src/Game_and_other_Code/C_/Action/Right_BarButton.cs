/*
 * Handles presses on one bottom-bar button, whose role is chosen in the inspector through
 * m_ButtonTybe. On press-down, Setting, Picture and Assets change scene through DBManager with the
 * home bar state, and Assets first resets the ShowInfoStyle preference to 0. Friend, Chatting and
 * Adventure only print. Task alternates the player's fight effect between fire and ice and
 * reinitialises the two assigned effect objects.
 */
using UnityEngine;

//底部导航栏右侧7个按钮
//设置、图鉴、好友、聊天、冒险、我的资产、魔法
public class Right_BarButton : MonoBehaviour {

	public enum EM_ButtonType
	{
		Setting,	//设置
		Picture,	//图鉴
		Friend,		//好友
		Chatting,	//聊天
		Adventure,	//冒险
		Assets,		//我的资产
		Task,		//魔法
	}
	public GameObject Test_canaml;
	public GameObject Test_DaZhao;
	private int test;
	private DBManager script_DBManager;
	public EM_ButtonType m_ButtonTybe;
	// Use this for initialization
	void Start () 
	{
		FindDB();
	}
	
	/// <summary>
	/// NGUI sends OnPress with true on press and false on release; only the press acts.
	/// </summary>
	private void OnPress( bool b_Switch )
	{
		if( b_Switch )
		{
			switch( m_ButtonTybe )
			{
			case EM_ButtonType.Setting:
				script_DBManager.F_ChangeScence( "Setting",UnderBarNew_BtnMgr.showBtn_type.ShouYe );
				break;
			case EM_ButtonType.Picture:
				script_DBManager.F_ChangeScence( "TuJian",UnderBarNew_BtnMgr.showBtn_type.ShouYe );
				print( "Picture" );
				break;
			case EM_ButtonType.Friend:
				print( "Friend" );
				break;
			case EM_ButtonType.Chatting:
				print( "Chatting" );
				break;
			case EM_ButtonType.Adventure:
				print( "Adventure" );
				break;
			case EM_ButtonType.Assets:
				PlayerPrefs.SetInt( "ShowInfoStyle",0 );
				script_DBManager.F_ChangeScence( "HasProps_XT",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
				break;
			case EM_ButtonType.Task:
				// test counts Task presses: odd counts select fire and even counts select ice, so
				// the first press gives fire and the second gives ice.
				test++;
				if(test%2==1){
					// The effect type is stored before the two effect objects are reinitialised.
					script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.fire);
					Test_canaml.GetComponent<TrailRenderer_AllEffect>().F_initTapGameObjectTexture2D();
					Test_DaZhao.GetComponent<ultimateSkill_Effect>().F_initEffAnimObj();
					print("huo\t");
				}else{
					script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.ice);
					Test_canaml.GetComponent<TrailRenderer_AllEffect>().F_initTapGameObjectTexture2D();
					Test_DaZhao.GetComponent<ultimateSkill_Effect>().F_initEffAnimObj();
					print("ice\t");
				}
				print("Task\t");
				break;
			default: break;
			}		
		}
	}
	
	void FindDB()
	{
		if( script_DBManager == null )
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
}
