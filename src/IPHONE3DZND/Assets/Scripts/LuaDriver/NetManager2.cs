/*
 * Reads player progress values from the DBManager-tagged object: the experience cap for the
 * current player level, and the boss's maximum and current HP. The boss getters find that object
 * lazily through Find_SaveDataManager. getExp_Max searches again on each call, using a local
 * variable.
 */
using UnityEngine;

public class NetManager2 : MonoBehaviour {

	private GameObject SaveDataManager = null;

	void Start () 
    {
		SaveDataManager= GameObject.FindGameObjectWithTag ("DBManager");
	}

	public int getExp_Max()
	{	
		int Exp_Max = 0;
		GameObject SaveDataManager = GameObject.FindGameObjectWithTag("DBManager");

		// Levels 1 to 10 map to fixed caps; for example, level 5 returns 96. Any other level, such
		// as 0 or 11, returns 100.
		switch(SaveDataManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv())
		{
		case 1:
			Exp_Max = 15;
			break;
		case 2:
			Exp_Max = 24;
			break;
		case 3:
			Exp_Max = 30;
			break;
		case 4:
			Exp_Max = 60;
			break;
		case 5:
			Exp_Max = 96;
            break;
        case 6:
            Exp_Max = 144;
            break;
        case 7:
            Exp_Max = 192;
            break;
        case 8:
            Exp_Max = 240;
            break;
        case 9:
            Exp_Max = 288;
            break;
        case 10:
            Exp_Max = 312;
            break;

		default:
			Exp_Max = 100;
			break;
		}
		
		return Exp_Max;
	}




	public int getBossHp_Max()
	{
        Find_SaveDataManager();
		return SaveDataManager.GetComponent<DBManager>().m_PlayerDB.F_getBossHpMax();
	}
	
	
	public int getBossHp_Now()
	{
        Find_SaveDataManager();
		return SaveDataManager.GetComponent<DBManager>().m_PlayerDB.F_getBossHpNow();
	}


    /// <summary>
    /// Looks the object up only when the cached field is still null, so the boss getters also work
    /// if called before Start.
    /// </summary>
    void Find_SaveDataManager()
    {
        if (SaveDataManager == null)
        {
            SaveDataManager = GameObject.FindGameObjectWithTag("DBManager");
        }     
    }



}
