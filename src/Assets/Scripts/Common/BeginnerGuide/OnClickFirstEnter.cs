/*
 * Resets the locally stored beginner-guide flags in PlayerPrefs to their first-step state when
 * OnClickEnter runs.
 */
using UnityEngine;

public class OnClickFirstEnter : MonoBehaviour {
	
	private void OnClickEnter () {

		// Either branch leaves newer at 1, so the guide restarts at its first step.
		if (!PlayerPrefs.HasKey ("newer")) {
			PlayerPrefs.SetInt ("newer", 1);
		} else {
			PlayerPrefs.DeleteKey ("newer");
			PlayerPrefs.SetInt ("newer", 1);
		}
		
		Debug.LogWarning ("注册newer = " + PlayerPrefs.GetInt ("newer"));

		//当玩家点击新手的第一点的时候，原来有强化的，都需要进行删除

		if (PlayerPrefs.HasKey ("strengthen")) {

			Debug.LogWarning("注册strengthen = " + PlayerPrefs.GetInt("strengthen"));

			PlayerPrefs.DeleteKey ("strengthen");

			Debug.LogWarning("强化存在");
		}

		if (PlayerPrefs.HasKey ("bossalert")) {

			Debug.LogWarning("注册bossalert = " + PlayerPrefs.GetInt("bossalert"));

			PlayerPrefs.DeleteKey ("bossalert");

			Debug.LogWarning("警告存在");
		}

		if (PlayerPrefs.HasKey ("propguider")) {

			PlayerPrefs.DeleteKey("propguider");

			Debug.LogWarning("道具存在,删除");
		}

		// A ResetData of 2 becomes 1 and 0 is removed; any other stored value is kept unchanged.
		if (PlayerPrefs.HasKey ("ResetData")) {
			if(PlayerPrefs.GetInt("ResetData") == 2)
			{
				PlayerPrefs.SetInt("ResetData",1);
			}else if(PlayerPrefs.GetInt("ResetData") == 0)
			{
				PlayerPrefs.DeleteKey("ResetData");
			}
		}

		Debug.LogWarning("初始,隐藏活动关卡");
		// Both flags are set on every call, whatever their earlier values.
		PlayerPrefs.SetInt("hideActivity",1);

		PlayerPrefs.SetInt("TreasureGuide",1);
	
	}
}
